namespace EltaNor.Forms
{
    partial class ManagePermissionsForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private QuaneRaControls.ListDocTree ldContext;
        private QuaneRaControls.ListViewTree lvContext;

        private QuaneRaControls.ListDocTree ldPermissions;
        private QuaneRaControls.ListViewTree lvPermissions;
        private System.Windows.Forms.ToolStrip toolbar;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.SplitContainer splitContainer;

        private enum CommandIDs
        {
            Insert = 0,
            Delete = 1,
            Effective = 2,
            Overview = 3,
            Refresh = 4
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagePermissionsForm));
            this.ldContext = new QuaneRaControls.ListDocTree();
            this.ldPermissions = new QuaneRaControls.ListDocTree();
            this.lvPermissions = new QuaneRaControls.ListViewTree();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lvContext = new QuaneRaControls.ListViewTree();
            this.lblCaption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // ldContext
            // 
            this.ldContext.AllowNodeAdding = true;
            this.ldContext.AllowNodeDeleting = true;
            this.ldContext.AllowNodeDraggingOut = false;
            this.ldContext.AllowSubControls = true;
            this.ldContext.ContinueEditWhenInvalidate = false;
            this.ldContext.DataBufferSize = -1;
            this.ldContext.NodeEditMode = QuaneRaControls.EditMode.Full;
            this.ldContext.ShowChildrensOfInvisibleNode = false;
            this.ldContext.SortingComparer = null;
            this.ldContext.SortingOrder = QuaneRaControls.SortOrder.None;
            // 
            // ldPermissions
            // 
            this.ldPermissions.AllowNodeDraggingOut = false;
            this.ldPermissions.ContinueEditWhenInvalidate = false;
            this.ldPermissions.DataBufferSize = -1;
            this.ldPermissions.ShowChildrensOfInvisibleNode = false;
            this.ldPermissions.SortingComparer = null;
            // 
            // lvPermissions
            // 
            this.lvPermissions.Caption = false;
            this.lvPermissions.CheckBoxes = true;
            resources.ApplyResources(this.lvPermissions, "lvPermissions");
            this.lvPermissions.FitLastColumn = true;
            this.lvPermissions.Header = true;
            this.lvPermissions.HelpIcons = false;
            this.lvPermissions.InitialIndent = 5;
            this.lvPermissions.Name = "lvPermissions";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoEllipsis = true;
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // lvContext
            // 
            this.lvContext.Caption = false;
            this.lvContext.CaptionText = "";
            resources.ApplyResources(this.lvContext, "lvContext");
            this.lvContext.FitLastColumn = true;
            this.lvContext.FullRowSelect = true;
            this.lvContext.Header = true;
            this.lvContext.HelpIcons = false;
            this.lvContext.Indent = 0;
            this.lvContext.InitialIndent = 5;
            this.lvContext.Name = "lvContext";
            this.lvContext.TooltipDuration = 5000;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoEllipsis = true;
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Name = "label4";
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.lvContext);
            this.splitContainer.Panel1.Controls.Add(this.lblCaption);
            this.splitContainer.Panel2.Controls.Add(this.lvPermissions);
            this.splitContainer.Panel2.Controls.Add(this.lblInfo);
            // 
            // ManagePermissionsForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManagePermissionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
