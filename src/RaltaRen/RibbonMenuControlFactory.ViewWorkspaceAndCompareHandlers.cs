/*
 * Handles ribbon events for the view, workspace and drawing-compare panels, turning control
 * actions into drawing commands or system-variable writes and turning incoming ribbon messages
 * back into control state. Each *_MessageProcudureEvent handler reads a ZwWpfMessage from e.Data
 * and switches on its type to rebuild a list or push a value into a control, while the matching
 * click, selection or value handlers send the user's choice outward. Several handler pairs share a
 * flag or marker (CircleSideNet.bResetValue, bCanCurSelSendMsg, CanSendMsg, strTag, Tag) that
 * tells a value pushed in by code from one changed by the user. The compare text box handlers hold
 * the typed difference index between 0 and FCMPDIFFTOTAL, and two protected helpers build image
 * sources and command descriptions from a CUI database.
 */
namespace RaltaRen
{
    using ZwRibbonControls;
    using RalreLix;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using ZwRibbonBase;
    using ZwRibbonSupport;
    using EvnoTec.ZwCAD.ApplicationServices;
    using EvnoTec.ZwCAD.Colors;
    using EvnoTec.ZwCAD.Internal;
    using Application = EvnoTec.ZwCAD.ApplicationServices.Application;

    public partial class RibbonMenuControlFactory : IRibbonElementFactory
    {
        /// <summary>
        /// Runs the shade-mode command of the picked visual style. Nothing is sent when the
        /// selected item is not a ZwShadeModeComboInfo or when VisStyleNet.NeedSetCurVs is false,
        /// so a selection made while that flag is off only changes the combo and leaves the drawing
        /// as it is.
        /// </summary>
        private void visualStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwCmb4VisualStyle visualStyle = sender as ZwCmb4VisualStyle;
            ZwRibbonBase.ZwShadeModeComboInfo shadeModeInfo = visualStyle.SelectedItem as ZwShadeModeComboInfo;
            if ((shadeModeInfo == null) || (VisStyleNet.NeedSetCurVs == false))
            {
                return;
            }
            // The command text comes from the selected item itself, so each entry in the combo
            // carries its own command; the -1 argument is passed as it stands.
            CuiRibbon.wrapperObj.ExecuteCommand(shadeModeInfo.ShadeModeCommand, -1);
        }

        /// <summary>
        /// Closing the drop-down hands keyboard focus back to the drawing view, whether or not a
        /// new style was picked.
        /// </summary>
        private void visualStyle_DropDownClosed(object sender, EventArgs e)
        {
            EvnoTec.ZwCAD.Internal.Utils.SetFocusToDwgView();
        }


