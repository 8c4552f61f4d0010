using System.Collections;
using System.Collections.Generic;

namespace RaltaRen
{
    /// <summary>
    /// Result of the UiCreator build steps.
    /// </summary>
    public enum CreateResult
    {
        Good,
        InvalidArgument,
        NoDatabase
    }

    /// <summary>
    /// Display setting of a workspace tab or panel reference: DENY hides it, ALLOW shows it and builds its contents.
    /// </summary>
    public enum eRibbonTabDisplay
    {
        ALLOW,
        DENY
    }

    /// <summary>
    /// Base of every CUI element. Name is the concrete class name, which the factory switches on.
    /// </summary>
    public class CuiObject
    {
        protected CuiObject(Database database, string uid)
        {
            Database = database;
            UID = uid;
        }

        /// <summary>
        /// The kind of the element: the name of its class ("RibbonCommandButton", "RibbonRow", ...).
        /// </summary>
        public string Name
        {
            get { return GetType().Name; }
        }

        public string UID { get; }

        /// <summary>
        /// The database that holds this element.
        /// </summary>
        public Database Database { get; }
    }

    /// <summary>
    /// An ordered list of CUI elements.
    /// </summary>
    public class CuiObjectContainer : IEnumerable<CuiObject>
    {
        protected List<CuiObject> mChildren = new List<CuiObject>();

        public int ChildCount
        {
            get { return mChildren.Count; }
        }

        public CuiObject this[int i]
        {
            get { return mChildren[i]; }
        }

        public void Add(CuiObject o)
        {
            mChildren.Add(o);
        }

        public void Insert(int index, CuiObject o)
        {
            mChildren.Insert(index, o);
        }

        public void Remove(CuiObject o)
        {
            mChildren.Remove(o);
        }

        /// <summary>
        /// The first element of type T with this UID, or null.
        /// </summary>
        public T GetById<T>(string uid) where T : CuiObject
        {
            foreach (CuiObject o in mChildren)
            {
                if (o is T && o.UID == uid)
                {
                    return (T)o;
                }
            }
            return null;
        }

        public IEnumerator<CuiObject> GetEnumerator()
        {
            return mChildren.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return mChildren.GetEnumerator();
        }
    }

    /// <summary>
    /// A text of the CUI file.
    /// </summary>
    public class LocalizedText
    {
        public LocalizedText(string abcText)
        {
            AbcText = abcText;
        }

        public string AbcText { get; }
    }
}
