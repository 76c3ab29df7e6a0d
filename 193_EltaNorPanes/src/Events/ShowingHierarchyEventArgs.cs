/*
 * Carries a hierarchy, a list and a Calculate flag. Unlike most args here, its constructors are
 * public and the class is unsealed; every value is read-only after construction.
 */
using System;
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public class ShowingHierarchyEventArgs : EventArgs
    {
        IHierarchyBase _hierarchy;
        IList _list;
        bool _calculate;

        /// <summary>
        /// Leaves Calculate at false, the bool default.
        /// </summary>
        public ShowingHierarchyEventArgs(IHierarchyBase hierarchy, IList list)
        {
            _hierarchy = hierarchy;
            _list = list;
        }

        public ShowingHierarchyEventArgs(IHierarchyBase hierarchy, IList list, bool calculate)
        {
            _hierarchy = hierarchy;
            _list = list;
            _calculate = calculate;
        }

        public IHierarchyBase Hierarchy
        {
            get
            {
                return _hierarchy;
            }
        }

        public IList List
        {
            get
            {
                return _list;
            }
        }

        public bool Calculate
        {
            get
            {
                return _calculate;
            }
        }
    }
}
