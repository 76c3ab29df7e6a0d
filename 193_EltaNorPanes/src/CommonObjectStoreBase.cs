using System;
using System.Windows.Forms;
using QuateTo.Tools.Authentication;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.Panes.DatabasePane;
using EltaNor.Panes.Events;
using EltaNor.ObjectProperties;
using Resources = EltaNor.Panes.Resources.Strings;
using QuaneRaControls;

namespace EltaNor.Panes
{
    /// <summary>
    /// Controls COS operations (add, delete, login-off). Data - see DatabasePane Data model & Class diagram.
    /// </summary>
    internal abstract class CommonObjectStoreBase : PaneObjectBase
    {
        private bool _branchOpening;
        protected PaneDocument _paneDocument;

        public CommonObjectStoreBase(PaneDocument paneDocument)
            : base(null)
        {
            // We don't know our Pane, so pass parent as null (base then sets Document to null as well).
            _paneDocument = paneDocument;
            // Subscribing here needs _paneDocument set first, because ApplicationContext reads it.
            SubscribeEvents();
        }

        #region PaneObjectBase overrides

        public override object Object
        {
            get
            {
                // A new bundle is built on every read, so callers get fresh credential data but
                // never the same instance twice.
                if (Connection == null)
                {
                    return new DisconnectedCommonObjectStoreBundle(ApplicationContext);
                }
                else
                {
                    return new ConnectedCommonObjectStoreBundle(Connection);
                 
                }
            }
        }

        protected override string GetTextInternal()
        {
            return this.Name;
        }

        public override string Name
        {
            get
            {
                // Get actual value from an ApplicationContext.
                if ((Connection != null) && (!Connection.IsClosed ))
                {
                    return Connection.Name;
                }
                else
                {
                    return string.Format(Resources.Strings.DatabaseStructureRepositoryNode, ApplicationContext.ApplicationInfo.LongName);
                }
            }
        }

        public override string Description
        {
            get { return Name; }
        }

        protected override int GetIconIndexInternal(IconType icon)
        {
 
            if((Connection != null) && (!Connection.IsClosed))
            {
                return 80; // Connected
            }
            else
            {
                return 82; // Offline
            }
        }
        protected override IApplicationContext ApplicationContext
        {
            get { return _paneDocument.ApplicationContext; }
        }

        protected override IApplicationConnection Connection
        {
            get { return _paneDocument.ApplicationConnection; }
        }

        protected override bool OnBranchOpening()
        {
            // Called with expanding node, so for disconnected node allows to select connection, connect
            // and fill children.
            if (_paneDocument.IsConnected) return true;

            try
            {
                // The flag tells LoggedIn that the expansion is already underway, so it does not
                // set Opened again during Connect.
                _branchOpening = true;
                _paneDocument.Connect(false);
            }
            finally
            {
                // The flag is reset in finally, so a failed connect cannot leave it set.
                _branchOpening = false;
            }

            return _paneDocument.IsConnected;
        }

        protected void SubscribeEvents()
        {
            ApplicationContext.LoggedIn+=new EventHandler<LoggedInOutEventArgs>(LoggedIn);
            ApplicationContext.LoggingOut+=new EventHandler<LoggingInOutEventArgs>(LoggingOut);
            ApplicationContext.LoggedOut+=new EventHandler<LoggedInOutEventArgs>(LoggedOut);
        }

        /// <summary>
        /// The handlers are removed with new delegates, which works because delegate removal
        /// matches by target and method.
        /// </summary>
        protected override void UnsubscribeEvents()
        {
            ApplicationContext.LoggedIn-=new EventHandler<LoggedInOutEventArgs>(LoggedIn);
            ApplicationContext.LoggingOut -= new EventHandler<LoggingInOutEventArgs>(LoggingOut);
            ApplicationContext.LoggedOut -= new EventHandler<LoggedInOutEventArgs>(LoggedOut);
        }

        private void LoggedIn(object sender, LoggedInOutEventArgs e)
        {
            // Set a connection(IApplicationConnection).
            _paneDocument.ApplicationConnection = e.Connection;
            ObjectProperties.ObjectProperties.ApplicationConnection = e.Connection; // for all kind of properties objects
            
            // Open node if not user opened.
            if (!_branchOpening && !m_treeNode.Opened)
            {
                m_treeNode.Opened = true; // Dynamic adding is supported.
            }

            _paneDocument.SelectNode(m_treeNode.ID);
        }

        protected virtual void LoggingOut(object sender, LoggingInOutEventArgs e)
        {
            // A cancelled log-out leaves the tree unchanged.
            if (e.Cancel) return;
            TreeNode.Opened = false;

            // To have always a root with + and empty folder, we remove all children.
            RemoveCollapseChildren();
        }

