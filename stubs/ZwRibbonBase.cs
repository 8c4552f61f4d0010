// Stand-in for the CAD host's ribbon base library (ZwRibbonBase): the element interfaces the
// ribbon module implements, the command object, the shared helper state (colours, language,
// message and resource centres), the message and control enums and the info records the host
// hands to the drop-downs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using SystemColors = System.Drawing.SystemColors;

namespace ZwRibbonBase
{
    /// <summary>
    /// A ribbon element: a WPF control with its id, data and child elements.
    /// </summary>
    public interface IWPFElement
    {
        FrameworkElement FrameworkElm { get; }
        string UID { get; }
        object Data { get; set; }
        IEnumerable ChildElements { get; }
        IWPFElement AddChildElement(IWPFElement child);
        void UpdateUIStyle();
    }

    /// <summary>
    /// The ribbon itself: an element that holds the tabs.
    /// </summary>
    public interface IRibbonMenu : IWPFElement
    {
        IWPFElement AddTab(IWPFElement tabElm);
    }

    /// <summary>
    /// A workspace as shown by the ribbon.
    /// </summary>
    public interface ICUIWorkSpace
    {
        IRibbonMenu RibbonMenu { set; }
    }

    /// <summary>
    /// Tooltip content of a command.
    /// </summary>
    public interface IWPFToolTip
    {
        string Title { get; set; }
        string Text { get; set; }
    }

    /// <summary>
    /// Makes the ribbon element for one CUI object.
    /// </summary>
    public interface IRibbonElementFactory
    {
        IWPFElement createElement(object cuiObj, IWPFElement parentElm);
    }

    /// <summary>
    /// A command that a ribbon control hands to the host when used.
    /// </summary>
    public interface ICommand
    {
        string CommandName { get; set; }
        string CommandText { get; set; }
        object CommandParameter { set; }
        string HelpString { get; set; }
        string SmallCommandImage { get; set; }
        string LargeCommandImage { get; set; }
        IWPFToolTip Tooltip { get; set; }
        void Execute();
    }

    /// <summary>
    /// A library of strings and images.
    /// </summary>
    public interface IResource
    {
        string getResourceString(string id);
        object getResourceIcon(string id, System.Drawing.Size size);
        object getResourceBitmap(string id, System.Drawing.Size size);
    }

    /// <summary>
    /// Update callback of an element (never invoked by the ribbon module).
    /// </summary>
    public delegate void DGUpdateData(object data);

    /// <summary>
    /// The plain command: Execute hands its macro text to the host.
    /// </summary>
    public class ZwCommand : ICommand
    {
        public string CommandName { get; set; }
        public string CommandText { get; set; }
        public object CommandParameter { get; set; }
        public string HelpString { get; set; }
        public string SmallCommandImage { get; set; }
        public string LargeCommandImage { get; set; }
        public IWPFToolTip Tooltip { get; set; }

        /// <summary>
        /// Hands the macro to the host, which runs every command in one place.
        /// </summary>
        public void Execute()
        {
            ZwRibbonSupport.ZwNetBase.ExecuteCommand(this.CommandText);
        }
    }

    /// <summary>
    /// Arguments of the ribbon controls' own events: the message or record they carry.
    /// </summary>
    public class ZwWpfEventArgs : EventArgs
    {
        public ZwWpfEventArgs(object data)
        {
            this.Data = data;
        }

        public object Data;
        /// <summary>Set by a handler that has dealt with the event.</summary>
        public bool Handle;
    }

    /// <summary>
    /// A message from the host (or the ribbon) to the subscribed controls.
    /// </summary>
    public class ZwWpfMessage
    {
        public ZwWpfMessage(MsgType type, int wParam)
        {
            this.type = type;
            this.wParam = wParam;
        }

        public MsgType type;
        public int wParam;
    }

