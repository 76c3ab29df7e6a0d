namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    partial class LayersEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
       [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA1806:DoNotIgnoreMethodResults", 
           MessageId="EvroLix.SpreadsheetDialogs.ChartForms.LayersEditor", Justification = "Unknown")]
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayersEditor));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiAutomatic = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSolidFill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNoFill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGradient = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPattern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsddbCopyLayer = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmItemDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUp = new System.Windows.Forms.ToolStripButton();
            this.tsbDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCutOut = new System.Windows.Forms.ToolStripButton();
            this.lvLayers = new EvroLix.SpreadsheetDialogs.ChartForms.LayersListView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.tsbDelete,
            this.tsddbCopyLayer,
            this.toolStripSeparator1,
            this.tsbUp,
            this.tsbDown,
            this.toolStripSeparator2,
            this.tsbCutOut});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAutomatic,
            this.tsmiSolidFill,
            this.tsmiNoFill,
            this.tsmiGradient,
            this.tsmiPattern,
            this.tsmiImage});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // tsmiAutomatic
            // 
            this.tsmiAutomatic.Name = "tsmiAutomatic";
            resources.ApplyResources(this.tsmiAutomatic, "tsmiAutomatic");
            this.tsmiAutomatic.Click += new System.EventHandler(this.tsmiAutomatic_Click);
            // 
            // tsmiSolidFill
            // 
            this.tsmiSolidFill.Name = "tsmiSolidFill";
            resources.ApplyResources(this.tsmiSolidFill, "tsmiSolidFill");
            this.tsmiSolidFill.Click += new System.EventHandler(this.tsmiSolidFill_Click);
            // 
            // tsmiNoFill
            // 
            this.tsmiNoFill.Name = "tsmiNoFill";
            resources.ApplyResources(this.tsmiNoFill, "tsmiNoFill");
            this.tsmiNoFill.Click += new System.EventHandler(this.tsmiNoFill_Click);
            // 
            // tsmiGradient
            // 
            this.tsmiGradient.Name = "tsmiGradient";
            resources.ApplyResources(this.tsmiGradient, "tsmiGradient");
            this.tsmiGradient.Click += new System.EventHandler(this.tsmiGradient_Click);
            // 
            // tsmiPattern
            // 
            this.tsmiPattern.Name = "tsmiPattern";
            resources.ApplyResources(this.tsmiPattern, "tsmiPattern");
            this.tsmiPattern.Click += new System.EventHandler(this.tsmiPattern_Click);
            // 
            // tsmiImage
            // 
            this.tsmiImage.Name = "tsmiImage";
            resources.ApplyResources(this.tsmiImage, "tsmiImage");
            this.tsmiImage.Click += new System.EventHandler(this.tsmiImage_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDelete, "tsbDelete");
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // tsddbCopyLayer
            // 
            this.tsddbCopyLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddbCopyLayer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmItemCopy,
            this.tsmItemPaste,
            this.tsmItemDuplicate});
            resources.ApplyResources(this.tsddbCopyLayer, "tsddbCopyLayer");
            this.tsddbCopyLayer.Name = "tsddbCopyLayer";
            this.tsddbCopyLayer.DropDownOpening += new System.EventHandler(this.tsddbCopyLayer_DropDownOpening);
            // 
            // tsmItemCopy
            // 
            this.tsmItemCopy.Name = "tsmItemCopy";
            resources.ApplyResources(this.tsmItemCopy, "tsmItemCopy");
            this.tsmItemCopy.Click += new System.EventHandler(this.tsmItemCopy_Click);
            // 
            // tsmItemPaste
            // 
            this.tsmItemPaste.Name = "tsmItemPaste";
            resources.ApplyResources(this.tsmItemPaste, "tsmItemPaste");
            this.tsmItemPaste.Click += new System.EventHandler(this.tsmItemPaste_Click);
            // 
            // tsmItemDuplicate
            // 
            this.tsmItemDuplicate.Name = "tsmItemDuplicate";
            resources.ApplyResources(this.tsmItemDuplicate, "tsmItemDuplicate");
            this.tsmItemDuplicate.Click += new System.EventHandler(this.tsmItemDuplicate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbUp
            // 
            this.tsbUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbUp, "tsbUp");
            this.tsbUp.Name = "tsbUp";
            this.tsbUp.Click += new System.EventHandler(this.tsbUp_Click);
            // 
            // tsbDown
            // 
            this.tsbDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDown, "tsbDown");
            this.tsbDown.Name = "tsbDown";
            this.tsbDown.Click += new System.EventHandler(this.tsbDown_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbCutOut
            // 
            this.tsbCutOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbCutOut, "tsbCutOut");
            this.tsbCutOut.Name = "tsbCutOut";
            this.tsbCutOut.Click += new System.EventHandler(this.tsbCutOut_Click);
            // 
            // lvLayers
            // 
            this.lvLayers.CheckBoxes = true;
            this.lvLayers.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.lvLayers, "lvLayers");
            this.lvLayers.FullRowSelect = true;
            this.lvLayers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvLayers.HideSelection = false;
            this.lvLayers.MultiSelect = false;
            this.lvLayers.Name = "lvLayers";
            this.lvLayers.OwnerDraw = true;
            this.lvLayers.UseCompatibleStateImageBehavior = false;
            this.lvLayers.View = System.Windows.Forms.View.Details;
            this.lvLayers.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvLayers_ItemChecked);
            this.lvLayers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvLayers_ItemSelectionChanged);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyTSMenuItem,
            this.pasteTSMenuItem,
            this.duplicateTSMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // copyTSMenuItem
            // 
            this.copyTSMenuItem.Name = "copyTSMenuItem";
            resources.ApplyResources(this.copyTSMenuItem, "copyTSMenuItem");
            this.copyTSMenuItem.Click += new System.EventHandler(this.tsmItemCopy_Click);
            // 
            // pasteTSMenuItem
            // 
            this.pasteTSMenuItem.Name = "pasteTSMenuItem";
            resources.ApplyResources(this.pasteTSMenuItem, "pasteTSMenuItem");
            this.pasteTSMenuItem.Click += new System.EventHandler(this.tsmItemPaste_Click);
            // 
            // duplicateTSMenuItem
            // 
            this.duplicateTSMenuItem.Name = "duplicateTSMenuItem";
            resources.ApplyResources(this.duplicateTSMenuItem, "duplicateTSMenuItem");
            this.duplicateTSMenuItem.Click += new System.EventHandler(this.tsmItemDuplicate_Click);
            // 
            // LayersEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvLayers);
            this.Controls.Add(this.toolStrip);
            this.Name = "LayersEditor";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public event SelectionChangedEventHandler SelectionChanged;
        public event OrderPositionChangedEventHandler OrderPositionChanged;

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.ToolStripDropDownButton tsddbCopyLayer;
        private System.Windows.Forms.ToolStripMenuItem tsmItemCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmItemPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbUp;
        private System.Windows.Forms.ToolStripButton tsbDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbCutOut;
        private EvroLix.SpreadsheetDialogs.ChartForms.LayersListView lvLayers;
        private System.Windows.Forms.ToolStripMenuItem tsmItemDuplicate;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateTSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiAutomatic;
        private System.Windows.Forms.ToolStripMenuItem tsmiSolidFill;
        private System.Windows.Forms.ToolStripMenuItem tsmiNoFill;
        private System.Windows.Forms.ToolStripMenuItem tsmiGradient;
        private System.Windows.Forms.ToolStripMenuItem tsmiPattern;
        private System.Windows.Forms.ToolStripMenuItem tsmiImage;

    }
}
