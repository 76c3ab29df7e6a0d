namespace SolviTix.Repository.LogAnalyzer
{
    partial class MainForm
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
            this.menu = new System.Windows.Forms.MenuStrip();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemAnalyze = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemComputer = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUser = new System.Windows.Forms.ToolStripMenuItem();
            this.itemProcessName = new System.Windows.Forms.ToolStripMenuItem();
            this.itemProcessID = new System.Windows.Forms.ToolStripMenuItem();
            this.itemLogLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.itemLogID = new System.Windows.Forms.ToolStripMenuItem();
            this.itemTime = new System.Windows.Forms.ToolStripMenuItem();
            this.itemMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.lvEntries = new QuaneRaControls.ListViewTree();
            this.ldEntries = new QuaneRaControls.ListDocTree();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabContent = new System.Windows.Forms.TabPage();
            this.tabProcesses = new System.Windows.Forms.TabPage();
            this.checkTiming = new System.Windows.Forms.CheckBox();
            this.lvProcesses = new QuaneRaControls.ListViewTree();
            this.ldProcesses = new QuaneRaControls.ListDocTree();
            this.menu.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabContent.SuspendLayout();
            this.tabProcesses.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.columnsToolStripMenuItem});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(828, 24);
            this.menu.TabIndex = 0;
            this.menu.Text = "menuStrip1";
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemAnalyze,
            this.toolStripMenuItem1,
            this.itemExit});
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.logToolStripMenuItem.Text = "&Log";
            // 
            // itemAnalyze
            // 
            this.itemAnalyze.Name = "itemAnalyze";
            this.itemAnalyze.Size = new System.Drawing.Size(124, 22);
            this.itemAnalyze.Text = "&Analyze...";
            this.itemAnalyze.Click += new System.EventHandler(this.OnAnalyze);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(121, 6);
            // 
            // itemExit
            // 
            this.itemExit.Name = "itemExit";
            this.itemExit.Size = new System.Drawing.Size(124, 22);
            this.itemExit.Text = "E&xit";
            this.itemExit.Click += new System.EventHandler(this.OnExit);
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemComputer,
            this.itemUser,
            this.itemProcessName,
            this.itemProcessID,
            this.itemLogLevel,
            this.itemLogID,
            this.itemTime,
            this.itemMessage});
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            this.columnsToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.columnsToolStripMenuItem.Text = "&Columns";
            // 
            // itemComputer
            // 
            this.itemComputer.Checked = true;
            this.itemComputer.CheckOnClick = true;
            this.itemComputer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemComputer.Name = "itemComputer";
            this.itemComputer.Size = new System.Drawing.Size(147, 22);
            this.itemComputer.Text = "&Computer";
            // 
            // itemUser
            // 
            this.itemUser.Checked = true;
            this.itemUser.CheckOnClick = true;
            this.itemUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemUser.Name = "itemUser";
            this.itemUser.Size = new System.Drawing.Size(147, 22);
            this.itemUser.Text = "&User";
            // 
            // itemProcessName
            // 
            this.itemProcessName.Checked = true;
            this.itemProcessName.CheckOnClick = true;
            this.itemProcessName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemProcessName.Name = "itemProcessName";
            this.itemProcessName.Size = new System.Drawing.Size(147, 22);
            this.itemProcessName.Text = "&Process name";
            // 
            // itemProcessID
            // 
            this.itemProcessID.Checked = true;
            this.itemProcessID.CheckOnClick = true;
            this.itemProcessID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemProcessID.Name = "itemProcessID";
            this.itemProcessID.Size = new System.Drawing.Size(147, 22);
            this.itemProcessID.Text = "Process &ID";
            // 
            // itemLogLevel
            // 
            this.itemLogLevel.Checked = true;
            this.itemLogLevel.CheckOnClick = true;
            this.itemLogLevel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemLogLevel.Name = "itemLogLevel";
            this.itemLogLevel.Size = new System.Drawing.Size(147, 22);
            this.itemLogLevel.Text = "&Log level";
            // 
            // itemLogID
            // 
            this.itemLogID.Checked = true;
            this.itemLogID.CheckOnClick = true;
            this.itemLogID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemLogID.Name = "itemLogID";
            this.itemLogID.Size = new System.Drawing.Size(147, 22);
            this.itemLogID.Text = "Lo&g ID";
            // 
            // itemTime
            // 
            this.itemTime.Checked = true;
            this.itemTime.CheckOnClick = true;
            this.itemTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemTime.Name = "itemTime";
            this.itemTime.Size = new System.Drawing.Size(147, 22);
            this.itemTime.Text = "&Time";
            // 
            // itemMessage
            // 
            this.itemMessage.Checked = true;
            this.itemMessage.CheckOnClick = true;
            this.itemMessage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itemMessage.Name = "itemMessage";
            this.itemMessage.Size = new System.Drawing.Size(147, 22);
            this.itemMessage.Text = "&Message";
            // 
            // lvEntries
            // 
            this.lvEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEntries.CaptionText = "Log";
            this.lvEntries.FitLastColumn = true;
            this.lvEntries.Header = true;
            this.lvEntries.Location = new System.Drawing.Point(6, 6);
            this.lvEntries.Name = "lvEntries";
            this.lvEntries.SelectParentOnCollapse = false;
            this.lvEntries.Size = new System.Drawing.Size(784, 394);
            this.lvEntries.TabIndex = 1;
            this.lvEntries.TreeLinesForRootItem = false;
            this.ldEntries.AllowColumnEdit = true;
            this.ldEntries.AllowNodeEdit = true;
            this.ldEntries.AllowSubControls = true;
            this.ldEntries.DataBufferSize = -1;
            this.ldEntries.NodeEditMode = QuaneRaControls.EditMode.ColumnEdit;
            this.ldEntries.ShowChildrensOfInvisibleNode = false;
            this.ldEntries.SortingComparer = null;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabContent);
            this.tabControl.Controls.Add(this.tabProcesses);
            this.tabControl.Location = new System.Drawing.Point(12, 27);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(804, 432);
            this.tabControl.TabIndex = 2;
            // 
            // tabContent
            // 
            this.tabContent.Controls.Add(this.lvEntries);
            this.tabContent.Location = new System.Drawing.Point(4, 22);
            this.tabContent.Name = "tabContent";
            this.tabContent.Padding = new System.Windows.Forms.Padding(3);
            this.tabContent.Size = new System.Drawing.Size(796, 406);
            this.tabContent.TabIndex = 0;
            this.tabContent.Text = "Content";
            this.tabContent.UseVisualStyleBackColor = true;
            // 
            // tabProcesses
            // 
            this.tabProcesses.Controls.Add(this.checkTiming);
            this.tabProcesses.Controls.Add(this.lvProcesses);
            this.tabProcesses.Location = new System.Drawing.Point(4, 22);
            this.tabProcesses.Name = "tabProcesses";
            this.tabProcesses.Padding = new System.Windows.Forms.Padding(3);
            this.tabProcesses.Size = new System.Drawing.Size(796, 406);
            this.tabProcesses.TabIndex = 1;
            this.tabProcesses.Text = "Processes";
            this.tabProcesses.UseVisualStyleBackColor = true;
            // 
            // checkTiming
            // 
            this.checkTiming.AutoSize = true;
            this.checkTiming.Location = new System.Drawing.Point(6, 6);
            this.checkTiming.Name = "checkTiming";
            this.checkTiming.Size = new System.Drawing.Size(139, 17);
            this.checkTiming.TabIndex = 3;
            this.checkTiming.Text = "Show only timing entries";
            this.checkTiming.UseVisualStyleBackColor = true;
            this.checkTiming.CheckedChanged += new System.EventHandler(this.checkTiming_CheckedChanged);
            // 
            // lvProcesses
            // 
            this.lvProcesses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProcesses.Caption = false;
            this.lvProcesses.CaptionText = "";
            this.lvProcesses.FitLastColumn = true;
            this.lvProcesses.Header = true;
            this.lvProcesses.Location = new System.Drawing.Point(6, 29);
            this.lvProcesses.Name = "lvProcesses";
            this.lvProcesses.SelectParentOnCollapse = false;
            this.lvProcesses.ShowNodeIcon = false;
            this.lvProcesses.Size = new System.Drawing.Size(784, 361);
            this.lvProcesses.TabIndex = 2;
            this.ldProcesses.DataBufferSize = -1;
            this.ldProcesses.NodeEditMode = QuaneRaControls.EditMode.ColumnEdit;
            this.ldProcesses.ShowChildrensOfInvisibleNode = false;
            this.ldProcesses.SortingComparer = null;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(828, 471);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.menu);
            this.MainMenuStrip = this.menu;
            this.Name = "MainForm";
            this.Text = "Dorveren Repository Log Analyzer";
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabContent.ResumeLayout(false);
            this.tabProcesses.ResumeLayout(false);
            this.tabProcesses.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem itemAnalyze;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem itemExit;
        private QuaneRaControls.ListViewTree lvEntries;
        private QuaneRaControls.ListDocTree ldEntries;
        private System.Windows.Forms.ToolStripMenuItem columnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem itemComputer;
        private System.Windows.Forms.ToolStripMenuItem itemUser;
        private System.Windows.Forms.ToolStripMenuItem itemProcessName;
        private System.Windows.Forms.ToolStripMenuItem itemProcessID;
        private System.Windows.Forms.ToolStripMenuItem itemLogLevel;
        private System.Windows.Forms.ToolStripMenuItem itemLogID;
        private System.Windows.Forms.ToolStripMenuItem itemMessage;
        private System.Windows.Forms.ToolStripMenuItem itemTime;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabContent;
        private System.Windows.Forms.TabPage tabProcesses;
        private QuaneRaControls.ListViewTree lvProcesses;
        private QuaneRaControls.ListDocTree ldProcesses;
        private System.Windows.Forms.CheckBox checkTiming;
    }
}