    /// <summary>
    /// A control that the message centre can hand a message to: the message-handling controls
    /// implement it, raising their MessageProcudureEvent (ZwWpfEventArgs.Data = the message) when
    /// the message is one they listen to (AddSubMessage / SetRegMessage).
    /// </summary>
    public interface IMessageReceiver
    {
        void ReceiveMessage(ZwWpfMessage message);
    }

    /// <summary>
    /// Plain in-memory message centre: receivers subscribe to single messages or register for a
    /// range of message values; SendMessage hands the message to each of them once.
    /// </summary>
    public class MessageCenter
    {
        public void SubscribeMsg(object receiver, MsgType type)
        {
            this.mSubscriptions.Add(new Subscription(receiver, (int)type, (int)type));
        }

        public void RegistObject(object receiver, int first, int last)
        {
            this.mSubscriptions.Add(new Subscription(receiver, first, last));
        }

        /// <summary>
        /// Delivers a message of the given type to every receiver subscribed to it, with an int
        /// data as its wParam (0 for other data); source, target and element are not read here.
        /// </summary>
        public void SendMessage(object source, object target, MsgType type, object element, object data)
        {
            ZwWpfMessage message = new ZwWpfMessage(type, data is int ? (int)data : 0);
            List<object> done = new List<object>();
            foreach (Subscription s in this.mSubscriptions.ToArray())
            {
                if ((int)type < s.mFirst || (int)type > s.mLast || done.Contains(s.mReceiver))
                {
                    continue;
                }
                done.Add(s.mReceiver);
                IMessageReceiver receiver = s.mReceiver as IMessageReceiver;
                if (receiver != null)
                {
                    receiver.ReceiveMessage(message);
                }
            }
        }

        private class Subscription
        {
            public Subscription(object receiver, int first, int last)
            {
                this.mReceiver = receiver;
                this.mFirst = first;
                this.mLast = last;
            }

            public object mReceiver;
            public int mFirst;
            public int mLast;
        }

        private List<Subscription> mSubscriptions = new List<Subscription>();
    }

    /// <summary>
    /// The host's resource DLLs are not read here: no library is made, so strings are empty and
    /// images blank.
    /// </summary>
    public class ResourceCenter
    {
        /// <summary>No resource files are read here, so there is no directory to set.</summary>
        public void SetResourceFilesDirectory(string lang)
        {
        }

        public IResource CreateResourceLibrary(string file, bool inLanguageDirectory, string name)
        {
            return null;
        }
    }

    /// <summary>
    /// Shared state the host sets: ribbon colours of the current theme, language, program path.
    /// The colours are System.Drawing.Color so the class loads without WPF. Until a host sets
    /// them they are a light scheme of the system colours: backgrounds the window and control
    /// colours, text the control text colour, hover and selection light highlight colours,
    /// borders the dark control colour.
    /// </summary>
    public static class ZwWpfHelp
    {
        public static MessageCenter m_MsgCenter = new MessageCenter();
        public static ResourceCenter m_ResCenter = new ResourceCenter();
        public static bool m_RibbonHasDoc;
        public static string m_sCurLanguageShortName;
        public static string m_sZcadProgramPath;

