using System.Collections.Generic;
using System.Windows;

using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;

namespace RalreLix
{
    /// <summary>
    /// Base of the tab and panel wrappers: the colours go to the element and on to its children.
    /// </summary>
    public class ZwRibbonSourceBase : ZwWpfElement
    {
        public ZwRibbonSourceBase(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
        {
        }

        /// <summary>
        /// Applies the colours to this element, then passes them on to its children.
        /// </summary>
        public override void UpdateUIStyle()
        {
            base.UpdateUIStyle();
            foreach (IWPFElement child in this.ChildElements)
            {
                if (null != child)
                {
                    child.UpdateUIStyle();
                }
            }
        }
    }

    /// <summary>
    /// A ribbon tab built from a CUI tab source; the tab's text is the RibbonTab's Header.
    /// </summary>
    public class ZwRibbonTabSource : ZwRibbonSourceBase
    {
        public ZwRibbonTabSource(string uid, IWPFElement parentElm, FrameworkElement frameworkElm, string text)
            : base(uid, parentElm, frameworkElm)
        {
            this._RibbonTab.Header = text;
        }

        public RibbonTab _RibbonTab
        {
            get { return this.FrameworkElm as RibbonTab; }
        }

        /// <summary>
        /// The tab's display text (its Header); empty when it has none.
        /// </summary>
        public string TabName
        {
            get { return System.Convert.ToString(this._RibbonTab.Header); }
        }

        /// <summary>
        /// True for a tab shown for a context (selection, command), not one of the workspace.
        /// </summary>
        public bool isContextTab { get; set; }

        /// <summary>
        /// True while context panels are merged into this tab.
        /// </summary>
        public bool isMergedDisplay { get; set; }

        /// <summary>
        /// Handles of the context tab sources whose panels are merged into this tab.
        /// </summary>
        public List<int> ContextTabsHandleMerged { get; } = new List<int>();

        public Visibility Visibility
        {
            set { this.FrameworkElm.Visibility = value; }
        }
    }

    /// <summary>
    /// A ribbon panel (RibbonGroup) built from a CUI panel source; the panel's text is the
    /// group's Header.
    /// </summary>
    public class ZwRibbonPanelSource : ZwRibbonSourceBase
    {
        public ZwRibbonPanelSource(string uid, IWPFElement parentElm, FrameworkElement frameworkElm, string text)
            : base(uid, parentElm, frameworkElm)
        {
            this._RibbonGroup.Header = text;
        }

        public RibbonGroup _RibbonGroup
        {
            get { return this.FrameworkElm as RibbonGroup; }
        }

        /// <summary>
        /// True for a panel merged into a tab from a context tab source.
        /// </summary>
        public bool isMergedDisplay { get; set; }
    }
}
