/*
 * Holds a CUI workspace's ribbon menu in a settable property, null until assigned, with no other
 * logic.
 */
using ZwRibbonBase;

namespace RalreLix
{
    public class ZwCUIWorkSpace : ICUIWorkSpace
    {
        protected IRibbonMenu mRibbonMenu;
        public ZwCUIWorkSpace()
        { }
        public IRibbonMenu RibbonMenu
        {
            get
            {
                return mRibbonMenu;
            }
            set
            {
                mRibbonMenu = value;
            }
        }
    }
}