        /// <summary>
        /// The arrow handlers change the spinner by one IncrementValue inside the bResetValue
        /// window. For example, with Value 1000 and IncrementValue 100, an up-arrow click sets
        /// 1100, circleSide_ValueChanged sees the flag set and sends "^C^C_VIEWRES _Y 1100"; a
        /// down-arrow click would send 900 instead.
        /// </summary>
        private void circleSide_UpArrowClickEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            NumericSpinnerControl spinner = sender as NumericSpinnerControl;
            // bResetValue is true only around this programmatic step, so circleSide_ValueChanged sends
            // VIEWRES for arrow clicks and not for values pushed in by
            // circleSide_MessageProcudureEvent.
            CircleSideNet.bResetValue = true;
            spinner.Value += spinner.IncrementValue;
            // The flag is cleared at once after the step, so any later value change made outside
            // an arrow click does not reach the command line through circleSide_ValueChanged.
            CircleSideNet.bResetValue = false;
        }

        private void circleSide_DownArrowClickEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            NumericSpinnerControl spinner = sender as NumericSpinnerControl;
            CircleSideNet.bResetValue = true;
            spinner.Value -= spinner.IncrementValue;
            CircleSideNet.bResetValue = false;
        }

        /// <summary>
        /// Enter sends the spinner's current value directly, without touching bResetValue. A typed
        /// value of 500 becomes "^C^C_VIEWRES _Y 500". The number is turned into text with the
        /// current culture's ToString, so the command receives it in that form.
        /// </summary>
        private void circleSide_KeyEnterEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            NumericSpinnerControl spinner = sender as NumericSpinnerControl;
            string circleSide = spinner.Value.ToString();
            CuiRibbon.wrapperObj.ExecuteCommand("^C^C_VIEWRES _Y "+circleSide, -1);
        }

        /// <summary>
        /// Sends VIEWRES only while bResetValue is set, which in this file happens only inside the
        /// two arrow-click handlers.
        /// </summary>
        private void circleSide_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Typed input is not sent from here; it goes through circleSide_KeyEnterEvent when Enter is
            // pressed.
            if (CircleSideNet.bResetValue)
            {
                NumericSpinnerControl spinner = sender as NumericSpinnerControl;
                string circleSide = spinner.Value.ToString();
                CuiRibbon.wrapperObj.ExecuteCommand("^C^C_VIEWRES _Y "+circleSide, -1);
            }
        }

        /// <summary>
        /// Pulls the current circle-side value into the spinner when the CIRCLESIDE message
        /// arrives. bResetValue is false at this point, so the ValueChanged handler fired by this
        /// assignment does not send VIEWRES back out. Any other message type is ignored.
        /// </summary>
        private void circleSide_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            NumericSpinnerControl spinner = sender as NumericSpinnerControl;
            // e.Data is cast directly, so this handler expects every message it receives to carry
            // a ZwWpfMessage.
            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_CIRCLESIDE_OPERATE:
                    spinner.Value = CircleSideNet.GetCurCircleSide();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the named-view list on two message types. Both clear the list and refill it in
        /// the same order: the views of the current space (paper space when IsPaperSpaceofView is
        /// true, model space otherwise), then the entries of ViewListDef, which are appended
        /// whichever space is current.
        /// </summary>
        private void viewList_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwListBox4Visual comboBox = sender as ZwListBox4Visual;

            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_VIEW_INIT_OPERATE:
                {
                    comboBox.Items.Clear();
                    // Both space queries run before either list is read, regardless of which space
                    // ends up being shown.
                    ViewNet.GetViewofPaperSpace();
                    ViewNet.GetViewofModelSpace();
                    if (ViewNet.IsPaperSpaceofView())
                    {
                        foreach (ZwRibbonBase.ZwViewListInfo viewListInfo in ViewNet.ViewListofPS)
                        {
                            comboBox.Items.Add(viewListInfo);
                        }
                    }
                    else
                    {
                        foreach (ZwRibbonBase.ZwViewListInfo viewListInfo in ViewNet.ViewListofMS)
                        {
                            comboBox.Items.Add(viewListInfo);
                        }
                    }
                    foreach (ZwRibbonBase.ZwViewListInfo viewListInfo in ViewNet.ViewListDef)
                    {
                        comboBox.Items.Add(viewListInfo);
                    }
                    // Sending messages is switched off while the current view is preselected, so
                    // viewList_ItemClickEvent ignores that selection and does not reapply the view.
                    comboBox.bCanCurSelSendMsg = false;
                    comboBox.SelectedItem = ViewNet.GetCurViewInfo();
                    comboBox.bCanCurSelSendMsg = true;
                }
                    // The INIT message is marked handled; the ADD message below is not.
                    e.Handle = true;
                    break;
                // The ADD message rebuilds the same list as INIT but does not preselect the
                // current view, so the combo has no selection set by this handler after an add.
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_VIEW_ADD_OPERATE:
                {
                    comboBox.Items.Clear();
                    ViewNet.GetViewofPaperSpace();
                    ViewNet.GetViewofModelSpace();
                    if (ViewNet.IsPaperSpaceofView())
                    {
                        foreach (ZwRibbonBase.ZwViewListInfo viewListInfo in ViewNet.ViewListofPS)
                        {
                            comboBox.Items.Add(viewListInfo);
                        }
                    }
                    else
                    {
                        foreach (ZwRibbonBase.ZwViewListInfo viewListInfo in ViewNet.ViewListofMS)
                        {
                            comboBox.Items.Add(viewListInfo);
                        }
                    }
                    foreach (ZwRibbonBase.ZwViewListInfo viewListInfo in ViewNet.ViewListDef)
                    {
                        comboBox.Items.Add(viewListInfo);
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Makes the picked view current and returns focus to the drawing. It does nothing while
        /// bCanCurSelSendMsg is false, which covers the preselection done during INIT, and nothing
        /// when the selection is not a ZwViewListInfo, for example after Items.Clear leaves no
        /// selection.
        /// </summary>
        private void viewList_ItemClickEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwListBox4Visual comboBox = sender as ZwListBox4Visual;
            ZwRibbonBase.ZwViewListInfo viewInfoSel = comboBox.SelectedItem as ZwRibbonBase.ZwViewListInfo;
            if ((!comboBox.bCanCurSelSendMsg) || ((viewInfoSel == null)))
            {
                return;
            }
            // The view is identified by both its Flag and its name, so two entries with the same
            // name but different Flag values are told apart.
            ViewNet.SetCurView(viewInfoSel.Flag, viewInfoSel.ViewName);
            EvnoTec.ZwCAD.Internal.Utils.SetFocusToDwgView();
        }

        /// <summary>
        /// Refills the viewport list from ViewportNet.GetAllVpInfo on the SELECT message, in the
        /// order that list returns, and then enables or disables the whole control by
        /// EnableofVpBox. Other message types leave the control unchanged.
        /// </summary>
        private void viewport_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwViewportList comboBox = sender as ZwViewportList;
            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_VIEWPORT_SELECT_OPERATE:
                {
                    comboBox.Items.Clear();
                    List<ZwRibbonBase.ViewportListInfo> vpList = ViewportNet.GetAllVpInfo();
                    foreach (ZwRibbonBase.ViewportListInfo vpInfo in vpList)
                    {
                        comboBox.Items.Add(vpInfo);
                    }
                    comboBox.IsEnabled = ViewportNet.EnableofVpBox();
                    e.Handle = true;
                }
                    break;
            }
        }

        /// <summary>
        /// Each viewport entry carries its own command string in sCmd, which is run through
        /// ZwNetBase.ExecuteCommand rather than the CuiRibbon wrapper used by the other handlers in
        /// this file. An empty selection does nothing.
        /// </summary>
        private void viewport_ItemClickEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwViewportList comboBox = sender as ZwViewportList;

            ZwRibbonBase.ViewportListInfo vpInfo = comboBox.SelectedItem as ZwRibbonBase.ViewportListInfo;
            if (vpInfo == null)
            {
                return;
            }
            ZwRibbonSupport.ZwNetBase.ExecuteCommand(vpInfo.sCmd);
            EvnoTec.ZwCAD.Internal.Utils.SetFocusToDwgView();
        }

        /// <summary>
        /// Keeps the workspace combo in step with the drawing. The SELECT message refills the combo
        /// with the displayed workspaces and selects the current one; the BLOCKEDITOR message
        /// enables or disables the combo. CanSendMsg is switched off throughout the refill, so the
        /// selection changes caused by Items.Clear and SelectedIndex do not make
        /// Cmbws_SelectionChanged write WSCURRENT.
        /// </summary>
        private void Cmbws_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwRibbonControls.ZwComboBoxWorkSpace combo = sender as ZwRibbonControls.ZwComboBoxWorkSpace;

            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_WORKSPACE_SELECT_OPERATE:
                {
                    // The earlier CanSendMsg value is saved rather than assumed true, so a combo
                    // that was already muted stays muted after the refill.
                    bool bCanSendMsg = combo.CanSendMsg;
                    combo.CanSendMsg = false;
                    combo.Items.Clear();
                    // The workspace list comes from the QuickAccessToolbarStandardItem stored on
                    // the ribbon control held in combo.Tag; without it there is no Database to
                    // read configs from.
                    ZwRibbonExpandComboBox control = combo.Tag as ZwRibbonExpandComboBox;
                    if (control == null)
                    {
                        // These early returns leave the list cleared and give the combo its
                        // earlier CanSendMsg back.
                        combo.CanSendMsg = bCanSendMsg;
                        return;
                    }
                    QuickAccessToolbarStandardItem data = control.Data as QuickAccessToolbarStandardItem;
                    if (data == null)
                    {
                        combo.CanSendMsg = bCanSendMsg;
                        return;
                    }
                    // WSCURRENT must be a non-empty string; a missing, non-string or empty value
                    // leaves the combo cleared with nothing selected.
                    object WSCURRENT = ZwDocNet.GetSysVar("WSCURRENT");
                    if ((WSCURRENT == null) || !(WSCURRENT is string))
                    {
                        combo.CanSendMsg = bCanSendMsg;
                        return;
                    }
                    string currentWorkspace = WSCURRENT as string;
                    if (string.IsNullOrEmpty(currentWorkspace))
                    {
                        combo.CanSendMsg = bCanSendMsg;
                        return;
                    }
                    // Worked example: configs A (displayed), B (hidden, current) and C
                    // (displayed). The combo gets A at 0 and C at 1, B is skipped, and because B
                    // is not displayed selectedIndex stays -1 so nothing is selected. If C were
                    // current instead, selectedIndex would become 1.
                    int itemIndex = 0;
                    int selectedIndex = -1;
                    Database database = data.Database;
                    if ((database != null) && (database.WorkspaceConfigs != null))
                    {
                        string workspaceName = null;
                        foreach (WorkspaceConfig config in database.WorkspaceConfigs)
                        {
                            if (config != null)
                            {
                                // A config whose name is null or empty is skipped entirely and
                                // adds no item.
                                workspaceName = config.WorkspaceName.AbcText;
                                if (!string.IsNullOrEmpty(workspaceName))
                                {
                                    if (config.Display)
                                    {
                                        // itemIndex is updated only for displayed workspaces, so
                                        // only a displayed current workspace is selected.
                                        itemIndex = combo.Items.Add(workspaceName);
                                    }
                                    // The name match ignores case under the current culture, so a
                                    // current workspace "drafting" selects an item named
                                    // "Drafting".
                                    if (config.Display && string.Equals(workspaceName, currentWorkspace, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        selectedIndex = itemIndex;
                                    }
                                }
                            }
                        }
                    }
                    // The current workspace is selected when it was found; sending is re-enabled
                    // either way, so a later pick in the combo still changes the workspace.
                    if (-1 != selectedIndex)
                    {
                        combo.SelectedIndex = selectedIndex;
                    }
                    combo.CanSendMsg = bCanSendMsg;
                    return;
                }

                // The combo is disabled only when BLOCKEDITOR converts to exactly 1; any other
                // number re-enables it. Convert.ToInt32 is applied to whatever GetSysVar returns,
                // so a value it cannot convert would throw here.
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_WORKSPACE_ON_BLOCKEDITOR_OPERATE:
                {
                    int blockEditInt = Convert.ToInt32(ZwDocNet.GetSysVar("BLOCKEDITOR"));
                    if (blockEditInt == 1)
                    {
                        combo.IsEnabled = false;
                    }
                    else
                    {
                        combo.IsEnabled = true;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Writes the picked workspace name into WSCURRENT. It does nothing while CanSendMsg is
        /// off, which covers the refill in Cmbws_MessageProcudureEvent, and nothing when the
        /// selection is empty or not a non-empty string.
        /// </summary>
        private void Cmbws_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwRibbonControls.ZwComboBoxWorkSpace comboWorkspace = sender as ZwRibbonControls.ZwComboBoxWorkSpace;
            if (!comboWorkspace.CanSendMsg || comboWorkspace.SelectedItem == null)
            {
                return;
            }

            string workspaceCur = comboWorkspace.SelectedItem as string;
            if (string.IsNullOrEmpty(workspaceCur))
            {
                return;
            }
            ZwRibbonSupport.ZwNetBase.SetSysVarValue("WSCURRENT", workspaceCur);
        }

        /// <summary>
        /// Updates a file-compare label from its ribbon definition. The RibbonControl reached
        /// through Tag and its Data gives the element Id, which decides whether the label also
        /// shows a drawing name; a label without that chain ignores every message.
        /// </summary>
        private void LabelControl_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwWpfElement wpfElement  = null;
            RibbonControl element = null;
            ZwLabelControl thisControl = sender as ZwLabelControl;
            if ((thisControl != null) && (thisControl.Tag != null))
            {
                wpfElement = thisControl.Tag as ZwWpfElement;
            }
            if ((wpfElement != null) && (wpfElement.Data != null))
            {
                element = wpfElement.Data as RibbonControl;
            }
            if (element == null)
            {
                return;
            }

            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                // The three FIRST messages share one branch: all rebuild the tooltip for the first
                // drawing, since getFCmpDrawingInfo(true) is called the same way for each.
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGNAME:
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGFULLNAME:
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGPATH:
                {
                    // The returned list is indexed from 0 to 3 without a count check, so it must
                    // hold at least four entries. Entry 0 is the tooltip title and, for the name
                    // label, its text; entries 1 to 3 each follow one resource string in the
                    // tooltip body.
                    List<string> drawingInfo = ZwRibbonSupport.ZwNetBase.getFCmpDrawingInfo(true);

                    //设置tooltip内容
                    string tooltipText = UiCreatorResUtil.GetString("ID_RB4293") + drawingInfo[1] + "\r\n";
                    tooltipText += "\r\n";
                    tooltipText += UiCreatorResUtil.GetString("ID_RB4294") + drawingInfo[2] + "\r\n";
                    tooltipText += "\r\n";
                    tooltipText += UiCreatorResUtil.GetString("ID_RB4295") + drawingInfo[3];
                    IWPFToolTip toolTip = new ZwTooltip();
                    // The custom tooltip style is looked up in the second merged resource
                    // dictionary of the ribbon root; if the key yields null, the ToolTip keeps its
                    // default style.
                    object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
                    ToolTip toolTipControl = new ToolTip();
                    if (toolTipStyle != null)
                    {
                        toolTipControl.OverridesDefaultStyle = true;
                        toolTipControl.Style = toolTipStyle as Style;
                    }
                    toolTip.Title = drawingInfo[0];
                    toolTip.Text = tooltipText;

                    toolTipControl.MinWidth = 300;
                    // The ToolTip shows the ZwTooltip through its DataContext, so the styled
                    // template is what displays Title and Text; a fresh ToolTip replaces the old
                    // one on every message.
                    toolTipControl.DataContext = toolTip;
                    thisControl.ToolTip = toolTipControl;

                    //显示文本内容
                    if (string.Compare(element.Id, "AcDWG1NameLabel", true) == 0
                        || string.Compare(element.Id, "ZwDWG1NameLabel", true) == 0)
                    {
                        thisControl.Text = drawingInfo[0];
                    }
                }
                    break;

                // Mirrors the first-drawing branch for the second drawing, reading
                // getFCmpDrawingInfo(false) and setting text only on the second drawing's name
                // label.
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGNAME:
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGFULLNAME:
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGPATH:
                {
                    List<string> drawingInfo = ZwRibbonSupport.ZwNetBase.getFCmpDrawingInfo(false);

                    //设置tooltip内容
                    string tooltipText = UiCreatorResUtil.GetString("ID_RB4293") + drawingInfo[1] + "\r\n";
                    tooltipText += "\r\n";
                    tooltipText += UiCreatorResUtil.GetString("ID_RB4294") + drawingInfo[2] + "\r\n";
                    tooltipText += "\r\n";
                    tooltipText += UiCreatorResUtil.GetString("ID_RB4295") + drawingInfo[3];
                    IWPFToolTip toolTip = new ZwTooltip();
                    object toolTipStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonToolTipCustom"];
                    ToolTip toolTipControl = new ToolTip();
                    if (toolTipStyle != null)
                    {
                        toolTipControl.OverridesDefaultStyle = true;
                        toolTipControl.Style = toolTipStyle as Style;
                    }
                    toolTip.Title = drawingInfo[0];
                    toolTip.Text = tooltipText;

                    toolTipControl.MinWidth = 300;
                    toolTipControl.DataContext = toolTip;
                    thisControl.ToolTip = toolTipControl;

                    //显示文本内容
                    if (string.Compare(element.Id, "AcDWG2NameLabel", true) == 0
                        || string.Compare(element.Id, "ZwDWG2NameLabel", true) == 0)
                    {
                        thisControl.Text = drawingInfo[0];
                    }
                }
                    break;

                // Shows the total number of differences after a slash, for example FCMPDIFFTOTAL
                // 12 gives "/ 12". When the variable is null the label shows "/ " with no number.
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_UPDATE_DIFFTOTAL:
                {
                    string sTotal = "/ ";
                    object numOBJ = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPDIFFTOTAL");
                    if (numOBJ != null)
                    {
                        sTotal += numOBJ.ToString();
                    }
                    thisControl.Text = sTotal;
                }
                    break;
            }

        }

        /// <summary>
        /// Writes the picked shape index to FCMPRCSHAPE under a lock on the active document. When
        /// strTag holds the marker set by RCShape_MessageProcudureEvent, the change was pushed in
        /// from a message and is not written back.
        /// </summary>
        private void RCShape_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwRibbonControls.ZwComboBox RCShapeCombo = sender as ZwRibbonControls.ZwComboBox;
            if (RCShapeCombo == null || RCShapeCombo.SelectedItem == null)
            {
                return;
            }
            if (string.Compare(RCShapeCombo.strTag, "RCShape_MessageProcudureEvent", true) == 0)
            {
                return;
            }
            Document curDoc = Application.DocumentManager.MdiActiveDocument;
            using (DocumentLock docLock = curDoc.LockDocument())
            {
                // The combo's SelectedIndex itself is stored, so the order of the combo items must
                // match the values the variable expects: the item at index 2 writes 2.
                ZwRibbonSupport.ZwNetBase.SetSysVarValue("FCMPRCSHAPE", RCShapeCombo.SelectedIndex);
            }
        }

        /// <summary>
        /// Selects the shape index carried in wParam when the RCSHAPE message arrives. strTag is
        /// saved, set to the marker that RCShape_SelectionChanged checks, and restored right after,
        /// so only the selection change caused by this assignment is muted.
        /// </summary>
        private void RCShape_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwRibbonControls.ZwComboBox RCShapeCombo = sender as ZwRibbonControls.ZwComboBox;
            if (RCShapeCombo == null)
            {
                return;
            }
            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_RCSHAPE_OPERATE:
                {
                    string tempStr = RCShapeCombo.strTag;
                    RCShapeCombo.strTag = "RCShape_MessageProcudureEvent";
                    // wParam is narrowed to short before it becomes the index, so only its low 16
                    // bits are used.
                    RCShapeCombo.SelectedIndex = (short)zwMessage.wParam;
                    RCShapeCombo.strTag = tempStr;
                }
                    break;
            }
        }

        /// <summary>
        /// Pushes the value in wParam into the spinner when the RCSMOOTHNESS message arrives. The
        /// original Tag is stashed and replaced by a marker string that RCOffset_ValueChanged
        /// checks, so that handler does not send FCMPRCMARGIN for this update, and the original Tag
        /// is put back afterwards.
        /// </summary>
        private void RCOffset_MessageProcudureEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwRibbonControls.NumericSpinnerControl RCOffsetSpinner = sender as ZwRibbonControls.NumericSpinnerControl;
            if (RCOffsetSpinner == null)
            {
                return;
            }
            ZwRibbonBase.ZwWpfMessage zwMessage = (ZwRibbonBase.ZwWpfMessage)(e.Data);
            switch (zwMessage.type)
            {
                case ZwRibbonBase.MsgType.WPFMSG_MSRIBBON_FILECOMP_RCSMOOTHNESS_OPERATE:
                {
                    object tempObj = RCOffsetSpinner.Tag;
                    RCOffsetSpinner.Tag = "RCOffset_MessageProcudureEvent";
                    RCOffsetSpinner.Value = Convert.ToDouble(zwMessage.wParam);
                    RCOffsetSpinner.Tag = tempObj;
                }
                    break;
            }
        }

        /// <summary>
        /// Steps the spinner up by IncrementValue and then writes the new value to FCMPRCMARGIN
        /// under a document lock; the down-arrow handler below does the same with a decrement.
        /// </summary>
        private void RCOffset_UpArrowClickEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwRibbonControls.NumericSpinnerControl RCOffsetSpinner = sender as ZwRibbonControls.NumericSpinnerControl;
            if (RCOffsetSpinner == null)
            {
                return;
            }
            RCOffsetSpinner.Value += RCOffsetSpinner.IncrementValue;
            Document curDoc = Application.DocumentManager.MdiActiveDocument;
            using (DocumentLock docLock = curDoc.LockDocument())
            {
                ZwRibbonSupport.ZwNetBase.SetSysVarValue("FCMPRCMARGIN", RCOffsetSpinner.Value);
            }
        }

        private void RCOffset_DownArrowClickEvent(object sender, ZwRibbonBase.ZwWpfEventArgs e)
        {
            ZwRibbonControls.NumericSpinnerControl RCOffsetSpinner = sender as ZwRibbonControls.NumericSpinnerControl;
            if (RCOffsetSpinner == null)
            {
                return;
            }
            RCOffsetSpinner.Value -= RCOffsetSpinner.IncrementValue;
            Document curDoc = Application.DocumentManager.MdiActiveDocument;
            using (DocumentLock docLock = curDoc.LockDocument())
            {
                ZwRibbonSupport.ZwNetBase.SetSysVarValue("FCMPRCMARGIN", RCOffsetSpinner.Value);
            }
        }

        /// <summary>
        /// Sends the spinner's new value as a FCMPRCMARGIN command, for example 2.5 becomes
        /// "^C^C_FCMPRCMARGIN 2.5". The Tag must be a string equal, ignoring case, to the marker
        /// for the change to be skipped; any other Tag lets the command through.
        /// </summary>
        private void RCOffset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ZwRibbonControls.NumericSpinnerControl RCOffsetSpinner = sender as ZwRibbonControls.NumericSpinnerControl;
            if (RCOffsetSpinner == null)
            {
                return;
            }
            if (RCOffsetSpinner.Tag != null && (RCOffsetSpinner.Tag is string) && string.Compare(RCOffsetSpinner.Tag.ToString(), "RCOffset_MessageProcudureEvent", true) == 0)
            {
                return;
            }
            string curValue = RCOffsetSpinner.Value.ToString();
            CuiRibbon.wrapperObj.ExecuteCommand("^C^C_FCMPRCMARGIN " + curValue, -1);
        }

        /// <summary>
        /// Opens the colour dialog for one of the three compare colours and stores the result. The
        /// element Id picks the system variable, compared without case; an unknown Id leaves
        /// sVarName null and nothing is read or written.
        /// </summary>
        private void color_BtnClick(object sender, RoutedEventArgs e)
        {
            ZwWpfElement wpfElement = null;
            RibbonControl element = null;
            EvnoTec.Controls.ZwRibbon.RibbonButton thisBtn = sender as EvnoTec.Controls.ZwRibbon.RibbonButton;
            if ((thisBtn != null) && (thisBtn.Tag != null))
            {
                wpfElement = thisBtn.Tag as ZwWpfElement;
            }
            if ((wpfElement != null) && (wpfElement.Data != null))
            {
                element = wpfElement.Data as RibbonControl;
            }
            if (element == null)
            {
                return;
            }

            EvnoTec.ZwCAD.Colors.Color color = null;
            string sVarName = null;
            if (string.Compare(element.Id, "AcDWG1Color", true) == 0
                || string.Compare(element.Id, "ZwDWG1Color", true) == 0)
            {
                sVarName = "FCMPCOLOR1";
            }
            else if (string.Compare(element.Id, "AcDWG2Color", true) == 0
                || string.Compare(element.Id, "ZwDWG2Color", true) == 0)
            {
                sVarName = "FCMPCOLOR2";
            }
            else if (string.Compare(element.Id, "AcCommonColor", true) == 0
                || string.Compare(element.Id, "ZwCommonColor", true) == 0)
            {
                sVarName = "FCMPCOLORCOMMON";
            }
            if (!string.IsNullOrEmpty(sVarName))
            {
                // The dialog is shown only when the current colour could be read; a null colour
                // skips it entirely.
                color = ZwRibbonSupport.ZwNetBase.getZcCmColorFromSysVar(sVarName);
            }

            EvnoTec.ZwCAD.Colors.Color resultColor = null;
            if (color != null)
            {
                resultColor = ZwRibbonSupport.ZwNetBase.GetColorFromColorDialog(color, false);
            }
            // A null result leaves the variable unchanged. The click is marked handled whenever an
            // element was found, even if nothing was written.
            if (resultColor != null)
            {
                ZwRibbonSupport.ZwNetBase.setSysVarFromZcCmColor(sVarName, resultColor);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Lets only digit keys through to the index box: numpad 0 to 9, or top-row 0 to 9 when the
        /// modifiers are not Shift alone. Every other key, including Enter, is marked handled here;
        /// textBox_KeyUp still sees Enter because key-up is a separate event.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                e.Handled = false;
            }
            else if (e.Key >= Key.D0 && e.Key <= Key.D9
                    && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// On Enter, writes the box's text to FCMPDIFFINDEX under a document lock. Text that does
        /// not parse as an int is ignored and the variable keeps its value.
        /// </summary>
        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    int tbNum = 0;
                    if (int.TryParse(tb.Text, out tbNum))
                    {
                        Document curDoc = Application.DocumentManager.MdiActiveDocument;
                        using (DocumentLock docLock = curDoc.LockDocument())
                        {
                            ZwRibbonSupport.ZwNetBase.SetSysVarValue("FCMPDIFFINDEX", tbNum);
                        }
                    }
                }
            }
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // e.Changes is copied into an array only so the first change can be indexed; only
            // changes[0] is looked at, so a paste that yields several changes is checked against its
            // first change alone.
            var changes = new System.Windows.Controls.TextChange[e.Changes.Count];
            e.Changes.CopyTo(changes, 0);
            // Offset and AddedLength of the first change locate the inserted text so it can be
            // taken out again.
            int offset = changes[0].Offset;
            if (changes[0].AddedLength > 0)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    // Worked example: FCMPDIFFTOTAL 12, box shows "1", user types "5" at offset 1.
                    // "15" is above 12, so the "5" is removed and the caret placed at offset 1.
                    // Then, if FCMPDIFFINDEX parses to 3, the box is set to "3"; an index outside
                    // 0 to 12 sets "0", and a missing or unparseable index leaves "1".
                    bool bCorrect = false;
                    int tbNum = 0;
                    int tbIndex = 0;
                    int nTotal = 0;
                    object totalNumOBJ = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPDIFFTOTAL");
                    if (totalNumOBJ != null)
                    {
                        // A missing or unparseable FCMPDIFFTOTAL leaves nTotal at 0, so only 0 is
                        // then accepted.
                        int.TryParse(totalNumOBJ.ToString(), out nTotal);
                    }
                    if (int.TryParse(tb.Text, out tbNum))
                    {
                        if (tbNum >= 0 && tbNum <= nTotal)
                        {
                            bCorrect = true;
                        }
                    }
                    if (!bCorrect)
                    {
                        // Writing tb.Text here raises TextChanged again; that call sees no added
                        // text and returns, and the later writes of the index or "0" are checked
                        // against the same range.
                        tb.Text = tb.Text.Remove(offset, changes[0].AddedLength);
                        tb.Select(offset, 0);
                        object sysIndex = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPDIFFINDEX");
                        if (sysIndex != null && int.TryParse(sysIndex.ToString(), out tbIndex))
                        {
                            if (tbIndex >= 0 && tbIndex <= nTotal)
                            {
                                tb.Text = sysIndex.ToString();
                            }
                            else
                            {
                                tb.Text = "0";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When focus leaves the box, the same range check runs on the whole text. A value outside
        /// 0 to FCMPDIFFTOTAL, or text that is not a number, is replaced by FCMPDIFFINDEX when that
        /// lies in range, by "0" when it does not, and kept when the index cannot be read.
        /// </summary>
        private void textBox_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    bool bCorrect = false;
                    int tbNum = 0;
                    int tbIndex = 0;
                    int nTotal = 0;
                    object totalNumOBJ = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPDIFFTOTAL");
                    if (totalNumOBJ != null)
                    {
                        int.TryParse(totalNumOBJ.ToString(), out nTotal);
                    }
                    if (int.TryParse(tb.Text, out tbNum))
                    {
                        if (tbNum >= 0 && tbNum <= nTotal)
                        {
                            bCorrect = true;
                        }
                    }
                    if (!bCorrect)
                    {
                        object sysIndex = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPDIFFINDEX");
                        if (sysIndex != null && int.TryParse(sysIndex.ToString(), out tbIndex))
                        {
                            if (tbIndex >= 0 && tbIndex <= nTotal)
                            {
                                tb.Text = sysIndex.ToString();
                            }
                            else
                            {
                                tb.Text = "0";
                            }
                        }
                    }
                }
            }
        }

        //打开文件
        private void OpenDoc(object data)
        {
            // data is whatever GetSysVar returned for the path variable, so its ToString gives the
            // file path passed to Open.
            Application.DocumentManager.Open(data.ToString(), false);
        }

        /// <summary>
        /// Opens the first or second compared drawing, chosen by the button's Id without case. The
        /// path variable is read at click time, and the open runs through
        /// ExecuteInApplicationContext with OpenDoc as the callback and the variable's value as its
        /// data. A button with another Id, or a null path, does nothing.
        /// </summary>
        private void dwgOpen_BtnClick(object sender, RoutedEventArgs e)
        {
            ZwWpfElement wpfElement = null;
            RibbonButton element = null;
            EvnoTec.Controls.ZwRibbon.RibbonButton thisBtn = sender as EvnoTec.Controls.ZwRibbon.RibbonButton;
            if ((thisBtn != null) && (thisBtn.Tag != null))
            {
                wpfElement = thisBtn.Tag as ZwWpfElement;
            }
            if ((wpfElement != null) && (wpfElement.Data != null))
            {
                element = wpfElement.Data as RibbonButton;
            }
            if (element == null)
            {
                return;
            }


            string path = null;
            if (string.Compare(element.Id, "AcDWG1OpenButton", true) == 0
                || string.Compare(element.Id, "ZwDWG1OpenButton", true) == 0)
            {
                path = "FCMPFIRSTPATH";
            }
            else if (string.Compare(element.Id, "AcDWG2OpenButton", true) == 0
                || string.Compare(element.Id, "ZwDWG2OpenButton", true) == 0)
            {
                path = "FCMPSECONDPATH";
            }
            if (!string.IsNullOrEmpty(path))
            {
                object pathOBJ = ZwRibbonSupport.ZwDocNet.GetSysVar(path);
                if (pathOBJ != null)
                {
                    Application.DocumentManager.ExecuteInApplicationContext(OpenDoc, pathOBJ);
                }
            }
        }

        /// <summary>
        /// Both mouse handlers swap the large image of the draw-order toggle by IsMouseOver, so the
        /// image shown follows the pointer on move and is set again on leave.
        /// </summary>
        private void ribbonTogBtnDrawOrder_MouseMove(object sender, MouseEventArgs e)
        {
            EvnoTec.Controls.ZwRibbon.RibbonToggleButton toggleBtn = sender as EvnoTec.Controls.ZwRibbon.RibbonToggleButton;
            if(toggleBtn != null)
            {
                toggleBtn.LargeImageSource = ZwRibbonSupport.ZwNetBase.getBitmapImageForDrawOrder(toggleBtn.IsMouseOver);
            }
        }

        private void ribbonToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            EvnoTec.Controls.ZwRibbon.RibbonToggleButton toggleBtn = sender as EvnoTec.Controls.ZwRibbon.RibbonToggleButton;
            if (toggleBtn != null)
            {
                toggleBtn.LargeImageSource = ZwRibbonSupport.ZwNetBase.getBitmapImageForDrawOrder(toggleBtn.IsMouseOver);
            }
        }

        /// <summary>
        /// Loads a named image from the CUI database at 32 by 32 when bLargeImage is true and 16 by
        /// 16 otherwise.
        /// </summary>
        protected ImageSource GetImageSource(Database cuixDb, string strCuixFileName, string strImage, bool bLargeImage = false)
        {
            System.Drawing.Size size;
            if (bLargeImage)
                size = new System.Drawing.Size(32, 32);
            else
                size = new System.Drawing.Size(16, 16);

            return UiCreatorResUtil.GetImageFromFile(cuixDb, strCuixFileName, strImage, size);
        }

        /// <summary>
        /// Builds a command description from the first macro group that holds a macro with the
        /// given id and a non-null Macro; later groups are not searched. Returns null when no group
        /// matches. Each optional part (name, images, help, command text) is copied only when
        /// present, and the tooltip title repeats the command name, so it is null when the macro
        /// has no name.
        /// </summary>
        protected ZwRibbonBase.ICommand GetElementCommand(Database db, string sMenuMacroID)
        {
            ZwRibbonBase.ICommand command = null;
            foreach (CuiObject cuiObject in db.MenuGroup.MacroGroups)
            {
                MacroGroup mg = cuiObject as MacroGroup;
                if (mg == null)
                {
                    continue;
                }
                MenuMacro menuMacro = mg.GetMenuMacroById(sMenuMacroID);
                if (menuMacro != null && menuMacro.Macro!=null)
                {
                    command = new ZwRibbonBase.ZwCommand();
                    if (menuMacro.Macro.MacroName != null)
                    {
                        command.CommandName = menuMacro.Macro.MacroName.AbcText;
                    }
                    command.Tooltip = new ZwTooltip();
                    command.Tooltip.Title = command.CommandName;

                    if (menuMacro.Macro.SmallImage != null)
                    {
                        command.SmallCommandImage = menuMacro.Macro.SmallImage.SmallImageName;
                    }

                    if (menuMacro.Macro.LargeImage != null)
                    {
                        command.LargeCommandImage = menuMacro.Macro.LargeImage.LargeImageName;
                    }

                    if (menuMacro.Macro.HelpString != null)
                    {
                        command.HelpString = menuMacro.Macro.HelpString.AbcText;
                    }

                    if (menuMacro.Macro.Command != null)
                    {
                        command.CommandText = menuMacro.Macro.Command.NameText;
                    }
                   

                    break;
                }
            }
            return command;
        }

    }
}
