 /*
  * Provides the root report-catalog node of the report pane, whose catalog object (inner) stays
  * null until a user logs in. Connect shows a login form, stores the resulting connection on the
  * pane document, takes the catalog from it, and then expands and refreshes the node. Disconnect
  * logs out, clears the connection and closes the node. Child folders come from the catalog's
  * Folders, and expanding a node with no connection starts the login first. Log-in commands are
  * enabled only while disconnected, and log-off only while connected.
  */
 using System;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using EltaNor.Forms;
using System.Data.Common;
using EltaNor.Panes.UtilityPane;
using System.Collections.Generic;
using QuaneRaControls;

namespace EltaNor.Panes.ReportPane.Nodes
{
    internal class ReportCatalog : ReportPaneObject<IReportCatalog>
    {

        /// <summary>
        /// The pane document that owns the application connection; node text, Connect and
        /// Disconnect read and write its ApplicationConnection.
        /// </summary>
        private ReportPaneDocument _paneDocument;

        /// <summary>
        /// Passes null to the base because no catalog exists before login; inner is set later by
        /// Connect or Expand.
        /// </summary>
        public ReportCatalog(ReportPaneDocument paneDocument)
            : base(null)
        {
            _paneDocument = paneDocument;
        }

        protected override Enum PaneObjectType
        {
            get { return ReportPaneObjectType.ReportCatalog; }
        }

        protected override string GetNodeText()
        {
            // A connection that exists and is open shows its name; otherwise the text is the
            // repository caption formatted with the application's long name.
            if (_paneDocument.ApplicationConnection != null && !_paneDocument.ApplicationConnection.IsClosed)
                return _paneDocument.ApplicationConnection.Name;
            else
                return string.Format(Strings.DatabaseStructureRepositoryNode, _paneDocument.ApplicationContext.ApplicationInfo.LongName);
        }

        protected override Common.Images GetNodeIcon(QuaneRaControls.IconType icon)
        {
            // iCatalog for an open connection and iCatalog_int otherwise, matching the choice made
            // in GetNodeText.
            if (Document.ApplicationConnection != null && !Document.ApplicationConnection.IsClosed)
                return Common.Images.iCatalog;
            else
                return Common.Images.iCatalog_int;
        }

        protected override string GetNodeTooltip()
        {
            if (inner != null && !inner.IsDeleted)
            {
                return this.inner.Description;
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Always true, so the tree shows an expander even before login, when no folders can be
        /// read yet.
        /// </summary>
        protected override bool CanHaveChildren()
        {
            return true;
        }

        protected override IEnumerator<ITreeItemData> GetChildren()
        {
            // When connected, yields one Folder per catalog folder and stops. Otherwise
            // Connect(false) opens the login form, and a cancelled or failed login gives no
            // children.
            if (isConnected())
            {
                foreach (IFolder folder in inner.Folders)
                    yield return new Folder(folder);
                yield break;
            }

            if (!Connect(false))
            {
                yield break;
            }

            foreach (IFolder folder in inner.Folders)
                yield return new Folder(folder);

            // Runs only after the caller has enumerated every folder, because iterator code after
            // the last yield executes only when MoveNext passes the end.
            ExecuteCommand(ListViewCommands.Expand);
        }

        protected override bool OnRefreshNode()
        {
            try
            {
                // Before the catalog is refreshed, each Folder and ReportBase node found under the
                // pane root has its event subscriptions removed, so nodes replaced by the refresh
                // stop reacting to catalog events.
                INodeCollection all_ITreeNode = _paneDocument.getRoot().GetChilds(true);

                foreach (ITreeNodeExt2 each_ITreeNode in all_ITreeNode)
                {
                    if (each_ITreeNode.Provider is Folder)
                    {
                        (each_ITreeNode.Provider as Folder).UnsubscribeEvents(true);
                    }

                    if (each_ITreeNode.Provider is ReportBase)
                    {
                        (each_ITreeNode.Provider as ReportBase).UnsubscribeEvents();
                    }
                }

                inner.Refresh();
            }
            catch { }

            // Any exception from the walk or the refresh is swallowed; the result then depends
            // only on whether the catalog is flagged as deleted.
            return !inner.IsDeleted;
        }

        protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            register.AddItem(ReportPaneCommands.LogIn);
            register.AddItem(ReportPaneCommands.LogInWithOptions);
            register.AddItem(ReportPaneCommands.LogOff);
            register.AddSeparator();
            register.AddItem(ReportPaneCommands.ManagePermissions);
            base.RegisterMenuCommands(register);
        }

        protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            register.AddItem(ReportPaneCommands.LogIn);
            register.AddItem(ReportPaneCommands.LogInWithOptions);
            register.AddItem(ReportPaneCommands.LogOff);
            base.RegisterToolbarCommands(register);
        }

