/*
 * Turns CUI ribbon definitions into live WPF ribbon elements for a drawing-compare contextual tab
 * and for layer, colour and lineweight property combos. Each factory method reads UID, Id and
 * MinWidth from the CuiObject and wraps a new ZwRibbonControls control in a RalreLix element tied
 * to the parent. Most methods also attach a tooltip styled from the second merged dictionary of
 * UiCreator.sRibbonRootCtrl and seed the control from system variables or ZwNetBase. Controls then
 * subscribe to message types on ZwWpfHelp.m_MsgCenter so that later notifications reach handler
 * methods of this class. Several controls are also kept in static CuiRibbon fields. Every method
 * returns null for null data, and all but the button factory also return null while
 * UiCreator.sRibbonRootCtrl is unset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RalreLix;
using ZwRibbonBase;
using ZwRibbonControls;
using ZwRibbonSupport;
using EvnoTec.ZwCAD.DatabaseServices;


namespace RaltaRen
{
	//--------------------------------------------------------------------------------------------
	// 类名称:   RaltaRen.RibbonMenuControlFactory
	// 功能描述: 野火创建Ribbon兄弟元素的类
	public partial class RibbonMenuControlFactory : IRibbonElementFactory
	{
		// 创建非Gallery Item的普通的WPF Label Base元素
		protected ZwRibbonBase.IWPFElement createLabelControl(CuiObject data, ZwRibbonBase.IWPFElement parentElm)
		{ 
            // A null definition yields no element, so callers must accept a null return from this
            // factory.
            if (data == null)
		    {
			    return null;
		    }
            
		    // 创建用于返回的元素
		    ZwRibbonBase.IWPFElement retElm = null;	

            // 保存本元素的信息
            String strElementType = data.Name;
            // These stay null unless Name is RibbonControl; with a null Id none of the Id branches
            // below match, and the result is a plain label whose tooltip has no DataContext.
            String strUID = null;
            String strId = null;
            String strText = null;

            // This check comes before the tooltip lookup because that lookup dereferences the
            // root's Resources.
            if (UiCreator.sRibbonRootCtrl == null)
            {
                return null;   	
            }

            // 保存Label原始的数据 
            if (strElementType == "RibbonControl")
            {
                // Name equal to RibbonControl is taken to mean the object casts to RibbonControl;
                // Text is an optional caption override used by the DWG1, DWG2 and Common caption
                // labels.
                RibbonControl cuiSource = data as RibbonControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strText = cuiSource.Text;
            }

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            // toolTipStyle came from the root's second merged dictionary under the key
            // RibbonToolTipCustom. Indexing MergedDictionaries[1] throws when fewer than two
            // dictionaries are merged, while a missing key gives null and leaves this tooltip with
            // the default WPF style.
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                // OverridesDefaultStyle keeps the theme style from being combined with the custom
                // one, so only RibbonToolTipCustom shapes the tooltip.
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            String strTooltipTitle = null;
            String strTooltipContent = null;
            // Title and Text of this object become the tooltip's DataContext further down, but
            // only when a branch has set both strings.
            ZwRibbonBase.IWPFToolTip toolTipData = new RalreLix.ZwTooltip();

		    //创建非Gallery的Label
            ZwLabelControl labelControl = new ZwLabelControl();
            // The wrapper takes the UID, the parent and the raw control; below, the caption is set
            // through label._ZwLabelControl while message subscriptions use labelControl directly.
            RalreLix.ZwLabel label = new RalreLix.ZwLabel(strUID, parentElm, labelControl);
            
            // Data keeps the source definition on the element, and Tag points back to the wrapper
            // itself.
            label.Data = data;

            // 保存Tag
            label.Tag = label;
            // Ac and Zw prefixed Ids are treated alike throughout; this group covers both the
            // caption label and the name label of DWG1.
            if ("AcDWG1Label" == strId || "ZwDWG1Label" == strId
                || "AcDWG1NameLabel" == strId || "ZwDWG1NameLabel" == strId)
            {
                // Called with true here and with false in the DWG2 branch; entries 0 to 3 are read
                // below, so a list shorter than four throws out of the factory.
                List<String> drawingInfo = ZwNetBase.getFCmpDrawingInfo(true);
                if ("AcDWG1Label" == strId || "ZwDWG1Label" == strId)
                {
                    // The caption label falls back to the literal "Base :" when the CUI text is
                    // null or empty; the name label shows entry 0 instead.
                    label._ZwLabelControl.Text = string.IsNullOrEmpty(strText) ? "Base :" : strText;
                }
                else
                {
                    label._ZwLabelControl.Text = drawingInfo[0];
                }
                // Entry 0 is the tooltip title. Entries 1, 2 and 3 follow the resource strings
                // ID_RB4293, ID_RB4294 and ID_RB4295, with each pair separated by CRLF CRLF. For
                // example, entries a, b, c, d give title a and content R1+b, blank line, R2+c,
                // blank line, R3+d.
                strTooltipTitle = drawingInfo[0];
                strTooltipContent = UiCreatorResUtil.GetString("ID_RB4293") + drawingInfo[1] + "\r\n";
                strTooltipContent += ("\r\n");
                strTooltipContent = strTooltipContent + UiCreatorResUtil.GetString("ID_RB4294") + drawingInfo[2] + "\r\n";
                strTooltipContent += ("\r\n");
                strTooltipContent = strTooltipContent + UiCreatorResUtil.GetString("ID_RB4295") + drawingInfo[3];

                // Each of the three POINTTO types is subscribed in the shared message center and
                // then added to the control's own sub-message list, in the same order.
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTTOINDEX_SHOWINGFCMPDIFFNAMEMESSAGECODE); // 野火与比较初始化共同消息
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTTOLAYERMESSAGECODE); // 野火为了图层
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTTOINDEX_OPENDWGMESSAGECODE); // 野火与比较打开图纸时的共同消息
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTTOINDEX_SHOWINGFCMPDIFFNAMEMESSAGECODE);
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTTOLAYERMESSAGECODE);
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTTOINDEX_OPENDWGMESSAGECODE);
                // All matched labels, whether DWG1, DWG2 or the total count, hook the same
                // LabelControl_MessageProcudureEvent handler.
                labelControl.MessageProcudureEvent += new ZwRibbonControls.ZwLabelControl.MessageProcudureHandle(LabelControl_MessageProcudureEvent);
            }
            else if ("AcDWG2Label" == strId || "ZwDWG2Label" == strId
                || "AcDWG2NameLabel" == strId || "ZwDWG2NameLabel" == strId)
            {
                // Mirrors the DWG1 branch, using false for the info lookup, "Ref :" as the
                // fallback caption and the POINTEDTO message types.
                List<String> drawingInfo = ZwNetBase.getFCmpDrawingInfo(false);
                if ("AcDWG2Label" == strId || "ZwDWG2Label" == strId)
                {
                    label._ZwLabelControl.Text = string.IsNullOrEmpty(strText) ? "Ref :" : strText;
                }
                else
                {
                    label._ZwLabelControl.Text = drawingInfo[0];
                }
                strTooltipTitle = drawingInfo[0];
                strTooltipContent = UiCreatorResUtil.GetString("ID_RB4293") + drawingInfo[1] + "\r\n";
                strTooltipContent += ("\r\n");
                strTooltipContent = strTooltipContent + UiCreatorResUtil.GetString("ID_RB4294") + drawingInfo[2] + "\r\n";
                strTooltipContent += ("\r\n");
                strTooltipContent = strTooltipContent + UiCreatorResUtil.GetString("ID_RB4295") + drawingInfo[3];

                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTEDTOINDEX_SHOWINGFCMPDIFFNAMEMESSAGECODE); // 野火与比较初始化共同消息
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTEDTOLAYERMESSAGECODE); // 野火为了图层
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTEDTOINDEX_OPENDWGMESSAGECODE); // 野火与比较打开图纸时的共同消息
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTEDTOINDEX_SHOWINGFCMPDIFFNAMEMESSAGECODE);
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTEDTOLAYERMESSAGECODE);
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTEDTOINDEX_OPENDWGMESSAGECODE);
                labelControl.MessageProcudureEvent += new ZwRibbonControls.ZwLabelControl.MessageProcudureHandle(LabelControl_MessageProcudureEvent);
            }
            else if ("AcCommonLabel" == strId || "ZwCommonLabel" == strId)
            {
                // The Common label reads no drawing info and subscribes to no messages; both
                // tooltip strings come only from resources ID_RB4296 and ID_RB4297.
                label._ZwLabelControl.Text = string.IsNullOrEmpty(strText) ? "Common To Both" : strText;
                strTooltipTitle = UiCreatorResUtil.GetString("ID_RB4296");
                strTooltipContent = UiCreatorResUtil.GetString("ID_RB4297");
            }
            else if ("AcShowingTotalRCNumTextControl" == strId || "ZwShowingTotalRCNumTextControl" == strId)
            {
                // The label reads "/ " followed by the FCMPDIFFTOTAL value, so 12 gives "/ 12";
                // when the variable is null the label shows just "/ ".
                String strLabelContent = "/ ";
                object varFCmpDiffTotal = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPDIFFTOTAL");
                if (varFCmpDiffTotal != null)
                {
                    strLabelContent += varFCmpDiffTotal.ToString();
                }
                label._ZwLabelControl.Text = strLabelContent;
                strTooltipTitle = UiCreatorResUtil.GetString("ID_RB4291");
                strTooltipContent = UiCreatorResUtil.GetString("ID_RB4292");

                // Only POINTESTOTALNUMDIFFNAMEMESSAGECODE is subscribed, and later notifications
                // go to the same shared label handler.
                ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(labelControl, ZwRibbonBase.MsgType.POINTESTOTALNUMDIFFNAMEMESSAGECODE); // 野火初始化显示差异总数
                labelControl.AddSubMessage(ZwRibbonBase.MsgType.POINTESTOTALNUMDIFFNAMEMESSAGECODE);
                labelControl.MessageProcudureEvent += new ZwRibbonControls.ZwLabelControl.MessageProcudureHandle(LabelControl_MessageProcudureEvent);
            }

            // When no Id branch matched, both strings stay null and the tooltip is still attached,
            // with no DataContext and no MinWidth.
            if (strTooltipTitle != null && strTooltipContent != null)
            {
                toolTipData.Title = strTooltipTitle;
                toolTipData.Text = strTooltipContent;
                mytooltip.MinWidth = 300;
                mytooltip.DataContext = toolTipData;
            }

            label._ZwLabelControl.ToolTip = mytooltip;
            
            retElm = label;

			return retElm;
		}

        // 创建兄弟单元格为非Gallery的按钮
        protected ZwRibbonBase.IWPFElement createRibbonCommandButtonForFCmpContextualTab(
			CuiObject data, 
			ZwRibbonBase.IWPFElement parentElm
		)
        {
            // Unlike the other factories, this one never reads UiCreator.sRibbonRootCtrl and
            // builds no styled ToolTip object.
            if (data == null)
            {
                return null;
            }

            // 创建用于返回的兄弟按钮
            RalreLix.ZwRibbonCommandButton retElm = null;

            // Only RibbonControl and RibbonButton definitions are handled; anything else returns
            // null.
            if (!(data is RibbonControl) && !(data is RibbonButton))
            {
                return retElm;
            }

            // UID and Id start as empty strings, so the Id comparisons below never compare against
            // null.
            string btnUid = string.Empty;
            string btnId = string.Empty;
            // The RibbonControl cast is tried first, and the RibbonButton cast runs only when that
            // cast gives null.
            RibbonControl rCtrl = data as RibbonControl;
            if (rCtrl != null)
            {
                btnUid = rCtrl.UID;
                btnId = rCtrl.Id;
            }
            else
            {
                RibbonButton rBtn = data as RibbonButton;
                if (rBtn != null)
                {
                    btnUid = rBtn.UID;
                    btnId = rBtn.Id;
                }
            }

            // The CUI file name is resolved before the parent check and is used only to load the
            // command's small image.
            string strCuiFileName = GetCuiFileNameByObj(data);
            // Buttons are built only when the parent is a ZwStackPanel; any other parent returns
            // null even for valid data.
            if (parentElm is RalreLix.ZwStackPanel)
            {
                // Colour buttons take their icon from the current colour rather than from the
                // command image, and open buttons get their own click handler.
                bool isColorButton = (btnId == "AcDWG1Color" || btnId == "ZwDWG1Color" || btnId == "AcDWG2Color"
                    || btnId == "ZwDWG2Color" || btnId == "AcCommonColor" || btnId == "ZwCommonColor");
                bool isOpenButton = (btnId == "AcDWG1OpenButton" || btnId == "ZwDWG1OpenButton" || btnId == "AcDWG2OpenButton" || btnId == "ZwDWG2OpenButton");

                EvnoTec.Controls.ZwRibbon.RibbonButton btn = new EvnoTec.Controls.ZwRibbon.RibbonButton();
                // The raw WPF button is wrapped as ZWCMDBUTTON_CONTROL, and Tag refers to the
                // wrapper itself.
                retElm = new RalreLix.ZwRibbonCommandButton(btnUid, ZwRibbonBase.EnumControlType.ZWCMDBUTTON_CONTROL, parentElm, btn);
                retElm.Data = data;
                retElm.Tag = retElm;
                // GetElementCommand maps the Id to a command. When it returns null, no icon,
                // tooltip or click handler is attached, but colour buttons still get their swatch
                // below and the button is still stored in CuiRibbon.
                retElm.Command = GetElementCommand(btnId);

                if (retElm.Command != null)
                {
                    if (!isColorButton)
                    {
                        retElm.SmallImageSource = GetImageSource(data.Database, strCuiFileName, retElm.Command.SmallCommandImage, false);
                    }
                    // The tooltip title and the description both come from the command (its
                    // Tooltip.Title and HelpString); the footer comes from resource ID_RB1043.
                    retElm.TooltipTitle = retElm.Command.Tooltip.Title;
                    retElm.TooltipDescription = retElm.Command.HelpString;
                    retElm.TooltipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
                    // The WPF button becomes the command's CommandParameter; like the click
                    // handlers, this happens only when a command exists.
                    retElm.Command.CommandParameter = btn;
                    // Exactly one click handler is attached: color_BtnClick for the six colour
                    // Ids, dwgOpen_BtnClick for the four open Ids, and rBtn_Click for every other
                    // Id.
                    if (isColorButton)
                    {
                        btn.Click += new System.Windows.RoutedEventHandler(color_BtnClick);
                    }
                    else if (isOpenButton)
                    {
                        btn.Click += dwgOpen_BtnClick;
                    }
                    else
                    {
                        btn.Click += new System.Windows.RoutedEventHandler(rBtn_Click);
                    }
                }
                // Any id that is not DWG1 or DWG2 colour falls to FCMPCOLORCOMMON. That is correct
                // only because isColorButton limits this block to the six colour ids.
                if (isColorButton)
                {
                    // 将控件的颜色初始化和系统变量同步
                    EvnoTec.ZwCAD.Colors.Color sysColor = null;
                    if (btnId == "AcDWG1Color" || btnId == "ZwDWG1Color")
                    {
                        sysColor = ZwNetBase.getZcCmColorFromSysVar("FCMPCOLOR1");
                    }
                    else if (btnId == "AcDWG2Color" || btnId == "ZwDWG2Color")
                    {
                        sysColor = ZwNetBase.getZcCmColorFromSysVar("FCMPCOLOR2");
                    }
                    else
                    {
                        sysColor = ZwNetBase.getZcCmColorFromSysVar("FCMPCOLORCOMMON");
                    }
                    // A null colour leaves the button with no small image, because the command
                    // image was already skipped for colour buttons.
                    if (null != sysColor)
                    {
                        btn.SmallImageSource = ZwNetBase.getBitmapImage(sysColor);
                    }
                }

                // The On and Color buttons of DWG1, DWG2 and Common are stored in static CuiRibbon
                // fields, and building them again replaces the earlier reference. Open buttons and
                // all other Ids are not stored.
                if (btnId == "AcDWG1On" || btnId == "ZwDWG1On")
                {
                    ZwRibbonControls.CuiRibbon.m_ribbonButtonDWG1On = btn;
                }
                else if (btnId == "AcDWG1Color" || btnId == "ZwDWG1Color")
                {
                    ZwRibbonControls.CuiRibbon.m_ribbonButtonDWG1Color = btn;
                }
                else if (btnId == "AcDWG2On" || btnId == "ZwDWG2On")
                {
                    ZwRibbonControls.CuiRibbon.m_ribbonButtonDWG2On = btn;
                }
                else if (btnId == "AcDWG2Color" || btnId == "ZwDWG2Color")
                {
                    ZwRibbonControls.CuiRibbon.m_ribbonButtonDWG2Color = btn;
                }
                else if (btnId == "AcCommonOn" || btnId == "ZwCommonOn")
                {
                    ZwRibbonControls.CuiRibbon.m_ribbonButtonCommonOn = btn;
                }
                else if (btnId == "AcCommonColor" || btnId == "ZwCommonColor")
                {
                    ZwRibbonControls.CuiRibbon.m_ribbonButtonCommonColor = btn;
                }
            }
            
            // This stays null when the parent was not a ZwStackPanel.
            return retElm;
        }

        // 创建RCShape的按钮
        protected IWPFElement createRCShapeCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }

            // 创建用于返回的元素
            ZwRibbonBase.IWPFElement retElm = null;

            // 保存本元素的信息
            String strElementType = data.Name;
            String strUID = null;
            String strId = null;
            String strWidth = null;

            // 保存当前元素需要创建的命令对象
            ZwRibbonBase.ICommand imgCommand = null;
            
            // Only RibbonControl definitions are accepted here, whereas the layer, colour and
            // lineweight combos also take RibbonGalleryControl.
            if (UiCreator.sRibbonRootCtrl == null
                || strElementType != "RibbonControl")
            {
                return null;
            }

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            // 保存RibbonControl原始的数据 
            RibbonControl cuiSource = data as RibbonControl;
            strUID = cuiSource.UID;
            strId = cuiSource.Id;
            // MinWidth is a string. An empty value gives width 150; otherwise Convert.ToInt32
            // parses it, so "180" gives 180 and non-numeric text throws.
            strWidth = cuiSource.MinWidth;

            // CreateCommand may return null, in which case the command stays null and the tooltip
            // gets no DataContext.
            imgCommand = CreateCommand(strId);

            ZwRibbonControls.ZwComboBox comboB = new ZwRibbonControls.ZwComboBox();
            RalreLix.ZwRibbonComboBoxBase rComboB = new RalreLix.ZwRibbonComboBoxBase(strUID, parentElm, comboB);

            rComboB.Data = data;
            // Tag holds the Id string here, whereas the label and the button use the wrapper
            // itself.
            rComboB.Tag = strId;
            rComboB.Width = string.IsNullOrEmpty(strWidth) ? 150 : Convert.ToInt32(strWidth);
            rComboB.Height = 22;
            rComboB.Margin = new Thickness(1);
            rComboB.Command = imgCommand;
            if (imgCommand != null)
            {
                mytooltip.DataContext = imgCommand.Tooltip;
            }
            rComboB.ToolTip = mytooltip;


            // The two items come from resources ID_RB4289 and ID_RB4290. FCMPRCSHAPE is used
            // directly as SelectedIndex, so 0 selects the first item and 1 the second.
            comboB.Items.Clear();
            comboB.Items.Add(UiCreatorResUtil.GetString("ID_RB4289"));
            comboB.Items.Add(UiCreatorResUtil.GetString("ID_RB4290"));

            // SelectedIndex is set before SelectionChanged is hooked, so this initial sync from
            // FCMPRCSHAPE does not run RCShape_SelectionChanged.
            comboB.SelectedIndex = Convert.ToInt32(ZwDocNet.GetSysVar("FCMPRCSHAPE"));
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboB, ZwRibbonBase.MsgType.POINTTORCSHAPEMESSAGECATEGORY); // 野火为了RCShape选项
            comboB.AddSubMessage(ZwRibbonBase.MsgType.POINTTORCSHAPEMESSAGECATEGORY);
            comboB.MessageProcudureEvent += new ZwRibbonControls.ComboBoxBase.MessageProcudureHandle(RCShape_MessageProcudureEvent);
            comboB.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(RCShape_SelectionChanged);

            // The combo is enabled only when FCMPSHOWRC equals 1; any other value, such as 0,
            // disables it.
            comboB.IsEnabled = (Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOWRC")) == 1 ? true : false);
            // A static reference to the last combo built lets code outside the factory reach it.
            ZwRibbonControls.CuiRibbon.m_ribbonRCShapeCb = comboB;

            retElm = rComboB;

            return retElm;
        }

        // 创建RCOffset的按钮
        protected IWPFElement createRCOffsetSpinner(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }

            // 创建用于返回的元素
            ZwRibbonBase.IWPFElement retElm = null;

            // 保存本元素的信息
            String strElementType = data.Name;
            String strUID = null;
            String strId = null;
            String strWidth = null;

            // 保存当前元素需要创建的命令对象
            ZwRibbonBase.ICommand imgCommand = null;
            
            if (UiCreator.sRibbonRootCtrl == null
                || strElementType != "RibbonControl")
            {
                return null;
            }

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            // 保存RibbonControl原始的数据 
            RibbonControl cuiSource = data as RibbonControl;
            strUID = cuiSource.UID;
            strId = cuiSource.Id;
            strWidth = cuiSource.MinWidth;

            imgCommand = CreateCommand(strId);
            string strCuiFileName = GetCuiFileNameByObj(data);

            ZwRibbonControls.NumericSpinnerControl spinner = new ZwRibbonControls.NumericSpinnerControl();
            RalreLix.ZwRibbonNumericSpinnerControlForRCOffset rSpinner = new RalreLix.ZwRibbonNumericSpinnerControlForRCOffset(strUID, parentElm, spinner);

            rSpinner.Data = data;
            
            // Width here is MinWidth minus 20, so 120 gives 100, but the empty fallback stays at
            // 150 without the subtraction.
            rSpinner.Width = string.IsNullOrEmpty(strWidth) ? 150 : Convert.ToInt32(strWidth)-20;
            rSpinner.Height = 24;
            rSpinner.Margin = new Thickness(1);
            // The range is 1 to 25 with Precision 0 for whole numbers, and Value is read from
            // FCMPRCMARGIN.
            rSpinner.Maximum = 25;
            rSpinner.Minimum = 1;
            rSpinner.Value = Convert.ToInt32(ZwDocNet.GetSysVar("FCMPRCMARGIN"));
            rSpinner.Precision = 0;
            rSpinner.Command = imgCommand;
            if (imgCommand != null)
            {
                mytooltip.DataContext = imgCommand.Tooltip;
            }
            rSpinner.ToolTip = mytooltip;
            // The message, arrow-click and ValueChanged handlers are all hooked only after Value
            // has been assigned above.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(spinner, ZwRibbonBase.MsgType.POINTTORCOFFSETMESSAGECATEGORY); // 野火为了RCOffset旋转按钮
            spinner.AddSubMessage(ZwRibbonBase.MsgType.POINTTORCOFFSETMESSAGECATEGORY);
            spinner.MessageProcudureEvent += new ZwRibbonControls.NumericSpinnerControl.MessageProcudureHandle(RCOffset_MessageProcudureEvent);

            spinner.UpArrowClickEvent += new ZwRibbonControls.NumericSpinnerControl.UpArrowClickHandle(RCOffset_UpArrowClickEvent);
            spinner.DownArrowClickEvent += new ZwRibbonControls.NumericSpinnerControl.DownArrowClickHandle(RCOffset_DownArrowClickEvent);
            spinner.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(RCOffset_ValueChanged);

            // This uses the same enable rule as the RC shape combo: enabled only when FCMPSHOWRC
            // equals 1.
            spinner.IsEnabled = (Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOWRC")) == 1 ? true : false);

            // This static field holds the last spinner built.
            ZwRibbonControls.CuiRibbon.m_ribbonRCOffsetSpinner = spinner;

            retElm = rSpinner;

            return retElm;
        }
        
        // 创建AcRCTextBox的按钮
        protected IWPFElement createTextBoxControl(CuiObject data, ZwRibbonBase.IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }

            // 创建用于返回的元素
            ZwRibbonBase.IWPFElement retElm = null;

            // 保存本元素的信息
            String strElementType = data.Name;
            String strUID = null;
            String strId = null;
            String strWidth = null;

            // 保存当前元素需要创建的命令对象
            ZwRibbonBase.ICommand imgCommand = null;
            
            if (UiCreator.sRibbonRootCtrl == null
                || strElementType != "RibbonControl")
            {
                return null;
            }

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            // 保存RibbonControl原始的数据 
            RibbonControl cuiSource = data as RibbonControl;
            strUID = cuiSource.UID;
            strId = cuiSource.Id;
            strWidth = cuiSource.MinWidth;

            imgCommand = CreateCommand(strId);

            ZwRibbonControls.ZwTextBoxControl textBox = new ZwRibbonControls.ZwTextBoxControl();
            RalreLix.ZwRibbonTextBoxControl rTextBox = new RalreLix.ZwRibbonTextBoxControl(strUID, parentElm, textBox);

            rTextBox.Data = data;

            // When MinWidth is empty the default width is 40, narrower than the 150 used by the
            // combos.
            rTextBox.Width = string.IsNullOrEmpty(strWidth) ? 40 : Convert.ToInt32(strWidth);
            rTextBox.Height = 22;
            rTextBox.Margin = new Thickness(1);
            rTextBox.Command = imgCommand;
            if (imgCommand != null)
            {
                mytooltip.DataContext = imgCommand.Tooltip;
            }
            rTextBox.ToolTip = mytooltip;

            // The box shows FCMPDIFFINDEX as text; a null variable leaves it empty. The text
            // handlers are attached only after this initial value is set.
            object varObj = ZwDocNet.GetSysVar("FCMPDIFFINDEX");
            if(varObj!=null)
            {
                textBox.Text = varObj.ToString();
            }

            // The handlers go on the inner _TextBox rather than on the wrapper, covering key down,
            // key up, text changes and keyboard focus changes.
            textBox._TextBox.KeyDown += new System.Windows.Input.KeyEventHandler(textBox_KeyDown);
            textBox._TextBox.KeyUp += new System.Windows.Input.KeyEventHandler(textBox_KeyUp);
            textBox._TextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(textBox_TextChanged);
            textBox._TextBox.IsKeyboardFocusWithinChanged += new System.Windows.DependencyPropertyChangedEventHandler(textBox_IsKeyboardFocusWithinChanged);

            // This static field holds the last text box built.
            ZwRibbonControls.CuiRibbon.m_ribbonTextBox = textBox;

            retElm = rTextBox;

            return retElm;
        }
        
        // 创建图层控件的方法
        protected ZwRibbonBase.IWPFElement createLayerControl(CuiObject data, ZwRibbonBase.IWPFElement parentElm)
		{
            if (data == null)
			{
				return null;
			}

			// 创建用于返回的元素
			ZwRibbonBase.IWPFElement retElm = null;

            // 保存本元素的信息
            String strElementType = data.Name;
            String strUID = null;
            String strId = null;
            String strWidth = null;

			// 保存当前元素需要创建的命令对象
            ZwRibbonBase.ICommand imgCommand = null;

            if (UiCreator.sRibbonRootCtrl == null)
			{
				return null;
			}

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            // 保存原始的数据 
            if (strElementType == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strWidth = cuiSource.MinWidth;
            }
            else if (strElementType == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strWidth = cuiSource.MinWidth;
            }
            imgCommand = CreateCommand(strId);
            
            ZwRibbonControls.ZwComboBox4Layer comboL = new ZwRibbonControls.ZwComboBox4Layer();
            RalreLix.ZwRibbonComboBoxBase rComboL = new RalreLix.ZwRibbonComboBoxBase(strUID, parentElm, comboL);

            rComboL.Data = data;
            rComboL.Width = string.IsNullOrEmpty(strWidth) ? 150 : Convert.ToInt32(strWidth);
            rComboL.Height = 22;
            rComboL.Margin = new Thickness(1);
            rComboL.Command = imgCommand;
            if (imgCommand != null)
            {
                mytooltip.DataContext = imgCommand.Tooltip;
            }
            rComboL.ToolTip = mytooltip;

            // The combo listens for the DWG1, DWG2 and Common property change messages, and the
            // range 2002100 to 2002108 is passed both to RegistObject and to SetRegMessage on the
            // combo.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboL, ZwRibbonBase.MsgType.DWG1PROPCHANGEMESSAGECODE); // 野火为了图层
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboL, ZwRibbonBase.MsgType.DWG2PROPCHANGEMESSAGECODE); // 野火为了图层
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboL, ZwRibbonBase.MsgType.COMMONPROPCHANGEMESSAGECODE); // 野火为了图层
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.RegistObject(comboL, 2002100, 2002108);
            comboL.AddSubMessage(ZwRibbonBase.MsgType.DWG1PROPCHANGEMESSAGECODE);
            comboL.AddSubMessage(ZwRibbonBase.MsgType.DWG2PROPCHANGEMESSAGECODE);
            comboL.AddSubMessage(ZwRibbonBase.MsgType.COMMONPROPCHANGEMESSAGECODE);
            comboL.SetRegMessage(2002100, 2002108);

            // Besides the selection and drop-down handlers, the layer combo raises a pre-change
            // and a change event for layer state, and right button up goes to rBtn_Up, which the
            // lineweight combo shares.
            comboL.MessageProcudureEvent += new ZwRibbonControls.ComboBoxBase.MessageProcudureHandle(layer_MessageProcudureEvent);
            comboL.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(layer_SelectionChanged);
            comboL.PreLayerStateChangeEvent += new ZwRibbonControls.ZwComboBox4Layer.PreLayerStateChangeHandle(layer_PreLayerStateChangeEvent);
            comboL.LayerStateChangeEvent += new ZwRibbonControls.ZwComboBox4Layer.LayerStateChangeHandle(layer_LayerStateChangeEvent);
            comboL.DropDownOpened += layer_DropDownOpened;
            comboL.DropDownClosed += layer_DropDownClosed;
            comboL.MouseRightButtonUp += rBtn_Up;

            // The raw combo's Tag points to its wrapper, and that wrapper is what the method
            // returns.
            comboL.Tag = rComboL;

			retElm = rComboL;
            
			return retElm;
		}
        
        // 创建面板实体按钮的方法
        protected ZwRibbonBase.IWPFElement createAcObjectColorCombo(CuiObject data, ZwRibbonBase.IWPFElement parentElm)
		{
            if (data == null)
			{
				return null;
			}

			// 创建用于返回的元素
			ZwRibbonBase.IWPFElement retElm = null;

            // 保存本元素的信息
            String strElementType = data.Name;
            String strUID = null;
            String strId = null;
            String strWidth = null;

			// 保存当前元素需要创建的命令对象
            ZwRibbonBase.ICommand imgCommand = null;

            if (UiCreator.sRibbonRootCtrl == null)
			{
				return null;
			}

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            // 保存原始的数据 
            if (strElementType == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strWidth = cuiSource.MinWidth;
            }
            else if (strElementType == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strWidth = cuiSource.MinWidth;
            }

            imgCommand = CreateCommand(strId);
            string strCuiFileName = GetCuiFileNameByObj(data);

            // This combo is wrapped in a ZwRibbonGalleryControl rather than a combo wrapper; its
            // image is ZWRC_COLORS loaded with flag true, and its button name comes from
            // ID_RB2105.
            ZwRibbonControls.ZwComboBox4Color comboC = new ZwRibbonControls.ZwComboBox4Color();
			RalreLix.ZwRibbonGalleryControl rGallery = new RalreLix.ZwRibbonGalleryControl(strUID, parentElm, comboC);
            
            rGallery.Data = data;
            rGallery.Width = string.IsNullOrEmpty(strWidth) ? 150 : Convert.ToInt32(strWidth);
            rGallery.Height = 22;
            rGallery.Source = GetImageSource(data.Database, strCuiFileName, "ZWRC_COLORS", true);
            rGallery.BtnName = UiCreatorResUtil.GetString("ID_RB2105");
            rGallery.Command = imgCommand;
            if (imgCommand != null)
            {
                mytooltip.DataContext = imgCommand.Tooltip;
            }
            rGallery.ToolTip = mytooltip;
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboC, ZwRibbonBase.MsgType.DWG1PROPCHANGEMESSAGECODE);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboC, ZwRibbonBase.MsgType.DWG2PROPCHANGEMESSAGECODE);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboC, ZwRibbonBase.MsgType.COMMONPROPCHANGEMESSAGECODE);
            // The range 2013000 to 2013005 is passed both to the message center and to the combo,
            // alongside the three property change message types.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.RegistObject(comboC, 2013000, 2013005);
            comboC.AddSubMessage(ZwRibbonBase.MsgType.DWG1PROPCHANGEMESSAGECODE);
            comboC.AddSubMessage(ZwRibbonBase.MsgType.DWG2PROPCHANGEMESSAGECODE);
            comboC.AddSubMessage(ZwRibbonBase.MsgType.COMMONPROPCHANGEMESSAGECODE);
            comboC.SetRegMessage(2013000, 2013005);

            // DataUpdateEvent joins the selection and drop-down handlers; unlike the lineweight
            // combo, no Tag, DestroyEvent or right-click handler is set.
            comboC.MessageProcudureEvent += new ZwRibbonControls.ComboBoxBase.MessageProcudureHandle(color_MessageProcudureEvent);
            comboC.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(color_SelectionChanged);
            comboC.DropDownOpened += color_DropDownOpened;
            comboC.DropDownClosed += color_DropDownClosed;
            comboC.DataUpdateEvent += color_DataUpdateEvent;

            // The method returns the gallery's ZwGrid rather than the gallery element itself.
            retElm = rGallery.ZwGrid;
            
			return retElm;
		}
      
        // 创建实体线宽按钮的方法
        protected ZwRibbonBase.IWPFElement createAcLineWeightCombo(CuiObject data, ZwRibbonBase.IWPFElement parentElm)
		{
            if (data == null)
			{
				return null;
			}

			// 创建用于返回的元素
			ZwRibbonBase.IWPFElement retElm = null;

            // 保存本元素的信息
            String strElementType = data.Name;
            String strUID = null;
            String strId = null;
            String strWidth = null;

			// 保存当前元素需要创建的命令对象
            ZwRibbonBase.ICommand imgCommand = null;

            if (UiCreator.sRibbonRootCtrl == null)
			{
				return null;
			}

            // 加载自定义的提示样式
            object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
            ToolTip mytooltip = new ToolTip();
            if (toolTipStyle != null)
            {
                mytooltip.OverridesDefaultStyle = true;
                mytooltip.Style = toolTipStyle as Style;
            }

            // 保存原始的数据 
            if (strElementType == "RibbonControl")
            {
                RibbonControl cuiSource = data as RibbonControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strWidth = cuiSource.MinWidth;
            }
            else if (strElementType == "RibbonGalleryControl")
            {
                RibbonGalleryControl cuiSource = data as RibbonGalleryControl;
                strUID = cuiSource.UID;
                strId = cuiSource.Id;
                strWidth = cuiSource.MinWidth;
            }

            imgCommand = CreateCommand(strId);
            string strCuiFileName = GetCuiFileNameByObj(data);

            ZwRibbonControls.ZwComboBox4LineWeight comboLW = new ZwRibbonControls.ZwComboBox4LineWeight();
			RalreLix.ZwRibbonGalleryControl rGallery = new RalreLix.ZwRibbonGalleryControl(strUID, parentElm, comboLW);
            
            rGallery.Data = data;

            rGallery.Width = string.IsNullOrEmpty(strWidth) ? 150 : Convert.ToInt32(strWidth);
            rGallery.Height = 22;
            // Here the image ZWRC_LINEWEIGHT is loaded with flag false, and the button name comes
            // from ID_RB2103.
            rGallery.Source = GetImageSource(data.Database, strCuiFileName, "ZWRC_LINEWEIGHT", false);
            rGallery.BtnName = UiCreatorResUtil.GetString("ID_RB2103");
            rGallery.Command = imgCommand;
            if (imgCommand != null)
            {
                mytooltip.DataContext = imgCommand.Tooltip;
            }
            rGallery.ToolTip = mytooltip;
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboLW, ZwRibbonBase.MsgType.DWG1PROPCHANGEMESSAGECODE);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboLW, ZwRibbonBase.MsgType.DWG2PROPCHANGEMESSAGECODE);
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SubscribeMsg(comboLW, ZwRibbonBase.MsgType.COMMONPROPCHANGEMESSAGECODE);
            // The range 2015000 to 2015006 is passed both to the message center and to the combo.
            ZwRibbonBase.ZwWpfHelp.m_MsgCenter.RegistObject(comboLW, 2015000, 2015006);
            comboLW.AddSubMessage(ZwRibbonBase.MsgType.DWG1PROPCHANGEMESSAGECODE);
            comboLW.AddSubMessage(ZwRibbonBase.MsgType.DWG2PROPCHANGEMESSAGECODE);
            comboLW.AddSubMessage(ZwRibbonBase.MsgType.COMMONPROPCHANGEMESSAGECODE);
            comboLW.SetRegMessage(2015000, 2015006);

            comboLW.MessageProcudureEvent += new ZwRibbonControls.ComboBoxBase.MessageProcudureHandle(lineweight_MessageProcudureEvent);
            comboLW.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(lineweight_SelectionChanged);
            comboLW.DropDownOpened += lineweight_DropDownOpened;
            comboLW.DropDownClosed += lineweight_DropDownClosed;
            comboLW.DataUpdateEvent += lineweight_DataUpdateEvent;
            // Only this property combo hooks DestroyEvent; it also sends right button up to
            // rBtn_Up, as the layer combo does.
            comboLW.DestroyEvent += lineweight_DestroyEvent;
            comboLW.MouseRightButtonUp += rBtn_Up;
            // Both the raw combo and the returned grid carry the gallery as Tag, so code holding
            // either one can reach the wrapper.
            comboLW.Tag = rGallery;
            rGallery.ZwGrid.Tag = rGallery;

            retElm = rGallery.ZwGrid;

            return retElm;
        }

    }
}
