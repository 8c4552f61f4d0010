namespace RaltaRen
{
    /// <summary>
    /// The quick access toolbars of a database.
    /// </summary>
    public class QuickAccessToolbarRoot
    {
        public CuiObjectContainer QuickAccessToolbars { get; } = new CuiObjectContainer();
    }

    /// <summary>
    /// A quick access toolbar: standard items and ribbon items added to it.
    /// </summary>
    public class QuickAccessToolbar : CuiObject
    {
        public QuickAccessToolbar(Database database, string uid) : base(database, uid)
        {
        }

        public CuiObjectContainer QuickAccessToolbarStandardItems { get; } = new CuiObjectContainer();

        /// <summary>
        /// Inserts the item at index; -1 appends it.
        /// </summary>
        public void AddSubElement(CuiObject o, int index)
        {
            if (index < 0)
            {
                QuickAccessToolbarStandardItems.Add(o);
            }
            else
            {
                QuickAccessToolbarStandardItems.Insert(index, o);
            }
        }

        public void RemoveSubElement(CuiObject o)
        {
            QuickAccessToolbarStandardItems.Remove(o);
        }

        /// <summary>
        /// The item with this UID, or null.
        /// </summary>
        public CuiObject GetQuickAccessToolbarItemById(string id)
        {
            return QuickAccessToolbarStandardItems.GetById<CuiObject>(id);
        }
    }

    /// <summary>
    /// A standard toolbar item the host defines by Id ("ID_QTUndo", "ID_QTRedo", "ID_QTWorkspace", ...).
    /// </summary>
    public class QuickAccessToolbarStandardItem : CuiObject
    {
        public QuickAccessToolbarStandardItem(Database database, string uid) : base(database, uid)
        {
        }

        public string Id { get; set; }
    }
}