        public static System.Drawing.Color mRibbonAppIconBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonAppIconBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonAppIconBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonAppIconBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonApplicationButtonBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonApplicationButtonBorderBkgColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonButtonBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonButtonBorderBkgColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonButtonForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonButtonHoverHLBkgColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonButtonSelectedBkgColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonComboCtrBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonComboCtrBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonComboCtrBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonComboCtrBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboCtrBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboCtrBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboCtrForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonComboDropDownBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonComboDropDownBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonComboDropDownBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonComboDropDownBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboDropDownBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboDropDownBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboDropDownForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonComboItemBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonComboItemBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonComboItemBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonComboItemBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboItemBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboItemBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonComboItemForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonEditCtrlBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonEditCtrlBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonEditCtrlBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonEditCtrlBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonEditCtrlForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonListCtrlBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonListCtrlBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonListCtrlBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonListCtrlBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonListCtrlBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonListCtrlBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonListCtrlForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonListCtrlItemBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonListCtrlItemBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonListCtrlItemBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonListCtrlItemBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonListCtrlItemBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonListCtrlItemBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonListCtrlItemForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonMenuBkgColor = SystemColors.Window;
        public static System.Drawing.Color mRibbonMenuBkgGrayColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonMenuBorderBkgColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonMenuBorderHoverHLBkgColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonMenuBorderSelectedBkgColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonMenuForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonMenuHoverHLBkgColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonMenuHoverHLForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonMenuSelectedBkgColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonPaneIconBtnBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonPaneIconBtnBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonPaneIconBtnBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonPaneIconBtnBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTabCaptionBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonTabCaptionBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonTabCaptionBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonTabCaptionBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTabCaptionBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTabCaptionBorderSelectColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTabCaptionForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonTabCaptionForgSelectedColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonTabColumnBottomBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonTabColumnBottomBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTabPaneBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonTabPaneBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTabPaneForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonTitleBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonTitleCloseBtnBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonTitleCloseBtnBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonTitleForgColor = SystemColors.ControlText;
        public static System.Drawing.Color mRibbonTitleMinMaxBtnBkgColor = SystemColors.Control;
        public static System.Drawing.Color mRibbonTitleMinMaxBtnBkgHoverColor = SystemColors.GradientInactiveCaption;
        public static System.Drawing.Color mRibbonTitleMinMaxBtnBkgSelectColor = SystemColors.GradientActiveCaption;
        public static System.Drawing.Color mRibbonTitleMinMaxBtnBorderColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTitleMinMaxBtnBorderHoverColor = SystemColors.ControlDark;
        public static System.Drawing.Color mRibbonTitleMinMaxBtnBorderSelectColor = SystemColors.ControlDark;
    }

    /// <summary>
    /// Kinds of ribbon element.
    /// </summary>
    public enum EnumControlType
    {
        CONTROL_RIBBONMENU,
        Panel,
        StackPanelCtrl,
        QuickAccessToolBar,
        CT_QuickAccessToolbarExpand,
        ZWCMDBUTTON_CONTROL,
        RIBBON_TEXTBUTTON,
        RIBBON_SPLIT_BUTTON,
        RIBBON_SPLIT_SEPARATOR,
        RIBBON_APPLICATION_MENU_ITEM
    }

    /// <summary>
    /// Kinds of image resource.
    /// </summary>
    public enum EnumResourceType
    {
        Icon,
        Bitmap
    }

    /// <summary>
    /// The host states that show a context tab.
    /// </summary>
    public enum RibbonContextTab
    {
        BLOCK_EDITOR,
        TEXT_EDITOR,
        TABLE_CELL_SELECTED,
        XREF_SELECTED,
        REF_EIDT,
        PDFUNDERLAY_SELECTED,
        DWFUNDERLAY_SELECTED,
        DWGCOMPARE_ENABLED
    }

    /// <summary>
    /// Message values. A control that registers a range (RegistObject(x, first, last)) gets the
    /// messages its handler switches on inside that range; messages that several controls handle
    /// or subscribe one by one lie in the common block.
    /// </summary>
    public enum MsgType
    {
        // Named views (range MSG_ChangeAnonViewPort..MSG_ControlEnable).
        MSG_ChangeAnonViewPort = 1002000,
        WPFMSG_MSRIBBON_VIEW_INIT_OPERATE = 1002001,
        WPFMSG_MSRIBBON_VIEW_ADD_OPERATE = 1002002,
        MSG_ControlEnable = 1002003,

        // Viewports (range MSG_ViewportListChange..MSG_ViewportListEnable).
        MSG_ViewportListChange = 1002100,
        WPFMSG_MSRIBBON_VIEWPORT_SELECT_OPERATE = 1002101,
        MSG_ViewportListEnable = 1002102,

