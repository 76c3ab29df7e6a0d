using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using QuateTo.Resources;

namespace AlnoLix.Controls
{
    partial class ctlSsoObjectFilter2
    {
        /// <summary>
        /// Object type combo box list
        /// </summary>
        private CheckedListBox clstobjectTyp;
        
        /// <summary>
        /// Object type information label
        /// </summary>
        private Label lblObjectType;

        /// <summary>
        /// Authentication Provider list
        /// </summary>
        private CheckedListBox clstProviders;
        
        /// <summary>
        /// Authentication Provider information label
        /// </summary>
        private Label lblProviderTypes;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// This class raises the error if necessary
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;
        
        /// <summary>
        /// This class is used to display tool tip
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipProvider;

        /// <summary>
        /// Panel in which all the control will be displayed
        /// </summary>
        private Panel pnlContainer;

        /// <summary>
        /// Information label
        /// </summary>
        private Label lblDescription;
        
        /// <summary>
        /// Search button, this control is used to initiate search
        /// </summary>
        private Button btnSearch;
        
        /// <summary>
        /// User name information label
        /// </summary>
        private Label lblWhereNameIsLike;

        /// <summary>
        /// Control used to make the control scroll if all is not seen
        /// </summary>
        private VScrollBar scrollBar;

        /// <summary>
        /// Reset button
        /// </summary>
        private Button btnShowAll;

        private SsoFilter2 m_refSsoFilter;

        /// <summary>
        /// Liste of providers
        /// </summary>
        private IEnumerable<SsoProviderWrapper> m_arySsoProviders;

        /// <summary>
        /// Liste of permissions presents in client space
        /// </summary>
        private ArrayList m_aryPermissions;

        /// <summary>
        /// Control x-1 for the sso filter type
        /// </summary>
        private RichTextBox txtNameFilter;

        /// <summary>
        /// Default type combo box list
        /// </summary>
        private CheckedListBox clstDefaultTyps;
        private CheckedListBox clstUserStatus;

        /// <summary>
        /// Default type information label
        /// </summary>
        private Label lblDefaultType;
        private Label lblUserStatus;
        private Label lblPermissions;

        private bool m_ShowPermissions = true;
        private bool m_blnControlIsInitializing;

        private bool m_FromSSOManagment;
        private string m_Culture = string.Empty;
        private bool m_ShowSystemUserFilter = true;
        private bool m_withSelectPermission;
        private CheckedListBox clstPermissions;
        private ContextMenuStrip ctxMenu;
        private ToolStripMenuItem mnuSelectAll;
        private ToolStripMenuItem mnuDeselectAll;
        private string m_AccessKeyReplaceChar = string.Empty;
        private List<bool> cbTypeState = new List<bool>();
        private List<bool> cbUserStatusState = new List<bool>();
        private List<bool> cbProvidersState = new List<bool>();
        private List<bool> cbDefaultState = new List<bool>();
        private List<bool> cbPermissionsState = new List<bool>();
        #region Internal classes

        /// <summary>
        /// Private object class useful to fill the user status list
        /// </summary>
        /// <remarks>
        /// Hold all information of a list item value (string and value)
        /// This method allow using some function instead of direct use of string value.
        /// </remarks>
        private class CheckedListItemUserStatus
        {
            private readonly string stringId;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="id">Resource id of the user status.</param>
            public CheckedListItemUserStatus(string id)
            {
                stringId = id;
            }

            /// <summary>
            /// Returns the resource id of the user status.
            /// </summary>
            public string StringId
            {
                get { return stringId; }
            }

            /// <summary>
            /// Returns the text that should be displayed on the view for this item.
            /// </summary>
            /// <returns>The text for the item.</returns>
            public override string ToString()
            {
                return StringResource.Singleton.GetString(stringId);
            }
        }

        /// <summary>
        /// Contains the item list displayed for the sso provider's list.
        /// </summary>
        private class CheckedListItemObject
        {
            #region Private data members

            private SsoProviderWrapper m_refSsoProviderWrapper;

            #endregion Private data members

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="provider">Sso provider of the item.</param>
            public CheckedListItemObject(SsoProviderWrapper provider)
            {
                m_refSsoProviderWrapper = provider;
            }

            /// <summary>
            /// Returns the text that should be displayed on the view for this item.
            /// </summary>
            /// <returns>The text for the item.</returns>
            public override string ToString()
            {
                return m_refSsoProviderWrapper.DisplayName;
            }

            #region Public members

