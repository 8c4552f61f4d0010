/*
 * Keeps four ribbon combo boxes (layer, color, lineweight, linetype) in step with the drawing and
 * sends the user's picks back to it, through the helper objects LayerNet, ColorNet, LineWeightNet
 * and LineTypeNet. Each *_MessageProcudureEvent handler reacts to MsgType notifications by
 * rebuilding or patching the combo's Items and reselecting the value the helper reports as
 * current. Each *_SelectionChanged handler writes the picked item back to the drawing, but only
 * while the helper's NeedSetValue flag is true. Every programmatic SelectedIndex change is wrapped
 * in NeedSetValue = false / true, so refreshing the list never writes back into the drawing. The
 * layer and linetype combos hold only the current entry while closed and load the full list in
 * DropDownOpened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZwRibbonBase;
using ZwRibbonControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using EvnoTec.ZwCAD.DatabaseServices;
using EvnoTec.ZwCAD.Internal;

using ZwLayerNet          = ZwRibbonSupport.ZwLayerNet;

using ZwColorNet          = ZwRibbonSupport.ZwColorNet;

using ZwLineWeightNet     = ZwRibbonSupport.ZwLineWeightNet;

using ZwLineTypeNet       = ZwRibbonSupport.ZwLineTypeNet;

namespace RaltaRen
{
	public partial class RibbonMenuControlFactory : IRibbonElementFactory
	{
		/// <summary>
		/// Handles ribbon notifications for the layer combo. Apply and drop-down-button messages
		/// always reset it to the single displayed layer. Tile-mode, selection and layer-state
		/// messages do the same, but only while the drop-down is closed.
		/// </summary>
		private void layer_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
		{
			ZwComboBox4Layer cbLayer = sender as ZwComboBox4Layer;
			ZwWpfMessage message = (ZwWpfMessage)e.Data;
			switch (message.type)
			{
				case MsgType.MSG_APPLY_BUTTON_CLICK:
				case MsgType.MSG_DROPDOWN_BUTTON_OPENED:
				{			
					// Clearing first leaves the collapsed combo holding exactly one item, the
					// layer shown as current, or nothing when GetDisplayLayerInfo returns null.
					cbLayer.Items.Clear();
					LayerInfo info = LayerNet.GetDisplayLayerInfo();
					if (info != null)
					{
						cbLayer.Items.Add(info);	
					}
					// With one item in the list this is 0, or -1 when there is no displayed layer;
					// -1 leaves the combo with no selection.
					int index = (info == null ) ? -1 : cbLayer.Items.IndexOf(info);
		    	   	
					// Suppresses layer_SelectionChanged, so selecting the refreshed entry does not
					// call SetLayer again.
					LayerNet.NeedSetValue = false;
					cbLayer.SelectedIndex = index;
					LayerNet.NeedSetValue = true;
					// NeedUpdateContent is only set here, after the apply and drop-down-button
					// messages; the code that reads it lives in LayerNet.
					LayerNet.NeedUpdateContent = true;
				}
				return;
				case MsgType.MSG_TILEMODE_CHANGED:				    	
				case MsgType.MSG_SELECTSET_STATECHANGED:
				case MsgType.MSG_LAYERSTATE_CHANGED:
					{
						// While the list is open it holds every layer, and rebuilding it here
						// would collapse the open list to one entry, so the message is ignored.
						if (cbLayer.IsDropDownOpen == true)
							break;
						LayerInfo info = LayerNet.GetDisplayLayerInfo();
						cbLayer.Items.Clear();
						// Items.Add returns the new item's position, so index is 0 whenever a
						// displayed layer exists.
						int index = (info == null) ? -1 : cbLayer.Items.Add(info);				
						LayerNet.NeedSetValue = false;
						cbLayer.SelectedIndex = index;
						LayerNet.NeedSetValue = true;
					}
					break;
				// Passes the current tile mode to the combo's Switch method.
				case MsgType.MSG_TILE_MODE_SWITCH_PROHIBIT:
					cbLayer.Switch(ZwRibbonSupport.ZwDocNet.GetTileMode());
					break;
				case MsgType.MSG_GENERAL_COMMAND_END:
				case MsgType.MSG_GENERAL_COMMAND_CANCELED:
				case MsgType.MSG_NEW_DOCUMENT_CREATED:
				case MsgType.MSG_DOCUMENT_ACTIVATED:
				default: break;
			}
		}
		
		/// <summary>
		/// Makes the picked layer current via LayerNet.SetLayer. When the call is skipped or fails,
		/// the combo is put back to the layer the drawing reports, so it never shows a layer that
		/// was not applied.
		/// </summary>
		private void layer_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{	
			ZwComboBox4Layer cbLayer = sender as ZwComboBox4Layer;
	   		if (cbLayer.SelectedItem == null)
				return;
			
			LayerInfo info = cbLayer.SelectedItem as LayerInfo;						
			if (info == null)
				return;
			
			// False only during the programmatic reselects in this file, which must not be echoed
			// back to the drawing.
			if (LayerNet.NeedSetValue == false)
				return;
	   				   		
	   		bool ret = false;
	   		// While the combo reports a layer-state edit in progress, SetLayer is not called. ret
	   		// stays false, so the revert below runs.
	   		if (cbLayer.LayerStateBeChanging == false)
	   			ret = LayerNet.SetLayer(info);
	   			   		
	   		// Reverting sets NeedSetValue false before touching Items, because clearing and
	   		// reselecting raises SelectionChanged again.
	   		if (ret == false)
	   		{
				LayerNet.NeedSetValue = false;							
				LayerInfo linfo = LayerNet.GetDisplayLayerInfo();
				cbLayer.Items.Clear();
				int index = (linfo == null) ? -1 : cbLayer.Items.Add(linfo);				
				cbLayer.SelectedIndex = index;
				LayerNet.NeedSetValue = true;
			}
		}
		
		/// <summary>
		/// Runs before the combo applies a layer-state change. The result of LayerNet.ModifyLayer
		/// goes into LayerStateCanBeChanged, which the combo can use to decide whether to go ahead.
		/// </summary>
		private void layer_PreLayerStateChangeEvent(object sender, ZwWpfEventArgs e)
		{
			ZwComboBox4Layer cbLayer = sender as ZwComboBox4Layer;
			cbLayer.LayerStateCanBeChanged = LayerNet.ModifyLayer((e.Data as LayerInfo));
		}

		/// <summary>
		/// Refreshes one row after a layer's state changed, keeping the user's current selection.
		/// The new LayerInfo replaces the old row, found by layer name.
		/// </summary>
		private void layer_LayerStateChangeEvent(object sender, ZwWpfEventArgs e)
		{
			ZwComboBox4Layer cbLayer = sender as ZwComboBox4Layer;
			if (cbLayer.Items.Count <= 0)
				return;
			
			//记录当前的选择项
			int selectedIndex = cbLayer.SelectedIndex;
			
			LayerInfo info = e.Data as LayerInfo;
			if (info == null)
				return;
							
	   		if (info.nIndex == 4) //新建图层时，直接响应
	   			LayerNet.ModifyLayer(info);
			
			// An nIndex of -1 means no row is replaced. If the name is not in the list (lindex <
			// 0), the method also leaves the list unchanged.
			if (info.nIndex != -1 )
			{
				int lindex = cbLayer.GetItemIndexFromName(info.LayerName);
				if (lindex < 0)
					return;
				// RemoveAt then Insert at the same position makes the combo redraw that row from
				// the new LayerInfo object. Removing the selected row can clear the selection,
				// which is why selectedIndex was saved above.
				cbLayer.Items.RemoveAt(lindex);
				cbLayer.Items.Insert(lindex, info);
				
	   			// Restores the saved position with write-back suppressed, so reselecting the same
	   			// row does not call SetLayer.
	   			LayerNet.NeedSetValue = false;
				cbLayer.SelectedIndex = selectedIndex;
				LayerNet.NeedSetValue = true;
			}
		}
		
		/// <summary>
		/// Fills the opened list with every layer in the drawing, sorted by LayerName through the
		/// LINQ orderby. It then selects the displayed layer by name. If the drawing returns no
		/// layers, the list is left empty.
		/// </summary>
		private void layer_DropDownOpened(object sender, EventArgs e)
		{
			ZwComboBox4Layer cbLayer = sender as ZwComboBox4Layer;
			cbLayer.Items.Clear();
			
			List<LayerInfo> infodata = LayerNet.GetAllLayersFromDb();
			if (infodata == null || infodata.Count <= 0)
				return;
				
			LayerInfo current = LayerNet.GetDisplayLayerInfo();
			
			//排序
			IOrderedEnumerable<LayerInfo> orderInfoData = from s in infodata orderby s.LayerName select s;
			
			//添加
			foreach (LayerInfo info in orderInfoData)
				cbLayer.Items.Add(info);
			
			
			if (cbLayer.Items.Count <= 0)
				return;
			
			// The match is by name, because the sorted objects from GetAllLayersFromDb need not be
			// the same instances as the one from GetDisplayLayerInfo. An unmatched name gives -1,
			// which means no selection.
			int index = (current == null) ? -1 : cbLayer.GetItemIndexFromName(current.LayerName);
			
	   		LayerNet.NeedSetValue = false;
	   		cbLayer.SelectedIndex = index;
	   		LayerNet.NeedSetValue = true;
		}
		
		/// <summary>
		/// Collapses the list back to the single displayed layer after the drop-down closes.
		/// </summary>
		private void layer_DropDownClosed(object sender, EventArgs e)
		{
			ZwComboBox4Layer cbLayer = sender as ZwComboBox4Layer;
			if( cbLayer != null && LayerNet != null )  // 当取消添加图层弹出窗口时，没有调用到ZwComboBox4Layer实例化代码
			{
				LayerInfo info = LayerNet.GetDisplayLayerInfo();
				cbLayer.Items.Clear();
				int index = (info == null) ? -1 : cbLayer.Items.Add(info);				
				LayerNet.NeedSetValue = false;
				cbLayer.SelectedIndex = index;
				LayerNet.NeedSetValue = true;
			}
			// Runs whether or not the combo was refreshed, so keyboard input goes back to the
			// drawing view after any pick.
			Utils.SetFocusToDwgView();
		}
		
		/// <summary>
		/// Keeps the color combo's list and selection current. The list is filled once from
		/// GetInitColorInfoList. Later messages only replace row 0 with fresh ByLayer info and make
		/// sure the displayed color has a row to select.
		/// </summary>
		private void color_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
		{	
			ZwComboBox4Color cbColor = sender as ZwComboBox4Color;
			ZwWpfMessage message = (ZwWpfMessage)e.Data;
			
			switch (message.type)
			{
				case MsgType.MSG_APPLY_BUTTON_CLICK:
				case MsgType.MSG_DROPDOWN_BUTTON_OPENED:
				case MsgType.MSG_COLOR_CHANGED:
				case MsgType.MSG_SELECTSET_STATECHANGED:
				case MsgType.MSG_COLOR_ALLREFRESH:
				{				
					List<LayerMetaInfo> infoArray = null;
			        // Initial load happens only when the combo is empty, so colors added below for
			        // earlier selections stay in the list across later messages.
			        if (cbColor.Items.Count <= 0)
			        {
			        	infoArray = ColorNet.GetInitColorInfoList();
			            foreach (LayerMetaInfo info in infoArray)
						{
							cbColor.Items.Add(info);					
						}
			        }
			        
			        if (cbColor.Items.Count <= 0)
			            return;
			        
			        LayerMetaInfo current = ColorNet.GetDisplayColorInfo();
			        
			        //动态更新bylayer的值
			        LayerMetaInfo byLayerInfo = ColorNet.GetByLayerColorInfo();
		            // Row 0 is treated as the ByLayer entry. It is replaced on every message
		            // because the color behind ByLayer can change with the current layer.
		            if (byLayerInfo != null)
		            {
		                if (cbColor.Items.Count > 0)
		                    cbColor.Items.RemoveAt(0);
		                cbColor.Items.Insert(0, byLayerInfo);
		            }
 
			        int index = -1;
			        // When no displayed color is reported, index stays -1 and the combo ends up
			        // with no selection.
			        if (current != null)
			        {
			        	bool found = false;
			            foreach (LayerMetaInfo item in cbColor.Items)
			            {
			                // Rows are matched by ColorName, ignoring case; the first match wins.
			                if (String.Compare(item.ColorName, current.ColorName, true) == 0)
			                {
			                	found = true;
			                    index = cbColor.Items.IndexOf(item);
			                    break;
			                }
			            }
			            
			            // For a color not yet listed, a row is added. Indices above 256 are
			            // appended at the end. Smaller ones are placed by ColorIndex after the
			            // first seven rows.
			            if (!found)
			            {	
			                //比较index是否在256以上
			                //如果index大于256，则放在最后，否则放入合适位置
			                if (current.ColorIndex > 256 )
		                        cbColor.Items.Add(current);
		                    else
		                    {
		                    	// The scan starts at row 7, so rows 0 to 6 are never reordered. If
		                    	// rows 7, 8, 9 hold ColorIndex 10, 20, 40 and current is 30, the
		                    	// loop stops at i = 9, and current is inserted before the 40.
		                    	int i = 7;
		                    	while (i < cbColor.Items.Count && current.ColorIndex > (cbColor.Items[i] as LayerMetaInfo).ColorIndex)
		                    		++i;
		                    	if (i < cbColor.Items.Count)
		                    		cbColor.Items.Insert(i, current);
		                    	else
		                    		cbColor.Items.Add(current);
		                    }
			                // Looked up after insertion, because the position depends on which
			                // branch ran.
			                index = cbColor.Items.IndexOf(current);
			            }			            
			        }
			        ColorNet.NeedSetValue = false;
			        cbColor.SelectedIndex = index;
			        ColorNet.NeedSetValue = true;
			    }
			    break;
			    default:break;
			}
		}
		
		/// <summary>
		/// Applies the picked color with ColorNet.SetColor, unless a programmatic refresh has
		/// turned NeedSetValue off.
		/// </summary>
		private void color_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ZwComboBox4Color cbColor = sender as ZwComboBox4Color;
			if (cbColor.SelectedItem == null)
				return;
				
			LayerMetaInfo info = cbColor.SelectedItem as LayerMetaInfo;
	    	if (ColorNet.NeedSetValue == true)
	    		ColorNet.SetColor(info);
		}
		
		//选取了颜色对话框返回的颜色
		private void color_DropDownClosed(object sender, EventArgs e)
		{
			Utils.SetFocusToDwgView();
		}
		
		//点击了颜色对话框的方法
		private void color_DataUpdateEvent(object sender, ZwWpfEventArgs e)
		{
			// Runs when the combo raises its data-update event. The new color is taken from the
			// color dialog through ColorNet rather than from the combo's items.
			ColorNet.SetColorFromColorDialog();
		}
		
		private void color_DropDownOpened(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Maintains the lineweight combo. Row 0 is treated as the ByLayer entry and row 2 as the
		/// default-lineweight entry. Both get fresh bitmaps from LineWeightNet on the relevant
		/// messages. Each old bitmap is passed to ReleaseBitmap before the new handle is assigned.
		/// </summary>
		private void lineweight_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
		{
			ZwComboBox4LineWeight cbLW = sender as ZwComboBox4LineWeight;
			ZwWpfMessage message = (ZwWpfMessage)e.Data;
			
			switch (message.type)
			{
				case MsgType.MSG_APPLY_BUTTON_CLICK:
				case MsgType.MSG_LINEWEIGHT_CHANGED:
				{
					// The full lineweight list is loaded only when the combo is empty. Afterwards
					// the same LineWeightInfo objects are reused and only rows 0 and 2 are
					// refreshed.
					if (cbLW.Items.Count <= 0)
			        {
			        	List<LineWeightInfo> lwInfoArr = LineWeightNet.GetAllLineWeights();
			            IEnumerator<LineWeightInfo> iter = lwInfoArr.GetEnumerator();
			            while (iter.MoveNext())
			            {
			                LineWeightInfo info = iter.Current;
			                cbLW.Items.Add(info);
			            }
			        }
			        
			        if (cbLW.Items.Count <= 0)
			            return;
			        
			        int displayLineWeight = LineWeightNet.GetDisplayLineWeight();
			        
			        // The same object is removed and reinserted at row 0, which makes the combo
			        // redraw it with the new hBitmap.
			        LineWeightInfo byLayerInfo = cbLW.Items[0] as LineWeightInfo;     
			        LineWeightNet.ReleaseBitmap(byLayerInfo);//在删除ByLayer线宽前，先删除其位图  
			        byLayerInfo.hBitmap = LineWeightNet.GetByLayerLWBitmap();
			        
			        cbLW.Items.RemoveAt(0);
			        cbLW.Items.Insert(0, byLayerInfo);
			        
			        int index = -1;
			        // Update the current Lineweight in the combo.
			        if (displayLineWeight != -4) //不是缺省值或者默认值
			        {
			            // Selects the first row whose LWValue equals the displayed lineweight.
			            // When the display value is -4, or nothing matches, index stays -1.
			            foreach (LineWeightInfo current in cbLW.Items)
			            {
			                if (current.LWValue == displayLineWeight)
			                {
			                    index = cbLW.Items.IndexOf(current);
			                    break;
			                }
			            }
			        }
			        
			        // Assumes at least three rows, since row 2 is read directly.
			        LineWeightInfo defaultInfo = cbLW.Items[2] as LineWeightInfo;     
			        LineWeightNet.ReleaseBitmap(defaultInfo);
			        defaultInfo.hBitmap = LineWeightNet.GetDefaultLWBitmap();
			        
			        cbLW.Items.RemoveAt(2);
			        cbLW.Items.Insert(2, defaultInfo);
			        
			        LineWeightNet.NeedSetValue = false;
			        cbLW.SelectedIndex = index;
			        LineWeightNet.NeedSetValue = true;
			    }
			    break;
			    // Only the default entry's bitmap changes here. The selected position is saved and
			    // restored, because removing row 2 drops the selection if it was on that row.
			    case MsgType.MSG_DEFAULTLW_STATECHANGED:  //默认线宽
			    	{
			    		if (cbLW.Items.Count <= 0)
			            	return;
			    		
			    		int iIndex = cbLW.SelectedIndex;
			    		
				        //更新默认线宽
				        LineWeightInfo info = cbLW.Items[2] as LineWeightInfo;
				        
				        LineWeightNet.ReleaseBitmap(info);
				        info.hBitmap = LineWeightNet.GetDefaultLWBitmap();
				        cbLW.Items.RemoveAt(2);
				        cbLW.Items.Insert(2, info);
				        
				        LineWeightNet.NeedSetValue = false;
				        cbLW.SelectedIndex = iIndex;
				        LineWeightNet.NeedSetValue = true;
				    }
			    	break;
			    // UpdateLWName is called on every row, and then the same objects are re-added in
			    // their existing order, so the combo redraws the new names. The selected position
			    // is kept.
			    case MsgType.MSG_LINEWEIGHT_SORTED: //列表已排序
			    	{
			    		if (cbLW.Items.Count <= 0)
			            	return;
			    		
						int iIndex = cbLW.SelectedIndex;
				        List<LineWeightInfo> olds = new List<LineWeightInfo>();
				        foreach (LineWeightInfo info in cbLW.Items)
				        {
				            LineWeightNet.UpdateLWName(info);
				            olds.Add(info);
				        }
				        
				        cbLW.Items.Clear();
				        foreach (LineWeightInfo info in olds)
				        {
				            cbLW.Items.Add(info);
				        }
				        
				        LineWeightNet.NeedSetValue = false;
				        cbLW.SelectedIndex = iIndex;
				        LineWeightNet.NeedSetValue = true;
				    }
					break;
				// Refreshes only the ByLayer bitmap and the selection. The default entry is left
				// untouched.
				case MsgType.MSG_SELECTSET_STATECHANGED:
				case MsgType.MSG_DROPDOWN_BUTTON_OPENED:
				case MsgType.MSG_LWSYNC_STATECHANGED:       //线宽和图层的同步按钮 
					{
						if (cbLW.Items.Count <= 0)
			            	return;
			            	
						int displayLineWeight = LineWeightNet.GetDisplayLineWeight();
				        
				        LineWeightInfo info = cbLW.Items[0] as LineWeightInfo;
				        
				        LineWeightNet.ReleaseBitmap(info);//在删除ByLayer线宽前，先删除其位图  
				        info.hBitmap = LineWeightNet.GetByLayerLWBitmap();
				        cbLW.Items.RemoveAt(0);
				        cbLW.Items.Insert(0, info);
				        
				        int index = -1;
				        // Update the current Lineweight in the combo.
				        if (displayLineWeight != -4)
				        {
				            foreach (LineWeightInfo current in cbLW.Items)
				            {
				                if (current.LWValue == displayLineWeight)
				                {
				                    index = cbLW.Items.IndexOf(current);
				                    break;
				                }
				            }
				        }
				        LineWeightNet.NeedSetValue = false;
				        cbLW.SelectedIndex = index;
				        LineWeightNet.NeedSetValue = true;
				    }
					break;
				// Full reload: all current bitmaps are released before the rows are dropped, a new
				// list is fetched, and then rows 0 and 2 and the selection are rebuilt as in the
				// apply case.
				case MsgType.MSG_LINEWEIGHT_ALLREFRESH: 
					{
						if (cbLW.Items.Count <= 0)
			            	return;
			            	
						foreach (LineWeightInfo oldInfo in cbLW.Items)
						{
							LineWeightNet.ReleaseBitmap(oldInfo);		
						}	
						cbLW.Items.Clear();
				        
				        List<LineWeightInfo> lwInfoArr = LineWeightNet.GetAllLineWeights();
				        foreach (LineWeightInfo newInfo in lwInfoArr)
				        {
				            cbLW.Items.Add(newInfo);
				        }
				        
						int displayLineWeight = LineWeightNet.GetDisplayLineWeight();
				        
				        LineWeightInfo info = cbLW.Items[0] as LineWeightInfo;
				        
				        LineWeightNet.ReleaseBitmap(info);//在删除ByLayer线宽前，先删除其位图  
				        info.hBitmap = LineWeightNet.GetByLayerLWBitmap();        
				        cbLW.Items.RemoveAt(0);
				        cbLW.Items.Insert(0, info);
				        
				        int index = -1;
				        // Update the current Lineweight in the combo.
				        if (displayLineWeight != -4)
				        {
				            foreach (LineWeightInfo current in cbLW.Items)
				            {
				                if (current.LWValue == displayLineWeight)
				                {
				                    index = cbLW.Items.IndexOf(current);
				                    break;
				                }
				            }
				        }
				        	
				        LineWeightInfo defaultInfo = cbLW.Items[2] as LineWeightInfo;
				        LineWeightNet.ReleaseBitmap(defaultInfo);
				        defaultInfo.hBitmap = LineWeightNet.GetDefaultLWBitmap();
						cbLW.Items.RemoveAt(2);
				        cbLW.Items.Insert(2, defaultInfo);
				        
				        LineWeightNet.NeedSetValue = false;
				        cbLW.SelectedIndex = index;
				        LineWeightNet.NeedSetValue = true;
				    }
					break;				
				default: break;
			}		
		}

		/// <summary>
		/// Sends the picked lineweight to LineWeightNet.SetLineWeight. Programmatic reselects are
		/// skipped through NeedSetValue.
		/// </summary>
		private void lineweight_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{			
			ZwComboBox4LineWeight cbLW = sender as ZwComboBox4LineWeight;
			if (cbLW.SelectedItem == null)
				return;
			// Reads the row by SelectedIndex. The null check on SelectedItem above means an index
			// of -1 never gets here.
			LineWeightInfo info = cbLW.Items[cbLW.SelectedIndex] as LineWeightInfo;
			if (LineWeightNet.NeedSetValue == true)
	    		LineWeightNet.SetLineWeight(info);
	    		
		}

		
		private void lineweight_DropDownClosed(object sender, EventArgs e)
		{
			Utils.SetFocusToDwgView();
		}
		
		private void lineweight_DataUpdateEvent(object sender, ZwWpfEventArgs e)
		{			
			// In CAD command macros, the ^C^C prefix cancels any running command before starting
			// the lineweight command.
			ZwRibbonSupport.ZwNetBase.ExecuteCommand("^C^C_LWEIGHT");
		}
		
		//销毁线宽列表中的位图内存
		private void lineweight_DestroyEvent(object sender, ZwWpfEventArgs e)
		{
			// Every row's bitmap goes through ReleaseBitmap when the combo is destroyed; the rows
			// themselves are not removed.
			ZwComboBox4LineWeight cbLW = sender as ZwComboBox4LineWeight;

			foreach (LineWeightInfo info in cbLW.Items)
			{
				LineWeightNet.ReleaseBitmap(info);		
			}				
		}
		
		private void lineweight_DropDownOpened(object sender, EventArgs e)
		{
			// Broadcasts MSG_DEFAULTLW_STATECHANGED. The lineweight message handler above handles
			// this by rebuilding the default entry's bitmap in row 2, so the opened list shows the
			// current default.
			ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null,null,MsgType.MSG_DEFAULTLW_STATECHANGED,null,null);
		}
		
		
		/// <summary>
		/// For the linetype combo, both groups of messages do the same thing. Bitmaps of all listed
		/// rows are released, and the list is collapsed to the single displayed linetype and
		/// selected, or left unselected when none is reported.
		/// </summary>
		private void linetype_MessageProcudureEvent(object sender, ZwWpfEventArgs e)
		{			
			ZwComboBox4LineType cbLT = sender as ZwComboBox4LineType;
			ZwWpfMessage message = (ZwWpfMessage)e.Data;
			
			switch (message.type)
			{
				case MsgType.MSG_APPLY_BUTTON_CLICK:
			    case MsgType.MSG_LINETYPE_CHANGED:				    
			    {			
					// Bitmaps are released before Clear, because after Clear the rows can no
					// longer be reached through Items.
					foreach (LineTypeInfo info in cbLT.Items)
					{
						if (info != null)
						{
							LineTypeNet.ReleaseBitmap(info);
						}
					}
					
			        cbLT.Items.Clear();
					
					LineTypeInfo current = LineTypeNet.GetDisplayLineType();
					int index = (current == null) ? -1 : cbLT.Items.Add(current);
					
					LineTypeNet.NeedSetValue = false;
					cbLT.SelectedIndex = index;
					LineTypeNet.NeedSetValue = true;
			     }
			     return;
			    case MsgType.MSG_DROPDOWN_BUTTON_OPENED:
			    case MsgType.MSG_SELECTSET_STATECHANGED:
			    case MsgType.MSG_LINETYPE_ALLREFRESH:
			    {
					foreach (LineTypeInfo info in cbLT.Items)
					{
						if (info != null)
						{
							LineTypeNet.ReleaseBitmap(info);
						}
					}
					
			        cbLT.Items.Clear();
					
					LineTypeInfo current = LineTypeNet.GetDisplayLineType();
					int index = (current == null) ? -1 : cbLT.Items.Add(current);
					
					LineTypeNet.NeedSetValue = false;
					cbLT.SelectedIndex = index;
					LineTypeNet.NeedSetValue = true;
			     }
				 return;
				default:break;
			}			
		}
		
		/// <summary>
		/// Applies the picked linetype to the selected objects, except during programmatic
		/// reselects.
		/// </summary>
		private void linetype_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{			
			ZwComboBox4LineType cbLT = sender as ZwComboBox4LineType;
			
			if (cbLT.SelectedItem == null)
				return;
			LineTypeInfo info = cbLT.SelectedItem as LineTypeInfo;
			if (LineTypeNet.NeedSetValue == true)
	    		LineTypeNet.SetLineTypeOfSelectedObjects(info);
		}
		
		//关闭线型下拉窗口
		private void linetype_DropDownClosed(object sender, EventArgs e)
		{
			Utils.SetFocusToDwgView();
			
			// Collapses the closed combo to the current linetype. LineTypeNet.ReleaseInfoList is
			// called before the current linetype is read again.
			ZwComboBox4LineType cbLT = sender as ZwComboBox4LineType;
			cbLT.Items.Clear();
			LineTypeNet.ReleaseInfoList();
			
			LineTypeInfo info = LineTypeNet.GetDisplayLineType();
			
			int index = (info == null ) ? -1 : cbLT.Items.Add(info);
			
			LineTypeNet.NeedSetValue = false;
	   		cbLT.SelectedIndex = index;
	   		LineTypeNet.NeedSetValue = true;
		}
		
		
		/// <summary>
		/// Builds the opened linetype list. The ByLayer, ByBlock and Continuous entries are
		/// identified by comparing ObjectIds with the drawing's own ids. All other linetypes are
		/// insertion-sorted by ToString, and the three special entries are then put in front in
		/// that order.
		/// </summary>
		private void linetype_DropDownOpened(object sender, EventArgs e)
		{
			EvnoTec.ZwCAD.DatabaseServices.Database dwg = ZwRibbonSupport.ZwDocNet.CurDwg();
						
			// Without an active drawing, there is nothing to compare ObjectIds against, so the
			// combo is left as it was.
			if (dwg == null)
				return;
				
			ZwComboBox4LineType cbLT = sender as ZwComboBox4LineType;
			
			foreach ( LineTypeInfo info in cbLT.Items )
			{
				if ( info != null )
		        	LineTypeNet.ReleaseBitmap(info);				
			}
			cbLT.Items.Clear();

			List<LineTypeInfo> infoArray = LineTypeNet.GetAllLineTypesFromDb();
			if (infoArray == null || infoArray.Count <= 0)
				return;
			
			LineTypeInfo byLayer = null;
			LineTypeInfo byBlock = null;
			LineTypeInfo continuous = null;
		
			foreach (LineTypeInfo info in infoArray)
			{
				// Rows whose ObjId is not an ObjectId are skipped entirely.
				if (info == null || info.ObjId as ObjectId? == null)
					continue;
					
				if (info.ObjId as ObjectId? == dwg.ByLayerLinetype)
					byLayer = info;
				else if (info.ObjId as ObjectId? == dwg.ByBlockLinetype)
					byBlock = info;
				else if (info.ObjId as ObjectId? == dwg.ContinuousLinetype)
					continuous = info;
				else 
				{
					if (cbLT.Items.IsEmpty)
						cbLT.Items.Add(info);
					else
					{
						// Walks the sorted rows to find the gap where info belongs. For rows "A",
						// "C" and info "B": at i = 0, "B" sorts after "A" and before "C", so it is
						// inserted at 1. Anything sorting after the last row is appended, and
						// anything not after row 0 goes first.
						for (int i = 0; i < cbLT.Items.Count; ++i)
						{
							if (info.ToString().CompareTo(cbLT.Items.GetItemAt(i).ToString()) > 0)
							{
								if (i == cbLT.Items.Count-1)
								{
									cbLT.Items.Add(info);
									break;
								}
								else if (info.ToString().CompareTo(cbLT.Items.GetItemAt(i+1).ToString()) < 0)
								{
									cbLT.Items.Insert(i + 1, info);
									break;
								}					
							}
							else if (i == 0)
							{
								cbLT.Items.Insert(0, info);
								break;
							}
						}
					}
				}
			}
					
			// Each Insert(0) pushes earlier inserts down. Inserting Continuous, then ByBlock, then
			// ByLayer leaves them in the order ByLayer, ByBlock, Continuous, followed by the
			// sorted rest.
			if (continuous != null)
				cbLT.Items.Insert(0, continuous);
			
			if (byBlock != null)
				cbLT.Items.Insert(0, byBlock);
			
			if (byLayer != null)
				cbLT.Items.Insert(0, byLayer);
			
			if (cbLT.Items.Count <= 0)
				return;
				
			LineTypeInfo current = LineTypeNet.GetDisplayLineType();
			
			// The current linetype is found with IndexOf. If it is not among the listed objects,
			// the result is -1 and nothing is selected.
			int index = (current == null ) ? -1 : 0;
			if ( index != -1 )
			{
				index = cbLT.Items.IndexOf(current);
			}
			
			LineTypeNet.NeedSetValue = false;
	   		cbLT.SelectedIndex = index;
	   		LineTypeNet.NeedSetValue = true;
	   	}
		
		private void linetype_DataUpdateEvent(object sender, ZwWpfEventArgs e)
		{			
			ZwRibbonSupport.ZwNetBase.ExecuteCommand("^C^C_LINETYPE");
		}
		
		/// <summary>
		/// Only LineTypeNet.ReleaseInfoList is called when the combo is destroyed. No per-row
		/// ReleaseBitmap runs here.
		/// </summary>
		private void cbLineType_DestroyEvent(Object sender, ZwWpfEventArgs e)
		{
			LineTypeNet.ReleaseInfoList();
		}
	}
}
