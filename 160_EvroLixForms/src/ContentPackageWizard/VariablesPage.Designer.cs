namespace EvroLix.Forms.ContentPackageWizard
{
    partial class VariablesPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariablesPage));
            this.globalDescription = new System.Windows.Forms.Label();
            this.localDescription = new System.Windows.Forms.Label();
            this.lvGlobalV = new QuaneRaControls.ListViewTree();
            this.ldGlobalV = new QuaneRaControls.ListDocTree();
            this.tbLocalVariable = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelToolbar = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // globalDescription
            // 
            resources.ApplyResources(this.globalDescription, "globalDescription");
            this.globalDescription.Name = "globalDescription";
            // 
            // localDescription
            // 
            resources.ApplyResources(this.localDescription, "localDescription");
            this.localDescription.Name = "localDescription";
            // 
            // lvGlobalV
            // 
            resources.ApplyResources(this.lvGlobalV, "lvGlobalV");
            this.lvGlobalV.Caption = false;
            this.lvGlobalV.FitLastColumn = true;
            this.lvGlobalV.HelpIcons = false;
            this.lvGlobalV.Name = "lvGlobalV";
            this.lvGlobalV.SelectParentOnCollapse = false;
            // 
            // ldGlobalV
            // 
            this.ldGlobalV.AllowColumnEdit = true;
            this.ldGlobalV.AllowNodeDraggingOut = false;
            this.ldGlobalV.AllowSubControls = true;
            this.ldGlobalV.DataBufferSize = -1;
            this.ldGlobalV.NodeEditMode = QuaneRaControls.EditMode.NodeEdit | QuaneRaControls.EditMode.ColumnEdit;
            this.ldGlobalV.ShowChildrensOfInvisibleNode = false;
            this.ldGlobalV.SortingComparer = null;
            this.ldGlobalV.SortingMode = QuaneRaControls.SortMode.Automatic;
            this.ldGlobalV.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            // 
            // tbLocalVariable
            // 
            this.tbLocalVariable.AcceptsReturn = true;
            resources.ApplyResources(this.tbLocalVariable, "tbLocalVariable");
            this.tbLocalVariable.Name = "tbLocalVariable";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelToolbar
            // 
            resources.ApplyResources(this.panelToolbar, "panelToolbar");
            this.panelToolbar.Name = "panelToolbar";
            // 
            // VariablesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelToolbar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbLocalVariable);
            this.Controls.Add(this.lvGlobalV);
            this.Controls.Add(this.localDescription);
            this.Controls.Add(this.globalDescription);
            this.Name = "VariablesPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label globalDescription;
        private System.Windows.Forms.Label localDescription;
        private QuaneRaControls.ListViewTree lvGlobalV;
        private QuaneRaControls.ListDocTree ldGlobalV;
        private System.Windows.Forms.TextBox tbLocalVariable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelToolbar;
        private readonly System.Windows.Forms.ToolStrip _toolbar;
    }
}
