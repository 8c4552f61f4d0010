/*
 * Builds the command objects that ribbon and quick access toolbar elements bind to, chosen by an
 * element id string. GetElementCommand turns a button id into a filled-in ZwCommand: its name and
 * help text come from UiCreatorResUtil resource lookups, its action is a menu macro string and its
 * icons are image keys. CreateCommand handles combo boxes, galleries, sliders and similar
 * controls, but gives them only a tooltip with a title and a text. Most ids are accepted in two
 * spellings, one starting with Ac and one with Zw or ID_, and stacked case labels send both to the
 * same branch. A few branches read system variables through ZwDocNet when they run, so the
 * returned icon matches the current switch state, and GetCuiFileNameByObj reports which
 * customization file a CuiObject came from.
 */
using System;
using System.Text;

using ZwRibbonBase;
using ZwRibbonControls;
using ZwRibbonSupport;

namespace RaltaRen
{
    public partial class RibbonMenuControlFactory : IRibbonElementFactory
    {
        #region Function for Cuix element

        /// <summary>
        /// Turns a ribbon or toolbar button id into a newly built command and never returns null. A
        /// known id gets a localized name, a tooltip titled with that name, a macro in CommandText,
        /// small and large image keys and a localized help string, though some branches skip the
        /// macro or images. Any other id falls to the default branch. Each call creates a new
        /// ZwCommand and a new tooltip, so two calls for the same id give two separate objects.
        /// </summary>
        protected ICommand GetElementCommand(string strId)
        {
            // Starts as null, but every branch, including default, assigns it before the switch
            // ends, so the return below is never null.
            ICommand myCommand = null;
            // In C# all sections of one switch share one declaration scope. That is why each
            // branch declares its lookup holder under its own name (objResultTP, objResultCL and
            // so on): declaring objResult again in a second branch would not compile.
            switch (strId)
            {
                #region New_Controls
                // Each stacked pair of labels is one button known by two ids, so a new spelling of
                // an existing button needs only another label, not a copy of the branch.
                case "AcPropertiesCommandToggleButton":
                case "ZwPropertiesToggleButton":
                    myCommand = new ZwCommand();
                    // The lookup is held as object and converted with ToString only after the null
                    // test, so a missing resource never causes a call on null.
                    object objResult = null;
                    // When this returns null, CommandName is left as a new ZwCommand has it, and
                    // the tooltip title below copies that unset value.
                    objResult = UiCreatorResUtil.GetString("ID_RB1720");
                    if (objResult != null)
                    {
                        myCommand.CommandName = objResult.ToString();
                    }
                    // The tooltip is created before its title is read, because Tooltip is null on
                    // a new command as far as this method is concerned.
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    // This must run after the name assignment: moved above the lookup, the tooltip
                    // would show the unset initial name instead of the localized one.
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // $M= evaluates the expression after it and runs the text it produces.
                    // $(>,$(getvar,opmstate),0) gives 1 while opmstate is above 0, so the button
                    // runs _propertiesclose when the palette reports open and _properties
                    // otherwise. With opmstate 0 the if picks ^C^C_properties. The ^C^C first
                    // cancels any running command, and the trailing space acts as Enter.
                    myCommand.CommandText = "$M=$(if,$(and,$(>,$(getvar,opmstate),0)),^C^C_propertiesclose,^C^C_properties) ";
                    // Both sizes use the same image key; only the key string is stored here, and
                    // the image is loaded elsewhere.
                    myCommand.SmallCommandImage = "ZWRC_MODIFY";
                    myCommand.LargeCommandImage = "ZWRC_MODIFY";
                    // The holder is reused for the help lookup because the name has already been
                    // copied out of it.
                    objResult = UiCreatorResUtil.GetString("ID_RB1721");
                    if (objResult != null)
                    {
                        myCommand.HelpString = objResult.ToString();
                    }
                    break;
                case "AcToolPaletteCommandToggleButton":
                case "ZwToolPalettesToggleButton":
                    myCommand = new ZwCommand();
                    object objResultTP = null;
                    objResultTP = UiCreatorResUtil.GetString("ID_RB1830");
                    if (objResultTP != null)
                    {
                        myCommand.CommandName = objResultTP.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // $(and,x,1) is the bitwise and of tpstate with 1, so any odd tpstate picks
                    // the close command and any even value, such as 0, picks open. The leading
                    // apostrophe runs the command transparently, with no ^C^C cancel, so it can
                    // start while another command is active.
                    myCommand.CommandText = "$M=$(if,$(and,$(getvar,tpstate),1),'_ToolPalettesClose,'_ToolPalettes) ";
                    myCommand.SmallCommandImage = "ZWRC_TPALETTE";
                    myCommand.LargeCommandImage = "ZWRC_TPALETTE";
                    objResultTP = UiCreatorResUtil.GetString("ID_RB1831");
                    if (objResultTP != null)
                    {
                        myCommand.HelpString = objResultTP.ToString();
                    }
                    break;
                case "AcCommandLineCommandToggleButton":
                case "ZwCommandLineToggleButton":
                    myCommand = new ZwCommand();
                    object objResultCL = null;
                    objResultCL = UiCreatorResUtil.GetString("ID_RB1309");
                    if (objResultCL != null)
                    {
                        myCommand.CommandName = objResultCL.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // Same bit test on clistate, but each choice starts with ^C^C. A clistate of 1
                    // gives _commandlinehide and 0 gives _commandline, and any running command is
                    // cancelled either way.
                    myCommand.CommandText = "$M=$(if,$(and,$(getvar,clistate),1),^C^C_commandlinehide,^C^C_commandline) ";
                    myCommand.SmallCommandImage = "ZWRC_COMMANDLINE";
                    myCommand.LargeCommandImage = "ZWRC_COMMANDLINE";
                    // The help key is ID_RB1311 while the name key is ID_RB1309, so these two keys
                    // are not consecutive as they are in most branches.
                    objResultCL = UiCreatorResUtil.GetString("ID_RB1311");
                    if (objResultCL != null)
                    {
                        myCommand.HelpString = objResultCL.ToString();
                    }
                    break;
                case "AcQuickCalcCommandToggleButton":
                case "ZwQuickCalcToggleButton":
                    myCommand = new ZwCommand();
                    object objResultQC = null;
                    objResultQC = UiCreatorResUtil.GetString("ID_RB4256");
                    if (objResultQC != null)
                    {
                        myCommand.CommandName = objResultQC.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // This tests equality with 0 instead of a bit, and the branches are in the
                    // opposite order: qcstate 0 opens the calculator, and any other value,
                    // including 2, runs _QcClose.
                    myCommand.CommandText = "$M=$(if,$(eq,$(getvar,qcstate),0),'_QuickCalc,'_QcClose) ";
                    myCommand.SmallCommandImage = "ZWRC_QUICKCALC";
                    myCommand.LargeCommandImage = "ZWRC_QUICKCALC";
                    objResultQC = UiCreatorResUtil.GetString("ID_RB4257");
                    if (objResultQC != null)
                    {
                        myCommand.HelpString = objResultQC.ToString();
                    }
                    break;
                case "AcDesignCenterCommandToggleButton":
                case "ZwDesignCenterToggleButton":
                    myCommand = new ZwCommand();
                    object objResultDC = null;
                    objResultDC = UiCreatorResUtil.GetString("ID_RB4258");
                    if (objResultDC != null)
                    {
                        myCommand.CommandName = objResultDC.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // Bit test on adcstate: 1 or 3 runs '_AdcClose and 0 or 2 runs '_Adc, both
                    // transparent.
                    myCommand.CommandText = "$M=$(if,$(and,$(getvar,adcstate),1),'_AdcClose,'_Adc) ";
                    myCommand.SmallCommandImage = "ZWRC_ADCENTER";
                    myCommand.LargeCommandImage = "ZWRC_ADCENTER";
                    objResultDC = UiCreatorResUtil.GetString("ID_RB4259");
                    if (objResultDC != null)
                    {
                        myCommand.HelpString = objResultDC.ToString();
                    }
                    break;
                case "AcSmartMouseToggleButton":
                case "ZwSmartMouseToggleButton":
                    myCommand = new ZwCommand();
                    object objResultSM = null;
                    objResultSM = UiCreatorResUtil.GetString("ID_RB2201");
                    if (objResultSM != null)
                    {
                        myCommand.CommandName = objResultSM.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // The macro has no condition and no $M= prefix, so each click runs _smartmouse
                    // the same way whatever the current state is.
                    myCommand.CommandText = "_smartmouse";
                    myCommand.SmallCommandImage = "ZWRC_MOUSEGESTURE";
                    myCommand.LargeCommandImage = "ZWRC_MOUSEGESTURE";
                    objResultSM = UiCreatorResUtil.GetString("ID_RB2202");
                    if (objResultSM != null)
                    {
                        myCommand.HelpString = objResultSM.ToString();
                    }
                    break;
                case "AcLayerManagerToggleButton":
                case "ZwLayerManagerToggleButton":
                    myCommand = new ZwCommand();
                    object objResultLM = null;
                    objResultLM = UiCreatorResUtil.GetString("ID_RB3679");
                    if (objResultLM != null)
                    {
                        myCommand.CommandName = objResultLM.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // An odd layermanagerstate closes the layer palette and an even one opens it,
                    // both as transparent commands.
                    myCommand.CommandText = "$M=$(if,$(and,$(getvar,layermanagerstate),1),'_LayerClose,'_Layer) ";
                    myCommand.SmallCommandImage = "ZWRC_LAYERS";
                    myCommand.LargeCommandImage = "ZWRC_LAYERS";
                    objResultLM = UiCreatorResUtil.GetString("ID_RB3680");
                    if (objResultLM != null)
                    {
                        myCommand.HelpString = objResultLM.ToString();
                    }
                    break;
                case "AcPdfOsnapToggleButton":
                case "ZwPdfOsnapToggleButton":
                    myCommand = new ZwCommand();
                    object objResultPdfOsnap = null;
                    objResultPdfOsnap = UiCreatorResUtil.GetString("ID_RB4265");
                    if (objResultPdfOsnap != null)
                    {
                        myCommand.CommandName = objResultPdfOsnap.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // The eval produces the text "_pdfosnap 1" when pdfosnap is 0 and "_pdfosnap
                    // 0" for any other value. A value of 2 would therefore also be switched to 0,
                    // not treated as off.
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,pdfosnap),0),$(eval,_pdfosnap 1),$(eval,_pdfosnap 0)) ";
                    myCommand.SmallCommandImage = "ZWRC_PDFOSNAP";
                    myCommand.LargeCommandImage = "ZWRC_PDFOSNAP";
                    objResultPdfOsnap = UiCreatorResUtil.GetString("ID_RB4266");
                    if (objResultPdfOsnap != null)
                    {
                        myCommand.HelpString = objResultPdfOsnap.ToString();
                    }
                    break;
                case "AcDwfOsnapToggleButton":
                case "ZwDwfOsnapToggleButton":
                    myCommand = new ZwCommand();
                    object objResultDwfOsnap = null;
                    // This branch uses the same name resource, ID_RB4265, as the PDF branch, but
                    // its own help key, ID_RB4267, and its own macro. The two buttons can
                    // therefore share a title while their help differs.
                    objResultDwfOsnap = UiCreatorResUtil.GetString("ID_RB4265");
                    if (objResultDwfOsnap != null)
                    {
                        myCommand.CommandName = objResultDwfOsnap.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // Same flip as the PDF switch, applied to dwfosnap: 0 becomes 1 and any other
                    // value becomes 0.
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,dwfosnap),0),$(eval,_dwfosnap 1),$(eval,_dwfosnap 0)) ";
                    myCommand.SmallCommandImage = "ZWRC_DWFOSNAP";
                    myCommand.LargeCommandImage = "ZWRC_DWFOSNAP";
                    objResultDwfOsnap = UiCreatorResUtil.GetString("ID_RB4267");
                    if (objResultDwfOsnap != null)
                    {
                        myCommand.HelpString = objResultDwfOsnap.ToString();
                    }
                    break;
                // Only one spelling maps here; there is no Ac-prefixed label for this button.
                case "ZwFielddisplayToggleButton":
                    myCommand = new ZwCommand();
                    object objResultFielddisplay = null;
                    objResultFielddisplay = UiCreatorResUtil.GetString("ID_RB1551");
                    if (objResultFielddisplay != null)
                    {
                        myCommand.CommandName = objResultFielddisplay.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // fielddisplay is flipped the same way: 0 becomes 1 and anything else becomes
                    // 0.
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,fielddisplay),0),$(eval,_fielddisplay 1),$(eval,_fielddisplay 0)) ";
                    myCommand.SmallCommandImage = "ZWRC_FIELDDISPLAY";
                    myCommand.LargeCommandImage = "ZWRC_FIELDDISPLAY";
                    objResultFielddisplay = UiCreatorResUtil.GetString("ID_RB1552");
                    if (objResultFielddisplay != null)
                    {
                        myCommand.HelpString = objResultFielddisplay.ToString();
                    }
                    break;
                #endregion
                #region QAT_Controls
                // Quick access toolbar buttons run fixed commands with no state test, each
                // starting with ^C^C so any running command is cleared first.
                case "AcQATNew":
                case "ID_QTNew":
                    myCommand = new ZwCommand();
                    object objResultNew = null;
                    objResultNew = UiCreatorResUtil.GetString("ID_RB1728");
                    if (objResultNew != null)
                    {
                        myCommand.CommandName = objResultNew.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // _qnew takes no prompt, unlike _open and _saveas below; the macro text is the
                    // only difference from those branches.
                    myCommand.CommandText = "^C^C_qnew";
                    myCommand.SmallCommandImage = "ZWRC_NEW";
                    myCommand.LargeCommandImage = "ZWRC_NEW";
                    objResultNew = UiCreatorResUtil.GetString("ID_RB1729");
                    if (objResultNew != null)
                    {
                        myCommand.HelpString = objResultNew.ToString();
                    }
                    break;
                case "AcQATOpen":
                case "ID_QTOpen":
                    myCommand = new ZwCommand();
                    object objResultOpen = null;
                    objResultOpen = UiCreatorResUtil.GetString("ID_RB1730");
                    if (objResultOpen != null)
                    {
                        myCommand.CommandName = objResultOpen.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "^C^C_open";
                    myCommand.SmallCommandImage = "ZWRC_OPEN";
                    myCommand.LargeCommandImage = "ZWRC_OPEN";
                    objResultOpen = UiCreatorResUtil.GetString("ID_RB1731");
                    if (objResultOpen != null)
                    {
                        myCommand.HelpString = objResultOpen.ToString();
                    }
                    break;
                case "AcQATSave":
                case "ID_QTSave":
                    myCommand = new ZwCommand();
                    object objResultSAVE = null;
                    objResultSAVE = UiCreatorResUtil.GetString("ID_RB1738");
                    if (objResultSAVE != null)
                    {
                        myCommand.CommandName = objResultSAVE.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // _qsave and _saveas below are separate branches with separate resource pairs
                    // (ID_RB1738/1739 and ID_RB1740/1741), even though the branch code is the
                    // same.
                    myCommand.CommandText = "^C^C_qsave";
                    myCommand.SmallCommandImage = "ZWRC_SAVE";
                    myCommand.LargeCommandImage = "ZWRC_SAVE";
                    objResultSAVE = UiCreatorResUtil.GetString("ID_RB1739");
                    if (objResultSAVE != null)
                    {
                        myCommand.HelpString = objResultSAVE.ToString();
                    }
                    break;
                case "AcQATSaveAs":
                case "ID_QTSaveAs":
                    myCommand = new ZwCommand();
                    object objResultSAVEAS = null;
                    objResultSAVEAS = UiCreatorResUtil.GetString("ID_RB1740");
                    if (objResultSAVEAS != null)
                    {
                        myCommand.CommandName = objResultSAVEAS.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "^C^C_saveas";
                    myCommand.SmallCommandImage = "ZWRC_SAVEAS";
                    myCommand.LargeCommandImage = "ZWRC_SAVEAS";
                    objResultSAVEAS = UiCreatorResUtil.GetString("ID_RB1741");
                    if (objResultSAVEAS != null)
                    {
                        myCommand.HelpString = objResultSAVEAS.ToString();
                    }
                    break;
                case "AcQATPlot":
                // The Ac label reads plot and the ID_ label reads print; both get the same _plot
                // command and the ZWRC_PRINT image.
                case "ID_QTPrint":
                    myCommand = new ZwCommand();
                    object objResultPlot = null;
                    objResultPlot = UiCreatorResUtil.GetString("ID_RB1732");
                    if (objResultPlot != null)
                    {
                        myCommand.CommandName = objResultPlot.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "^C^C_plot";
                    myCommand.SmallCommandImage = "ZWRC_PRINT";
                    myCommand.LargeCommandImage = "ZWRC_PRINT";
                    objResultPlot = UiCreatorResUtil.GetString("ID_RB1733");
                    if (objResultPlot != null)
                    {
                        myCommand.HelpString = objResultPlot.ToString();
                    }
                    break;
                case "AcQATUndo":
                case "ID_QTUndo":
                    myCommand = new ZwCommand();
                    object objResultUndo = null;
                    objResultUndo = UiCreatorResUtil.GetString("ID_RB1742");
                    if (objResultUndo != null)
                    {
                        myCommand.CommandName = objResultUndo.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // Because of the ^C^C prefix, clicking undo first cancels any running command,
                    // so undo cannot act inside an active command.
                    myCommand.CommandText = "^C^C_undo";
                    myCommand.SmallCommandImage = "ZWRC_UNDO";
                    myCommand.LargeCommandImage = "ZWRC_UNDO";
                    objResultUndo = UiCreatorResUtil.GetString("ID_RB1743");
                    if (objResultUndo != null)
                    {
                        myCommand.HelpString = objResultUndo.ToString();
                    }
                    break;
                case "AcQATRedo":
                case "ID_QTRedo":
                    myCommand = new ZwCommand();
                    object objResultRedo = null;
                    objResultRedo = UiCreatorResUtil.GetString("ID_RB1736");
                    if (objResultRedo != null)
                    {
                        myCommand.CommandName = objResultRedo.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "^C^C_redo";
                    myCommand.SmallCommandImage = "ZWRC_REDO";
                    myCommand.LargeCommandImage = "ZWRC_REDO";
                    objResultRedo = UiCreatorResUtil.GetString("ID_RB1737");
                    if (objResultRedo != null)
                    {
                        myCommand.HelpString = objResultRedo.ToString();
                    }
                    break;
                case "AcQATPlotPrev":
                // The name key ID_RB2073 and help key ID_RB2090 are not adjacent, so they cannot
                // be derived from each other when changing this branch.
                case "ID_PltPrev":
                    myCommand = new ZwCommand();
                    object objResultPlotPrev = null;
                    objResultPlotPrev = UiCreatorResUtil.GetString("ID_RB2073");
                    if (objResultPlotPrev != null)
                    {
                        myCommand.CommandName = objResultPlotPrev.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "^C^C_preview";
                    myCommand.SmallCommandImage = "ZWRC_PREVIEW";
                    myCommand.LargeCommandImage = "ZWRC_PREVIEW";
                    objResultPlotPrev = UiCreatorResUtil.GetString("ID_RB2090");
                    if (objResultPlotPrev != null)
                    {
                        myCommand.HelpString = objResultPlotPrev.ToString();
                    }
                    break;
                // Only the ID_ spelling maps here. The transparent apostrophe with no ^C^C lets
                // help open without ending the current command.
                case "ID_QTHelp":
                    myCommand = new ZwCommand();
                    object objResultHelp = null;
                    objResultHelp = UiCreatorResUtil.GetString("ID_RB1726");
                    if (objResultHelp != null)
                    {
                        myCommand.CommandName = objResultHelp.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "'_help";
                    myCommand.SmallCommandImage = "ZWRC_HELP";
                    myCommand.LargeCommandImage = "ZWRC_HELP";
                    objResultHelp = UiCreatorResUtil.GetString("ID_RB1727");
                    if (objResultHelp != null)
                    {
                        myCommand.HelpString = objResultHelp.ToString();
                    }
                    break;
                #endregion
                // Switches FCMPFRONT between two values: 1 becomes 2, and any other value,
                // including 0, becomes 1. This branch sets no image keys, so both images stay as a
                // new ZwCommand has them.
                case "AcDrawOrderRibbonToggleButton":
                case "ZwDrawOrderRibbonToggleButton":
                    myCommand = new ZwCommand();
                    object objResultDROR = null;
                    objResultDROR = UiCreatorResUtil.GetString("ID_RB4268");
                    if (objResultDROR != null)
                    {
                        myCommand.CommandName = objResultDROR.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPFRONT),1),$(eval,_FCMPFRONT 2),$(eval,_FCMPFRONT 1)) ";
                    objResultDROR = UiCreatorResUtil.GetString("ID_RB4269");
                    if (objResultDROR != null)
                    {
                        myCommand.HelpString = objResultDROR.ToString();
                    }
                    break;
                // Unlike the fixed-icon toggles, this branch picks its icon from the live value of
                // the system variable at the moment the command is built.
                case "AcDWG1On":
                case "ZwDWG1On":
                    myCommand = new ZwCommand();
                    object objResultFCMP1On = null;
                    objResultFCMP1On = UiCreatorResUtil.GetString("ID_RB4270");
                    if (objResultFCMP1On != null)
                    {
                        myCommand.CommandName = objResultFCMP1On.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPSHOW1),0),$(eval,_FCMPSHOW1 1),$(eval,_FCMPSHOW1 0)) ";
                    // Convert.ToInt32 on the returned object gives 0 for null and throws for text
                    // that is not a number. FCMPSHOW1 of 1 gives the ON image, while 0, 2 or a
                    // null result give OFF. The macro later changes the variable, but this method
                    // does not refresh the image.
                    int nDWG1ResultOnOff = System.Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOW1"));
                    myCommand.SmallCommandImage = (nDWG1ResultOnOff == 1) ? "ZWRC_FCMP_SWITCH_ON" : "ZWRC_FCMP_SWITCH_OFF";
                    myCommand.LargeCommandImage = (nDWG1ResultOnOff == 1) ? "ZWRC_FCMP_SWITCH_ON" : "ZWRC_FCMP_SWITCH_OFF";
                    objResultFCMP1On = UiCreatorResUtil.GetString("ID_RB4271");
                    if (objResultFCMP1On != null)
                    {
                        myCommand.HelpString = objResultFCMP1On.ToString();
                    }
                    break;
                // Only the name, tooltip title and help are set here. No macro or image keys are
                // assigned, so those keep the values a new ZwCommand starts with. All three colour
                // branches share the name key ID_RB4272 and differ by help key: 4273, 4275 and
                // 4277.
                case "AcDWG1Color":
                case "ZwDWG1Color":
                    myCommand = new ZwCommand();
                    object objResultFCMP1Color = null;
                    objResultFCMP1Color = UiCreatorResUtil.GetString("ID_RB4272");
                    if (objResultFCMP1Color != null)
                    {
                        myCommand.CommandName = objResultFCMP1Color.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;

                    objResultFCMP1Color = UiCreatorResUtil.GetString("ID_RB4273");
                    if (objResultFCMP1Color != null)
                    {
                        myCommand.HelpString = objResultFCMP1Color.ToString();
                    }
                    break;
                case "AcDWG1OpenButton":
                case "ZwDWG1OpenButton":
                    myCommand = new ZwCommand();
                    object objResultDWG1Open = null;
                    // The name key ID_RB4298 is shared with the second drawing's open button; the
                    // help keys ID_RB4299 and ID_RB4300 tell the two apart.
                    objResultDWG1Open = UiCreatorResUtil.GetString("ID_RB4298");
                    if (objResultDWG1Open != null)
                    {
                        myCommand.CommandName = objResultDWG1Open.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "DWG1Open Command Test";
                    myCommand.SmallCommandImage = "ZWRC_OPEN";
                    myCommand.LargeCommandImage = "ZWRC_OPEN";
                    objResultDWG1Open = UiCreatorResUtil.GetString("ID_RB4299");
                    if (objResultDWG1Open != null)
                    {
                        myCommand.HelpString = objResultDWG1Open.ToString();
                    }
                    break;
                case "AcDWG2OpenButton":
                case "ZwDWG2OpenButton":
                    myCommand = new ZwCommand();
                    object objResultDWG2Open = null;
                    objResultDWG2Open = UiCreatorResUtil.GetString("ID_RB4298");
                    if (objResultDWG2Open != null)
                    {
                        myCommand.CommandName = objResultDWG2Open.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "DWG2Open Command Test";
                    myCommand.SmallCommandImage = "ZWRC_OPEN";
                    myCommand.LargeCommandImage = "ZWRC_OPEN";
                    objResultDWG2Open = UiCreatorResUtil.GetString("ID_RB4300");
                    if (objResultDWG2Open != null)
                    {
                        myCommand.HelpString = objResultDWG2Open.ToString();
                    }
                    break;
                // Same scheme as the first drawing's switch, reading FCMPSHOW2. The name key
                // ID_RB4270 is shared by the first, second and common switches, and the help keys
                // 4271, 4274 and 4276 tell them apart.
                case "AcDWG2On":
                case "ZwDWG2On":
                    myCommand = new ZwCommand();
                    object objResultFCMP2On = null;
                    objResultFCMP2On = UiCreatorResUtil.GetString("ID_RB4270");
                    if (objResultFCMP2On != null)
                    {
                        myCommand.CommandName = objResultFCMP2On.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPSHOW2),0),$(eval,_FCMPSHOW2 1),$(eval,_FCMPSHOW2 0)) ";
                    // As above, a null result converts to 0 and gives the OFF image; only a value
                    // of exactly 1 gives ON.
                    int nDWG2ResultOnOff = System.Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOW2"));
                    myCommand.SmallCommandImage = (nDWG2ResultOnOff ==1) ? "ZWRC_FCMP_SWITCH_ON" : "ZWRC_FCMP_SWITCH_OFF";
                    myCommand.LargeCommandImage = (nDWG2ResultOnOff == 1) ? "ZWRC_FCMP_SWITCH_ON" : "ZWRC_FCMP_SWITCH_OFF";
                    objResultFCMP2On = UiCreatorResUtil.GetString("ID_RB4274");
                    if (objResultFCMP2On != null)
                    {
                        myCommand.HelpString = objResultFCMP2On.ToString();
                    }
                    break;
                case "AcDWG2Color":
                case "ZwDWG2Color":
                    myCommand = new ZwCommand();
                    object objResultFCMP2Color = null;
                    objResultFCMP2Color = UiCreatorResUtil.GetString("ID_RB4272");
                    if (objResultFCMP2Color != null)
                    {
                        myCommand.CommandName = objResultFCMP2Color.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    objResultFCMP2Color = UiCreatorResUtil.GetString("ID_RB4275");
                    if (objResultFCMP2Color != null)
                    {
                        myCommand.HelpString = objResultFCMP2Color.ToString();
                    }
                    break;
                // Same switch pattern for the common part of the comparison, reading and flipping
                // FCMPSHOWCOMMON.
                case "AcCommonOn":
                case "ZwCommonOn":
                    myCommand = new ZwCommand();
                    object objResultFCMPCommonOn = null;
                    objResultFCMPCommonOn = UiCreatorResUtil.GetString("ID_RB4270");
                    if (objResultFCMPCommonOn != null)
                    {
                        myCommand.CommandName = objResultFCMPCommonOn.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPSHOWCOMMON),0),$(eval,_FCMPSHOWCOMMON 1),$(eval,_FCMPSHOWCOMMON 0)) ";
                    // FCMPSHOWCOMMON is read once and the same result drives both image sizes, so
                    // they always agree.
                    int nDWGCommonResultOnOff = System.Convert.ToInt32(ZwDocNet.GetSysVar("FCMPSHOWCOMMON"));
                    myCommand.SmallCommandImage = (nDWGCommonResultOnOff == 1) ? "ZWRC_FCMP_SWITCH_ON" : "ZWRC_FCMP_SWITCH_OFF";
                    myCommand.LargeCommandImage = (nDWGCommonResultOnOff == 1) ? "ZWRC_FCMP_SWITCH_ON" : "ZWRC_FCMP_SWITCH_OFF";
                    objResultFCMPCommonOn = UiCreatorResUtil.GetString("ID_RB4276");
                    if (objResultFCMPCommonOn != null)
                    {
                        myCommand.HelpString = objResultFCMPCommonOn.ToString();
                    }
                    break;
                case "AcCommonColor":
                case "ZwCommonColor":
                    myCommand = new ZwCommand();
                    object objResultFCMPCommonColor = null;
                    objResultFCMPCommonColor = UiCreatorResUtil.GetString("ID_RB4272");
                    if (objResultFCMPCommonColor != null)
                    {
                        myCommand.CommandName = objResultFCMPCommonColor.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    objResultFCMPCommonColor = UiCreatorResUtil.GetString("ID_RB4277");
                    if (objResultFCMPCommonColor != null)
                    {
                        myCommand.HelpString = objResultFCMPCommonColor.ToString();
                    }
                    break;
                // The image key is fixed to the ON image whatever FCMPTEXT holds, unlike the
                // FCMPSHOW switches above, which read their variable.
                case "AcCompareIncludeTextToggleButton":
                case "ZwCompareIncludeTextToggleButton":
                    myCommand = new ZwCommand();
                    object objResultFCMPText = null;
                    objResultFCMPText = UiCreatorResUtil.GetString("ID_RB4278");
                    if (objResultFCMPText != null)
                    {
                        myCommand.CommandName = objResultFCMPText.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // FCMPTEXT 0 becomes 1 and any other value becomes 0.
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPTEXT),0),$(eval,_FCMPTEXT 1),$(eval,_FCMPTEXT 0)) ";
                    myCommand.SmallCommandImage = "ZWRC_FCMP_TEXT_ON";
                    myCommand.LargeCommandImage = "ZWRC_FCMP_TEXT_ON";
                    objResultFCMPText = UiCreatorResUtil.GetString("ID_RB4279");
                    if (objResultFCMPText != null)
                    {
                        myCommand.HelpString = objResultFCMPText.ToString();
                    }
                    break;
                case "AcCompareIncludeHatchToggleButton":
                // Shares the name key ID_RB4278 with the text toggle. The hatch variant has its
                // own help key, ID_RB4280, and works on FCMPHATCH instead of FCMPTEXT.
                case "ZwCompareIncludeHatchToggleButton":
                    myCommand = new ZwCommand();
                    object objResultFCMPHatch = null;
                    objResultFCMPHatch = UiCreatorResUtil.GetString("ID_RB4278");
                    if (objResultFCMPHatch != null)
                    {
                        myCommand.CommandName = objResultFCMPHatch.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPHATCH),0),$(eval,_FCMPHATCH 1),$(eval,_FCMPHATCH 0)) ";
                    myCommand.SmallCommandImage = "ZWRC_FCMP_HATCH_ON";
                    myCommand.LargeCommandImage = "ZWRC_FCMP_HATCH_ON";
                    objResultFCMPHatch = UiCreatorResUtil.GetString("ID_RB4280");
                    if (objResultFCMPHatch != null)
                    {
                        myCommand.HelpString = objResultFCMPHatch.ToString();
                    }
                    break;
                case "AcAutoRevCloudToggleButton":
                case "ZwAutoRevCloudToggleButton":
                    myCommand = new ZwCommand();
                    object objResultFCMPRC = null;
                    objResultFCMPRC = UiCreatorResUtil.GetString("ID_RB4281");
                    if (objResultFCMPRC != null)
                    {
                        myCommand.CommandName = objResultFCMPRC.ToString();
                    }
                    myCommand.Tooltip = new RalreLix.ZwTooltip();
                    myCommand.Tooltip.Title = myCommand.CommandName;
                    // FCMPSHOWRC is flipped with the same 0-to-1, otherwise-to-0 rule, and the
                    // icon is again fixed to the ON image.
                    myCommand.CommandText = "$M=$(if,$(=,$(getvar,FCMPSHOWRC),0),$(eval,_FCMPSHOWRC 1),$(eval,_FCMPSHOWRC 0)) ";
                    myCommand.SmallCommandImage = "ZWRC_FCMP_SHOWRC_ON";
                    myCommand.LargeCommandImage = "ZWRC_FCMP_SHOWRC_ON";
                    objResultFCMPRC = UiCreatorResUtil.GetString("ID_RB4282");
                    if (objResultFCMPRC != null)
                    {
                        myCommand.HelpString = objResultFCMPRC.ToString();
                    }
                    break;
                // Any unlisted id still gets a command, so callers need not test for null. It has
                // the smiley placeholder image at both sizes and an empty tooltip, but no name,
                // macro or help.
                default:
                    {
                        myCommand = new ZwCommand();
                        myCommand.SmallCommandImage = "ZWRC_TB_SMILEY";
                        myCommand.LargeCommandImage = "ZWRC_TB_SMILEY";
                        myCommand.Tooltip = new RalreLix.ZwTooltip();
                    }
                    break;
            }

            return myCommand;
        }
        /// <summary>
        /// Gives a command that carries only a tooltip, for controls that are not plain buttons.
        /// The tooltip title comes from the first resource key of each case and its text from the
        /// second. Unlike GetElementCommand, this returns null for an unknown id or when either
        /// lookup yields null or an empty string, so callers must check the result.
        /// </summary>
        protected ICommand CreateCommand(string strId)
        {
            // Both stay null for ids with no case, which makes the check after the switch return
            // null.
            string sTitle = null;
            string sText = null;

            // Declared as the interface so the same Title and Text setters work whatever tooltip
            // class is created below.
            IWPFToolTip pWPFToolTip = null;
            ICommand pCommand = null;
            // There is no default label, so an unknown id leaves the switch without assigning
            // either string.
            switch (strId)
            {
                // Only one spelling maps here. The title key ID_RB3680 and the text key ID_RB3679
                // are the pair the layer manager toggle uses for help and name, here in the
                // opposite roles.
                case "LayerControl":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3680");
                    sText = UiCreatorResUtil.GetString("ID_RB3679");
                    break;
                case "AcObjectColorCombo":
                case "ZwObjectColorCombo":
                    // The title key ID_RB2165 and the text key ID_RB3682 come from different
                    // numeric ranges, so nearby keys cannot be assumed to belong together.
                    sTitle = UiCreatorResUtil.GetString("ID_RB2165");
                    sText = UiCreatorResUtil.GetString("ID_RB3682");
                    break;
                case "AcLineWeightCombo":
                case "ZwLineWeightCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3683");
                    sText = UiCreatorResUtil.GetString("ID_RB3684");
                    break;
                case "AcLinetypeCombo":
                case "ZwLinetypeCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3685");
                    sText = UiCreatorResUtil.GetString("ID_RB2182");
                    break;
                case "AcTextStyleCombo":
                case "ZwTextStyleCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3687");
                    sText = UiCreatorResUtil.GetString("ID_RB3688");
                    break;
                case "AcRibbonFindTextControl":
                case "ZwRibbonFindTextControl":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3701");
                    sText = UiCreatorResUtil.GetString("ID_RB3801");
                    break;
                case "AcTFontSizeCombo":
                case "ZwTFontSizeCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3689");
                    sText = UiCreatorResUtil.GetString("ID_RB3690");
                    break;
                case "AcDimensionStyleCombo":
                case "ZwDimensionStyleCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3691");
                    sText = UiCreatorResUtil.GetString("ID_RB3692");
                    break;

