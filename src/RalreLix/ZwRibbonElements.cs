using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using ZwRibbonBase;
using ZwRibbonControls;

namespace RalreLix
{
    /// <summary>
    /// Text label of the drawing-compare tab; Tag goes to the wrapped ZwLabelControl.
    /// </summary>
    public class ZwLabel : ZwRibbonControlBase
    {
        public ZwLabel(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }

        public ZwLabelControl _ZwLabelControl
        {
            get { return this.FrameworkElm as ZwLabelControl; }
        }
    }

    /// <summary>
    /// Grid that hosts an icon and a control side by side; children added with AddChildElement
    /// go into the grid's Children.
    /// </summary>
    public class ZwGrid : ZwRibbonControlBase
    {
        public ZwGrid(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }

        public Grid _Grid
        {
            get { return this.FrameworkElm as Grid; }
        }

        public ColumnDefinitionCollection ColumnDefinitions
        {
            get { return this._Grid.ColumnDefinitions; }
        }
    }

    /// <summary>
    /// Icon image; source, size and margin go to the wrapped Image.
    /// </summary>
    public class ZwImage : ZwRibbonControlBase
    {
        public ZwImage(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }

        public Image _Image
        {
            get { return this.FrameworkElm as Image; }
        }

        public ImageSource Source
        {
            get { return this._Image.Source; }
            set { this._Image.Source = value; }
        }
    }
}
