/*
 * Places a 16-by-16 image and a gallery control side by side in a two-column grid, and passes
 * size, margin, tooltip, button name and image source through to those parts. The grid is built in
 * the constructor and exposed through ZwGrid; the constructor does not add it to this element's
 * children. ZwRibbonGalleryCtrlBase adds only a stored DisplayMode string to its base.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using ZwRibbonControls;
using ZwRibbonSupport;
using ZwRibbonBase;

namespace RalreLix
{
    public class ZwRibbonGalleryCtrlBase : ZwRibbonExpandComboBox
    {
        protected string mDisplayMode;
        public ZwRibbonGalleryCtrlBase(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, parentElm, frameworkElm)
        {
        }

        public string DisplayMode
        {
            get
            {
                return mDisplayMode;
            }
            set
            {
                mDisplayMode = value;
            }
        }

    }

    public class ZwRibbonGalleryControl : ZwWpfElement
    {
        protected ZwGrid mZwGrid;
        protected ZwImage mZwImage;
        protected ZwRibbonGalleryCtrlBase mGalleryCtrlBase;

        /// <summary>
        /// The same frameworkElm is passed both to the base constructor and to the gallery control.
        /// </summary>
        public ZwRibbonGalleryControl(string uid, IWPFElement parentElm, FrameworkElement frameworkElm)
            : base(uid, EnumControlType.Panel, parentElm, frameworkElm)
        {

            // The grid reuses this element's UID and parent; its children get fresh GUID UIDs, so
            // they cannot clash in the grid's child map.
            mZwGrid = new ZwGrid(uid, parentElm, new Grid());
            mZwGrid.Margin = new Thickness(1);
            mZwGrid.ColumnDefinitions.Add(new ColumnDefinition());
            mZwGrid.ColumnDefinitions.Add(new ColumnDefinition());

            mZwImage = new ZwImage(System.Guid.NewGuid().ToString(), mZwGrid, new Image());
            mZwImage.Margin = new Thickness(2, 0, 2, 0);
            mZwImage.Height = 16;
            mZwImage.Width = 16;
            // Column indexes are set as attached properties before each add: the image goes in the
            // left column and the gallery in the right.
            mZwImage.SetValue(Grid.ColumnProperty, 0);
            mZwGrid.AddChildElement(mZwImage);


            mGalleryCtrlBase = new ZwRibbonGalleryCtrlBase(System.Guid.NewGuid().ToString(), mZwGrid, frameworkElm);
            mGalleryCtrlBase.SetValue(Grid.ColumnProperty, 1);
            mZwGrid.AddChildElement(mGalleryCtrlBase);

        }
        /// <summary>
        /// Width, Height and Margin act on the gallery control only; the image keeps its fixed
        /// 16-by-16 size and its 2-unit side margins.
        /// </summary>
        public double Width
        {
            get
            {
                return mGalleryCtrlBase.Width;
            }
            set
            {
                mGalleryCtrlBase.Width = value;
            }
        }
        public double Height
        {
            get
            {
                return mGalleryCtrlBase.Height;
            }
            set
            {
                mGalleryCtrlBase.Height = value;
            }
        }
        public Thickness Margin
        {
            get
            {
                return mGalleryCtrlBase.Margin;
            }
            set
            {
                mGalleryCtrlBase.Margin = value;
            }
        }

        /// <summary>
        /// Write-only; a null or empty name is ignored and the previous name stays.
        /// </summary>
        public string BtnName
        {
            set
            {
                if(!string.IsNullOrEmpty(value) )
                {
                    mGalleryCtrlBase.BtnName = value;
                }
            }
        }

        public ImageSource Source
        {
            get
            {
                return mZwImage.Source;
            }
            set
            {
                mZwImage.Source = value;
            }
        }

      

        public object ToolTip
        {
            set
            {
                if(mGalleryCtrlBase != null)
                {
                    mGalleryCtrlBase.ToolTip = value;
                }
            }
        }
        public ZwGrid ZwGrid
        {
            get
            {
                return mZwGrid;
            }
        }

    }

}
