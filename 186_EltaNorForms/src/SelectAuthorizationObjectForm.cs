/*
 * Shows a modal picker tree of roles and returns the chosen entity through Selection; unless
 * onlyRoles is set, the tree also holds one user group per SSO provider. The form registers itself
 * as the tree document's event callback. Group nodes are filled lazily in BranchOpening through
 * LVHelper, and SelectionChanging rejects nodes whose data is an AuthorizationNode. OK and
 * double-click share one handler, which lets the dialog close only when a node is selected and
 * otherwise flags the OK button with an error icon.
 */
using System;
using System.Windows.Forms;

using AlnoLix.ObjectModel;
using AlnoLix.Tree;

using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.SecurityObjectModel;
using EltaNor.Controls;

namespace EltaNor.Forms
{
	internal class SelectAuthorizationObjectForm : Form,QuaneRaControls.IEventCallback
	{
        private AlnoLix.Controls.SsoImageManager _imageManager;
        private Common.IApplicationConnection appConnection;
        private IObjectPermissions permissions;

        private ErrorProvider error;
        private string errorText;

        private QuaneRaControls.ListViewBase lvUsers;
        private QuaneRaControls.ListDocBase ldUsers;
        private Label label;
        private Button buttonOK;
        private Button buttonCancel;

        public SelectAuthorizationObjectForm(Common.IApplicationConnection applicationConnection, IObjectPermissions objectPermissions, bool onlyRoles)
		{
            this.appConnection = applicationConnection;
            this.permissions = objectPermissions;
            _imageManager = AlnoLix.Controls.SsoImageManager.Create(applicationConnection.Connection.Service<Root>());
            Initialize(onlyRoles);
        }

        /// <summary>
        /// Returns the UserData of the first selected node at level 1 as ISecurityEntity. It
        /// returns null when no such node is selected or when that node's data is of another type.
        /// btnOK_Click accepts any selection, so callers still need to check for null after
        /// DialogResult.OK.
        /// </summary>
        public ISecurityEntity Selection
        {
            get {
                foreach (QuaneRaControls.ITreeNode n in this.ldUsers.GetSelection())
                {
                    if (n.Level == 1)
                        return n.UserData as ISecurityEntity;
                }                
                return null;
            }
        }

        #region IEventCallback Members

        /// <summary>
        /// Selection is changing
        /// </summary>
        /// <returns>false if operation is canceled.</returns>
        public bool SelectionChanging(QuaneRaControls.ITreeNode newNode)
        {
            // An exact type comparison, so subclasses of AuthorizationNode remain selectable.
            if ( newNode.UserData.GetType() == typeof(AuthorizationNode) )
                return false;
            return true;
        }

        public void BranchOpening(QuaneRaControls.ITreeNode node)
        {
            // A branch that already has children is left alone, so each group is filled only once,
            // on its first opening.
            if (node.ChildCount > 0)
                return;
            LVHelper.FillGroupNode(node, permissions, _imageManager);
        }

        public void BranchClosed(QuaneRaControls.ITreeNode node)
        {
        }

        public void BranchClosing(QuaneRaControls.ITreeNode node)
        {
        }

        public void BranchOpened(QuaneRaControls.ITreeNode node)
        {
        }

        public int NeedDynamicCount(QuaneRaControls.ITreeNode node)
        {
            return 0;
        }

        public void NeedDynamicData(QuaneRaControls.ITreeNode node, int startIndex, int count, QuaneRaControls.SortOrder sortOrder)
        {
        }

        public string NeedTooltip(QuaneRaControls.ITreeNode node)
        {
            return null;
        }

        public void NodeCheckStateChanged(QuaneRaControls.ITreeNode node)
        {
        }

        public void NodeDragged(QuaneRaControls.ITreeNodeCollection nodes)
        {
        }

        public System.Windows.Forms.IDataObject NodeDragging(QuaneRaControls.ITreeNodeCollection nodes)
        {
            return null;
        }

        public void SelectionChanged(QuaneRaControls.ITreeNode newNode)
        {
        }

        public QuaneRaControls.IListBaseDocument Sender
        {
            set { }
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Also reached by double-clicking the list, where a selection closes the form just as
            // the OK button does.
            if (this.ldUsers.GetSelection().Count > 0)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            // buttonOK carries DialogResult.OK, so resetting to None here keeps the form open when
            // nothing is selected.
            DialogResult = DialogResult.None;
            error.SetError(buttonOK, errorText);
            lvUsers.Focus();
        }

        private void Initialize(bool onlyRoles)
        {
            InitializeComponent();
            if (onlyRoles)
            {
                this.Text = Resources.Strings.Title_SelectRole;
                this.label.Text = Resources.Strings.Label_Role;
                this.errorText = Resources.Strings.Msg_SelectRole;
            }
            else
            {
                this.Text = Resources.Strings.Title_SelectRoleOrUser;
                this.label.Text = Resources.Strings.Label_RoleOrUser;
                this.errorText = Resources.Strings.Msg_SelectRoleOrUser;
            }
            
            error = new ErrorProvider();
            error.SetIconAlignment(buttonOK, ErrorIconAlignment.MiddleRight);
            error.SetIconPadding(buttonOK, -20);
            error.BlinkRate = 500;
            error.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            // The callbacks and the comparer are attached before any group node is added; this
            // comparer replaces the null one set in InitializeComponent.
            ldUsers.Events = this;
            ldUsers.SortingComparer = LVHelper.AuthorizationComparer;
            this.lvUsers.UsedDocument = this.ldUsers;
            this.lvUsers.IconImageList = this._imageManager.ImageList;
            if (! onlyRoles)
            {
                foreach (AlnoLix.ObjectModel.ISsoProvider provider in this.appConnection.Connection.SsoProviders)
                {
                    LVHelper.AddGroupNode(ldUsers, AuthorizationNodeType.User, provider);
                }
            }
            // The role group is added last, so RootNode[0] is the first provider's user group, or
            // the role group when onlyRoles is true or there are no providers.
            LVHelper.AddGroupNode(ldUsers, AuthorizationNodeType.Role, null);
            QuaneRaControls.ITreeNode provNode = this.ldUsers.RootNode[0];
            if (provNode != null)
            {
                // Opens the first group and selects its first child if it has one, so the dialog
                // starts with a choice already made.
                provNode.Opened = true;
                if (provNode.ChildCount > 0)
                {
                    ldUsers.SelectNode(provNode[0].ID,true,0);
                }
            }
        }

        #region Initialize Component

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAuthorizationObjectForm));
            this.lvUsers = new QuaneRaControls.ListViewBase();
            this.ldUsers = new QuaneRaControls.ListDocBase();
            this.label = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvUsers
            // 
            resources.ApplyResources(this.lvUsers, "lvUsers");
            this.lvUsers.Caption = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.TreeLines = true;
            this.lvUsers.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // ldUsers
            // 
            this.ldUsers.DataBufferSize = -1;
            this.ldUsers.ShowChildrensOfInvisibleNode = false;
            this.ldUsers.SortingComparer = null;
            this.ldUsers.SortingMode = QuaneRaControls.SortMode.Automatic;
            this.ldUsers.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SelectAuthorizationObjectForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label);
            this.Controls.Add(this.lvUsers);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectAuthorizationObjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
