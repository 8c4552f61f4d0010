/*
 * Wraps a ribbon quick-access toolbar element and exposes it with its specific type.
 */
using System.Windows.Controls;
using System.Windows;
using EvnoTec.Controls.ZwRibbon;
using ZwRibbonBase;

namespace RalreLix
{
    public class ZwRibbonQuickAccessToolBar : ZwWpfElement
    {
        public ZwRibbonQuickAccessToolBar(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.QuickAccessToolBar, parentElm, frameworkElm)
        { 
        }

        /// <summary>
        /// Returns null when no element is wrapped or the element is not a
        /// RibbonQuickAccessToolBar, because the as cast yields null.
        /// </summary>
        public RibbonQuickAccessToolBar _RibbonQuickAccessToolBar
        {
            get
            {
                if (this.FrameworkElm == null)
                { return null; }
                return this.FrameworkElm as RibbonQuickAccessToolBar;
            }
        }
    }
}
