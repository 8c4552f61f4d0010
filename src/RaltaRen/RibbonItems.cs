namespace RaltaRen
{
    /// <summary>
    /// A row of items in a panel.
    /// </summary>
    public class RibbonRow : CuiObject
    {
        public RibbonRow(Database database, string uid) : base(database, uid)
        {
        }

        public CuiObjectContainer RibbonRowSubElements { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// Rows stacked one above the other.
    /// </summary>
    public class RibbonRowPanel : CuiObject
    {
        public RibbonRowPanel(Database database, string uid) : base(database, uid)
        {
        }

        public CuiObjectContainer RibbonRows { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// Items laid out side by side.
    /// </summary>
    public class RibbonFoldPanel : CuiObject
    {
        public RibbonFoldPanel(Database database, string uid) : base(database, uid)
        {
        }

        public CuiObjectContainer RibboFoldPanelSubElements { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// A button the host defines by Id.
    /// </summary>
    public class RibbonButton : CuiObject
    {
        public RibbonButton(Database database, string uid) : base(database, uid)
        {
        }

        public string Id { get; set; }
    }

    /// <summary>
    /// A button running the menu macro MenuMacroID, or the host command Id when MenuMacroID is empty.
    /// ButtonStyle is "LargeWithText", "LargeWithoutText", "LargeWithHorizontalText", "SmallWithText" or "SmallWithoutText".
    /// </summary>
    public class RibbonCommandButton : CuiObject
    {
        public RibbonCommandButton(Database database, string uid) : base(database, uid)
        {
        }

        public string Id { get; set; }

        public string MenuMacroID { get; set; }

        public string ButtonStyle { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// A toggle button, with the same command rules as RibbonCommandButton.
    /// </summary>
    public class RibbonToggleButton : CuiObject
    {
        public RibbonToggleButton(Database database, string uid) : base(database, uid)
        {
        }

        public string Id { get; set; }

        public string MenuMacroID { get; set; }

        public string ButtonStyle { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// A split button; its first sub element gives its command.
    /// </summary>
    public class RibbonSplitButton : CuiObject
    {
        public RibbonSplitButton(Database database, string uid) : base(database, uid)
        {
        }

        /// <summary>
        /// E.g. "DropDownNoFollow", "SplitFollowStaticText".
        /// </summary>
        public string Behavior { get; set; }

        public string ButtonStyle { get; set; }

        /// <summary>
        /// "Icon" shows the sub elements without text.
        /// </summary>
        public string ListStyle { get; set; }

        public string Text { get; set; }

        public LocalizedText TooltipTitle { get; set; }

        public LocalizedText Description { get; set; }

        public CuiObjectContainer RibboSplitButtonSubElements { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// A separator; "Spacer" only holds a place.
    /// </summary>
    public class RibbonSeparator : CuiObject
    {
        public RibbonSeparator(Database database, string uid) : base(database, uid)
        {
        }

        public string SeparatorStyle { get; set; }
    }

    /// <summary>
    /// A host control (drop-down, list, spinner, ...) chosen by Id.
    /// </summary>
    public class RibbonControl : CuiObject
    {
        public RibbonControl(Database database, string uid) : base(database, uid)
        {
        }

        public string Id { get; set; }

        public string Text { get; set; }

        public string MinWidth { get; set; }
    }

    /// <summary>
    /// A host gallery control chosen by Id.
    /// </summary>
    public class RibbonGalleryControl : CuiObject
    {
        public RibbonGalleryControl(Database database, string uid) : base(database, uid)
        {
        }

        public string Id { get; set; }

        public string MinWidth { get; set; }
    }

    /// <summary>
    /// The launcher button of a panel; CommandID is a menu macro id.
    /// </summary>
    public class DialogBoxLauncher : CuiObject
    {
        public DialogBoxLauncher(Database database, string uid) : base(database, uid)
        {
        }

        public string CommandID { get; set; }
    }
}