                case "AcMultiLeaderStyleCombo":
                case "ZwMultiLeaderStyleCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3695");
                    sText = UiCreatorResUtil.GetString("ID_RB3696");
                    break;
                case "AcTableStyleCombo":
                case "ZwTableStyleCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3693");
                    sText = UiCreatorResUtil.GetString("ID_RB3694");
                    break;

                case "AcNamedUcsCombo":
                case "ZwNamedUcsCombo":
                    sTitle = UiCreatorResUtil.GetString("ID_RB1860");
                    sText = UiCreatorResUtil.GetString("ID_RB1859");
                    break;
                case "AcVisualStyleGalleryControl":
                case "ZwVisualStyleGalleryControl":
                    sTitle = UiCreatorResUtil.GetString("ID_RB2174");
                    sText = UiCreatorResUtil.GetString("ID_RB2188");
                    break;

                case "AcArcCircleSmoothingSpinner":
                case "ZwArcCircleSmoothingSpinner":
                    sTitle = UiCreatorResUtil.GetString("ID_RB2206");
                    sText = UiCreatorResUtil.GetString("ID_RB2207");
                    break;
                case "AcNamedViewControl":
                case "ZwNamedViewControl":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3702");
                    sText = UiCreatorResUtil.GetString("ID_RB3703");
                    break;
                case "AcViewPortList":
                case "ZwViewPortList":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3705");
                    sText = UiCreatorResUtil.GetString("ID_RB3706");
                    break;

                case "AcQATWorkspace":
                // The quick access toolbar workspace control uses the ID_ spelling like the other
                // toolbar ids, but it gets only a tooltip here instead of a macro.
                case "ID_QTWorkspace":
                    sTitle = UiCreatorResUtil.GetString("ID_RB3699");
                    sText = UiCreatorResUtil.GetString("ID_RB3700");
                    break;
                case "AcCompareRCShapeCombo":
                case "ZwCompareRCShapeCombo":
                    // The comparison controls (shape combo, offset slider, index text) use
                    // consecutive key pairs from ID_RB4283 to ID_RB4288, after the toggle keys
                    // that end at ID_RB4282.
                    sTitle = UiCreatorResUtil.GetString("ID_RB4283");
                    sText = UiCreatorResUtil.GetString("ID_RB4284");
                    break;
                case "AcCompareRCOffsetSlider":
                case "ZwCompareRCOffsetSlider":
                    sTitle = UiCreatorResUtil.GetString("ID_RB4285");
                    sText = UiCreatorResUtil.GetString("ID_RB4286");
                    break;
                case "AcShowingRCIndexTextControl":
                case "ZwShowingRCIndexTextControl":
                    sTitle = UiCreatorResUtil.GetString("ID_RB4287");
                    sText = UiCreatorResUtil.GetString("ID_RB4288");
                    break;
            }
            // Both strings must be non-empty. If either resource is missing or empty, neither the
            // tooltip nor the command is created and null is returned, so a half-filled tooltip is
            // never produced. For example, a title that resolves with an empty text still gives
            // null.
            if (!String.IsNullOrEmpty(sTitle) && !String.IsNullOrEmpty(sText))
            {
                // The tooltip and the command are created together only inside this check, so no
                // object is built for a call that returns null.
                pWPFToolTip = new RalreLix.ZwTooltip();
                pCommand = new ZwCommand();

                pWPFToolTip.Title = sTitle;
                pWPFToolTip.Text = sText;
                // The command gets only the tooltip; its name, macro, images and help stay as a
                // new ZwCommand has them.
                pCommand.Tooltip = pWPFToolTip;
            }

            return pCommand;
        }

        /// <summary>
        /// Returns the cuix file path of the database that holds cuiObj, as stored there. A null
        /// object or a null Database gives null instead of an exception, so callers must treat null
        /// as "no file known".
        /// </summary>
        protected string GetCuiFileNameByObj(CuiObject cuiObj)
        {
            if (cuiObj == null || cuiObj.Database == null)
            {
                return null;
            }
            return cuiObj.Database.CuixFilePathName;
        }
        #endregion
    }
}
