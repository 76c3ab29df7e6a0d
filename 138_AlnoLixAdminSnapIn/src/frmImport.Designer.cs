namespace AlnoLix.Admin.SnapIn
{
    using System.Windows.Forms;

partial class frmImport
{
	/// <summary>
	/// Designer variable used to keep track of non-visual components.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	
	/// <summary>
	/// Disposes resources used by the form.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImport));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.StepSource_txtPath = new System.Windows.Forms.TextBox();
            this.pnlPicture = new System.Windows.Forms.Panel();
            this.picPicture = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.StepProgress_lblImport = new System.Windows.Forms.Label();
            this.StepProgress_pbarImport = new System.Windows.Forms.ProgressBar();
            this.StepProgress_lblDelete = new System.Windows.Forms.Label();
            this.StepProgress_pbarDelete = new System.Windows.Forms.ProgressBar();
            this.StepProgress_lblDescription = new System.Windows.Forms.Label();
            this.pnlSource = new System.Windows.Forms.Panel();
            this.StepSource_btnBrowse = new System.Windows.Forms.Button();
            this.StepSource_lblDescription = new System.Windows.Forms.Label();
            this.StepSource_lblPath = new System.Windows.Forms.Label();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.StepOptions_rdoDontPreserveSettings = new System.Windows.Forms.RadioButton();
            this.StepOptions_rdoPreserveSettings = new System.Windows.Forms.RadioButton();
            this.StepOptions_lblDescription = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.fileOpener = new System.Windows.Forms.OpenFileDialog();
            this.pnlOptions2 = new System.Windows.Forms.Panel();
            this.StepOptions2_cbReplaceDriver = new System.Windows.Forms.CheckBox();
            this.StepOptions2_rdoReplace = new System.Windows.Forms.RadioButton();
            this.StepOptions2_rdoMerge = new System.Windows.Forms.RadioButton();
            this.StepOptions2_lblDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pnlPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture)).BeginInit();
            this.pnlProgress.SuspendLayout();
            this.pnlSource.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlOptions2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // StepSource_txtPath
            // 
            this.errorProvider.SetIconAlignment(this.StepSource_txtPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("StepSource_txtPath.IconAlignment"))));
            resources.ApplyResources(this.StepSource_txtPath, "StepSource_txtPath");
            this.StepSource_txtPath.Name = "StepSource_txtPath";
            // 
            // pnlPicture
            // 
            this.pnlPicture.BackColor = System.Drawing.SystemColors.Control;
            this.pnlPicture.Controls.Add(this.picPicture);
            resources.ApplyResources(this.pnlPicture, "pnlPicture");
            this.pnlPicture.Name = "pnlPicture";
            // 
            // picPicture
            // 
            resources.ApplyResources(this.picPicture, "picPicture");
            this.picPicture.Name = "picPicture";
            this.picPicture.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.StepProgress_lblImport);
            this.pnlProgress.Controls.Add(this.StepProgress_pbarImport);
            this.pnlProgress.Controls.Add(this.StepProgress_lblDelete);
            this.pnlProgress.Controls.Add(this.StepProgress_pbarDelete);
            this.pnlProgress.Controls.Add(this.StepProgress_lblDescription);
            resources.ApplyResources(this.pnlProgress, "pnlProgress");
            this.pnlProgress.Name = "pnlProgress";
            // 
            // StepProgress_lblImport
            // 
            resources.ApplyResources(this.StepProgress_lblImport, "StepProgress_lblImport");
            this.StepProgress_lblImport.Name = "StepProgress_lblImport";
            // 
            // StepProgress_pbarImport
            // 
            resources.ApplyResources(this.StepProgress_pbarImport, "StepProgress_pbarImport");
            this.StepProgress_pbarImport.Name = "StepProgress_pbarImport";
            // 
            // StepProgress_lblDelete
            // 
            resources.ApplyResources(this.StepProgress_lblDelete, "StepProgress_lblDelete");
            this.StepProgress_lblDelete.Name = "StepProgress_lblDelete";
            // 
            // StepProgress_pbarDelete
            // 
            resources.ApplyResources(this.StepProgress_pbarDelete, "StepProgress_pbarDelete");
            this.StepProgress_pbarDelete.Name = "StepProgress_pbarDelete";
            // 
            // StepProgress_lblDescription
            // 
            resources.ApplyResources(this.StepProgress_lblDescription, "StepProgress_lblDescription");
            this.StepProgress_lblDescription.Name = "StepProgress_lblDescription";
            // 
            // pnlSource
            // 
            this.pnlSource.Controls.Add(this.StepSource_txtPath);
            this.pnlSource.Controls.Add(this.StepSource_btnBrowse);
            this.pnlSource.Controls.Add(this.StepSource_lblDescription);
            this.pnlSource.Controls.Add(this.StepSource_lblPath);
            resources.ApplyResources(this.pnlSource, "pnlSource");
            this.pnlSource.Name = "pnlSource";
            // 
            // StepSource_btnBrowse
            // 
            resources.ApplyResources(this.StepSource_btnBrowse, "StepSource_btnBrowse");
            this.StepSource_btnBrowse.Name = "StepSource_btnBrowse";
            // 
            // StepSource_lblDescription
            // 
            resources.ApplyResources(this.StepSource_lblDescription, "StepSource_lblDescription");
            this.StepSource_lblDescription.Name = "StepSource_lblDescription";
            // 
            // StepSource_lblPath
            // 
            resources.ApplyResources(this.StepSource_lblPath, "StepSource_lblPath");
            this.StepSource_lblPath.Name = "StepSource_lblPath";
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.StepOptions_rdoDontPreserveSettings);
            this.pnlOptions.Controls.Add(this.StepOptions_rdoPreserveSettings);
            this.pnlOptions.Controls.Add(this.StepOptions_lblDescription);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // StepOptions_rdoDontPreserveSettings
            // 
            resources.ApplyResources(this.StepOptions_rdoDontPreserveSettings, "StepOptions_rdoDontPreserveSettings");
            this.StepOptions_rdoDontPreserveSettings.Name = "StepOptions_rdoDontPreserveSettings";
            // 
            // StepOptions_rdoPreserveSettings
            // 
            resources.ApplyResources(this.StepOptions_rdoPreserveSettings, "StepOptions_rdoPreserveSettings");
            this.StepOptions_rdoPreserveSettings.Checked = true;
            this.StepOptions_rdoPreserveSettings.Name = "StepOptions_rdoPreserveSettings";
            this.StepOptions_rdoPreserveSettings.TabStop = true;
            // 
            // StepOptions_lblDescription
            // 
            resources.ApplyResources(this.StepOptions_lblDescription, "StepOptions_lblDescription");
            this.StepOptions_lblDescription.Name = "StepOptions_lblDescription";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.groupBox3);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnHelp);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // pnlOptions2
            // 
            this.pnlOptions2.Controls.Add(this.StepOptions2_cbReplaceDriver);
            this.pnlOptions2.Controls.Add(this.StepOptions2_rdoReplace);
            this.pnlOptions2.Controls.Add(this.StepOptions2_rdoMerge);
            this.pnlOptions2.Controls.Add(this.StepOptions2_lblDescription);
            resources.ApplyResources(this.pnlOptions2, "pnlOptions2");
            this.pnlOptions2.Name = "pnlOptions2";
            // 
            // StepOptions2_cbReplaceDriver
            // 
            resources.ApplyResources(this.StepOptions2_cbReplaceDriver, "StepOptions2_cbReplaceDriver");
            this.StepOptions2_cbReplaceDriver.Name = "StepOptions2_cbReplaceDriver";
            this.StepOptions2_cbReplaceDriver.UseVisualStyleBackColor = true;
            // 
            // StepOptions2_rdoReplace
            // 
            resources.ApplyResources(this.StepOptions2_rdoReplace, "StepOptions2_rdoReplace");
            this.StepOptions2_rdoReplace.Name = "StepOptions2_rdoReplace";
            // 
            // StepOptions2_rdoMerge
            // 
            resources.ApplyResources(this.StepOptions2_rdoMerge, "StepOptions2_rdoMerge");
            this.StepOptions2_rdoMerge.Checked = true;
            this.StepOptions2_rdoMerge.Name = "StepOptions2_rdoMerge";
            this.StepOptions2_rdoMerge.TabStop = true;
            this.StepOptions2_rdoMerge.CheckedChanged += new System.EventHandler(this.StepOptions2_rdoMerge_CheckedChanged);
            // 
            // StepOptions2_lblDescription
            // 
            resources.ApplyResources(this.StepOptions2_lblDescription, "StepOptions2_lblDescription");
            this.StepOptions2_lblDescription.Name = "StepOptions2_lblDescription";
            // 
            // frmImport
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pnlOptions2);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlPicture);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.pnlSource);
            this.Controls.Add(this.pnlOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmImport_Activated);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmImport_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.pnlPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPicture)).EndInit();
            this.pnlProgress.ResumeLayout(false);
            this.pnlSource.ResumeLayout(false);
            this.pnlSource.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlOptions2.ResumeLayout(false);
            this.ResumeLayout(false);
    }
    private GroupBox groupBox3;
    private Button btnNext;
    private Button btnBack;
    private ErrorProvider errorProvider;
    private Button btnHelp;
    private Button btnCancel;
    private Panel pnlProgress;
    private Label StepProgress_lblDescription;
    private TextBox StepSource_txtPath;
    private Panel pnlSource;
    private Button StepSource_btnBrowse;
    private Label StepSource_lblDescription;
    private Label StepSource_lblPath;
    private OpenFileDialog fileOpener;
    private Panel pnlOptions;
    private Label StepOptions_lblDescription;
    private RadioButton StepOptions_rdoPreserveSettings;
    private RadioButton StepOptions_rdoDontPreserveSettings;
    private Label StepProgress_lblDelete;
    private ProgressBar StepProgress_pbarDelete;
    private Label StepProgress_lblImport;
    private ProgressBar StepProgress_pbarImport;
    private Panel pnlButtons;
    private Panel pnlPicture;
    private PictureBox picPicture;
    private Panel pnlOptions2;
    private CheckBox StepOptions2_cbReplaceDriver;
    private RadioButton StepOptions2_rdoReplace;
    private RadioButton StepOptions2_rdoMerge;
    private Label StepOptions2_lblDescription;
}
}
