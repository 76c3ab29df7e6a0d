/*
 * Adds a settable Cancel flag to the list and subsystem of ListEditingEventArgs, without deriving
 * from CancelEventArgs.
 */
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class ListDeletingEventArgs : ListEditingEventArgs
    {
        bool _cancel;

        internal ListDeletingEventArgs(IList list, IOlapSubSystem olapSubSystem)
            : base(list, olapSubSystem)
        {
            // Starts uncancelled, so a deletion goes ahead unless some handler sets Cancel to
            // true.
            _cancel = false;
        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }
    }
}