            /// <summary>
            /// Returns ID of sso provider.
            /// </summary>
            public Guid ProviderID
            {
                get { return m_refSsoProviderWrapper.ID; }
            }

            /// <summary>
            /// Returns the sso provider's wrapper.
            /// </summary>
            public SsoProviderWrapper Provider
            {
                get { return m_refSsoProviderWrapper; }
            }

            #endregion Public members
        }

        /// <summary>
        /// Contains the item list displayed for the permission's list.
        /// </summary>
        private class CheckedListItemPermissionObject
        {
            #region Private data members

            private Permission m_Permission;
            private string m_Culture = string.Empty;

            #endregion Private data members

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="permission">Permission of the item.</param>
            /// <param name="culture">Culture used for the display name.</param>
            public CheckedListItemPermissionObject(Permission permission, string culture)
            {
                m_Permission = permission;
                m_Culture = culture;
            }

            /// <summary>
            /// Returns the text that should be displayed on the view for this item.
            /// </summary>
            /// <returns>The text for the item.</returns>
            public override string ToString()
            {
                if (m_Permission == null)
                    return StringResource.Singleton.GetString("SsoFilter_NoPermission");

                return m_Permission.NameByCulture(m_Culture);
            }

            #region Public members

            /// <summary>
            /// Returns ID of the permission.
            /// </summary>
            public Guid PermissionID
            {
                get
                {
                    if (m_Permission == null) return Guid.Empty;

                    return m_Permission.ID;
                }
            }

