using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using ZwRibbonBase;
using ZwRibbonControls;

namespace RalreLix
{
    /// <summary>
    /// Base of the control wrappers: size, margin, tag, tooltip and other dependency properties go
    /// to the wrapped control.
    /// </summary>
    public class ZwRibbonControlBase : ZwWpfElement
    {
        public ZwRibbonControlBase(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
        {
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

        public object Tag
        {
            set { this.FrameworkElm.Tag = value; }
        }

        public object ToolTip
        {
            set { this.FrameworkElm.ToolTip = value; }
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            this.FrameworkElm.SetValue(dp, value);
        }
    }

    /// <summary>
    /// Drop-down list (style, layer, UCS ... combos); size, margin, tag and tooltip go to the
    /// wrapped combo.
    /// </summary>
    public class ZwRibbonComboBoxBase : ZwRibbonControlBase
    {
        public ZwRibbonComboBoxBase(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }
    }

    /// <summary>
    /// Drop-down with an extra button in its list (workspace picker, and the galleries through
    /// ZwRibbonGalleryCtrlBase); size, margin, tag and tooltip go to the wrapped combo.
    /// </summary>
    public class ZwRibbonExpandComboBox : ZwRibbonControlBase
    {
        public ZwRibbonExpandComboBox(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }

        /// <summary>
        /// Caption of the update button below the wrapped combo's drop-down list.
        /// </summary>
        public string BtnName
        {
            set { (this.FrameworkElm as ComboBoxBase).BtnName = value; }
        }
    }

    /// <summary>
    /// List box (visual styles, viewports); size, margin and tooltip go to the wrapped list.
    /// </summary>
    public class ZwRibbonListBoxBase : ZwRibbonControlBase
    {
        public ZwRibbonListBoxBase(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }
    }

    /// <summary>
    /// Text box control; size, margin and tooltip go to the wrapped control.
    /// </summary>
    public class ZwRibbonTextBoxControl : ZwRibbonControlBase
    {
        public ZwRibbonTextBoxControl(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }
    }

    /// <summary>
    /// Find-text control; size, margin and tooltip go to the wrapped control.
    /// </summary>
    public class ZwRibbonFindTextControl : ZwRibbonControlBase
    {
        public ZwRibbonFindTextControl(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }
    }

    /// <summary>
    /// Numeric spinner; size, margin, tooltip and the value, range and precision go to the
    /// wrapped NumericSpinnerControl.
    /// </summary>
    public class ZwRibbonNumSpinnerCtrlBase : ZwRibbonControlBase
    {
        public ZwRibbonNumSpinnerCtrlBase(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }

        public NumericSpinnerControl _NumericSpinnerControl
        {
            get { return this.FrameworkElm as NumericSpinnerControl; }
        }

        public double Value
        {
            get { return this._NumericSpinnerControl.Value; }
            set { this._NumericSpinnerControl.Value = value; }
        }

        public double Minimum
        {
            get { return this._NumericSpinnerControl.Minimum; }
            set { this._NumericSpinnerControl.Minimum = value; }
        }

        public double Maximum
        {
            get { return this._NumericSpinnerControl.Maximum; }
            set { this._NumericSpinnerControl.Maximum = value; }
        }

        public int Precision
        {
            get { return this._NumericSpinnerControl.Precision; }
            set { this._NumericSpinnerControl.Precision = value; }
        }
    }

    /// <summary>
    /// Lays out a 16x16 icon in column 0 and the spinner in column 1 of its own grid, as
    /// ZwRibbonGalleryControl does for a combo; callers host ZwGrid, not this element's frame.
    /// </summary>
    public class ZwRibbonNumericSpinnerControl : ZwWpfElement
    {
        protected ZwGrid mZwGrid;
        protected ZwImage mZwImage;
        protected ZwRibbonNumSpinnerCtrlBase mSpinnerCtrlBase;

        public ZwRibbonNumericSpinnerControl(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
        {
            mZwGrid = new ZwGrid(uid, parentElm, new Grid());
            mZwGrid.Margin = new Thickness(1);
            mZwGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mZwGrid.ColumnDefinitions.Add(new ColumnDefinition());

            mZwImage = new ZwImage(Guid.NewGuid().ToString(), mZwGrid, new Image());
            mZwImage.Margin = new Thickness(2, 0, 2, 0);
            mZwImage.Height = 16;
            mZwImage.Width = 16;
            mZwImage.SetValue(Grid.ColumnProperty, 0);
            mZwGrid.AddChildElement(mZwImage);

            mSpinnerCtrlBase = new ZwRibbonNumSpinnerCtrlBase(Guid.NewGuid().ToString(), mZwGrid, frameworkElm);
            mSpinnerCtrlBase.SetValue(Grid.ColumnProperty, 1);
            mZwGrid.AddChildElement(mSpinnerCtrlBase);
        }

        /// <summary>
        /// Width and Margin size the spinner only; the icon keeps its own size.
        /// </summary>
        public double Width
        {
            set { mSpinnerCtrlBase.Width = value; }
        }

        public Thickness Margin
        {
            set { mSpinnerCtrlBase.Margin = value; }
        }

        public double Value
        {
            set { mSpinnerCtrlBase.Value = value; }
        }

        public double Minimum
        {
            set { mSpinnerCtrlBase.Minimum = value; }
        }

        public double Maximum
        {
            set { mSpinnerCtrlBase.Maximum = value; }
        }

        public int Precision
        {
            set { mSpinnerCtrlBase.Precision = value; }
        }

        /// <summary>
        /// The icon in column 0.
        /// </summary>
        public ImageSource Source
        {
            set { mZwImage.Source = value; }
        }

        public object ToolTip
        {
            set { mSpinnerCtrlBase.ToolTip = value; }
        }

        /// <summary>
        /// The visual root to insert into the ribbon.
        /// </summary>
        public ZwGrid ZwGrid
        {
            get { return mZwGrid; }
        }
    }
}