        // Workspaces (range MSG_WorkspaceLoadFinish..MSG_WorkspaceListSel); the picker fills its
        // list on WPFMSG_MSRIBBON_WORKSPACE_SELECT_OPERATE, the message a loaded workspace sends.
        MSG_WorkspaceLoadFinish = 1002200,
        WPFMSG_MSRIBBON_WORKSPACE_SELECT_OPERATE = MSG_WorkspaceLoadFinish,
        WPFMSG_MSRIBBON_WORKSPACE_ON_BLOCKEDITOR_OPERATE = 1002202,
        MSG_WorkspaceListSel = 1002203,

        // Arc and circle smoothing (range 1002300..1002307).
        WPFMSG_MSRIBBON_CIRCLESIDE_OPERATE = 1002300,

        // Drawing compare. A code a control subscribes to has the value of the type its handler
        // acts on (POINTTO* the first drawing's, POINTEDTO* the second's).
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGNAME = 1002400,
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGFULLNAME = 1002401,
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGPATH = 1002402,
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGNAME = 1002403,
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGFULLNAME = 1002404,
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGPATH = 1002405,
        WPFMSG_MSRIBBON_FILECOMP_UPDATE_DIFFTOTAL = 1002406,
        WPFMSG_MSRIBBON_FILECOMP_RCSHAPE_OPERATE = 1002407,
        WPFMSG_MSRIBBON_FILECOMP_RCSMOOTHNESS_OPERATE = 1002408,
        POINTTOINDEX_SHOWINGFCMPDIFFNAMEMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGNAME,
        POINTTOLAYERMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGFULLNAME,
        POINTTOINDEX_OPENDWGMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_FIRSTDYGPATH,
        POINTEDTOINDEX_SHOWINGFCMPDIFFNAMEMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGNAME,
        POINTEDTOLAYERMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGFULLNAME,
        POINTEDTOINDEX_OPENDWGMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_SECONDDYGPATH,
        POINTESTOTALNUMDIFFNAMEMESSAGECODE = WPFMSG_MSRIBBON_FILECOMP_UPDATE_DIFFTOTAL,
        POINTTORCSHAPEMESSAGECATEGORY = WPFMSG_MSRIBBON_FILECOMP_RCSHAPE_OPERATE,
        POINTTORCOFFSETMESSAGECATEGORY = WPFMSG_MSRIBBON_FILECOMP_RCSMOOTHNESS_OPERATE,
        DWG1PROPCHANGEMESSAGECODE = 1002419,
        DWG2PROPCHANGEMESSAGECODE = 1002420,
        COMMONPROPCHANGEMESSAGECODE = 1002421,

        // Quick access toolbar and buttons.
        MSG_StandardItem = 1002500,
        MSG_QAT = 1002501,
        MSG_StateButtonValue = 1002502,
        MSG_ToggleButtonState = 1002503,
        MSG_ControlStateUpdate = 1002504,
        RIBBONBUTTON_ISCREATED = 1002505,
        RIBBONTOGGLEBUTTON_ISCREATED = 1002506,

        // Common: handled by several controls.
        MSG_APPLY_BUTTON_CLICK = 2001000,
        MSG_DROPDOWN_BUTTON_OPENED = 2001001,
        MSG_SELECTSET_STATECHANGED = 2001002,
        MSG_GENERAL_COMMAND_END = 2001003,
        MSG_GENERAL_COMMAND_CANCELED = 2001004,
        MSG_NEW_DOCUMENT_CREATED = 2001005,
        MSG_DOCUMENT_ACTIVATED = 2001006,
        SelectBlankElement = 2001007,
        CommandTerminate = 2001008,
        LayerDeleted = 2001009,
        INIT = 2001010,
        CMDINIT = 2001011,

        // Layer (range 2002100..2002108).
        MSG_TILEMODE_CHANGED = 2002100,
        MSG_LAYERSTATE_CHANGED = 2002101,
        MSG_TILE_MODE_SWITCH_PROHIBIT = 2002102,

        // Table style (range 2003000..2003006).
        TableStyleInit = 2003000,
        GlobalSetTableStyleName = 2003001,
        GlobalSetTableStyle = 2003002,

