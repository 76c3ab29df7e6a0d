namespace EvroLix.Panes.ContentPane
{
   partial class ScheduledTaskLogForm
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

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduledTaskLogForm));
         this.lvLogs = new QuaneRaControls.ListViewTree();
         this.ldLogs = new QuaneRaControls.ListDocTree();
         this.buttonClose = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // lvLogs
         // 
         resources.ApplyResources(this.lvLogs, "lvLogs");
         this.lvLogs.CaptionText = "Job log entries";
         this.lvLogs.FitLastColumn = true;
         this.lvLogs.Header = true;
         this.lvLogs.Name = "lvLogs";
         this.lvLogs.ColumnSorting += new System.EventHandler<QuaneRaControls.ListControlBoxCancelEventArgs>(this.lvLogs_ColumnSorting);
         // 
         // ldLogs
         // 
         this.ldLogs.AllowColumnEdit = true;
         this.ldLogs.AllowSubControls = true;
         this.ldLogs.DataBufferSize = -1;
         this.ldLogs.NodeEditMode = ((QuaneRaControls.EditMode)(((QuaneRaControls.EditMode.F2Key | QuaneRaControls.EditMode.DoubleClick) 
            | QuaneRaControls.EditMode.SubControls)));
         this.ldLogs.ShowChildrensOfInvisibleNode = false;
         this.ldLogs.SortColumnID = 0;
         this.ldLogs.SortingComparer = null;
         this.ldLogs.SortingOrder = QuaneRaControls.SortOrder.Ascending;
         // 
         // buttonClose
         // 
         resources.ApplyResources(this.buttonClose, "buttonClose");
         this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonClose.Name = "buttonClose";
         this.buttonClose.UseVisualStyleBackColor = true;
         // 
         // ScheduledTaskLogForm
         // 
         this.AcceptButton = this.buttonClose;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.buttonClose;
         this.Controls.Add(this.buttonClose);
         this.Controls.Add(this.lvLogs);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "ScheduledTaskLogForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.ResumeLayout(false);

      }

      #endregion

      private QuaneRaControls.ListViewTree lvLogs;
      private QuaneRaControls.ListDocTree ldLogs;
      private System.Windows.Forms.Button buttonClose;
   }
}
