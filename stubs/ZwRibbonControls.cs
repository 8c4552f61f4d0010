// Stand-in for the CAD host's ribbon control library (ZwRibbonControls): the ribbon root
// (CuiRibbon), the drop-downs, lists, spinner, label and text controls the ribbon module puts on
// its panels, the application-menu pages and the control strings. The controls are plain WPF
// controls; those that take host messages pass on, as MessageProcudureEvent, the messages they
// listen to (AddSubMessage / SetRegMessage). The host's resource DLLs and XAML themes are not
// read here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using ZwRibbonBase;
using ZwRibbonSupport;

namespace ZwRibbonControls
{
    /// <summary>
    /// The messages one control listens to: single message types and one range of values. While
    /// the ribbon's messages are unregistered (CuiRibbon.UnRegMessage), no control takes any.
    /// </summary>
    internal class MessageFilter
    {
        internal static bool msRibbonRegistered = true;

        public void Add(MsgType type)
        {
            mTypes.Add(type);
        }

        public void SetRange(int first, int last)
        {
            mFirst = first;
            mLast = last;
        }

        public bool Accepts(MsgType type)
        {
            return msRibbonRegistered && (mTypes.Contains(type) || ((int)type >= mFirst && (int)type <= mLast));
        }

        private List<MsgType> mTypes = new List<MsgType>();
        private int mFirst = 1;
        private int mLast = 0;
    }

    /// <summary>
    /// The ribbon root: a user control showing the Ribbon (_ribbon), with its application menu
    /// and three merged resource dictionaries (0 general, 1 control styles, 2 ribbon colours). The
    /// host's XAML themes are not loaded here: the second dictionary holds, built in code, the
    /// three styles the module looks up; the others start empty.
    /// </summary>
    public class CuiRibbon : UserControl
    {
        /// <summary>The host side of the ribbon: runs commands, finds files.</summary>
        public static CuiRibbonWrapper wrapperObj = new CuiRibbonWrapper();

        public static EvnoTec.Controls.ZwRibbon.RibbonSplitButton m_qtUndo;
        public static EvnoTec.Controls.ZwRibbon.RibbonSplitButton m_qtRedo;
        public static EvnoTec.Controls.ZwRibbon.RibbonButton m_ribbonButtonDWG1On;
        public static EvnoTec.Controls.ZwRibbon.RibbonButton m_ribbonButtonDWG1Color;
        public static EvnoTec.Controls.ZwRibbon.RibbonButton m_ribbonButtonDWG2On;
        public static EvnoTec.Controls.ZwRibbon.RibbonButton m_ribbonButtonDWG2Color;
        public static EvnoTec.Controls.ZwRibbon.RibbonButton m_ribbonButtonCommonOn;
        public static EvnoTec.Controls.ZwRibbon.RibbonButton m_ribbonButtonCommonColor;
        public static EvnoTec.Controls.ZwRibbon.RibbonToggleButton m_ribbonTogBtnDrawOrder;
        public static ZwComboBox m_ribbonRCShapeCb;
        public static NumericSpinnerControl m_ribbonRCOffsetSpinner;
        public static ZwTextBoxControl m_ribbonTextBox;

        public CuiRibbon()
        {
            mRibbon = new EvnoTec.Controls.ZwRibbon.Ribbon();
            mRibbon.ApplicationMenu = new System.Windows.Controls.Ribbon.RibbonApplicationMenu();
            for (int i = 0; i < 3; i++)
            {
                this.Resources.MergedDictionaries.Add(new ResourceDictionary());
            }
            ResourceDictionary styles = this.Resources.MergedDictionaries[1];
            styles["RibbonToolTipCustom"] = ToolTipStyle();
            styles["RibbonMenuItem4RedoUndo"] = RedoUndoItemStyle();
            styles["RibbonGroupWithDlg"] = GroupWithLauncherStyle();
            this.Content = mRibbon;
        }

