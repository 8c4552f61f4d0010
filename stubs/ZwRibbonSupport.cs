// Stand-in for the CAD host's ribbon support services (ZwRibbonSupport): the services behind the
// layer, colour, linetype, lineweight, style, UCS, view and viewport drop-downs, the undo/redo
// history, system variables and commands. The drawing's data lives in memory here, starting as a
// new drawing's: the lists hold what is put into them, the current entries are what was last set,
// and a command handed to the host is written to standard output and kept in the undo history. No
// class here has a WPF-typed field or base, so the ribbon factory that creates them loads without
// WPF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using ZwRibbonBase;
using EvnoTec.ZwCAD.DatabaseServices;
using CadColor = EvnoTec.ZwCAD.Colors.Color;

namespace ZwRibbonSupport
{
    /// <summary>
    /// The support strings of the host, in the given language. Its resource DLLs are not read
    /// here, so no library is held.
    /// </summary>
    public class SupportResourceUtil
    {
        public SupportResourceUtil(string sLang)
        {
            ZwWpfHelp.m_ResCenter.SetResourceFilesDirectory(sLang);
        }
    }

    /// <summary>
    /// Commands and system variables of the host. System variables are kept in memory: a value
    /// set is read back by ZwDocNet.GetSysVar; a variable never set reads as null. As in a new
    /// drawing, TILEMODE starts at 1 (model space), VIEWRES at 1000, and the three drawing-compare
    /// colours are green, red and grey.
    /// </summary>
    public static class ZwNetBase
    {
        internal static Dictionary<string, object> msSysVars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "TILEMODE", 1 },
            { "VIEWRES", 1000 },
            { "FCMPCOLOR1", new CadColor(System.Drawing.Color.Green) },
            { "FCMPCOLOR2", new CadColor(System.Drawing.Color.Red) },
            { "FCMPCOLORCOMMON", new CadColor(System.Drawing.Color.Gray) }
        };

        /// <summary>
        /// Hands the command (macro) to the host: here, writes it to standard output and keeps
        /// the undo history as the host does (ZwRedoUndoNet.Record).
        /// </summary>
        public static void ExecuteCommand(string cmd)
        {
            Console.WriteLine(cmd);
            ZwRedoUndoNet.Record(cmd ?? "");
        }

        public static void SetSysVarValue(string name, object value)
        {
            msSysVars[name] = value;
        }

        /// <summary>
        /// The colour held by a colour system variable (null if none was set).
        /// </summary>
        public static CadColor getZcCmColorFromSysVar(string name)
        {
            return ZwDocNet.GetSysVar(name) as CadColor;
        }

        /// <summary>
        /// Stores the colour, and shows its swatch on the drawing-compare colour button that the
        /// ribbon keeps for that variable (CuiRibbon.m_ribbonButton*Color), as the host does.
        /// </summary>
        public static void setSysVarFromZcCmColor(string name, CadColor c)
        {
            SetSysVarValue(name, c);
            EvnoTec.Controls.ZwRibbon.RibbonButton button = null;
            switch (name.ToUpperInvariant())
            {
                case "FCMPCOLOR1":
                    button = ZwRibbonControls.CuiRibbon.m_ribbonButtonDWG1Color;
                    break;
                case "FCMPCOLOR2":
                    button = ZwRibbonControls.CuiRibbon.m_ribbonButtonDWG2Color;
                    break;
                case "FCMPCOLORCOMMON":
                    button = ZwRibbonControls.CuiRibbon.m_ribbonButtonCommonColor;
                    break;
            }
            if (button != null)
            {
                button.SmallImageSource = getBitmapImage(c);
            }
        }

        /// <summary>
        /// The colour dialog, handed on to Windows Forms' ColorDialog, which offers RGB colours
        /// only: it starts at the given colour and gives the chosen one, or null when cancelled.
        /// </summary>
        public static CadColor GetColorFromColorDialog(CadColor c, bool bAllowMetaColor)
        {
            using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
            {
                dialog.Color = c.Rgb;
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
                return new CadColor(dialog.Color);
            }
        }

        /// <summary>
        /// The colour swatch of a button: a 16 by 16 square filled with the colour.
        /// </summary>
        public static ImageSource getBitmapImage(CadColor c)
        {
            SolidColorBrush brush = new SolidColorBrush(Color.FromRgb(c.Rgb.R, c.Rgb.G, c.Rgb.B));
            DrawingImage swatch = new DrawingImage(new GeometryDrawing(brush, null, new RectangleGeometry(new System.Windows.Rect(0, 0, 16, 16))));
            swatch.Freeze();
            return swatch;
        }

        /// <summary>
        /// The draw-order button images come from the host's resource DLLs, which are not read
        /// here: null.
        /// </summary>
        public static ImageSource getBitmapImageForDrawOrder(bool bHover)
        {
            return null;
        }

        /// <summary>
        /// Name and tooltip lines of a compared drawing, from its path in FCMPFIRSTPATH (first) or
        /// FCMPSECONDPATH: file name, file name, folder, full path. All empty when no path is set.
        /// </summary>
        public static List<string> getFCmpDrawingInfo(bool bFirst)
        {
            string path = Convert.ToString(ZwDocNet.GetSysVar(bFirst ? "FCMPFIRSTPATH" : "FCMPSECONDPATH"));
            if (string.IsNullOrEmpty(path))
            {
                return new List<string> { "", "", "", "" };
            }
            string name = Path.GetFileName(path);
            return new List<string> { name, name, Path.GetDirectoryName(path), path };
        }
    }

    /// <summary>
    /// The current drawing and its state.
    /// </summary>
    public static class ZwDocNet
    {
        /// <summary>
        /// The host's current drawing, with distinct ids for its fixed linetypes.
        /// </summary>
        public static Database CurDwg()
        {
            return msCurDwg;
        }

        /// <summary>
        /// The value last set with ZwNetBase.SetSysVarValue, or null.
        /// </summary>
        public static object GetSysVar(string name)
        {
            object value = null;
            ZwNetBase.msSysVars.TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// TILEMODE as an int (1 model space, 0 paper space).
        /// </summary>
        public static int GetTileMode()
        {
            return Convert.ToInt32(GetSysVar("TILEMODE"));
        }

        /// <summary>
        /// There is no drawing editor here, so no object is ever selected.
        /// </summary>
        public static bool IsObjectSelected()
        {
            return false;
        }

        private static Database msCurDwg = new Database
        {
            ByLayerLinetype = new ObjectId(1),
            ByBlockLinetype = new ObjectId(2),
            ContinuousLinetype = new ObjectId(3)
        };
    }

    /// <summary>
    /// The drawing's layers (as put into GetAllLayersFromDb's list) and the current layer. As in a
    /// new drawing, there is layer "0", and it is current.
    /// </summary>
    public class ZwLayerNet
    {
        /// <summary>Cleared while the ribbon sets the selection itself.</summary>
        public bool NeedSetValue = true;
        public bool NeedUpdateContent;

        public List<LayerInfo> GetAllLayersFromDb()
        {
            return msLayers;
        }

        public LayerInfo GetDisplayLayerInfo()
        {
            return msCurrent;
        }

        public bool SetLayer(LayerInfo info)
        {
            msCurrent = info;
            return true;
        }

        /// <summary>
        /// Puts the changed layer in place of the drawing's layer of the same name (adds it if
        /// the drawing has none, as for a new layer).
        /// </summary>
        public bool ModifyLayer(LayerInfo info)
        {
            int index = msLayers.FindIndex(
                l => string.Equals(l.LayerName, info.LayerName, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                msLayers.Add(info);
            }
            else
            {
                msLayers[index] = info;
            }
            if (msCurrent != null && string.Equals(msCurrent.LayerName, info.LayerName, StringComparison.OrdinalIgnoreCase))
            {
                msCurrent = info;
            }
            return true;
        }

        private static List<LayerInfo> msLayers = new List<LayerInfo> { new LayerInfo { LayerName = "0", IsOn = true } };
        private static LayerInfo msCurrent = msLayers[0];
    }

    /// <summary>
    /// The colour list (ByLayer, ByBlock and the seven standard colours) and the current colour.
    /// </summary>
    public class ZwColorNet
    {
        public bool NeedSetValue = true;

        /// <summary>
        /// ByLayer (256), ByBlock (0), then colours 1 to 7: the list starts with ByLayer at index
        /// 0, and other colours are inserted after the first seven entries.
        /// </summary>
        public List<LayerMetaInfo> GetInitColorInfoList()
        {
            string[] names = { "ByBlock", "Red", "Yellow", "Green", "Cyan", "Blue", "Magenta", "White" };
            List<LayerMetaInfo> list = new List<LayerMetaInfo>();
            list.Add(GetByLayerColorInfo());
            for (int i = 0; i < names.Length; i++)
            {
                list.Add(new LayerMetaInfo { ColorIndex = i, ColorName = names[i] });
            }
            return list;
        }

        public LayerMetaInfo GetByLayerColorInfo()
        {
            return new LayerMetaInfo { ColorIndex = 256, ColorName = "ByLayer" };
        }

        /// <summary>
        /// The current colour (null until one is set).
        /// </summary>
        public LayerMetaInfo GetDisplayColorInfo()
        {
            return msCurrent;
        }

        public void SetColor(LayerMetaInfo info)
        {
            msCurrent = info;
        }

        /// <summary>
        /// Hands the colour command to the host.
        /// </summary>
        public void SetColorFromColorDialog()
        {
            ZwNetBase.ExecuteCommand("^C^C_COLOR");
        }

        private static LayerMetaInfo msCurrent;
    }

    /// <summary>
    /// The lineweight list and the current lineweight (LWValue: -1 ByLayer, -2 ByBlock, -3
    /// Default, else hundredths of a millimetre). No preview bitmaps are drawn here.
    /// </summary>
    public class ZwLineWeightNet
    {
        public bool NeedSetValue = true;

        /// <summary>
        /// ByLayer, ByBlock, Default (index 2), then the standard lineweights.
        /// </summary>
        public List<LineWeightInfo> GetAllLineWeights()
        {
            int[] values = { -1, -2, -3, 0, 5, 9, 13, 15, 18, 20, 25, 30, 35, 40, 50, 53, 60, 70, 80, 90, 100, 106, 120, 140, 158, 200, 211 };
            List<LineWeightInfo> list = new List<LineWeightInfo>();
            foreach (int value in values)
            {
                LineWeightInfo info = new LineWeightInfo { LWValue = value };
                UpdateLWName(info);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// The LWValue last set (-4, none, until one is set).
        /// </summary>
        public int GetDisplayLineWeight()
        {
            return msCurrent;
        }

        public void SetLineWeight(LineWeightInfo info)
        {
            msCurrent = info.LWValue;
        }

        /// <summary>No preview is drawn here: no bitmap (IntPtr.Zero).</summary>
        public IntPtr GetByLayerLWBitmap()
        {
            return IntPtr.Zero;
        }

        /// <summary>No preview is drawn here: no bitmap (IntPtr.Zero).</summary>
        public IntPtr GetDefaultLWBitmap()
        {
            return IntPtr.Zero;
        }

        /// <summary>Drops the entry's bitmap handle.</summary>
        public void ReleaseBitmap(LineWeightInfo info)
        {
            info.hBitmap = IntPtr.Zero;
        }

        /// <summary>
        /// Names the entry after its value, in millimetres.
        /// </summary>
        public void UpdateLWName(LineWeightInfo info)
        {
            string[] special = { "ByLayer", "ByBlock", "Default" };
            if (info.LWValue < 0)
            {
                info.sName = special[-info.LWValue - 1];
            }
            else
            {
                info.sName = (info.LWValue / 100.0).ToString("0.00") + " mm";
            }
        }

        private static int msCurrent = -4;
    }

    /// <summary>
    /// The drawing's linetypes (ByLayer, ByBlock, Continuous of the current drawing, then what is
    /// put into the list) and the current linetype.
    /// </summary>
    public class ZwLineTypeNet
    {
        public bool NeedSetValue = true;

        public List<LineTypeInfo> GetAllLineTypesFromDb()
        {
            return msLineTypes;
        }

        /// <summary>
        /// The current linetype (null until one is set).
        /// </summary>
        public LineTypeInfo GetDisplayLineType()
        {
            return msCurrent;
        }

        /// <summary>
        /// Nothing is selected here (ZwDocNet.IsObjectSelected), so this sets the current linetype.
        /// </summary>
        public void SetLineTypeOfSelectedObjects(LineTypeInfo info)
        {
            msCurrent = info;
        }

        /// <summary>A linetype entry holds no bitmap here: nothing to free.</summary>
        public void ReleaseBitmap(LineTypeInfo info)
        {
        }

        /// <summary>The list is the drawing's own; no copy is held to free.</summary>
        public void ReleaseInfoList()
        {
        }

        private static List<LineTypeInfo> msLineTypes = new List<LineTypeInfo>
        {
            new LineTypeInfo { sName = "ByLayer", ObjId = ZwDocNet.CurDwg().ByLayerLinetype },
            new LineTypeInfo { sName = "ByBlock", ObjId = ZwDocNet.CurDwg().ByBlockLinetype },
            new LineTypeInfo { sName = "Continuous", ObjId = ZwDocNet.CurDwg().ContinuousLinetype }
        };
        private static LineTypeInfo msCurrent;
    }

    /// <summary>
    /// The drawing's text styles (as put into GetAllTextStylesFromDb's list) and the current one.
    /// </summary>
    public class ZwTextStyleNet
    {
        /// <summary>Text heights last shown per text style.</summary>
        public static TextSizeManager textSizeManger = new TextSizeManager();

        public bool NeedSetValue = true;

        /// <summary>
        /// Only a selection can hold objects without text, and nothing is selected here
        /// (ZwDocNet.IsObjectSelected): false.
        /// </summary>
        public bool ObjectWithNoTextSelected
        {
            get { return false; }
        }

        public List<FontMetaInfo> GetAllTextStylesFromDb()
        {
            return msStyles;
        }

        /// <summary>
        /// The current text style (null until one is set).
        /// </summary>
        public FontMetaInfo GetDisplayTextStyle()
        {
            return msCurrent;
        }

        /// <summary>
        /// Makes the drawing's style with this ObjectId the current one (an id that is not
        /// listed changes nothing).
        /// </summary>
        public void SetDefaultTextStyleId(object id)
        {
            msCurrent = msStyles.Find(s => object.Equals(s.ObjectId, id)) ?? msCurrent;
        }

        /// <summary>
        /// The selected objects take the style, and it is the one shown.
        /// </summary>
        public void SetTextStyleIdOfSelectedObjects(object id)
        {
            SetDefaultTextStyleId(id);
        }

        /// <summary>A text style entry holds no bitmap here: nothing to free.</summary>
        public void ReleaseBitmap(FontMetaInfo info)
        {
        }

        /// <summary>The list is the drawing's own; no copy is held to free.</summary>
        public void ReleaseInfoList()
        {
        }

        private static List<FontMetaInfo> msStyles = new List<FontMetaInfo>();
        private static FontMetaInfo msCurrent;
    }

    /// <summary>
    /// The text height last shown for each text style.
    /// </summary>
    public class TextSizeManager
    {
        public bool GetFontSize(ObjectId id, out double size)
        {
            return mSizes.TryGetValue(id, out size);
        }

        public void UpdateFontSize(ObjectId id, double size)
        {
            mSizes[id] = size;
        }

        /// <summary>
        /// Forgets the heights of styles that the current drawing no longer has.
        /// </summary>
        public void updateFromCurrentDb()
        {
            List<FontMetaInfo> styles = new ZwTextStyleNet().GetAllTextStylesFromDb();
            foreach (ObjectId id in new List<ObjectId>(mSizes.Keys))
            {
                if (!styles.Exists(s => object.Equals(s.ObjectId, id)))
                {
                    mSizes.Remove(id);
                }
            }
        }

        private Dictionary<ObjectId, double> mSizes = new Dictionary<ObjectId, double>();
    }

    /// <summary>
    /// The text height shown in the font size box.
    /// </summary>
    public class ZwFontSizeNet
    {
        /// <summary>The height last set ("2.5", a new drawing's, until one is set).</summary>
        public string GetDisplayTextSize()
        {
            return msTextSize;
        }

        public void SetDisplayTextSize(string size)
        {
            msTextSize = size;
        }

        private static string msTextSize = "2.5";
    }

    /// <summary>
    /// The drawing's dimension styles (as put into GetAllDimStylesFromDb's list) and the current
    /// one.
    /// </summary>
    public class ZwDimStyleNet
    {
        public bool NeedSetValue = true;

        /// <summary>
        /// Only a selection can hold objects other than dimensions, and nothing is selected here
        /// (ZwDocNet.IsObjectSelected): false.
        /// </summary>
        public bool ObjectIsNotDimSelected
        {
            get { return false; }
        }

        public List<DimStyleInfo> GetAllDimStylesFromDb()
        {
            return msStyles;
        }

        /// <summary>
        /// The current dimension style (null until one is set).
        /// </summary>
        public DimStyleInfo GetDisplayDimStyle()
        {
            return msCurrent;
        }

        /// <summary>
        /// Makes the drawing's style with this ObjectId the current one (an id that is not
        /// listed changes nothing).
        /// </summary>
        public void SetDimStyle(object id)
        {
            msCurrent = msStyles.Find(s => object.Equals(s.ObjectId, id)) ?? msCurrent;
        }

        private static List<DimStyleInfo> msStyles = new List<DimStyleInfo>();
        private static DimStyleInfo msCurrent;
    }

    /// <summary>
    /// The drawing's multileader styles (id to name, as put into GetAllMleaderStyle's dictionary)
    /// and the name of the current one.
    /// </summary>
    public class ZwMleaderStyleNet
    {
        public Dictionary<object, string> GetAllMleaderStyle()
        {
            return msStyles;
        }

        /// <summary>The current style's name (null until one is set).</summary>
        public string GetCurMLeaderStyleName()
        {
            return msCurName;
        }

        /// <summary>The current style's name if the given styles hold it, else null.</summary>
        public string GetCurMLeaderStyleName(Dictionary<object, string> styles)
        {
            return styles.ContainsValue(msCurName) ? msCurName : null;
        }

        /// <summary>
        /// True unless objects other than multileaders are selected; nothing is selected here.
        /// </summary>
        public bool IsAllMLeaderStyle()
        {
            return !ZwDocNet.IsObjectSelected();
        }

        public void SetCurMLeaderStyleId(string name)
        {
            msCurName = name;
        }

        private static Dictionary<object, string> msStyles = new Dictionary<object, string>();
        private static string msCurName;
    }

    /// <summary>
    /// The drawing's table styles (id to name, as put into GetAllTableStyle's dictionary) and the
    /// name of the current one.
    /// </summary>
    public class zwTableStyleNet
    {
        public Dictionary<object, string> GetAllTableStyle()
        {
            return msStyles;
        }

        /// <summary>The current style's name (null until one is set).</summary>
        public string GetCurTableStyleName()
        {
            return msCurName;
        }

        /// <summary>The current style's name if the given styles hold it, else null.</summary>
        public string GetCurTableStyleName(Dictionary<object, string> styles)
        {
            return styles.ContainsValue(msCurName) ? msCurName : null;
        }

        /// <summary>
        /// True unless objects other than tables are selected; nothing is selected here.
        /// </summary>
        public bool IsAllTableStyle()
        {
            return !ZwDocNet.IsObjectSelected();
        }

        public void SetCurTableStyleId(string name)
        {
            msCurName = name;
        }

        private static Dictionary<object, string> msStyles = new Dictionary<object, string>();
        private static string msCurName;
    }

    /// <summary>
    /// The UCS list: the preset entries (defaultList, ucsFlag = position), the drawing's list
    /// (World and the six orthographic ones, then what is put in), the current and the previous
    /// UCS. World is current at first.
    /// </summary>
    public class ZwUCSNet
    {
        /// <summary>
        /// World, Top, Bottom, Front, Back, Left, Right, Unnamed (7), View, Previous (9).
        /// </summary>
        public List<UCSInfo> defaultList = msDefaults;

        public List<UCSInfo> GetAllUCS()
        {
            return msUcsList;
        }

        public UCSInfo GetCurUCS()
        {
            return msCurrent;
        }

        /// <summary>True while the current UCS is the unnamed one.</summary>
        public bool UnNamedUCSInfo()
        {
            return msCurrent == msDefaults[7];
        }

        /// <summary>True once the UCS was changed, so there is a previous one.</summary>
        public bool PreviousUcsInfo()
        {
            return msPrevious != null;
        }

        /// <summary>
        /// Makes the UCS of that name current; a name that is not listed changes nothing.
        /// </summary>
        public void SetCurUCS(int flag, string name)
        {
            UCSInfo ucs = msUcsList.Find(u => u.szUcsName == name) ?? msDefaults.Find(u => u.szUcsName == name);
            if (ucs != null && ucs != msCurrent)
            {
                msPrevious = msCurrent;
                msCurrent = ucs;
            }
        }

        private static List<UCSInfo> NewDefaults()
        {
            string[] names = { "World", "Top", "Bottom", "Front", "Back", "Left", "Right", "Unnamed", "View", "Previous" };
            List<UCSInfo> list = new List<UCSInfo>();
            for (int i = 0; i < names.Length; i++)
            {
                list.Add(new UCSInfo { szUcsName = names[i], ucsFlag = i });
            }
            return list;
        }

        private static List<UCSInfo> msDefaults = NewDefaults();
        private static List<UCSInfo> msUcsList = msDefaults.GetRange(0, 7);
        private static UCSInfo msCurrent = msDefaults[0];
        private static UCSInfo msPrevious;
    }

    /// <summary>
    /// The drawing's visual styles (as put into GetAllVisualStyle's list) and the current one.
    /// </summary>
    public class ZwVisualStyleNet
    {
        public bool NeedSetCurVs = true;

        public List<ZwShadeModeComboInfo> GetAllVisualStyle()
        {
            return msStyles;
        }

        /// <summary>
        /// Position of the current visual style in the list (-1 while none is current).
        /// </summary>
        public int GetDisplayShModeInfo()
        {
            return msCurrent;
        }

        private static List<ZwShadeModeComboInfo> msStyles = new List<ZwShadeModeComboInfo>();
        private static int msCurrent = -1;
    }

    /// <summary>
    /// Circle smoothing (VIEWRES) of the spinner.
    /// </summary>
    public class ZwCirclSideNet
    {
        /// <summary>Set while the arrows step the value, so the new value is sent.</summary>
        public bool bResetValue;

        /// <summary>VIEWRES as set (1000 in a new drawing).</summary>
        public int GetCurCircleSide()
        {
            return Convert.ToInt32(ZwDocNet.GetSysVar("VIEWRES"));
        }
    }

    /// <summary>
    /// Named views of the drawing's paper and model space, the preset views and the current view.
    /// The lists are the drawing's own and hold what is put into them.
    /// </summary>
    public class ZwViewNet
    {
        public List<ZwViewListInfo> ViewListofPS;
        public List<ZwViewListInfo> ViewListofMS;
        public List<ZwViewListInfo> ViewListDef = msDefaultViews;

        public void GetViewofPaperSpace()
        {
            ViewListofPS = msPaperViews;
        }

        public void GetViewofModelSpace()
        {
            ViewListofMS = msModelViews;
        }

        /// <summary>True in paper space (TILEMODE 0).</summary>
        public bool IsPaperSpaceofView()
        {
            return ZwDocNet.GetTileMode() == 0;
        }

        /// <summary>The current view (null until one is set).</summary>
        public ZwViewListInfo GetCurViewInfo()
        {
            return msCurrent;
        }

        /// <summary>
        /// Makes the view of that name current; a name that is not listed changes nothing.
        /// </summary>
        public void SetCurView(int flag, string name)
        {
            ZwViewListInfo view = msPaperViews.Find(v => v.ViewName == name) ?? msModelViews.Find(v => v.ViewName == name)
                ?? msDefaultViews.Find(v => v.ViewName == name);
            if (view != null)
            {
                msCurrent = view;
            }
        }

        private static List<ZwViewListInfo> msPaperViews = new List<ZwViewListInfo>();
        private static List<ZwViewListInfo> msModelViews = new List<ZwViewListInfo>();
        private static List<ZwViewListInfo> msDefaultViews = new List<ZwViewListInfo>();
        private static ZwViewListInfo msCurrent;
    }

    /// <summary>
    /// The drawing's viewports (as put into GetAllVpInfo's list).
    /// </summary>
    public class ZwViewportNet
    {
        public List<ViewportListInfo> GetAllVpInfo()
        {
            return msViewports;
        }

        /// <summary>The viewport box is usable when the drawing has viewports.</summary>
        public bool EnableofVpBox()
        {
            return msViewports.Count > 0;
        }

        private static List<ViewportListInfo> msViewports = new List<ViewportListInfo>();
    }

    /// <summary>
    /// The drawing's undo and redo history, latest first, kept from the commands the host runs.
    /// </summary>
    public class ZwRedoUndoNet
    {
        public List<UndoHistoryItem> GetUndoHistory()
        {
            return msUndo;
        }

        public List<UndoHistoryItem> GetRedoHistory()
        {
            return msRedo;
        }

        /// <summary>
        /// The host sets the buttons' enabled states itself (Record), so nothing follows them.
        /// </summary>
        public void SetUndoEnabled(bool b)
        {
        }

        public void SetRedoEnabled(bool b)
        {
        }

        /// <summary>
        /// Takes a command the host runs: an undo (^C^C_undo, or ^C^C_.undo N for N steps) moves
        /// the newest steps to the redo list, a redo (^C^C_redo, ^C^C_.mredo N) moves them back,
        /// and any other command becomes the newest undo step and clears the redo list. Then the
        /// undo and redo buttons are enabled when their list holds a step.
        /// </summary>
        internal static void Record(string cmd)
        {
            string[] parts = cmd.Replace("^C", "").TrimStart('_', '.').Split(' ');
            int count;
            if (parts.Length < 2 || !int.TryParse(parts[1], out count))
            {
                count = 1;
            }
            string verb = parts[0].ToLowerInvariant();
            if (verb == "undo")
            {
                MoveSteps(msUndo, msRedo, count);
            }
            else if (verb == "redo" || verb == "mredo")
            {
                MoveSteps(msRedo, msUndo, count);
            }
            else
            {
                msUndo.Insert(0, new UndoHistoryItem { globalName = cmd, localName = cmd, snapshotId = -1 });
                msRedo.Clear();
            }
            if (ZwRibbonControls.CuiRibbon.m_qtUndo != null)
            {
                ZwRibbonControls.CuiRibbon.m_qtUndo.IsEnabled = msUndo.Count > 0;
            }
            if (ZwRibbonControls.CuiRibbon.m_qtRedo != null)
            {
                ZwRibbonControls.CuiRibbon.m_qtRedo.IsEnabled = msRedo.Count > 0;
            }
        }

        /// <summary>
        /// Moves up to count of the newest steps, one by one, to the front of the other list.
        /// </summary>
        private static void MoveSteps(List<UndoHistoryItem> from, List<UndoHistoryItem> to, int count)
        {
            for (int i = 0; i < count && from.Count > 0; i++)
            {
                to.Insert(0, from[0]);
                from.RemoveAt(0);
            }
        }

        private static List<UndoHistoryItem> msUndo = new List<UndoHistoryItem>();
        private static List<UndoHistoryItem> msRedo = new List<UndoHistoryItem>();
    }

    /// <summary>
    /// One step of the undo or redo history: the command's global and local name and the id of
    /// its preview snapshot (-1 for none).
    /// </summary>
    public class UndoHistoryItem
    {
        public string globalName;
        public string localName;
        public int snapshotId;
    }

    /// <summary>
    /// A history step as shown in the undo/redo drop-down (the menu item's Header): shows the
    /// command's local name.
    /// </summary>
    public class CommandInfo
    {
        public CommandInfo(string globalName, string localName, int snapshotId)
        {
            this.mLocalName = localName;
            this.iSnapshotId = snapshotId;
        }

        public override string ToString()
        {
            return this.mLocalName;
        }

        public int iSnapshotId;
        private string mLocalName;
    }
}
