namespace EltaNor.Forms
{
    using AlnoLix.ObjectModel;
    using EltaNor.ObjectModel;
    using EltaNor.ObjectModel.bridaLor;
    using EltaNor.OlapObjectModel;
    using EltaNor.Common;
    using EltaNor.DatabaseObjectModel;
    using EltaNor.SecurityObjectModel;
    using System.ComponentModel;
    using AlnoLix.Controls;
    using System.Collections.Generic;
    using AlnoLix.Tree;
    using EltaNor.Controls;
    using System.Windows.Forms;
    using System;
    using QuateTo.Controls;
    using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
    using QuaneRaControls;
    using EltaNor.ObjectProperties;
    using EltaNor.Forms.Resources;
    using Root = AlnoLix.Tree.Root;
    using IReportCatalog = EltaNor.ObjectModel.IReportCatalog;
    using QuateTo.Tools;



    public partial class ManagePermissionsForm : Form, IEventCallback, IEventCallbackExt, IEventCallbackExt2
    {
        IApplicationConnection appConnection = null;

        SecurityObject securityType = SecurityObject.Project;

        INamedRepositoryObject repositoryObject = null;

        ICheckable checkable = null;

        CheckStatus originalCheckStatus = CheckStatus.NotUnderVersion;

        IPermissions allPermissions = null;
        IObjectPermissions permissions = null;

        SsoImageManager _imageManager = null;

        public ManagePermissionsForm(IApplicationConnection connection, IProject project)
        {
            this.securityType = SecurityObject.Project;
            this.Initialize(connection, project);
        }

        public ManagePermissionsForm(IApplicationConnection connection, IReportCatalog catalog)
        {
            this.securityType = SecurityObject.ReportCatalog;
            this.Initialize(connection, catalog);
        }

        /// <summary>
        /// This and the following Folder overload take folder types from two different namespaces
        /// and map both to SecurityObject.Folder.
        /// </summary>
        public ManagePermissionsForm(IApplicationConnection connection, EltaNor.ObjectModel.bridaLor.IFolder folder)
        {
            this.securityType = SecurityObject.Folder;
            this.Initialize(connection, folder);
        }

        public ManagePermissionsForm(IApplicationConnection connection, EltaNor.ObjectModel.IFolder folder)
        {
            this.securityType = SecurityObject.Folder;
            this.Initialize(connection, folder);
        }

        public ManagePermissionsForm(IApplicationConnection connection, IReportBase report)
        {
            this.securityType = SecurityObject.Report;
            this.Initialize(connection, report);
        }

        /// <summary>
        /// Both report overloads map to SecurityObject.Report.
        /// </summary>
        public ManagePermissionsForm(IApplicationConnection connection, EltaNor.ObjectModel.IReport report)
        {
            this.securityType = SecurityObject.Report;
            this.Initialize(connection, report);
        }

        public ManagePermissionsForm(IApplicationConnection connection, IBookFolder folder)
        {
            this.securityType = SecurityObject.BookFolder;
            this.Initialize(connection, folder);
        }

        public ManagePermissionsForm(IApplicationConnection connection, IBook book)
        {
            this.securityType = SecurityObject.Book;
            this.Initialize(connection, book);
        }

