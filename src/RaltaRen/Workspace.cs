namespace RaltaRen
{
    /// <summary>
    /// A workspace: which tabs, panels and quick access toolbar the ribbon shows.
    /// </summary>
    public class Workspace : CuiObject
    {
        public Workspace(Database database, string uid, string workspaceName) : base(database, uid)
        {
            WorkspaceName = workspaceName;
        }

        /// <summary>
        /// The name Database.GetWorkspace looks for.
        /// </summary>
        public string WorkspaceName { get; }

        public WSRibbonRoot RibbonRoot { get; } = new WSRibbonRoot();

        public WSQuickAccessToolbarRoot WSQuickAccessToolbarRoot { get; } = new WSQuickAccessToolbarRoot();
    }

    /// <summary>
    /// An entry of the workspace picker.
    /// </summary>
    public class WorkspaceConfig : CuiObject
    {
        public WorkspaceConfig(Database database, string uid, LocalizedText workspaceName, bool display) : base(database, uid)
        {
            WorkspaceName = workspaceName;
            Display = display;
        }

        public LocalizedText WorkspaceName { get; }

        public bool Display { get; }
    }

    /// <summary>
    /// The tabs of a workspace.
    /// </summary>
    public class WSRibbonRoot
    {
        public CuiObjectContainer WSRibbonTabSourceReferences { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// A workspace's reference to a tab source (TabId is its UID) in the database of MenuGroup.
    /// </summary>
    public class WSRibbonTabSourceReference : CuiObject
    {
        public WSRibbonTabSourceReference(Database database, string uid) : base(database, uid)
        {
        }

        public eRibbonTabDisplay AttShow { get; set; }

        public string MenuGroup { get; set; }

        public string TabId { get; set; }

        public CuiObjectContainer WSRibbonPanelSourceReferences { get; } = new CuiObjectContainer();

        /// <summary>
        /// The index-th (from zero) panel reference to this panel id, or null.
        /// </summary>
        public WSRibbonPanelSourceReference getWSRPanelSourRefByPanelIdAndIndex(string panelId, int index)
        {
            int found = 0;
            foreach (CuiObject o in WSRibbonPanelSourceReferences)
            {
                WSRibbonPanelSourceReference panelRef = o as WSRibbonPanelSourceReference;
                if (panelRef != null && panelRef.PanelId == panelId)
                {
                    if (found == index)
                    {
                        return panelRef;
                    }
                    found++;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A workspace's reference to a panel source; PanelId is its UID, written "group.panel" for a panel of another database.
    /// </summary>
    public class WSRibbonPanelSourceReference : CuiObject
    {
        public WSRibbonPanelSourceReference(Database database, string uid) : base(database, uid)
        {
        }

        public eRibbonTabDisplay AttShow { get; set; }

        public string PanelId { get; set; }
    }

    /// <summary>
    /// The quick access toolbar of a workspace.
    /// </summary>
    public class WSQuickAccessToolbarRoot
    {
        public WSQuickAccessToolbarReference WSQuickAccessToolbarReference { get; set; }
    }

    /// <summary>
    /// Names the quick access toolbar (ToolbarId is its UID) in the database of MenuGroup.
    /// </summary>
    public class WSQuickAccessToolbarReference
    {
        public string MenuGroup { get; set; }

        public string ToolbarId { get; set; }
    }
}
