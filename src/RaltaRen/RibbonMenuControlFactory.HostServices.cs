/*
 * Holds the static state that the menu-driven ribbon element factory shares. This part defines an
 * application menu item type that suppresses its own context menu, and a set of resource and
 * drawing-setting helper objects. Every static here is created once, when the factory type
 * initializes, and is then shared by every factory instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZwRibbonBase;
using ZwRibbonSupport;
using ZwRibbonControls;
using EvnoTec.Controls.ZwRibbon;


namespace RaltaRen
{
	/// <summary>
	/// 根据菜单生成界面元素的类工厂
	/// </summary>
	public partial class RibbonMenuControlFactory : IRibbonElementFactory
	{
		public class RibbonApplicationContextMenuItem : RibbonApplicationMenuItem
		{
			static RibbonApplicationContextMenuItem()
			{
				// Registered once for the type; passing true makes the handler run even for an
				// already handled event, so every instance marks context menu opening as handled.
				EventManager.RegisterClassHandler(typeof(RibbonApplicationContextMenuItem), ContextMenuOpeningEvent, new ContextMenuEventHandler(OnContextMenuOpeningThunk), true);
			}
			private static void OnContextMenuOpeningThunk(object sender, ContextMenuEventArgs e)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Built once with the language short name current at type initialization, so a later
		/// language change does not reach this instance.
		/// </summary>
		protected static SupportResourceUtil mSupportResDll = new SupportResourceUtil(ZwWpfHelp.m_sCurLanguageShortName);
		#region 创建界面资源数据
		//图层
		static ZwLayerNet LayerNet = new ZwLayerNet();
		//颜色
		static ZwColorNet ColorNet = new ZwColorNet();
		//线宽
		static ZwLineWeightNet LineWeightNet = new ZwLineWeightNet();
		//线型
		static ZwLineTypeNet LineTypeNet = new ZwLineTypeNet();
		//文字样式
		static ZwTextStyleNet TextStyleNet = new ZwTextStyleNet();
		//字体大小
		static ZwFontSizeNet FontSizeNet = new ZwFontSizeNet();
		//标注样式
		static ZwDimStyleNet DimStyleNet = new ZwDimStyleNet();
		//多重引线样式
		static ZwMleaderStyleNet MLStyleNet = new ZwMleaderStyleNet();
		//表格样式
		static zwTableStyleNet tblStyleNet = new zwTableStyleNet();
		//坐标系
		static ZwUCSNet UcsNet = new ZwUCSNet();
		//直观样式
		static ZwVisualStyleNet VisStyleNet = new ZwVisualStyleNet();
		//平面视口边线显示类型
		static ZwCirclSideNet CircleSideNet = new ZwCirclSideNet();
		//命名视图
		static ZwViewNet ViewNet = new ZwViewNet();
		//视口
		static ZwViewportNet ViewportNet = new ZwViewportNet();
		//重做撤销
		public static ZwRedoUndoNet RedoUndoNet = new ZwRedoUndoNet();
		#endregion
		
	}
}
