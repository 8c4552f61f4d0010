/*
 * Builds the WPF ribbon for a named workspace from a set of customization databases.
 * createWorkspace wraps a new CuiRibbon in a ZwRibbonMenu, attaches the quick access toolbar, then
 * creates every tab with empty panel shells while collecting PanelData pairs. Only after all tabs
 * exist does it fill each collected panel with rows and controls. Leaf controls come from
 * ControlFactory, which must be assigned before building, while rows, row panels and fold panels
 * become nested stack-panel wrappers. Context tabs are built separately on demand, and a selection
 * handler on the ribbon tracks the current tab by the hash code of its source object so the menu
 * can process context tabs when the selection changes.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using RaltaRen;
using RalreLix;

using ZwRibbonBase;

using EvnoTec.Controls.ZwRibbon;


namespace RaltaRen
{
    /// <summary>
    /// Construct Object Module from Database
    /// </summary>
    public class UiCreator
    {
        /// <summary>
        /// Stores only the database set; ControlFactory is not set here and must be assigned before
        /// any build method reaches a leaf control.
        /// </summary>
        public UiCreator(IDatabaseSet cuixDb)
        {
            mCuixDatabaseSet = cuixDb;
        }

        // create workspace cui tree
        public CreateResult createWorkspace(string szWsName, ICUIWorkSpace ws)
        {
            // A null ws is rejected, but an unknown szWsName is not: the ribbon is still built,
            // with a null uid and with no toolbar, tabs or panels.
            if (null == ws)
            {
                return CreateResult.InvalidArgument;
            }

            if (null == mCuixDatabaseSet)
            {
                return CreateResult.NoDatabase;
            }

            string uid = null;

            Workspace wsDb = mCuixDatabaseSet.FirstDatabase.GetWorkspace(szWsName);
            if (wsDb != null)
            {
                uid = wsDb.UID;
            }

            CreateResult rc = CreateResult.Good;
            try
            {
                // Create framework element
                ZwRibbonControls.CuiRibbon cuiRibbon = new ZwRibbonControls.CuiRibbon();

                // Create ribbon menu
                IRibbonMenu rm = new ZwRibbonMenu(uid, null, cuiRibbon);
                if (null == rm)
                {
                    return CreateResult.InvalidArgument;
                }
                // The menu's Data is the first database; CreateContexTabGroup later casts Data
                // back to Database and looks context panels up only there.
                rm.Data = this.mCuixDatabaseSet.FirstDatabase;
                cuiRibbon.Tag = this.mCuixDatabaseSet;

                // The static root is assigned before the _ribbon check below, so it changes even
                // when the method then returns InvalidArgument, and each later call replaces it
                // for all instances.
                sRibbonRootCtrl = rm.FrameworkElm;

                if (cuiRibbon._ribbon == null)
                {
                    return CreateResult.InvalidArgument;
                }
                this.rbRootFramework = cuiRibbon._ribbon;
                // The ribbon's Tag holds the menu so Ribbon_SelectionChanged can recover it as a
                // ZwRibbonMenu; the handler needs both this Tag and the rbRootFramework field.
                this.rbRootFramework.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Ribbon_SelectionChanged);
                this.rbRootFramework.Tag = rm;

                // Add Global QA toolbar
                if (null != wsDb)
                {
                    // Tabs get empty panel shells and their panels are queued in this list;
                    // content is built only once every tab exists, and any failing step returns at
                    // once without assigning ws.RibbonMenu.
                    List<PanelData> panelDataArray = new List<PanelData>();

                    rc = this.CreateQAToolBar(wsDb, cuiRibbon._ribbon);
                    if (rc != CreateResult.Good)
                    {
                        return rc;
                    }

                    rc = this.CreateTabs(rm, wsDb, panelDataArray);
                    if (rc != CreateResult.Good)
                    {
                        return rc;
                    }

                    if (panelDataArray.Count > 0)
                    {
                        foreach (PanelData pd in panelDataArray)
                        {
                            rc = this.CreatePanels(pd.mPanelElm, pd.mPanelSrc);
                            if (rc != CreateResult.Good)
                            {
                                return rc;
                            }
                        }
                    }
                }

                // Highlight the current tab if one is set.
                cuiRibbon.ShowCurTabID();

                // Reached only when every step succeeded, so ws keeps its previous menu on any
                // early return or exception.
                ws.RibbonMenu = rm;
            }
            catch
            {
                // Any exception, including one raised by an unassigned ControlFactory, is reported
                // as InvalidArgument rather than rethrown.
                rc = CreateResult.InvalidArgument;
            }
            return rc;
        }

        // Create a global tool bar, it's very simple, just print some buttons
        public CreateResult CreateQAToolBar(Workspace wsDb, Ribbon ribbon)
        {
            CreateResult rc = CreateResult.Good;

            if (null == wsDb || null == ribbon)
            {
                return CreateResult.InvalidArgument;
            }

            if (null == mCuixDatabaseSet)
            {
                return CreateResult.NoDatabase;
            }

            // The toolbar gets a fresh GUID as uid and is attached before any lookup, so the
            // ribbon has a quick access toolbar even when the workspace names none or a lookup
            // fails.
            ZwRibbonQuickAccessToolBar rbQATools = new ZwRibbonQuickAccessToolBar(Guid.NewGuid().ToString(), null, new RibbonQuickAccessToolBar());
            ribbon.QuickAccessToolBar = rbQATools._RibbonQuickAccessToolBar;

            // Add Global QA toolbar
            WSQuickAccessToolbarRoot wsRoot = wsDb.WSQuickAccessToolbarRoot;
            if (null != wsRoot)
            {
                // Get quick access toolbar reference
                WSQuickAccessToolbarReference reference = wsRoot.WSQuickAccessToolbarReference;
                if (null == reference)
                {
                    return CreateResult.Good;
                }

                // Find the a database that the quick access toolbar lie in.
                IDatabaseSet databaseSet = mCuixDatabaseSet;
                if (null == databaseSet)
                {
                    return CreateResult.InvalidArgument;
                }

                // MenuGroup names the database holding the toolbar definition; if no database has
                // that name, InvalidArgument is returned with the toolbar left empty.
                Database data = databaseSet.getDatabaseByName(reference.MenuGroup);
                if (null == data)
                {
                    return CreateResult.InvalidArgument;
                }

                // Find the quick access toolbar root
                QuickAccessToolbarRoot qatRoot = data.QuickAccessToolbarRoot;

                if (null != reference && null != reference.ToolbarId && null != qatRoot && null != qatRoot.QuickAccessToolbars)
                {
                    // Find the quick access toobar
                    QuickAccessToolbar qat = null;
                    // Takes the first toolbar whose UID equals ToolbarId; if none matches, qat
                    // stays null and the toolbar stays empty.
                    foreach (QuickAccessToolbar item in qatRoot.QuickAccessToolbars)
                    {
                        if (item != null && item.UID == reference.ToolbarId)
                        {
                            qat = item;
                            break;
                        }
                    }

                    // Create every single child element and add it to ribbon control
                    if (null != qat && null != qat.QuickAccessToolbarStandardItems)
                    {
                        // Items are created through ControlFactory with the toolbar as parent; an
                        // item the factory returns null for is skipped, so the toolbar can hold
                        // fewer children than its definition.
                        foreach (CuiObject item in qat.QuickAccessToolbarStandardItems)
                        {
                            if (null != item)
                            {
                                IWPFElement elm = this.ControlFactory.createElement(item, rbQATools);
                                if (null != elm)
                                {
                                    rbQATools.AddChildElement(elm);
                                }
                            }
                        }
                    }
                }
            }

            return rc;
        }

        // create a RibbonTab from RibbonTabSource
        protected IWPFElement createRibbonTab(RibbonTabSource tabSrc, IWPFElement parentElm)
        {
            if (null == tabSrc)
            {
                return null;
            }

            RibbonTab ribbonTab = new RibbonTab();
            if (null == ribbonTab)
            {
                return null;
            }

            // The element's uid is the tab source's UID, and the RibbonTab's Tag holds the source
            // so Ribbon_SelectionChanged can derive the tab's hash handle from it.
            ZwRibbonTabSource wpfTabSrcElem = new ZwRibbonTabSource(tabSrc.UID, parentElm, ribbonTab, tabSrc.Text);
            if (wpfTabSrcElem != null)
            {
                ribbonTab.Tag = tabSrc;
                wpfTabSrcElem.Data = tabSrc;

                // Case-insensitive match: "merged" or "MERGED" sets isMergedDisplay, while a null
                // or any other DisplayType leaves it false.
                if (String.Compare(tabSrc.DisplayType, "Merged", true) == 0)
                {
                    wpfTabSrcElem.isMergedDisplay = true;
                }
                else
                {
                    wpfTabSrcElem.isMergedDisplay = false;
                }
            }
            return wpfTabSrcElem;
        }

        // create teh RibbonPanel from RibbonPanelSource
        protected IWPFElement createRibbonPanel(string refUID, RibbonPanelSource panelSrc, IWPFElement parentElm)
        {
            if (null == panelSrc)
            {
                return null;
            }

            RibbonGroup ribbonGroup = new RibbonGroup();
            if (null == ribbonGroup)
            {
                return null;
            }

            // The element's uid is refUID, the UID of the reference that placed the panel, not the
            // panel source's own id, so one source placed by two references gets two uids.
            ZwRibbonPanelSource wpfPanelSrcElem = new ZwRibbonPanelSource(refUID, parentElm, ribbonGroup, panelSrc.Text);
            if (null != wpfPanelSrcElem)
            {
                wpfPanelSrcElem.Data = panelSrc;
            }
            return wpfPanelSrcElem;
        }

        // create all tab tree
        protected CreateResult CreateTabs(IRibbonMenu rm, Workspace wsDb, List<PanelData> panelArray)
        {
            CreateResult rc = CreateResult.Good;

            // Both wsDb.RibbonRoot and its reference list must be non-null here. Tabs are added in
            // workspace order, skipping DENY references and any whose menu group, database or tab
            // source cannot be resolved.
            foreach (WSRibbonTabSourceReference tabSrcRefWS in wsDb.RibbonRoot.WSRibbonTabSourceReferences)
            {
                if (tabSrcRefWS != null)
                {
                    if (tabSrcRefWS.AttShow != eRibbonTabDisplay.DENY)
                    {
                        // single choice setting
                        String dbGroupName = tabSrcRefWS.MenuGroup;
                        if (String.IsNullOrEmpty(dbGroupName) == false)
                        {
                            IDatabaseSet cuixDbSet = mCuixDatabaseSet;
                            if (cuixDbSet != null)
                            {
                                // The tab reference's MenuGroup chooses the database holding the
                                // tab source; that same database is used for the tab source's own
                                // panels in the second pass below.
                                Database db = cuixDbSet.getDatabaseByName(dbGroupName);
                                if (db != null && db.RibbonRoot != null)
                                {
                                    RibbonRoot ribbonRoot = db.RibbonRoot;

                                    // get tab source reference
                                    RibbonTabSource tabSrc = ribbonRoot.GetTabSourceById(tabSrcRefWS.TabId);

                                    // create Tab node
                                    if (tabSrc != null)
                                    {
                                        IWPFElement tabElem = this.createRibbonTab(tabSrc, rm);
                                        if (tabElem != null)
                                        {
                                            tabElem.Data = tabSrc; // It  has data itself

                                            rm.AddTab(tabElem);

                                            // menu look priority 4, search panel source from reference
                                            if (null != tabSrcRefWS.WSRibbonPanelSourceReferences)
                                            {
                                                // First pass: panels the workspace places under this
                                                // tab, in workspace order, so they come before any
                                                // panel added from the tab source itself.
                                                foreach (WSRibbonPanelSourceReference panelSrcRefWS in tabSrcRefWS.WSRibbonPanelSourceReferences)
                                                {
                                                    if (null != panelSrcRefWS)
                                                    {
                                                        if (!string.IsNullOrEmpty(panelSrcRefWS.PanelId) && panelSrcRefWS.AttShow != eRibbonTabDisplay.DENY)
                                                        {
                                                            bool bSearchOtherDB = false;
                                                            String dbName = null;
                                                            String panelId = panelSrcRefWS.PanelId;
                                                            int dotIndex = -1;
                                                            // A dotted PanelId names another database:
                                                            // "GroupA.Panel1" splits at the first dot into
                                                            // database GroupA and panel Panel1, while an
                                                            // undotted id is looked up in FirstDatabase.
                                                            dotIndex = panelId.IndexOf('.');
                                                            if (-1 != dotIndex)
                                                            {
                                                                bSearchOtherDB = true;
                                                                dbName = panelId.Substring(0, dotIndex);
                                                                panelId = panelId.Substring(dotIndex + 1, panelId.Length - (dotIndex + 1));
                                                            }

                                                            IDatabaseSet dbSet = mCuixDatabaseSet;
                                                            if (null != dbSet)
                                                            {
                                                                Database dataBase = null;
                                                                if (bSearchOtherDB && !string.IsNullOrEmpty(dbName))
                                                                {
                                                                    dataBase = dbSet.getDatabaseByName(dbName);
                                                                }
                                                                else
                                                                {
                                                                    dataBase = dbSet.FirstDatabase;
                                                                }

                                                                if (null != dataBase)
                                                                {
                                                                    RibbonPanelSource panelSrc = dataBase.GetRibbonPanelSource(panelId);
                                                                    if (null != panelSrc)
                                                                    {
                                                                        IWPFElement panelElem = this.createRibbonPanel(panelSrcRefWS.UID, panelSrc, tabElem);

                                                                        if (panelElem != null)
                                                                        {
                                                                            panelElem.Data = panelSrc;

                                                                            tabElem.AddChildElement(panelElem);

                                                                            if (null != panelArray)
                                                                            {
                                                                                // Every non-DENY panel is added to the tab, but only
                                                                                // ALLOW ones are queued for content, so a panel with
                                                                                // any other non-DENY state stays an empty shell.
                                                                                if (panelSrcRefWS.AttShow == eRibbonTabDisplay.ALLOW)
                                                                                {
                                                                                    panelArray.Add(new PanelData(panelElem, panelSrc));
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // menu look priority 3, search RibbonPanelSource from tab source
                                            if (null != tabSrc.RibbonPanelSourceReferences)
                                            {
                                                // Second pass: panels the tab source lists itself,
                                                // looked up in the tab's own database, each skipped
                                                // when the workspace already placed it in the first
                                                // pass.
                                                CuiObjectContainer panelRefContainer = tabSrc.RibbonPanelSourceReferences;
                                                if (null != panelRefContainer)
                                                {
                                                    foreach (RibbonPanelSourceReference panelSrcRef in panelRefContainer)
                                                    {
                                                        if (null != panelSrcRef)
                                                        {
                                                            RibbonPanelSource panelSrc = db.GetRibbonPanelSource(panelSrcRef.PanelId);
                                                            if (null != panelSrc)
                                                            {
                                                                // Search idx by panelSrcRef.UID
                                                                int idx = tabSrc.FindPanelIdIndexFromZero(panelSrcRef.UID, panelSrcRef.PanelId);
                                                                // A negative index from FindPanelIdIndexFromZero
                                                                // skips the duplicate check, so such a panel is
                                                                // always added.
                                                                if (idx >= 0)
                                                                {
                                                                    // Search the panel in the workspace, if it is reference do not add.
                                                                    String panelId = panelSrcRef.PanelId;
                                                                    // The id is qualified to match the dotted form the
                                                                    // workspace uses for other databases: with db GroupB
                                                                    // not first, Panel2 becomes "GroupB.Panel2", and
                                                                    // with idx it must match a workspace reference for
                                                                    // the panel to be skipped.
                                                                    if (cuixDbSet.FirstDatabase != db)
                                                                    {
                                                                        panelId = dbGroupName + "." + panelId;
                                                                    }

                                                                    WSRibbonPanelSourceReference refWS = tabSrcRefWS.getWSRPanelSourRefByPanelIdAndIndex(panelId, idx);
                                                                    if (null != refWS)
                                                                    {
                                                                        continue;
                                                                    }
                                                                }

                                                                IWPFElement panelElem = this.createRibbonPanel(panelSrcRef.UID, panelSrc, tabElem);

                                                                if (panelElem != null)
                                                                {
                                                                    panelElem.Data = panelSrc;

                                                                    tabElem.AddChildElement(panelElem);

                                                                    if (null != panelArray)
                                                                    {
                                                                        // Panels from the tab source are always queued for
                                                                        // content, unlike workspace-placed ones, which need
                                                                        // ALLOW.
                                                                        panelArray.Add(new PanelData(panelElem, panelSrc));
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return rc;
        }

        // create panels from panelSource, it is specific for dynamic function, user should give panel's ID itself
        // in CAD, it usual to call this function after click some button.
        public CreateResult CreatePanels(IWPFElement panelElement, RibbonPanelSource panelSrc)
        {
            // In this situation, It's okay for no children be assigned.
            if (null == panelSrc || null == panelSrc.Children)
            {
                return CreateResult.Good;
            }

            // panelElement must be non-null whenever panelSrc has children; each child goes
            // through createRibbonElement, and null results are skipped.
            foreach (CuiObject child in panelSrc.Children)
            {
                if (null != child)
                {
                    IWPFElement elm = this.createRibbonElement(child, panelElement);
                    if (null != elm)
                    {
                        panelElement.AddChildElement(elm);
                    }
                }
            }

            // Runs after the loop because the large image is taken from the first item just added;
            // only a RibbonGroup frame gets it.
            if ((panelElement.FrameworkElm is RibbonGroup))
            {
                RibbonGroup panel = panelElement.FrameworkElm as RibbonGroup;
                panel.LargeImageSource = ZwRibbonMenu.GetIconFromFirstItem(panel);
            }

            // Always Good, even when some children produced no element.
            return CreateResult.Good;
        }

        // create tab that is not in workspace, it is specific to some dynamic function.
        public CreateResult CreateContextTab(IRibbonMenu rm, RibbonTabSource tabSrc, out ZwRibbonTabSource rbTabSrcWpfElem)
        {
            // The out value is null on every early return and every path returns Good, so callers
            // must test rbTabSrcWpfElem rather than the result to know whether a tab was made.
            rbTabSrcWpfElem = null;

            if (null == rm ||
                null == tabSrc)
            {
                return CreateResult.Good;
            }

            // rm.Data must be set, as createWorkspace does, and CreateContexTabGroup further needs
            // it to be a Database.
            if (null == rm.Data)
            {
                return CreateResult.Good;
            }

            IWPFElement wpfTabSrc = this.createRibbonTab(tabSrc, rm);
            if (null == wpfTabSrc)
            {
                return CreateResult.Good;
            }

            rbTabSrcWpfElem = wpfTabSrc as ZwRibbonTabSource;
            if (null == rbTabSrcWpfElem)
            {
                return CreateResult.Good;
            }

            rbTabSrcWpfElem.Data = tabSrc;
            // Marked as a context tab before AddTab and before any panel is built.
            rbTabSrcWpfElem.isContextTab = true;

            rm.AddTab(rbTabSrcWpfElem);

            this.CreateContexTabGroup(rm, rbTabSrcWpfElem, tabSrc);

            // Styling runs after CreateContexTabGroup so each panel already holds its controls
            // when UpdateUIStyle is called on it.
            foreach (IWPFElement child in wpfTabSrc.ChildElements)
            {
                if (null != child)
                {
                    child.UpdateUIStyle();
                }
            }

            return CreateResult.Good;
        }

        // create group for context tree
        public CreateResult CreateContexTabGroup(IRibbonMenu rm, ZwRibbonTabSource rbTabSrcWpfElem, RibbonTabSource tabSrc)
        {
            if (null == rm ||
                null == tabSrc)
            {
                return CreateResult.Good;
            }

            if (null == rm.Data)
            {
                return CreateResult.Good;
            }

            // Panels resolve only in the menu's Database, the first database for a menu from
            // createWorkspace; PanelId is not split at a dot here, unlike in CreateTabs.
            Database db = rm.Data as Database;
            if (null == db)
            {
                return CreateResult.Good;
            }

            List<PanelData> panelDataArray = new List<PanelData>();

            if (null != tabSrc.RibbonPanelSourceReferences)
            {
                foreach (RibbonPanelSourceReference rpSrcRef in tabSrc.RibbonPanelSourceReferences)
                {
                    if (null != rpSrcRef)
                    {
                        RibbonPanelSource rpSrc = null;
                        if (null != db)
                        {
                            rpSrc = db.GetRibbonPanelSource(rpSrcRef.PanelId);
                        }

                        if (null != rpSrc)
                        {
                            IWPFElement elmPanel = this.createRibbonPanel(rpSrcRef.UID, rpSrc, rbTabSrcWpfElem);
                            if (null != elmPanel)
                            {
                                ZwRibbonPanelSource zwRPS = elmPanel as ZwRibbonPanelSource;
                                // Every context panel is marked for merged display, whatever the
                                // tab source's DisplayType.
                                zwRPS.isMergedDisplay = true;

                                elmPanel.Data = rpSrc;
                                rbTabSrcWpfElem.AddChildElement(elmPanel);

                                if (null != panelDataArray)
                                {
                                    panelDataArray.Add(new PanelData(elmPanel, rpSrc));
                                }
                            }
                        }
                    }
                }
            }

            // As in createWorkspace, all panels are attached before any is filled; CreatePanels
            // results are ignored and the method returns Good.
            if (panelDataArray.Count > 0)
            {
                foreach (PanelData pd in panelDataArray)
                {
                    if (null != pd.mPanelElm && null != pd.mPanelSrc)
                    {
                        // Call the created ribbon panels' createall routines
                        this.CreatePanels(pd.mPanelElm, pd.mPanelSrc);
                    }
                }
            }

            return CreateResult.Good;
        }

        // create StackPanel that used to contains a row.
        protected IWPFElement createStackPanel(CuiObject data, IWPFElement parentElm)
        {
            ZwStackPanel elm = null;

            // Create Framework
            System.Windows.Controls.StackPanel stackPanel = new System.Windows.Controls.StackPanel();
            stackPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center; // set this value to be center, so that the row system can align them vertical middle.

            // data.Name selects the layout and must be RibbonRow, RibbonRowPanel or
            // RibbonFoldPanel, since for any other name elm stays null and the Children check at
            // the end throws NullReferenceException.
            string szElementKindName = data.Name;
            if (szElementKindName == "RibbonRow")
            {
                elm = new ZwStackPanel((data as RibbonRow).UID, EnumControlType.StackPanelCtrl, parentElm, stackPanel);
                // Only the RibbonRow branch stores the source object in Data; row panels and fold
                // panels leave Data unset.
                elm.Data = data;

                // Set orientation
                elm.Orientation = System.Windows.Controls.Orientation.Horizontal;

                if ((data as RibbonRow).RibbonRowSubElements != null)
                {
                    foreach (CuiObject item in (data as RibbonRow).RibbonRowSubElements)
                    {
                        IWPFElement childElm = null;

                        // For jump over the other stack panels
                        if (item is RibbonRow || item is RibbonRowPanel || item is RibbonFoldPanel)
                        {
                            // Nested rows, row panels and fold panels recurse into this method
                            // with this element as parent, so layouts of any depth become nested
                            // ZwStackPanels; every other item goes to the factory.
                            childElm = createStackPanel(item, elm);
                        }
                        else
                        {
                            childElm = this.ControlFactory.createElement(item, elm);
                        }

                        if (null != childElm)
                        {
                            elm.AddChildElement(childElm);
                        }
                    }
                }
            }
            else if (szElementKindName == "RibbonRowPanel")
            {
                elm = new ZwStackPanel((data as RibbonRowPanel).UID, EnumControlType.StackPanelCtrl, parentElm, stackPanel);
                // A row panel stacks its rows top to bottom, while rows and fold panels lay items
                // out left to right.
                elm.Orientation = System.Windows.Controls.Orientation.Vertical;

                if ((data as RibbonRowPanel).RibbonRows != null)
                {
                    foreach (CuiObject item in (data as RibbonRowPanel).RibbonRows)
                    {
                        IWPFElement childElm = null;

                        if (item is RibbonRow || item is RibbonRowPanel || item is RibbonFoldPanel)
                        {
                            childElm = createStackPanel(item, elm);
                        }
                        else
                        {
                            childElm = this.ControlFactory.createElement(item, elm);
                        }

                        if (null != childElm)
                        {
                            elm.AddChildElement(childElm);
                        }
                    }
                }
            }
            else if (szElementKindName == "RibbonFoldPanel")
            {
                elm = new ZwStackPanel((data as RibbonFoldPanel).UID, EnumControlType.StackPanelCtrl, parentElm, stackPanel);
                elm.Orientation = System.Windows.Controls.Orientation.Horizontal;

                if ((data as RibbonFoldPanel).RibboFoldPanelSubElements != null)
                {
                    foreach (CuiObject item in (data as RibbonFoldPanel).RibboFoldPanelSubElements)
                    {
                        // Fold panel items all go to the factory, so a row nested in a fold panel
                        // is not turned into a stack panel here.
                        IWPFElement childElm = this.ControlFactory.createElement(item, elm);

                        if (null != childElm)
                        {
                            elm.AddChildElement(childElm);
                        }
                    }
                }
            }

            // If it has more than one child element, align the children to the top
            if (elm._StackPanel.Children.Count > 1)
            {
                // The count comes from the WPF StackPanel's Children, not the wrapper's child
                // list: with two or more the panel is top-aligned, with one or none it keeps the
                // Center set at creation.
                elm._StackPanel.VerticalAlignment = VerticalAlignment.Top;
            }

            return elm;
        }

        // create a Framework element from a pureT element
        protected IWPFElement createRibbonElement(CuiObject data, IWPFElement parentElm)
        {
            IWPFElement wpfElm = null;

            string szElementKindName = data.Name;
            // At panel level only RibbonRow and RibbonRowPanel become stack panels;
            // RibbonFoldPanel and every other kind go straight to ControlFactory.
            switch (szElementKindName)
            {
                case "RibbonRow":
                case "RibbonRowPanel":
                    {
                        wpfElm = createStackPanel(data, parentElm);
                        break;
                    }
                default:
                    {
                        wpfElm = this.ControlFactory.createElement(data, parentElm);
                        break;
                    }
            }
            return wpfElm;
        }

        public IRibbonElementFactory ControlFactory
        {
            get { return this.mControlFactory; }
            set { this.mControlFactory = value; }
        }

        private void Ribbon_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (null == this.rbRootFramework)
            {
                return;
            }

            if (this.rbRootFramework.SelectedItem != null && this.rbRootFramework.SelectedItem is RibbonTab)
            {
                // A tab's handle is the hash code of the CuiObject in its Tag, or 0 when the Tag
                // is empty or not a CuiObject.
                int curTabHandle = 0;
                RibbonTab curTab = this.rbRootFramework.SelectedItem as RibbonTab;
                if (null == curTab)
                {
                    return;
                }

                if (curTab.Tag != null)
                {
                    CuiObject data = curTab.Tag as CuiObject;
                    if (null != data)
                    {
                        curTabHandle = data.GetHashCode();
                    }
                }

                int oldTabHandle = 0;
                ZwRibbonMenu rm = this.rbRootFramework.Tag as ZwRibbonMenu;
                if (null == rm)
                {
                    return;
                }

                // CurTabHandleCached holds the handle of the last non-context tab selected.
                oldTabHandle = rm.CurTabHandleCached;

                if (oldTabHandle != curTabHandle)
                {
                    rm.processContextTab(oldTabHandle, curTabHandle);

                    // Context tabs are not cached: with normal tab A cached, selecting context tab
                    // C calls processContextTab(A, C) and A stays cached, so selecting tab B next
                    // calls processContextTab(A, B).
                    if (!rm.isContextTab(curTabHandle))
                    {
                        // cache it
                        rm.CurTabHandleCached = curTabHandle;
                    }
                }
            }
        }

        #region Ribbon root

        /// <summary>
        /// Shared by every UiCreator and overwritten by each createWorkspace call, so it refers to
        /// the root of the most recently built ribbon menu.
        /// </summary>
        public static System.Windows.FrameworkElement sRibbonRootCtrl = null;

        #endregion

        /// <summary>
        /// Set once by the constructor; every database lookup in this class goes through it.
        /// </summary>
        protected IDatabaseSet mCuixDatabaseSet;
        /// <summary>
        /// Creates each leaf control; must be assigned through ControlFactory before building.
        /// </summary>
        protected IRibbonElementFactory mControlFactory;

        /// <summary>
        /// Inner Ribbon of the last workspace built by this instance, read by the selection
        /// handler.
        /// </summary>
        protected Ribbon rbRootFramework;

        #region STATIC - Resource dlls for UI customer

        /// <summary>
        /// Created once when the class is first used, from the language short name in ZwWpfHelp at
        /// that moment; later changes to that field do not affect it.
        /// </summary>
        protected static UiCreatorResUtil mUiCreatorResDll = new UiCreatorResUtil(ZwWpfHelp.m_sCurLanguageShortName);

        #endregion
    }
}
