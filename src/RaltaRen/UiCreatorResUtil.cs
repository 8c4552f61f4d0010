/*
 * Loads ribbon strings and images from resource libraries and image files, choosing dark or light
 * icon libraries by the COLORSCHEME setting. The constructor points the resource center at a
 * language directory, loads the control string library and then calls UpdateUIStyle; until then
 * every string or resource lookup comes back empty or null. All library handles are static, so
 * each construction or UpdateUIStyle call replaces them for every caller. GetImageFromFile is the
 * main entry point: it searches libraries beside the customization file, then the icon library,
 * then falls back to a default image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZwRibbonBase;
using ZwRibbonControls;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace RaltaRen
{
    public class UiCreatorResUtil
    {
        /// <summary>
        /// Control string library set by the constructor; while it is null, GetString returns an
        /// empty string.
        /// </summary>
        protected static IResource mResRibbonCtrlResDll = null;
        /// <summary>
        /// Icon library for the current color scheme, set by UpdateUIStyle; while it is null, every
        /// icon and bitmap lookup returns null.
        /// </summary>
        protected static IResource mResRibbonIconDll = null;

        /// <summary>
        /// Created on first use and keyed case-insensitively by full library path. It holds only
        /// libraries that loaded, so a failed load is tried again on the next lookup.
        /// </summary>
        protected static Dictionary<string, IResource> mCustomResDict = null;

        public UiCreatorResUtil(string sLang)
        {
            ZwWpfHelp.m_ResCenter.SetResourceFilesDirectory(sLang);
            mResRibbonCtrlResDll = ZwWpfHelp.m_ResCenter.CreateResourceLibrary("ZwRibbonControlRes.dll", true, "ZwRibbonControlRes");

            // The icon library depends on the color scheme rather than the language, so it is
            // loaded by the same routine used when the scheme changes.
            UpdateUIStyle();
        }
        
        public static string GetString(string sResId)
        {
            if (mResRibbonCtrlResDll == null)
            {
                return "";
            }
            return mResRibbonCtrlResDll.getResourceString(sResId);
        }

        /// <summary>
        /// Returns the raw object the library gives, or null when no icon library is loaded or the
        /// id is null; callers cast it to ImageSource.
        /// </summary>
        protected static object GetIcon(string sID, System.Drawing.Size size)
        {
            if (mResRibbonIconDll == null)
            {
                return null;
            }
            if (sID == null) return null;
            return mResRibbonIconDll.getResourceIcon(sID, size);
        }
        protected static object GetBitmap(string sID, System.Drawing.Size size)
        {
            if (mResRibbonIconDll == null)
            {
                return null;
            }
            if (sID == null) return null;
            return mResRibbonIconDll.getResourceBitmap(sID, size);

        }
        /// <summary>
        /// Fallback image for failed lookups; it can itself be null if the icon library is missing
        /// or lacks that id.
        /// </summary>
        protected static ImageSource GetDefaultImageSource(System.Drawing.Size size)
        {
            return GetImageSourceNoDefault("ZWRC_TB_SMILEY", EnumResourceType.Bitmap, size);
        }

        /// <summary>
        /// Only the Icon and Bitmap types are looked up; any other type, or a result that is not an
        /// ImageSource, gives null rather than the default image.
        /// </summary>
        protected static ImageSource GetImageSourceNoDefault(string sID, EnumResourceType eResType, System.Drawing.Size size)
        {
            if (mResRibbonIconDll == null)
            {
                return null;
            }
            Object imgObj = null;
            if (eResType == EnumResourceType.Icon)
            {
                imgObj = GetIcon(sID, size);
            }
            else if (eResType == EnumResourceType.Bitmap)
            {
                imgObj = GetBitmap(sID, size);
            }
            if (imgObj != null)
            {
                ImageSource imageSource = imgObj as ImageSource;
                if (imageSource != null)
                    return imageSource;
            }
            return null;
        }
        
        /// <summary>
        /// Returns the first frame whose width and height equal the requested size exactly. For
        /// example, asking for 16x16 from a file with 16, 32 and 48 frames returns the 16 frame,
        /// while asking for 24x24 returns null.
        /// </summary>
        protected static ImageSource GetImageFromFileICO(string sFullPath, System.Drawing.Size size)
        {
            ImageSource imageSource = null;
            if (File.Exists(sFullPath))
            {
                // Any decode failure is swallowed, leaving the result null.
                try
                {
                    Uri iconUri = new Uri(sFullPath, UriKind.RelativeOrAbsolute);
                    IconBitmapDecoder ibd = new IconBitmapDecoder(iconUri, BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.OnLoad);
                    foreach (BitmapFrame bf in ibd.Frames)
                    {
                        if (bf.Width == size.Width && bf.Height == size.Height)
                        {
                            imageSource = bf;
                            break;
                        }
                    }
                }
                catch
                {

                }
            }
            return imageSource;
        }
        protected static ImageSource GetImageFromFileBMP(string sFullPath)
        {
            ImageSource imageSource = null;
            if (File.Exists(sFullPath))
            {
                // The path must be absolute, because a relative path makes the Uri constructor
                // throw.
                imageSource = new BitmapImage(new Uri(sFullPath, UriKind.Absolute));
            }
            return imageSource;
        }

        /// <summary>
        /// Returns null only for an empty name; otherwise it returns the image found or the default
        /// image.
        /// </summary>
        public static ImageSource GetImageFromFile(Database cuixDb,string strCuixFileName,string sName, System.Drawing.Size size)
        {
            ImageSource imageSource = null;
            if (String.IsNullOrEmpty(sName))
            {
                return null;
            }

            // The extension decides the route: "save" or "save." has none and is treated as a
            // resource id, while "save.png" yields ".png" and goes to the database. An exception
            // from Path.GetExtension is caught and counts as no extension.
            string srcExt = string.Empty;
            if (sName.Contains("."))
            {
                try
                {
                    srcExt = Path.GetExtension(sName);
                    if (String.IsNullOrEmpty(srcExt))
                    {
                        srcExt = string.Empty;
                    }
                }
                catch
                {
                    srcExt = string.Empty;
                }
            }

            if (String.IsNullOrEmpty(srcExt))
            {
                string sCuixDir = System.IO.Path.GetDirectoryName(strCuixFileName);
                string sCuixName = System.IO.Path.GetFileNameWithoutExtension(strCuixFileName);
                string strCuixImgPath = null;
                // Scheme 0 picks the _dark library and 1 the _light one, so D:\cfg\custom.cuix
                // with scheme 0 gives D:\cfg\custom_dark.dll. Any other value leaves the path
                // null, and File.Exists(null) is false, so the themed step is skipped.
                int nColorScheme = ZwRibbonControls.CuiRibbon.GetConfigIntValue("COLORSCHEME");
                if (0 == nColorScheme)
                    strCuixImgPath = sCuixDir + "\\" + sCuixName + "_dark.dll";
                else if(1 == nColorScheme)
                    strCuixImgPath = sCuixDir + "\\" + sCuixName+"_light" + ".dll";

                if (File.Exists(strCuixImgPath))
                {
                    // Cached libraries are reused instead of being reopened on each lookup.
                    if (mCustomResDict == null)
                    {
                        mCustomResDict = new Dictionary<string, IResource>(StringComparer.OrdinalIgnoreCase);
                    }
                    IResource customRes = null;
                    if (mCustomResDict.ContainsKey(strCuixImgPath))
                    {
                        customRes = mCustomResDict[strCuixImgPath];
                    }
                    else
                    {
                        customRes = ZwWpfHelp.m_ResCenter.CreateResourceLibrary(strCuixImgPath, false, null);
                        if (customRes != null)
                        {
                            mCustomResDict.Add(strCuixImgPath, customRes);
                        }
                    }

                    if (customRes != null)
                    {
                        // In each library the icon is tried before the bitmap, and the first
                        // ImageSource found is returned at once.
                        Object imgObj = customRes.getResourceIcon(sName, size);
                        if (imgObj != null)
                        {
                            imageSource = imgObj as ImageSource;
                            if (imageSource != null)
                                return imageSource;
                        }
                        imgObj = customRes.getResourceBitmap(sName, size);
                        if (imgObj != null)
                        {
                            imageSource = imgObj as ImageSource;
                            if (imageSource != null)
                                return imageSource;
                        }
                    }
                }

                // Unthemed fallback beside the customization file, for example D:\cfg\custom.dll;
                // if it is absent, the file name is searched for through
                // CuiRibbon.wrapperObj.findFile instead.
                string strCuixPlainImgPath = sCuixDir + "\\" + sCuixName + ".dll";
                if (!File.Exists(strCuixPlainImgPath))
                {
                    strCuixPlainImgPath = ZwRibbonControls.CuiRibbon.wrapperObj.findFile(sCuixName + ".dll");
                }
                if (imageSource == null && File.Exists(strCuixPlainImgPath))
                {
                    if (mCustomResDict == null)
                    {
                        mCustomResDict = new Dictionary<string, IResource>(StringComparer.OrdinalIgnoreCase);
                    }
                    IResource customRes = null;
                    if (mCustomResDict.ContainsKey(strCuixPlainImgPath))
                    {
                        customRes = mCustomResDict[strCuixPlainImgPath];
                    }
                    else
                    {
                        customRes = ZwWpfHelp.m_ResCenter.CreateResourceLibrary(strCuixPlainImgPath, false, null);
                        if (customRes != null)
                        {
                            mCustomResDict.Add(strCuixPlainImgPath, customRes);
                        }
                    }

                    if (customRes != null)
                    {
                        Object imgObj = customRes.getResourceIcon(sName, size);
                        if (imgObj != null)
                        {
                            imageSource = imgObj as ImageSource;
                            if (imageSource != null)
                                return imageSource;
                        }
                        imgObj = customRes.getResourceBitmap(sName, size);
                        if (imgObj != null)
                        {
                            imageSource = imgObj as ImageSource;
                            if (imageSource != null)
                                return imageSource;
                        }
                    }
                }

                // Last resorts: the scheme icon library as a bitmap, then the default image.
                if (imageSource == null)
                {
                    imageSource = GetImageSourceNoDefault(sName, EnumResourceType.Bitmap, size);
                }
                if (imageSource == null)
                {
                    return GetDefaultImageSource(size);
                }
                return imageSource;
            }
            else
            {
                // A name with an extension is looked up only in the customization database; a null
                // database or a miss falls through to the default image.
                if (cuixDb != null)
                {
                    if ((imageSource = cuixDb.getImageSource(sName,size)) != null)
                    {
                        return imageSource;
                    }
                }
            }
            return GetDefaultImageSource(size);
        }

        /// <summary>
        /// Looks for the name under ExtendToolTips\Images beside the program folder and returns
        /// null if that file does not exist.
        /// </summary>
        protected static ImageSource GetImageFromFile2(string sName)
        {
            BitmapImage bmpImg = null;

            String strRealName = sName;
            String strProgramPath = ZwRibbonBase.ZwWpfHelp.m_sZcadProgramPath;
            // Cuts the program path at its last backslash, so C:\App\main.exe becomes C:\App; the
            // path must contain a backslash for Substring to succeed.
            strProgramPath = strProgramPath.Substring(0,strProgramPath.LastIndexOf("\\"));
            strProgramPath = strProgramPath + "\\ExtendToolTips\\Images\\" + strRealName;
            if (File.Exists(strProgramPath))
            {
                bmpImg = new BitmapImage(new Uri(strProgramPath, UriKind.Absolute));
            }
            return bmpImg;
        }


        //根据当前界面颜色更换对应图标
        public static void UpdateUIStyle()
        {
            // Replaces the shared icon library for scheme 0 or 1; any other value keeps the
            // library loaded before, which is null on first use.
            int nColorScheme = CuiRibbon.GetConfigIntValue("COLORSCHEME");
            if (nColorScheme == 0)
            {
                mResRibbonIconDll = ZwWpfHelp.m_ResCenter.CreateResourceLibrary("RibbonIconDark.dll", false, "");
            }
            else if (nColorScheme == 1)
            {
                mResRibbonIconDll = ZwWpfHelp.m_ResCenter.CreateResourceLibrary("RibbonIconLight.dll", false, "");
            }
        }
    }
}