            /// <summary>
            /// Returns the permission.
            /// </summary>
            public Permission Permission
            {
                get { return m_Permission; }
            }
            #endregion Public members
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlSsoObjectFilter2));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblProviderTypes = new System.Windows.Forms.Label();
            this.lblUserStatus = new System.Windows.Forms.Label();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.clstPermissions = new System.Windows.Forms.CheckedListBox();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.lblPermissions = new System.Windows.Forms.Label();
            this.clstDefaultTyps = new System.Windows.Forms.CheckedListBox();
            this.clstobjectTyp = new System.Windows.Forms.CheckedListBox();
            this.clstUserStatus = new System.Windows.Forms.CheckedListBox();
            this.lblDefaultType = new System.Windows.Forms.Label();
            this.txtNameFilter = new System.Windows.Forms.RichTextBox();
            this.lblObjectType = new System.Windows.Forms.Label();
            this.clstProviders = new System.Windows.Forms.CheckedListBox();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblWhereNameIsLike = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.scrollBar = new System.Windows.Forms.VScrollBar();
            this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pnlContainer.SuspendLayout();
            this.ctxMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // lblProviderTypes
            // 
            resources.ApplyResources(this.lblProviderTypes, "lblProviderTypes");
            this.errorProvider.SetIconAlignment(this.lblProviderTypes, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.lblProviderTypes.Name = "lblProviderTypes";
            // 
            // lblUserStatus
            // 
            resources.ApplyResources(this.lblUserStatus, "lblUserStatus");
            this.errorProvider.SetIconAlignment(this.lblUserStatus, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.lblUserStatus.Name = "lblUserStatus";
            // 
            // pnlContainer
            // 
            resources.ApplyResources(this.pnlContainer, "pnlContainer");
            this.pnlContainer.Controls.Add(this.clstPermissions);
            this.pnlContainer.Controls.Add(this.lblPermissions);
            this.pnlContainer.Controls.Add(this.clstDefaultTyps);
            this.pnlContainer.Controls.Add(this.clstobjectTyp);
            this.pnlContainer.Controls.Add(this.clstUserStatus);
            this.pnlContainer.Controls.Add(this.lblUserStatus);
            this.pnlContainer.Controls.Add(this.lblDefaultType);
            this.pnlContainer.Controls.Add(this.txtNameFilter);
            this.pnlContainer.Controls.Add(this.lblObjectType);
            this.pnlContainer.Controls.Add(this.clstProviders);
            this.pnlContainer.Controls.Add(this.btnShowAll);
            this.pnlContainer.Controls.Add(this.btnSearch);
            this.pnlContainer.Controls.Add(this.lblProviderTypes);
            this.pnlContainer.Controls.Add(this.lblWhereNameIsLike);
            this.pnlContainer.Controls.Add(this.lblDescription);
            this.pnlContainer.Name = "pnlContainer";
            // 
            // clstPermissions
            // 
            resources.ApplyResources(this.clstPermissions, "clstPermissions");
            this.clstPermissions.CheckOnClick = true;
            this.clstPermissions.ContextMenuStrip = this.ctxMenu;
            this.clstPermissions.MinimumSize = new System.Drawing.Size(234, 49);
            this.clstPermissions.Name = "clstPermissions";
            this.clstPermissions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clstPermissions_ItemCheck);
            // 
            // ctxMenu
            // 
            this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectAll,
            this.mnuDeselectAll});
            this.ctxMenu.Name = "ctxMenu";
            resources.ApplyResources(this.ctxMenu, "ctxMenu");
            this.ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
            // 
            // mnuSelectAll
            // 
            this.mnuSelectAll.Name = "mnuSelectAll";
            resources.ApplyResources(this.mnuSelectAll, "mnuSelectAll");
            this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
            // 
            // mnuDeselectAll
            // 
            this.mnuDeselectAll.Name = "mnuDeselectAll";
            resources.ApplyResources(this.mnuDeselectAll, "mnuDeselectAll");
            this.mnuDeselectAll.Click += new System.EventHandler(this.mnuDeselectAll_Click);
            // 
            // lblPermissions
            // 
            resources.ApplyResources(this.lblPermissions, "lblPermissions");
            this.lblPermissions.Name = "lblPermissions";
            // 
            // clstDefaultTyps
            // 
            resources.ApplyResources(this.clstDefaultTyps, "clstDefaultTyps");
            this.clstDefaultTyps.CheckOnClick = true;
            this.clstDefaultTyps.MinimumSize = new System.Drawing.Size(234, 49);
            this.clstDefaultTyps.Name = "clstDefaultTyps";
            this.clstDefaultTyps.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clstDefaultTyps_ItemCheck);
            // 
            // clstobjectTyp
            // 
            resources.ApplyResources(this.clstobjectTyp, "clstobjectTyp");
            this.clstobjectTyp.CheckOnClick = true;
            this.clstobjectTyp.MinimumSize = new System.Drawing.Size(234, 34);
            this.clstobjectTyp.Name = "clstobjectTyp";
            this.clstobjectTyp.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clstobjectTyp_ItemCheck);
            // 
            // clstUserStatus
            // 
            resources.ApplyResources(this.clstUserStatus, "clstUserStatus");
            this.clstUserStatus.CheckOnClick = true;
            this.clstUserStatus.MinimumSize = new System.Drawing.Size(234, 49);
            this.clstUserStatus.Name = "clstUserStatus";
            this.clstUserStatus.Sorted = true;
            this.clstUserStatus.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clstUserStatus_ItemCheck);
            // 
            // lblDefaultType
            // 
            resources.ApplyResources(this.lblDefaultType, "lblDefaultType");
            this.lblDefaultType.Name = "lblDefaultType";
            // 
            // txtNameFilter
            // 
            resources.ApplyResources(this.txtNameFilter, "txtNameFilter");
            this.txtNameFilter.MinimumSize = new System.Drawing.Size(234, 22);
            this.txtNameFilter.Name = "txtNameFilter";
            this.txtNameFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNameFilter_KeyUp_1);
            // 
            // lblObjectType
            // 
            resources.ApplyResources(this.lblObjectType, "lblObjectType");
            this.lblObjectType.Name = "lblObjectType";
            // 
            // clstProviders
            // 
            resources.ApplyResources(this.clstProviders, "clstProviders");
            this.clstProviders.CheckOnClick = true;
            this.clstProviders.MinimumSize = new System.Drawing.Size(234, 49);
            this.clstProviders.Name = "clstProviders";
            this.clstProviders.Sorted = true;
            this.clstProviders.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clstProviders_ItemCheck);
            // 
            // btnShowAll
            // 
            resources.ApplyResources(this.btnShowAll, "btnShowAll");
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblWhereNameIsLike
            // 
            resources.ApplyResources(this.lblWhereNameIsLike, "lblWhereNameIsLike");
            this.lblWhereNameIsLike.Name = "lblWhereNameIsLike";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // scrollBar
            // 
            resources.ApplyResources(this.scrollBar, "scrollBar");
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBar_Scroll);
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.AutoPopDelay = 500000;
            this.toolTipProvider.InitialDelay = 100;
            this.toolTipProvider.ReshowDelay = 100;
            // 
            // ctlSsoObjectFilter2
            // 
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.scrollBar);
            this.MinimumSize = new System.Drawing.Size(270, 50);
            this.Name = "ctlSsoObjectFilter2";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.ctlSsoObjectFilter_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.pnlContainer.ResumeLayout(false);
            this.ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
