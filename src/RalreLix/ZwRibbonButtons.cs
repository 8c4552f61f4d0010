/*
 * Wrappers that tie ribbon button and separator controls to the element tree. Each wrapper
 * receives the control it wraps and forwards typed, mostly set-only properties to it. The typed
 * accessors use an as-cast, so a control of the wrong type gives null and the setters that use it
 * throw. The command button can wrap either a ribbon button or an application menu item. Its
 * tooltip setters pick whichever one is present, while its label, images, header and icon each
 * work only on one kind.
 */
using System.Windows;
using System.Windows.Media;

using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;

namespace RalreLix
{
    /// <summary>
    /// Quick-access ribbon button; image and tooltip go to the wrapped RibbonButton.
    /// </summary>
    public class ZwRibbonButton : ZwRibbonButtonBase
    {
        /// <summary>
        /// Unlike the other wrappers, this one fixes its control type to RIBBON_TEXTBUTTON instead
        /// of taking it from the caller.
        /// </summary>
        public ZwRibbonButton(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.RIBBON_TEXTBUTTON, parentElm, frameworkElm)
        {
        }

        /// <summary>
        /// Null when the wrapped control is not a RibbonButton, which makes every setter below
        /// throw.
        /// </summary>
        public RibbonButton _RibbonButton
        {
            get { return this.FrameworkElm as RibbonButton; }
        }

        public ImageSource SmallImageSource
        {
            set { this._RibbonButton.SmallImageSource = value; }
        }

        public string ToolTipTitle
        {
            set { this._RibbonButton.ToolTipTitle = value; }
        }

        public string ToolTipDescription
        {
            set { this._RibbonButton.ToolTipDescription = value; }
        }

        public string ToolTipFooterTitle
        {
            set { this._RibbonButton.ToolTipFooterTitle = value; }
        }
    }

    /// <summary>
    /// Ribbon split button; its children (menu items, separators) become the button's items.
    /// </summary>
    public class ZwRibbonSplitButton : ZwRibbonButtonBase
    {
        /// <summary>
        /// The control type comes from the caller and is passed through unchanged.
        /// </summary>
        public ZwRibbonSplitButton(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }

        /// <summary>
        /// Null when the wrapped control is not a RibbonSplitButton; Label, the images and the
        /// tooltip setters depend on it.
        /// </summary>
        public RibbonSplitButton _RibbonSplitButton
        {
            get { return this.FrameworkElm as RibbonSplitButton; }
        }

        /// <summary>
        /// Kept on the control itself (ZwDependencyProperty.BehaviorProperty), where the menu item
        /// click handler reads it back.
        /// </summary>
        public string Behavior
        {
            // Returns null if the property was never set or holds a non-string.
            get { return this.FrameworkElm.GetValue(ZwDependencyProperty.BehaviorProperty) as string; }
            // Written to the wrapped control directly, so it works even when the typed accessor
            // above is null.
            set { this.FrameworkElm.SetValue(ZwDependencyProperty.BehaviorProperty, value); }
        }

        public string Label
        {
            set { this._RibbonSplitButton.Label = value; }
        }

        public ImageSource LargeImageSource
        {
            set { this._RibbonSplitButton.LargeImageSource = value; }
        }

        public ImageSource SmallImageSource
        {
            set { this._RibbonSplitButton.SmallImageSource = value; }
        }

        /// <summary>
        /// Set on the wrapped control directly, so it works for any control type.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            set { this.FrameworkElm.VerticalAlignment = value; }
        }

        public string TooltipTitle
        {
            set { this._RibbonSplitButton.ToolTipTitle = value; }
        }

        public string TooltipDescription
        {
            set { this._RibbonSplitButton.ToolTipDescription = value; }
        }

