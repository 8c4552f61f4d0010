/*
 * Bundles a ribbon panel's WPF element with its panel source, so both travel together as one value
 * when a panel is built.
 */
using ZwRibbonBase;
using ZwRibbonSupport;

namespace RaltaRen
{
	/// <summary>
	/// 生成Panel时的参数信息
	/// </summary>
	public struct PanelData
	{
        public IWPFElement mPanelElm;
        public RibbonPanelSource mPanelSrc;
        public PanelData(IWPFElement panelElm, RibbonPanelSource panelSrc)
		{
            this.mPanelElm = panelElm;
            this.mPanelSrc = panelSrc;
		}
	}
}
