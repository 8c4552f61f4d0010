/*
 * Wraps a CuiRibbon element as a tree node whose children are the ribbon tabs, and drives tab
 * lookup, selection, contextual tabs, theming and the hidden state. Tabs are identified by an int
 * handle, the GetHashCode of a tab's Data object (for the selected tab, of its WPF tab's Tag), and
 * 0 stands for no tab. Contextual tabs come from the RibbonTabSelectors of the RaltaRen.Database
 * held in Data. getTabByHandle builds them on demand, either as stand-alone tabs flagged
 * isContextTab or as panels merged into the current tab and recorded in its
 * ContextTabsHandleMerged list. hideRibbonMenu and restoreRibbonMenu work as a pair around
 * mCurTabHandleCached, and UpdateUIStyle copies the ZwWpfHelp colour fields into the ribbon's
 * resource dictionaries before restyling children and title-bar buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ZwRibbonSupport;
using ZwRibbonControls;
using ZwRibbonBase;

namespace RalreLix
{
    /// <summary>
    /// Implements both the ribbon-menu and the element interfaces by forwarding element state and
    /// child management to mElmData. The menu's tabs are exactly its child elements, so every tab
    /// operation below goes through that one child list.
    /// </summary>
    public class ZwRibbonMenu : IRibbonMenu, IWPFElement
    {
        /// <summary>
        /// Holds the uid, control type, parent, wrapped FrameworkElement, command, context menu and
        /// child list. All child and tab methods delegate to it, so it is the only store of the tab
        /// collection.
        /// </summary>
        protected WpfElementData mElmData;
        /// <summary>
        /// Payload exposed through Data. The contextual-tab lookups treat it as a RaltaRen.Database
        /// and return 0, false or null when it is null or of any other type.
        /// </summary>
        protected object mData;
        /// <summary>
        /// Handle of the tab to go back to after hiding. hideRibbonMenu stores CurrentTab here,
        /// removeRibbonContextTab and hideRibbonContextTab read it, and the CurrentTab setter
        /// updates it whenever a selection succeeds.
        /// </summary>
        protected int mCurTabHandleCached = 0;
        protected Dictionary<FrameworkElement, EvnoTec.Controls.ZwRibbon.RibbonGroup> mCmdList = new Dictionary<FrameworkElement, EvnoTec.Controls.ZwRibbon.RibbonGroup>();

        public ZwRibbonMenu(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
        {
            // The control type is fixed to CONTROL_RIBBONMENU. The frameworkElm passed here is
            // what _ribbon later casts, so it must be a CuiRibbon for any of the ribbon-level
            // methods to act.
            mElmData = new WpfElementData(uid, EnumControlType.CONTROL_RIBBONMENU, parentElm, frameworkElm);
        }


        /// <summary>
        /// Null when the wrapped element is not a CuiRibbon, and every method that touches the WPF
        /// ribbon checks this first and then does nothing. Its own _ribbon member is the inner
        /// Ribbon control that carries the tabs, the quick-access toolbar and the application menu.
        /// </summary>
        public CuiRibbon _ribbon
        {
            get
            {
                return this.FrameworkElm as CuiRibbon;
            }
        }
        #region interface IWPFELement
        public FrameworkElement FrameworkElm
        {
            get { return mElmData.FrameworkElm; }
        }
        public EnumControlType ControlType
        {
            get
            {
                return mElmData.ControlType;
            }
        }
        public ICommand Command
        {
            get { return mElmData.Command; }
            set { mElmData.Command = value; }
        }
        public DGUpdateData UPDelegate
        {
            get { return null; }
            set { }
        }
        public string UID
        {
            get { return mElmData.UID; }
        }
        public IWPFElement Parent
        {
            get { return mElmData.Parent; }
        }
        /// <summary>
        /// Public access to mCurTabHandleCached. Setting it selects nothing; it only changes which
        /// tab later hide and restore calls go back to.
        /// </summary>
        public int CurTabHandleCached
        {
            get
            {
                return mCurTabHandleCached;
            }
            set
            {
                mCurTabHandleCached = value;
            }
        }
        public void RefreshData()
        {
        }

        /// <summary>
        /// Re-applies the current theme colours in this order: resource keys in the ribbon's merged
        /// dictionaries, each child tab's own UpdateUIStyle, the quick-access items, the
        /// application menu resources, the title-bar buttons and finally a redraw. Returns at once
        /// when there is no child list or the element is not a CuiRibbon. With fewer than three
        /// merged dictionaries only the dictionary writes are skipped; the rest still runs.
        /// </summary>
        public virtual void UpdateUIStyle()
        {
            if (this.ChildElements == null)
                return;
            if (this._ribbon == null)
                return;

            // Merged dictionaries 1 and 2 are written to by index, so the ribbon's resources must
            // keep their order and hold at least three merged dictionaries.
            if (_ribbon.Resources != null && _ribbon.Resources.MergedDictionaries.Count > 2)
            {
                // Every Color here is built with FromRgb from the R, G and B of a ZwWpfHelp field,
                // so alpha is always 255 and any alpha the field carries is not used. Each brush
                // is a new instance, so the previous theme's brushes are replaced rather than
                // changed in place.
                SolidColorBrush ribbonMenuBackgroundBkg = new SolidColorBrush();
                Color menuBackgroundColor = Color.FromRgb(ZwWpfHelp.mRibbonMenuBkgColor.R, ZwWpfHelp.mRibbonMenuBkgColor.G, ZwWpfHelp.mRibbonMenuBkgColor.B);
                ribbonMenuBackgroundBkg.Color = menuBackgroundColor;

                SolidColorBrush ribbonMenuForegroundBrush = new SolidColorBrush();
                Color menuForegroundColor = Color.FromRgb(ZwWpfHelp.mRibbonMenuForgColor.R, ZwWpfHelp.mRibbonMenuForgColor.G, ZwWpfHelp.mRibbonMenuForgColor.B);
                ribbonMenuForegroundBrush.Color = menuForegroundColor;

                SolidColorBrush ribbonTitleForegroundBrush = new SolidColorBrush();
                ribbonTitleForegroundBrush.Color = Color.FromRgb(ZwWpfHelp.mRibbonTitleForgColor.R, ZwWpfHelp.mRibbonTitleForgColor.G, ZwWpfHelp.mRibbonTitleForgColor.B);

                SolidColorBrush ribbonTitleBackgroundBkg = new SolidColorBrush();
                ribbonTitleBackgroundBkg.Color = Color.FromRgb(ZwWpfHelp.mRibbonTitleBkgColor.R, ZwWpfHelp.mRibbonTitleBkgColor.G, ZwWpfHelp.mRibbonTitleBkgColor.B);

                //menu border
                Color menuBorderHoverColor = Color.FromRgb(ZwWpfHelp.mRibbonMenuBorderHoverHLBkgColor.R, ZwWpfHelp.mRibbonMenuBorderHoverHLBkgColor.G, ZwWpfHelp.mRibbonMenuBorderHoverHLBkgColor.B);

                // application button
                SolidColorBrush ribbonAppMenubackgroundBkg = new SolidColorBrush();
                ribbonAppMenubackgroundBkg.Color = Color.FromRgb(ZwWpfHelp.mRibbonApplicationButtonBkgColor.R, ZwWpfHelp.mRibbonApplicationButtonBkgColor.G, ZwWpfHelp.mRibbonApplicationButtonBkgColor.B);

                SolidColorBrush ribbonAppMenubackgroundBorder = new SolidColorBrush();
                ribbonAppMenubackgroundBorder.Color = Color.FromRgb(ZwWpfHelp.mRibbonApplicationButtonBorderBkgColor.R, ZwWpfHelp.mRibbonApplicationButtonBorderBkgColor.G, ZwWpfHelp.mRibbonApplicationButtonBorderBkgColor.B);

                SolidColorBrush ribbonAppIconBkgBrush = new SolidColorBrush();
                ribbonAppIconBkgBrush.Color = Color.FromRgb(ZwWpfHelp.mRibbonAppIconBkgColor.R, ZwWpfHelp.mRibbonAppIconBkgColor.G, ZwWpfHelp.mRibbonAppIconBkgColor.B);

                SolidColorBrush ribbonAppIconBkgSelBrush = new SolidColorBrush();
                ribbonAppIconBkgSelBrush.Color = Color.FromRgb(ZwWpfHelp.mRibbonAppIconBkgSelectColor.R, ZwWpfHelp.mRibbonAppIconBkgSelectColor.G, ZwWpfHelp.mRibbonAppIconBkgSelectColor.B);

                SolidColorBrush ribbonAppIconBkgHoverBrush = new SolidColorBrush();
                ribbonAppIconBkgHoverBrush.Color = Color.FromRgb(ZwWpfHelp.mRibbonAppIconBkgHoverColor.R, ZwWpfHelp.mRibbonAppIconBkgHoverColor.G, ZwWpfHelp.mRibbonAppIconBkgHoverColor.B);

                SolidColorBrush ribbonAppIconBorderBkgBrush = new SolidColorBrush();
                ribbonAppIconBorderBkgBrush.Color = Color.FromRgb(ZwWpfHelp.mRibbonAppIconBorderColor.R, ZwWpfHelp.mRibbonAppIconBorderColor.G, ZwWpfHelp.mRibbonAppIconBorderColor.B);

                SolidColorBrush ribbonScrollSliderBkgColor = new SolidColorBrush();
                ribbonScrollSliderBkgColor.Color = Color.FromRgb(ZwWpfHelp.mRibbonMenuBkgGrayColor.R, ZwWpfHelp.mRibbonMenuBkgGrayColor.G, ZwWpfHelp.mRibbonMenuBkgGrayColor.B);

                // Tooltips reuse the menu's own background and foreground colours rather than
                // separate theme fields, so they always match the menu body.
                SolidColorBrush ribbonToolTipBkgColor = new SolidColorBrush();
                ribbonToolTipBkgColor.Color = menuBackgroundColor;

                SolidColorBrush ribbonToolTipForgColor = new SolidColorBrush();
                ribbonToolTipForgColor.Color = menuForegroundColor;

                // Dictionary 1 receives only the tooltip keys and dictionary 2 receives all the
                // rest. Assigning through the indexer adds a key that is absent and replaces one
                // that is already present.
                ResourceDictionary dict1 = _ribbon.Resources.MergedDictionaries[1];
                if (dict1 != null)
                {
                    dict1["RibbonToolTipBackground"] = ribbonToolTipBkgColor;
                    dict1["RibbonToolTipForeground"] = ribbonToolTipForgColor;
                }

                ResourceDictionary dict2 = _ribbon.Resources.MergedDictionaries[2];
                if (dict2 != null)
                {
                    // ribbonStyle
                    dict2["RibbonBackground"] = ribbonMenuBackgroundBkg;
                    dict2["RibbonForeground"] = ribbonMenuForegroundBrush;
                    // The same brush object serves as both the ribbon background and the ribbon
                    // border, so the border always takes the menu background colour.
                    dict2["RibbonBorderBrush"] = ribbonMenuBackgroundBkg;

                    // ribbon tab
                    dict2["RibbonTabHeaderBarBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBkgColor.R, ZwWpfHelp.mRibbonTabCaptionBkgColor.G, ZwWpfHelp.mRibbonTabCaptionBkgColor.B));
                    dict2["RibbonTitleBarBackground"] = ribbonTitleBackgroundBkg;
                    // The header bar and the individual tab headers get separate brush instances
                    // built from the same tab caption colour.
                    dict2["RibbonTabHeaderBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBkgColor.R, ZwWpfHelp.mRibbonTabCaptionBkgColor.G, ZwWpfHelp.mRibbonTabCaptionBkgColor.B));
                    dict2["RibbonTabHeaderHoverBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBorderHoverColor.R, ZwWpfHelp.mRibbonTabCaptionBorderHoverColor.G, ZwWpfHelp.mRibbonTabCaptionBorderHoverColor.B));
                    dict2["RibbonTabHeaderSelectedBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBkgSelectColor.R, ZwWpfHelp.mRibbonTabCaptionBkgSelectColor.G, ZwWpfHelp.mRibbonTabCaptionBkgSelectColor.B));
                    dict2["RibbonTabHeaderSelectedBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBorderSelectColor.R, ZwWpfHelp.mRibbonTabCaptionBorderSelectColor.G, ZwWpfHelp.mRibbonTabCaptionBorderSelectColor.B));
                    // Separate foreground keys for normal and selected headers let the selected
                    // tab's caption colour differ from the other tabs.
                    dict2["RibbonTabHeaderForeground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionForgColor.R, ZwWpfHelp.mRibbonTabCaptionForgColor.G, ZwWpfHelp.mRibbonTabCaptionForgColor.B));
                    dict2["RibbonTabHeaderSelectedForeground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionForgSelectedColor.R, ZwWpfHelp.mRibbonTabCaptionForgSelectedColor.G, ZwWpfHelp.mRibbonTabCaptionForgSelectedColor.B));
                    dict2["RibbonTabHeaderBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBorderColor.R, ZwWpfHelp.mRibbonTabCaptionBorderColor.G, ZwWpfHelp.mRibbonTabCaptionBorderColor.B));
                    dict2["RibbonTabHeaderHoverBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBkgHoverColor.R, ZwWpfHelp.mRibbonTabCaptionBkgHoverColor.G, ZwWpfHelp.mRibbonTabCaptionBkgHoverColor.B));
                    // The outer line stroke reuses the selected-header border colour, and on the
                    // next line the inner selected border reuses the header hover background.
                    // These two keys follow those settings and have no theme fields of their own.
                    dict2["RibbonTabOuterLineStroke"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBorderSelectColor.R, ZwWpfHelp.mRibbonTabCaptionBorderSelectColor.G, ZwWpfHelp.mRibbonTabCaptionBorderSelectColor.B));
                    dict2["TabInnerBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabCaptionBkgHoverColor.R, ZwWpfHelp.mRibbonTabCaptionBkgHoverColor.G, ZwWpfHelp.mRibbonTabCaptionBkgHoverColor.B));

                    // ribbon group
                    dict2["RibbonGroupBorderBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabPaneBkgColor.R, ZwWpfHelp.mRibbonTabPaneBkgColor.G, ZwWpfHelp.mRibbonTabPaneBkgColor.B));
                    dict2["RibbonGroupBorderSeperatorBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabPaneBorderColor.R, ZwWpfHelp.mRibbonTabPaneBorderColor.G, ZwWpfHelp.mRibbonTabPaneBorderColor.B));
                    // The group label area uses the column-bottom colours. The label border shares
                    // the pane border colour with the group separator.
                    dict2["RibbonGroupBorderLabelBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabColumnBottomBkgColor.R, ZwWpfHelp.mRibbonTabColumnBottomBkgColor.G, ZwWpfHelp.mRibbonTabColumnBottomBkgColor.B));
                    dict2["RibbonGroupBorderLabelBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabPaneBorderColor.R, ZwWpfHelp.mRibbonTabPaneBorderColor.G, ZwWpfHelp.mRibbonTabPaneBorderColor.B));
                    dict2["RibbonGroupBorderLabelSeperatorBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabColumnBottomBorderColor.R, ZwWpfHelp.mRibbonTabColumnBottomBorderColor.G, ZwWpfHelp.mRibbonTabColumnBottomBorderColor.B));
                    dict2["RibbonGroupForeground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTabPaneForgColor.R, ZwWpfHelp.mRibbonTabPaneForgColor.G, ZwWpfHelp.mRibbonTabPaneForgColor.B));


                    // ribbon application menu button
                    dict2["RibbonApplicationMenuBackground"] = ribbonAppMenubackgroundBkg;
                    dict2["RibbonApplicationMenuBorderBrush"] = ribbonAppMenubackgroundBorder;
                    // The main application icon has normal, selected and hover backgrounds, each
                    // taken from its own theme field.
                    dict2["RibbonAppMainIconBackground"] = ribbonAppIconBkgBrush;
                    dict2["RibbonAppMainIconBackgroundSel"] = ribbonAppIconBkgSelBrush;
                    dict2["RibbonAppMainIconBackgroundHover"] = ribbonAppIconBkgHoverBrush;
                    dict2["RibbonAppMainIconBorderBrush"] = ribbonAppIconBorderBkgBrush;

                    // Hover border for pane buttons. The pressed and checked backgrounds below
                    // share one select colour, so a checked button is drawn like a held-down one.
                    dict2["RibbonButtonHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonPaneIconBtnBorderHoverColor.R, ZwWpfHelp.mRibbonPaneIconBtnBorderHoverColor.G, ZwWpfHelp.mRibbonPaneIconBtnBorderHoverColor.B));
                    dict2["RibbonButtonHoverBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonPaneIconBtnBkgHoverColor.R, ZwWpfHelp.mRibbonPaneIconBtnBkgHoverColor.G, ZwWpfHelp.mRibbonPaneIconBtnBkgHoverColor.B));
                    dict2["RibbonButtonDownBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonPaneIconBtnBkgSelectColor.R, ZwWpfHelp.mRibbonPaneIconBtnBkgSelectColor.G, ZwWpfHelp.mRibbonPaneIconBtnBkgSelectColor.B));
                    dict2["RibbonButtonCheckedBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonPaneIconBtnBkgSelectColor.R, ZwWpfHelp.mRibbonPaneIconBtnBkgSelectColor.G, ZwWpfHelp.mRibbonPaneIconBtnBkgSelectColor.B));
                    // Normal pane buttons use their own background field, separate from the hover
                    // and pressed colours above.
                    dict2["RibbonButtonNormalBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonPaneIconBtnBkgColor.R, ZwWpfHelp.mRibbonPaneIconBtnBkgColor.G, ZwWpfHelp.mRibbonPaneIconBtnBkgColor.B));
                    // The title-bar minimize and maximize buttons use the Sys keys, and both
                    // highlight-border keys take the same hover border colour. Only the close
                    // button gets its own hover and pressed backgrounds.
                    dict2["SysButtonNormalBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBkgColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBkgColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBkgColor.B));
                    dict2["SysButtonDownBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBkgSelectColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBkgSelectColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBkgSelectColor.B));
                    dict2["SysButtonHoverBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBkgHoverColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBkgHoverColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBkgHoverColor.B));
                    dict2["SysButtonDownBorder"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBorderSelectColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderSelectColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderSelectColor.B));
                    dict2["SysButtonHighlightBorder"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBorderHoverColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderHoverColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderHoverColor.B));
                    dict2["SysButtonHoverHighlightBorder"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBorderHoverColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderHoverColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderHoverColor.B));
                    dict2["SysButtonNormalBorder"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleMinMaxBtnBorderColor.R, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderColor.G, ZwWpfHelp.mRibbonTitleMinMaxBtnBorderColor.B));
                    dict2["CloseButtonHoverBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleCloseBtnBkgHoverColor.R, ZwWpfHelp.mRibbonTitleCloseBtnBkgHoverColor.G, ZwWpfHelp.mRibbonTitleCloseBtnBkgHoverColor.B));
                    dict2["CloseButtonDownBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonTitleCloseBtnBkgSelectColor.R, ZwWpfHelp.mRibbonTitleCloseBtnBkgSelectColor.G, ZwWpfHelp.mRibbonTitleCloseBtnBkgSelectColor.B));

                    dict2["RibbonTitleBarForeground"] = ribbonTitleForegroundBrush;
                    // This key receives a plain Color rather than a brush, unlike most entries, so
                    // whatever reads it must accept a Color.
                    dict2["ShadowBrush"] = menuBorderHoverColor;

                    // ribbon control
                    // edit ctrl
                    dict2["EditCtrlForegBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonEditCtrlForgColor.R, ZwWpfHelp.mRibbonEditCtrlForgColor.G, ZwWpfHelp.mRibbonEditCtrlForgColor.B));
                    dict2["EditCtrlBkgBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonEditCtrlBkgColor.R, ZwWpfHelp.mRibbonEditCtrlBkgColor.G, ZwWpfHelp.mRibbonEditCtrlBkgColor.B));
                    dict2["EditCtrlBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonEditCtrlBorderColor.R, ZwWpfHelp.mRibbonEditCtrlBorderColor.G, ZwWpfHelp.mRibbonEditCtrlBorderColor.B));
                    dict2["EditCtrlBorderHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonEditCtrlBorderHoverColor.R, ZwWpfHelp.mRibbonEditCtrlBorderHoverColor.G, ZwWpfHelp.mRibbonEditCtrlBorderHoverColor.B));
                    dict2["EditCtrlBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonEditCtrlBorderSelectColor.R, ZwWpfHelp.mRibbonEditCtrlBorderSelectColor.G, ZwWpfHelp.mRibbonEditCtrlBorderSelectColor.B));
                    // list ctrl
                    dict2["ListCtrlForegBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlForgColor.R, ZwWpfHelp.mRibbonListCtrlForgColor.G, ZwWpfHelp.mRibbonListCtrlForgColor.B));
                    dict2["ListCtrlBkgBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBkgColor.R, ZwWpfHelp.mRibbonListCtrlBkgColor.G, ZwWpfHelp.mRibbonListCtrlBkgColor.B));
                    dict2["ListCtrlBkgHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBkgHoverColor.R, ZwWpfHelp.mRibbonListCtrlBkgHoverColor.G, ZwWpfHelp.mRibbonListCtrlBkgHoverColor.B));
                    dict2["ListCtrlBkgSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBkgSelectColor.R, ZwWpfHelp.mRibbonListCtrlBkgSelectColor.G, ZwWpfHelp.mRibbonListCtrlBkgSelectColor.B));
                    dict2["ListCtrlBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBorderColor.R, ZwWpfHelp.mRibbonListCtrlBorderColor.G, ZwWpfHelp.mRibbonListCtrlBorderColor.B));
                    dict2["ListCtrlBorderHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBorderHoverColor.R, ZwWpfHelp.mRibbonListCtrlBorderHoverColor.G, ZwWpfHelp.mRibbonListCtrlBorderHoverColor.B));
                    dict2["ListCtrlBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBorderSelectColor.R, ZwWpfHelp.mRibbonListCtrlBorderSelectColor.G, ZwWpfHelp.mRibbonListCtrlBorderSelectColor.B));
                    // Next to the brush keys, the list and combo controls also get raw Color
                    // entries built from the same fields, for resources that need a Color rather
                    // than a Brush.
                    dict2["ListCtrlBkgColor"] = Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBkgColor.R, ZwWpfHelp.mRibbonListCtrlBkgColor.G, ZwWpfHelp.mRibbonListCtrlBkgColor.B);
                    dict2["ListCtrlBorderColor"] = Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBorderColor.R, ZwWpfHelp.mRibbonListCtrlBorderColor.G, ZwWpfHelp.mRibbonListCtrlBorderColor.B);
                    dict2["ListItemForegBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemForgColor.R, ZwWpfHelp.mRibbonListCtrlItemForgColor.G, ZwWpfHelp.mRibbonListCtrlItemForgColor.B));
                    dict2["ListItemBkgBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgColor.B));
                    dict2["ListItemBkgHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.B));
                    dict2["ListItemBkgSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.B));
                    dict2["ListItemBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBorderColor.R, ZwWpfHelp.mRibbonListCtrlItemBorderColor.G, ZwWpfHelp.mRibbonListCtrlItemBorderColor.B));
                    dict2["ListItemBorderHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.R, ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.G, ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.B));
                    dict2["ListItemBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBorderSelectColor.R, ZwWpfHelp.mRibbonListCtrlItemBorderSelectColor.G, ZwWpfHelp.mRibbonListCtrlItemBorderSelectColor.B));
                    // combo ctrl
                    dict2["ComboCtrlForegBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrForgColor.R, ZwWpfHelp.mRibbonComboCtrForgColor.G, ZwWpfHelp.mRibbonComboCtrForgColor.B));
                    dict2["ComboCtrlBkgBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBkgColor.R, ZwWpfHelp.mRibbonComboCtrBkgColor.G, ZwWpfHelp.mRibbonComboCtrBkgColor.B));
                    dict2["ComboCtrlBkgHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBkgHoverColor.R, ZwWpfHelp.mRibbonComboCtrBkgHoverColor.G, ZwWpfHelp.mRibbonComboCtrBkgHoverColor.B));
                    dict2["ComboCtrlBkgSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBkgSelectColor.R, ZwWpfHelp.mRibbonComboCtrBkgSelectColor.G, ZwWpfHelp.mRibbonComboCtrBkgSelectColor.B));
                    dict2["ComboCtrlBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBorderColor.R, ZwWpfHelp.mRibbonComboCtrBorderColor.G, ZwWpfHelp.mRibbonComboCtrBorderColor.B));
                    dict2["ComboCtrlBorderHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBorderHoverColor.R, ZwWpfHelp.mRibbonComboCtrBorderHoverColor.G, ZwWpfHelp.mRibbonComboCtrBorderHoverColor.B));
                    dict2["ComboCtrlBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBorderSelectColor.R, ZwWpfHelp.mRibbonComboCtrBorderSelectColor.G, ZwWpfHelp.mRibbonComboCtrBorderSelectColor.B));
                    dict2["ComboItemForegBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemForgColor.R, ZwWpfHelp.mRibbonComboItemForgColor.G, ZwWpfHelp.mRibbonComboItemForgColor.B));
                    dict2["ComboItemBkgBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemBkgColor.R, ZwWpfHelp.mRibbonComboItemBkgColor.G, ZwWpfHelp.mRibbonComboItemBkgColor.B));
                    dict2["ComboItemBkgHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemBkgHoverColor.R, ZwWpfHelp.mRibbonComboItemBkgHoverColor.G, ZwWpfHelp.mRibbonComboItemBkgHoverColor.B));
                    dict2["ComboItemBkgSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemBkgSelectColor.R, ZwWpfHelp.mRibbonComboItemBkgSelectColor.G, ZwWpfHelp.mRibbonComboItemBkgSelectColor.B));
                    dict2["ComboItemBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemBorderColor.R, ZwWpfHelp.mRibbonComboItemBorderColor.G, ZwWpfHelp.mRibbonComboItemBorderColor.B));
                    dict2["ComboItemBorderHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemBorderHoverColor.R, ZwWpfHelp.mRibbonComboItemBorderHoverColor.G, ZwWpfHelp.mRibbonComboItemBorderHoverColor.B));
                    dict2["ComboItemBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboItemBorderSelectColor.R, ZwWpfHelp.mRibbonComboItemBorderSelectColor.G, ZwWpfHelp.mRibbonComboItemBorderSelectColor.B));
                    dict2["ComboCtrlBkgColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBkgColor.R, ZwWpfHelp.mRibbonComboCtrBkgColor.G, ZwWpfHelp.mRibbonComboCtrBkgColor.B);
                    dict2["ComboCtrlBorderColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBorderColor.R, ZwWpfHelp.mRibbonComboCtrBorderColor.G, ZwWpfHelp.mRibbonComboCtrBorderColor.B);
                    dict2["ComboCtrlBorderHoverColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboCtrBorderHoverColor.R, ZwWpfHelp.mRibbonComboCtrBorderHoverColor.G, ZwWpfHelp.mRibbonComboCtrBorderHoverColor.B);
                    dict2["ComboCtrlForegColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboCtrForgColor.R, ZwWpfHelp.mRibbonComboCtrForgColor.G, ZwWpfHelp.mRibbonComboCtrForgColor.B);
                    dict2["ComboItemBkgColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboItemBkgColor.R, ZwWpfHelp.mRibbonComboItemBkgColor.G, ZwWpfHelp.mRibbonComboItemBkgColor.B);
                    dict2["ComboItemBorderColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboItemBorderColor.R, ZwWpfHelp.mRibbonComboItemBorderColor.G, ZwWpfHelp.mRibbonComboItemBorderColor.B);
                    dict2["ComboItemBorderHoverColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboItemBorderHoverColor.R, ZwWpfHelp.mRibbonComboItemBorderHoverColor.G, ZwWpfHelp.mRibbonComboItemBorderHoverColor.B);
                    dict2["ComboItemForegColor"] = Color.FromRgb(ZwWpfHelp.mRibbonComboItemForgColor.R, ZwWpfHelp.mRibbonComboItemForgColor.G, ZwWpfHelp.mRibbonComboItemForgColor.B);
                    dict2["ListItemBorderColor"] = Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBorderColor.R, ZwWpfHelp.mRibbonListCtrlItemBorderColor.G, ZwWpfHelp.mRibbonListCtrlItemBorderColor.B);
                    dict2["ListCtrlBorderColor"] = Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBorderColor.R, ZwWpfHelp.mRibbonListCtrlBorderColor.G, ZwWpfHelp.mRibbonListCtrlBorderColor.B);
                    dict2["ListCtrlBkgColor"] = Color.FromRgb(ZwWpfHelp.mRibbonListCtrlBkgColor.R, ZwWpfHelp.mRibbonListCtrlBkgColor.G, ZwWpfHelp.mRibbonListCtrlBkgColor.B);
                    //skinable ctrl
                    dict2["ScrollSliderBkgBrush"] = ribbonScrollSliderBkgColor;
                    // The scroll slider background reuses the gray menu brush built above, and its
                    // border uses the button border colour.
                    dict2["ScrollSliderBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonButtonBorderBkgColor.R, ZwWpfHelp.mRibbonButtonBorderBkgColor.G, ZwWpfHelp.mRibbonButtonBorderBkgColor.B));
                    // The combo drop-down parts get their own foreground, background and border
                    // colours for the normal, hover and selected states.
                    dict2["ComboDropDownForegBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownForgColor.R, ZwWpfHelp.mRibbonComboDropDownForgColor.G, ZwWpfHelp.mRibbonComboDropDownForgColor.B));
                    dict2["ComboDropDownBkgBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownBkgColor.R, ZwWpfHelp.mRibbonComboDropDownBkgColor.G, ZwWpfHelp.mRibbonComboDropDownBkgColor.B));
                    dict2["ComboDropDownBkgHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownBkgHoverColor.R, ZwWpfHelp.mRibbonComboDropDownBkgHoverColor.G, ZwWpfHelp.mRibbonComboDropDownBkgHoverColor.B));
                    dict2["ComboDropDownBkgSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownBkgSelectColor.R, ZwWpfHelp.mRibbonComboDropDownBkgSelectColor.G, ZwWpfHelp.mRibbonComboDropDownBkgSelectColor.B));
                    dict2["ComboDropDownBorderBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownBorderColor.R, ZwWpfHelp.mRibbonComboDropDownBorderColor.G, ZwWpfHelp.mRibbonComboDropDownBorderColor.B));
                    dict2["ComboDropDownBorderHoverBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownBorderHoverColor.R, ZwWpfHelp.mRibbonComboDropDownBorderHoverColor.G, ZwWpfHelp.mRibbonComboDropDownBorderHoverColor.B));
                    dict2["ComboDropDownBorderSelBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonComboDropDownBorderSelectColor.R, ZwWpfHelp.mRibbonComboDropDownBorderSelectColor.G, ZwWpfHelp.mRibbonComboDropDownBorderSelectColor.B));
                }
            }

            // The children are the tab elements. Each one restyles its own subtree, and null
            // entries are skipped.
            foreach (IWPFElement childElement in ChildElements)
            {
                if (childElement != null)
                    childElement.UpdateUIStyle();
            }

            if (_ribbon != null)
            {
                if (this._ribbon._ribbon != null)
                {
                    if (this._ribbon._ribbon.QuickAccessToolBar != null)
                    {
                        // Quick-access items are not children of this element, so each is reached
                        // through the ZwWpfElement stored in its Tag. Items without such a Tag
                        // keep their old style.
                        foreach (FrameworkElement element in this._ribbon._ribbon.QuickAccessToolBar.Items)
                        {
                            if (element != null)
                            {
                                ZwWpfElement elm = element.Tag as ZwWpfElement;
                                if (elm != null)
                                    elm.UpdateUIStyle();
                            }
                        }
                    }

                    // application menu
                    if (this._ribbon._ribbon.ApplicationMenu != null)
                    {
                        // The application menu gets its own local resources. The list-item select,
                        // hover and hover-border colours drive its entries, and both
                        // control-background keys take the button background colour.
                        this._ribbon._ribbon.ApplicationMenu.Resources["ItemSelected"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgSelectColor.B));

                        this._ribbon._ribbon.ApplicationMenu.Resources["ItemMouseOver"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.R, ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.G, ZwWpfHelp.mRibbonListCtrlItemBkgHoverColor.B));

                        this._ribbon._ribbon.ApplicationMenu.Resources["ItemMouseOverBorder"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.R, ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.G, ZwWpfHelp.mRibbonListCtrlItemBorderHoverColor.B));

                        this._ribbon._ribbon.ApplicationMenu.Resources["RibbonBackground"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonMenuBkgColor.R, ZwWpfHelp.mRibbonMenuBkgColor.G, ZwWpfHelp.mRibbonMenuBkgColor.B));

                        this._ribbon._ribbon.ApplicationMenu.Resources["ControlBackgroundColor"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonButtonBkgColor.R, ZwWpfHelp.mRibbonButtonBkgColor.G, ZwWpfHelp.mRibbonButtonBkgColor.B));

                        this._ribbon._ribbon.ApplicationMenu.Resources["CustomControlBackgroundColorBrush"] = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonButtonBkgColor.R, ZwWpfHelp.mRibbonButtonBkgColor.G, ZwWpfHelp.mRibbonButtonBkgColor.B));
                    }
                }

                //userRecent
                if (ZwUCHelp.UserRecent != null)
                {
                    // UserRecent and UserOpen are restyled only when they are the concrete
                    // ZwUCRecent and ZwUCOpen types; any other object is left alone.
                    ZwUCRecent userRecent = ZwUCHelp.UserRecent as ZwUCRecent;
                    if (userRecent != null)
                        userRecent.UpdateUIStyle();
                }

                //userOpen
                if (ZwUCHelp.UserOpen != null)
                {
                    ZwUCOpen userOpen = ZwUCHelp.UserOpen as ZwUCOpen;
                    if (userOpen != null)
                        userOpen.UpdateUIStyle();
                }

                //close btn
                if (ZwUCHelp.m_pCloseButton != null)
                    ZwUCHelp.m_pCloseButton.Foreground = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonMenuForgColor.R, ZwWpfHelp.mRibbonMenuForgColor.G, ZwWpfHelp.mRibbonMenuForgColor.B));
                // All title-bar buttons take the menu foreground colour, and each gets a separate
                // brush instance.
                if (ZwUCHelp.m_pCollapsedBtn != null)
                    ZwUCHelp.m_pCollapsedBtn.Foreground = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonMenuForgColor.R, ZwWpfHelp.mRibbonMenuForgColor.G, ZwWpfHelp.mRibbonMenuForgColor.B));
                if (ZwUCHelp.m_SysMenuBtn != null)
                    ZwUCHelp.m_SysMenuBtn.Foreground = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonMenuForgColor.R, ZwWpfHelp.mRibbonMenuForgColor.G, ZwWpfHelp.mRibbonMenuForgColor.B));
                if (ZwUCHelp.m_pSkinButton != null)
                    ZwUCHelp.m_pSkinButton.Foreground = new SolidColorBrush(Color.FromRgb(ZwWpfHelp.mRibbonMenuForgColor.R, ZwWpfHelp.mRibbonMenuForgColor.G, ZwWpfHelp.mRibbonMenuForgColor.B));

                // Forces the ribbon to redraw once all resources and child styles have been
                // updated.
                FrameworkElm.InvalidateVisual();
            }
        }

        #region interface IWPFElement_MenuCustom
        public object Data
        {
            get
            {
                return mData;
            }
            set
            {
                mData = value;
            }
        }

        /// <summary>
        /// Adding, finding and removing children go straight to mElmData. The tab methods further
        /// down are thin wrappers over these.
        /// </summary>
        public IWPFElement AddChildElement(IWPFElement child)
        {
            return this.mElmData.AddChildElement(child);
        }

        public IWPFElement GetChildElement(string uid)
        {
            return this.mElmData.GetChildElement(uid);
        }

        public IWPFElement RemoveChildElement(string uid)
        {
            return this.mElmData.RemoveChildElement(uid);
        }

        public IWPFElement RemoveChildElement(IWPFElement wpfElm)
        {
            return this.mElmData.RemoveChildElement(wpfElm);
        }

        public void ClearAllChildElement()
        {
            this.mElmData.ClearAllChildElement();
        }

        /// <summary>
        /// The same sequence as Tabs. Its enumeration order is what GetTabByIndex counts along.
        /// </summary>
        public System.Collections.IEnumerable ChildElements
        {
            get
            {
                return this.mElmData.ChildElements;
            }
        }


        public int NumbOfChildren
        {
            get
            {
                return this.mElmData.NumbOfChildren;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Tabs and children are the same collection, so the tab count is the child count.
        /// </summary>
        public int TabCounts
        {
            get
            {
                return NumbOfChildren;
            }
        }
        public FrameworkElement ParentFrameworkElm
        {
            get
            {
                if (Parent == null)
                    return null;
                else
                    return Parent.FrameworkElm;
            }
        }

        /// <summary>
        /// Walks the child sequence, skips nIndex entries and returns the next one. For example,
        /// nIndex 2 skips two children and returns the third. An index below 0, or at or above
        /// TabCounts, returns null without walking.
        /// </summary>
        public IWPFElement GetTabByIndex(int nIndex)
        {
            if (nIndex >= 0 && nIndex < TabCounts)
            {
                int i = 0;
                IWPFElement tabSource = null;
                foreach (IWPFElement child in this.mElmData.ChildElements)
                {
                    if (i < nIndex)
                        ++i;
                    else
                    {
                        tabSource = child;
                        break;
                    }
                }

                return tabSource;
            }

            return null;
        }
        public IWPFElement GetTabByID(string uid)
        {
            return this.mElmData.GetChildElement(uid);
        }
        /// <summary>
        /// Compares TabName with lName, ignoring case under the current culture, and returns the
        /// first ZwRibbonTabSource that matches. Children of other types are passed over, and the
        /// result is null when nothing matches.
        /// </summary>
        public IWPFElement GetTabByName(string lName)
        {
            foreach (IWPFElement child in mElmData.ChildElements)
            {
                if (child != null)
                {
                    ZwRibbonTabSource tabSource = child as ZwRibbonTabSource;
                    if (tabSource != null)
                    {
                        if (tabSource.TabName.Equals(lName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return tabSource;
                        }
                    }
                }
            }

            return null;
        }
        public IWPFElement AddTab(IWPFElement tabElm)
        {
            return this.AddChildElement(tabElm);
        }
        /// <summary>
        /// Resolves the index first and then removes that element by reference. Returns the removed
        /// element, or null with nothing removed when the index is out of range.
        /// </summary>
        public IWPFElement RemoveTabByIndex(int nIndex)
        {
            IWPFElement tabSource = GetTabByIndex(nIndex);
            if (tabSource != null)
            {
                this.RemoveChildElement(tabSource);
            }
            return tabSource;
        }
        public IWPFElement RemoveTabByID(string uid)
        {
            return this.RemoveChildElement(uid);
        }
        /// <summary>
        /// Removes only the first tab whose name matches; any later tab with the same name stays.
        /// </summary>
        public IWPFElement RemoveTabByName(string lName)
        {
            IWPFElement tabSource = GetTabByName(lName);
            if (tabSource != null)
            {
                this.RemoveChildElement(tabSource);
            }

            return tabSource;
        }
        public IWPFElement RemoveTab(IWPFElement tabElm)
        {
            return this.RemoveChildElement(tabElm);
        }

        /// <summary>
        /// The same sequence as ChildElements. hasTabHandle, getTabByHandle, the CurrentTab setter
        /// and the context-tab helpers iterate it.
        /// </summary>
        public System.Collections.IEnumerable Tabs
        {
            get
            {
                return this.mElmData.ChildElements;
            }
        }


        public System.Windows.Controls.MenuItem ContextMenu
        {
            get
            {
                return this.mElmData.ContextMenu;
            }
            set
            {
                this.mElmData.ContextMenu = value;
            }
        }

        #region ToolsFunc

        /// <summary>
        /// Depth-first search for the first usable icon under element. Containers (group,
        /// StackPanel, Grid) return the first child that yields an image, and leaf buttons return
        /// their large image. The type checks are tried in order and the first match decides; any
        /// other type, or a container with no imaged child, gives null.
        /// </summary>
        public static ImageSource GetIconFromFirstItem(FrameworkElement element)
        {
            ImageSource buttonIcon = null;

            if (element is EvnoTec.Controls.ZwRibbon.RibbonGroup)
            {
                foreach (FrameworkElement child in (element as EvnoTec.Controls.ZwRibbon.RibbonGroup).Items)
                {
                    buttonIcon = GetIconFromFirstItem(child);
                    if (buttonIcon != null)
                        break;
                }
            }
            else if (element is System.Windows.Controls.StackPanel)
            {
                foreach (FrameworkElement child in (element as System.Windows.Controls.StackPanel).Children)
                {
                    buttonIcon = GetIconFromFirstItem(child);
                    if (buttonIcon != null)
                        break;
                }
            }
            else if (element is EvnoTec.Controls.ZwRibbon.RibbonSplitButton)
            {
                // A split button's own large image takes priority. Its items are searched only
                // when it has none.
                if ((element as EvnoTec.Controls.ZwRibbon.RibbonSplitButton).LargeImageSource != null)
                {
                    buttonIcon = (element as EvnoTec.Controls.ZwRibbon.RibbonSplitButton).LargeImageSource;
                }
                else
                {
                    foreach (FrameworkElement child in (element as EvnoTec.Controls.ZwRibbon.RibbonSplitButton).Items)
                    {
                        buttonIcon = GetIconFromFirstItem(child);
                        if (buttonIcon != null)
                            break;
                    }
                }
            }
            else if (element is EvnoTec.Controls.ZwRibbon.RibbonApplicationMenuItem)
            {
                // Application menu items contribute their ImageSource directly, with no fallback.
                buttonIcon = (element as EvnoTec.Controls.ZwRibbon.RibbonApplicationMenuItem).ImageSource;
            }
            else if (element is EvnoTec.Controls.ZwRibbon.RibbonButton)
            {
                // When a button has no large image, the image named by its command's
                // SmallCommandImage is loaded at 32 by 32. It comes from the CUIX file of the
                // database behind the button's CuiObject data, if there is one.
                buttonIcon = (element as EvnoTec.Controls.ZwRibbon.RibbonButton).LargeImageSource;

                if (buttonIcon == null)
                {
                    ZwWpfElement zwWpfElement = (element as EvnoTec.Controls.ZwRibbon.RibbonButton).Tag as ZwWpfElement;
                    // Without a ZwWpfElement tag that carries a command, there is nothing to load
                    // and the result stays null.
                    if (zwWpfElement != null && zwWpfElement.Command != null)
                    {
                        ZwRibbonBase.ICommand command = zwWpfElement.Command;

                        string commandSmallImage = command.SmallCommandImage;

                        RaltaRen.Database database = null;
                        string dataPath = string.Empty;

                        if (zwWpfElement.Data != null)
                        {
                            RaltaRen.CuiObject cuiObj = zwWpfElement.Data as RaltaRen.CuiObject;
                            if (cuiObj != null)
                                database = cuiObj.Database;
                            if (database != null)
                                dataPath = cuiObj.Database.CuixFilePathName;
                        }

                        object imageObj = RaltaRen.UiCreatorResUtil.GetImageFromFile(database,
                                                                                    dataPath,
                                                                                    commandSmallImage,
                                                                                    new System.Drawing.Size(32, 32));

                        // The as-cast yields null when the loader returns something that is not an
                        // ImageSource, so buttonIcon can still end up null.
                        if (imageObj != null)
                            buttonIcon = imageObj as ImageSource;
                    }
                }
            }
            else if (element is System.Windows.Controls.Grid)
            {
                foreach (FrameworkElement child in (element as System.Windows.Controls.Grid).Children)
                {
                    buttonIcon = GetIconFromFirstItem(child);
                    if (buttonIcon != null)
                        break;
                }
            }
            else if (element is System.Windows.Controls.Image)
            {
                buttonIcon = (element as System.Windows.Controls.Image).Source;

                if (buttonIcon != null)
                {
                    // A 16-pixel-high image whose source text lacks the ZWRIBBON_16_ marker and
                    // whose Tag is a string is reloaded at 32 by 32 under the name held in the
                    // Tag. If that load fails, the original source is kept. Every other image
                    // source is returned as it is.
                    if (!buttonIcon.ToString().Contains("ZWRIBBON_16_") && buttonIcon.Height == 16 && element.Tag is string)
                    {
                        RaltaRen.Database database = null;
                        string dataPath = string.Empty;

                        ZwWpfElement zwWpfElement = element.Tag as ZwWpfElement;

                        if (zwWpfElement != null && zwWpfElement.Data != null)
                        {
                            RaltaRen.CuiObject cuiObj = zwWpfElement.Data as RaltaRen.CuiObject;
                            if (cuiObj != null)
                                database = cuiObj.Database;
                            if (database != null)
                                dataPath = cuiObj.Database.CuixFilePathName;
                        }

                        object imageObj = RaltaRen.UiCreatorResUtil.GetImageFromFile(database,
                                                                                        dataPath,
                                                                                        element.Tag.ToString(),
                                                                                        new System.Drawing.Size(32, 32));

                        if (imageObj != null)
                        {
                            buttonIcon = imageObj as ImageSource;
                        }
                        else
                        {
                            buttonIcon = (element as System.Windows.Controls.Image).Source;
                        }
                    }
                    else
                        buttonIcon = (element as System.Windows.Controls.Image).Source;
                }
            }
            else if (element is EvnoTec.Controls.ZwRibbon.RibbonToggleButton)
            {
                // Toggle buttons contribute only their large image; there is no fallback load.
                buttonIcon = (element as EvnoTec.Controls.ZwRibbon.RibbonToggleButton).LargeImageSource;
            }

            return buttonIcon;
        }

        /// <summary>
        /// The handle is the GetHashCode of the named tab's Data, the same value that hasTabHandle
        /// and getTabByHandle compare against. Returns 0 when there are no tabs, no tab has that
        /// name, or the matching tab has no Data.
        /// </summary>
        public int getTabHandle(string tabDisplayName)
        {
            if (Tabs == null || TabCounts == 0)
                return 0;

            IWPFElement tabSource = GetTabByName(tabDisplayName);
            if (tabSource == null)
                return 0;
            ZwRibbonTabSource zwTabSource = tabSource as ZwRibbonTabSource;
            if (zwTabSource == null || zwTabSource.Data == null)
                return 0;
            return zwTabSource.Data.GetHashCode();
        }
        /// <summary>
        /// Returns the handle of the tab shown for a given context. The "Ac" rule name is tried
        /// first and the "Zenvelix" name only when the first yields 0, so a configuration that
        /// defines either name works. An enum value not listed here yields 0.
        /// </summary>
        public int getTabHandle(RibbonContextTab contextTab)
        {
            int value = 0;
            string primaryName = string.Empty;
            string secondaryName = string.Empty;
            // Each case sets a pair of rule names that differ only by prefix. Both names go to
            // GetContextualTabGroupHandleByName, which matches them against the selectors' Rule
            // text ignoring case.
            switch (contextTab)
            {
                case RibbonContextTab.XREF_SELECTED:
                    primaryName = "AcXrefSelected";
                    secondaryName = "ZwXrefSelected";
                    break;

                case RibbonContextTab.TABLE_CELL_SELECTED:
                    primaryName = "AcTableCellSelected";
                    secondaryName = "ZwTableCellSelected";
                    break;

                case RibbonContextTab.REF_EIDT:
                    primaryName = "AcRefEditInProgress";
                    secondaryName = "ZwRefEditInProgress";
                    break;

                case RibbonContextTab.TEXT_EDITOR:
                    primaryName = "AcTextEditorInProgress";
                    secondaryName = "ZwTextEditorInProgress";
                    break;

                case RibbonContextTab.BLOCK_EDITOR:
                    primaryName = "AcBlockEditorInProgress";
                    secondaryName = "ZwBlockEditorInProgress";
                    break;

                case RibbonContextTab.PDFUNDERLAY_SELECTED:
                    primaryName = "AcPdfUnderlaySelected";
                    secondaryName = "ZwPdfUnderlaySelected";
                    break;

                case RibbonContextTab.DWFUNDERLAY_SELECTED:
                    primaryName = "AcDwfUnderlaySelected";
                    secondaryName = "ZwDwfUnderlaySelected";
                    break;

                case RibbonContextTab.DWGCOMPARE_ENABLED:
                    primaryName = "AcDWGCompareEnabled";
                    secondaryName = "ZwDWGCompareEnabled";
                    break;
            }

            if (!string.IsNullOrEmpty(primaryName))
            {
                // A 0 from the first lookup means no selector with that rule resolved to a tab
                // source, and only then is the second name tried. For example, for TEXT_EDITOR, if
                // no rule equals AcTextEditorInProgress, then ZwTextEditorInProgress is looked up.
                value = GetContextualTabGroupHandleByName(primaryName);

                if (value == 0)
                {
                    value = GetContextualTabGroupHandleByName(secondaryName);
                }
            }

            return value;
        }
        /// <summary>
        /// Checks built tabs first by the hash of their Data, then falls back to the selectors in
        /// the database, so a contextual tab that is defined but not yet built still counts. With
        /// no tabs at all it returns false before consulting the selectors.
        /// </summary>
        public bool hasTabHandle(int tabHandle)
        {
            if (Tabs == null || TabCounts == 0)
                return false;

            foreach (IWPFElement child in Tabs)
            {
                if (child != null)
                {
                    ZwRibbonTabSource tabSource = child as ZwRibbonTabSource;
                    if (tabSource != null)
                    {
                        if (tabSource.Data != null
                            && tabSource.Data.GetHashCode() == tabHandle)
                        {
                            return true;
                        }
                    }
                }
            }

            return hasContextualTabGroupHandle(tabHandle);
        }
        /// <summary>
        /// Order matters. Stand-alone context tabs are removed first, which also reselects the
        /// cached tab, and then merged panels are stripped from the cached tab. This relies on
        /// mCurTabHandleCached being set, as hideRibbonMenu does just before calling it.
        /// </summary>
        public void hideRibbonContextTab()
        {
            if (Tabs == null || TabCounts == 0)
                return;

            //remove not merged display context tab
            removeRibbonContextTab();

            //cut off the merged display context tab
            hideRibbonContextTabGroup(mCurTabHandleCached);
        }
        /// <summary>
        /// Removes merged context panels from the tab with the given handle and clears its merge
        /// record. Stand-alone context tabs and tabs not currently showing merged content are left
        /// alone, and the lookup here never creates a tab.
        /// </summary>
        public void hideRibbonContextTabGroup(int tabHandle)
        {
            if (tabHandle == 0)
                return;

            if (Tabs == null || TabCounts == 0)
                return;

            IWPFElement retWpfElm = getTabByHandle(tabHandle, false/*try to find in contexttabs hash list*/);
            if (retWpfElm == null)
            {
                return;
            }

            ZwRibbonTabSource tabSource = retWpfElm as ZwRibbonTabSource;
            if (tabSource == null)
            {
                return;
            }

            // A stand-alone context tab has no host panels to strip; removeRibbonContextTab
            // removes such tabs instead.
            if (tabSource.isContextTab)
                return;

            if (!tabSource.isMergedDisplay)
                return;

            if (tabSource.ChildElements != null)
            {
                // Panels are collected first and removed afterwards, so the child sequence is not
                // changed while it is being enumerated. Only panels flagged isMergedDisplay are
                // taken, and the tab's own panels stay.
                List<ZwRibbonPanelSource> childPanels = new List<ZwRibbonPanelSource>();

                foreach (IWPFElement child in tabSource.ChildElements)
                {
                    if (child != null)
                    {
                        ZwRibbonPanelSource contextPanel = child as ZwRibbonPanelSource;
                        if (contextPanel != null && contextPanel.isMergedDisplay)
                            childPanels.Add(contextPanel);
                    }
                }

                int nCurPanelCount = childPanels.Count;

                for (int i = 0; i < nCurPanelCount; ++i)
                {
                    ZwRibbonPanelSource panelSource = childPanels[i];
                    if (panelSource != null)
                    {
                        tabSource.RemoveChildElement(panelSource);
                    }
                }
            }
            // Clearing the handle list lets getTabByHandle and processContexTabGroup merge the
            // same context group into this tab again later. While a handle stays listed, both of
            // them treat the group as already present and do not build it.
            tabSource.ContextTabsHandleMerged.Clear();
            tabSource.isMergedDisplay = false;
        }
        public int CurrentTab
        {
            // Reads the WPF ribbon's selected item and returns the hash of that RibbonTab's Tag.
            // Returns 0 when there is no CuiRibbon, nothing is selected, the selection is not a
            // RibbonTab, or it has no Tag.
            get
            {
                CuiRibbon ribbon = _ribbon;
                if (ribbon != null && ribbon._ribbon != null)
                {
                    EvnoTec.Controls.ZwRibbon.Ribbon rib = ribbon._ribbon;
                    if (rib.SelectedItem != null && rib.SelectedItem is EvnoTec.Controls.ZwRibbon.RibbonTab)
                    {
                        EvnoTec.Controls.ZwRibbon.RibbonTab tab = rib.SelectedItem as EvnoTec.Controls.ZwRibbon.RibbonTab;
                        if (tab != null && tab.Tag != null)
                        {
                            return tab.Tag.GetHashCode();
                        }
                    }
                }

                return 0;
            }
            // Selects the first tab whose Data is a RaltaRen.RibbonTabSource hashing to value and
            // whose element is a RibbonTab, then records value in mCurTabHandleCached. When
            // nothing matches, neither the selection nor the cache changes.
            set
            {
                if (Tabs != null)
                {
                    foreach (IWPFElement child in Tabs)
                    {
                        if (child != null)
                        {
                            ZwRibbonTabSource tabSource = child as ZwRibbonTabSource;
                            if (tabSource != null)
                            {

                                if (tabSource.Data != null && tabSource.FrameworkElm != null)
                                {
                                    RaltaRen.RibbonTabSource cuiTab = tabSource.Data as RaltaRen.RibbonTabSource;
                                    if (cuiTab != null)
                                    {
                                        EvnoTec.Controls.ZwRibbon.RibbonTab selTab = tabSource.FrameworkElm as EvnoTec.Controls.ZwRibbon.RibbonTab;

                                        if (selTab != null && cuiTab.GetHashCode() == value)
                                        {
                                            selTab.IsSelected = true;
                                            mCurTabHandleCached = value;
                                            return;
                                        }
                                    }
                                }

                            }
                        }
                    }


                }
            }
        }
        /// <summary>
        /// True only for a stand-alone context tab that already exists and whose RibbonTab is
        /// Visible. Merged context groups, ordinary tabs, Collapsed or Hidden tabs and handle 0 all
        /// give false. The lookup passes false, so it never creates the tab.
        /// </summary>
        public bool isContextTabVisible(int tabHandle)
        {
            if (tabHandle == 0)
                return false;

            IWPFElement retWpfElm = getTabByHandle(tabHandle, false/*try to find in contexttabs hash list*/);
            if (retWpfElm == null)
            {
                return false;
            }

            ZwRibbonTabSource tabSource = retWpfElm as ZwRibbonTabSource;
            if (tabSource == null)
            {
                return false;
            }

            if (tabSource.isContextTab)
            {
                if (tabSource.Data == null || tabSource.FrameworkElm == null)
                    return false;

                EvnoTec.Controls.ZwRibbon.RibbonTab wpfTab = tabSource.FrameworkElm as EvnoTec.Controls.ZwRibbon.RibbonTab;
                if (wpfTab == null)
                {
                    return false;
                }

                if (wpfTab.Visibility == Visibility.Visible)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Shows and selects, or collapses and deselects, the tab for tabHandle. Because the lookup
        /// allows creation, showing a context tab that is not built yet builds it first.
        /// </summary>
        public void modifyTabStatus(int tabHandle, bool bShow)
        {
            bool bRet = false;
            IWPFElement retWpfElem = null;
            bRet = modifiedTabDisplayStatus(tabHandle, bShow, out retWpfElem);
        }
        /// <summary>
        /// When more than one entity is picked, buttons that are meant for a single selection are
        /// disabled on the shown tab. The "Ac" button id is tried first and the "Zenvelix" id only
        /// when nothing matches.
        /// </summary>
        public void modifyTabStatus(int tabHandle, bool bShow, int numbOfEntsInPickfirst)
        {
            bool bRet = false;
            IWPFElement retWpfElem = null;
            bRet = modifiedTabDisplayStatus(tabHandle, bShow, out retWpfElem);
            // Button states are changed only after the tab was actually found and shown or hidden.
            if (!bRet)
                return;
            if (retWpfElem == null || retWpfElem.FrameworkElm == null)
                return;
            // Only a real RibbonTab carries groups to search. For a merged context group the
            // lookup returns its host tab, so the host's buttons are searched.
            EvnoTec.Controls.ZwRibbon.RibbonTab tabElm = retWpfElem.FrameworkElm as EvnoTec.Controls.ZwRibbon.RibbonTab;
            if (tabElm == null)
            {
                return;
            }

            //tab button state
            if (bShow && numbOfEntsInPickfirst > 1)
            {
                // Example: with three entities picked and the tab being shown, every command
                // button whose CUI Id equals the first id, ignoring case, is disabled. Buttons are
                // never re-enabled here, and hiding the tab or picking a single entity changes
                // nothing.
                List<FrameworkElement> buttons = GetContextTabButtons(tabElm, "AcRibbonCommandButtonEnableEqualToOne");//once selection
                if (buttons == null || buttons.Count == 0)
                    buttons = GetContextTabButtons(tabElm, "ZwRibbonCommandButtonEnableEqualToOne");//once selection

                if (buttons != null && buttons.Count > 0)
                {
                    for (int i = 0; i < buttons.Count; ++i)
                    {
                        FrameworkElement btn = buttons[i];
                        if (btn != null)
                        {
                            btn.IsEnabled = false;
                        }
                    }
                }
            }
        }
        public void modifyTabStatus(int tabHandle, bool bShow, int numbOfEntsInPickfirst, int numbOfTableCellSelected)
        {
            bool bRet = false;
            IWPFElement retWpfElem = null;
            bRet = modifiedTabDisplayStatus(tabHandle, bShow, out retWpfElem);
        }
        /// <summary>
        /// Takes the previously and newly selected handles and forwards them unchanged to the group
        /// variant.
        /// </summary>
        public void processContextTab(int tabHandleOld, int tabHandleNewSel)
        {
            processContexTabGroup(tabHandleOld, tabHandleNewSel);
        }
        /// <summary>
        /// Moves merged context groups from the previously selected tab to the new one, so they
        /// stay visible across a tab switch. Nothing happens when either handle is 0, both handles
        /// are equal, the old tab has no Data, or the old tab shows no merged content.
        /// </summary>
        public void processContexTabGroup(int tabHandleOld, int tabHandleNewSel)
        {
            if (tabHandleOld == 0 || tabHandleNewSel == 0)
                return;

            if (tabHandleOld == tabHandleNewSel)
                return;

            IWPFElement retWpfElm = getTabByHandle(tabHandleOld, false/*try to find in contexttabs hash list*/);
            if (retWpfElm == null)
            {
                return;
            }

            ZwRibbonTabSource tabSource = retWpfElm as ZwRibbonTabSource;
            if (tabSource != null)
            {
                if (tabSource.Data == null)
                    return;

                if (tabSource.isMergedDisplay)
                {
                    IWPFElement retWpfElmNew = getTabByHandle(tabHandleNewSel, false/*try to find in contexttabs hash list*/);
                    if (retWpfElmNew != null)
                    {
                        ZwRibbonTabSource tabSourceNew = retWpfElmNew as ZwRibbonTabSource;
                        if (tabSourceNew != null)
                        {
                            int numOfMergedTabs = 0;
                            // mergedTabList is the old tab's own list, not a copy. It must
                            // therefore be walked before hideRibbonContextTabGroup runs, because
                            // that call clears it.
                            List<int> mergedTabList = tabSource.ContextTabsHandleMerged;
                            if (mergedTabList != null)
                                numOfMergedTabs = mergedTabList.Count;
                            for (int i = 0; i < numOfMergedTabs; ++i)
                            {
                                int mergedHandle = mergedTabList[i];
                                if (mergedHandle != 0)
                                {
                                    // Each recorded handle is resolved back to its source tab
                                    // through the selectors, and handles that no longer resolve
                                    // are skipped.
                                    RaltaRen.RibbonTabSource cuiSourceTab = getContextualTabSource(mergedHandle);

                                    if (cuiSourceTab != null)
                                    {
                                        // Handles already merged into the new tab are skipped, so
                                        // a group is never built twice there. Example: the old tab
                                        // merged [A, B] and the new tab already has [B]; only A is
                                        // built on the new tab, which then records [B, A].
                                        if (!tabSourceNew.ContextTabsHandleMerged.Contains(mergedHandle))
                                        {
                                            // A new creator over the source tab's database context
                                            // builds the group's panels under the new tab. The tab
                                            // is flagged merged first, so
                                            // hideRibbonContextTabGroup will act on it later.
                                            RaltaRen.UiCreator creator = new RaltaRen.UiCreator(cuiSourceTab.Database.DatabaseSetContext);
                                            creator.ControlFactory = new RaltaRen.RibbonMenuControlFactory();

                                            tabSourceNew.isMergedDisplay = true;
                                            creator.CreateContexTabGroup(this/*parent*/, tabSourceNew, cuiSourceTab);
                                            tabSourceNew.ContextTabsHandleMerged.Add(mergedHandle);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs even when the new tab could not be resolved, so the old tab loses its
                    // merged panels either way.
                    hideRibbonContextTabGroup(tabHandleOld);
                }
            }
        }
        /// <summary>
        /// Reports only the stand-alone flag, so a tab that hosts merged groups returns false.
        /// Unknown handles and 0 return false, and nothing is created.
        /// </summary>
        public bool isContextTab(int tabHandle)
        {
            if (tabHandle == 0)
                return false;

            IWPFElement retWpfElm = getTabByHandle(tabHandle, false/*try to find in contexttabs hash list*/);
            if (retWpfElm == null)
            {
                return false;
            }

            ZwRibbonTabSource tabSource = retWpfElm as ZwRibbonTabSource;
            if (tabSource == null)
            {
                return false;
            }

            return tabSource.isContextTab;
        }
        #endregion //end ToolsFunc

        #region InnerFunc

        #region ctxTabFunc
        /// <summary>
        /// Walks the database's tab selectors and returns the hash of the tab source for the first
        /// selector whose Rule equals lName ignoring case and whose Tabs id resolves. A selector
        /// whose id does not resolve is skipped and later ones are still checked. Returns 0 when
        /// Data is not a Database, any link in the chain is null, or nothing matches.
        /// </summary>
        private int GetContextualTabGroupHandleByName(string lName)
        {
            int value = 0;
            if (Data == null || string.IsNullOrEmpty(lName))
                return value;

            RaltaRen.Database db = Data as RaltaRen.Database;
            if (db == null)
                return value;

            RaltaRen.RibbonRoot ribbonRoot = db.RibbonRoot;
            if (ribbonRoot == null)
                return value;

            RaltaRen.RibbonTabSelectors ctxTabSelectors = ribbonRoot.RibbonTabSelectors;
            if (ctxTabSelectors == null)
                return value;

            if (ctxTabSelectors.RibbonTabSelectorss == null)
            {
                return value;
            }
            foreach (RaltaRen.CuiObject cuiObj in db.RibbonRoot.RibbonTabSelectors.RibbonTabSelectorss)
            {
                if (cuiObj == null)
                    continue;
                RaltaRen.RibbonTabSelector ctxTabSelector = cuiObj as RaltaRen.RibbonTabSelector;
                if (ctxTabSelector == null)
                {
                    continue;
                }

                string ruleName = ctxTabSelector.Rule;
                // string.Compare with ignoreCase set to true compares under the current culture,
                // so rule names differing only in case match.
                if (string.IsNullOrEmpty(ruleName) || string.Compare(lName, ruleName, true) != 0)
                    continue;

                string tabId = ctxTabSelector.Tabs;
                RaltaRen.RibbonTabSource cuiTabSource = ribbonRoot.GetTabSourceById(tabId);
                if (cuiTabSource != null)
                {
                    value = cuiTabSource.GetHashCode();
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Collects command buttons from each group of the tab, looking at group items directly and
        /// one level into StackPanels. An element counts when its Tag is an IWPFElement whose Data
        /// is a RibbonCommandButton. With a non-empty strBtnId only buttons whose Id equals it
        /// ignoring case are kept; otherwise all are kept. Returns null for a null tab or item
        /// list, and an empty list when nothing matches.
        /// </summary>
        private List<FrameworkElement> GetContextTabButtons(EvnoTec.Controls.ZwRibbon.RibbonTab tab, string strBtnId)
        {
            if (tab == null || tab.Items == null)
                return null;

            List<FrameworkElement> buttonArray = new List<FrameworkElement>();
            bool findWithCondition = false;
            if (!string.IsNullOrEmpty(strBtnId))
                findWithCondition = true;
            // The foreach casts every item of the tab to RibbonGroup, so all of the tab's items
            // must be groups.
            foreach (EvnoTec.Controls.ZwRibbon.RibbonGroup ribbonGroup in tab.Items)
            {
                if (ribbonGroup.Items != null)
                {
                    foreach (FrameworkElement v in ribbonGroup.Items)
                    {
                        // Buttons stacked in a StackPanel are checked by their own Tag; panels
                        // nested deeper are not searched.
                        if (v is System.Windows.Controls.StackPanel)
                        {
                            System.Windows.Controls.StackPanel panel = v as System.Windows.Controls.StackPanel;
                            if (panel != null && panel.Children != null)
                            {
                                foreach (FrameworkElement c in panel.Children)
                                {
                                    if (c != null && c.Tag != null)
                                    {
                                        IWPFElement zwWpfElement = c.Tag as IWPFElement;
                                        if (zwWpfElement != null && zwWpfElement.Data != null)
                                        {
                                            RaltaRen.CuiObject cuiObject = zwWpfElement.Data as RaltaRen.CuiObject;
                                            if (cuiObject != null)
                                            {
                                                if (cuiObject is RaltaRen.RibbonCommandButton)
                                                {
                                                    RaltaRen.RibbonCommandButton button = cuiObject as RaltaRen.RibbonCommandButton;
                                                    if (findWithCondition)
                                                    {
                                                        if (string.Compare(button.Id, strBtnId, true) == 0)
                                                        {
                                                            buttonArray.Add(c);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        buttonArray.Add(c);
                                                    }
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (v != null && v.Tag != null)
                        {
                            IWPFElement zwWpfElement = v.Tag as IWPFElement;
                            if (zwWpfElement != null && zwWpfElement.Data != null)
                            {
                                RaltaRen.CuiObject cuiObject = zwWpfElement.Data as RaltaRen.CuiObject;
                                if (cuiObject != null)
                                {
                                    if (cuiObject is RaltaRen.RibbonCommandButton)
                                    {
                                        RaltaRen.RibbonCommandButton button = cuiObject as RaltaRen.RibbonCommandButton;

                                        if (findWithCondition)
                                        {
                                            if (string.Compare(button.Id, strBtnId, true) == 0)
                                            {
                                                buttonArray.Add(v);
                                            }
                                        }
                                        else
                                        {
                                            buttonArray.Add(v);
                                        }

                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return buttonArray;
        }

        /// <summary>
        /// True when some selector with a non-empty Rule points, through its Tabs id, at a tab
        /// source whose hash equals tabHandle. Unlike the name lookup, any rule qualifies, so this
        /// tells whether the handle belongs to any contextual tab at all.
        /// </summary>
        private bool hasContextualTabGroupHandle(int tabHandle)
        {
            bool bRet = false;
            if (Data == null || tabHandle == 0)
                return bRet;

            RaltaRen.Database db = Data as RaltaRen.Database;
            if (db == null)
                return bRet;

            RaltaRen.RibbonRoot ribbonRoot = db.RibbonRoot;
            if (ribbonRoot == null)
                return bRet;

            RaltaRen.RibbonTabSelectors ctxTabSelectors = ribbonRoot.RibbonTabSelectors;
            if (ctxTabSelectors == null)
                return bRet;

            if (ctxTabSelectors.RibbonTabSelectorss == null)
            {
                return bRet;
            }
            foreach (RaltaRen.CuiObject cuiObj in db.RibbonRoot.RibbonTabSelectors.RibbonTabSelectorss)
            {
                if (cuiObj == null)
                    continue;
                RaltaRen.RibbonTabSelector ctxTabSelector = cuiObj as RaltaRen.RibbonTabSelector;
                if (ctxTabSelector == null)
                {
                    continue;
                }

                string ruleName = ctxTabSelector.Rule;
                if (string.IsNullOrEmpty(ruleName))
                    continue;

                string tabId = ctxTabSelector.Tabs;
                RaltaRen.RibbonTabSource cuiMergedSource = ribbonRoot.GetTabSourceById(tabId);
                if (cuiMergedSource == null)
                    continue;

                if (cuiMergedSource.GetHashCode() == tabHandle)
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Does the same walk as hasContextualTabGroupHandle but returns the matching source
        /// itself, which the creators need to build a tab or group. Returns null in every case
        /// where that method returns false.
        /// </summary>
        private RaltaRen.RibbonTabSource getContextualTabSource(int tabHandle)
        {
            if (Data == null || tabHandle == 0)
                return null;

            RaltaRen.Database db = Data as RaltaRen.Database;
            if (db == null)
                return null;

            RaltaRen.RibbonRoot ribbonRoot = db.RibbonRoot;
            if (ribbonRoot == null)
                return null;

            RaltaRen.RibbonTabSelectors ctxTabSelectors = ribbonRoot.RibbonTabSelectors;
            if (ctxTabSelectors == null)
                return null;

            if (ctxTabSelectors.RibbonTabSelectorss == null)
            {
                return null;
            }
            foreach (RaltaRen.CuiObject cuiObj in db.RibbonRoot.RibbonTabSelectors.RibbonTabSelectorss)
            {
                if (cuiObj == null)
                    continue;
                RaltaRen.RibbonTabSelector ctxTabSelector = cuiObj as RaltaRen.RibbonTabSelector;
                if (ctxTabSelector == null)
                {
                    continue;
                }

                string ruleName = ctxTabSelector.Rule;
                if (string.IsNullOrEmpty(ruleName))
                    continue;

                string tabId = ctxTabSelector.Tabs;
                RaltaRen.RibbonTabSource cuiMergedSource = ribbonRoot.GetTabSourceById(tabId);
                if (cuiMergedSource == null)
                    continue;

                if (cuiMergedSource.GetHashCode() == tabHandle)
                {
                    return cuiMergedSource;
                }
            }

            return null;
        }

        private IWPFElement createContextualTabGroup(int tabHandle)
        {
            if (hasContextualTabGroupHandle(tabHandle))
            {
                RaltaRen.RibbonTabSource cuiMergedSource = getContextualTabSource(tabHandle);
                if (cuiMergedSource == null)
                    return null;
                RaltaRen.UiCreator creator = new RaltaRen.UiCreator(cuiMergedSource.Database.DatabaseSetContext);
                creator.ControlFactory = new RaltaRen.RibbonMenuControlFactory();

                if (string.Compare(cuiMergedSource.DisplayType, "Merged", true) != 0)//create stand alone
                {
                    ZwRibbonTabSource retCreateTab = null;
                    creator.CreateContextTab(this/*parent*/, cuiMergedSource, out retCreateTab);

                    if (retCreateTab != null)
                    {
                        retCreateTab.isContextTab = true;
                        retCreateTab.isMergedDisplay = false;
                    }
                    return retCreateTab;
                }
                else//create merge with current tab
                {
                    int curTabHandle = this.CurrentTab;
                    IWPFElement curTab = getTabByHandle(curTabHandle, false);
                    if (curTab == null)
                        return null;
                    ZwRibbonTabSource zwSrcTab = curTab as ZwRibbonTabSource;
                    if (zwSrcTab == null)
                        return null;

                    zwSrcTab.isMergedDisplay = true;
                    creator.CreateContexTabGroup(this/*parent*/, zwSrcTab, cuiMergedSource);
                    return zwSrcTab;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes every stand-alone context tab that has Data. The tabs are gathered into a list
        /// first, so the tab sequence is not altered while it is being enumerated.
        /// </summary>
        private void removeRibbonContextTab()
        {
            if (Tabs == null || TabCounts == 0)
                return;

            List<ZwRibbonTabSource> srcTabList = new List<ZwRibbonTabSource>();
            foreach (IWPFElement wpfElm in Tabs)
            {
                if (wpfElm != null)
                {
                    ZwRibbonTabSource tabSource = wpfElm as ZwRibbonTabSource;

                    if (tabSource != null)
                    {
                        if (tabSource.Data != null && tabSource.isContextTab)
                        {
                            srcTabList.Add(tabSource);
                        }
                    }
                }
            }

            int nCount = srcTabList.Count;
            if (nCount > 0)
                this.CurrentTab = CurTabHandleCached;
            for (int i = 0; i < nCount; ++i)
            {
                ZwRibbonTabSource srcTab = srcTabList[i];
                if (srcTab != null)
                    this.RemoveChildElement(srcTab);
            }
        }

        /// <summary>
        /// Hides or shows all tabs, quick-access items and title buttons for the no-document state.
        /// New and Open stay visible even when hidden, so a document can still be created or
        /// opened; bCloseBtnEnable controls whether they, the application menu and the close button
        /// respond.
        /// </summary>
        private void setRibbonMenuVisible(bool bVisible, bool bCloseBtnEnable)
        {
            Visibility tempVisible = Visibility.Visible;
            if (!bVisible)
            {
                // Hidden, unlike Collapsed, keeps the hidden elements' layout space, so the
                // ribbon's layout does not shift while elements are hidden.
                tempVisible = Visibility.Hidden;
            }

            if (Tabs != null)
            {
                foreach (IWPFElement wpfElm in Tabs)
                {
                    if (wpfElm != null)
                    {
                        ZwRibbonTabSource tabSource = wpfElm as ZwRibbonTabSource;

                        if (tabSource != null)
                        {
                            // Tabs are hidden through their tab-source wrappers; children of any
                            // other type are left as they are.
                            tabSource.Visibility = tempVisible;
                        }
                    }
                }
            }

            {
                CuiRibbon cuiRibbon = _ribbon;
                if (cuiRibbon != null && cuiRibbon._ribbon != null)
                {
                    EvnoTec.Controls.ZwRibbon.Ribbon rib = cuiRibbon._ribbon;
                    //quick button access
                    foreach (FrameworkElement child in rib.QuickAccessToolBar.Items)
                    {
                        ZwWpfElement wpfElm = child.Tag as ZwWpfElement;
                        if (child != null)
                            child.Visibility = tempVisible;

                        if (wpfElm != null && wpfElm.Data is RaltaRen.QuickAccessToolbarStandardItem)
                        {
                            string buttonId = (wpfElm.Data as RaltaRen.QuickAccessToolbarStandardItem).Id;
                            // The ids are compared ignoring case, and either id form of New or
                            // Open keeps its item visible.
                            if (string.Compare(buttonId, "AcQATNew", true) == 0
                               || string.Compare(buttonId, "ID_QTNew", true) == 0
                               || string.Compare(buttonId, "AcQATOpen", true) == 0
                               || string.Compare(buttonId, "ID_QTOpen", true) == 0)
                            {
                                child.Visibility = Visibility.Visible;
                                child.IsEnabled = bCloseBtnEnable;
                            }
                            else
                            {
                                child.Visibility = tempVisible;
                            }
                        }
                    }

                    // Whether the application menu is enabled follows the close-button flag, not
                    // the visibility flag.
                    rib.ApplicationMenu.IsEnabled = bCloseBtnEnable;
                    cuiRibbon.SetApplicationMenuOnRibbonVisibleEvent(bVisible);

                    // Message registration on the CuiRibbon is dropped while hidden and restored
                    // when shown. The static m_RibbonHasDoc flag is then set to the visible state.
                    if (!bVisible)
                        cuiRibbon.UnRegMessage();
                    else
                        cuiRibbon.ReRegMessage();

                    ZwRibbonBase.ZwWpfHelp.m_RibbonHasDoc = bVisible;
                }

                //close btn
                if (ZwUCHelp.m_pCloseButton != null)
                    ZwUCHelp.m_pCloseButton.IsEnabled = bCloseBtnEnable;

                //mini btn
                if (ZwUCHelp.m_pCollapsedBtn != null)
                    ZwUCHelp.m_pCollapsedBtn.Visibility = tempVisible;

                //app btn
                if (ZwUCHelp.m_SysMenuBtn != null)
                    ZwUCHelp.m_SysMenuBtn.Visibility = tempVisible;

                //skin btn
                if (ZwUCHelp.m_pSkinButton != null)
                    ZwUCHelp.m_pSkinButton.Visibility = tempVisible;
            }
        }
        #endregion

        #region CommonFuncInner
        /// <summary>
        /// Resolves the handle with creation allowed, then shows and selects, or collapses and
        /// deselects, the tab. Returns true only when a RibbonTab was changed. wpfElem still
        /// carries whatever the lookup returned even when the result is false, and it is null for
        /// handle 0.
        /// </summary>
        private bool modifiedTabDisplayStatus(int tabHandle, bool bShow, out IWPFElement wpfElem)
        {
            wpfElem = null;
            if (tabHandle == 0)
                return false;

            wpfElem = getTabByHandle(tabHandle, true);
            if (wpfElem == null)
            {
                return false;
            }

            if (wpfElem.FrameworkElm == null)
            {
                return false;
            }

            bool bRet = false;
            if (wpfElem.FrameworkElm is EvnoTec.Controls.ZwRibbon.RibbonTab)
            {
                EvnoTec.Controls.ZwRibbon.RibbonTab tabElm = wpfElem.FrameworkElm as EvnoTec.Controls.ZwRibbon.RibbonTab;
                if (tabElm != null)
                {
                    if (bShow)
                    {
                        tabElm.Visibility = Visibility.Visible;
                        tabElm.IsSelected = true;
                    }
                    else
                    {
                        // Collapsed, unlike the Hidden used by setRibbonMenuVisible, also frees
                        // the tab header's space in the strip.
                        tabElm.Visibility = Visibility.Collapsed;
                        tabElm.IsSelected = false;
                    }
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Looks first among built tabs, comparing the hash of their Data. Failing that, when the
        /// handle belongs to a contextual selector and bIfNotExistCreate is true, the tab is built.
        /// Returns null when the ribbon has no tabs at all, the handle is unknown, or creation is
        /// not allowed.
        /// </summary>
        private IWPFElement getTabByHandle(int tabHandle, bool bIfNotExistCreate)
        {
            if (Tabs == null || TabCounts == 0)
                return null;

            // hasTabHandle confirms the handle exists and, through its fallback, also admits
            // contextual handles that are not built yet.
            if (!hasTabHandle(tabHandle))
                return null;

            foreach (IWPFElement child in Tabs)
            {
                if (child != null)
                {
                    ZwRibbonTabSource tabSource = child as ZwRibbonTabSource;
                    if (tabSource != null && tabSource.Data != null)
                    {
                        if (tabSource.Data.GetHashCode() == tabHandle)
                        {
                            return tabSource;
                        }
                    }
                }
            }

            if (hasContextualTabGroupHandle(tabHandle))
            {
                if (bIfNotExistCreate)
                {
                    RaltaRen.RibbonTabSource cuiSourceTab = getContextualTabSource(tabHandle);
                    if (cuiSourceTab == null)
                        return null;
                    RaltaRen.UiCreator creator = new RaltaRen.UiCreator(cuiSourceTab.Database.DatabaseSetContext);
                    creator.ControlFactory = new RaltaRen.RibbonMenuControlFactory();

                    // A DisplayType other than Merged, compared ignoring case, yields a
                    // stand-alone tab that is added under this menu and flagged as a context tab.
                    if (string.Compare(cuiSourceTab.DisplayType, "Merged", true) != 0)//create stand alone
                    {
                        ZwRibbonTabSource ret = null;
                        creator.CreateContextTab(this/*parent*/, cuiSourceTab, out ret);

                        if (ret != null)
                        {
                            ret.isContextTab = true;
                            ret.isMergedDisplay = false;
                        }
                        return ret;
                    }
                    else//create merge with current tab
                    {
                        // Merged groups go into the tab currently selected in the WPF ribbon. If
                        // that tab cannot be resolved among the built tabs, nothing is created and
                        // null is returned.
                        int curTabHandle = this.CurrentTab;
                        IWPFElement curTab = getTabByHandle(curTabHandle, false);
                        if (curTab == null)
                            return null;
                        ZwRibbonTabSource zwSrcTab = curTab as ZwRibbonTabSource;
                        if (zwSrcTab == null)
                            return null;
                        // Example: if the source hashes to 4711 and the current tab's list already
                        // holds 4711, the host is returned without building again. Otherwise the
                        // group is built, recorded and the host returned, so callers get the host
                        // tab rather than a separate element for a merged group.
                        int contextTabHandle = cuiSourceTab.GetHashCode();
                        if (zwSrcTab.ContextTabsHandleMerged.Contains(contextTabHandle))
                            return zwSrcTab;

                        zwSrcTab.isMergedDisplay = true;
                        creator.CreateContexTabGroup(this/*parent*/, zwSrcTab, cuiSourceTab);
                        zwSrcTab.ContextTabsHandleMerged.Add(contextTabHandle);
                        return zwSrcTab;
                        
                    } 
                }
            }

            return null;
        }
        #endregion //end commonFunc

        #endregion //end InnerFunc

        #region esRibbonMenu
        public void saveCurTab()
        {
            // Delegates to CuiRibbon.SaveCurTab and does nothing when the element is not a
            // CuiRibbon.
            CuiRibbon cuiRibbon = _ribbon;
            if (cuiRibbon != null)
            {
                cuiRibbon.SaveCurTab();
            }
        }
        /// <summary>
        /// Enters the hidden state: minimizes the ribbon, caches the selected tab, removes or
        /// strips context tabs, then hides the tabs and title buttons. The cache must be taken
        /// before hideRibbonContextTab, because that call reselects and strips the tab named by
        /// mCurTabHandleCached.
        /// </summary>
        public void hideRibbonMenu(bool bCloseBtnEnable)
        {
            CuiRibbon cuiRibbon = _ribbon;
            if (cuiRibbon != null && cuiRibbon._ribbon != null)
            {
                EvnoTec.Controls.ZwRibbon.Ribbon ribbon = cuiRibbon._ribbon;
                if (ribbon != null)
                {
                    ribbon.IsMinimized = true;
                    mCurTabHandleCached = CurrentTab;
                    hideRibbonContextTab();
                    setRibbonMenuVisible(false, bCloseBtnEnable);
                }
            }
        }
        /// <summary>
        /// Only collapses the ribbon. The tabs, the cached handle and the title buttons stay as
        /// they are.
        /// </summary>
        public void minimizeRibbonMenu()
        {
            CuiRibbon cuiRibbon = _ribbon;
            if (cuiRibbon != null && cuiRibbon._ribbon != null)
            {
                EvnoTec.Controls.ZwRibbon.Ribbon ribbon = cuiRibbon._ribbon;
                if (ribbon != null)
                {
                    ribbon.IsMinimized = true;
                }
            }
        }
        /// <summary>
        /// Reverses hideRibbonMenu: expands the ribbon, shows everything with buttons enabled,
        /// shows the compare tab again when needed and reselects the cached tab.
        /// </summary>
        public void restoreRibbonMenu()
        {
            CuiRibbon cuiRibbon = _ribbon;
            if (cuiRibbon != null && cuiRibbon._ribbon != null)
            {
                EvnoTec.Controls.ZwRibbon.Ribbon ribbon = cuiRibbon._ribbon;

                if (ribbon != null)
                {
                    ribbon.IsMinimized = false;

                    setRibbonMenuVisible(true, true);
                    {
                        //FCMPMODE is active
                        int nCurTab = mCurTabHandleCached;
                        // The compare context tab is shown again when it was the cached tab or
                        // when the FCMPMODE system variable is non-zero; a value that does not
                        // parse as an int leaves fcmpMode at 0. Example: the cache holds some
                        // other tab and FCMPMODE reads 1, so the compare tab is shown and
                        // selection then returns to the cached tab.
                        int compareTabHandle = getTabHandle(RibbonContextTab.DWGCOMPARE_ENABLED);
                        int fcmpMode = 0;
                        object fcmpModeValue = ZwRibbonSupport.ZwDocNet.GetSysVar("FCMPMODE");
                        if (fcmpModeValue != null)
                        {
                            int.TryParse(fcmpModeValue.ToString(), out fcmpMode);
                        }
                        if (compareTabHandle != 0)
                        {
                            if (mCurTabHandleCached == compareTabHandle || fcmpMode != 0)
                            {
                                // Showing may build the context tab through getTabByHandle, and it
                                // also selects that tab, which is why the cached handle is
                                // restored afterwards.
                                this.modifyTabStatus(compareTabHandle, true);
                            }
                        }
                        
                        // nCurTab was read before modifyTabStatus changed the selection, and
                        // setting CurrentTab reselects it. If no built tab matches, the selection
                        // left by the steps above stays.
                        this.CurrentTab = nCurTab;
                    }
                }
            }
        }
        #endregion




    }

}
