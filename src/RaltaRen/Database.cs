using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RaltaRen
{
    /// <summary>
    /// The CUI databases the host hands in; the first one is the main database.
    /// </summary>
    public interface IDatabaseSet
    {
        Database FirstDatabase { get; }

        /// <summary>
        /// The database of the menu group with this name, or null.
        /// </summary>
        Database getDatabaseByName(string name);
    }

    /// <summary>
    /// One CUI (cuix) database: its menu group, ribbon, quick access toolbars and workspaces.
    /// </summary>
    public class Database
    {
        public Database(string menuGroupName, string cuixFilePathName)
        {
            MenuGroup = new MenuGroup(menuGroupName);
            CuixFilePathName = cuixFilePathName;
        }

        public MenuGroup MenuGroup { get; }

        /// <summary>
        /// Path of the .cuix file; images with a file name are read from it.
        /// </summary>
        public string CuixFilePathName { get; }

        /// <summary>
        /// The set this database belongs to, set by the host.
        /// </summary>
        public IDatabaseSet DatabaseSetContext { get; set; }

        public RibbonRoot RibbonRoot { get; } = new RibbonRoot();

        public QuickAccessToolbarRoot QuickAccessToolbarRoot { get; } = new QuickAccessToolbarRoot();

        public CuiObjectContainer Workspaces { get; } = new CuiObjectContainer();

        /// <summary>
        /// The workspaces offered by the workspace picker (WorkspaceConfig items).
        /// </summary>
        public CuiObjectContainer WorkspaceConfigs { get; } = new CuiObjectContainer();

        /// <summary>
        /// The workspace with this name (ignoring case), or null.
        /// </summary>
        public Workspace GetWorkspace(string name)
        {
            foreach (CuiObject o in Workspaces)
            {
                Workspace ws = o as Workspace;
                if (ws != null && string.Equals(ws.WorkspaceName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return ws;
                }
            }
            return null;
        }

        /// <summary>
        /// The workspace that the host's WSCURRENT system variable names (the workspace picker
        /// writes it), looked up in the first database of the set, where the workspaces are (this
        /// database when there is no set); or null.
        /// </summary>
        public Workspace GetCurrentWorkSpace()
        {
            Database first = DatabaseSetContext != null ? DatabaseSetContext.FirstDatabase : this;
            return first.GetWorkspace(ZwRibbonSupport.ZwDocNet.GetSysVar("WSCURRENT") as string);
        }

        /// <summary>
        /// The toolbar whose UID the current workspace's quick access reference names, in the
        /// database of the set that the reference's menu group names (as UiCreator.CreateQAToolBar
        /// finds it); null when any of these is missing.
        /// </summary>
        public QuickAccessToolbar GetCurrentQuickAccessToolbar()
        {
            Workspace ws = GetCurrentWorkSpace();
            if (ws == null || ws.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference == null || DatabaseSetContext == null)
            {
                return null;
            }
            WSQuickAccessToolbarReference reference = ws.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference;
            Database holder = DatabaseSetContext.getDatabaseByName(reference.MenuGroup);
            if (holder == null)
            {
                return null;
            }
            return holder.QuickAccessToolbarRoot.QuickAccessToolbars.GetById<QuickAccessToolbar>(reference.ToolbarId);
        }

        /// <summary>
        /// The panel source with this UID, or null.
        /// </summary>
        public RibbonPanelSource GetRibbonPanelSource(string id)
        {
            return RibbonRoot.RibbonPanelSources.GetById<RibbonPanelSource>(id);
        }

        /// <summary>
        /// The image stored under this name in the .cuix package (a zip), decoded at the given size; null when the file or the entry is missing.
        /// </summary>
        public ImageSource getImageSource(string name, System.Drawing.Size size)
        {
            if (!File.Exists(CuixFilePathName))
            {
                return null;
            }
            using (ZipArchive zip = ZipFile.OpenRead(CuixFilePathName))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (string.Equals(entry.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(entry.FullName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        MemoryStream data = new MemoryStream();
                        using (Stream stream = entry.Open())
                        {
                            stream.CopyTo(data);
                        }
                        data.Position = 0;
                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.DecodePixelWidth = size.Width;
                        image.DecodePixelHeight = size.Height;
                        image.StreamSource = data;
                        image.EndInit();
                        image.Freeze();
                        return image;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The menu group of a database: its name and macro groups.
    /// </summary>
    public class MenuGroup
    {
        public MenuGroup(string menuGroupName)
        {
            MenuGroupName = menuGroupName;
        }

        public string MenuGroupName { get; }

        public CuiObjectContainer MacroGroups { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// A group of menu macros.
    /// </summary>
    public class MacroGroup : CuiObject
    {
        public MacroGroup(Database database, string uid) : base(database, uid)
        {
        }

        public CuiObjectContainer MenuMacros { get; } = new CuiObjectContainer();

        /// <summary>
        /// The menu macro with this UID, or null.
        /// </summary>
        public MenuMacro GetMenuMacroById(string id)
        {
            return MenuMacros.GetById<MenuMacro>(id);
        }
    }

    /// <summary>
    /// A macro of a macro group; its UID is the id buttons name in MenuMacroID.
    /// </summary>
    public class MenuMacro : CuiObject
    {
        public MenuMacro(Database database, string uid, Macro macro) : base(database, uid)
        {
            Macro = macro;
        }

        public Macro Macro { get; }
    }

    /// <summary>
    /// The content of a menu macro: name, macro text, images and help string.
    /// </summary>
    public class Macro
    {
        public LocalizedText MacroName { get; set; }

        public MacroCommand Command { get; set; }

        public MacroSmallImage SmallImage { get; set; }

        public MacroLargeImage LargeImage { get; set; }

        public LocalizedText HelpString { get; set; }
    }

    /// <summary>
    /// The macro text sent to the host, e.g. "^C^C_line".
    /// </summary>
    public class MacroCommand
    {
        public MacroCommand(string nameText)
        {
            NameText = nameText;
        }

        public string NameText { get; }
    }

    public class MacroSmallImage
    {
        public MacroSmallImage(string smallImageName)
        {
            SmallImageName = smallImageName;
        }

        public string SmallImageName { get; }
    }

    public class MacroLargeImage
    {
        public MacroLargeImage(string largeImageName)
        {
            LargeImageName = largeImageName;
        }

        public string LargeImageName { get; }
    }
}
