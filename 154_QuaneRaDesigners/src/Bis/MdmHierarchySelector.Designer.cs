namespace QuaneRa.Designers.Bis
{
    partial class MdmHierarchySelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MdmHierarchySelector));
            this.label1 = new System.Windows.Forms.Label();
            this.lvHierarchies = new QuaneRaControls.ListViewCombo();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lvHierarchies
            // 
            resources.ApplyResources(this.lvHierarchies, "lvHierarchies");
            this.lvHierarchies.Name = "lvHierarchies";
            this.lvHierarchies.ShowNodeIconEdit = false;
            // 
            // MdmHierarchySelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvHierarchies);
            this.Controls.Add(this.label1);
            this.Name = "MdmHierarchySelector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private QuaneRaControls.ListViewCombo lvHierarchies;
    }
}