        // Multileader style (range 2004000..2004006).
        MLStyleInit = 2004000,
        GlobalSetMLStyleName = 2004001,
        GlobalSetMLStyle = 2004002,

        // Visual style (range 2005000..2005003).
        VisualStyleInit = 2005000,
        VisualStyleCmdInit = 2005001,

        // UCS (range 2006000..2006009).
        UCSInit = 2006000,
        UCSCmdInit = 2006001,
        UCSCHANGED = 2006002,
        UCSLISTCHANGED = 2006003,

        // Text style (range 2010000..2010006).
        GlobalCADInitNotif = 2010000,
        GlobalCADDbModifNotif = 2010001,

        // Dimension style (range 2011000..2011006).
        GlobalSetDimStyle = 2011000,
        GlobalDimStyleModifNotif = 2011001,

        // Text height (range 2012000..2012002).
        GlobalSetTextStyle = 2012000,

        // Colour (range 2013000..2013005).
        MSG_COLOR_CHANGED = 2013000,
        MSG_COLOR_ALLREFRESH = 2013001,

        // Linetype (range 2014000..2014003).
        MSG_LINETYPE_CHANGED = 2014000,
        MSG_LINETYPE_ALLREFRESH = 2014001,

        // Lineweight (range 2015000..2015006).
        MSG_LINEWEIGHT_CHANGED = 2015000,
        MSG_DEFAULTLW_STATECHANGED = 2015001,
        MSG_LINEWEIGHT_SORTED = 2015002,
        MSG_LWSYNC_STATECHANGED = 2015003,
        MSG_LINEWEIGHT_ALLREFRESH = 2015004
    }

    /// <summary>
    /// A layer as listed in the layer drop-down; IsOn is its on state, shown by the row's check
    /// box.
    /// </summary>
    public class LayerInfo
    {
        public string LayerName;
        public int nIndex;
        public bool IsOn { get; set; }

        public override string ToString()
        {
            return this.LayerName;
        }
    }

    /// <summary>A colour entry of the colour drop-down.</summary>
    public class LayerMetaInfo
    {
        public string ColorName;
        public int ColorIndex;

        public override string ToString()
        {
            return this.ColorName;
        }
    }

    /// <summary>A linetype; ObjId holds its boxed ObjectId.</summary>
    public class LineTypeInfo
    {
        public string sName;
        public object ObjId;

        public override string ToString()
        {
            return this.sName;
        }
    }

    /// <summary>A lineweight entry with its shown name and preview bitmap handle.</summary>
    public class LineWeightInfo
    {
        public string sName;
        public int LWValue;
        public IntPtr hBitmap;

        public override string ToString()
        {
            return this.sName;
        }
    }

    /// <summary>A text style; ObjectId holds its boxed ObjectId.</summary>
    public class FontMetaInfo
    {
        public string sName;
        public object ObjectId;

        public override string ToString()
        {
            return this.sName;
        }
    }

    /// <summary>A dimension style; ObjectId holds its boxed ObjectId.</summary>
    public class DimStyleInfo
    {
        public string sName;
        public object ObjectId;

        public override string ToString()
        {
            return this.sName;
        }
    }

    /// <summary>A UCS entry.</summary>
    public class UCSInfo
    {
        public string szUcsName;
        public int ucsFlag;

        public override string ToString()
        {
            return this.szUcsName;
        }
    }

    /// <summary>A viewport entry with the command that selects it.</summary>
    public class ViewportListInfo
    {
        public string sCmd;

        public override string ToString()
        {
            return this.sCmd;
        }
    }

    /// <summary>A visual style entry with the command that sets it.</summary>
    public class ZwShadeModeComboInfo
    {
        public string ShadeModeCommand;

        public override string ToString()
        {
            return this.ShadeModeCommand;
        }
    }

    /// <summary>A named view entry.</summary>
    public class ZwViewListInfo
    {
        public string ViewName;
        public int Flag;

        public override string ToString()
        {
            return this.ViewName;
        }
    }
}
