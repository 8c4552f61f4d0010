/*
 * Builds ribbon controls and handles their events: list controls for named views and viewports,
 * the workspace combo box on the quick-access toolbar, right-click add/remove menus for that
 * toolbar, and the undo/redo drop-downs. The factory methods read UID, Id and MinWidth from the
 * CuiObject and get a command from CreateCommand. Each wraps the inner control in a RalreLix
 * wrapper, registers it with the shared message center, and hooks handlers. Add/remove handlers
 * edit the toolbar of the context's first database and then rebuild the whole toolbar. Undo/redo
 * drop-downs rebuild their items from history each time they open, and each item's Tag carries its
 * list index.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using EvnoTec.Controls.ZwRibbon;
using ZwRibbonBase;
using ZwRibbonControls;
using RalreLix;
using ZwRibbonSupport;
using EvnoTec.ZwCAD.DatabaseServices;
using EvnoTec.ZwCAD.ApplicationServices;
using System.Windows.Interop;
using Microsoft.Win32.SafeHandles;

namespace RaltaRen
{
	public partial class RibbonMenuControlFactory : ZwRibbonBase.IRibbonElementFactory
	{
		/// <summary>
		/// Builds a list control for named views inside a RalreLix list wrapper, or returns null
		/// when data is null or the ribbon root does not exist yet.
		/// </summary>
		protected ZwRibbonBase.IWPFElement createAcNamedViewControl( CuiObject data, ZwRibbonBase.IWPFElement parentElm )
		{
			if( data == null )
				return null;

			string tag = data.Name;
			
			string Id=null;
			string UID = null;
			string MinWidth = null;
			ZwRibbonBase.ICommand cmd = null;

			if( UiCreator.sRibbonRootCtrl == null )
				return null;

			// The tooltip style comes from the second merged dictionary; a missing key yields
			// null, and the tooltip then keeps its default style.
			object oStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1][ "RibbonToolTipCustom" ];
			ToolTip toolTip = new ToolTip();
			if( oStyle != null )
			{
				toolTip.OverridesDefaultStyle = true;
				toolTip.Style = oStyle as Style;
			}

			// Only these two CUI types supply UID, Id and MinWidth; for any other Name all three
			// stay null.
			if( tag == "RibbonControl" )
			{
				RibbonControl tv = data as RibbonControl;
				UID = tv.UID;
				Id = tv.Id;
				MinWidth = tv.MinWidth;
			}
			else if( tag == "RibbonGalleryControl" )
			{
				RibbonGalleryControl tg = data as RibbonGalleryControl;
				UID = tg.UID;
				Id = tg.Id;
				MinWidth = tg.MinWidth;
			}

			cmd = CreateCommand( Id );

			ZwRibbonControls.ZwListBox4Visual viewList = new ZwRibbonControls.ZwListBox4Visual();
			RalreLix.ZwRibbonListBoxBase ctrl = new RalreLix.ZwRibbonListBoxBase( UID, parentElm, viewList );
			ctrl.Data = data;
			// An empty MinWidth gives the default 150, otherwise the text is parsed, e.g. "200"
			// becomes 200; non-numeric text makes Convert.ToInt32 throw FormatException.
			ctrl.Width = string.IsNullOrEmpty( MinWidth )==true?150:Convert.ToInt32(MinWidth);
			ctrl.Height = 75;
			ctrl.Margin = new Thickness( 4 );
			ctrl.Command = cmd;

			// The tooltip is bound to the command's tooltip data only when a command was found;
			// otherwise it is attached with no DataContext.
			if( cmd != null )
				toolTip.DataContext = cmd.Tooltip;

			ctrl.ToolTip = toolTip;

			// The list is registered with the message center and told which two messages to
			// accept, so it reacts to view-port changes and enable-state updates through
			// viewList_MessageProcudureEvent.
			ZwRibbonBase.ZwWpfHelp.m_MsgCenter.RegistObject( viewList, (int)ZwRibbonBase.MsgType.MSG_ChangeAnonViewPort, (int)ZwRibbonBase.MsgType.MSG_ControlEnable );
			viewList.SetRegMessage( (int)ZwRibbonBase.MsgType.MSG_ChangeAnonViewPort, (int)ZwRibbonBase.MsgType.MSG_ControlEnable );

			viewList.MessageProcudureEvent += viewList_MessageProcudureEvent;
			viewList.ItemClickEvent += this.viewList_ItemClickEvent;

			return ctrl;
		}

		/// <summary>
		/// Mirrors createAcNamedViewControl for the viewport list, with height 70, margin 1 and the
		/// viewport change/enable messages.
		/// </summary>
		protected IWPFElement createAcViewPortList( CuiObject data, IWPFElement parentElm )
		{
			if( data == null )
				return null;

			string tag = data.Name;

			string Id=null;
			string UID = null;
			string MinWidth = null;
			ZwRibbonBase.ICommand cmd = null;

			if( UiCreator.sRibbonRootCtrl == null )
				return null;

			object oStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1][ "RibbonToolTipCustom" ];
			ToolTip toolTip = new ToolTip();
			if( oStyle != null )
			{
				toolTip.OverridesDefaultStyle = true;
				toolTip.Style = oStyle as Style;
			}

			if( tag == "RibbonControl" )
			{
				RibbonControl tv = data as RibbonControl;
				UID = tv.UID;
				Id = tv.Id;
				MinWidth = tv.MinWidth;
			}
			else if( tag == "RibbonGalleryControl" )
			{
				RibbonGalleryControl tg = data as RibbonGalleryControl;
				UID = tg.UID;
				Id = tg.Id;
				MinWidth = tg.MinWidth;
			}

			cmd = CreateCommand( Id );

			ZwRibbonControls.ZwViewportList viewportList = new ZwRibbonControls.ZwViewportList();
			RalreLix.ZwRibbonListBoxBase ctrl = new RalreLix.ZwRibbonListBoxBase( UID, parentElm, viewportList );
			ctrl.Data = data;
			ctrl.Width = string.IsNullOrEmpty( MinWidth )==true?150:Convert.ToInt32(MinWidth);
			ctrl.Height = 70;
			ctrl.Margin = new Thickness( 1 );
			ctrl.Command = cmd;

			if( cmd != null )
				toolTip.DataContext = cmd.Tooltip;

			ctrl.ToolTip = toolTip;

			// These registrations route viewport-list change and enable messages to
			// viewport_MessageProcudureEvent, the same way the named-view list receives its own
			// messages.
			ZwRibbonBase.ZwWpfHelp.m_MsgCenter.RegistObject( viewportList, (int)ZwRibbonBase.MsgType.MSG_ViewportListChange, (int)ZwRibbonBase.MsgType.MSG_ViewportListEnable );
			viewportList.SetRegMessage( (int)ZwRibbonBase.MsgType.MSG_ViewportListChange, (int)ZwRibbonBase.MsgType.MSG_ViewportListEnable );

			viewportList.MessageProcudureEvent += viewport_MessageProcudureEvent;
			viewportList.ItemClickEvent += viewport_ItemClickEvent;

			return ctrl;
		}

		/// <summary>
		/// Creates the custom quick-access control for a standard toolbar item; only the workspace
		/// Ids build a control, and every other Id returns null.
		/// </summary>
		protected IWPFElement CreateQuickAccessCusCtrl( CuiObject data, ZwRibbonBase.IWPFElement parentElm )
		{
			ZwRibbonBase.IWPFElement rtObj = null;

			ToolTip toolTip = new ToolTip();
			QuickAccessToolbarStandardItem item = data as QuickAccessToolbarStandardItem;

			if( item == null )
				return null;

			if( UiCreator.sRibbonRootCtrl == null )
				return null;

			object oStyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1][ "RibbonToolTipCustom" ];
			if( oStyle != null )
			{
				toolTip.OverridesDefaultStyle = true;
				toolTip.Style = oStyle as Style;
			}

			string uid = item.UID;
			string Id = item.Id;
			ZwRibbonBase.ICommand cmd = CreateCommand( Id );


			switch( Id )
			{
				// Both Ids give a workspace combo box with a fixed width of 150 whose list is
				// filled and selected through the workspace load and selection messages.
				case "AcQATWorkspace":
				case "ID_QTWorkspace":
					{
						ZwRibbonControls.ZwComboBoxWorkSpace ctrl = new ZwRibbonControls.ZwComboBoxWorkSpace();
						RalreLix.ZwRibbonExpandComboBox rCtrl = new RalreLix.ZwRibbonExpandComboBox( uid, parentElm, ctrl );
						rCtrl.Data = data;
				
						rCtrl.Width = 150;
						rCtrl.Tag = rCtrl;
						rCtrl.Command = cmd;
			
						if( cmd != null )
							toolTip.DataContext = cmd.Tooltip;
			
						rCtrl.ToolTip = toolTip;
			
						ZwRibbonBase.ZwWpfHelp.m_MsgCenter.RegistObject( ctrl, (int)ZwRibbonBase.MsgType.MSG_WorkspaceLoadFinish, (int)ZwRibbonBase.MsgType.MSG_WorkspaceListSel );
						ctrl.SetRegMessage( (int)ZwRibbonBase.MsgType.MSG_WorkspaceLoadFinish, (int)ZwRibbonBase.MsgType.MSG_WorkspaceListSel );
						// Message handling and user selection go to separate handlers:
						// Cmbws_MessageProcudureEvent reacts to broadcasts, and
						// Cmbws_SelectionChanged to the user's choice.
						ctrl.MessageProcudureEvent += new ComboBoxBase.MessageProcudureHandle( this.Cmbws_MessageProcudureEvent );
						ctrl.SelectionChanged += this.Cmbws_SelectionChanged;
			
						rtObj = rCtrl;
						break;
					}
			}

			return rtObj;
		}

		/// <summary>
		/// Runs the command stored on the wrapper found in the sender's Tag, and does nothing when
		/// the Tag holds no wrapper.
		/// </summary>
		private void rBtn_Click( object sender, RoutedEventArgs e )
		{
			RalreLix.ZwWpfElement wpfElement = ( (FrameworkElement)sender ).Tag as RalreLix.ZwWpfElement;
			if( wpfElement == null )
				return;

			ZwRibbonBase.ICommand cmd = wpfElement.Command;
			if( cmd != null )
			{
				// CommandText is saved before Execute and written back afterwards, so any change
				// Execute makes to it does not carry over to the next click.
				string tstr = cmd.CommandText;
				cmd.Execute();
				cmd.CommandText = tstr;
			}

			e.Handled = true;
		
		}


		/// <summary>
		/// Handles a choice in a split button's menu: the button copies the item's tooltip parts
		/// and Tag, may take over its label or image, and then runs the item's command.
		/// </summary>
		private void splitItem_Click( object sender, RoutedEventArgs e )
		{
			RibbonApplicationMenuItem splitbutton_item = sender as RibbonApplicationMenuItem;
			// The item's logical parent is taken to be the split button, so an item hosted
			// anywhere else fails on the next line.
			EvnoTec.Controls.ZwRibbon.RibbonSplitButton splitButton = LogicalTreeHelper.GetParent( splitbutton_item ) as EvnoTec.Controls.ZwRibbon.RibbonSplitButton;
			splitButton.ToolTipTitle = splitbutton_item.ToolTipTitle;
			splitButton.ToolTipDescription = splitbutton_item.ToolTipDescription;
			splitButton.ToolTipFooterTitle = splitbutton_item.ToolTipFooterTitle;
			splitButton.ToolTipFooterDescription = splitbutton_item.ToolTipFooterDescription;
			splitButton.ToolTipFooterImageSource = splitbutton_item.ToolTipFooterImageSource;
			splitButton.Tag = splitbutton_item.Tag;

			RalreLix.ZwWpfElement wpfElement = ((FrameworkElement)sender).Tag as RalreLix.ZwWpfElement;
			if( wpfElement == null )
				return;

			ZwRibbonBase.ICommand cmd = wpfElement.Command;

			string  behavior=splitButton.GetValue( RalreLix.ZwDependencyProperty.BehaviorProperty) as string;
			// The three behavior names are compared case-insensitively; any other behavior leaves
			// label and image as they are, but the command still runs.
			if( 
				(string.Compare( behavior, "DropDownFollow", true )==0)||
				(string.Compare( behavior, "SplitFollow", true )==0)||
				(string.Compare( behavior, "SplitFollowStaticText", true )==0)
			  )
			{
				// SplitFollowStaticText keeps the button's label and only follows the image; the
				// other two also copy the header with carriage returns removed, e.g.
				// "Line\r\nTool" becomes "Line\nTool".
				if( (string.Compare(behavior, "SplitFollowStaticText", true)==0) == false)
				{
					if( splitButton.Label!= null )
					{
						string txt = splitbutton_item.Header as string;
						txt = txt.Replace("\r","");
						splitButton.Label=txt;
					}
				}
				
				// A button already showing a large image gets the item's image; otherwise its
				// small image is loaded from the CUI file that owns the item's data, using the
				// command's small image name.
				if( splitButton.LargeImageSource != null)
				{
					splitButton.LargeImageSource = splitbutton_item.ImageSource;
				}
				else
				{
					string cuiFileName = null;
					
					// CuiObject 클래스 타입으로 형변환(객체 저장 경로(Ribbon, Database))
					CuiObject pCuiObject = wpfElement.Data as CuiObject;
					if( pCuiObject != null )
						cuiFileName = GetCuiFileNameByObj( pCuiObject );

					splitButton.SmallImageSource = GetImageSource( pCuiObject.Database, cuiFileName, cmd.SmallCommandImage, false ); 
				}
			}

			cmd.Execute();

			e.Handled = true;
		}


		/// <summary>
		/// Rebuilds the quick-access toolbar for the database's current workspace with a new
		/// factory and UiCreator, and returns early when the ribbon root is not a CuiRibbon or
		/// there is no workspace.
		/// </summary>
		private void refreshQuickAccessToolbar( Database db )
		{
			CuiRibbon ribbon = UiCreator.sRibbonRootCtrl as CuiRibbon;
			if( ribbon != null )
			{
				Workspace ws = db.GetCurrentWorkSpace();
				if( ws == null )
					return;

				RibbonMenuControlFactory factory = new RibbonMenuControlFactory();
				UiCreator uiCreator = new UiCreator(db!=null?db.DatabaseSetContext:null);
				uiCreator.ControlFactory = factory;

				uiCreator.CreateQAToolBar( ws, ribbon._ribbon );

				// These broadcasts come after CreateQAToolBar so the newly created controls are
				// already registered and receive them. They then reload the workspace list and
				// bring standard items, toggle and state buttons and enable states up to date.
				ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSG_WorkspaceLoadFinish, null, null);
				ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSG_StandardItem, null, null);
				ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSG_QAT, null, null);
				ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSG_StateButtonValue, null, null);
				ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSG_ToggleButtonState, null, null);
				ZwRibbonBase.ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.MSG_ControlStateUpdate, null, null);
			}
		}

		/// <summary>
		/// The CuiObject in the menu item's Tag is appended through the toolbar of the context's
		/// first database rather than the object's own database. The rebuild happens only when that
		/// toolbar exists.
		/// </summary>
		private void item_AddQuickAccessToolbar_Click( object sender, RoutedEventArgs e )
		{
			EvnoTec.Controls.ZwRibbon.RibbonMenuItem item = sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;
			if( item == null )
				return;
			if( item.Tag != null )
			{
				//add the selected item to quickaccesstoolbar.
				CuiObject obj = item.Tag as CuiObject;
				if( obj != null )
				{
					Database db = obj.Database;
					if( db == null || db.DatabaseSetContext == null )
						return;

					Database first = db.DatabaseSetContext.FirstDatabase;
					if( first == null )
						return;
					QuickAccessToolbar qat = first.GetCurrentQuickAccessToolbar();
					if( qat != null )
					{
						// Passing -1 as the position argument; the toolbar is rebuilt right after
						// so the new item appears.
						qat.AddSubElement( obj, -1 );
						refreshQuickAccessToolbar( first );
					}
				}
			}
			e.Handled = true;
		}
		/// <summary>
		/// Counterpart of the add handler: removes the tagged CuiObject from the first database's
		/// toolbar and rebuilds it, with the same null checks.
		/// </summary>
		private void item_RemoveQuickAccessToolbar_Click( object sender, RoutedEventArgs e )
		{
			EvnoTec.Controls.ZwRibbon.RibbonMenuItem item = sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;
			if( item == null )
				return;
			if( item.Tag != null )
			{
				//remove the selected item from quickaccesstoolbar.
				CuiObject obj = item.Tag as CuiObject;
				if( obj != null )
				{
					Database db = obj.Database;
					if( db == null || db.DatabaseSetContext == null )
						return;

					Database first = db.DatabaseSetContext.FirstDatabase;
					if( first == null )
						return;
					QuickAccessToolbar qat = first.GetCurrentQuickAccessToolbar();
					if( qat != null )
					{
						qat.RemoveSubElement( obj );
						refreshQuickAccessToolbar( first );
					}
				}
			}
			e.Handled = true;
		}

		/// <summary>
		/// On mouse-button release over a ribbon control, builds and opens a one-item context menu
		/// that adds the control to the quick-access toolbar. Inside the toolbar's expand area, the
		/// item removes it instead.
		/// </summary>
		private void rBtn_Up( object sender, MouseButtonEventArgs e )
		{
			FrameworkElement fkElem = sender as FrameworkElement;
			if( fkElem == null )
				return;
			RalreLix.ZwWpfElement wpfElement = fkElem.Tag as RalreLix.ZwWpfElement;
			if( wpfElement == null )
				return;

			bool bAdd = true;
			RalreLix.ZwWpfElement wp = wpfElement.Parent as RalreLix.ZwWpfElement;
			// The parent wrapper's control type decides the mode: controls shown in the toolbar's
			// expand area get Remove, everything else gets Add.
			if( wp != null )
				if( wp.ControlType == ZwRibbonBase.EnumControlType.CT_QuickAccessToolbarExpand )
					bAdd = false;

			
			if( fkElem.ContextMenu != null )
				fkElem.ContextMenu = null;

			// A new menu is created on every release, so its enable state always reflects the
			// toolbar's current contents.
			fkElem.ContextMenu = new ContextMenu();
			EvnoTec.Controls.ZwRibbon.RibbonMenuItem menuItem = new EvnoTec.Controls.ZwRibbon.RibbonMenuItem();
			menuItem.MouseOverBackground = new System.Windows.Media.SolidColorBrush( System.Windows.Media.Color.FromRgb( ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.R, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.G, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.B ) );
			menuItem.MouseOverBorderBrush = new System.Windows.Media.SolidColorBrush( System.Windows.Media.Color.FromRgb( ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.R, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.G, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.B ) );
			if( bAdd == true )
			{
				menuItem.Tag = wpfElement.Data;
				menuItem.Header = ZwRibbonControls.RibbonControlResUtil.GetString("ID_RB2154");
				menuItem.Click += item_AddQuickAccessToolbar_Click;
				CuiObject obj = wpfElement.Data as CuiObject;
				if( obj != null )
				{
					if( obj.Name != null )
					{
						// The UID is read from whichever of the six button or control types the
						// object is. It is the key used to look the item up in the toolbar.
						string id = null;
						if( obj.Name == "RibbonButton" )
						{
							RibbonButton btn = obj as RibbonButton;
							if( btn != null )
								id = btn.UID;
						}
						else if( obj.Name == "RibbonSplitButton" )
						{
							RibbonSplitButton spbtn = obj as RibbonSplitButton;
							if( spbtn != null )
								id = spbtn.UID;
						}
						else if( obj.Name == "RibbonToggleButton" )
						{
							RibbonToggleButton tbtn = obj as RibbonToggleButton;
							if( tbtn != null )
								id = tbtn.UID;
						}
						else if( obj.Name == "RibbonCommandButton" )
						{
							RibbonCommandButton commandBtn = obj as RibbonCommandButton;
							if( commandBtn != null )
								id = commandBtn.UID;
						}
						else if( obj.Name == "RibbonControl" )
						{
							RibbonControl rctrl = obj as RibbonControl;
							if( rctrl != null )
								id = rctrl.UID;
						}
						else if( obj.Name == "RibbonGalleryControl" )
						{
							RibbonGalleryControl rgctrl = obj as RibbonGalleryControl;
							if( rgctrl != null )
								id = rgctrl.UID;
						}
						// In debug builds this flags any other CUI type, which leaves the id
						// empty; release builds carry on with the null id.
						System.Diagnostics.Debug.Assert( !string.IsNullOrEmpty( id ) );
						Database db = obj.Database;
						if( db != null )
						{
							QuickAccessToolbar qat = db.GetCurrentQuickAccessToolbar();
							if( qat != null )
							{
								// Add is disabled when the toolbar already holds an item with this
								// UID, which stops the same control from being added twice.
								if( qat.GetQuickAccessToolbarItemById(id) == null)
									menuItem.IsEnabled = true;
								else
									menuItem.IsEnabled = false;
							}
						}
					}
				}
			}
			else
			{
				menuItem.Tag = wpfElement.Data;
				menuItem.Header = ZwRibbonControls.RibbonControlResUtil.GetString( "ID_RB2156" );
				menuItem.Click += item_RemoveQuickAccessToolbar_Click;
			}
			fkElem.ContextMenu.Items.Add( menuItem );
			// The menu is opened at once and the event is marked handled so the release is not
			// processed further.
			fkElem.ContextMenu.IsOpen = true;
			e.Handled = true;
		}

		/// <summary>
		/// Highlights an undo/redo list from the top down to the hovered item. Items whose Tag
		/// index is below the hovered index get the select color, and the rest get the normal
		/// color. For example, hovering index 3 colors items 0–2; this matches the steps that
		/// clicking index 3 would undo.
		/// </summary>
		private void item_MouseEnter( object sender, System.Windows.Input.MouseEventArgs e )
		{
			// Tag holds the int index set by Add2Undo or Add2Redo, and the parent must be the
			// RibbonSplitButton they added the item to.
			int index = System.Convert.ToInt32( ( sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem ).Tag );
			if( ( sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem ).IsHighlighted == true )
			{
				SolidColorBrush brush_highlight = new SolidColorBrush();
				brush_highlight.Color = System.Windows.Media.Color.FromRgb( ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.R, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.G, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.B );

				SolidColorBrush brush_common = new SolidColorBrush();
				brush_common.Color = System.Windows.Media.Color.FromRgb( ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgColor.R, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgColor.G, ZwRibbonBase.ZwWpfHelp.mRibbonListCtrlItemBkgColor.B );
				foreach( object item in ( ( sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem ).Parent as EvnoTec.Controls.ZwRibbon.RibbonSplitButton ).Items )
				{
					EvnoTec.Controls.ZwRibbon.RibbonMenuItem tmp_item = item as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;

					if( System.Convert.ToInt32( tmp_item.Tag ) < index )
					{
						tmp_item.BorderBrush = brush_highlight;
						tmp_item.Background = brush_highlight;
					}
					else
					{
						tmp_item.BorderBrush = brush_common;
						tmp_item.Background = brush_common;
					}
				}
			}
		}

		/// <summary>
		/// Undoes every step up to and including the clicked item. Index 2 becomes a count of 3,
		/// sending "^C^C_.undo 3". The leading ^C^C cancels any command that is running first.
		/// </summary>
		private void ID_QTUndo_Click(object sender, RoutedEventArgs e)
		{
			var item = sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;
			if (item != null)
			{
				// for...Invoke Undo cmd.
				int nCount = (int)item.Tag + 1;
				// The Tag is overwritten with the count; the drop-down rebuilds its items with
				// fresh indexes each time it opens.
				item.Tag = nCount;
				ZwRibbonControls.CuiRibbon.wrapperObj.ExecuteCommand("^C^C_.undo " + item.Tag.ToString(), -1);
            }
			e.Handled=true;
		}

		/// <summary>
		/// Same as the undo handler but sends mredo with the count, e.g. index 0 sends "^C^C_.mredo
		/// 1".
		/// </summary>
		private void ID_QTRedo_Click(object sender, RoutedEventArgs e)
		{
			var item = sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;
			if (item != null)
			{
				// for...Invoke Redo cmd.
				int nCount = (int)item.Tag + 1;
				item.Tag = nCount;
				ZwRibbonControls.CuiRibbon.wrapperObj.ExecuteCommand("^C^C_.mredo " + item.Tag.ToString(), -1);
            }
			e.Handled=true;
		}

		/// <summary>
		/// Loads a preview image the first time the tooltip opens. Add2Undo and Add2Redo put an
		/// empty BitmapImage here, and once a stream is loaded later openings return early.
		/// </summary>
		private void OnUndoItemTooltipOpening(object sender, System.Windows.Controls.ToolTipEventArgs args)
		{
			var item = sender as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;
			var cmd = (item.Header as CommandInfo);

			if(item.ToolTipImageSource != null) 
			{
				if(item.ToolTipImageSource.GetType() == typeof(System.Windows.Media.Imaging.BitmapImage))
				{
					if((item.ToolTipImageSource as System.Windows.Media.Imaging.BitmapImage).StreamSource != null)
						return;
				}
			}
			System.Windows.Media.Imaging.BitmapImage bmpItemInternal = new System.Windows.Media.Imaging.BitmapImage();
			// Asks for a 480×300 snapshot of the drawing for the command's snapshot id; a zero
			// handle means no snapshot exists, and the tooltip keeps its empty placeholder.
			IntPtr hBitmap = EvnoTec.ZwCAD.ApplicationServices.Utilities.CreateUndoCommandSnapshot(cmd.iSnapshotId, 480, 300);

			if(System.IntPtr.Zero == hBitmap)
				return;

			// The native bitmap is copied into a BMP memory stream that WPF can decode. The stream
			// is rewound to position 0 before BeginInit, so decoding starts at the header.
			System.Drawing.Bitmap bmp = System.Drawing.Image.FromHbitmap(hBitmap);
			System.IO.Stream stm = new System.IO.MemoryStream();
			bmp.Save(stm, System.Drawing.Imaging.ImageFormat.Bmp);
			bmp.Dispose();
			stm.Position = 0;
			bmpItemInternal.BeginInit();
			bmpItemInternal.StreamSource = stm;
			bmpItemInternal.EndInit();

			item.ToolTipImageSource = bmpItemInternal;

			// The native handle is released only after the managed copy has been made, since
			// FromHbitmap reads from it.
			EvnoTec.ZwCAD.ApplicationServices.Utilities.ReleaseUndoCommandSnapshot(hBitmap);
		}

		/// <summary>
		/// Appends one undo history entry to the split button's menu with the shared redo/undo
		/// style; undoIndex becomes the Tag that the click and hover handlers read.
		/// </summary>
		private void Add2Undo( CommandInfo cmd, object sender, int undoIndex )
		{
			var item = new EvnoTec.Controls.ZwRibbon.RibbonMenuItem();

			//应用菜单格式调整。
			object style = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[ 1 ] ["RibbonMenuItem4RedoUndo"];
			item.OverridesDefaultStyle = true;
			item.Style = style as Style;

			item.MouseEnter += item_MouseEnter;
			item.Click += ID_QTUndo_Click;
			//应用菜单格式调整。

			item.Header = cmd;
			item.Tag = undoIndex;

			// A preview tooltip is set up only when the entry has a snapshot (id other than -1)
			// and snapshots are switched on; otherwise the item has no image tooltip.
			if( -1 != cmd.iSnapshotId
				&& EvnoTec.ZwCAD.ApplicationServices.Utilities .IsUndoSnapshotOn())
			{
				item.ToolTipImageSource = new System.Windows.Media.Imaging.BitmapImage ();
				item.ToolTipOpening += new System.Windows.Controls.ToolTipEventHandler(OnUndoItemTooltipOpening);
			}

			item.Margin = new System.Windows.Thickness(0);
			(sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton).Items.Add(item) ;
		}

		/// <summary>
		/// Redo twin of Add2Undo, wiring the click to ID_QTRedo_Click.
		/// </summary>
		private void Add2Redo( CommandInfo cmd, object sender, int redoIndex)
		{
			var item = new EvnoTec.Controls.ZwRibbon.RibbonMenuItem();

			//应用菜单格式调整。
			object style = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[ 1 ]["RibbonMenuItem4RedoUndo"];
			item.OverridesDefaultStyle = true;
			item.Style = style as Style;
			item.MouseEnter += item_MouseEnter;
			item.Click += ID_QTRedo_Click;
			//应用菜单格式调整。

			item.Header = cmd;
			item.Tag = redoIndex;
			item.Margin = new System.Windows.Thickness(0);
			if( -1 != cmd.iSnapshotId
				&& EvnoTec.ZwCAD.ApplicationServices.Utilities .IsUndoSnapshotOn())
			{
				item.ToolTipImageSource = new System.Windows.Media.Imaging.BitmapImage ();
				item.ToolTipOpening += new System.Windows.Controls.ToolTipEventHandler(OnUndoItemTooltipOpening);
			}

			(sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton).Items.Add(item) ;
		}
		/// <summary>
		/// Once the split button's template is applied, caps its drop-down popup at a height of 200
		/// and sets its text color from the ribbon title color.
		/// </summary>
		private void RedoUndo_Loaded(object sender, RoutedEventArgs e)
		{
			var rsb = sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton;

			var popup =rsb.Template.FindName("PART_Popup", rsb) as System.Windows.Controls.Primitives.Popup;
			if(popup != null)
				popup.MaxHeight = 200;

			// Regist style
			rsb.Foreground = new SolidColorBrush( System.Windows.Media.Color.FromRgb( ZwRibbonBase.ZwWpfHelp.mRibbonTitleForgColor.R,
					ZwRibbonBase.ZwWpfHelp.mRibbonTitleForgColor.G,
					ZwRibbonBase.ZwWpfHelp.mRibbonTitleForgColor.B ) );
			
		}

		/// <summary>
		/// Clears the menu and rebuilds it from the current undo history each time it opens, so
		/// list positions and Tag indexes always match the history order.
		/// </summary>
		private void ID_QTUndo_DropDownOpened(object sender, System.EventArgs e )
		{
			var rsb = sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton;
			rsb.Items.Clear();

			var lstCmd = RedoUndoNet.GetUndoHistory();
			for(int index = 0; index < lstCmd .Count; index++)
			{
				CommandInfo tagCmd =  new CommandInfo (lstCmd[index].globalName,
					lstCmd[index].localName,lstCmd[index].snapshotId);
				Add2Undo(tagCmd, rsb, index);
			}
		}

		/// <summary>
		/// Clicking the main part of the button undoes a single step.
		/// </summary>
		private void Undo_Click(object sender, RoutedEventArgs e)
		{
			CuiRibbon.wrapperObj.ExecuteCommand("^C^C_.undo 1", -1);
			e.Handled=true;
		}

		private void Redo_Click(object sender, RoutedEventArgs e)
		{
			CuiRibbon.wrapperObj.ExecuteCommand("^C^C_.mredo 1", -1);
			e.Handled=true;
		}

		/// <summary>
		/// Passes the undo button's enabled state on to RedoUndoNet whenever it changes.
		/// </summary>
		private void m_qtUndo_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var item = sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton;
			if(item != null)
			{
				RedoUndoNet.SetUndoEnabled(item.IsEnabled);
			}
		}
		
		private void m_qtRedo_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var item = sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton;
			if(item != null)
			{
				RedoUndoNet.SetRedoEnabled(item.IsEnabled);
			}
		}

		/// <summary>
		/// Redo counterpart of the undo drop-down; entries are rebuilt from the redo history in the
		/// order the history returns them.
		/// </summary>
		private void ID_QTRedo_DropDownOpened(object sender, System.EventArgs e )
		{
			var rsb = sender as EvnoTec.Controls.ZwRibbon.RibbonSplitButton;
			rsb.Items.Clear();

			var lstCmd = RedoUndoNet.GetRedoHistory();
			for(int index = 0; index < lstCmd .Count; index++)
			{
				CommandInfo tagCmd =  new CommandInfo (lstCmd[index].globalName,
						lstCmd[index].localName,lstCmd[index].snapshotId);
				Add2Redo(tagCmd, rsb, index);
			}
		}
	}
}
