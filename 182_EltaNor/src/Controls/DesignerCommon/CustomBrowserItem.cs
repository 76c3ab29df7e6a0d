/*
 * Holds a browser entry's display name, unique name and item type, and lets it stand in for a
 * TypedString or be compared with a plain string. The unique name is the identity: ToString
 * returns it and CompareTo orders by it, so the display name plays no part in text output or
 * ordering.
 */
using System;
using System.Threading;
using QuaneRa.Executor.ListObjectModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace EltaNor.Controls.DesignerCommon
{
    public class CustomBrowserItem : IComparable<string>
    {
        private string _name;
        private string _uniqueName;
        private CustomBrowserItemType _objectType;
        
        public CustomBrowserItem()
        {
            
        }

        public CustomBrowserItem(CustomBrowserItemType customBrowserItemType)
        {
            _objectType = customBrowserItemType;
        }

        public CustomBrowserItem(CustomBrowserItemType customBrowserItemType, string name, string uniqueName)
        {
            _objectType = customBrowserItemType;
            _name = name;
            _uniqueName = uniqueName;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string UniqueName
        {
            get
            {
                return _uniqueName;
            }
            set
            {
                _uniqueName = value;
            }
        }

        public CustomBrowserItemType Type
        {
            get
            {
                return _objectType;
            }
            set
            {
                _objectType = value;
            }
        }
        
        /// <summary>
        /// UniqueName becomes Value and Name becomes Caption, with Type fixed to ValueType.Value.
        /// Converting a null item throws NullReferenceException.
        /// </summary>
        public static implicit operator TypedString(CustomBrowserItem cbi)
        {
            var tb = new TypedString { Value = cbi.UniqueName, Caption = cbi.Name, Type = ValueType.Value };
            return tb;
        }

        public override string ToString()
        {
            return _uniqueName;
        }
        
        /// <summary>
        /// The comparison ignores case and uses the current thread's culture, so "ABC" against
        /// "abc" gives 0. A null unique name sorts before any non-null string.
        /// </summary>
        public int CompareTo(string other)
        {
            return String.Compare(_uniqueName, other, true, Thread.CurrentThread.CurrentCulture);
        }
    }
}
