/*
 * Carries a list being edited, alongside an OLAP subsystem, as read-only values. The constructor
 * is internal and the class is left unsealed so ListDeletingEventArgs can add its cancel flag.
 */
using System;
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public class ListEditingEventArgs : EventArgs
    {
        IList _list;
        IOlapSubSystem _olapSubSystem;

        internal ListEditingEventArgs(IList list, IOlapSubSystem olapSubSystem)
        {
            _list = list;
            _olapSubSystem = olapSubSystem;
        }

        public IList List
        {
            get
            {
                return _list;
            }
        }

        public IOlapSubSystem OlapSubSystem
        {
            get
            {                
                return _olapSubSystem;
            }
        }
    }
}