        /// <summary>
        /// Tooltip of a command: its DataContext (an IWPFToolTip) shows its Title, bold, above its
        /// Text.
        /// </summary>
        private static Style ToolTipStyle()
        {
            FrameworkElementFactory title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new Binding("Title"));
            title.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("Text"));
            text.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(title);
            panel.AppendChild(text);
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, SystemColors.InfoBrush);
            border.SetValue(Border.BorderBrushProperty, SystemColors.ControlDarkBrush);
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.SetValue(Border.PaddingProperty, new Thickness(4));
            border.AppendChild(panel);
            return TemplateStyle(typeof(ToolTip), border);
        }

        /// <summary>
        /// Undo/redo history item: its Header on its Background, which the module paints to show
        /// the steps a pick covers.
        /// </summary>
        private static Style RedoUndoItemStyle()
        {
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(Border.PaddingProperty, new Thickness(4, 2, 4, 2));
            border.AppendChild(header);
            return TemplateStyle(typeof(System.Windows.Controls.Ribbon.RibbonMenuItem), border);
        }

        /// <summary>
        /// Panel group with a dialog box launcher: the header shows the group's text and a small
        /// button that runs the command the module puts in the group's Tag.
        /// </summary>
        private static Style GroupWithLauncherStyle()
        {
            FrameworkElementFactory launcher = new FrameworkElementFactory(typeof(Button));
            launcher.SetValue(ContentControl.ContentProperty, "\u2198");
            launcher.SetValue(DockPanel.DockProperty, Dock.Right);
            launcher.SetBinding(FrameworkElement.TagProperty, new Binding("Tag")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(System.Windows.Controls.Ribbon.RibbonGroup), 1)
            });
            launcher.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Launcher_Click));
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(DockPanel));
            header.AppendChild(launcher);
            header.AppendChild(text);
            Style style = new Style(typeof(System.Windows.Controls.Ribbon.RibbonGroup));
            style.Setters.Add(new Setter(HeaderedItemsControl.HeaderTemplateProperty, new DataTemplate { VisualTree = header }));
            return style;
        }

        private static void Launcher_Click(object sender, RoutedEventArgs e)
        {
            ZwRibbonBase.ICommand command = (sender as FrameworkElement).Tag as ZwRibbonBase.ICommand;
            if (command != null)
            {
                command.Execute();
            }
        }

        private static Style TemplateStyle(Type targetType, FrameworkElementFactory visualTree)
        {
            Style style = new Style(targetType);
            style.Setters.Add(new Setter(Control.TemplateProperty, new ControlTemplate(targetType) { VisualTree = visualTree }));
            return style;
        }

        public EvnoTec.Controls.ZwRibbon.Ribbon _ribbon
        {
            get { return mRibbon; }
        }

        /// <summary>
        /// A setting of the host (such as COLORSCHEME), kept as a system variable; 0 while unset.
        /// </summary>
        public static int GetConfigIntValue(string name)
        {
            return Convert.ToInt32(ZwDocNet.GetSysVar(name));
        }

        /// <summary>
        /// Remembers the selected tab (by its header), for ShowCurTabID on this or a later ribbon.
        /// </summary>
        public void SaveCurTab()
        {
            System.Windows.Controls.Ribbon.RibbonTab tab = mRibbon.SelectedItem as System.Windows.Controls.Ribbon.RibbonTab;
            msCurTabHeader = (tab == null || tab.Header == null) ? null : tab.Header.ToString();
        }

        /// <summary>
        /// Selects the tab remembered by SaveCurTab, if one was and this ribbon has it.
        /// </summary>
        public void ShowCurTabID()
        {
            foreach (object item in mRibbon.Items)
            {
                System.Windows.Controls.Ribbon.RibbonTab tab = item as System.Windows.Controls.Ribbon.RibbonTab;
                if (msCurTabHeader != null && tab != null && tab.Header != null && tab.Header.ToString() == msCurTabHeader)
                {
                    tab.IsSelected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Whether the application menu is to show when the ribbon is shown; the application menu
        /// here is the ribbon's own, so there is nothing to show or hide.
        /// </summary>
        public void SetApplicationMenuOnRibbonVisibleEvent(bool b)
        {
        }

        /// <summary>
        /// The ribbon's controls take no host message until ReRegMessage.
        /// </summary>
        public void UnRegMessage()
        {
            MessageFilter.msRibbonRegistered = false;
        }

        public void ReRegMessage()
        {
            MessageFilter.msRibbonRegistered = true;
        }

        protected EvnoTec.Controls.ZwRibbon.Ribbon mRibbon;
        private static string msCurTabHeader;
    }

    /// <summary>
    /// The host side of the ribbon.
    /// </summary>
    public class CuiRibbonWrapper
    {
        /// <summary>
        /// Hands the command (macro) to the host: here, writes it to standard output.
        /// </summary>
        public void ExecuteCommand(string cmd, int flags)
        {
            ZwNetBase.ExecuteCommand(cmd);
        }

        /// <summary>
        /// Full path of the file on the support path (here the working directory), or null.
        /// </summary>
        public string findFile(string name)
        {
            return File.Exists(name) ? Path.GetFullPath(name) : null;
        }
    }

    /// <summary>
    /// Strings of the control library. Its resource DLL is not read here, so the strings are
    /// empty.
    /// </summary>
    public static class RibbonControlResUtil
    {
        public static string GetString(string id)
        {
            return "";
        }
    }

    /// <summary>
    /// Base of the drop-downs: a ComboBox that takes the host messages it listens to, raises
    /// DataUpdateEvent from a button below its list (only when DataUpdateEvent has handlers), and
    /// DestroyEvent when it is unloaded.
    /// </summary>
    public class ComboBoxBase : ComboBox, IMessageReceiver
    {
        public delegate void MessageProcudureHandle(object sender, ZwWpfEventArgs e);
        public delegate void DataUpdateHandle(object sender, ZwWpfEventArgs e);
        public delegate void DestroyHandle(object sender, ZwWpfEventArgs e);

        public event MessageProcudureHandle MessageProcudureEvent;
        public event DataUpdateHandle DataUpdateEvent;
        public event DestroyHandle DestroyEvent;

        /// <summary>Cleared while the ribbon fills the list itself.</summary>
        public bool CanSendMsg = true;

        /// <summary>Caption of the update button below the drop-down list.</summary>
        public string BtnName = "...";

        public ComboBoxBase()
        {
            this.Unloaded += delegate
            {
                if (DestroyEvent != null)
                {
                    DestroyEvent(this, new ZwWpfEventArgs(null));
                }
            };
        }

        public void AddSubMessage(MsgType type)
        {
            mMessages.Add(type);
        }

        public void SetRegMessage(int first, int last)
        {
            mMessages.SetRange(first, last);
        }

        public void ReceiveMessage(ZwWpfMessage message)
        {
            if (mMessages.Accepts(message.type) && MessageProcudureEvent != null)
            {
                MessageProcudureEvent(this, new ZwWpfEventArgs(message));
            }
        }

        /// <summary>
        /// Puts the update button (BtnName) below the drop-down list.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Popup popup = GetTemplateChild("PART_Popup") as Popup;
            if (popup == null || DataUpdateEvent == null)
            {
                return;
            }
            Button button = new Button();
            button.Content = BtnName;
            button.Click += delegate
            {
                this.IsDropDownOpen = false;
                DataUpdateEvent(this, new ZwWpfEventArgs(null));
            };
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Bottom);
            panel.Children.Add(button);
            UIElement list = popup.Child;
            popup.Child = panel;
            panel.Children.Add(list);
        }

        private MessageFilter mMessages = new MessageFilter();
    }

    /// <summary>Plain drop-down (styles, font size, RC shape).</summary>
    public class ZwComboBox : ComboBoxBase
    {
        /// <summary>A marker string the ribbon sets and reads back.</summary>
        public string strTag;
    }

    /// <summary>
    /// Layer drop-down. Each row shows a check box for the layer's on state before its name; a
    /// click on the box asks PreLayerStateChangeEvent whether the layer may be switched and, if
    /// it may, raises LayerStateChangeEvent with the switched layer. A click on the name picks the
    /// layer. Freeze and lock switches are not drawn here.
    /// </summary>
    public class ZwComboBox4Layer : ComboBoxBase
    {
        public delegate void PreLayerStateChangeHandle(object sender, ZwWpfEventArgs e);
        public delegate void LayerStateChangeHandle(object sender, ZwWpfEventArgs e);

        public event PreLayerStateChangeHandle PreLayerStateChangeEvent;
        public event LayerStateChangeHandle LayerStateChangeEvent;

        /// <summary>Set by the PreLayerStateChangeEvent handler: whether the change may go on.</summary>
        public bool LayerStateCanBeChanged;

        public ZwComboBox4Layer()
        {
            FrameworkElementFactory onBox = new FrameworkElementFactory(typeof(CheckBox));
            onBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsOn") { Mode = BindingMode.OneWay });
            onBox.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnBox_Click));
            FrameworkElementFactory name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding());
            FrameworkElementFactory row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            row.AppendChild(onBox);
            row.AppendChild(name);
            this.ItemTemplate = new DataTemplate { VisualTree = row };
        }

        /// <summary>True while a click on a row's check box switches that layer.</summary>
        public bool LayerStateBeChanging
        {
            get { return mStateChanging; }
        }

        /// <summary>
        /// Switches the layer of the clicked row: the change goes on only if the
        /// PreLayerStateChangeEvent handler allows it; if not, the box shows the old state again.
        /// </summary>
        private void OnBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            LayerInfo layer = box.DataContext as LayerInfo;
            LayerInfo changed = new LayerInfo { LayerName = layer.LayerName, IsOn = !layer.IsOn, nIndex = 0 };
            mStateChanging = true;
            if (PreLayerStateChangeEvent != null)
            {
                PreLayerStateChangeEvent(this, new ZwWpfEventArgs(changed));
            }
            if (LayerStateCanBeChanged && LayerStateChangeEvent != null)
            {
                LayerStateChangeEvent(this, new ZwWpfEventArgs(changed));
            }
            mStateChanging = false;
            if (!LayerStateCanBeChanged)
            {
                box.SetCurrentValue(ToggleButton.IsCheckedProperty, layer.IsOn);
            }
        }

        /// <summary>
        /// Position of the layer of that name (case ignored) in the list, or -1.
        /// </summary>
        public int GetItemIndexFromName(string name)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                LayerInfo info = this.Items[i] as LayerInfo;
                if (info != null && string.Equals(info.LayerName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Switches the list to model space (TILEMODE 1) or paper space (0). The per-space layer
        /// states are not kept here: nothing changes.
        /// </summary>
        public void Switch(int tileMode)
        {
        }

        private bool mStateChanging;
    }

    /// <summary>Colour drop-down.</summary>
    public class ZwComboBox4Color : ComboBoxBase
    {
    }

    /// <summary>Lineweight drop-down.</summary>
    public class ZwComboBox4LineWeight : ComboBoxBase
    {
    }

    /// <summary>Linetype drop-down.</summary>
    public class ZwComboBox4LineType : ComboBoxBase
    {
    }

    /// <summary>Text style drop-down.</summary>
    public class ZwComboBox4Font : ComboBoxBase
    {
    }

    /// <summary>UCS drop-down.</summary>
    public class ZwComboBoxIcon : ComboBoxBase
    {
    }

    /// <summary>Visual style drop-down.</summary>
    public class ZwCmb4VisualStyle : ComboBoxBase
    {
    }

    /// <summary>Workspace drop-down of the quick access toolbar.</summary>
    public class ZwComboBoxWorkSpace : ComboBoxBase
    {
    }

    /// <summary>
    /// Base of the lists: a ListBox that takes the host messages it listens to and raises
    /// ItemClickEvent when its selection changes.
    /// </summary>
    public class ZwListBoxBase : ListBox, IMessageReceiver
    {
        public delegate void MessageProcudureHandle(object sender, ZwWpfEventArgs e);
        public delegate void ItemClickHandle(object sender, ZwWpfEventArgs e);

        public event MessageProcudureHandle MessageProcudureEvent;
        public event ItemClickHandle ItemClickEvent;

        public void SetRegMessage(int first, int last)
        {
            mMessages.SetRange(first, last);
        }

        public void ReceiveMessage(ZwWpfMessage message)
        {
            if (mMessages.Accepts(message.type) && MessageProcudureEvent != null)
            {
                MessageProcudureEvent(this, new ZwWpfEventArgs(message));
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (ItemClickEvent != null)
            {
                ItemClickEvent(this, new ZwWpfEventArgs(this.SelectedItem));
            }
        }

        private MessageFilter mMessages = new MessageFilter();
    }

    /// <summary>Named view list.</summary>
    public class ZwListBox4Visual : ZwListBoxBase
    {
        /// <summary>Cleared while the ribbon selects the current view itself.</summary>
        public bool bCanCurSelSendMsg = true;
    }

    /// <summary>Viewport list.</summary>
    public class ZwViewportList : ZwListBoxBase
    {
    }

    /// <summary>
    /// Numeric spinner: a text box with up and down arrows. The arrows raise Up/DownArrowClickEvent
    /// (the handler steps Value by IncrementValue); Enter in the box takes the typed value and
    /// raises KeyEnterEvent. Value is kept within Minimum..Maximum and rounded to Precision
    /// decimals; ValueChanged is raised when it changes.
    /// </summary>
    public class NumericSpinnerControl : UserControl, IMessageReceiver
    {
        public delegate void MessageProcudureHandle(object sender, ZwWpfEventArgs e);
        public delegate void UpArrowClickHandle(object sender, ZwWpfEventArgs e);
        public delegate void DownArrowClickHandle(object sender, ZwWpfEventArgs e);
        public delegate void KeyEnterHandle(object sender, ZwWpfEventArgs e);

        public event MessageProcudureHandle MessageProcudureEvent;
        public event UpArrowClickHandle UpArrowClickEvent;
        public event DownArrowClickHandle DownArrowClickEvent;
        public event KeyEnterHandle KeyEnterEvent;
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        public NumericSpinnerControl()
        {
            mTextBox = new TextBox();
            mTextBox.Text = mValue.ToString();
            mTextBox.KeyDown += TextBox_KeyDown;

            RepeatButton up = new RepeatButton();
            up.Content = "+";
            up.Click += delegate
            {
                if (UpArrowClickEvent != null)
                {
                    UpArrowClickEvent(this, new ZwWpfEventArgs(null));
                }
            };
            RepeatButton down = new RepeatButton();
            down.Content = "-";
            down.Click += delegate
            {
                if (DownArrowClickEvent != null)
                {
                    DownArrowClickEvent(this, new ZwWpfEventArgs(null));
                }
            };

            StackPanel arrows = new StackPanel();
            arrows.Children.Add(up);
            arrows.Children.Add(down);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(arrows, Dock.Right);
            panel.Children.Add(arrows);
            panel.Children.Add(mTextBox);
            this.Content = panel;
        }

        public double Minimum { get; set; } = 0;
        public double Maximum { get; set; } = 100;
        public int Precision { get; set; } = 0;
        public double IncrementValue { get; } = 1;

        public double Value
        {
            get { return mValue; }
            set
            {
                double newValue = Math.Round(Math.Max(Minimum, Math.Min(Maximum, value)), Precision);
                double oldValue = mValue;
                mValue = newValue;
                mTextBox.Text = newValue.ToString();
                if (newValue != oldValue && ValueChanged != null)
                {
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(oldValue, newValue));
                }
            }
        }

        public void AddSubMessage(MsgType type)
        {
            mMessages.Add(type);
        }

        public void SetRegMessage(int first, int last)
        {
            mMessages.SetRange(first, last);
        }

        public void ReceiveMessage(ZwWpfMessage message)
        {
            if (mMessages.Accepts(message.type) && MessageProcudureEvent != null)
            {
                MessageProcudureEvent(this, new ZwWpfEventArgs(message));
            }
        }

        /// <summary>
        /// Enter takes the typed number as the value (text that is no number is put back).
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }
            double typed;
            if (double.TryParse(mTextBox.Text, out typed))
            {
                this.Value = typed;
            }
            else
            {
                mTextBox.Text = mValue.ToString();
            }
            if (KeyEnterEvent != null)
            {
                KeyEnterEvent(this, new ZwWpfEventArgs(null));
            }
        }

        private TextBox mTextBox;
        private double mValue;
        private MessageFilter mMessages = new MessageFilter();
    }

    /// <summary>
    /// Text label (drawing-compare names and totals) that takes the host messages it listens to.
    /// </summary>
    public class ZwLabelControl : TextBlock, IMessageReceiver
    {
        public delegate void MessageProcudureHandle(object sender, ZwWpfEventArgs e);

        public event MessageProcudureHandle MessageProcudureEvent;

        public void AddSubMessage(MsgType type)
        {
            mMessages.Add(type);
        }

        public void ReceiveMessage(ZwWpfMessage message)
        {
            if (mMessages.Accepts(message.type) && MessageProcudureEvent != null)
            {
                MessageProcudureEvent(this, new ZwWpfEventArgs(message));
            }
        }

        private MessageFilter mMessages = new MessageFilter();
    }

    /// <summary>
    /// Text box control: a user control showing the TextBox _TextBox.
    /// </summary>
    public class ZwTextBoxControl : UserControl
    {
        public ZwTextBoxControl()
        {
            mTextBox = new TextBox();
            this.Content = mTextBox;
        }

        public TextBox _TextBox
        {
            get { return mTextBox; }
        }

        public string Text
        {
            set { mTextBox.Text = value; }
        }

        private TextBox mTextBox;
    }

    /// <summary>
    /// Find-text box: a text box and a Find button; the button or Enter raises
    /// FindTextClickEvent.
    /// </summary>
    public class ZwUCFindText : UserControl
    {
        public delegate void FindTextClickHandle(object sender, ZwWpfEventArgs e);

        public event FindTextClickHandle FindTextClickEvent;

        public ZwUCFindText()
        {
            mTextBox = new TextBox();
            mTextBox.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Enter)
                {
                    RaiseFindTextClick();
                }
            };
            Button find = new Button();
            find.Content = "Find";
            find.Click += delegate { RaiseFindTextClick(); };

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(find, Dock.Right);
            panel.Children.Add(find);
            panel.Children.Add(mTextBox);
            this.Content = panel;
        }

        public string Text
        {
            get { return mTextBox.Text; }
        }

        private void RaiseFindTextClick()
        {
            if (FindTextClickEvent != null)
            {
                FindTextClickEvent(this, new ZwWpfEventArgs(mTextBox.Text));
            }
        }

        private TextBox mTextBox;
    }

    /// <summary>
    /// Parts of the application menu and title bar that belong to the host; null until the host
    /// sets them.
    /// </summary>
    public static class ZwUCHelp
    {
        public static Control m_pCloseButton;
        public static Control m_pCollapsedBtn;
        public static Control m_SysMenuBtn;
        public static Control m_pSkinButton;
        /// <summary>The application menu's recent-files page (a ZwUCRecent).</summary>
        public static object UserRecent;
        /// <summary>The application menu's open page (a ZwUCOpen).</summary>
        public static object UserOpen;
    }

    /// <summary>
    /// Application-menu page listing recent files.
    /// </summary>
    public class ZwUCRecent : UserControl
    {
        /// <summary>
        /// Takes the menu colours of the theme; nothing here sets ZwUCHelp.UserRecent or UserOpen,
        /// so no page is shown.
        /// </summary>
        public void UpdateUIStyle()
        {
        }
    }

    /// <summary>
    /// Application-menu page for opening files.
    /// </summary>
    public class ZwUCOpen : UserControl
    {
        /// <summary>
        /// Takes the menu colours of the theme; nothing here sets ZwUCHelp.UserRecent or UserOpen,
        /// so no page is shown.
        /// </summary>
        public void UpdateUIStyle()
        {
        }
    }
}