        /// <summary>
        /// Behandelt den Click-Event des Toolbars.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Die Argumente des Events.</param>
        private void toolbar_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            // The wait cursor is restored in the finally block even when a dialog or command
            // throws.
            Cursor.Current = Cursors.WaitCursor;
            CommandIDs command = (CommandIDs)e.ClickedItem.Tag;
            ITreeNode node = this.ldContext.GetSelection().ActiveNode;
            SecurityContext context = node.UserData as SecurityContext;
            try
            {
                try
                {
                    switch (command)
                    {
                        case CommandIDs.Insert:                            
                            this.lvContext.ExecuteCommand(ListViewCommands.Insert);
                            break;

                        case CommandIDs.Delete:
                            this.lvContext.ExecuteCommand(ListViewCommands.Delete);
                            break;

                        // Apply being enabled means there are unapplied edits. The user may apply
                        // them first. If the user declines, the view opens without applying them.
                        case CommandIDs.Effective:
                        case CommandIDs.Overview:
                            if (this.btnApply.Enabled)
                            {
                                if (this.appConnection.Parent.Messages.Question(Resources.Strings.Msg_EffectivePermissionsApply) == QuestionResult.Yes)
                                {
                                    this.ApplyChanges(false);
                                }
                            }

                            if (command == CommandIDs.Effective)
                            {
                                using (EffectivePermissionsForm form = new EffectivePermissionsForm(this.appConnection, this.repositoryObject, this.permissions, context))
                                {
                                    form.ShowDialog(this);
                                }
                            }
                            else
                            {
                                using (PermissionOverviewForm form = new PermissionOverviewForm(this.appConnection, this.repositoryObject, this.permissions, context))
                                {
                                    form.ShowDialog(this);
                                }
                            }
                            break;
                    }                    
                }
                catch (Exception ex)
                {
                    // Effective and Overview share the default message. Refresh has no case in the
                    // switch above and no toolbar button.
                    String message = "";
                    switch (command)
                    {
                        case CommandIDs.Insert:
                            message = Resources.Strings.Msg_InsertingRoleUserFailed;
                            break;

                        case CommandIDs.Delete:
                            message = Resources.Strings.Msg_DeletingRoleUserFailed;
                            break;

                        default:
                            message = Resources.Strings.Msg_ShowingEffectiveFailed;
                            break;
                    }

                    this.appConnection.Parent.Messages.Error(message, ex);
                }
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Behandelt den Click-Event des Apply-Buttons.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Die Argumente des Events.</param>
        private void btnApply_Click(object sender, EventArgs e)
        {
            this.ApplyChanges(false);
        }
        
        /// <summary>
        /// Löst das Event 'Closing' aus und übernimmt alle nötigen Änderungen.
        /// </summary>
        /// <param name="e">Die Argumente des Events.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call raises Closing for other handlers before the changes are applied or
            // discarded.
            base.OnClosing(e);

            if (this.DialogResult == DialogResult.OK)
            {
                // A failed apply or check-in sets DialogResult to None and cancels the close, so
                // the dialog stays open with the edits still pending.
                if (!this.ApplyChanges(true))
                {
                    this.DialogResult = DialogResult.None;
                    e.Cancel = true;
                }

                // After a successful OK the object stays checked out by self only when it was
                // already checked out before opening. Then the user is told that it is still
                // checked out.
                if ((this.DialogResult == DialogResult.OK) &&
                    (this.checkable.CheckStatus == CheckStatus.CheckedOutBySelf))
                {
                    this.appConnection.Parent.Messages.Information(Resources.Strings.Msg_PermissionsCheckOut, LVHelper.GetRepositoryObjectName(this.repositoryObject));
                }
            }
            else
            {                
                try
                {
                    // Only a checkout made by this dialog is undone; one that existed before
                    // opening is left in place. Refresh then reloads the permissions and drops
                    // unapplied edits. Any failure here is ignored, so closing never stops on
                    // cancel.
                    if ((this.originalCheckStatus == CheckStatus.CheckedIn) &&
                        (this.checkable.CheckStatus == CheckStatus.CheckedOutBySelf))
                    {
                        this.checkable.UndoCheckOut();
                    }
                    this.permissions.Refresh();
                }
                catch
                {
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Shown once the dialog is visible, so the notice appears over it. The dialog stays
            // open but read-only.
            if(!this.CanChange())
            {
                this.appConnection.Parent.Messages.Information(Resources.Strings.Msg_ObjectCheckedOutByOtherPerson, LVHelper.GetRepositoryObjectName(this.repositoryObject), this.checkable.CheckedOutBy);
            }
        }

        #region Context Tree Events

        /// <summary>
        /// Behandelt den 'NodeSelected'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="newNode">Die Referenz des Knotenobjektes.</param>
        public void SelectionChanged(ITreeNode newNode)
        {
            // Selection events from the permission list are ignored; only the role/user list
            // drives the displayed context.
            if (newNode.Document == ldContext)
            {
                SecurityContext context = newNode.UserData as SecurityContext;
                this.UpdateSelection(context, newNode as ITreeNodeExt2);
                this.UpdatePermissions(context);
            }
        }

        /// <summary>
        /// Behandelt den 'CheckStateChanged'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void NodeCheckStateChanged(ITreeNode node)
        {
            // Nothing is changed unless the object was not checked out by others when the dialog
            // opened and BeforeChange could check it out when needed. If either fails, the
            // checkbox keeps its new state, because the handler returns before any model change.
            if (this.CanChange() && this.BeforeChange())
            {
                ITreeNodeExt2 newNode = this.ldContext.GetSelection().ActiveNode as ITreeNodeExt2;
                SecurityContext context = newNode.UserData as SecurityContext;                
                IPermission permission = node.UserData as IPermission;
                // True when the node now shows unchecked, i.e. it was checked before the click.
                // Restoring sets Checked for true and Unchecked for false, which is the state
                // before the click.
                bool oldState = node.CheckState == CheckboxState.Unchecked;
                bool revertChange = true;
                if (node.CheckState == CheckboxState.Checked)
                {
                    revertChange = context.AddPermission(permission);
                }
                else
                {
                    revertChange = context.RemovePermission(permission);
                }

                // Despite its name, the flag is true when AddPermission or RemovePermission
                // succeeded. Then the change is kept and Apply is enabled; on false the checkbox
                // is put back and an error is shown.
                if (revertChange)
                {                    
                    AfterChange();
                    this.UpdateSelection(context, newNode);
                    this.UpdatePermissions(context);                    
                }
                else
                {
                    // The handler is detached while the checkbox is put back, so restoring it does
                    // not raise NodeCheckStateChanged again and undo the model a second time.
                    this.ldPermissions.Events = null;
                    node.CheckState = (oldState) ? CheckboxState.Checked : CheckboxState.Unchecked;
                    this.ldPermissions.Events = this;
                    this.appConnection.Parent.Messages.Error(Resources.Strings.Error_ChangePermissions_Exception);
                }
            }
        }

        /// <summary>
        /// Behandelt den 'NodeAdding'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="sourceNode">Die Referenz des aktiven Knotenobjektes.</param>
        /// <param name="itemData">Die Referenz der Verbundkomponente, die das neue Knotenobjekt hinzufügt.</param>
        /// <param name="newParentNode">Die Referenz den eineue Eltern-Knotenobjektes.</param>
        /// <returns>Das Ereignis erneut auslösen.</returns>
        public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 newParentNode)
        {
            itemData = null;
            newParentNode = null;            
            
            if (this.CanChange() && (sourceNode.Document == this.ldContext))
            {
                // The flag is true for projects and catalogs, which Initialize labels as
                // role-only.
                using (SelectAuthorizationObjectForm selectionForm = new SelectAuthorizationObjectForm(this.appConnection, this.permissions, (this.securityType == SecurityObject.Project || this.securityType == SecurityObject.ReportCatalog)))
                {
                    if (selectionForm.ShowDialog(this) == DialogResult.OK)
                    {
                        ISecurityEntity selection = selectionForm.Selection;
                        SecurityContext context = null;                        
                        if (selection != null)
                        {
                            if (this.BeforeChange())
                            {
                                IRole role = selection as IRole;
                                if (role != null)
                                {
                                    // A role or user that already has an entry is not added again,
                                    // and no change is recorded.
                                    if (this.permissions.RolePermissions[role] == null)
                                    {
                                        context = new RoleSecurityContext(role, this.permissions.RolePermissions.Add(role));
                                    }
                                }
                                else
                                {
                                    IUser user = selection as IUser;
                                    if (this.permissions.UserPermissions[user] == null)
                                    {
                                        context = new UserSecurityContext(user, this.permissions.UserPermissions.Add(user), _imageManager);
                                    }
                                }

                                // Apply is enabled and the new node selected only when an entry
                                // was actually created.
                                if (context != null)
                                {
                                    this.AfterChange();
                                    this.ldContext.SelectNode(this.AddContextNode(context).ID, true, 0);
                                }
                            }
                        }
                    }
                } 
            }
            // itemData and newParentNode always stay null and false is always returned. The node,
            // if any, has already been added through AddContextNode.
            return false;
        }

        /// <summary>
        /// Behandelt den 'NodeDeleting'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des zu löschenden Knotenobjektes.</param>
        /// <param name="recursive">Flag, ob rekursiv gelöscht werden soll.</param>
        /// <returns>Gibt an, ob das Knotenobjekt gelöscht werden soll.</returns>
        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            if (node.Document == this.ldContext)
            {
                SecurityContext context = node.UserData as SecurityContext;
                // Inherited contexts cannot be deleted, and a null context is refused by
                // CanDelete.
                if (this.CanDelete(context))
                {
                    if (this.BeforeChange())
                    {                        
                        try
                        {                            
                            // Only explicit permissions are removed here. If a role still has
                            // permissions found for this object afterwards, its node stays and is
                            // refreshed, and false keeps the control from deleting it. True lets
                            // the control remove the node.
                            if (context.Permissions.Delete())
                            {
                                AfterChange();
                                RoleSecurityContext rolecontext = context as RoleSecurityContext;
                                if ((rolecontext != null) && (rolecontext.SearchPermissions(this.repositoryObject)))
                                {
                                    this.UpdateSelection(context, node);
                                    this.UpdatePermissions(context);
                                    return false;
                                }
                                else
                                    return true;
                            }
                        }
                        catch (Exception ex)
                        {
                            this.appConnection.Parent.MessageStack.Add(ex);
                            this.appConnection.Parent.Messages.Error(Resources.Strings.Error_ChangePermissions_Exception);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Behandelt den 'NodeAdded'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void NodeAdded(ITreeNode node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeBranchClosed'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void BranchClosed(ITreeNode node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeBranchClosing'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void BranchClosing(ITreeNode node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeBranchOpening'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void BranchOpening(ITreeNode node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeOpened'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void BranchOpened(ITreeNode node)
        {
        }

        /// <summary>
        /// Behandelt den 'SelectionChanging'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="newNode">Die Referenz des neuen aktiven Knotenobjektes.</param>
        /// <returns>Das Ereignis erneut auslösen.</returns>
        public bool SelectionChanging(ITreeNode newNode)
        {
            return true;
        }

        /// <summary>
        /// Behandelt den 'NeedDynamicCount'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <returns>Die Anzahl der untergeordneten Knoten.</returns>
        public int NeedDynamicCount(ITreeNode node)
        {
            return 0;
        }

        /// <summary>
        /// Behandelt den 'NeedDynamicData'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="startIndex">Der Anfangsindex des Bereiches.</param>
        /// <param name="count">Anzahl der Knotenobjekte.</param>
        /// <param name="sortOrder">Die aktuelle Sortierreihenfolge.</param>
        public void NeedDynamicData(ITreeNode node, int startIndex, int count, QuaneRaControls.SortOrder sortOrder)
        {
        }

        /// <summary>
        /// Behandelt den 'NeedTooltip'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <returns>Den gewünschten Tooltip-Text.</returns>
        public string NeedTooltip(ITreeNode node)
        {
            return null;
        }

        /// <summary>
        /// Behandelt den 'NodeDragged'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="nodes">Die Referenz der Knotenobjekte.</param>
        public void NodeDragged(ITreeNodeCollection nodes)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeDragging'-Event des TreeView-Interfaces.
        /// </summary>
        /// <param name="nodes">Die Referenz der Knotenobjekte.</param>
        /// <returns>Die Referenz des gewünschten Verbundobjektes.</returns>
        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        /// <summary>
        /// Setzt die Referenz des beobachteten Dokumentes.
        /// </summary>
        public IListBaseDocument Sender
        {
            set
            {
            }
        }

        #endregion

        #region Context Lists Events

        /// <summary>
        /// Behandelt den 'ButtonSubControlClick'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="columnID">Die ID des Unterknotens.</param>
        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
        {
        }

        /// <summary>
        /// Behandelt den 'DataDropping'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="parent">Die Referenz des potentiellen Eltern-Knotenobjektes.</param>
        /// <param name="data">Die Referenz der abzulegenden Daten.</param>
        /// <returns>Gibt an, ob die Aktion durch den Sender vorgenommen werden soll.</returns>
        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            return false;
        }

        /// <summary>
        /// Behandelt den 'DataPasting'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="data">Die Referenz der einzufügenden Daten.</param>
        /// <returns>Gibt an, ob die Aktion durch den Sender vorgenommen werden soll.</returns>
        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            return false;
        }

        /// <summary>
        /// Behandelt den 'NodeAdded'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void NodeAdded(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeCopying'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <returns>Die Referenz des gewünschten Verbundobjektes.</returns>
        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }

        /// <summary>
        /// Behandelt den 'NodeDeleted'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void NodeDeleted(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeDropped'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void NodeDropped(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeDropping'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="parent">Die Referenz des potentiellen Eltern-Knotenobjektes.</param>
        /// <param name="nodeData">Die Referenz der abzulegenden Daten.</param>
        /// <returns>Gibt an, ob die Aktion durch den Sender vorgenommen werden soll.</returns>
        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return false;
        }

        /// <summary>
        /// Behandelt den 'NodeEdited'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="columnID">Die ID der bearbeiteten Spalte.</param>
        public void NodeEdited(ITreeNodeExt2 node, int columnID)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeEditing'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="columnID">Die ID der zu bearbeitenden Spalte.</param>
        /// <returns>Liefert 'false', falls ein Update erlaubt ist, 'true' andernfalls.</returns>
        public bool NodeEditing(ITreeNodeExt2 node, int columnID)
        {
            return false;
        }

        /// <summary>
        /// Behandelt den 'NodeMoved'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        public void NodeMoved(ITreeNodeExt2 node)
        {
        }

        /// <summary>
        /// Behandelt den 'NodeMoving'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="target">Die Referenz des Ziel-Knotenobjektes.</param>
        /// <returns>Liefert 'false', falls das Verschieben erlaubt ist, 'true' andernfalls.</returns>
        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            return false;
        }

        /// <summary>
        /// Behandelt den 'ValidateNodeChange'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="node">Die Referenz des Knotenobjektes.</param>
        /// <param name="columnID">Die ID der bearbeiteten Spalte.</param>
        /// <param name="newValue">Der neue Wert der Spalte.</param>
        /// <returns>Der Wert 'false' gibt an, dass der neue Wert nicht gültig ist.</returns>
        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
        {
            return false;
        }

        /// <summary>
        /// Behandelt den 'ColumnSized'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="idColumn">Die ID der Spalte.</param>
        public void ColumnSized(int idColumn)
        {
        }

        /// <summary>
        /// Behandelt den 'ColumnSizing'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="idColumn">Die ID der Spalte.</param>
        /// <param name="allowSize">Flag, ob die Größe veränderbar ist.</param>
        public void ColumnSizing(int idColumn, out bool allowSize)
        {
            allowSize = true;
        }

        /// <summary>
        /// Behandelt den 'ColumnSorted'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="idColumn">Die ID der Spalte.</param>
        /// <param name="sortOrder">Die Sortierreihenfolge.</param>
        public void ColumnSorted(int idColumn, QuaneRaControls.SortOrder sortOrder)
        {
        }

        /// <summary>
        /// Behandelt den 'ColumnSorting'-Event der ListView-Interfaces.
        /// </summary>
        /// <param name="idColumn">Die ID der Spalte.</param>
        /// <param name="allowSort">Flag, ob die Sortierung verändert werden darf.</param>
        public void ColumnSorting(int idColumn, out bool allowSort)
        {
            allowSort = true;
        }

        #endregion

        /// <summary>
        /// Initialisiert die Security-Komponenten.
        /// </summary>
        /// <param name="connection">Die Verbindung zur Anwendung.</param>
        /// <param name="_repositoryObject">Das zu verwaltende Repository-Objekt.</param>
        /// <exception cref="InvalidOperationException">Security object must support check operations.</exception>
        private void Initialize(IApplicationConnection connection, INamedRepositoryObject _repositoryObject)
        {
            this.appConnection = connection;
            this.repositoryObject = _repositoryObject;

            // All bits of ObjectPermissionAccess.Administer must be set. Otherwise the constructor throws
            // before any control is created.
            if ((this.repositoryObject.Permission & ObjectPermissionAccess.Administer) != ObjectPermissionAccess.Administer)
            {
                throw new InvalidOperationException("You do not have enough permissions to administer this object.");
            }

            // Editing depends on check out, check in and undo, so objects without ICheckable are
            // refused.
            this.checkable = _repositoryObject as ICheckable;
            if (this.checkable == null)
            {
                throw new InvalidOperationException("Security object must support check operations.");
            }
            // The status before any change made here. CanChange, BeforeChange, ApplyChanges and
            // the cancel path all compare against it, so only a checkout made by this dialog is
            // later checked in or undone.
            this.originalCheckStatus = this.checkable.CheckStatus;

            // The controls are built only after both checks, so a refused object never creates the
            // form's components.
            this.InitializeComponent();

            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //Initialzie securtiy
                ISecuritySubSystem securitySubsystem = connection.Connection.SecuritySubSystem as ISecuritySubSystem;
                // Both calls read securityType, which each constructor sets before calling
                // Initialize.
                this.allPermissions = securitySubsystem.GetAvailablePermissions(this.securityType);
                this.permissions = securitySubsystem.GetPermissions(this.repositoryObject);

                //Initialized form section
                this.Text = String.Format(Resources.Strings.Title_PermissionManagement, LVHelper.GetRepositoryObjectName(this.repositoryObject));

                String tooltipAdd = "";
                String tooltipRemove = "";
                String roleOrUserCaption = "";
                String roleOrUserColumnName = "";

                switch (this.securityType)
                {
                    case SecurityObject.Project:
                    case SecurityObject.ReportCatalog:
                        roleOrUserCaption = Resources.Strings.Label_RoleNames;
                        roleOrUserColumnName = Resources.Strings.ColumnName_Role;
                        tooltipAdd = Resources.Strings.ToolTip_AddRole;
                        tooltipRemove = Resources.Strings.ToolTip_RemoveRole;
                        break;

                    case SecurityObject.Folder:
                    case SecurityObject.Report:
                    case SecurityObject.BookFolder:
                    case SecurityObject.Book:
                        roleOrUserCaption = Resources.Strings.Label_RoleOrUserNames;
                        roleOrUserColumnName = Resources.Strings.ColumnName_RoleOrUser;
                        tooltipAdd = Resources.Strings.ToolTip_AddRoleOrUser;
                        tooltipRemove = Resources.Strings.ToolTip_RemoveRoleOrUser;
                        break;
                }

                this.lblCaption.Text = roleOrUserCaption;

                ToolbarBuilder builder = new ToolbarBuilder();
                // Buttons are added in CommandIDs order. Items[0] and Items[1] are later used as
                // the insert and delete buttons, so this order must be kept.
                this.toolbar = builder.CreateToolbar(this, ImageManager.Singleton.ImageList, this.toolbar_Click);
                builder.AddButton(CommandIDs.Insert, 450, tooltipAdd);
                builder.AddButton(CommandIDs.Delete, 451, tooltipRemove);
                builder.AddButton(CommandIDs.Effective, 360, Resources.Strings.ToolTop_EffectivePermissions);
                builder.AddButton(CommandIDs.Overview, 209, Resources.Strings.ToolTop_PermissionOverview);             
               
                #region List Control Configuration
                //Initialize context LD/LV
                this.ldContext.Events = this;

                this._imageManager = SsoImageManager.Create(connection.Connection.Service<Root>());
                this.lvContext.IconImageList = this._imageManager.ImageList;

                this.lvContext.UsedDocument = this.ldContext;

                this.lvContext.Columns.GetColumn(0).HeaderText = roleOrUserColumnName;
                this.lvContext.Columns.GetColumn(0).IsSortable = true;

                // Column 1 exists only for objects that can inherit. AddContextNode and
                // UpdateSelection write it under the same condition.
                if (this.CanInheritPermissions)
                {
                    this.ldContext.AddDataColumn(1);
                    IColumnNode column2 = this.lvContext.Columns.AddColumn(1, Resources.Strings.ColumnName_InheritedFrom, 120);
                    column2.IsSortable = true;
                }

                this.lvContext.TreeLinesForRootItem = false;
                this.lvContext.InitialIndent = 5;

                //Initialize permissions LD/LV
                this.ldPermissions.Events = this;
                this.lvPermissions.IconImageList = this.lvContext.IconImageList;
                this.lvPermissions.UsedDocument = this.ldPermissions;

                this.lvPermissions.Columns.GetColumn(0).HeaderText = Resources.Strings.ColumnName_Permissions;
                this.lvPermissions.Columns.GetColumn(0).IsSortable = true;

                this.lvPermissions.TreeLinesForRootItem = false;
                this.lvPermissions.InitialIndent = 5;
                #endregion

                foreach (IPermission permission in this.allPermissions.Sorted)
                {
                    LVHelper.AddPermissionNode(this.ldPermissions, permission);
                }

                // Roles are listed only when permissions for this object are found. Users are
                // listed whenever they have a user-permission entry.
                foreach (IRole role in this.permissions.AvailableRoles)
                {
                    RoleSecurityContext context = new RoleSecurityContext(this.permissions, role);
                    if (context.SearchPermissions(this.repositoryObject))
                    {
                        this.AddContextNode(context);
                    }
                }

                foreach (IUserPermissions userPermissions in this.permissions.UserPermissions)
                {
                    this.AddContextNode(new UserSecurityContext(userPermissions.User, userPermissions, this._imageManager));
                }

                // At this point the current status equals the captured one. Insert and delete are
                // disabled, and permission checkboxes become read-only.
                Boolean disablePermissions = this.checkable.CheckStatus == CheckStatus.CheckedOutByOthers;
                if (disablePermissions)
                {
                    this.toolbar.Items[0].Enabled = false;
                    this.toolbar.Items[1].Enabled = false;                    
                }
                this.ldPermissions.AllowColumnEdit = !disablePermissions;

                // Selecting the first context raises SelectionChanged, which fills the permission
                // checkboxes and the info label.
                this.ldContext.SelectNode(this.ldContext.RootNode[0].ID, true, 0);                
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Fügt das Sicherheitsrollenobjekt ein.        
        /// </summary>
        /// <param name="context">Der Sicherheitskontext der Rolle oder des Benutzers.</param>
        /// <returns>Die Referenz des neuen Knotenobjektes.</returns>
        private ITreeNode AddContextNode(SecurityContext context)
        {
            ITreeNodeExt2 rootNode = this.ldContext.RootNode as ITreeNodeExt2;            
            ITreeNode newNode = null;
            if (this.CanInheritPermissions)
            {
                // The inherited-from text goes into column 1, which Initialize adds only in this
                // case.
                newNode = rootNode.AddChild(context.Entity.Name, new String[] { context.InheritFromName }, new ColumnType[] { ColumnType.Text }, false, 0, context);
            }
            else
            {
                newNode = rootNode.AddChild(context.Entity.Name, false, 0, context);
            }
            
            newNode.ToolTip = context.Entity.Description;
            newNode.StandardIcon = newNode.HighlightIcon = newNode.OpenedIcon = newNode.OpenedHighlightIcon = context.Icon;
            
            return newNode;
        }

        private Boolean CanInheritPermissions
        {
            get
            {
                // Projects and report catalogs have no inheritance. They show no inherited-from
                // column and only roles can be added.
                return (this.securityType != SecurityObject.Project) && (this.securityType != SecurityObject.ReportCatalog);
            }
        }

        private Boolean CanChange()
        {
            // Based on the status captured when the dialog opened, not the current one.
            return this.originalCheckStatus != CheckStatus.CheckedOutByOthers;
        }

        private Boolean CanDelete(SecurityContext context)
        {
            // Inherited contexts and a missing selection cannot be deleted.
            return this.CanChange() && (context != null) && (!context.Inherits);
        }

        private Boolean BeforeChange()
        {
            // Only an object that was checked in when the dialog opened is checked out here. In
            // every other state the change may proceed without a checkout. On failure the
            // exception goes to the message stack and the change is refused.
            if (this.originalCheckStatus == CheckStatus.CheckedIn)
            {
                try
                {
                    if (this.checkable.CheckOut())
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    this.appConnection.Parent.MessageStack.Add(ex);
                }
                this.appConnection.Parent.Messages.Error(Resources.Strings.Error_ChangePermissions_CheckOut);                
                return false;
            }
            return true;
        }

        private void AfterChange()
        {
            // The Apply button's enabled state marks unapplied changes; toolbar_Click relies on
            // it.
            this.btnApply.Enabled = true;
        }

        private Boolean ApplyChanges(Boolean final)
        {
            // Without a checkout by self nothing was changed through this dialog, so there is
            // nothing to save and the call counts as success.
            if (this.checkable.CheckStatus != CheckStatus.CheckedOutBySelf)
            {
                return true;
            }

            try
            {
                // A false result from Update, an exception or a failed check-in all end in the
                // same error message and a false return. Apply then stays enabled.
                if (this.permissions.Update())
                {
                    this.btnApply.Enabled = false;

                    // Check-in happens only on the final apply, and only when the dialog made the
                    // checkout itself. A checkout that existed before opening, or an intermediate
                    // Apply, leaves the checkout in place.
                    if (final && (this.originalCheckStatus == CheckStatus.CheckedIn))
                    {
                        if (this.checkable.CheckIn())
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                this.appConnection.Parent.MessageStack.Add(ex);
            }
            this.appConnection.Parent.Messages.Error(Resources.Strings.Error_ApplyPermissions);
            return false;
        }

        private void UpdateSelection(SecurityContext context, ITreeNodeExt2 node)
        {
            // Delete is enabled only for a selected, non-inherited context while changes are
            // allowed.
            this.toolbar.Items[1].Enabled = this.CanDelete(context);
            if (context != null)
            {
                if (this.CanInheritPermissions)
                {
                    node.SetColumnText(1, context.InheritFromName);
                }                
                node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = context.Icon;
                // The inherited text is shown only for objects that can inherit. Projects and
                // catalogs always show the granted text.
                if (context.Inherits && this.CanInheritPermissions)
                {
                    this.lblInfo.Text = String.Format(Resources.Strings.Text_InheritedPermissions, context.Entity.Name);
                }
                else
                {
                    this.lblInfo.Text = String.Format(Resources.Strings.Text_GrantedPermissions, context.Entity.Name);
                }
            }
            else
            {
                this.lblInfo.Text = "";
            }
        }

        private void UpdatePermissions(SecurityContext context)
        {
            try
            {
                // Events are detached while check states are set from code, so these assignments
                // do not come back through NodeCheckStateChanged as user edits and do not add or
                // remove permissions. The finally block always reattaches them, even if a lookup
                // throws.
                this.ldPermissions.Events = null;
                // Without a selected context the list is disabled and every box is cleared.
                this.lvPermissions.Enabled = (context!=null);
                foreach(ITreeNode node in this.ldPermissions.RootNode)
                {
                    if (context != null)
                    {
                        // A permission is checked when the context's permission set holds its ID.
                        node.CheckState = (context.Permissions.Permissions[(node.UserData as IPermission).ID] != null) ? CheckboxState.Checked : CheckboxState.Unchecked;
                    }
                    else
                    {
                        node.CheckState = CheckboxState.Unchecked;
                    }
                }
            }
            finally
            {
                this.ldPermissions.Events = this;
            }
        }
    }
}
