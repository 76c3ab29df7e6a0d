namespace EvroLix.Forms.ReportBooks {
    partial class ReportObjectsRanges {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lvRanges = new QuaneRaControls.ListViewTree();
            this.ldRanges = new QuaneRaControls.ListDocTree();
            this.SuspendLayout();
            // 
            // lvRanges
            // 
            this.lvRanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRanges.FitLastColumn = true;
            this.lvRanges.Header = true;
            this.lvRanges.HelpIcons = false;
            this.lvRanges.HorizontalScrollBar = false;
            this.lvRanges.InitialIndent = 3;
            this.lvRanges.Location = new System.Drawing.Point(0, 0);
            this.lvRanges.Name = "lvRanges";
            this.lvRanges.Size = new System.Drawing.Size(495, 339);
            this.lvRanges.TabIndex = 6;
            this.lvRanges.Text = "listViewTree1";
            this.lvRanges.TreeLinesForRootItem = false;
            // 
            // ldRanges
            // 
            this.ldRanges.AllowColumnEdit = true;
            this.ldRanges.AllowNodeDeleting = true;
            this.ldRanges.AllowSubControls = true;
            this.ldRanges.DataBufferSize = -1;
            this.ldRanges.NodeEditMode = ((QuaneRaControls.EditMode)(((((QuaneRaControls.EditMode.NodeEdit | QuaneRaControls.EditMode.ContinueEditWhenInvalidate) 
            | QuaneRaControls.EditMode.ColumnEdit) 
            | QuaneRaControls.EditMode.UseOnlyWhenSubcontrolVisible) 
            | QuaneRaControls.EditMode.None)));
            this.ldRanges.ShowChildrensOfInvisibleNode = false;
            this.ldRanges.SortingComparer = null;
            this.ldRanges.SortingMode = QuaneRaControls.SortMode.Parent;
            this.ldRanges.SortingOrder = QuaneRaControls.SortOrder.None;
            //
            // ReportObjectsRanges
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lvRanges);
            this.Name = "ReportObjectsRanges";
            this.Size = new System.Drawing.Size(495, 339);
            this.ResumeLayout(false);
        }

        #endregion

        private QuaneRaControls.ListViewTree lvRanges;
        private QuaneRaControls.ListDocTree ldRanges;
    }
}
