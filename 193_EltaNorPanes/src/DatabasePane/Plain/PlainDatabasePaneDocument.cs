using System;
using QuaneRaControls;

namespace EltaNor.Panes.DatabasePane.Plain
{
    /// <summary>
    /// The document of the plain database pane: its root holds the common object store node,
    /// whose branch lists the database aliases once the user is logged in.
    /// </summary>
    internal class PlainDatabasePaneDocument : DatabasePaneDocument
    {
        private readonly CommonObjectStore _commonObjectStore;

        public PlainDatabasePaneDocument(Pane parent) : base(parent)
        {
            _commonObjectStore = new CommonObjectStore(this);
            RootNode.AddChild(_commonObjectStore);
        }

        public CommonObjectStore CommonObjectStore
        {
            get { return _commonObjectStore; }
        }
    }
}
