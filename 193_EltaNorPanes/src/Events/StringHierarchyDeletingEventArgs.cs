/*
 * Announces a string hierarchy that is about to be deleted. As a CancelEventArgs, a handler can
 * set Cancel to true to object.
 */
using System.ComponentModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class StringHierarchyDeletingEventArgs : CancelEventArgs
    {
        IStringHierarchy _hierarchy;

        internal StringHierarchyDeletingEventArgs(IStringHierarchy hierarchy)
        {
            // CancelEventArgs already starts with Cancel false; setting it here keeps the starting
            // state explicit.
            this.Cancel = false;
            _hierarchy = hierarchy;
        }

        public IStringHierarchy Hierarchy
        {
            get
            {
                return _hierarchy;
            }
        }
    }
}
