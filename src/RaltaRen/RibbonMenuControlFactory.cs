/*
 * Builds WPF ribbon and quick access toolbar elements from customization objects. createElement is
 * the dispatcher: it picks a builder from the object's Name, and for generic ribbon controls from
 * their Id. Each builder wraps a new ribbon control in a Zw wrapper that carries the UID, parent,
 * source data and a self-referencing Tag. Commands are looked up by MenuMacroID or Id before
 * images, tooltips and click handlers are attached, because all of these read from the command.
 * The split-button builder calls back into createElement for its children, and some controls are
 * published through static CuiRibbon fields or message-center notifications.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using EvnoTec.Controls.ZwRibbon;
using ZwRibbonBase;
using ZwRibbonSupport;
using ZwRibbonControls;
using RalreLix;
using System.Windows.Controls.Primitives;

namespace RaltaRen
{
    public partial class RibbonMenuControlFactory : IRibbonElementFactory
    {
        /// <summary>
        /// ctor
        /// </summary>
        public RibbonMenuControlFactory()
        {
        }

        /// <summary>
        /// Entry point for every element this factory builds, and also re-entered by
        /// createRibbonSplitButton for each child item. It returns null for a null object, for any
        /// Name or Id not listed, and whenever the chosen builder returns null. Callers must
        /// therefore treat null as "nothing to add" rather than as a failure.
        /// </summary>
        public IWPFElement createElement(Object cuiObj, IWPFElement parentElm)
        {
            if (cuiObj == null)
            {
                return null;
            }

            CuiObject uiContainer = cuiObj as CuiObject;
            IWPFElement newElm = null;

            // The first-level choice is made on the object's Name, which names its customization
            // kind. For example, "RibbonSplitButton" goes to createRibbonSplitButton, and
            // "DialogBoxLauncher" goes to a builder that only restyles the parent panel.
            switch (uiContainer.Name)
            {
                case "RibbonButton":
                    {
                        newElm = createRibbonButton(uiContainer, parentElm);
                        break;
                    }

                case "RibbonCommandButton":
                    {
                        newElm = createRibbonCommandButton(uiContainer, parentElm);
                        break;
                    }

                case "RibbonDataBoundDropDown":
                    {
                        newElm = createRibbonDataBoundDropDown(uiContainer, parentElm);
                        break;
                    }

                case "RibbonSeparator":
                    {
                        newElm = createRibbonSeparator(uiContainer, parentElm);
                        break;
                    }

                case "RibbonSplitButton":
                    {
                        newElm = createRibbonSplitButton(uiContainer, parentElm);
                        break;
                    }

                case "RibbonToggleButton":
                    {
                        newElm = createRibbonToggleButton(uiContainer, parentElm);
                        break;
                    }

                case "DialogBoxLauncher":
                    {
                        newElm = createDialogboxLauncher(uiContainer, parentElm);
                        break;
                    }

                case "RibbonPanelBreak":
                    {
                        newElm = createRibbonPanelBreak(uiContainer, parentElm);
                        break;
                    }

                // Generic controls and gallery controls share one Name branch. They are told apart
                // by their Id, which selects a specialised combo, spinner, label or button
                // builder.
                case "RibbonControl":
                case "RibbonGalleryControl":
                    {
                        string ID = string.Empty;
                        RibbonControl ribControl = uiContainer as RibbonControl;

                        if (ribControl != null)
                        {
                            ID = ribControl.Id;
                        }
                        // The gallery cast is checked after the plain control cast. If both
                        // succeed, the gallery Id is the one used; if neither does, ID stays empty
                        // and falls to the default case.
                        RibbonGalleryControl ribGalleryCtr = uiContainer as RibbonGalleryControl;
                        if (ribGalleryCtr != null)
                        {
                            ID = ribGalleryCtr.Id;
                        }

                        // Most Ids come in an Ac-prefixed and a Zw-prefixed spelling, and both
                        // spellings of a pair map to the same builder.
                        switch (ID)
                        {
                            case "LayerControl":
                                {
                                    newElm = createLayerControl(uiContainer, parentElm);
                                    break;
                                }

                            case "AcObjectColorCombo":
                            case "ZwObjectColorCombo":
                                {
                                    newElm = createAcObjectColorCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcLineWeightCombo":
                            case "ZwLineWeightCombo":
                                {
                                    newElm = createAcLineWeightCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcLinetypeCombo":
                            case "ZwLinetypeCombo":
                                {
                                    newElm = createAcLinetypeCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcTextStyleCombo":
                            case "ZwTextStyleCombo":
                                {
                                    newElm = createAcTextStyleCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcRibbonFindTextControl":
                            case "ZwRibbonFindTextControl":
                                {
                                    newElm = createAcRibbonFindTextControl(uiContainer, parentElm);
                                    break;
                                }

                            case "AcTFontSizeCombo":
                            case "ZwTFontSizeCombo":
                                {
                                    newElm = createAcTFontSizeCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcDimensionStyleCombo":
                            case "ZwDimensionStyleCombo":
                                {
                                    newElm = createAcDimensionStyleCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcMultiLeaderStyleCombo":
                            case "ZwMultiLeaderStyleCombo":
                                {
                                    newElm = createAcMultiLeaderStyleCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcTableStyleCombo":
                            case "ZwTableStyleCombo":
                                {
                                    newElm = createAcTableStyleCombo(uiContainer, parentElm);
                                    break;
                                }
                            case "AcNamedUcsCombo":
                            case "ZwNamedUcsCombo":
                                {
                                    newElm = createAcNamedUcsCombo(uiContainer, parentElm);
                                    break;
                                }
                            case "AcVisualStyleGalleryControl":
                            case "ZwVisualStyleGalleryControl":
                                {
                                    newElm = createAcVisualStyleGalleryControl(uiContainer, parentElm);
                                    break;
                                }
                            case "AcArcCircleSmoothingSpinner":
                            case "ZwArcCircleSmoothingSpinner":
                                {
                                    newElm = createAcArcCircleSmoothingSpinner(uiContainer, parentElm);
                                    break;
                                }
                            case "AcNamedViewControl":
                            case "ZwNamedViewControl":
                                {
                                    newElm = createAcNamedViewControl(uiContainer, parentElm);
                                    break;
                                }
                            case "AcViewPortList":
                            case "ZwViewPortList":
                                {
                                    newElm = createAcViewPortList(uiContainer, parentElm);
                                    break;
                                }

                            // On/off and colour Ids for the two drawings and their common part all
                            // become command buttons built by the contextual-tab helper, not by
                            // createRibbonCommandButton.
                            case "AcDWG1On":
                            case "ZwDWG1On":
                            case "AcDWG1Color":
                            case "ZwDWG1Color":
                            case "AcDWG2On":
                            case "ZwDWG2On":
                            case "AcDWG2Color":
                            case "ZwDWG2Color":
                            case "AcCommonOn":
                            case "ZwCommonOn":
                            case "AcCommonColor":
                            case "ZwCommonColor":
                                {
                                    newElm = createRibbonCommandButtonForFCmpContextualTab(uiContainer, parentElm);
                                    break;
                                }

                            // Label Ids, including the total-count text control, all become
                            // read-only label elements through createLabelControl.
                            case "AcDWG1Label":
                            case "ZwDWG1Label":
                            case "AcDWG1NameLabel":
                            case "ZwDWG1NameLabel":
                            case "AcDWG2Label":
                            case "ZwDWG2Label":
                            case "AcDWG2NameLabel":
                            case "ZwDWG2NameLabel":
                            case "AcCommonLabel":
                            case "ZwCommonLabel":
                            case "AcShowingTotalRCNumTextControl":
                            case "ZwShowingTotalRCNumTextControl":
                                {
                                    newElm = createLabelControl(uiContainer, parentElm);
                                    break;
                                }

                            case "AcCompareRCShapeCombo":
                            case "ZwCompareRCShapeCombo":
                                {
                                    newElm = createRCShapeCombo(uiContainer, parentElm);
                                    break;
                                }

                            case "AcCompareRCOffsetSlider":
                            case "ZwCompareRCOffsetSlider":
                                {
                                    newElm = createRCOffsetSpinner(uiContainer, parentElm);
                                    break;
                                }

                            case "AcShowingRCIndexTextControl":
                            case "ZwShowingRCIndexTextControl":
                                {
                                    newElm = createTextBoxControl(uiContainer, parentElm);
                                    break;
                                }

                            // An unrecognised Id leaves newElm null, so no element is produced for
                            // that control.
                            default:
                                {
                                    break;
                                }
                        }

                        break;
                    }
                // Quick access toolbar standard items are split three ways. Undo and redo become
                // split buttons with drop-downs, workspace becomes a custom control, and anything
                // else becomes a plain small button.
                case "QuickAccessToolbarStandardItem":
                    {
                        QuickAccessToolbarStandardItem standardItem = cuiObj as QuickAccessToolbarStandardItem;
                        // Each behaviour is matched by two Id spellings, an Ac-prefixed one and an
                        // ID_QT one.
                        if ("AcQATUndo" == standardItem.Id || "AcQATRedo" == standardItem.Id || "AcQATWorkspace" == standardItem.Id || "ID_QTUndo" == standardItem.Id || "ID_QTRedo" == standardItem.Id || "ID_QTWorkspace" == standardItem.Id)
                        {
                            // Workspace is checked first inside this branch, so only undo and redo
                            // Ids reach createQuickAccessSplitButton. Its non-undo path therefore
                            // always means redo.
                            if ("AcQATWorkspace" == standardItem.Id || "ID_QTWorkspace" == standardItem.Id)
                            {
                                newElm = CreateQuickAccessCusCtrl(standardItem, parentElm);
                            }
                            else
                            {
                                newElm = createQuickAccessSplitButton(standardItem, parentElm);
                            }
                        }
                        else
                        {
                            newElm = createQuickAccessRibbonButton(standardItem, parentElm);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return newElm;
        }

        #region create ribbon control

        /// <summary>
        /// create an Ribbon Button
        /// </summary>
        protected IWPFElement createRibbonButton(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
            {
                return null;
            }

            // Only the four open-button Ids produce an element, through the contextual-tab
            // command-button helper. Every other plain ribbon button yields null.
            RibbonButton ribButton = data as RibbonButton;
            if (ribButton.Id == "AcDWG1OpenButton" || ribButton.Id == "ZwDWG1OpenButton" || ribButton.Id == "AcDWG2OpenButton" || ribButton.Id == "ZwDWG2OpenButton")
            {
                return createRibbonCommandButtonForFCmpContextualTab(data, parentElm);
            }
            return null;
        }

        /// <summary>
        /// create an Ribbon Button
        /// </summary>
        protected IWPFElement createQuickAccessRibbonButton(CuiObject data, IWPFElement parentElm)
        {
            // Builds a small-image quick access button. The wrapper is created first, but null is
            // returned if no command matches the item's Id, so the caller adds nothing.
            ZwRibbonButton btn = null;
            QuickAccessToolbarStandardItem tbstdItem = data as QuickAccessToolbarStandardItem;
            if (tbstdItem == null)
                return btn;
            string strUID = tbstdItem.UID;

            string strCuiFileName = GetCuiFileNameByObj(tbstdItem);
            EvnoTec.Controls.ZwRibbon.RibbonButton rButton = new EvnoTec.Controls.ZwRibbon.RibbonButton();
            // The wrapper holds the UID, the parent and the raw ribbon button. Data keeps the
            // source item, and Tag points back at the wrapper so handlers can recover it from the
            // control.
            btn = new ZwRibbonButton(strUID, parentElm, rButton);
            btn.Data = data;
            btn.Tag = btn;
            btn.Command = GetElementCommand(tbstdItem.Id);
            if (btn.Command == null)
            {
                return null;
            }
            // Quick access buttons always take the small command image, whatever style the item
            // declares.
            btn.SmallImageSource = GetImageSource(data.Database, strCuiFileName, btn.Command.SmallCommandImage);
            btn.ToolTipTitle = btn.Command.Tooltip.Title;
            btn.ToolTipDescription = btn.Command.HelpString;
            btn.ToolTipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
            // The WPF button itself becomes the command parameter, so the command can reach the
            // control that invoked it. The Click handler is attached only after the command
            // exists.
            btn.Command.CommandParameter = rButton;
            rButton.Click += new RoutedEventHandler(rBtn_Click);

            return btn;
        }

        /// <summary>
        /// create an Ribbon Split Button
        /// </summary>
        protected IWPFElement createQuickAccessSplitButton(CuiObject data, IWPFElement parentElm)
        {
            // Builds the undo or redo split button. Both share setup, but each gets its own
            // drop-down, click and enabled-changed handlers. Each stores its control in a static
            // CuiRibbon field, so the latest undo or redo button created is the one other code
            // reaches.
            ZwRibbonSplitButton btn = null;

            QuickAccessToolbarStandardItem tbstdItem = data as QuickAccessToolbarStandardItem;
            if (tbstdItem == null)
                return btn;
            string strUID = tbstdItem.UID;

            string strCuiFileName = GetCuiFileNameByObj(tbstdItem);

            EvnoTec.Controls.ZwRibbon.RibbonSplitButton rSplitButton = new EvnoTec.Controls.ZwRibbon.RibbonSplitButton();
            btn = new ZwRibbonSplitButton(strUID, EnumControlType.RIBBON_SPLIT_BUTTON, parentElm, rSplitButton);
            btn.Data = data;
            btn.Tag = btn;
            btn.Command = GetElementCommand(tbstdItem.Id);
            if (btn.Command == null)
            {
                return null;
            }
            btn.SmallImageSource = GetImageSource(data.Database, strCuiFileName, btn.Command.SmallCommandImage);
            btn.TooltipTitle = btn.Command.Tooltip.Title;
            btn.TooltipDescription = btn.Command.HelpString;
            btn.TooltipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
            btn.Command.CommandParameter = rSplitButton;
            btn.IsEnabled = false; // 按AutoCAD的做，按钮不为默认可用样式
            // Loaded is hooked for both undo and redo, before the branch that tells them apart.
            rSplitButton.Loaded += RedoUndo_Loaded;
            // The first test is for undo; every other Id is treated as redo, which matches the two
            // Ids createElement routes here.
            if ("AcQATUndo" == tbstdItem.Id || "ID_QTUndo" == tbstdItem.Id)
            {
                // The native undo state is reset to disabled when the bridge exists, so it matches
                // the button, which starts disabled.
                if (RedoUndoNet != null)
                {
                    RedoUndoNet.SetUndoEnabled(false);
                }
                rSplitButton.DropDownOpened += ID_QTUndo_DropDownOpened;
                rSplitButton.Click += Undo_Click;
                rSplitButton.IsEnabledChanged += m_qtUndo_IsEnabledChanged;
                CuiRibbon.m_qtUndo = rSplitButton;
            }
            else
            {
                // Redo mirrors undo: the native redo state is disabled, and the redo handlers and
                // static field are set instead.
                if (RedoUndoNet != null)
                {
                    RedoUndoNet.SetRedoEnabled(false);
                }
                rSplitButton.DropDownOpened += ID_QTRedo_DropDownOpened;
                rSplitButton.Click += Redo_Click;
                rSplitButton.IsEnabledChanged += m_qtRedo_IsEnabledChanged;
                CuiRibbon.m_qtRedo = rSplitButton;
            }

            return btn;
        }


        /// <summary>
        /// create a Ribbon command button
        /// </summary>
        protected IWPFElement createRibbonCommandButton(CuiObject data, IWPFElement parentElm)
        {
            // The kind of control built depends on the parent. A stack panel or the quick access
            // toolbar gets a ribbon button, a split button gets an application menu item, and any
            // other parent gets null.
            ZwRibbonCommandButton ribCommButton = null;
            RibbonCommandButton ribcomm = data as RibbonCommandButton;

            if (ribcomm == null)
            {
                return ribCommButton;
            }

            string strUID = ribcomm.UID;
            string strCuiFileName = GetCuiFileNameByObj(ribcomm);
            if (parentElm is ZwStackPanel || parentElm is ZwRibbonQuickAccessToolBar)
            {
                EvnoTec.Controls.ZwRibbon.RibbonButton rButton = new EvnoTec.Controls.ZwRibbon.RibbonButton();
                ribCommButton = new ZwRibbonCommandButton(strUID, EnumControlType.RIBBON_TEXTBUTTON, parentElm, rButton);
                ribCommButton.Data = data;
                ribCommButton.Tag = ribCommButton;
                // The command is resolved by Id when no MenuMacroID is set, otherwise by database
                // and macro id. When neither matches, the button is still returned, but without
                // image, tooltip or click handler.
                if (string.IsNullOrEmpty(ribcomm.MenuMacroID))
                {
                    ribCommButton.Command = GetElementCommand(ribcomm.Id);
                }
                else
                {
                    ribCommButton.Command = GetElementCommand(ribcomm.Database, ribcomm.MenuMacroID);
                }
                if (ribCommButton.Command != null)
                {
                    // The image size follows ButtonStyle. The three Large styles load the large
                    // image with the extra true argument, the two Small styles load the small
                    // image, and any other style gets no image.
                    switch (ribcomm.ButtonStyle)
                    {
                        case "LargeWithText":
                        case "LargeWithoutText":
                        case "LargeWithHorizontalText":
                            {
                                ribCommButton.LargeImageSource = GetImageSource(data.Database, strCuiFileName, ribCommButton.Command.LargeCommandImage, true);
                                break;
                            }

                        case "SmallWithText":
                        case "SmallWithoutText":
                            {
                                ribCommButton.SmallImageSource = GetImageSource(data.Database, strCuiFileName, ribCommButton.Command.SmallCommandImage);
                                break;
                            }

                        default:
                            {
                                break;
                            }
                    }

                    ribCommButton.TooltipTitle = ribCommButton.Command.Tooltip.Title;
                    ribCommButton.TooltipDescription = ribCommButton.Command.HelpString;
                    ribCommButton.TooltipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
                    // The command receives the WPF button as its parameter, matching the quick
                    // access buttons.
                    ribCommButton.Command.CommandParameter = rButton;
                    rButton.Click += new RoutedEventHandler(rBtn_Click);

                    string strMenuMacroId = ribcomm.MenuMacroID;

                    // Macro ids are compared case-insensitively. For example "id_vpclip" matches
                    // "ID_Vpclip", and a match announces the new button through the message center
                    // as RIBBONBUTTON_ISCREATED.
                    if (string.Compare(strMenuMacroId, "ID_Vpclip", true) == 0 ||
                        string.Compare(strMenuMacroId, "ID_VportClip", true) == 0 ||
                        string.Compare(strMenuMacroId, "ID_Vports_J", true) == 0
                        )
                    {
                        ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.RIBBONBUTTON_ISCREATED, rButton, null);
                    }
                }

                // Only styles that show text get a Label. An empty Text falls back to the command
                // name, which needs a resolved command, so a button with neither text nor command
                // stays unlabeled.
                if (ribcomm.ButtonStyle == "LargeWithText" ||
                    ribcomm.ButtonStyle == "SmallWithText" ||
                    ribcomm.ButtonStyle == "LargeWithHorizontalText"
                    )
                {
                    ribCommButton.Label = ribcomm.Text;
                    if (string.IsNullOrEmpty(ribCommButton.Label) && ribCommButton.Command != null)
                    {
                        ribCommButton.Label = ribCommButton.Command.CommandName;
                    }
                }
            }
            else if (parentElm is ZwRibbonSplitButton)
            {
                // Inside a split button, each command becomes a context menu item whose Header is
                // the customization Text.
                RibbonMenuControlFactory.RibbonApplicationContextMenuItem rApplicationMenuItem =
                    new RibbonApplicationContextMenuItem();
                ribCommButton = new ZwRibbonCommandButton(strUID, EnumControlType.RIBBON_APPLICATION_MENU_ITEM,
                    parentElm, rApplicationMenuItem);
                ribCommButton.Data = data;
                ribCommButton.Header = ribcomm.Text;
                ribCommButton.Tag = ribCommButton;
                if (string.IsNullOrEmpty(ribcomm.MenuMacroID))
                {
                    ribCommButton.Command = GetElementCommand(ribcomm.Id);
                }
                else
                {
                    ribCommButton.Command = GetElementCommand(ribcomm.Database, ribcomm.MenuMacroID);
                }
                if (ribCommButton.Command != null)
                {
                    // Header is set from ribcomm.Text just above; a null Text counts as empty.
                    if (string.IsNullOrEmpty(Convert.ToString(ribCommButton.Header)))
                    {
                        ribCommButton.Header = ribCommButton.Command.CommandName;
                    }

                    // Menu items always take the large command image, whatever ButtonStyle is set.
                    ribCommButton.ImageSource = GetImageSource(data.Database, strCuiFileName, ribCommButton.Command.LargeCommandImage, true);
                    ribCommButton.TooltipTitle = ribCommButton.Command.Tooltip.Title;
                    ribCommButton.TooltipDescription = ribCommButton.Command.HelpString;
                    ribCommButton.TooltipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
                    ribCommButton.Command.CommandParameter = rApplicationMenuItem;
                    // Menu items use splitItem_Click rather than rBtn_Click, with the item itself
                    // as the command parameter.
                    rApplicationMenuItem.Click += new RoutedEventHandler(splitItem_Click);
                }

                // 在split子元素是列表样式的时候不显示文本
                if (parentElm.Data != null)
                {
                    // An "Icon" list style on the parent split button clears the Header even when
                    // it came from Text or the command name. This runs last, so it overrides both.
                    RibbonSplitButton parentBtn = parentElm.Data as RibbonSplitButton;
                    if ("Icon" == parentBtn.ListStyle)
                    {
                        ribCommButton.Header = string.Empty;
                    }
                }
            }

            return ribCommButton;
        }
        /// <summary>
        /// create a Ribbon dataBound dropDown
        /// </summary>
        protected IWPFElement createRibbonDataBoundDropDown(CuiObject data, IWPFElement parentElm)
        {
            return null;
        }

        /// <summary>
        /// create a Ribbon seperator
        /// </summary>
        protected IWPFElement createRibbonSeparator(CuiObject data, IWPFElement parentElm)
        {
            // Returns null for non-separator data, for "Spacer" style, and for any parent that is
            // neither a split button, the quick access toolbar, nor a stack panel built from a
            // ribbon row.
            ZwRibbonSeparator ribbonSeparator = null;

            RibbonSeparator ribSep = data as RibbonSeparator;
            if (ribSep == null)
            {
                return ribbonSeparator;
            }
            if ("Spacer" == ribSep.SeparatorStyle)
                return ribbonSeparator; // 选项卡面板的spacer分隔线占位，不创建UI;下拉子菜单的暂时在子菜单创建分隔线
            string strUID = ribSep.UID;
            CuiObject container = null;
            // The parent's source data is read so that a stack panel can be checked as coming from
            // a RibbonRow.
            if (parentElm.Data != null)
            {
                container = parentElm.Data as CuiObject;
            }
            // Inside a split button drop-down, a standard ribbon separator control is used.
            if (parentElm is ZwRibbonSplitButton)
            {
                EvnoTec.Controls.ZwRibbon.RibbonSeparator sep = new EvnoTec.Controls.ZwRibbon.RibbonSeparator();
                ribbonSeparator = new ZwRibbonSeparator(strUID, EnumControlType.RIBBON_SPLIT_SEPARATOR, parentElm, sep);
            }
            //for qat buttons & qath panl buttons
            else if (parentElm is ZwRibbonQuickAccessToolBar ||
                (parentElm is ZwStackPanel && container != null && container is RibbonRow))
            {
                // Toolbar and row separators are drawn as a thin rectangle. Its colour is built
                // from the RGB parts of the menu border background colour, with full opacity.
                ribbonSeparator = createRibbonOwnerDrawSeparator(strUID, parentElm,
                  System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonMenuBorderBkgColor.R, ZwWpfHelp.mRibbonMenuBorderBkgColor.G, ZwWpfHelp.mRibbonMenuBorderBkgColor.B));
            }

            // 所有种类的分隔符，都共享cui分隔符的数据
            if (ribbonSeparator != null)
            {
                ribbonSeparator.Data = data;
            }
            return ribbonSeparator;
        }
        /// <summary>
        /// create an owner-drawn ribbon separator
        /// </summary>
        /// <param name="strUID">uid to represent this control(type: string)</param>
        /// <param name="parentElm">the parent that owned this control</param>
        /// <returns>a wpf ribbon sperator</returns>
        private ZwRibbonSeparator createRibbonOwnerDrawSeparator(string strUID, IWPFElement parentElm, Color color)
        {
            // Draws a vertical line that fills its parent's height. Its 1-pixel width plus a
            // 2-pixel margin on each side takes up 5 pixels across.
            Rectangle rect = new Rectangle();
            rect.Fill = new SolidColorBrush(color);
            rect.Width = 1;
            rect.VerticalAlignment = VerticalAlignment.Stretch;
            rect.Margin = new Thickness(2);

            // The drawn separator is registered with the same control type as split-button
            // separators.
            return new ZwRibbonSeparator(strUID, EnumControlType.RIBBON_SPLIT_SEPARATOR, parentElm, rect);
        }
        /// <summary>
        /// create a Ribbon split button
        /// </summary>
        protected IWPFElement createRibbonSplitButton(CuiObject data, IWPFElement parentElm)
        {
            // A split button takes its command, image and tooltip from its first child, if that
            // child is a command button. Its children are then built recursively, and its label
            // comes either from its own text or from the first child's header.
            ZwRibbonSplitButton ribSplitButton = null;

            RibbonSplitButton ribSplit = data as RibbonSplitButton;
            if (ribSplit == null)
            {
                return ribSplitButton;
            }

            CuiObjectContainer container = null;
            // With no sub-element container, or an empty one, no command is set and no children
            // are created. The button is still returned, though it may get no label.
            if (ribSplit.RibboSplitButtonSubElements != null)
            {
                container = ribSplit.RibboSplitButtonSubElements;
            }

            string strUID = ribSplit.UID;
            string strCuiFileName = GetCuiFileNameByObj(ribSplit);

            EvnoTec.Controls.ZwRibbon.RibbonSplitButton split = new EvnoTec.Controls.ZwRibbon.RibbonSplitButton();

            ribSplitButton = new ZwRibbonSplitButton(strUID, EnumControlType.RIBBON_SPLIT_BUTTON, parentElm, split);
            ribSplitButton.Data = data;
            ribSplitButton.VerticalAlignment = VerticalAlignment.Center;
            ribSplitButton.Tag = ribSplitButton;
            ribSplitButton.Behavior = ribSplit.Behavior;
            if (container != null && container.ChildCount > 0)
            {
                // Only index 0 drives the button's own command. A first child of any other kind
                // leaves the command unset, though the children are still built below.
                RibbonCommandButton comm = container[0] as RibbonCommandButton;
                if (comm != null)
                {
                    if (string.IsNullOrEmpty(comm.MenuMacroID))
                    {
                        ribSplitButton.Command = GetElementCommand(comm.Id);
                    }
                    else
                    {
                        ribSplitButton.Command = GetElementCommand(ribSplit.Database, comm.MenuMacroID);
                    }
                    if (ribSplitButton.Command != null)
                    {
                        switch (ribSplit.ButtonStyle)
                        {
                            case "LargeWithText":
                            case "LargeWithoutText":
                            case "LargeWithHorizontalText":
                                {
                                    ribSplitButton.LargeImageSource = GetImageSource(data.Database, strCuiFileName, ribSplitButton.Command.LargeCommandImage, true);
                                    break;
                                }

                            case "SmallWithText":
                            case "SmallWithoutText":
                                {
                                    ribSplitButton.SmallImageSource = GetImageSource(data.Database, strCuiFileName, ribSplitButton.Command.SmallCommandImage);
                                    break;
                                }

                            default:
                                {
                                    break;
                                }
                        }
                        ribSplitButton.TooltipTitle = ribSplitButton.Command.Tooltip.Title;
                        ribSplitButton.TooltipDescription = ribSplitButton.Command.HelpString;
                        ribSplitButton.TooltipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
                        // For "DropDownNoFollow" the split button's own tooltip text takes
                        // priority over the child command's. The title is replaced only when
                        // non-empty, while the description is replaced or cleared whenever a
                        // Description object exists.
                        if (ribSplitButton.Behavior == "DropDownNoFollow")
                        {
                            if (ribSplit.TooltipTitle != null && !string.IsNullOrEmpty(ribSplit.TooltipTitle.AbcText))
                            {
                                ribSplitButton.TooltipTitle = ribSplit.TooltipTitle.AbcText;
                            }

                            if (ribSplit.Description != null)
                            {
                                if (!string.IsNullOrEmpty(ribSplit.Description.AbcText))
                                {
                                    ribSplitButton.TooltipDescription = ribSplit.Description.AbcText;
                                }
                                else
                                {
                                    ribSplitButton.TooltipDescription = string.Empty;
                                }
                            }
                        }
                        // The command receives the split control as its parameter and reacts to
                        // clicks through rBtn_Click, just like a plain button.
                        ribSplitButton.Command.CommandParameter = split;
                        split.Click += new RoutedEventHandler(rBtn_Click);

                        string strMenuMacroId = comm.MenuMacroID;

                        // Both spellings are compared case-insensitively; a match sends
                        // RIBBONBUTTON_ISCREATED with the split control.
                        if (string.Compare(strMenuMacroId, "ID_Vports", true) == 0 || string.Compare(strMenuMacroId, "ID_VPORTS", true) == 0
                            )
                        {
                            ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.RIBBONBUTTON_ISCREATED, split, null);
                        }
                    }
                }

                // Each child goes back through createElement with this split button as parent.
                // Command buttons therefore take the menu-item path, and separators the
                // split-separator path. Null children are skipped.
                foreach (CuiObject cuiObj in ribSplit.RibboSplitButtonSubElements)
                {
                    IWPFElement childUI = this.createElement(cuiObj, ribSplitButton);
                    if (ribSplitButton != null && childUI != null)
                    {
                        ribSplitButton.AddChildElement(childUI);
                    }
                }
            }

            // Labels are set only after the children exist, because the non-static case reads the
            // first child's header.
            if (ribSplit.ButtonStyle == "LargeWithText" ||
                ribSplit.ButtonStyle == "SmallWithText" ||
                ribSplit.ButtonStyle == "LargeWithHorizontalText"
                )
            {
                // "SplitFollowStaticText" and the two listed UIDs keep the split button's own Text
                // as the label.
                if (ribSplit.Behavior == "SplitFollowStaticText" ||
                    ribSplit.UID == "Id_PlineArray" ||
                    ribSplit.UID == "Id_EditAttr")
                    ribSplitButton.Label = ribSplit.Text;
                else
                {
                    // In every other case the label copies the first child's Header, and only when
                    // that child's control is a RibbonApplicationMenuItem. Otherwise the label is
                    // left unset.
                    IWPFElement childUI = ribSplitButton.GetChildElement(0);
                    if (childUI != null)
                    {
                        EvnoTec.Controls.ZwRibbon.RibbonApplicationMenuItem childBtn = childUI.FrameworkElm as EvnoTec.Controls.ZwRibbon.RibbonApplicationMenuItem;
                        if (childBtn != null)
                        {
                            ribSplitButton.Label = Convert.ToString(childBtn.Header);
                        }
                    }
                }
            }

            return ribSplitButton;
        }

        /// <summary>
        /// create a Ribbon toggle button
        /// </summary>
        protected IWPFElement createRibbonToggleButton(CuiObject data, IWPFElement parentElm)
        {
            // Builds a toggle button the same way as a command button. The draw-order toggle is
            // the exception: it skips the command image and gets a special image, enabled state
            // and mouse handlers.
            ZwRibbonToggleButton ribbonToggleButton = null;

            RibbonToggleButton ribTog = data as RibbonToggleButton;
            if (ribTog == null)
            {
                return ribbonToggleButton;
            }

            string strUID = ribTog.UID;
            string strCuiFileName = GetCuiFileNameByObj(ribTog);
            EvnoTec.Controls.ZwRibbon.RibbonToggleButton toggBtn = new EvnoTec.Controls.ZwRibbon.RibbonToggleButton();

            ribbonToggleButton = new ZwRibbonToggleButton(strUID, EnumControlType.RIBBON_TEXTBUTTON, parentElm, toggBtn);
            ribbonToggleButton.Data = data;
            ribbonToggleButton.Tag = ribbonToggleButton;
            if (string.IsNullOrEmpty(ribTog.MenuMacroID))
            {
                ribbonToggleButton.Command = GetElementCommand(ribTog.Id);
            }
            else
            {
                ribbonToggleButton.Command = GetElementCommand(ribTog.Database, ribTog.MenuMacroID);
            }
            // Either spelling of the draw-order Id marks this toggle as the special draw-order
            // control.
            bool isSysDrawOrder = ((ribTog.Id == "ZwDrawOrderRibbonToggleButton") || (ribTog.Id == "AcDrawOrderRibbonToggleButton"));
            if (ribbonToggleButton.Command != null)
            {
                switch (ribTog.ButtonStyle)
                {
                    case "LargeWithText":
                    case "LargeWithoutText":
                    case "LargeWithHorizontalText":
                        {
                            // The command's image is skipped for draw order, because a dedicated
                            // image is assigned further down.
                            if (!isSysDrawOrder)
                            {
                                ribbonToggleButton.LargeImageSource = GetImageSource(data.Database, strCuiFileName, ribbonToggleButton.Command.LargeCommandImage, true);
                            }
                            break;
                        }

                    case "SmallWithText":
                    case "SmallWithoutText":
                        {
                            if (!isSysDrawOrder)
                            {
                                ribbonToggleButton.SmallImageSource = GetImageSource(data.Database, strCuiFileName, ribbonToggleButton.Command.SmallCommandImage);
                            }
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }

                ribbonToggleButton.TooltipTitle = ribbonToggleButton.Command.Tooltip.Title;
                ribbonToggleButton.TooltipDescription = ribbonToggleButton.Command.HelpString;
                ribbonToggleButton.TooltipFooterTitle = UiCreatorResUtil.GetString("ID_RB1043");
                ribbonToggleButton.Command.CommandParameter = toggBtn;
                toggBtn.Click += new RoutedEventHandler(rBtn_Click);

                // The draw-order branch runs only when a command was found, since it sits inside
                // the command check.
                if (isSysDrawOrder)
                {
                    //创建Draw Order控件
                    toggBtn.LargeImageSource = ZwNetBase.getBitmapImageForDrawOrder(false);
                    int nfcmp1 = Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOW1"));
                    int nfcmp2 = Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOW2"));
                    // The toggle is enabled only when both FCMPSHOW1 and FCMPSHOW2 convert to
                    // non-zero. For example, values 1 and 0 disable it, while 1 and 1 enable it.
                    if (nfcmp1 == 0 || nfcmp2 == 0)
                    {
                        toggBtn.IsEnabled = false;
                    }
                    else
                    {
                        toggBtn.IsEnabled = true;
                    }
                    toggBtn.MouseMove += ribbonTogBtnDrawOrder_MouseMove;
                    toggBtn.MouseLeave += ribbonToggleButton_MouseLeave;
                    // The draw-order toggle is kept in a static CuiRibbon field, so other code can
                    // reach it after creation.
                    CuiRibbon.m_ribbonTogBtnDrawOrder = toggBtn;
                }
                // Every toggle with a command, draw order or not, is announced as
                // RIBBONTOGGLEBUTTON_ISCREATED.
                ZwWpfHelp.m_MsgCenter.SendMessage(null, null, MsgType.RIBBONTOGGLEBUTTON_ISCREATED, toggBtn, null);

            }

            // The label rules match createRibbonCommandButton: text styles show Text, falling back
            // to the command name.
            if (ribTog.ButtonStyle == "LargeWithText" ||
                ribTog.ButtonStyle == "SmallWithText" ||
                ribTog.ButtonStyle == "LargeWithHorizontalText"
                )
            {
                ribbonToggleButton.Label = ribTog.Text;
                if (string.IsNullOrEmpty(ribbonToggleButton.Label) && ribbonToggleButton.Command != null)
                {
                    ribbonToggleButton.Label = ribbonToggleButton.Command.CommandName;
                }
            }

            return ribbonToggleButton;
        }

        /// <summary>
        /// Never returns an element. When the parent is a panel source and the launcher has a
        /// CommandID, it restyles the panel's group with the "RibbonGroupWithDlg" style from the
        /// root control's second merged dictionary.
        /// </summary>
        protected IWPFElement createDialogboxLauncher(CuiObject data, IWPFElement parentElm)
        {
            if (parentElm != null && data != null)
            {
                DialogBoxLauncher launcher = data as DialogBoxLauncher;
                ZwRibbonPanelSource panel = parentElm as ZwRibbonPanelSource;
                if (launcher != null && !string.IsNullOrEmpty(launcher.CommandID) && panel != null)
                {
                    object groupstyle = UiCreator.sRibbonRootCtrl.Resources.MergedDictionaries[1]["RibbonGroupWithDlg"];
                    EvnoTec.Controls.ZwRibbon.RibbonGroup group = panel._RibbonGroup;
                    group.Style = groupstyle as Style;

                    // The style is applied even if no command is found. The command is stored on
                    // the group's Tag only when it resolves.
                    ICommand command = GetElementCommand(launcher.Database, launcher.CommandID);
                    if (command != null)
                    {
                        group.Tag = command;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// create a Ribbon panel break
        /// </summary>
        protected IWPFElement createRibbonPanelBreak(CuiObject data, IWPFElement parentElm)
        {
            return null;
        }

        #endregion  create ribbon control
    }
}
