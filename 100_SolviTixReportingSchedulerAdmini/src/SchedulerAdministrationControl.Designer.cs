namespace SolviTix.Reporting.SchedulerAdministration
{
    partial class SchedulerAdministrationControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager( typeof( SchedulerAdministrationControl ) );
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.numericJobsTimeout = new System.Windows.Forms.NumericUpDown();
            this.numericConcurentJobsNum = new System.Windows.Forms.NumericUpDown();
            this.cbJobTimeout = new System.Windows.Forms.CheckBox();
            this.cbConcurentJobsNumber = new System.Windows.Forms.CheckBox();
            this.gbRunService = new System.Windows.Forms.GroupBox();
            this.lblRestart = new System.Windows.Forms.Label();
            this.lblRefresh = new System.Windows.Forms.Label();
            this.lblStop = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.tpConnections = new System.Windows.Forms.TabPage();
            this.lvtCatalogs = new QuaneRaControls.ListViewTree();
            this.lblConnections = new System.Windows.Forms.Label();
            this.tpJobsManagement = new System.Windows.Forms.TabPage();
            this.panelJobsManagement = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lvtJobs = new QuaneRaControls.ListViewTree();
            this.cbAutorefresh = new System.Windows.Forms.CheckBox();
            this.lblAutorefreshSeconds = new System.Windows.Forms.Label();
            this.numericAutorefres = new System.Windows.Forms.NumericUpDown();
            this.labelServiceNotRunning = new System.Windows.Forms.Label();
            this.ldtCatalogs = new QuaneRaControls.ListDocTree();
            this.ldtJobs = new QuaneRaControls.ListDocTree();
            this.tabControl.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.gbSettings.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.numericJobsTimeout ) ).BeginInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.numericConcurentJobsNum ) ).BeginInit();
            this.gbRunService.SuspendLayout();
            this.tpConnections.SuspendLayout();
            this.tpJobsManagement.SuspendLayout();
            this.panelJobsManagement.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.numericAutorefres ) ).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources( this.tabControl, "tabControl" );
            this.tabControl.Controls.Add( this.tpGeneral );
            this.tabControl.Controls.Add( this.tpConnections );
            this.tabControl.Controls.Add( this.tpJobsManagement );
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add( this.gbSettings );
            this.tpGeneral.Controls.Add( this.gbRunService );
            resources.ApplyResources( this.tpGeneral, "tpGeneral" );
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.UseVisualStyleBackColor = true;
            this.tpGeneral.Enter += new System.EventHandler( this.tpGeneral_Enter );
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add( this.lblMinutes );
            this.gbSettings.Controls.Add( this.numericJobsTimeout );
            this.gbSettings.Controls.Add( this.numericConcurentJobsNum );
            this.gbSettings.Controls.Add( this.cbJobTimeout );
            this.gbSettings.Controls.Add( this.cbConcurentJobsNumber );
            resources.ApplyResources( this.gbSettings, "gbSettings" );
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            // 
            // lblMinutes
            // 
            resources.ApplyResources( this.lblMinutes, "lblMinutes" );
            this.lblMinutes.Name = "lblMinutes";
            // 
            // numericJobsTimeout
            // 
            resources.ApplyResources( this.numericJobsTimeout, "numericJobsTimeout" );
            this.numericJobsTimeout.Maximum = new decimal( new int[] { 999, 0, 0, 0 } );
            this.numericJobsTimeout.Name = "numericJobsTimeout";
            this.numericJobsTimeout.Leave += new System.EventHandler( this.numericJobsTimeout_Leave );
            // 
            // numericConcurentJobsNum
            // 
            resources.ApplyResources( this.numericConcurentJobsNum, "numericConcurentJobsNum" );
            this.numericConcurentJobsNum.Maximum = new decimal( new int[] { 999, 0, 0, 0 } );
            this.numericConcurentJobsNum.Name = "numericConcurentJobsNum";
            this.numericConcurentJobsNum.Leave += new System.EventHandler( this.numericConcurentJobsNum_Leave );
            // 
            // cbJobTimeout
            // 
            resources.ApplyResources( this.cbJobTimeout, "cbJobTimeout" );
            this.cbJobTimeout.Name = "cbJobTimeout";
            this.cbJobTimeout.UseVisualStyleBackColor = true;
            this.cbJobTimeout.CheckedChanged += new System.EventHandler( this.cbJobTimeout_CheckedChanged );
            // 
            // cbConcurentJobsNumber
            // 
            resources.ApplyResources( this.cbConcurentJobsNumber, "cbConcurentJobsNumber" );
            this.cbConcurentJobsNumber.Name = "cbConcurentJobsNumber";
            this.cbConcurentJobsNumber.UseVisualStyleBackColor = true;
            this.cbConcurentJobsNumber.CheckedChanged += new System.EventHandler( this.cbConcurentJobsNumber_CheckedChanged );
            // 
            // gbRunService
            // 
            this.gbRunService.Controls.Add( this.lblRestart );
            this.gbRunService.Controls.Add( this.lblRefresh );
            this.gbRunService.Controls.Add( this.lblStop );
            this.gbRunService.Controls.Add( this.lblStart );
            this.gbRunService.Controls.Add( this.btnRestart );
            this.gbRunService.Controls.Add( this.btnRefresh );
            this.gbRunService.Controls.Add( this.btnStop );
            this.gbRunService.Controls.Add( this.btnStart );
            resources.ApplyResources( this.gbRunService, "gbRunService" );
            this.gbRunService.Name = "gbRunService";
            this.gbRunService.TabStop = false;
            // 
            // lblRestart
            // 
            resources.ApplyResources( this.lblRestart, "lblRestart" );
            this.lblRestart.Name = "lblRestart";
            // 
            // lblRefresh
            // 
            resources.ApplyResources( this.lblRefresh, "lblRefresh" );
            this.lblRefresh.Name = "lblRefresh";
            // 
            // lblStop
            // 
            resources.ApplyResources( this.lblStop, "lblStop" );
            this.lblStop.Name = "lblStop";
            // 
            // lblStart
            // 
            resources.ApplyResources( this.lblStart, "lblStart" );
            this.lblStart.Name = "lblStart";
            // 
            // btnRestart
            // 
            resources.ApplyResources( this.btnRestart, "btnRestart" );
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler( this.btnRestart_Click );
            // 
            // btnRefresh
            // 
            resources.ApplyResources( this.btnRefresh, "btnRefresh" );
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler( this.btnRefresh_Click );
            // 
            // btnStop
            // 
            resources.ApplyResources( this.btnStop, "btnStop" );
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler( this.btnStop_Click );
            // 
            // btnStart
            // 
            resources.ApplyResources( this.btnStart, "btnStart" );
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler( this.btnStart_Click );
            // 
            // tpConnections
            // 
            this.tpConnections.Controls.Add( this.lvtCatalogs );
            this.tpConnections.Controls.Add( this.lblConnections );
            resources.ApplyResources( this.tpConnections, "tpConnections" );
            this.tpConnections.Name = "tpConnections";
            this.tpConnections.UseVisualStyleBackColor = true;
            // 
            // lvtCatalogs
            // 
            resources.ApplyResources( this.lvtCatalogs, "lvtCatalogs" );
            this.lvtCatalogs.Caption = false;
            this.lvtCatalogs.CheckBoxes = true;
            this.lvtCatalogs.Header = true;
            this.lvtCatalogs.Name = "lvtCatalogs";
            this.lvtCatalogs.ShowNodeIcon = false;
            this.lvtCatalogs.NodeDeleting += new System.EventHandler<QuaneRaControls.ListControlDeletingEventArgs>( this.lvtCatalogs_NodeDeleting );
            this.lvtCatalogs.NodeDeleted += new System.EventHandler<QuaneRaControls.ListControlEventArgs>( this.lvtCatalogs_NodeDeleted );
            this.lvtCatalogs.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>( this.lvtCatalogs_SelectionChanged );
            this.lvtCatalogs.NodeCheckStateChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>( this.lvtCatalogs_NodeCheckStateChanged );
            this.lvtCatalogs.NodeDoubleClicked += new System.EventHandler<QuaneRaControls.ListControlEventArgs>( this.lvtCatalogs_NodeDoubleClicked );
            // 
            // lblConnections
            // 
            resources.ApplyResources( this.lblConnections, "lblConnections" );
            this.lblConnections.Name = "lblConnections";
            // 
            // tpJobsManagement
            // 
            this.tpJobsManagement.Controls.Add( this.panelJobsManagement );
            this.tpJobsManagement.Controls.Add( this.labelServiceNotRunning );
            resources.ApplyResources( this.tpJobsManagement, "tpJobsManagement" );
            this.tpJobsManagement.Name = "tpJobsManagement";
            this.tpJobsManagement.UseVisualStyleBackColor = true;
            this.tpJobsManagement.Enter += new System.EventHandler( this.tpJobsManagement_Enter );
            this.tpJobsManagement.Leave += new System.EventHandler( this.tpJobsManagement_Leave );
            // 
            // panelJobsManagement
            // 
            this.panelJobsManagement.Controls.Add( this.label1 );
            this.panelJobsManagement.Controls.Add( this.lvtJobs );
            this.panelJobsManagement.Controls.Add( this.cbAutorefresh );
            this.panelJobsManagement.Controls.Add( this.lblAutorefreshSeconds );
            this.panelJobsManagement.Controls.Add( this.numericAutorefres );
            resources.ApplyResources( this.panelJobsManagement, "panelJobsManagement" );
            this.panelJobsManagement.Name = "panelJobsManagement";
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // lvtJobs
            // 
            resources.ApplyResources( this.lvtJobs, "lvtJobs" );
            this.lvtJobs.Caption = false;
            this.lvtJobs.CheckBoxes = true;
            this.lvtJobs.Header = true;
            this.lvtJobs.Name = "lvtJobs";
            this.lvtJobs.ShowNodeIcon = false;
            // 
            // cbAutorefresh
            // 
            resources.ApplyResources( this.cbAutorefresh, "cbAutorefresh" );
            this.cbAutorefresh.Name = "cbAutorefresh";
            this.cbAutorefresh.UseVisualStyleBackColor = true;
            this.cbAutorefresh.CheckedChanged += new System.EventHandler( this.cbAutorefresh_CheckedChanged );
            // 
            // lblAutorefreshSeconds
            // 
            resources.ApplyResources( this.lblAutorefreshSeconds, "lblAutorefreshSeconds" );
            this.lblAutorefreshSeconds.Name = "lblAutorefreshSeconds";
            // 
            // numericAutorefres
            // 
            resources.ApplyResources( this.numericAutorefres, "numericAutorefres" );
            this.numericAutorefres.Name = "numericAutorefres";
            this.numericAutorefres.ValueChanged += new System.EventHandler( this.numericAutorefres_ValueChanged );
            // 
            // labelServiceNotRunning
            // 
            resources.ApplyResources( this.labelServiceNotRunning, "labelServiceNotRunning" );
            this.labelServiceNotRunning.Name = "labelServiceNotRunning";
            // 
            // ldtCatalogs
            // 
            this.ldtCatalogs.AllowNodeAdding = true;
            this.ldtCatalogs.AllowNodeDeleting = true;
            this.ldtCatalogs.AllowNodeDraggingOut = false;
            this.ldtCatalogs.AllowSubControls = true;
            this.ldtCatalogs.ContinueEditWhenInvalidate = false;
            this.ldtCatalogs.DataBufferSize = -1;
            this.ldtCatalogs.NodeEditMode = QuaneRaControls.EditMode.ColumnEdit;
            this.ldtCatalogs.ShowChildrensOfInvisibleNode = false;
            this.ldtCatalogs.SortingComparer = null;
            // 
            // ldtJobs
            // 
            this.ldtJobs.AllowNodeDraggingOut = false;
            this.ldtJobs.AllowSubControls = true;
            this.ldtJobs.ContinueEditWhenInvalidate = false;
            this.ldtJobs.DataBufferSize = -1;
            this.ldtJobs.ShowChildrensOfInvisibleNode = false;
            this.ldtJobs.SortColumnID = 0;
            this.ldtJobs.SortingComparer = null;
            this.ldtJobs.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            // 
            // SchedulerAdministrationControl
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.tabControl );
            this.Name = "SchedulerAdministrationControl";
            this.tabControl.ResumeLayout( false );
            this.tpGeneral.ResumeLayout( false );
            this.gbSettings.ResumeLayout( false );
            this.gbSettings.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.numericJobsTimeout ) ).EndInit();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.numericConcurentJobsNum ) ).EndInit();
            this.gbRunService.ResumeLayout( false );
            this.gbRunService.PerformLayout();
            this.tpConnections.ResumeLayout( false );
            this.tpConnections.PerformLayout();
            this.tpJobsManagement.ResumeLayout( false );
            this.tpJobsManagement.PerformLayout();
            this.panelJobsManagement.ResumeLayout( false );
            this.panelJobsManagement.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.numericAutorefres ) ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.NumericUpDown numericJobsTimeout;
        private System.Windows.Forms.NumericUpDown numericConcurentJobsNum;
        private System.Windows.Forms.CheckBox cbJobTimeout;
        private System.Windows.Forms.CheckBox cbConcurentJobsNumber;
        private System.Windows.Forms.GroupBox gbRunService;
        private System.Windows.Forms.Label lblRestart;
        private System.Windows.Forms.Label lblStop;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TabPage tpConnections;
        private QuaneRaControls.ListViewTree lvtCatalogs;
        private System.Windows.Forms.Label lblConnections;
        private QuaneRaControls.ListDocTree ldtCatalogs;
        private System.Windows.Forms.TabPage tpJobsManagement;
        private QuaneRaControls.ListViewTree lvtJobs;
        private System.Windows.Forms.Label lblAutorefreshSeconds;
        private System.Windows.Forms.NumericUpDown numericAutorefres;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbAutorefresh;
        private QuaneRaControls.ListDocTree ldtJobs;
        private System.Windows.Forms.Label lblRefresh;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.Label labelServiceNotRunning;
        private System.Windows.Forms.Panel panelJobsManagement;
    }
}
