/*
 * Wires the ribbon combo boxes for text style, text height, dimension style, multileader style,
 * table style, UCS and visual style, plus the find-text box. While collapsed, each style combo
 * holds only the current entry. Message handlers and DropDownClosed rebuild it with that one item,
 * and DropDownOpened loads the full list from the drawing and selects the current entry. Selection
 * handlers write back to CAD only behind a guard: NeedSetValue on the style helpers, or CanSendMsg
 * together with an open drop-down. These guards keep programmatic selection during a rebuild from
 * being applied. Picking a text style also updates the displayed text height and broadcasts
 * GlobalSetTextStyle, which the font-size handler answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ZwRibbonBase;
using ZwRibbonControls;
using ZwRibbonSupport;
using EvnoTec.ZwCAD.DatabaseServices;
using EvnoTec.ZwCAD.Internal;

namespace RaltaRen
{
    /// <summary>
    /// RibbonMenuControlFactory 用于设置Ribbon菜单中各控件的操作.(主要是下拉菜单组合框,数据输入窗等)
    /// </summary>
    public partial class RibbonMenuControlFactory : IRibbonElementFactory
    {
        #region 响应文字样式下拉框事件的函数

        /// <summary>
        /// Rebuilds the collapsed text-style combo from ribbon messages. Both case groups run the
        /// same steps: release the old items, clear the list, and add only the style reported by
        /// GetDisplayTextStyle.
        /// </summary>
        private void textstyle_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            ZwComboBox4Font cb = sender as ZwComboBox4Font;
            ZwWpfMessage Msg = e.Data as ZwWpfMessage;
            // Stays -1 when there is no display style, so the combo is left with no selection
            // instead of an index that points at nothing.
            int n = -1;
            switch (Msg.type)
            {
                case MsgType.INIT:
                case MsgType.GlobalCADInitNotif:
                    // 清理控件,方便再次创建
                    foreach (FontMetaInfo styleInfo in cb.Items)
                    {
                        // Each item is passed to TextStyleNet.ReleaseBitmap before Items.Clear,
                        // while the objects are still reachable from the list.
                        if (styleInfo != null)
                            TextStyleNet.ReleaseBitmap(styleInfo);
                    }

                    // 创建控件
                    cb.Items.Clear();
                    FontMetaInfo textstyle = TextStyleNet.GetDisplayTextStyle();
                    // On the freshly cleared list, Add returns 0, so n is either 0 or -1.
                    n = (textstyle == null ? -1 : cb.Items.Add(textstyle));
                    // NeedSetValue is cleared around the programmatic selection because
                    // textstyle_SelectionChanged only applies a style while the flag is true.
                    // Without this, a rebuild would write the style back to the drawing or to the
                    // selected objects.
                    TextStyleNet.NeedSetValue = false;
                    cb.SelectedIndex = n;
                    TextStyleNet.NeedSetValue = true;
                    // The combo is disabled while TextStyleNet reports ObjectWithNoTextSelected,
                    // so the user cannot change a text style for a selection that contains no
                    // text.
                    cb.IsEnabled = !TextStyleNet.ObjectWithNoTextSelected;
                    break;

                case MsgType.CMDINIT:
                case MsgType.GlobalCADDbModifNotif:
                    // Same release-then-rebuild sequence as the initialisation case, run after a
                    // command starts or the database changes.
                    foreach (FontMetaInfo styleInfo in cb.Items) 
                    {
                        if (styleInfo != null)
                            TextStyleNet.ReleaseBitmap(styleInfo);
                    }

                    // 创建控件
                    cb.Items.Clear();
                    FontMetaInfo displayStyle = TextStyleNet.GetDisplayTextStyle();
                    n = (displayStyle == null ? -1 : cb.Items.Add(displayStyle));
                    TextStyleNet.NeedSetValue = false;
                    cb.SelectedIndex = n;
                    TextStyleNet.NeedSetValue = true;
                    cb.IsEnabled = !TextStyleNet.ObjectWithNoTextSelected;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 组合框关闭时, 重新创建一个索引为第一个字体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textstyle_DropDownClosed(object sender, EventArgs e)
        {
            // Keyboard focus goes back to the drawing view as soon as the list closes.
            Utils.SetFocusToDwgView();
            ZwComboBox4Font cb = sender as ZwComboBox4Font;
            // The full list from DropDownOpened is dropped here. The info list is then released
            // and only the display style is kept, so the collapsed combo matches the
            // message-handler state.
            cb.Items.Clear();

            //关闭时释放信息列表
            TextStyleNet.ReleaseInfoList();

            FontMetaInfo textstyle = TextStyleNet.GetDisplayTextStyle();
            // The collapsed item comes from GetDisplayTextStyle rather than from the item the user
            // picked. This differs from the dimension-style close handler, which keeps
            // cb.SelectedItem.
            int n = (textstyle == null ? -1 : cb.Items.Add(textstyle));
            TextStyleNet.NeedSetValue = false;
            cb.SelectedIndex = n;
            TextStyleNet.NeedSetValue = true;
        }

        /// <summary>
        /// 下拉列表框60(不精确), 查找当前加入的所有字体(是风格的不是字体库)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textstyle_DropDownOpened(object sender, EventArgs e)
        {
            ZwComboBox4Font cb = sender as ZwComboBox4Font;
            cb.Items.Clear();
            // The full style list is read from the database each time the list opens.
            List<FontMetaInfo> listTextStyle = TextStyleNet.GetAllTextStylesFromDb();
            //下拉框打开时，更新上次备份的文字样式大小
            ZwTextStyleNet.textSizeManger.updateFromCurrentDb();

            // With no styles the combo stays empty. The text-size backup has already been
            // refreshed on the line above, and the enabled state is left as it was.
            if (listTextStyle == null || listTextStyle.Count <= 0)
                return;

            int selectedIndex = -1;
            FontMetaInfo fontInfo = TextStyleNet.GetDisplayTextStyle();
            // The name and the ObjectId of the current style both take part in matching below. If
            // ObjectId is not an ObjectId value, curTextStyleId stays Null and no entry can be
            // selected.
            string curTextStyleName = fontInfo == null ? string.Empty : fontInfo.sName;
            ObjectId curTextStyleId = ObjectId.Null;
            
            if (fontInfo != null && fontInfo.ObjectId is ObjectId)
            {
                curTextStyleId = (ObjectId)fontInfo.ObjectId;
            }

            // Entries are shown in ascending order of sName, using the default string ordering of
            // LINQ OrderBy.
            var sortedTextStyles = listTextStyle.OrderBy(s => s.sName);
            bool hasGotSelectIndex = false;
            foreach (FontMetaInfo styleInfo in sortedTextStyles)
            {
                if (styleInfo != null)
                {
                    int nIndex = cb.Items.Add(styleInfo);
                    // A match needs a case-insensitive name match and an equal ObjectId, and only
                    // the first match counts. For example, the current style "Standard" with id X
                    // matches an entry "STANDARD" with id X, but not an entry named "Standard"
                    // with another id.
                    if (!hasGotSelectIndex &&
                        !string.IsNullOrEmpty(curTextStyleName) &&
                        string.Compare(curTextStyleName, styleInfo.sName, true) == 0 &&
                        curTextStyleId != ObjectId.Null &&
                        curTextStyleId.Equals(styleInfo.ObjectId))
                    {
                        selectedIndex = nIndex;
                        hasGotSelectIndex = true;
                    }
                }
            }

            // Flag cleared so the selection set here is not treated as a user choice by
            // textstyle_SelectionChanged.
            TextStyleNet.NeedSetValue = false;
            cb.SelectedIndex = selectedIndex;
            TextStyleNet.NeedSetValue = true;
            cb.IsEnabled = !TextStyleNet.ObjectWithNoTextSelected;
        }

        /// <summary>
        /// 下拉列表框61(不精确), 引发选择事件时, 修改CAD样字式(是风格的不是字体库)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textstyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem becomes null when the list is cleared during a rebuild, and such
            // changes are ignored.
            ZwComboBox4Font cb = sender as ZwComboBox4Font;
            if (cb.SelectedItem == null)
                return;

            FontMetaInfo selectedStyle = cb.SelectedItem as FontMetaInfo;

            // NeedSetValue is false only while this class sets SelectedIndex itself. Only user
            // picks reach the code below.
            if (TextStyleNet.NeedSetValue)
            {
                // When objects are selected, the style goes only to those objects, and the method
                // returns before the current style, the text height and the GlobalSetTextStyle
                // broadcast are touched.
                if (ZwDocNet.IsObjectSelected())
                {
                    //是否有选择集
                    TextStyleNet.SetTextStyleIdOfSelectedObjects(selectedStyle.ObjectId);
                    return;
                }
                else
                {
                    //没有选择集,设置当前样式
                    TextStyleNet.SetDefaultTextStyleId(selectedStyle.ObjectId);
                }

                //文字样式改变，更换界面字体大小
                double fDrawSize = 0.0;
                // textSizeManger keeps a height per style id, recorded by
                // fontsize_MessageProcudureEvent. When a height exists, it is shown with at most
                // four decimals: 2.5 gives "2.5", 3.14159265 gives "3.1416" and 10.0 gives "10".
                if (selectedStyle.ObjectId is ObjectId && 
                    ZwTextStyleNet.textSizeManger.GetFontSize((ObjectId)selectedStyle.ObjectId, out fDrawSize) )
                {
                     string drawSizeStr = String.Format("{0:0.####}", fDrawSize);
                     // After the height is set, GlobalSetTextStyle is broadcast, and
                     // fontsize_MessageProcudureEvent reacts to it by reselecting the height and
                     // storing it for the style.
                     FontSizeNet.SetDisplayTextSize(drawSizeStr);
                }

                //通知界面
                ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.GlobalSetTextStyle, null, null);
            }
        }

        /// <summary>
        /// 响应updateItem 消息函数
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void cbTextStyle_DataUpdateEvent(object sender, ZwWpfEventArgs e)
        {
            // Opens the STYLE command through a command macro. The ^C^C prefix cancels any command
            // in progress before _STYLE starts.
            ZwNetBase.ExecuteCommand("^C^C_" + "STYLE");
        }//endmethod

        /// <summary>
        /// 响应Destory 消息函数
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void cbTextStyle_DestroyEvent(object sender, ZwWpfEventArgs e)
        {
            //释放信息列表
            TextStyleNet.ReleaseInfoList();
        }//endmehode

        #endregion

        /// <summary>
        /// 响应查找文字控件的点击事件
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void findText_FindTextClickEvent(object sender, ZwWpfEventArgs e)
        {
            // An empty search box does nothing. Otherwise the typed text is passed as-is to
            // CuiRibbon.wrapperObj.ExecuteCommand along with the fixed flag value.
            ZwUCFindText fText = sender as ZwUCFindText;
            string str = fText.Text;
            if (string.IsNullOrEmpty(str))
                return;
            CuiRibbon.wrapperObj.ExecuteCommand(str, 0x0000f0a0);
        }//endmethod
        #region 响应字体高度的事件的函数

        /// <summary>
        /// Keeps the height combo in step with the current display size on initialisation and after
        /// each text-style change.
        /// </summary>
        private void fontsize_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            ZwWpfMessage Msg = e.Data as ZwWpfMessage;
            switch (Msg.type)
            {
                case MsgType.INIT:
                case MsgType.GlobalSetTextStyle:
                    // 设置控件
                    string fontsize = FontSizeNet.GetDisplayTextSize();
                    // Sizes are stored as strings. A size not yet listed is appended, so the list
                    // grows with each distinct size shown and IndexOf then always finds it.
                    if (!cb.Items.Contains(fontsize))
                        cb.Items.Add(fontsize);
                    int n = cb.Items.IndexOf(fontsize);
                    // SelectedIndex is assigned only when it differs, which avoids raising a
                    // redundant selection change.
                    if (cb.SelectedIndex != n)
                        cb.SelectedIndex = n;

                    FontMetaInfo textstyle = TextStyleNet.GetDisplayTextStyle();
                    if (textstyle != null && textstyle.ObjectId is ObjectId)
                    {
                        ZwTextStyleNet.textSizeManger.UpdateFontSize((ObjectId)textstyle.ObjectId,
                                                                    Convert.ToDouble(fontsize));
                           
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 选择列表框之间文字大小及时更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fontsize_DropDownClosed(object sender, EventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            // fontsize_SelectionChanged is attached only while the list is open. Removing it here
            // means the programmatic selection in the message handler never calls
            // SetDisplayTextSize. A new delegate for the same method and target still removes the
            // attached one.
            cb.SelectionChanged -= new SelectionChangedEventHandler(fontsize_SelectionChanged);

            Utils.SetFocusToDwgView();
        }

        /// <summary>
        /// 选择列表框之间文字大小及时更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fontsize_DropDownOpened(object sender, EventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            // Attached on open, so only the user's picks in the open list update the display size.
            cb.SelectionChanged += new SelectionChangedEventHandler(fontsize_SelectionChanged);
        }

        /// <summary>
        /// 下拉列表框64(不精确!), 引发选择事件时, 修改Cad中文字样式大小的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fontsize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox; 
            // With no selection the size becomes 0.0, which formats as "0". Otherwise the item
            // string is parsed with the current culture and reformatted to at most four decimals,
            // so "2.50" becomes "2.5".
            double fontsize = cb.SelectedItem == null ? 0.0 : Double.Parse(cb.SelectedItem.ToString());
            string drawsize = String.Format("{0:0.####}", fontsize);
            FontSizeNet.SetDisplayTextSize(drawsize);
        }
        #endregion

        #region 响应标注样式下拉框68(不精确)和67(不精确)的事件的函数

        /// <summary>
        /// 响应标注样式下拉框68(不精确)事件的函数
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void dimstyle_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            // Same rebuild as the text-style combo, minus the bitmap release. Both case groups
            // leave only the display dimension style, selected with NeedSetValue cleared, and
            // enable the combo unless DimStyleNet.ObjectIsNotDimSelected is set.
            ZwComboBox cb = sender as ZwComboBox;
            ZwWpfMessage Msg = e.Data as ZwWpfMessage;
            switch (Msg.type)
            {
                case MsgType.INIT:
                case MsgType.GlobalSetDimStyle:
                    // 刚开始时创建控件
                    cb.Items.Clear();
                    DimStyleInfo dimstyleInfo1 = DimStyleNet.GetDisplayDimStyle();
                    int n = (dimstyleInfo1 == null ? -1 : cb.Items.Add(dimstyleInfo1));
                    DimStyleNet.NeedSetValue = false;
                    cb.SelectedIndex = n;
                    DimStyleNet.NeedSetValue = true;
                    cb.IsEnabled = !DimStyleNet.ObjectIsNotDimSelected;
                    break;

                case MsgType.CMDINIT:
                case MsgType.GlobalDimStyleModifNotif:
                    // 文档切换时创建控件
                    cb.Items.Clear();
                    DimStyleInfo dimstyleInfo2 = DimStyleNet.GetDisplayDimStyle();
                    int n2 = (dimstyleInfo2 == null ? -1 : cb.Items.Add(dimstyleInfo2));
                    DimStyleNet.NeedSetValue = false;
                    cb.SelectedIndex = n2;
                    DimStyleNet.NeedSetValue = true;
                    cb.IsEnabled = !DimStyleNet.ObjectIsNotDimSelected;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        ///组合框关闭时重新创建下拉列表框68(不精确), 只保留当前选中的标注样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dimstyle_DropDownClosed(object sender, EventArgs e)
        {

            Utils.SetFocusToDwgView();
            ZwComboBox cb = sender as ZwComboBox;
            // The item the user picked is kept as the collapsed entry, rather than querying the
            // display style again.
            DimStyleInfo CurDimStyle = cb.SelectedItem as DimStyleInfo;
            cb.Items.Clear();
            int n = (CurDimStyle == null ? -1 : cb.Items.Add(CurDimStyle));
            DimStyleNet.NeedSetValue = false;
            cb.SelectedIndex = n;
            DimStyleNet.NeedSetValue = true;
        }

        /// <summary>
        /// 下拉列表框68(不精确), 查找当前加入的所有标注样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dimstyle_DropDownOpened(object sender, EventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            cb.Items.Clear();
            // The full dimension-style list is read from the database. If it is null or empty, the
            // combo stays cleared and its enabled state is unchanged.
            List<DimStyleInfo> listDimStyle = DimStyleNet.GetAllDimStylesFromDb();
            if (listDimStyle == null || listDimStyle.Count <= 0)
                return;

            int selectedIndex = -1;
            DimStyleInfo curDimStyleInfo = DimStyleNet.GetDisplayDimStyle();
            string curDimStyleName = curDimStyleInfo == null ? string.Empty : curDimStyleInfo.sName;
            ObjectId curDimStyleId = ObjectId.Null;
            if (curDimStyleInfo != null && curDimStyleInfo.ObjectId is ObjectId)
            {
                curDimStyleId = (ObjectId)curDimStyleInfo.ObjectId;
            }

            // Sorted by sName, and the current entry is matched the same way as text styles:
            // case-insensitive name plus equal ObjectId, first match only.
            var _dimStyleInfos = listDimStyle.OrderBy(s => s.sName);
            bool hasGotSelectIndex = false;
            foreach (DimStyleInfo dimstyle in _dimStyleInfos)
            {
                if (dimstyle != null)
                {
                    int nIndex = cb.Items.Add(dimstyle);
                    if (!hasGotSelectIndex &&
                        !string.IsNullOrEmpty(curDimStyleName) &&
                        string.Compare(curDimStyleName, dimstyle.sName, true) == 0 &&
                        curDimStyleId != ObjectId.Null &&
                        curDimStyleId.Equals(dimstyle.ObjectId))
                    {
                        selectedIndex = nIndex;
                        hasGotSelectIndex = true;
                    }
                }
            }

            // Flag cleared so the programmatic selection is not passed to DimStyleNet.SetDimStyle.
            DimStyleNet.NeedSetValue = false;
            cb.SelectedIndex = selectedIndex;
            DimStyleNet.NeedSetValue = true;
            cb.IsEnabled = !DimStyleNet.ObjectIsNotDimSelected;
        }

        /// <summary>
        /// 下拉列表框67(不精确), 引发选择事件时, 修改CAD当前的标注样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dimstyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            if (cb.SelectedItem == null)
                return;

            DimStyleInfo CurDimStyle = cb.SelectedItem as DimStyleInfo;
            // Unlike text styles, there is no separate branch for selected objects. Every user
            // pick goes straight to SetDimStyle.
            if (DimStyleNet.NeedSetValue)
                DimStyleNet.SetDimStyle(CurDimStyle.ObjectId);
        }

        #endregion

        #region 响应MLeaderStyle下拉框68(不精确)的事件的函数
        /// <summary>
        /// 响应MLeaderStyle下拉框68(不精确)事件的函数
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void mlStyleCom_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            // Collapses the multileader-style combo to the current style name. Items here are
            // plain strings, and the guard is the control's CanSendMsg instead of a helper flag.
            ZwComboBox cb = sender as ZwComboBox;
            ZwWpfMessage wpfMesg = e.Data as ZwWpfMessage;
            switch (wpfMesg.type)
            {
                case MsgType.MLStyleInit:
                case MsgType.GlobalSetMLStyleName:
                case MsgType.GlobalSetMLStyle:
                    {
                        // 刚开始时创建控件
                        cb.CanSendMsg = false;
                        cb.Items.Clear();
                        string curMleadTxt = MLStyleNet.GetCurMLeaderStyleName();
                        // An empty or null current name leaves the combo unselected at -1.
                        int curMIndex = string.IsNullOrEmpty(curMleadTxt) ? -1 : cb.Items.Add(curMleadTxt);
                        cb.SelectedIndex = curMIndex;
                        // The combo is enabled only when MLStyleNet.IsAllMLeaderStyle() returns
                        // true.
                        cb.IsEnabled = MLStyleNet.IsAllMLeaderStyle();
                        cb.CanSendMsg = true;
                        // The message is marked as handled once the combo has been rebuilt.
                        e.Handle = true;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 下拉列表框68(不精确), 引发选择事件时, 修改CAD当前多重引线样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mlStyleCom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            // Both conditions must hold: the list is open, so the user is picking, and CanSendMsg
            // is true, so no rebuild is in progress.
            if (cb.IsDropDownOpen && cb.CanSendMsg)
            {
                string curMleadTxt = cb.SelectedItem as string;
                MLStyleNet.SetCurMLeaderStyleId(curMleadTxt);
            }
        }
        /// <summary>
        /// 响应MLeaderStyleCombobox68(不精确)事件的函数
        /// 下拉框打开事件
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void mlStyleCom_DropDownOpened(object sender, EventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            //添加下拉框元素
            cb.CanSendMsg = false;
            cb.Items.Clear();
            // Only the dictionary values, the style names, are shown. They are placed in order by
            // the insertion loop below.
            Dictionary<object,string> dic = MLStyleNet.GetAllMleaderStyle();
            //添加完成初始化
            if (dic == null || dic.Count <= 0)
                return;

            // Insertion sort using string CompareTo. With items [B, D], C is inserted at 1 because
            // C > B and C < D. A goes to 0 because A <= B at i = 0. E passes B and D and is
            // appended at the last index. A name equal to the first item is inserted at 0. A name
            // equal to a later item matches no branch and is not added.
            foreach (KeyValuePair<object, string> kvp in dic)
            {
                if (cb.Items.IsEmpty)
                { cb.Items.Add(kvp.Value); continue; }
                for (int i = 0; i < cb.Items.Count; i++)
                {
                    if (kvp.Value.ToString().
                        CompareTo(cb.Items.GetItemAt(i).ToString()) > 0)
                    { 
                        if (i == cb.Items.Count-1)
                        {
                            cb.Items.Add(kvp.Value); 
                            break;
                        }
                        if (kvp.Value.ToString().
                            CompareTo(cb.Items.GetItemAt(i + 1).ToString()) < 0)
                        {
                            cb.Items.Insert(i + 1, kvp.Value); 
                            break;
                        }
                        else
                        {
                            continue;
                        }
                        
                    }
                    else 
                    {
                        if (i == 0)
                        { cb.Items.Insert(0, kvp.Value); break; }
                    }
                }
            }

            if (cb.Items.Count <= 0)
                return;

            // The current name is looked up against the same dictionary. Selection is made by
            // string value, since items are names.
            string curMleadTxt = MLStyleNet.GetCurMLeaderStyleName(dic);
            if (string.IsNullOrEmpty(curMleadTxt))
                cb.SelectedIndex = -1;
            else
                cb.SelectedItem = curMleadTxt;
            // CanSendMsg is turned back on only after the selection is set, so the rebuild itself
            // never reaches SetCurMLeaderStyleId.
            cb.CanSendMsg = true;
        }
        /// <summary>
        /// 组合框关闭时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mlStyleCom_DropDownClosed(object sender, EventArgs e)
        {
            Utils.SetFocusToDwgView();
            ZwComboBox cb = sender as ZwComboBox;
            // CanSendMsg is held off while the list is cleared and refilled with just the picked
            // name.
            cb.CanSendMsg = false;
            string curMleadTxt = cb.SelectedItem as string;
            cb.Items.Clear();
            int curMIndex = string.IsNullOrEmpty(curMleadTxt) ? -1 : cb.Items.Add(curMleadTxt);
            cb.SelectedIndex = curMIndex;
            cb.CanSendMsg = true;
        }
        #endregion

        #region 响应TableStyle下拉框68(不精确)的事件的函数
        /// <summary>
        /// 响应TableStyle下拉框68(不精确)事件的函数
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void tableStyle_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            // Collapses the table-style combo to the current style name, disables it unless
            // tblStyleNet.IsAllTableStyle() is true, and marks the message handled. The CanSendMsg
            // guard works the same way as in the multileader combo.
            ZwComboBox cb = sender as ZwComboBox;
            ZwWpfMessage wpfMesg = e.Data as ZwWpfMessage;
            switch (wpfMesg.type)
            {
                case MsgType.TableStyleInit:
                case MsgType.GlobalSetTableStyleName:
                case MsgType.GlobalSetTableStyle:
                    {
                        // 刚开始时创建控件
                        cb.CanSendMsg = false;
                        cb.Items.Clear();
                        string curTableStyleName = tblStyleNet.GetCurTableStyleName();
                        int curTableStyleIndex = string.IsNullOrEmpty(curTableStyleName) ? -1 : cb.Items.Add(curTableStyleName);
                        cb.SelectedIndex = curTableStyleIndex;
                        cb.IsEnabled = tblStyleNet.IsAllTableStyle();
                        e.Handle = true;
                        cb.CanSendMsg = true;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 下拉列表框,引发选择事件时, 修改CAD当前表格样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tableStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            // Only user picks made in the open list are applied, with CanSendMsg filtering out
            // programmatic rebuilds.
            if (cb.IsDropDownOpen && cb.CanSendMsg)
            {
                string curTableStyleName = cb.SelectedItem as string;
                tblStyleNet.SetCurTableStyleId(curTableStyleName);
            }
        }
        /// <summary>
        /// 响应TableStyleCombobox68(不精确)事件的函数
        /// 下拉框打开事件
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">触发事件的参数</param>
        private void tableStyle_DropDownOpened(object sender, EventArgs e)
        {
            ZwComboBox cb = sender as ZwComboBox;
            //添加下拉框元素
            cb.CanSendMsg = false;
            cb.Items.Clear();
            Dictionary<object, string> dic = tblStyleNet.GetAllTableStyle();
            //添加完成初始化
            if (dic == null || dic.Count <= 0)
                return;

            // Unlike the multileader combo, the names are sorted with LINQ OrderBy on the value.
            // Entries with a null key or a null value are then skipped.
            var sortedDic = dic.OrderBy(s => s.Value);
            foreach (KeyValuePair<object, string> kvp in sortedDic)
            {
                if (kvp.Key == null || kvp.Value == null)
                    continue;
                cb.Items.Add(kvp.Value);
            }

            if (cb.Items.Count <= 0)
                return;

            // The current table style is resolved against the same dictionary and selected by its
            // name string.
            string curTableStyleName = tblStyleNet.GetCurTableStyleName(dic);
            if (string.IsNullOrEmpty(curTableStyleName))
                cb.SelectedIndex = -1;
            else
                cb.SelectedItem = curTableStyleName;
            cb.CanSendMsg = true;
        }
        /// <summary>
        /// 组合框关闭时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tableStyle_DropDownClosed(object sender, EventArgs e)
        {
            Utils.SetFocusToDwgView();
            ZwComboBox cb = sender as ZwComboBox;
            // Keeps only the picked name while the combo is collapsed, with messages suppressed
            // during the rebuild.
            cb.CanSendMsg = false;
            string curTableStyleName = cb.SelectedItem as string;
            cb.Items.Clear();
            int curTableStyleIndex = string.IsNullOrEmpty(curTableStyleName) ? -1 : cb.Items.Add(curTableStyleName);
            cb.SelectedIndex = curTableStyleIndex;
            cb.CanSendMsg = true;
        }
        #endregion

        private void UCScombo_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            // On any of the four UCS messages, the combo is reduced to the current UCS and the
            // message is marked handled. This path does not touch CanSendMsg; the selection
            // handler instead ignores it because the list is closed.
            ZwComboBoxIcon cb = sender as ZwComboBoxIcon;
            ZwWpfMessage Msg = e.Data as ZwWpfMessage;
            switch (Msg.type)
            {
                case MsgType.UCSInit:
                case MsgType.UCSCmdInit:
                case MsgType.UCSCHANGED:
                case MsgType.UCSLISTCHANGED:
                    // 刚开始时创建控件
                    cb.Items.Clear();
                    UCSInfo ucsInfo = UcsNet.GetCurUCS();
                    int n = (ucsInfo == null ? -1 : cb.Items.Add(ucsInfo));
                    cb.SelectedIndex = n;
                    e.Handle = true;
                    break;

                default:
                    break;
            }
        }

        private void UCScombo_DropDownClosed(object sender, EventArgs e)
        {
            Utils.SetFocusToDwgView();
            ZwComboBoxIcon cb = sender as ZwComboBoxIcon;
            // The UCS entry the user picked becomes the single collapsed item.
            UCSInfo CurUCS = cb.SelectedItem as UCSInfo;
            cb.Items.Clear();
            int n = (CurUCS == null ? -1 : cb.Items.Add(CurUCS));
            cb.SelectedIndex = n;
        }

        private void UCScombo_DropDownOpened(object sender, EventArgs e)
        {
            ZwComboBoxIcon cb = sender as ZwComboBoxIcon;
            cb.Items.Clear();

            // A null or empty UCS list leaves the combo cleared.
            List<UCSInfo> AllUCSs = UcsNet.GetAllUCS();
            if (AllUCSs == null || AllUCSs.Count <= 0)
                return;

            // Entries 7 and 9 of UcsNet.defaultList serve as the unnamed and the previous UCS
            // entries that are added to or removed from the list below.
            UCSInfo unNamedUCSInfo = UcsNet.defaultList[7];
            UCSInfo previousUCSInfo = UcsNet.defaultList[9];

            // The unnamed entry is put first when UcsNet.UnNamedUCSInfo() reports it and removed
            // when it does not, so the list follows the current state each time it opens.
            if (UcsNet.UnNamedUCSInfo() && !AllUCSs.Contains(unNamedUCSInfo))
                AllUCSs.Insert(0, unNamedUCSInfo);

            if (!UcsNet.UnNamedUCSInfo() && AllUCSs.Contains(unNamedUCSInfo))
                AllUCSs.Remove(unNamedUCSInfo);
            
            // The previous entry goes after the unnamed entry when that is present (index 2), and
            // otherwise at index 1. It is removed when UcsNet.PreviousUcsInfo() is false.
            if (UcsNet.PreviousUcsInfo() && !AllUCSs.Contains(previousUCSInfo))
                if (!AllUCSs.Contains(unNamedUCSInfo))
                    AllUCSs.Insert(1, previousUCSInfo);
                else
                    AllUCSs.Insert(2, previousUCSInfo);
            if (!UcsNet.PreviousUcsInfo() && AllUCSs.Contains(previousUCSInfo))
                AllUCSs.Remove(previousUCSInfo);
            

            UCSInfo CurUCS = UcsNet.GetCurUCS();
            int selectedIndex = -1;
            foreach (UCSInfo ucs in AllUCSs)
            {
                // The first entry whose name matches the current UCS case-insensitively becomes
                // the selection.
                int addedIndex = cb.Items.Add(ucs);
                if (selectedIndex == -1 && CurUCS != null &&
                    string.Compare(CurUCS.szUcsName, ucs.szUcsName, true) == 0)
                    selectedIndex = addedIndex;
            }

            // CanSendMsg is saved and restored rather than forced to true, so any outer
            // suppression stays in effect after this selection.
            bool bCanSendMsg = cb.CanSendMsg;
            cb.CanSendMsg = false;
            cb.SelectedIndex = selectedIndex;
            cb.CanSendMsg = bCanSendMsg;

        }

        private void UCScombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            ZwComboBoxIcon cb = sender as ZwComboBoxIcon;
            UCSInfo item = cb.SelectedItem as UCSInfo;
            if (cb.IsDropDownOpen && cb.CanSendMsg && item != null)
            {
                // The previous-UCS entry is recognised by its name and handled through a command,
                // returning before SetCurUCS is called.
                if (item.szUcsName == UcsNet.defaultList[9].szUcsName)
                {
                    CuiRibbon.wrapperObj.ExecuteCommand("^C^C" + "_UCS _P", -1); //上个坐标系不是Cui文件的,手动发指令
                    return;
                }
                // Any other entry is applied through its flag and its name.
                UcsNet.SetCurUCS(item.ucsFlag, item.szUcsName);             
            }
        }

        private void visualStyle_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
        {
            // Fills the visual-style combo only on VisualStyleInit. On VisualStyleCmdInit it only
            // reselects the current style within the list it already has.
            ZwCmb4VisualStyle cb = sender as ZwCmb4VisualStyle;
            ZwWpfMessage Msg = e.Data as ZwWpfMessage;
            switch (Msg.type)
            {
                case MsgType.VisualStyleInit:
                    {
                        // 刚开始时创建控件
                        cb.Items.Clear();
                        List<ZwShadeModeComboInfo> vsList = VisStyleNet.GetAllVisualStyle();
                        // A null list leaves the combo cleared. An empty list returns without
                        // marking the message handled.
                        if ( vsList == null)
                        {
                            break;
                        }
                        if ( vsList.Count <= 0)
                            return;

                        // GetDisplayShModeInfo returns an index that is used directly as
                        // SelectedIndex, so it has to match the order of the list returned by
                        // GetAllVisualStyle.
                        int n = VisStyleNet.GetDisplayShModeInfo();
                        foreach (ZwShadeModeComboInfo vs in vsList)
                        {
                           cb.Items.Add(vs);
                        }
                        // NeedSetCurVs is cleared around the programmatic selection and set again
                        // afterwards.
                        VisStyleNet.NeedSetCurVs = false;
                        cb.SelectedIndex = n;

                        VisStyleNet.NeedSetCurVs = true;
                        e.Handle = true;
                        break;
                    }
                case MsgType.VisualStyleCmdInit:
                    {
                        // 画布切换时创建控件
                        if (cb.Items.Count <= 0)
                            return;

                        int n = VisStyleNet.GetDisplayShModeInfo();
                        VisStyleNet.NeedSetCurVs = false;
                        cb.SelectedIndex = n;

                        VisStyleNet.NeedSetCurVs = true;
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
