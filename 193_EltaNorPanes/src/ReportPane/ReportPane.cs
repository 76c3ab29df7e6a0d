/*
 * Shows report catalog contents as a tree whose single catalog node sits under the document root,
 * expanding it on login and collapsing it on logout. The base factory methods create a
 * ReportPaneDocument and a ReportPaneView, and the selection properties and Select overloads
 * forward to that document. On login the new connection is stored on the document before the
 * catalog node expands against it. On logout the catalog node is selected first. Folder and report
 * providers then drop their event subscriptions, the catalog node collapses, and the connection's
 * catalog releases its folders.
 */
using System;
using System.Data;
using QuateTo.Controls;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using EltaNor.Panes.Events;
using EltaNor.Panes.ReportPane.Nodes;
using ValueType=QuaneRa.Executor.ListObjectModel.ValueType;

namespace EltaNor.Panes.ReportPane
{
    public class ReportPane : Pane<ReportPaneCommands>
    {
        #region Fields

        private Boolean _startedWithAlea;
        /// <summary>
        /// This is the context whose LoggedIn and LoggingOut events the constructor subscribes to.
        /// </summary>
        private IApplicationContext _context;

        #endregion

        #region Constructor

        public ReportPane(IApplicationContext context)
            : base(context)
        {
            _context = context;

            // The catalog node is added as the first child of the root, and SelectRoot and both
            // login handlers reach it through RootNode[0].
            ReportCatalog root = new ReportCatalog(Document);
            document.RootNode.AddChild(root);

            _context.LoggedIn += new EventHandler<LoggedInOutEventArgs>(ApplicationContext_LoggedIn);
            _context.LoggingOut += new EventHandler<LoggingInOutEventArgs>(ApplicationContext_LoggingOut);
        
        }

        #endregion

        #region Public Events

        public event EventHandler<ReportPaneCommandEventArgs> reportCommand;

        #endregion

        #region Internal Events

        /// <summary>
        /// Lets nodes and other classes in this assembly raise the public reportCommand event with
        /// their own sender and arguments.
        /// </summary>
        internal void FireEvent(Object sender, ReportPaneCommandEventArgs e)
        {
            reportCommand(sender, e);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Selects the catalog node and opens it first when expand is true.
        /// </summary>
        public void SelectRoot(Boolean expand)
        {
            ITreeNode rootNode = document.RootNode[0];

            if (expand)
            {
                rootNode.Opened = true;
            }

            document.SelectNode(rootNode.ID, true, 0);
        }

        public void Refresh()
        {
            view.Refresh();
        }

        #endregion

        #region Public Properties

        public IApplicationContext ApplicationContext
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        public Boolean StartedWithAlea
        {
            get
            {
                return _startedWithAlea;
            }
            set
            {
                _startedWithAlea = value;
            }
        }

        /// <summary>
        /// Casts the base class's node-type value to ReportPaneObjectType.
        /// </summary>
        public ReportPaneObjectType SelectedObjectType
        {
            get
            {
                return (ReportPaneObjectType)GetSelectedNodeType();
            }
        }

        /// <summary>
        /// Reads the selected node's data through the base generic helper, typed as a report
        /// catalog; the next two properties do the same for folders and reports.
        /// </summary>
        public IReportCatalog SelectedReportCatalog
        {
            get
            {
                return GetSelectedNodeData<IReportCatalog>();
            }
        }

        public IFolder SelectedFolder
        {
            get
            {
                return GetSelectedNodeData<IFolder>();
            }
        }

        public IReport SelectedReport
        {
            get
            {
                return GetSelectedNodeData<IReport>();
            }
        }

        /// <summary>
        /// The three Select overloads pass the object to ReportPaneDocument and return its result.
        /// </summary>
        public Boolean Select(IReportCatalog catalog)
        {
            return Document.Select(catalog);
        }

        public Boolean Select(IFolder folder)
        {
            return Document.Select(folder);
        }

        public Boolean Select(IReport report)
        {
            return Document.Select(report);
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Casts the base document field, which CreateDocument fills with a ReportPaneDocument; any
        /// other type would give null.
        /// </summary>
        internal ReportPaneDocument Document
        {
            get
            {
                return document as ReportPaneDocument;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The base class calls this factory to build the document, and the document gets a
        /// reference back to this pane.
        /// </summary>
        protected override PaneDocument<ReportPaneCommands> CreateDocument()
        {
            return new ReportPaneDocument(this);
        }

        protected override PaneView<ReportPaneCommands> CreateView()
        {
            return new ReportPaneView(this);
        }

        public PaneView<ReportPaneCommands> PaneView
        {
            get
            {
                return view;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Does the same view refresh as Refresh, for callers inside the assembly.
        /// </summary>
        internal void ForceUpdate()
        {
            view.Refresh();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The document's connection is set before the catalog node expands, and the expand uses
        /// that same connection.
        /// </summary>
        private void ApplicationContext_LoggedIn(object sender, LoggedInOutEventArgs e)
        {
            (document as ReportPaneDocument).ApplicationConnection = e.Connection;
            ((document as ReportPaneDocument).RootNode[0].Provider as ReportCatalog).Expand(e.Connection);
        }

        private void ApplicationContext_LoggingOut(object sender, LoggingInOutEventArgs e)
        {
            // Nothing is torn down if another handler has already cancelled the logout.
            if (e.Cancel)
            {
                return;
            }

            // Moves the selection to the catalog node before its children are unsubscribed and the
            // node is collapsed.
            document.SelectNode(document.RootNode[0].ID);

            IApplicationConnection connection = (document as ReportPaneDocument).ApplicationConnection;
            if (connection != null && connection.ReportCatalog != null)
            {
                // Child nodes whose provider is a Folder or ReportBase detach their event
                // handlers; this only runs while the connection still has a report catalog.
                foreach (ITreeNodeExt2 child in document.RootNode[0].GetChilds(true))
                {
                    if (child.Provider is Folder)
                    {
                        (child.Provider as Folder).UnsubscribeEvents(true);
                    }
                    if (child.Provider is ReportBase)
                    {
                        (child.Provider as ReportBase).UnsubscribeEvents();
                    }
                }
            }
            ((document as ReportPaneDocument).RootNode[0].Provider as ReportCatalog).Colapse();

            // The collapse above runs even with no connection, but folders are released only when
            // a catalog exists.
            if (connection != null && connection.ReportCatalog != null)
            {
                connection.ReportCatalog.ReleaseFolders();
            }
        }

        #endregion
    }
}
