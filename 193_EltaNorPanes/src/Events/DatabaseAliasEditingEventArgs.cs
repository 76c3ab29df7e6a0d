/*
 * Carries a database alias that is about to be edited. As a CancelEventArgs, a handler can set
 * Cancel to true, and Cancel starts at false.
 */
using System.ComponentModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.Events
{
    public sealed class DatabaseAliasEditingEventArgs : CancelEventArgs
    {
        IDatabaseAlias _databaseAlias;

        internal DatabaseAliasEditingEventArgs(IDatabaseAlias databaseAlias)
        {
            _databaseAlias = databaseAlias;
        }

        public IDatabaseAlias DatabaseAlias
        {
            get
            {
                return _databaseAlias;
            }
        }
    }
}
