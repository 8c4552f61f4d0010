/*
 * Wraps WPF framework elements in IWPFElement objects that keep their identity, parent, command,
 * children and context menu in a WpfElementData instance, so every tree operation on a wrapper is
 * forwarded to that store. UpdateUIStyle on the base wrapper copies the static ribbon colours held
 * in ZwWpfHelp into the wrapped element's resource dictionary. The stack-panel wrapper instead
 * forwards that call to each of its children, so one call restyles a whole row subtree. Button
 * wrappers expose Tag and IsEnabled straight from the framework element, and a string Behavior
 * dependency property with a null default is registered for RibbonSplitButton.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;

namespace RalreLix
{
    /// <summary>
    /// Dependency property definitions
    /// </summary>
    public class ZwDependencyProperty
    {
        public ZwDependencyProperty()
        {
        }

        // Behavior (RibbonSplitButton)
        public static DependencyProperty BehaviorProperty
            = DependencyProperty.Register("Behavior", typeof(string), typeof(RibbonSplitButton),
                new FrameworkPropertyMetadata((string)null));
    }

    /// <summary>
    /// Base WpfElement, owner all announced elements
    /// </summary>
    public class ZwWpfElement : IWPFElement
    {
        public ZwWpfElement(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
        {
            // All tree, identity and command state lives in this one WpfElementData; the wrapper
            // itself only adds the separate mData slot behind Data.
            this.mElmData = new WpfElementData(uid, ctrlType, parentElm, frameworkElm);
        }

        public FrameworkElement FrameworkElm
        {
            get { return this.mElmData.FrameworkElm; }
        }

        public EnumControlType ControlType
        {
            get { return this.mElmData.ControlType; }
        }

        public ZwRibbonBase.ICommand Command
        {
            get { return this.mElmData.Command; }
            set { this.mElmData.Command = value; }
        }

        /// <summary>
        /// The getter always yields null and the setter discards its value, so no update delegate
        /// is kept by this wrapper.
        /// </summary>
        public DGUpdateData UPDelegate
        {
            get { return null; }
            set
            {
            }
        }

        public string UID
        {
            get { return this.mElmData.UID; }
        }

        public IWPFElement Parent
        {
            get { return this.mElmData.Parent; }
        }

        /// <summary>
        /// Has an empty body, so calling it on this class, or on a subclass that does not override
        /// it, has no effect.
        /// </summary>
        public void RefreshData() { }

        /// <summary>
        /// Applies the configured ribbon colours to the element's resources.
        /// 
        /// The key times callback 'UpdateUIStyle()' is called: 
        ///   1 - On selected 'ribbonMenu' ribbon page
        ///   2 - Load csui.xml
        ///   3 - after 'ribbonMenu' being loaded
        /// </summary>
        public virtual void UpdateUIStyle()
        {
            // Background color and Test color
            this.FrameworkElm.Resources["ControlBackgroundColor"] = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonButtonBkgColor.R, ZwWpfHelp.mRibbonButtonBkgColor.G, ZwWpfHelp.mRibbonButtonBkgColor.B);
            // Color.FromRgb always sets alpha to 255, so only the R, G and B of each ZwWpfHelp
            // colour reach these resources and every colour written by this method is fully
            // opaque.
            this.FrameworkElm.Resources["ControlForegroundColor"] = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonButtonForgColor.R, ZwWpfHelp.mRibbonButtonForgColor.G, ZwWpfHelp.mRibbonButtonForgColor.B);
            // This key takes the ribbon menu foreground colour, unlike the button foreground used
            // for ControlForegroundColor just above.
            this.FrameworkElm.Resources["ControlTextForground"] = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonMenuForgColor.R, ZwWpfHelp.mRibbonMenuForgColor.G, ZwWpfHelp.mRibbonMenuForgColor.B);

            // MouseOver ...
            this.FrameworkElm.Resources["ControlMouseOver"] = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonButtonHoverHLBkgColor.R, ZwWpfHelp.mRibbonButtonHoverHLBkgColor.G, ZwWpfHelp.mRibbonButtonHoverHLBkgColor.B);
            // Hover and pressed states are stored as plain Color values, like the three keys
            // above, whereas the item and custom-control keys below are stored as SolidColorBrush
            // instances; anything that reads these keys must expect the matching type.
            this.FrameworkElm.Resources["ControlMousePress"] = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonButtonSelectedBkgColor.R, ZwWpfHelp.mRibbonButtonSelectedBkgColor.G, ZwWpfHelp.mRibbonButtonSelectedBkgColor.B);

            // For USER CONTROL, fore brush setting
            this.FrameworkElm.Resources["CustomControlForegroundColorBrush"] = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonButtonForgColor.R, ZwWpfHelp.mRibbonButtonForgColor.G, ZwWpfHelp.mRibbonButtonForgColor.B));

            // Selected Item.
            this.FrameworkElm.Resources["ItemSelected"] = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.B));

            // MouseOver Item
            this.FrameworkElm.Resources["ItemMouseOver"] = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.B));

            // MouseOver border item color, this bill be used for listbox, listctrl...
            this.FrameworkElm.Resources["ItemMouseOverBorder"] = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.R, ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.G, ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.B));

            // Border color setting
            Color borderColor = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonButtonBorderBkgColor.R, ZwWpfHelp.mRibbonButtonBorderBkgColor.G, ZwWpfHelp.mRibbonButtonBorderBkgColor.B);
            // The border colour is published twice, once as a Color and once as a brush, so both
            // colour-typed and brush-typed setters can refer to it.
            this.FrameworkElm.Resources["ControlBorderColor"] = borderColor;
            this.FrameworkElm.Resources["ControlBorderColorBrush"] = new SolidColorBrush(borderColor);

            // combo, listbox etc control panel bkg color
            this.FrameworkElm.Resources["ListItemBkgBrush"] = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgColor.B));
            this.FrameworkElm.Resources["ComboCtrlForegBrush"] = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonComboCtrForgColor.R, ZwWpfHelp.mRibbonComboCtrForgColor.G, ZwWpfHelp.mRibbonComboCtrForgColor.B));
        }

        /// <summary>
        /// Data is kept in mData on the wrapper, not in WpfElementData, and derived classes may
        /// override what it stores or returns.
        /// </summary>
        public virtual object Data
        {
            get { return this.mData; }
            set { this.mData = value; }
        }

        /// <summary>
        /// Child management is forwarded unchanged to WpfElementData, so adding, finding by uid or
        /// index, removing and clearing all act on the same child list that ChildElements and
        /// NumbOfChildren read.
        /// </summary>
        public IWPFElement AddChildElement(IWPFElement child)
        {
            return this.mElmData.AddChildElement(child);
        }

        public IWPFElement GetChildElement(string uid)
        {
            return this.mElmData.GetChildElement(uid);
        }

        public IWPFElement GetChildElement(int index)
        {
            return this.mElmData.GetChildElement(index);
        }

        public IWPFElement RemoveChildElement(string uid)
        {
            return this.mElmData.RemoveChildElement(uid);
        }

        public IWPFElement RemoveChildElement(IWPFElement wpfElm)
        {
            return this.mElmData.RemoveChildElement(wpfElm);
        }

        public void ClearAllChildElement()
        {
            this.mElmData.ClearAllChildElement();
        }

        public System.Collections.IEnumerable ChildElements
        {
            get { return this.mElmData.ChildElements; }
        }

        public int NumbOfChildren
        {
            get { return this.mElmData.NumbOfChildren; }
        }

        public MenuItem ContextMenu
        {
            get { return this.mElmData.ContextMenu; }
            set { this.mElmData.ContextMenu = value; }
        }

        protected object mData;
        protected WpfElementData mElmData;
    }

    /// <summary>
    /// StackPanel class that used as a row.
    /// </summary>
    public class ZwStackPanel : ZwWpfElement
    {
        /// <summary>
        /// The ctrlType argument is ignored; the base is always given StackPanelCtrl, so every
        /// ZwStackPanel reports that control type.
        /// </summary>
        public ZwStackPanel(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.StackPanelCtrl, parentElm, frameworkElm)
        {
        }

        public StackPanel _StackPanel
        {
            // Yields null when the wrapped element is not a StackPanel, which the Orientation and
            // VerticalAlignment accessors below test for.
            get { return this.FrameworkElm as StackPanel; }
        }

        /// <summary>
        /// With no StackPanel to read, the getter reports Horizontal and the setter does nothing,
        /// so an assigned value cannot be read back in that case.
        /// </summary>
        public System.Windows.Controls.Orientation Orientation
        {
            get
            {
                if (null != this._StackPanel)
                {
                    return this._StackPanel.Orientation;
                }
                return System.Windows.Controls.Orientation.Horizontal;
            }
            set
            {
                if (null != this._StackPanel)
                {
                    this._StackPanel.Orientation = value;
                }
            }
        }

        /// <summary>
        /// Same fallback as Orientation: Center is reported and assignments are dropped when no
        /// StackPanel is wrapped.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                if (null != this._StackPanel)
                {
                    return this._StackPanel.VerticalAlignment;
                }
                return VerticalAlignment.Center;
            }
            set
            {
                if (null != this._StackPanel)
                {
                    this._StackPanel.VerticalAlignment = value;
                }
            }
        }

        /// <summary>
        /// When select a ribbon tab, this function will be called back to make the children object outlook be the same as parents object.
        /// </summary>
        public override void UpdateUIStyle()
        {
            // Does not call the base version, so the row itself receives no colour resources; each
            // non-null child restyles itself, and a child that is another ZwStackPanel forwards
            // again, reaching every leaf of a nested row tree.
            if (null == this.ChildElements)
            {
                return;
            }

            foreach (IWPFElement child in ChildElements)
            {
                if (null != child)
                {
                    child.UpdateUIStyle();
                }
            }
            return;
        }
    }

    /// <summary>
    /// Base Ribbon Button, wrap all common functionality for ribbon button
    /// </summary>
    public class ZwRibbonButtonBase : ZwWpfElement
    {
        public ZwRibbonButtonBase(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, ctrlType, parentElm, frameworkElm)
        {
        }

        /// <summary>
        /// Returns the same element as FrameworkElm, so Tag and IsEnabled below read and write the
        /// wrapped control directly.
        /// </summary>
        public FrameworkElement _RibbonButtonBase
        {
            get { return this.FrameworkElm; }
        }

        /// <summary>
        /// Id is stored only in this wrapper and is separate from UID, which comes from
        /// WpfElementData.
        /// </summary>
        public string Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public Object Tag
        {
            get { return this._RibbonButtonBase.Tag; }
            set { this._RibbonButtonBase.Tag = value; }
        }

        public bool IsEnabled
        {
            get { return this._RibbonButtonBase.IsEnabled; }
            set { this._RibbonButtonBase.IsEnabled = value; }
        }

        protected string mId;
    }
}
