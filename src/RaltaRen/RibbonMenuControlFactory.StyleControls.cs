/*
 * Builds the ribbon widgets for picking drawing styles and settings, one creator per widget kind.
 * Each creator does the same steps. It returns null when data is null or when the static
 * UiCreator.sRibbonRootCtrl is missing. It builds a tooltip from the root control's resources and
 * reads UID, Id and MinWidth from data. It gets a command from CreateCommand, wraps a concrete
 * inner control in a ribbon wrapper with a default size, and registers the inner control with the
 * shared ZwWpfHelp.m_MsgCenter. Finally it hooks the inner control's events to this class's
 * handlers. The creators differ in which inner control they use, which message types and numeric
 * ranges they register, which events they hook, and whether they return the wrapper or its grid.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;
using ZwRibbonControls;
using RalreLix;

namespace RaltaRen
{
    public partial class RibbonMenuControlFactory : IRibbonElementFactory
    {
        /// <summary>
        /// Builds the line type picker: a ZwComboBox4LineType inside a ZwRibbonGalleryControl with
        /// an image and a button label. It subscribes the picker to three message types and one
        /// registered range, and returns the wrapper's grid rather than the wrapper.
        /// </summary>
        protected IWPFElement createAcLinetypeCombo(CuiObject data, IWPFElement parentElm) 
        {
            // A null description yields null, the same result a caller gets when the ribbon root
            // is missing, so a null return does not say which check failed.
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            // The root ribbon control is static shared state; without it no tooltip style can be
            // looked up and no control is built.
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            // MergedDictionaries[1] is the second merged dictionary, and indexing throws if fewer
            // than two are merged. A missing key gives null from the ResourceDictionary indexer,
            // which the following check handles.
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            // A fresh ToolTip is made for each call, so no two controls share a tooltip instance.
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            // Only these two Name values fill uid, Id and width; any other Name leaves all three
            // null. Name is expected to match the runtime type, because `as` gives null on a
            // mismatch and reading UID from null throws NullReferenceException.
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            // CreateCommand is called even when Id is still null; its result feeds both
            // combo.Command and the tooltip's DataContext.
            command = CreateCommand(Id);
            // The CUI file name is used with the object's Database to look up the ZWRC_LINESTYLE
            // image for the wrapper's Source.
            string cuiFileName = GetCuiFileNameByObj(data);
            ZwComboBox4LineType lineComboBox = new ZwComboBox4LineType();
            var combo = new ZwRibbonGalleryControl(uid, parentElm, lineComboBox);
            combo.Data = data;
            // MinWidth is a string: null or empty gives the default 150, otherwise it is parsed,
            // so "200" gives 200. A non-numeric value makes Convert.ToInt32 throw FormatException.
            combo.Width = string.IsNullOrEmpty(width) ? 150 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Source = GetImageSource(data.Database, cuiFileName, "ZWRC_LINESTYLE", false);
            // The button label is the resource string ID_RB2104.
            combo.BtnName = UiCreatorResUtil.GetString("ID_RB2104");
            combo.Command = command;
            // Without a command the tooltip keeps no DataContext, but it is still attached to the
            // wrapper below.
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息
            // Each message type is recorded twice: SubscribeMsg tells the shared center to deliver
            // it to lineComboBox, and AddSubMessage records the same type on the box itself. In
            // every creator here, each SubscribeMsg is paired with an AddSubMessage of the same
            // type.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(lineComboBox, MsgType.SelectBlankElement);
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(lineComboBox, MsgType.CommandTerminate);
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(lineComboBox, MsgType.LayerDeleted);
            // The range 2014000 to 2014003 is passed identically to RegistObject and
            // SetRegMessage. Every creator that registers a range repeats it in both calls, and no
            // two creators share a range.
            ZwWpfHelp.m_MsgCenter.RegistObject(lineComboBox, 2014000, 2014003);
            lineComboBox.AddSubMessage(MsgType.SelectBlankElement);
            lineComboBox.AddSubMessage(MsgType.CommandTerminate);
            lineComboBox.AddSubMessage(MsgType.LayerDeleted);
            lineComboBox.SetRegMessage(2014000, 2014003);
            #endregion

            #region 自定义消息处理
            // Messages reaching the combo box are handed on through its MessageProcudureEvent to
            // linetype_MessageProcudureEvent.
            lineComboBox.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(linetype_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            // Selection and drop-down open and close go to the linetype_ handlers.
            lineComboBox.SelectionChanged += new SelectionChangedEventHandler(linetype_SelectionChanged);
            lineComboBox.DropDownOpened += new EventHandler(linetype_DropDownOpened);
            lineComboBox.DropDownClosed += new EventHandler(linetype_DropDownClosed);
            #endregion

            #region 数据更新操作
            // DataUpdateEvent is hooked only here and in the text style creator.
            lineComboBox.DataUpdateEvent += new ComboBoxBase.DataUpdateHandle(linetype_DataUpdateEvent);
            #endregion

            #region 释放消息
            // DestroyEvent is hooked only here and in the text style creator, so only these two
            // boxes run a handler when they raise it.
            lineComboBox.DestroyEvent += new ComboBoxBase.DestroyHandle(cbLineType_DestroyEvent);
            #endregion
            #region 鼠标右键
            // The right-click handler rBtn_Up is shared with the font size creator; no other
            // creator hooks it.
            lineComboBox.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(rBtn_Up);
            #endregion
            // Both the inner combo box and the wrapper's grid point back to the wrapper through
            // Tag. A handler that receives either one as sender can cast Tag to reach the
            // ZwRibbonGalleryControl and its Data.
            lineComboBox.Tag = combo;

            // The grid, not the wrapper, is returned, so the caller places ZwGrid in the ribbon.
            // The spinner creator also returns a grid; every other creator returns the wrapper.
            combo.ZwGrid.Tag = combo;
            return combo.ZwGrid;
        }
        /// <summary>
        /// Builds the text style picker around ZwComboBox4Font. It subscribes to two message types
        /// and one registered range, and hooks data update and destroy events as the line type
        /// creator does.
        /// </summary>
        protected IWPFElement createAcTextStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);

            // The wrapper is a ZwRibbonGalleryCtrlBase rather than ZwRibbonGalleryControl, gets no
            // Source image and no Tag, and is 23 units high against 22 for the other fixed-height
            // controls.
            ZwComboBox4Font textComboBox = new ZwComboBox4Font();
            var combo = new ZwRibbonGalleryCtrlBase(uid, parentElm, textComboBox);
            combo.Data = data;
            combo.Width = string.IsNullOrEmpty(width) ? 150 : Convert.ToInt32(width);
            combo.Height = 23;
            combo.Margin = new Thickness(1);
            // The button label is the resource string ID_RB2106.
            combo.BtnName = UiCreatorResUtil.GetString("ID_RB2106");
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息
            // SelectBlankElement and CommandTerminate are subscribed, but not LayerDeleted as in
            // the line type creator.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(textComboBox, MsgType.SelectBlankElement);
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(textComboBox, MsgType.CommandTerminate);
            // This box registers the range 2010000 to 2010006, repeated in SetRegMessage below.
            ZwWpfHelp.m_MsgCenter.RegistObject(textComboBox, 2010000, 2010006);
            textComboBox.AddSubMessage(MsgType.SelectBlankElement);
            textComboBox.AddSubMessage(MsgType.CommandTerminate);
            textComboBox.SetRegMessage(2010000, 2010006);
            #endregion

            #region 自定义消息处理
            textComboBox.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(textstyle_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            textComboBox.DropDownOpened += new EventHandler(textstyle_DropDownOpened);
            textComboBox.DropDownClosed += new EventHandler(textstyle_DropDownClosed);
            // SelectionChanged is hooked after the drop-down events here; each handler is attached
            // once per created control.
            textComboBox.SelectionChanged += new SelectionChangedEventHandler(textstyle_SelectionChanged);
            #endregion

            #region 数据更新操作
            textComboBox.DataUpdateEvent += new ComboBoxBase.DataUpdateHandle(cbTextStyle_DataUpdateEvent);
            #endregion

            #region 释放消息
            textComboBox.DestroyEvent += new ComboBoxBase.DestroyHandle(cbTextStyle_DestroyEvent);
            #endregion

            // Returns the wrapper itself rather than its grid, and neither the wrapper nor
            // textComboBox gets a Tag.
            return combo;
        }

        /// <summary>
        /// Builds a search box from ZwUCFindText in a ZwRibbonFindTextControl. Unlike the combo
        /// creators it registers nothing with the message center and hooks a single event.
        /// </summary>
        protected IWPFElement createAcRibbonFindTextControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);

            ZwUCFindText findTextBox = new ZwUCFindText();
            var findTextControl = new ZwRibbonFindTextControl(uid, parentElm, findTextBox);
            findTextControl.Data = data;
            // The default width is 100 when MinWidth is null or empty; a set value is parsed
            // unchanged.
            findTextControl.Width = string.IsNullOrEmpty(width) ? 100 : Convert.ToInt32(width);
            findTextControl.Height = 22;
            findTextControl.Margin = new Thickness(1);
            findTextControl.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            findTextControl.ToolTip = toolTip;

            #region 鼠标单击事件
            // FindTextClickEvent is the only event wired, to findText_FindTextClickEvent; no Tag
            // is set on the box or the wrapper.
            findTextBox.FindTextClickEvent += new ZwUCFindText.FindTextClickHandle(findText_FindTextClickEvent);
            #endregion

            return findTextControl;
        }

        /// <summary>
        /// Builds the font size box as a plain ZwComboBox in a ZwRibbonComboBoxBase. It is the only
        /// creator that subscribes to SelectBlankElement alone.
        /// </summary>
        protected IWPFElement createAcTFontSizeCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            ZwComboBox textComboBox = new ZwComboBox();
            var combo = new ZwRibbonComboBoxBase(uid, parentElm, textComboBox);
            combo.Data = data;
            // The wrapper's Tag carries the command Id, which is null when Name matched neither
            // branch. The inner box's Tag, set below, carries the wrapper, so a handler can go
            // from the box to the wrapper and then to the Id.
            combo.Tag = Id;
            combo.Width = string.IsNullOrEmpty(width) ? 100 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Margin = new Thickness(1);
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息
            // Only SelectBlankElement is subscribed, alongside the range 2012000 to 2012002.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(textComboBox, MsgType.SelectBlankElement);
            ZwWpfHelp.m_MsgCenter.RegistObject(textComboBox, 2012000, 2012002);
            textComboBox.AddSubMessage(MsgType.SelectBlankElement);
            textComboBox.SetRegMessage(2012000, 2012002);
            #endregion

            #region 自定义消息处理
            textComboBox.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(fontsize_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            // Only drop-down open and close are hooked; no SelectionChanged handler is attached.
            textComboBox.DropDownOpened += new EventHandler(fontsize_DropDownOpened);
            textComboBox.DropDownClosed += new EventHandler(fontsize_DropDownClosed);
            #endregion

            #region 鼠标右键
            textComboBox.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(rBtn_Up);
            #endregion
            // Points the inner box back at the wrapper, as in the line type creator, but the
            // wrapper itself is returned rather than a grid.
            textComboBox.Tag = combo;

            return combo;
        }

        /// <summary>
        /// Builds the dimension style picker. Its structure matches the font size creator, but with
        /// a default width of 150, an extra CommandTerminate subscription and a SelectionChanged
        /// handler.
        /// </summary>
        protected IWPFElement createAcDimensionStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            ZwComboBox cbDimensionStyle = new ZwComboBox();
            var combo = new ZwRibbonComboBoxBase(uid, parentElm, cbDimensionStyle);
            combo.Data = data;
            // As with the font size box, the wrapper's Tag holds the command Id. Here the inner
            // box gets no Tag pointing back.
            combo.Tag = Id;
            combo.Width = string.IsNullOrEmpty(width) ? 150 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Margin = new Thickness(1);
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息
            // Both SelectBlankElement and CommandTerminate are subscribed, each mirrored with
            // AddSubMessage.
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(cbDimensionStyle, MsgType.SelectBlankElement);
            ZwWpfHelp.m_MsgCenter.SubscribeMsg(cbDimensionStyle, MsgType.CommandTerminate);
            // This box registers the range 2011000 to 2011006.
            ZwWpfHelp.m_MsgCenter.RegistObject(cbDimensionStyle, 2011000, 2011006);
            cbDimensionStyle.AddSubMessage(MsgType.SelectBlankElement);
            cbDimensionStyle.AddSubMessage(MsgType.CommandTerminate);
            cbDimensionStyle.SetRegMessage(2011000, 2011006);
            #endregion

            #region 自定义消息处理
            cbDimensionStyle.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(dimstyle_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            cbDimensionStyle.DropDownOpened += new EventHandler(dimstyle_DropDownOpened);
            cbDimensionStyle.DropDownClosed += new EventHandler(dimstyle_DropDownClosed);
            cbDimensionStyle.SelectionChanged += new SelectionChangedEventHandler(dimstyle_SelectionChanged);
            #endregion

            // No right-click handler is attached, unlike the line type and font size boxes.
            return combo;
        }

        /// <summary>
        /// Builds the multileader style picker as a plain ZwComboBox. The table style creator below
        /// has the same steps and differs only in its range and handler names.
        /// </summary>
        protected IWPFElement createAcMultiLeaderStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            ZwComboBox multiStyleCombo = new ZwComboBox();
            var combo = new ZwRibbonComboBoxBase(uid, parentElm, multiStyleCombo);
            combo.Data = data;
            combo.Tag = Id;
            // The default width is 120, shared only with the table style creator.
            combo.Width = string.IsNullOrEmpty(width) ? 120 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Margin = new Thickness(1);
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息 

            // No SubscribeMsg or AddSubMessage calls are made; only the range 2004000 to 2004006
            // is registered, in both places.
            ZwWpfHelp.m_MsgCenter.RegistObject(multiStyleCombo, 2004000, 2004006);
            multiStyleCombo.SetRegMessage(2004000, 2004006);
            #endregion

            #region 自定义消息处理
            multiStyleCombo.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(mlStyleCom_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            multiStyleCombo.SelectionChanged += new SelectionChangedEventHandler(mlStyleCom_SelectionChanged);
            multiStyleCombo.DropDownClosed += new EventHandler(mlStyleCom_DropDownClosed);
            multiStyleCombo.DropDownOpened += new EventHandler(mlStyleCom_DropDownOpened);
            #endregion

            return combo;
        }

        /// <summary>
        /// Builds the table style picker with the same steps as the multileader creator.
        /// </summary>
        protected IWPFElement createAcTableStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            ZwComboBox tableStyleCombo = new ZwComboBox();
            var combo = new ZwRibbonComboBoxBase(uid, parentElm, tableStyleCombo);
            combo.Data = data;
            combo.Tag = Id;
            combo.Width = string.IsNullOrEmpty(width) ? 120 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Margin = new Thickness(1);
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息 
            // Only the range 2003000 to 2003006 is registered, with no message-type subscriptions.
            ZwWpfHelp.m_MsgCenter.RegistObject(tableStyleCombo, 2003000, 2003006);
            tableStyleCombo.SetRegMessage(2003000, 2003006);
            #endregion

            #region 自定义消息处理
            tableStyleCombo.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(tableStyle_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            tableStyleCombo.SelectionChanged += new SelectionChangedEventHandler(tableStyle_SelectionChanged);
            tableStyleCombo.DropDownClosed += new EventHandler(tableStyle_DropDownClosed);
            tableStyleCombo.DropDownOpened += new EventHandler(tableStyle_DropDownOpened);
            #endregion

            return combo;
        }

        /// <summary>
        /// Builds the named UCS picker from ZwComboBoxIcon in a ZwRibbonComboBoxBase. It sets no
        /// Tag and has a margin of 4 instead of 1.
        /// </summary>
        protected IWPFElement createAcNamedUcsCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            ZwComboBoxIcon ucsCombo = new ZwComboBoxIcon();
            var combo = new ZwRibbonComboBoxBase(uid, parentElm, ucsCombo);
            combo.Data = data;
            // The default width is 100 when MinWidth is null or empty.
            combo.Width = string.IsNullOrEmpty(width) ? 100 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Margin = new Thickness(4);
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息 
            // This is the widest range here, 2006000 to 2006009, ten values, passed to both
            // registration calls.
            ZwWpfHelp.m_MsgCenter.RegistObject(ucsCombo, 2006000, 2006009);
            ucsCombo.SetRegMessage(2006000, 2006009);
            #endregion

            #region 自定义消息处理
            ucsCombo.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(UCScombo_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            ucsCombo.DropDownClosed += new EventHandler(UCScombo_DropDownClosed);
            ucsCombo.DropDownOpened += new EventHandler(UCScombo_DropDownOpened);
            ucsCombo.SelectionChanged += new SelectionChangedEventHandler(UCScombo_SelectionChanged);
            #endregion

            return combo;
        }

        /// <summary>
        /// Builds the visual style picker from ZwCmb4VisualStyle in a ZwRibbonGalleryCtrlBase, with
        /// a margin of 4 and a default width of 150.
        /// </summary>
        protected IWPFElement createAcVisualStyleGalleryControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            ZwCmb4VisualStyle visualStyleCombo = new ZwCmb4VisualStyle();
            var combo = new ZwRibbonGalleryCtrlBase(uid, parentElm, visualStyleCombo);
            combo.Data = data;
            combo.Width = string.IsNullOrEmpty(width) ? 150 : Convert.ToInt32(width);
            combo.Height = 22;
            combo.Margin = new Thickness(4);
            combo.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            combo.ToolTip = toolTip;

            #region 订阅消息 
            // Only the range 2005000 to 2005003 is registered, with no message-type subscriptions.
            ZwWpfHelp.m_MsgCenter.RegistObject(visualStyleCombo, 2005000, 2005003);
            visualStyleCombo.SetRegMessage(2005000, 2005003);
            #endregion

            #region 自定义消息处理
            visualStyleCombo.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle(visualStyle_MessageProcudureEvent);
            #endregion

            #region 发送数据事件
            // Unlike every other combo creator, no DropDownOpened handler is attached; only
            // selection and drop-down close are hooked.
            visualStyleCombo.SelectionChanged += new SelectionChangedEventHandler(visualStyle_SelectionChanged);
            visualStyleCombo.DropDownClosed += new EventHandler(visualStyle_DropDownClosed);
            #endregion

            return combo;
        }

        /// <summary>
        /// Builds a numeric spinner for arc and circle smoothing in a
        /// ZwRibbonNumericSpinnerControl, with fixed bounds and start value. It returns the
        /// wrapper's grid.
        /// </summary>
        protected IWPFElement createAcArcCircleSmoothingSpinner(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }
            string type = data.Name;
            string Id = null;
            string uid = null;
            string width = null;
            ICommand command = null;
            if (UiCreator.sRibbonRootCtrl == null)
                return null;
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip toolTip = new ToolTip();
            if (toolTipStyle != null)
            {
                toolTip.OverridesDefaultStyle = true;
                toolTip.Style = toolTipStyle as Style;
            }
            if (type == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            else if (type == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                uid = cuiSource.UID;
                Id = cuiSource.Id;
                width = cuiSource.MinWidth;
            }
            command = CreateCommand(Id);
            // The CUI file name is used with the object's Database to look up the ZWRC_SMOOTH
            // image for the spinner's Source.
            string cuiFileName = GetCuiFileNameByObj(data);
            NumericSpinnerControl arcCircleSmoothingSpinner = new NumericSpinnerControl();
            ZwRibbonNumericSpinnerControl rSpinner = new ZwRibbonNumericSpinnerControl(uid, parentElm, arcCircleSmoothingSpinner);
            rSpinner.Data = data;
            // Because of operator precedence, only a parsed width is reduced by 20: "170" gives
            // 150, while a null or empty MinWidth gives the default 150 with no reduction.
            rSpinner.Width = string.IsNullOrEmpty(width) ? 150 : Convert.ToInt32(width)-20;
            rSpinner.Margin = new Thickness(4);
            // The bounds and start value are fixed here, not read from data: 0 to 20000, starting
            // at 1000, with Precision 0. No Height is set, unlike the combo creators.
            rSpinner.Maximum = 20000;
            rSpinner.Minimum = 0;
            rSpinner.Value = 1000;
            rSpinner.Precision = 0;
            rSpinner.Source = GetImageSource(data.Database, cuiFileName, "ZWRC_SMOOTH", false);
            rSpinner.Command = command;
            if (command != null)
            {
                toolTip.DataContext = command.Tooltip;
            }
            rSpinner.ToolTip = toolTip;
            // The spinner registers the range 1002300 to 1002307, which has a different base from
            // the 20xxxxx ranges the combo creators use.
            ZwWpfHelp.m_MsgCenter.RegistObject(arcCircleSmoothingSpinner, 1002300, 1002307);
            arcCircleSmoothingSpinner.SetRegMessage(1002300, 1002307);
            // The up and down arrows, ValueChanged, messages and the Enter key all go to handlers
            // named circleSide_. No SubscribeMsg call is made for this control.
            arcCircleSmoothingSpinner.UpArrowClickEvent += new NumericSpinnerControl.UpArrowClickHandle(circleSide_UpArrowClickEvent);
            arcCircleSmoothingSpinner.DownArrowClickEvent += new NumericSpinnerControl.DownArrowClickHandle(circleSide_DownArrowClickEvent);
            arcCircleSmoothingSpinner.MessageProcudureEvent += new NumericSpinnerControl.MessageProcudureHandle(circleSide_MessageProcudureEvent);
            arcCircleSmoothingSpinner.ValueChanged += new RoutedPropertyChangedEventHandler<double>(circleSide_ValueChanged);
            arcCircleSmoothingSpinner.KeyEnterEvent +=
                new NumericSpinnerControl.KeyEnterHandle(circleSide_KeyEnterEvent);
            // The grid is returned as in the line type creator, but here neither the grid nor the
            // inner spinner gets a Tag pointing back to rSpinner.
            return rSpinner.ZwGrid;
        }
    }
}