        public string TooltipFooterTitle
        {
            set { this._RibbonSplitButton.ToolTipFooterTitle = value; }
        }
    }

    /// <summary>
    /// Command button: wraps a RibbonButton (in a row or the quick-access toolbar) or, under a
    /// split button, a RibbonApplicationMenuItem. Label and the small/large images go to the
    /// button, Header and ImageSource to the menu item, the tooltip to either.
    /// </summary>
    public class ZwRibbonCommandButton : ZwRibbonButtonBase
    {
        public ZwRibbonCommandButton(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }

        /// <summary>
        /// Null when the command button wraps a menu item, e.g. under a split button.
        /// </summary>
        public RibbonButton _RibbonButton
        {
            get { return this.FrameworkElm as RibbonButton; }
        }

        /// <summary>
        /// Null when the command button wraps a RibbonButton in a row or the toolbar.
        /// </summary>
        public RibbonApplicationMenuItem _RibbonApplicationMenuItem
        {
            get { return this.FrameworkElm as RibbonApplicationMenuItem; }
        }

        public string Label
        {
            // Label works only for the button form; on a menu item the accessor is null and this
            // throws.
            get { return this._RibbonButton.Label; }
            set { this._RibbonButton.Label = value; }
        }

        public ImageSource LargeImageSource
        {
            set { this._RibbonButton.LargeImageSource = value; }
        }

        public ImageSource SmallImageSource
        {
            set { this._RibbonButton.SmallImageSource = value; }
        }

        /// <summary>
        /// Header, and ImageSource below, work only for the menu item form.
        /// </summary>
        public object Header
        {
            get { return this._RibbonApplicationMenuItem.Header; }
            set { this._RibbonApplicationMenuItem.Header = value; }
        }

        public ImageSource ImageSource
        {
            set { this._RibbonApplicationMenuItem.ImageSource = value; }
        }

        public string TooltipTitle
        {
            set
            {
                // Goes to the button if there is one, otherwise to the menu item; if the control
                // is neither, the else branch dereferences null.
                if (null != this._RibbonButton)
                {
                    this._RibbonButton.ToolTipTitle = value;
                }
                else
                {
                    this._RibbonApplicationMenuItem.ToolTipTitle = value;
                }
            }
        }

        public string TooltipDescription
        {
            set
            {
                if (null != this._RibbonButton)
                {
                    this._RibbonButton.ToolTipDescription = value;
                }
                else
                {
                    this._RibbonApplicationMenuItem.ToolTipDescription = value;
                }
            }
        }

        public string TooltipFooterTitle
        {
            set
            {
                if (null != this._RibbonButton)
                {
                    this._RibbonButton.ToolTipFooterTitle = value;
                }
                else
                {
                    this._RibbonApplicationMenuItem.ToolTipFooterTitle = value;
                }
            }
        }
    }

    /// <summary>
    /// Ribbon toggle button; label, images and tooltip go to the wrapped RibbonToggleButton.
    /// </summary>
    public class ZwRibbonToggleButton : ZwRibbonButtonBase
    {
        /// <summary>
        /// The control type comes from the caller, as with the split and command buttons.
        /// </summary>
        public ZwRibbonToggleButton(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }

        public RibbonToggleButton _RibbonToggleButton
        {
            // Null when the wrapped control is not a RibbonToggleButton, which makes every member
            // below throw.
            get { return this.FrameworkElm as RibbonToggleButton; }
        }

        public string Label
        {
            get { return this._RibbonToggleButton.Label; }
            set { this._RibbonToggleButton.Label = value; }
        }

        public ImageSource LargeImageSource
        {
            set { this._RibbonToggleButton.LargeImageSource = value; }
        }

        public ImageSource SmallImageSource
        {
            set { this._RibbonToggleButton.SmallImageSource = value; }
        }

        public string TooltipTitle
        {
            set { this._RibbonToggleButton.ToolTipTitle = value; }
        }

        public string TooltipDescription
        {
            set { this._RibbonToggleButton.ToolTipDescription = value; }
        }

        public string TooltipFooterTitle
        {
            set { this._RibbonToggleButton.ToolTipFooterTitle = value; }
        }
    }

    /// <summary>
    /// Separator: a RibbonSeparator inside a split button's list, or an owner-drawn line (any
    /// FrameworkElement, e.g. a Rectangle) in a row or the quick-access toolbar.
    /// </summary>
    public class ZwRibbonSeparator : ZwWpfElement
    {
        /// <summary>
        /// Derives from ZwWpfElement, not the button base, and adds no members, so it works with
        /// whatever control it is given.
        /// </summary>
        public ZwRibbonSeparator(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }
    }
}
