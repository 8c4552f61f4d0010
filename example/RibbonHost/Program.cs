/*
 * Builds a small CUI database in code and shows one of its workspaces as a ribbon in a WPF window.
 * BuildDatabase creates macros, a quick access toolbar, four panels, a Home tab and a workspace,
 * all linked by UID strings, so a renamed id must change wherever it is referenced. Main wraps the
 * database in a DatabaseSet and sets WSCURRENT before asking UiCreator to build the workspace into
 * a ZwCUIWorkSpace. It then broadcasts the drawing-ready messages once each and runs the window.
 * If the workspace cannot be built, Main returns 1 and never shows a window.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using RaltaRen;
using RalreLix;
using ZwRibbonBase;

namespace RibbonHost
{
    /// <summary>
    /// The host's set of CUI databases; the first one is the main database.
    /// </summary>
    public class DatabaseSet : IDatabaseSet
    {
        /// <summary>
        /// Order matters: index 0 is what FirstDatabase returns.
        /// </summary>
        protected List<Database> mDatabases;

        /// <summary>
        /// The params array is copied into a new list. Calling with no arguments gives an empty
        /// set, whose FirstDatabase is null.
        /// </summary>
        public DatabaseSet(params Database[] databases)
        {
            mDatabases = new List<Database>(databases);
            foreach (Database db in mDatabases)
            {
                // Each database gets a back-reference to the set that holds it.
                db.DatabaseSetContext = this;
            }
        }

        public Database FirstDatabase
        {
            // Returns null for an empty set instead of throwing.
            get { return mDatabases.Count > 0 ? mDatabases[0] : null; }
        }

        /// <summary>
        /// Linear scan with an exact, case-sensitive string comparison. With duplicate group names
        /// the earliest database wins, and null means no match.
        /// </summary>
        public Database getDatabaseByName(string name)
        {
            foreach (Database db in mDatabases)
            {
                if (db.MenuGroup.MenuGroupName == name)
                {
                    return db;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Builds one CUI database in code and shows its workspace as a ribbon.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Passed to the Database constructor and used as MenuGroup in the workspace's toolbar and
        /// tab references, so these must stay equal.
        /// </summary>
        const string GroupName = "RIBBONHOST";
        /// <summary>
        /// This one name is used as WSCURRENT, the Workspace name, the WorkspaceConfig text and the
        /// name passed to createWorkspace, so all of them change together.
        /// </summary>
        const string WorkspaceName = "Drafting";

        // Panel "Properties": one row per array, one RibbonControl per Id.
        static readonly string[][] PropertyRows =
        {
            new[] { "LayerControl", "ZwObjectColorCombo" },
            new[] { "ZwLinetypeCombo", "ZwLineWeightCombo" },
            new[] { "ZwTextStyleCombo", "ZwTFontSizeCombo", "ZwRibbonFindTextControl" },
            new[] { "ZwDimensionStyleCombo", "ZwMultiLeaderStyleCombo", "ZwTableStyleCombo" },
            new[] { "ZwNamedUcsCombo", "ZwVisualStyleGalleryControl", "ZwArcCircleSmoothingSpinner" },
            new[] { "ZwNamedViewControl", "ZwViewPortList" }
        };

        // Panel "Compare": the drawing-compare controls, one row per array.
        static readonly string[][] CompareRows =
        {
            new[] { "ZwDWG1Label", "ZwDWG1NameLabel", "ZwDWG1On", "ZwDWG1Color" },
            new[] { "ZwDWG2Label", "ZwDWG2NameLabel", "ZwDWG2On", "ZwDWG2Color" },
            new[] { "ZwCommonLabel", "ZwCommonOn", "ZwCommonColor" },
            new[] { "ZwCompareRCShapeCombo", "ZwCompareRCOffsetSlider" },
            new[] { "ZwShowingRCIndexTextControl", "ZwShowingTotalRCNumTextControl" }
        };

        // The open buttons (RibbonButton), appended to the first and second drawing's rows.
        static readonly string[] CompareOpenButtons = { "ZwDWG1OpenButton", "ZwDWG2OpenButton" };

        /// <summary>
        /// Sent in this array order, after the workspace has been built, so the controls that
        /// listen for them already exist.
        /// </summary>
        static readonly MsgType[] DrawingReadyMessages =
        {
            MsgType.MSG_WorkspaceLoadFinish,
            MsgType.MSG_LAYERSTATE_CHANGED,
            MsgType.MSG_COLOR_ALLREFRESH,
            MsgType.MSG_LINETYPE_ALLREFRESH,
            MsgType.MSG_LINEWEIGHT_CHANGED,
            MsgType.GlobalCADInitNotif,
            MsgType.GlobalSetTextStyle,
            MsgType.GlobalSetDimStyle,
            MsgType.MLStyleInit,
            MsgType.TableStyleInit,
            MsgType.UCSInit,
            MsgType.VisualStyleInit,
            MsgType.WPFMSG_MSRIBBON_CIRCLESIDE_OPERATE,
            MsgType.WPFMSG_MSRIBBON_VIEW_INIT_OPERATE,
            MsgType.WPFMSG_MSRIBBON_VIEWPORT_SELECT_OPERATE
        };

        /// <summary>
        /// WPF needs the UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static int Main()
        {
            // Created first, so the window and ribbon elements below have an application to run
            // under.
            Application app = new Application();

            // The host's current workspace, which the workspace picker and the toolbar read.
            ZwRibbonSupport.ZwNetBase.SetSysVarValue("WSCURRENT", WorkspaceName);
            // A set holding just the one database built below, so it is also the first (main)
            // database.
            UiCreator creator = new UiCreator(new DatabaseSet(BuildDatabase())) { ControlFactory = new RibbonMenuControlFactory() };
            ZwCUIWorkSpace ws = new ZwCUIWorkSpace();
            // Fills ws with the ribbon built from the workspace named WorkspaceName.
            CreateResult rc = creator.createWorkspace(WorkspaceName, ws);
            // Any result other than Good is reported on stderr and ends the process with exit code
            // 1.
            if (rc != CreateResult.Good)
            {
                Console.Error.WriteLine("createWorkspace failed: " + rc);
                return 1;
            }

            // As a host does when a drawing is ready: the messages on which the picker and the
            // lists and values of the Properties panel fill themselves, each sent once.
            foreach (MsgType message in DrawingReadyMessages)
            {
                // Every argument except the message type is null, so no sender or payload reaches
                // the listeners.
                ZwWpfHelp.m_MsgCenter.SendMessage(null, null, message, null, null);
            }

            // The window's whole content is the ribbon's root element.
            Window window = new Window { Title = "RibbonHost", Width = 1400, Height = 250, Content = ws.RibbonMenu.FrameworkElm };
            // Styling runs once the window has loaded, not while it is being constructed.
            window.Loaded += (sender, e) => ws.RibbonMenu.UpdateUIStyle();
            // Blocks until the window closes, then returns the application's exit code.
            return app.Run(window);
        }

        /// <summary>
        /// Builds the parts in this order: macros, toolbar, panels, tab, workspace. The panels
        /// exist before the tab and workspace refer to them by UID.
        /// </summary>
        static Database BuildDatabase()
        {
            Database db = new Database(GroupName, null);

            // Macros the buttons name by MenuMacroID / CommandID.
            MacroGroup macros = new MacroGroup(db, "ID_HostMacros");
            // The first id ("ID_Line") is what a button's MenuMacroID or a launcher's CommandID
            // names.
            AddMacro(macros, "ID_Line", "Line", "^C^C_line", "RCDATA_16_LINE", "RCDATA_32_LINE", "Creates straight line segments");
            AddMacro(macros, "ID_Circle", "Circle", "^C^C_circle", "RCDATA_16_CIRCLE", "RCDATA_32_CIRCLE", "Creates a circle");
            AddMacro(macros, "ID_Arc", "Arc", "^C^C_arc", "RCDATA_16_ARC", "RCDATA_32_ARC", "Creates an arc");
            AddMacro(macros, "ID_Ortho", "Ortho", "^O", "RCDATA_16_ORTHO", "RCDATA_32_ORTHO", "Turns orthogonal mode on or off");
            AddMacro(macros, "ID_Erase", "Erase", "^C^C_erase", "RCDATA_16_ERASE", "RCDATA_32_ERASE", "Removes objects from the drawing");
            AddMacro(macros, "ID_Options", "Options", "^C^C_options", "RCDATA_16_OPTIONS", "RCDATA_32_OPTIONS", "Opens the options dialog");
            AddMacro(macros, "ID_Save", "Save", "^C^C_qsave", "RCDATA_16_SAVE", "RCDATA_32_SAVE", "Saves the drawing");
            // The group is attached after all seven macros have been added to it.
            db.MenuGroup.MacroGroups.Add(macros);

            // Quick access toolbar: undo, redo, the workspace picker and one command button.
            QuickAccessToolbar qat = new QuickAccessToolbar(db, "ID_HostQAT");
            // Standard items are chosen by Id; the UID passed to the constructor is separate.
            qat.QuickAccessToolbarStandardItems.Add(new QuickAccessToolbarStandardItem(db, "ID_HostQAT_Undo") { Id = "ID_QTUndo" });
            qat.QuickAccessToolbarStandardItems.Add(new QuickAccessToolbarStandardItem(db, "ID_HostQAT_Redo") { Id = "ID_QTRedo" });
            qat.QuickAccessToolbarStandardItems.Add(new QuickAccessToolbarStandardItem(db, "ID_HostQAT_Workspace") { Id = "ID_QTWorkspace" });
            // A command button can sit in the toolbar next to the standard items; it runs the Save
            // macro.
            qat.QuickAccessToolbarStandardItems.Add(new RibbonCommandButton(db, "ID_HostQAT_Save") { MenuMacroID = "ID_Save", ButtonStyle = "SmallWithoutText" });
            db.QuickAccessToolbarRoot.QuickAccessToolbars.Add(qat);
            // A workspace config whose text is WorkspaceName; the meaning of the final true is not
            // shown here.
            db.WorkspaceConfigs.Add(new WorkspaceConfig(db, "ID_HostWsConfig", new LocalizedText(WorkspaceName), true));

            // Panel "Draw": a row with a large button, a split button, a separator and a toggle button.
            RibbonPanelSource draw = new RibbonPanelSource(db, "ID_PanelDraw") { Text = "Draw" };
            RibbonRow drawRow = new RibbonRow(db, "ID_PanelDraw_Row");
            drawRow.RibbonRowSubElements.Add(new RibbonCommandButton(db, "ID_Btn_Line") { Text = "Line", ButtonStyle = "LargeWithText", MenuMacroID = "ID_Line" });
            // The Behavior string is stored on the split button's control, where the menu item
            // click handler reads it.
            RibbonSplitButton split = new RibbonSplitButton(db, "ID_Split_Curves") { Text = "Curves", ButtonStyle = "LargeWithText", Behavior = "SplitFollow" };
            // The sub-element list's name is spelled as shown. Circle and Arc become the split
            // button's items.
            split.RibboSplitButtonSubElements.Add(new RibbonCommandButton(db, "ID_Btn_Circle") { Text = "Circle", MenuMacroID = "ID_Circle" });
            split.RibboSplitButtonSubElements.Add(new RibbonCommandButton(db, "ID_Btn_Arc") { Text = "Arc", MenuMacroID = "ID_Arc" });
            drawRow.RibbonRowSubElements.Add(split);
            drawRow.RibbonRowSubElements.Add(new RibbonSeparator(db, "ID_Sep_Draw") { SeparatorStyle = "Line" });
            drawRow.RibbonRowSubElements.Add(new RibbonToggleButton(db, "ID_Tgl_Ortho") { Text = "Ortho", ButtonStyle = "LargeWithText", MenuMacroID = "ID_Ortho" });
            draw.Children.Add(drawRow);
            db.RibbonRoot.RibbonPanelSources.Add(draw);

            // Panel "Modify": a dialog box launcher and a row with a small button.
            RibbonPanelSource modify = new RibbonPanelSource(db, "ID_PanelModify") { Text = "Modify" };
            // The launcher goes straight into the panel, not into a row. It names the Options
            // macro by CommandID.
            modify.Children.Add(new DialogBoxLauncher(db, "ID_Launcher_Options") { CommandID = "ID_Options" });
            RibbonRow modifyRow = new RibbonRow(db, "ID_PanelModify_Row");
            modifyRow.RibbonRowSubElements.Add(new RibbonCommandButton(db, "ID_Btn_Erase") { Text = "Erase", ButtonStyle = "SmallWithText", MenuMacroID = "ID_Erase" });
            modify.Children.Add(modifyRow);
            db.RibbonRoot.RibbonPanelSources.Add(modify);

            // Panel "Properties": rows of the property and view controls.
            RibbonPanelSource properties = new RibbonPanelSource(db, "ID_PanelProperties") { Text = "Properties" };
            // Six rows, one per PropertyRows array.
            AddControlRows(properties, PropertyRows);
            db.RibbonRoot.RibbonPanelSources.Add(properties);

            // Panel "Compare": rows of the drawing-compare controls, each drawing's row ending with its open button.
            RibbonPanelSource compare = new RibbonPanelSource(db, "ID_PanelCompare") { Text = "Compare" };
            AddControlRows(compare, CompareRows);
            // CompareOpenButtons[i] goes onto row i. For example, i = 0 adds ZwDWG1OpenButton to
            // the DWG1 row and i = 1 adds ZwDWG2OpenButton to the DWG2 row. This relies on
            // AddControlRows having added those rows as the panel's first children, in order.
            for (int i = 0; i < CompareOpenButtons.Length; i++)
            {
                // The cast yields null if child i is not a RibbonRow, and the next line would then
                // throw.
                RibbonRow row = compare.Children[i] as RibbonRow;
                // The UID is derived from the control Id, e.g. "ID_Btn_ZwDWG1OpenButton", while Id
                // itself selects the control to create.
                row.RibbonRowSubElements.Add(new RibbonButton(db, "ID_Btn_" + CompareOpenButtons[i]) { Id = CompareOpenButtons[i] });
            }
            db.RibbonRoot.RibbonPanelSources.Add(compare);

            // Tab "Home" references "Modify", "Properties" and "Compare"; the workspace adds "Draw" to it.
            RibbonTabSource home = new RibbonTabSource(db, "ID_TabHome") { Text = "Home" };
            // Each PanelId must equal the UID of a panel source added above.
            home.RibbonPanelSourceReferences.Add(new RibbonPanelSourceReference(db, "ID_TabHome_Modify") { PanelId = "ID_PanelModify" });
            home.RibbonPanelSourceReferences.Add(new RibbonPanelSourceReference(db, "ID_TabHome_Properties") { PanelId = "ID_PanelProperties" });
            home.RibbonPanelSourceReferences.Add(new RibbonPanelSourceReference(db, "ID_TabHome_Compare") { PanelId = "ID_PanelCompare" });
            db.RibbonRoot.RibbonTabSources.Add(home);

            Workspace ws = new Workspace(db, "ID_WsDrafting", WorkspaceName);
            // The workspace finds its toolbar by group name plus the toolbar's UID.
            ws.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference = new WSQuickAccessToolbarReference { MenuGroup = GroupName, ToolbarId = "ID_HostQAT" };
            // The workspace shows Home through this reference, again by group name and tab UID.
            WSRibbonTabSourceReference tabRef = new WSRibbonTabSourceReference(db, "ID_Ws_TabHome") { MenuGroup = GroupName, TabId = "ID_TabHome", AttShow = eRibbonTabDisplay.ALLOW };
            // Draw is not referenced by the Home tab itself; only this workspace reference puts it
            // there.
            tabRef.WSRibbonPanelSourceReferences.Add(new WSRibbonPanelSourceReference(db, "ID_Ws_PanelDraw") { PanelId = "ID_PanelDraw", AttShow = eRibbonTabDisplay.ALLOW });
            ws.RibbonRoot.WSRibbonTabSourceReferences.Add(tabRef);
            db.Workspaces.Add(ws);

            // The database is fully populated before it is returned to Main.
            return db;
        }

        /// <summary>
        /// Adds one RibbonRow per array to the panel, holding a RibbonControl for each Id: the
        /// factory makes a control by a RibbonControl's Id, inside the row's stack panel.
        /// </summary>
        static void AddControlRows(RibbonPanelSource panel, string[][] rows)
        {
            // Row UIDs come from the panel UID plus the row index; for a panel with UID
            // "ID_PanelCompare", row 1 becomes "ID_PanelCompare_Row1".
            for (int i = 0; i < rows.Length; i++)
            {
                RibbonRow row = new RibbonRow(panel.Database, panel.UID + "_Row" + i);
                foreach (string id in rows[i])
                {
                    // The control UID is "ID_Ctl_" plus the Id, so the same Id listed twice would
                    // produce the same UID.
                    row.RibbonRowSubElements.Add(new RibbonControl(panel.Database, "ID_Ctl_" + id) { Id = id });
                }
                panel.Children.Add(row);
            }
        }

        /// <summary>
        /// Wraps the text, images and help in a Macro and registers it under id in the group's
        /// database.
        /// </summary>
        static void AddMacro(MacroGroup group, string id, string name, string macroText, string smallImage, string largeImage, string help)
        {
            Macro macro = new Macro
            {
                MacroName = new LocalizedText(name),
                Command = new MacroCommand(macroText),
                SmallImage = new MacroSmallImage(smallImage),
                LargeImage = new MacroLargeImage(largeImage),
                HelpString = new LocalizedText(help)
            };
            group.MenuMacros.Add(new MenuMacro(group.Database, id, macro));
        }
    }
}
