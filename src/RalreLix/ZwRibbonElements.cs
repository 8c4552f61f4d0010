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
    public class ZwLabel : ZwWpfElement
    {
        public ZwLabel(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
        {
        }

        public ZwLabelControl _ZwLabelControl
        {
            get { return this.FrameworkElm as ZwLabelControl; }
        }

        public object Tag
        {
            get { return this.FrameworkElm.Tag; }
            set { this.FrameworkElm.Tag = value; }
        }
    }

    /// <summary>
    /// Grid that hosts an icon and a control side by side; children added with AddChildElement
    /// go into the grid's Children.
    /// </summary>
    public class ZwGrid : ZwWpfElement
    {
        public ZwGrid(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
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

        public Thickness Margin
        {
            get { return this.FrameworkElm.Margin; }
            set { this.FrameworkElm.Margin = value; }
        }

        public object Tag
        {
            get { return this.FrameworkElm.Tag; }
            set { this.FrameworkElm.Tag = value; }
        }
    }

    /// <summary>
    /// Icon image; source, size and margin go to the wrapped Image.
    /// </summary>
    public class ZwImage : ZwWpfElement
    {
        public ZwImage(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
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

        public double Width
        {
            get { return this.FrameworkElm.Width; }
            set { this.FrameworkElm.Width = value; }
        }

        public double Height
        {
            get { return this.FrameworkElm.Height; }
            set { this.FrameworkElm.Height = value; }
        }

        public Thickness Margin
        {
            get { return this.FrameworkElm.Margin; }
            set { this.FrameworkElm.Margin = value; }
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            this.FrameworkElm.SetValue(dp, value);
        }
    }
}
