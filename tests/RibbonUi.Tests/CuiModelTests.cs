/*
 * Checks lookups and reference bookkeeping in the CUI model. Workspaces, panel sources, tab
 * sources and menu macros are found by name or id, with null for misses. Panel references on a tab
 * are counted per panel id in both directions. The current quick access toolbar is resolved from
 * the WSCURRENT system variable, through the current workspace and a reference that names a menu
 * group and toolbar id, across a shared set of databases. Toolbar items can be inserted at an
 * index, appended, removed and found by id.
 */
using System.Collections.Generic;
using RaltaRen;
using Xunit;

namespace RibbonUi.Tests
{
    /// <summary>
    /// The host's database set: databases found by menu-group name.
    /// </summary>
    internal class DatabaseList : IDatabaseSet
    {
        /// <summary>
        /// List order matters: FirstDatabase is index 0, so an empty list makes that getter throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<Database> Databases = new List<Database>();

        public Database FirstDatabase
        {
            get { return Databases[0]; }
        }

        public Database getDatabaseByName(string name)
        {
            // List.Find gives the first database whose menu-group name matches, or null when none
            // does.
            return Databases.Find(db => db.MenuGroup.MenuGroupName == name);
        }
    }

    public class CuiModelTests
    {
        [Fact]
        public void LookupsFindByNameOrIdAndGiveNullForUnknownOnes()
        {
            Database db = new Database("MAIN", null);
            Workspace drafting = new Workspace(db, "WS_1", "Drafting");
            // Each sought item is added after a non-matching one, so every lookup below must scan
            // past the first entry.
            db.Workspaces.Add(new Workspace(db, "WS_0", "Classic"));
            db.Workspaces.Add(drafting);
            RibbonPanelSource draw = new RibbonPanelSource(db, "PANEL_Draw");
            db.RibbonRoot.RibbonPanelSources.Add(new RibbonPanelSource(db, "PANEL_Modify"));
            db.RibbonRoot.RibbonPanelSources.Add(draw);
            RibbonTabSource home = new RibbonTabSource(db, "TAB_Home");
            db.RibbonRoot.RibbonTabSources.Add(home);
            MacroGroup macros = new MacroGroup(db, "MG");
            MenuMacro line = new MenuMacro(db, "ID_Line", new Macro());
            macros.MenuMacros.Add(new MenuMacro(db, "ID_Arc", new Macro()));
            macros.MenuMacros.Add(line);

            // Workspaces are found by the display name given third to the constructor, while
            // panel, tab and macro lookups match the id.
            Assert.Same(drafting, db.GetWorkspace("Drafting"));
            Assert.Null(db.GetWorkspace("3D Modeling"));
            Assert.Same(draw, db.GetRibbonPanelSource("PANEL_Draw"));
            Assert.Null(db.GetRibbonPanelSource("PANEL_Annotate"));
            Assert.Same(home, db.RibbonRoot.GetTabSourceById("TAB_Home"));
            Assert.Null(db.RibbonRoot.GetTabSourceById("TAB_View"));
            Assert.Same(line, macros.GetMenuMacroById("ID_Line"));
            Assert.Null(macros.GetMenuMacroById("ID_Circle"));
        }

        [Fact]
        public void PanelReferencesAreCountedPerPanelIdFromZero()
        {
            Database db = new Database("MAIN", null);
            RibbonTabSource tab = new RibbonTabSource(db, "TAB_Home");
            // Each row pairs a reference id with a panel id; PANEL_Draw appears twice, so a
            // reference's index counts only the earlier references to that same panel.
            string[,] tabRefs = { { "REF_1", "PANEL_Draw" }, { "REF_2", "PANEL_Modify" }, { "REF_3", "PANEL_Draw" } };
            for (int i = 0; i < tabRefs.GetLength(0); i++)
            {
                RibbonPanelSourceReference panelRef = new RibbonPanelSourceReference(db, tabRefs[i, 0]);
                panelRef.PanelId = tabRefs[i, 1];
                tab.RibbonPanelSourceReferences.Add(panelRef);
            }
            WSRibbonTabSourceReference wsTab = new WSRibbonTabSourceReference(db, "WS_TAB");
            WSRibbonPanelSourceReference[] wsRefs = new WSRibbonPanelSourceReference[3];
            string[] wsPanelIds = { "PANEL_Draw", "PANEL_Modify", "PANEL_Draw" };
            for (int i = 0; i < wsRefs.Length; i++)
            {
                wsRefs[i] = new WSRibbonPanelSourceReference(db, "WS_REF_" + i);
                wsRefs[i].PanelId = wsPanelIds[i];
                wsTab.WSRibbonPanelSourceReferences.Add(wsRefs[i]);
            }

            // REF_3 is the second PANEL_Draw reference, so it gets 1; REF_2 points at
            // PANEL_Modify, so asking for it under PANEL_Draw gives -1, as does the unknown REF_9.
            Assert.Equal(0, tab.FindPanelIdIndexFromZero("REF_1", "PANEL_Draw"));
            Assert.Equal(1, tab.FindPanelIdIndexFromZero("REF_3", "PANEL_Draw"));
            Assert.Equal(0, tab.FindPanelIdIndexFromZero("REF_2", "PANEL_Modify"));
            Assert.Equal(-1, tab.FindPanelIdIndexFromZero("REF_9", "PANEL_Draw"));
            Assert.Equal(-1, tab.FindPanelIdIndexFromZero("REF_2", "PANEL_Draw"));

            // This is the reverse lookup: occurrence 1 of PANEL_Draw skips wsRefs[1], which is
            // PANEL_Modify, and lands on wsRefs[2]; there is no third occurrence, so index 2 gives
            // null.
            Assert.Same(wsRefs[0], wsTab.getWSRPanelSourRefByPanelIdAndIndex("PANEL_Draw", 0));
            Assert.Same(wsRefs[2], wsTab.getWSRPanelSourRefByPanelIdAndIndex("PANEL_Draw", 1));
            Assert.Null(wsTab.getWSRPanelSourRefByPanelIdAndIndex("PANEL_Draw", 2));
            Assert.Null(wsTab.getWSRPanelSourRefByPanelIdAndIndex("PANEL_Annotate", 0));
        }

