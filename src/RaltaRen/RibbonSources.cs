namespace RaltaRen
{
    /// <summary>
    /// The ribbon part of a database: tab sources, panel sources and context tab selectors.
    /// </summary>
    public class RibbonRoot
    {
        public CuiObjectContainer RibbonTabSources { get; } = new CuiObjectContainer();

        public CuiObjectContainer RibbonPanelSources { get; } = new CuiObjectContainer();

        public RibbonTabSelectors RibbonTabSelectors { get; } = new RibbonTabSelectors();

        /// <summary>
        /// The tab source with this UID, or null.
        /// </summary>
        public RibbonTabSource GetTabSourceById(string id)
        {
            return RibbonTabSources.GetById<RibbonTabSource>(id);
        }
    }

    /// <summary>
    /// The context tab selectors of a ribbon.
    /// </summary>
    public class RibbonTabSelectors
    {
        public CuiObjectContainer RibbonTabSelectorss { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// Shows the tab source whose UID is Tabs when the context rule named Rule applies.
    /// </summary>
    public class RibbonTabSelector : CuiObject
    {
        public RibbonTabSelector(Database database, string uid) : base(database, uid)
        {
        }

        public string Rule { get; set; }

        public string Tabs { get; set; }
    }

    /// <summary>
    /// A ribbon tab: its text and its references to panel sources.
    /// </summary>
    public class RibbonTabSource : CuiObject
    {
        public RibbonTabSource(Database database, string uid) : base(database, uid)
        {
        }

        public string Text { get; set; }

        /// <summary>
        /// "Merged" shows the tab merged into the current one.
        /// </summary>
        public string DisplayType { get; set; }

        public CuiObjectContainer RibbonPanelSourceReferences { get; } = new CuiObjectContainer();

        /// <summary>
        /// The position, from zero, of the reference with this UID among the tab's references to this panel id; -1 if none.
        /// </summary>
        public int FindPanelIdIndexFromZero(string uid, string panelId)
        {
            int index = 0;
            foreach (CuiObject o in RibbonPanelSourceReferences)
            {
                RibbonPanelSourceReference panelRef = o as RibbonPanelSourceReference;
                if (panelRef != null && panelRef.PanelId == panelId)
                {
                    if (panelRef.UID == uid)
                    {
                        return index;
                    }
                    index++;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// A tab's reference to a panel source (PanelId is its UID).
    /// </summary>
    public class RibbonPanelSourceReference : CuiObject
    {
        public RibbonPanelSourceReference(Database database, string uid) : base(database, uid)
        {
        }

        public string PanelId { get; set; }
    }

    /// <summary>
    /// A ribbon panel: its text and its items.
    /// </summary>
    public class RibbonPanelSource : CuiObject
    {
        public RibbonPanelSource(Database database, string uid) : base(database, uid)
        {
        }

        public string Text { get; set; }

        public CuiObjectContainer Children { get; } = new CuiObjectContainer();
    }
}
