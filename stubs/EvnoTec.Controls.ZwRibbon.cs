// Stand-in for the CAD host's ribbon control library (EvnoTec.Controls.ZwRibbon): each type hands
// on to the Microsoft ribbon control of the same name (System.Windows.Controls.Ribbon), which
// already has every member the ribbon module uses.
namespace EvnoTec.Controls.ZwRibbon
{
    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon
    {
    }

    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab
    {
    }

    public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup
    {
    }

    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton
    {
    }

    public class RibbonSplitButton : System.Windows.Controls.Ribbon.RibbonSplitButton
    {
    }

    public class RibbonToggleButton : System.Windows.Controls.Ribbon.RibbonToggleButton
    {
    }

    public class RibbonSeparator : System.Windows.Controls.Ribbon.RibbonSeparator
    {
    }

    public class RibbonQuickAccessToolBar : System.Windows.Controls.Ribbon.RibbonQuickAccessToolBar
    {
    }

    public class RibbonMenuItem : System.Windows.Controls.Ribbon.RibbonMenuItem
    {
    }

    public class RibbonApplicationMenuItem : System.Windows.Controls.Ribbon.RibbonApplicationMenuItem
    {
    }
}