        protected override bool UpdateCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                // ManagePermissions and Refresh also need an underlying Connection object on the
                // application connection, not just the application connection itself.
                case ReportPaneCommands.LogIn:
                    return !isConnected();
                case ReportPaneCommands.LogInWithOptions:
                    return !isConnected();
                case ReportPaneCommands.LogOff:
                    return isConnected();
                case ReportPaneCommands.ManagePermissions:
                    return Document.ApplicationConnection != null &&
                        Document.ApplicationConnection.Connection != null;
                case ReportPaneCommands.Refresh:
                    return Document.ApplicationConnection != null &&
                        Document.ApplicationConnection.Connection != null;
                default:
                    return base.UpdateCommand(command);
            }
        }

        protected override ListViewCommands OnNodeDoubleClicked()
        {
            // A connected node expands as usual; otherwise the login form opens in place of
            // expanding.
            if (isConnected())
                return ListViewCommands.Expand;
            Connect(false);
            return ListViewCommands.Cancel;  ////设成Cancel，表示自己干自己的事情，系统不要干预

        }

        protected override bool ExecuteCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                case ReportPaneCommands.LogIn:
                    Connect(false);
                    return true;
                case ReportPaneCommands.LogInWithOptions:
                    Connect(true);
                    return true;
                case ReportPaneCommands.LogOff:
                    Disconnect();
                    return true;
                case ReportPaneCommands.ManagePermissions:
                    // Opens the permissions dialog modally for the current connection and its
                    // catalog; the command counts as handled whatever the dialog returns.
                    ManagePermissionsForm form = new ManagePermissionsForm(Document.ApplicationConnection, Document.ApplicationConnection.ReportCatalog);
                    form.ShowDialog();
                    return true;
                default:
                    return base.ExecuteCommand(command);
            }
        }

        public bool Connect(bool expandLoginOptions)
        {
            // Returns true without prompting when the document already has a connection.
            if (_paneDocument.ApplicationConnection != null)
                return true;
            using (ReportingLoginForm loginForm = new ReportingLoginForm(_paneDocument.ApplicationContext))
            {
                IApplicationConnection connection = loginForm.Login(!expandLoginOptions, expandLoginOptions);
                _paneDocument.ApplicationConnection = connection;
                // A cancelled login leaves ApplicationConnection null, so the node stays
                // unexpanded and false is returned.
                if (_paneDocument.ApplicationConnection != null)
                {
                    inner = _paneDocument.ApplicationConnection.ReportCatalog;
                    ExecuteCommand(ListViewCommands.Expand);
                    ExecuteCommand(ListViewCommands.Refresh);
                    return true;
                }
            }
            return false;
        }

        public bool Disconnect()
        {
            // Returns false with nothing changed when there is no connection or Logout reports
            // failure. On success the connection is cleared, the node closed and a refresh
            // requested, while the catalog held in inner is kept.
            if (_paneDocument.ApplicationConnection == null)
                return false;
            if (!_paneDocument.ApplicationConnection.Logout())
                return false;
            _paneDocument.ApplicationConnection = null;
            treeNode.Opened = false;

            ExecuteCommand(ListViewCommands.Refresh);
            return true;
        }

        /// <summary>
        /// Checks only that Document has a connection object, not whether it is open.
        /// </summary>
        private bool isConnected()
        {
            if (Document.ApplicationConnection == null)
                return false;
            return true;
        }

        /// <summary>
        /// The catalog root can never be deleted; showMessage is left as passed.
        /// </summary>
        protected override bool CanDeleteNode(ref bool showMessage)
        {
            return false;
        }

        internal void Reload()
        {
            Refresh(true);
        }

        /// <summary>
        /// Attaches to an existing connection's catalog without showing the login form and without
        /// storing the connection on the pane document.
        /// </summary>
        public void Expand(EltaNor.Common.IApplicationConnection connection)
        {
            this.inner = connection.ReportCatalog;
            ExecuteCommand(ListViewCommands.Expand);
        }

        /// <summary>
        /// Unlike Disconnect, this calls no Logout. It closes the node, drops the document's
        /// connection, requests a refresh and then refreshes the catalog, ignoring any exception
        /// from that last step.
        /// </summary>
        public void Colapse()
        {
            treeNode.Opened = false;
            _paneDocument.ApplicationConnection = null;

            ExecuteCommand(ListViewCommands.Refresh);
            try
            {
                inner.Refresh();
            }
            catch
            {
            }
        }
    }
}
