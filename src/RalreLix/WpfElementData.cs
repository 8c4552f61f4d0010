/*
 * Wraps a WPF FrameworkElement together with a UID, control type, parent and command, and keeps a
 * map of child wrappers keyed by UID. Adding or removing a child changes the map first and then
 * makes the same change to the wrapped element's visual children. Where the child goes depends on
 * the wrapped element's runtime type: ItemsControl items, Panel children, or the inner ribbon of a
 * CuiRibbon. Children are found by UID, ignoring case, or by their position in the map. The map is
 * created on first use, and the UID, type, parent and element given to the constructor have no
 * public setters.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;

using ZwRibbonSupport;
using ZwRibbonControls;
using ZwRibbonBase;

namespace RalreLix
{
    /// <summary>
    /// Base data for a ribbon element wrapper; subclasses reach the wrapped element and the child
    /// map through the protected fields and ChildrenDict.
    /// </summary>
    public class WpfElementData
    {  
        protected IWPFElement mParentElement;
        protected FrameworkElement mFrameworkElement;
        protected string mUID;
        protected EnumControlType mCtrlType;
        protected ICommand mCmd;
        /// <summary>
        /// Null until ChildrenDict is first read; ClearAllChildElement checks the field directly,
        /// so clearing never creates a map.
        /// </summary>
        protected Dictionary<string, IWPFElement> mChildren;
        protected EvnoTec.Controls.ZwRibbon.RibbonMenuItem mContextMenu;
        /// <summary>
        /// Stores the four values as given, without null checks; a null frameworkElm makes every
        /// child add and remove skip the visual step.
        /// </summary>
        public WpfElementData(string uid, EnumControlType ctrlType, IWPFElement parentElm, FrameworkElement frameworkElm)
        {
            mUID = uid;
            mCtrlType = ctrlType;
            mParentElement = parentElm;
            mFrameworkElement = frameworkElm;
        }

        public FrameworkElement FrameworkElm
        {
            get
            {
                return mFrameworkElement;
            }
        }

        public EnumControlType ControlType
        {
            get
            {
                return mCtrlType;
            }
        }

        public ICommand Command
        {
            get
            {
                return mCmd;
            }
            set
            {
                mCmd = value;
            }
        }

        public DGUpdateData UPDelegate
        {
            get
            {
                return null;
            }
            set
            {
               
            }
        }

        public string UID
        {
            get
            {
                return mUID;
            }

        }

        public IWPFElement Parent
        {
            get
            {
                return mParentElement;
            }
        }

        public object Data
        {
            get
            {
                return null;
            }
            set
            { }
        }

        /// <summary>
        /// Creates the map on first access with ordinal case-insensitive keys, so "Btn1" and "btn1"
        /// name the same child.
        /// </summary>
        protected Dictionary<string, IWPFElement> ChildrenDict
        {
            get
            {
                if (mChildren == null)
                {
                    mChildren = new Dictionary<string, IWPFElement>(StringComparer.OrdinalIgnoreCase);
                }
                return mChildren;
            }
        }
        /// <summary>
        /// Returns null for a null child or an empty UID. If the UID is already in the map, nothing
        /// is added or shown, and the element already stored under that UID is returned, which may
        /// not be the argument. Otherwise the child is stored and then attached to the first
        /// container type that matches: ItemsControl, then Panel, then CuiRibbon.
        /// </summary>
        public IWPFElement AddChildElement(IWPFElement child)
        {
            if (child == null || string.IsNullOrEmpty(child.UID))
            {
                return null;
            }
            IWPFElement elm = null;
            if (!ChildrenDict.ContainsKey(child.UID))
            {
                ChildrenDict.Add(child.UID, child);
                elm = ChildrenDict[child.UID];
                // The visual add is skipped when either side has no framework element, or a
                // CuiRibbon has no inner ribbon yet, but the child stays in the map, so map and
                // screen can differ.
                if(elm != null && elm.FrameworkElm != null && this.FrameworkElm != null)
                {
                    if (this.FrameworkElm is ItemsControl)
                    {
                        (this.FrameworkElm as ItemsControl).Items.Add(elm.FrameworkElm);
                    }
                    else if(this.FrameworkElm is Panel)
                    {
                        (this.FrameworkElm as Panel).Children.Add(elm.FrameworkElm);
                    }
                    else if(FrameworkElm is CuiRibbon && (this.FrameworkElm as CuiRibbon)._ribbon != null)
                    {
                        (this.FrameworkElm as CuiRibbon)._ribbon.Items.Add(elm.FrameworkElm) ;
                    }
                }               
            }
            return ChildrenDict[child.UID];

        }

        public IWPFElement GetChildElement(string uid)
        {
            if (string.IsNullOrEmpty(uid))
            {
                return null;
            }
            IWPFElement elm = null;
            ChildrenDict.TryGetValue(uid, out elm);
            return elm;
        }

        /// <summary>
        /// Walks the map in its enumeration order and returns the value at that position; an index
        /// that is negative or at or past the count returns null, for example index 3 with three
        /// children.
        /// </summary>
        public IWPFElement GetChildElement(int index)
        {
            IWPFElement elm = null;
            int cnt = 0;
            foreach (KeyValuePair<string, IWPFElement> kv in ChildrenDict)
            {
                if (cnt == index)
                {
                    elm = kv.Value;
                    break;
                }
                cnt++;

            }
            return elm;
        }


        /// <summary>
        /// Removes the entry from the map first, then detaches the child's element from the same
        /// container type AddChildElement would use; returns the removed element, or null when the
        /// UID is empty or not found.
        /// </summary>
        public IWPFElement RemoveChildElement(string uid)
        {
            if (string.IsNullOrEmpty(uid))
            {
                return null;
            }

            IWPFElement ret = null;
            if (ChildrenDict.TryGetValue(uid, out ret))
            {
                ChildrenDict.Remove(uid);
                if(ret != null && ret.FrameworkElm != null && this.FrameworkElm !=null)
                {
                    if (this.FrameworkElm is ItemsControl)
                    {
                        (this.FrameworkElm as ItemsControl).Items.Remove(ret.FrameworkElm);
                    }
                    else if(FrameworkElm is Panel)
                    {
                        (FrameworkElm as Panel).Children.Remove(ret.FrameworkElm);
                    }
                    else if(FrameworkElm is CuiRibbon)
                    {
                        // The inner ribbon may be null here, as in AddChildElement.
                        CuiRibbon rb = FrameworkElm as CuiRibbon;
                        if (rb._ribbon != null)
                        {
                            rb._ribbon.Items.Remove(ret.FrameworkElm);
                        }

                    }
                }
               

            }

            return ret;

        }

        /// <summary>
        /// Removes by UID, so an entry with the same UID in any casing is removed even if it is a
        /// different instance.
        /// </summary>
        public IWPFElement RemoveChildElement(IWPFElement wpfElm)
        {
            if (wpfElm == null || string.IsNullOrEmpty(wpfElm.UID))
            {
                return null;
            }
            return RemoveChildElement(wpfElm.UID);
        }

        public void ClearAllChildElement()
        {
            if (mChildren != null)
            {
                mChildren.Clear();
            }
        }

        /// <summary>
        /// Reading this or NumbOfChildren creates the empty map if none exists yet.
        /// </summary>
        public System.Collections.IEnumerable ChildElements
        {
            get
            {

                return ChildrenDict.Values;

            }
        }
        public int NumbOfChildren
        {
            get
            {
                return ChildrenDict.Count;
            }
        }

        /// <summary>
        /// The setter casts with as, so a MenuItem that is not a RibbonMenuItem is stored as null.
        /// </summary>
        public System.Windows.Controls.MenuItem ContextMenu
        {
            get
            {
                return mContextMenu;
            }
            set
            {
                mContextMenu =value as EvnoTec.Controls.ZwRibbon.RibbonMenuItem;
            }
        }
    }
}
