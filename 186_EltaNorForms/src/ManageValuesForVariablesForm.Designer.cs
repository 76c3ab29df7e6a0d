namespace EltaNor.Forms
{
    partial class ManageValuesForVariablesForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageValuesForVariablesForm));
            this.lbUsersRoles = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.lvVariables = new QuaneRaControls.ListViewTree();
            this.lbVAriables = new System.Windows.Forms.Label();
            this.listViewContext = new QuaneRaControls.ListViewTree();
            this.split = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.ldVariables = new QuaneRaControls.ListDocTree();
            this.listDocContext = new QuaneRaControls.ListDocTree();
            ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbUsersRoles
            // 
            resources.ApplyResources(this.lbUsersRoles, "lbUsersRoles");
            this.lbUsersRoles.Name = "lbUsersRoles";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelpClick);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonCloseClick);
            // 
            // lvVariables
            // 
            resources.ApplyResources(this.lvVariables, "lvVariables");
            this.lvVariables.Caption = false;
            this.lvVariables.FitLastColumn = true;
            this.lvVariables.Header = true;
            this.lvVariables.HelpIcons = false;
            this.lvVariables.Name = "lvVariables";
            this.lvVariables.SelectParentOnCollapse = false;
            // 
            // lbVAriables
            // 
            resources.ApplyResources(this.lbVAriables, "lbVAriables");
            this.lbVAriables.Name = "lbVAriables";
            // 
            // listViewContext
            // 
            resources.ApplyResources(this.listViewContext, "listViewContext");
            this.listViewContext.Caption = false;
            this.listViewContext.FitLastColumn = true;
            this.listViewContext.Header = true;
            this.listViewContext.HelpIcons = false;
            this.listViewContext.MinimumSize = new System.Drawing.Size(146, 285);
            this.listViewContext.Name = "listViewContext";
            this.listViewContext.SelectParentOnCollapse = false;
            // 
            // split
            // 
            resources.ApplyResources(this.split, "split");
            this.split.Name = "split";
            // 
            // split.Panel1
            // 
            this.split.Panel1.Controls.Add(this.listViewContext);
            this.split.Panel1.Controls.Add(this.lbVAriables);
            // 
            // split.Panel2
            // 
            this.split.Panel2.Controls.Add(this.lbUsersRoles);
            this.split.Panel2.Controls.Add(this.lvVariables);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // ldVariables
            // 
            this.ldVariables.AllowColumnEdit = true;
            this.ldVariables.AllowNodeDraggingOut = false;
            this.ldVariables.AllowSubControls = true;
            this.ldVariables.DataBufferSize = -1;
            this.ldVariables.NodeEditMode = ((QuaneRaControls.EditMode)(8194));
            this.ldVariables.ShowChildrensOfInvisibleNode = false;
            this.ldVariables.SortingComparer = null;
            this.ldVariables.SortingMode = ((QuaneRaControls.SortMode)(1));
            this.ldVariables.SortingOrder = ((QuaneRaControls.SortOrder)(0));
            // 
            // listDocContext
            // 
            this.listDocContext.AllowColumnEdit = true;
            this.listDocContext.AllowNodeDraggingOut = false;
            this.listDocContext.AllowSubControls = true;
            this.listDocContext.DataBufferSize = -1;
            this.listDocContext.NodeEditMode = ((QuaneRaControls.EditMode)(8194));
            this.listDocContext.ShowChildrensOfInvisibleNode = false;
            this.listDocContext.SortingComparer = null;
            this.listDocContext.SortingMode = ((QuaneRaControls.SortMode)(1));
            this.listDocContext.SortingOrder = ((QuaneRaControls.SortOrder)(0));
            // 
            // ManageValuesForVariablesForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.split);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageValuesForVariablesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageVarVaFormClosing);
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel1.PerformLayout();
            this.split.Panel2.ResumeLayout(false);
            this.split.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbUsersRoles;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonClose;
        private QuaneRaControls.ListViewTree lvVariables;
        private System.Windows.Forms.Label lbVAriables;
        private QuaneRaControls.ListViewTree listViewContext;
        private System.Windows.Forms.SplitContainer split;
        private System.Windows.Forms.Panel panel1;
        private QuaneRaControls.ListDocTree ldVariables;
        private QuaneRaControls.ListDocTree listDocContext;
        private System.Windows.Forms.Button btnOK;
    }
}