        [Fact]
        public void CurrentQuickAccessToolbarIsTheOneTheCurrentWorkspaceNames()
        {
            DatabaseList set = new DatabaseList();
            Database main = new Database("MAIN", null);
            Database partial = new Database("PARTIAL", null);
            set.Databases.Add(main);
            set.Databases.Add(partial);
            // Both databases share one set, so each can reach the other by menu-group name.
            main.DatabaseSetContext = set;
            partial.DatabaseSetContext = set;
            QuickAccessToolbar mainBar = new QuickAccessToolbar(main, "QAT_1");
            QuickAccessToolbar partialBar = new QuickAccessToolbar(partial, "QAT_1");
            main.QuickAccessToolbarRoot.QuickAccessToolbars.Add(mainBar);
            partial.QuickAccessToolbarRoot.QuickAccessToolbars.Add(new QuickAccessToolbar(partial, "QAT_0"));
            partial.QuickAccessToolbarRoot.QuickAccessToolbars.Add(partialBar);
            Workspace ws = new Workspace(main, "WS_1", "Drafting");
            main.Workspaces.Add(ws);
            // WSCURRENT is set in upper case while the workspace name is "Drafting", and the test
            // still expects a match, so the name comparison must not depend on case.
            ZwRibbonSupport.ZwNetBase.SetSysVarValue("WSCURRENT", "DRAFTING");
            WSQuickAccessToolbarReference qatRef = new WSQuickAccessToolbarReference();
            // Both databases hold a toolbar with id QAT_1, so the menu group named here decides
            // that the partial database's toolbar is the one returned.
            qatRef.MenuGroup = "PARTIAL";
            qatRef.ToolbarId = "QAT_1";
            ws.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference = qatRef;

            Assert.Same(partialBar, main.GetCurrentQuickAccessToolbar());
            // An item of the partial database finds the workspace in the first database.
            Assert.Same(partialBar, partial.GetCurrentQuickAccessToolbar());
            // A toolbar id that names no toolbar in the referenced database gives null.
            qatRef.ToolbarId = "QAT_9";
            Assert.Null(main.GetCurrentQuickAccessToolbar());
            // No menu group names no database: the main database's QAT_1 is not taken instead.
            qatRef.ToolbarId = "QAT_1";
            qatRef.MenuGroup = "";
            Assert.Null(main.GetCurrentQuickAccessToolbar());
        }

        [Fact]
        public void QuickAccessToolbarItemsAreAddedRemovedAndFound()
        {
            Database db = new Database("MAIN", null);
            QuickAccessToolbar bar = new QuickAccessToolbar(db, "QAT_1");
            QuickAccessToolbarStandardItem undo = new QuickAccessToolbarStandardItem(db, "QAT_Undo");
            QuickAccessToolbarStandardItem redo = new QuickAccessToolbarStandardItem(db, "QAT_Redo");
            RibbonCommandButton save = new RibbonCommandButton(db, "QAT_Save");

            // Index -1 appends and index 0 inserts at the front, giving save, undo, redo; a
            // command button lands in the same list as the standard items.
            bar.AddSubElement(undo, -1);
            bar.AddSubElement(redo, -1);
            bar.AddSubElement(save, 0);
            Assert.Equal(new CuiObject[] { save, undo, redo }, bar.QuickAccessToolbarStandardItems);
            Assert.Same(undo, bar.GetQuickAccessToolbarItemById("QAT_Undo"));

            // After removal the item is gone both from the list and from the id lookup.
            bar.RemoveSubElement(undo);
            Assert.Equal(new CuiObject[] { save, redo }, bar.QuickAccessToolbarStandardItems);
            Assert.Null(bar.GetQuickAccessToolbarItemById("QAT_Undo"));
        }
    }
}