        private void LoggedOut(object sender, LoggedInOutEventArgs e)
        {
            // The shared properties connection is cleared before the document's, the reverse of
            // the log-in order.
            ObjectProperties.ObjectProperties.ApplicationConnection = null; // for all kind of properties objects

            // Set null connection.
            _paneDocument.ApplicationConnection = null;

            // Make itself visible after possible property sheets opened and closed.
            _paneDocument.SelectNode(m_treeNode.ID);
        }
        #endregion
    }

    #region CommonObjectStoreBundle

    /// <summary>
    /// CommonObjectStoreBundle that provides information of disconnected COS in task view.
    /// </summary>
    internal sealed class DisconnectedCommonObjectStoreBundle : AuthenticationCredentials, IDisconnectedCommonObjectStoreBundle
    {
        /// <summary>
        /// Constructs object. Use for disconnected COS (not connected).
        /// </summary>
        /// <param name="context">Context that provides credentials (from <see cref="IObjectModelRoot.ApplicationInfo"/>).</param>
        public DisconnectedCommonObjectStoreBundle(IApplicationContext context)
            : base(context.ApplicationInfo.Name, Resources.Strings.Name_COS)
        {
            // Then for this name we gets latest saved repository name
            string name = AuthenticationCredentials.GetLatestSavedRepositoryName(context.ApplicationInfo.Name);
            // An empty or missing saved name keeps the repository name passed to the base
            // constructor.
            if (name != null && name!="")
            {
                base.RepositoryName = name;
            }

            // Loads data for the name(we pass above).
            base.Load();
        }

        #region IApplicationConnectionInfo Members

        public bool AutomaticLogin
        {
            // Automatic login is reported only when the password is also saved, but the setter
            // stores the flag unchanged.
            get { return base.AutomaticLogin && base.SavePassword; }
            set
            {
                base.AutomaticLogin = value;
                // Each set of AutomaticLogin persists the credentials straight away.
                base.Save();
            }
        }

        string IDisconnectedCommonObjectStoreBundle.RepositoryName
        {
            get { return base.RepositoryName; }
        }

        string IDisconnectedCommonObjectStoreBundle.ProjectName
        {
            get { return base.ProjectName; }
        }

        string IDisconnectedCommonObjectStoreBundle.ReportCatalogName
        {
            get { return base.ReportCatalogName; }
        }
        #endregion

    }

    /// <summary>
    /// CommonObjectStoreBundle that provides information of connected COS in task view.
    /// </summary>
    public sealed class ConnectedCommonObjectStoreBundle : AuthenticationCredentials, IConnectedCommonObjectStoreBundle, IDisconnectedCommonObjectStoreBundle
    {
        private IApplicationConnection appConnection;

        /// <summary>
        /// Constructs object. Use for connected COS.
        /// </summary>
        /// <param name="connection"></param>
        public ConnectedCommonObjectStoreBundle(IApplicationConnection connection)
            : base(connection.Parent.ApplicationInfo.Name, connection.Connection.Parent.Name)
        {
            appConnection = connection;
            // Load runs after the connection is stored and reads the saved credentials for this
            // application and repository name.
            base.Load();
        }

        #region IApplicationConnectionInfo Members
        public string RepositoryName
        {
            get { return appConnection.Connection.Parent.Name; }
        }

        public string RepositoryDescription
        {
            get { return appConnection.Connection.Parent.Description; }
        }

        public string RepositoryID
        {
            // The ID returns the repository name, the same value as RepositoryName.
            get { return appConnection.Connection.Parent.Name; }
        }

        public int PortNumber
        {
            get { return appConnection.Connection.Parent.PortNumber; }
        }

        public string ServerName
        {
            get { return appConnection.Connection.Parent.ServerName; }
        }

        public bool AutomaticLogin
        {
            get { return base.AutomaticLogin; }
            set
            {
                base.AutomaticLogin = value;
                base.Save();
            }
        }

        public string ProjectName
        {
            get { return appConnection.Project.UniqueName; }
        }

        public Guid ProjectID
        {
            get { return appConnection.Project.ID; }
        }

        public string ProjectDescription
        {
            get { return appConnection.Project.Description; }
        }

        public string ReportCatalogName
        {
            get { return appConnection.ReportCatalog.UniqueName; }
        }

        public Guid ReportCatalogID
        {
            get { return appConnection.ReportCatalog.ID; }
        }

        public string ReportCatalogDescription
        {
            get { return appConnection.ReportCatalog.Description; }
        }
		#endregion
    }
    #endregion
}
