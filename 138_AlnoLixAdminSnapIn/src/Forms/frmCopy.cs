/*
 * Drives a step-by-step wizard that copies one repository's replicated content (core store data,
 * user-management data or all projects) into another connected repository picked from a tree.
 * Which of these is copied is chosen by the form constructor that is called; the nested Copy
 * subclass matching it builds the wizard's step list and fills the destination tree with eligible
 * targets. Each WizardStep shows itself by bringing its own panel to the front, because all step
 * panels are stacked at the same spot. Next validates the current step and either advances the
 * step index or, on the last step, runs Copy.Execute. Execute can save the destination's user
 * settings to a memory stream, run the transfer and then restore those settings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ironring.Management.MMC;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerLibrary;
using QuateTo.Resources;
using AlnoLix.Replication;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using AlnoLix.Tree;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn.Forms {
  /// <summary>
  /// Summary description for frmCopy.
  /// </summary>
  public class frmCopy : Form {
    #region Designer
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Button btnNext;
    private System.Windows.Forms.Button btnBack;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Panel pnlProgress;
    private System.Windows.Forms.Label StepProgress_lblDescription;
    private System.Windows.Forms.Panel pnlDestination;
    private System.Windows.Forms.Label StepDestination_lblDescription;
    private System.Windows.Forms.Label StepProgress_lblDeleteProgress;
    private System.Windows.Forms.Label StepProgress_lblCopyProgress;
    private System.Windows.Forms.Label StepDestination_lblAvailableCOS;
    private System.Windows.Forms.TreeView StepDestination_tvwDestination;
    private System.Windows.Forms.ProgressBar StepProgress_pbarCopyProgress;
    private System.Windows.Forms.ProgressBar StepProgress_pbarDeleteProgress;
    private System.Windows.Forms.ErrorProvider errorProvider;
    private System.Windows.Forms.Panel pnlOptions;
    private System.Windows.Forms.RadioButton StepOptions_rdoDontPreserveSettings;
    private System.Windows.Forms.RadioButton StepOptions_rdoPreserveSettings;
    private System.Windows.Forms.Label StepOptions_lblDescription;
    private System.Windows.Forms.Panel pnlPicture;
    private System.Windows.Forms.Panel pnlButtons;
    private System.Windows.Forms.PictureBox picPicture;
    #endregion

    #region Attributes
    /// <summary>
    /// Repository the wizard copies from; also used to leave the source out of the destination
    /// tree.
    /// </summary>
    private RepositoryNode m_refSourceRepositoryNode;
    /// <summary>
    /// Chooses which Copy subclass Copy.Factory builds, and so which data is copied.
    /// </summary>
    private ReplicationArea m_enmReplicationArea;
    /// <summary>
    /// Source connection; the Copy constructor reads its connection string and provider type, so it
    /// must be set before InitializeForm runs.
    /// </summary>
    private RepositoryConnection m_refRepositoryConnection;
    /// <summary>
    /// Strategy object that owns the wizard step list, the destination tree contents and the copy
    /// itself.
    /// </summary>
    private Copy m_refCopy;
    /// <summary>
    /// Zero-based index into m_refCopy.WizardSteps of the step on screen; kept between 0 and Count
    /// - 1 by Next and Back.
    /// </summary>
    private int m_intCurrentWizardStep;
    #endregion

    #region Constructor
    /// <summary>
    /// Core store copy started from a repository node; that node is both the source and the owner
    /// of the connection.
    /// </summary>
    public frmCopy(RepositoryNode repositoryNode) {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      m_refSourceRepositoryNode = repositoryNode;
      m_enmReplicationArea = ReplicationArea.ReplicateDWCore;
      m_refRepositoryConnection = repositoryNode.RepositoryConnectionManager;

      InitializeForm();
      LocalizeForm();
    }

    /// <summary>
    /// User-management copy; the source repository is the tag of the parent of the given node's MMC
    /// node.
    /// </summary>
    public frmCopy(SSONode2 ssoNode) {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // The 'as' cast yields null if the parent's tag is not a RepositoryNode, and the next line
      // dereferences the result.
      m_refSourceRepositoryNode = ssoNode.MMCBaseNode.ParentNode.Tag as RepositoryNode;
      m_enmReplicationArea = ReplicationArea.ReplicateSSO;
      m_refRepositoryConnection = m_refSourceRepositoryNode.RepositoryConnectionManager;

      InitializeForm();
      LocalizeForm();
    }

    /// <summary>
    /// Copy of all projects; the source repository is taken from the parent of the projects node,
    /// as in the constructor above.
    /// </summary>
    public frmCopy(ProjectsNode projectsNode) {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      m_refSourceRepositoryNode = projectsNode.MMCNode.ParentNode.Tag as RepositoryNode;
      m_enmReplicationArea = ReplicationArea.ReplicateObject;
      m_refRepositoryConnection = m_refSourceRepositoryNode.RepositoryConnectionManager;

      InitializeForm();
      LocalizeForm();
    }

    /// <summary>
    /// Lays out the panels, builds the Copy strategy (steps and destination tree) and shows the
    /// first step; needs the three fields set by the constructor.
    /// </summary>
    private void InitializeForm() {
      SetFormLayout();

      // Load Picture
      picPicture.Image = ImageManager.Singleton.GetImage(SpecialImages.RepositoryWizard);

      pnlDestination.BringToFront();
      // Set the imagelist to treeview
      StepDestination_tvwDestination.ImageList = ImageManager.Singleton.ImageList;
      // Factory both builds the steps and fills StepDestination_tvwDestination, so the tree's
      // ImageList is assigned just above, before nodes are added.
      this.m_refCopy = Copy.Factory(this.m_enmReplicationArea, this);

      // Initialize progress Step properties
      StepProgress_lblCopyProgress.Visible = false;
      // The progress bars stay hidden until the user presses Finish, so the last step first shows
      // only its description.
      StepProgress_pbarCopyProgress.Visible = false;
      StepProgress_lblDeleteProgress.Visible = false;
      StepProgress_pbarDeleteProgress.Visible = false;

      // m_intCurrentWizardStep is still 0 here, so the destination step is shown first.
      ShowStep();
    }

    /// <summary>
    /// Sizes the client area to fit the picture panel beside one step panel, above the button
    /// strip.
    /// </summary>
    private void SetFormLayout() {
      // For example, a picture panel 160 wide by 300 high, a step panel 340 wide and a button
      // strip 50 high give a 500 x 350 client area.
      this.ClientSize = new System.Drawing.Size(this.pnlPicture.Width + this.pnlDestination.Width, this.pnlPicture.Height + this.pnlButtons.Height);

      this.pnlPicture.Location = new System.Drawing.Point(0, 0);
      // The options and progress panels are placed at this same location, so only the panel
      // brought to the front is seen.
      this.pnlDestination.Location = new System.Drawing.Point(this.pnlPicture.Width, this.pnlPicture.Top);
      this.pnlOptions.Location = this.pnlDestination.Location;
      this.pnlProgress.Location = this.pnlDestination.Location;
      this.pnlButtons.Left = this.pnlPicture.Left;
      this.pnlButtons.Top = this.pnlPicture.Height;
      this.pnlButtons.Width = this.Width;
      this.pnlDestination.BringToFront();
    }

    /// <summary>
    /// Runs after InitializeForm, so it overwrites the Next text ShowStep set; step 0 is never the
    /// last step (there are at least two steps), so "Next &gt;" is right here.
    /// </summary>
    private void LocalizeForm() {
      btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
      btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " > ";
      btnBack.Text = " < " + StringResource.Singleton.GetString("Btn_Back");
      btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
    }

    /// <summary>
    /// Handles Next and Finish; the busy state is reset in finally even when the step is invalid or
    /// the copy throws.
    /// </summary>
    private void Next() {
      try {
        DWFormsUtilities.SetClientBusy();

        // An invalid step keeps the wizard where it is; the step has already put its error on the
        // error provider.
        if (GetCurrentWizardStep().ValidateStep() == false) {
          return;
        }

        // Check if the current screen displayed is the last one.
        if (this.m_intCurrentWizardStep + 1 < this.m_refCopy.WizardSteps.Count) {
          // Example: with three steps, at index 1 the test 2 < 3 passes and index 2 (progress) is
          // shown; at index 2 the test 3 < 3 fails, so the copy starts.
          m_intCurrentWizardStep++;
          ShowStep();
        }
        else {
          //Show Progress Bars
          StepProgress_lblCopyProgress.Visible = true;
          StepProgress_pbarCopyProgress.Visible = true;
          StepProgress_lblDeleteProgress.Visible = true;
          StepProgress_pbarDeleteProgress.Visible = true;
          // Repaints the now-visible progress bars before Execute does its long-running transfer.
          this.Update();

          //Start Copy operation
          this.m_refCopy.Execute();
        }
      }
      finally {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Goes back one step; at index 0 it stays put but still redraws the step.
    /// </summary>
    private void Back() {
      try {
        DWFormsUtilities.SetClientBusy();

        // Keeps the index from going below zero.
        if (this.m_intCurrentWizardStep - 1 >= 0) {
          m_intCurrentWizardStep--;
        }

        ShowStep();
      }
      finally {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Refreshes the buttons and the title and brings the current step's panel forward; call it
    /// after every change to m_intCurrentWizardStep.
    /// </summary>
    private void ShowStep() {
      // Back is only possible after the first step.
      btnBack.Enabled = m_intCurrentWizardStep > 0;

      // Set up Next button text according to actual Step being showed.
      if (this.m_refCopy.WizardSteps.Count - 1 == m_intCurrentWizardStep) {
        btnNext.Text = StringResource.Singleton.GetString("Btn_Finish");
      }
      else {
        btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
      }

      // Hide invisible Steps
      DisableInvisibleSteps();

      // ShowMe sets the title and brings its panel to the front; DisableInvisibleSteps has already
      // made it the only enabled panel.
      GetCurrentWizardStep().ShowMe();
    }

    // Iterates on all existing Steps to disable the invisible ones
    private void DisableInvisibleSteps() {
      // Only the current step's panel is enabled, so hidden panels behind it cannot take input or
      // focus.
      for (int intCounter = 0; intCounter < m_refCopy.m_alstWizardSteps.Count; intCounter++) {
        if (intCounter == m_intCurrentWizardStep) {
          (m_refCopy.m_alstWizardSteps[intCounter] as WizardStep).Enabled = true;
        }
        else {
          (m_refCopy.m_alstWizardSteps[intCounter] as WizardStep).Enabled = false;
        }
      }
    }

    private void Cancel() {
    }

    private void Help() {
    }

    /// <summary>
    /// Casts the ArrayList entry to the base step type; every entry is added by the Copy
    /// constructor.
    /// </summary>
    private WizardStep GetCurrentWizardStep() {
      return (this.m_refCopy.WizardSteps[this.m_intCurrentWizardStep] as WizardStep);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCopy));
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.btnNext = new System.Windows.Forms.Button();
      this.btnBack = new System.Windows.Forms.Button();
      this.pnlPicture = new System.Windows.Forms.Panel();
      this.picPicture = new System.Windows.Forms.PictureBox();
      this.btnHelp = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.pnlProgress = new System.Windows.Forms.Panel();
      this.StepProgress_lblCopyProgress = new System.Windows.Forms.Label();
      this.StepProgress_pbarCopyProgress = new System.Windows.Forms.ProgressBar();
      this.StepProgress_lblDeleteProgress = new System.Windows.Forms.Label();
      this.StepProgress_pbarDeleteProgress = new System.Windows.Forms.ProgressBar();
      this.StepProgress_lblDescription = new System.Windows.Forms.Label();
      this.pnlDestination = new System.Windows.Forms.Panel();
      this.StepDestination_lblDescription = new System.Windows.Forms.Label();
      this.StepDestination_tvwDestination = new System.Windows.Forms.TreeView();
      this.StepDestination_lblAvailableCOS = new System.Windows.Forms.Label();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.pnlOptions = new System.Windows.Forms.Panel();
      this.StepOptions_rdoDontPreserveSettings = new System.Windows.Forms.RadioButton();
      this.StepOptions_rdoPreserveSettings = new System.Windows.Forms.RadioButton();
      this.StepOptions_lblDescription = new System.Windows.Forms.Label();
      this.pnlButtons = new System.Windows.Forms.Panel();
      this.pnlPicture.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picPicture)).BeginInit();
      this.pnlProgress.SuspendLayout();
      this.pnlDestination.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.pnlOptions.SuspendLayout();
      this.pnlButtons.SuspendLayout();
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
      this.pnlProgress.Controls.Add(this.StepProgress_lblCopyProgress);
      this.pnlProgress.Controls.Add(this.StepProgress_pbarCopyProgress);
      this.pnlProgress.Controls.Add(this.StepProgress_lblDeleteProgress);
      this.pnlProgress.Controls.Add(this.StepProgress_pbarDeleteProgress);
      this.pnlProgress.Controls.Add(this.StepProgress_lblDescription);
      resources.ApplyResources(this.pnlProgress, "pnlProgress");
      this.pnlProgress.Name = "pnlProgress";
      // 
      // StepProgress_lblCopyProgress
      // 
      resources.ApplyResources(this.StepProgress_lblCopyProgress, "StepProgress_lblCopyProgress");
      this.StepProgress_lblCopyProgress.Name = "StepProgress_lblCopyProgress";
      // 
      // StepProgress_pbarCopyProgress
      // 
      resources.ApplyResources(this.StepProgress_pbarCopyProgress, "StepProgress_pbarCopyProgress");
      this.StepProgress_pbarCopyProgress.Name = "StepProgress_pbarCopyProgress";
      // 
      // StepProgress_lblDeleteProgress
      // 
      resources.ApplyResources(this.StepProgress_lblDeleteProgress, "StepProgress_lblDeleteProgress");
      this.StepProgress_lblDeleteProgress.Name = "StepProgress_lblDeleteProgress";
      // 
      // StepProgress_pbarDeleteProgress
      // 
      resources.ApplyResources(this.StepProgress_pbarDeleteProgress, "StepProgress_pbarDeleteProgress");
      this.StepProgress_pbarDeleteProgress.Name = "StepProgress_pbarDeleteProgress";
      // 
      // StepProgress_lblDescription
      // 
      resources.ApplyResources(this.StepProgress_lblDescription, "StepProgress_lblDescription");
      this.StepProgress_lblDescription.Name = "StepProgress_lblDescription";
      // 
      // pnlDestination
      // 
      this.pnlDestination.Controls.Add(this.StepDestination_lblDescription);
      this.pnlDestination.Controls.Add(this.StepDestination_tvwDestination);
      this.pnlDestination.Controls.Add(this.StepDestination_lblAvailableCOS);
      resources.ApplyResources(this.pnlDestination, "pnlDestination");
      this.pnlDestination.Name = "pnlDestination";
      // 
      // StepDestination_lblDescription
      // 
      resources.ApplyResources(this.StepDestination_lblDescription, "StepDestination_lblDescription");
      this.StepDestination_lblDescription.Name = "StepDestination_lblDescription";
      // 
      // StepDestination_tvwDestination
      // 
      this.StepDestination_tvwDestination.FullRowSelect = true;
      this.StepDestination_tvwDestination.HideSelection = false;
      resources.ApplyResources(this.StepDestination_tvwDestination, "StepDestination_tvwDestination");
      this.StepDestination_tvwDestination.ItemHeight = 16;
      this.StepDestination_tvwDestination.Name = "StepDestination_tvwDestination";
      // 
      // StepDestination_lblAvailableCOS
      // 
      resources.ApplyResources(this.StepDestination_lblAvailableCOS, "StepDestination_lblAvailableCOS");
      this.StepDestination_lblAvailableCOS.Name = "StepDestination_lblAvailableCOS";
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      resources.ApplyResources(this.errorProvider, "errorProvider");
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
      this.pnlButtons.Controls.Add(this.btnNext);
      this.pnlButtons.Controls.Add(this.btnBack);
      this.pnlButtons.Controls.Add(this.btnHelp);
      resources.ApplyResources(this.pnlButtons, "pnlButtons");
      this.pnlButtons.Name = "pnlButtons";
      // 
      // frmCopy
      // 
      this.AcceptButton = this.btnNext;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.pnlButtons);
      this.Controls.Add(this.pnlPicture);
      this.Controls.Add(this.pnlDestination);
      this.Controls.Add(this.pnlProgress);
      this.Controls.Add(this.pnlOptions);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmCopy";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Activated += new System.EventHandler(this.frmCopy_Activated);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmCopy_HelpRequested);
      this.pnlPicture.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.picPicture)).EndInit();
      this.pnlProgress.ResumeLayout(false);
      this.pnlDestination.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.pnlOptions.ResumeLayout(false);
      this.pnlButtons.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion

    #region Event handling
    #region Form Events
    /// <summary>
    /// Each time the form is activated, focus goes to Next, which is also the form's AcceptButton.
    /// </summary>
    private void frmCopy_Activated(object sender, System.EventArgs e) {
      btnNext.Focus();
    }

    #region Button events
    private void btnHelp_Click(object sender, System.EventArgs e) {
      this.m_refCopy.ShowHelp();
    }

    private void btnBack_Click(object sender, System.EventArgs e) {
      Back();
    }

    private void btnNext_Click(object sender, System.EventArgs e) {
      Next();
    }

    /// <summary>
    /// btnCancel is also the CancelButton, so Escape closes the wizard the same way.
    /// </summary>
    private void btnCancel_Click(object sender, System.EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void frmCopy_HelpRequested(object sender, HelpEventArgs hlpevent) {
      this.m_refCopy.ShowHelp();
    }
    #endregion        
    #endregion
    #endregion

    /// <summary>
    /// One wizard page. Each subclass binds to one panel of m_frmDialog: Enabled maps to that
    /// panel, ShowMe brings it forward, and ValidateStep gates the Next button.
    /// </summary>
    private abstract class WizardStep {
      #region Attributes
      /// <summary>
      /// Form that owns the step's panel; set by each subclass constructor.
      /// </summary>
      protected frmCopy m_frmDialog;
      #endregion

      public abstract bool ValidateStep();

      public abstract void SetDialogTitle();

      public abstract bool Enabled { get; set; }

      public abstract void ShowMe();
    }

    #region DestinationWizardStep

    /// <summary>
    /// Step where the user picks the destination repository from the tree built by
    /// Copy.CreateCommonObjectStoreTree.
    /// </summary>
    private class DestinationWizardStep : WizardStep {
      #region Attributes
      protected string m_strDefaultFileName = string.Empty;
      #endregion

      #region Constructor
      public DestinationWizardStep(frmCopy form) {
        m_frmDialog = form;
      }
      #endregion

      #region Methods
      /// <summary>
      /// Clears any earlier error first, so a valid choice removes a message left by a failed try.
      /// </summary>
      public override bool ValidateStep() {
        m_frmDialog.errorProvider.SetError(m_frmDialog.StepDestination_tvwDestination, string.Empty);

        // Nothing selected gives the same message as picking a grouping node.
        if (m_frmDialog.StepDestination_tvwDestination.SelectedNode == null) {
          m_frmDialog.errorProvider.SetError(m_frmDialog.StepDestination_tvwDestination, StringResource.Singleton.GetString("Msg_Error_Select_COS_Destination"));
          return false;
        }

        // Only leaf nodes carry a RepositoryNode tag; the user, machine and enterprise grouping
        // nodes have a null tag and fail here.
        if (!(m_frmDialog.StepDestination_tvwDestination.SelectedNode.Tag is RepositoryNode)) {
          m_frmDialog.errorProvider.SetError(m_frmDialog.StepDestination_tvwDestination, StringResource.Singleton.GetString("Msg_Error_Select_COS_Destination"));
          return false;
        }

        return true;
      }

      public override void SetDialogTitle() {
        m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Replication_Specify_Destination");
      }

      /// <summary>
      /// Called from frmCopy.ShowStep whenever this step becomes current, including on Back.
      /// </summary>
      public override void ShowMe() {
        SetDialogTitle();
        // Bring pnlDestination to the front
        this.m_frmDialog.pnlDestination.BringToFront();
        m_frmDialog.errorProvider.SetError(m_frmDialog.StepDestination_tvwDestination, string.Empty);

        // Display a Message To indicate the user that there are no valid destination COS
        if (this.m_frmDialog.m_refCopy.ValidCosDestinationCount == 0) {
          // Shown when CreateSubTreeObjects found no eligible repository in any scope.
          m_frmDialog.errorProvider.SetError(m_frmDialog.StepDestination_tvwDestination, StringResource.Singleton.GetString("Err_CopyWizard_StepSelectDestination_NoDestinationCosAvailable"));
          // Nothing in this class enables Next again once it is disabled here.
          m_frmDialog.btnNext.Enabled = false;
        }
      }
      #endregion

      #region Properties
      public override bool Enabled {
        get { return m_frmDialog.pnlDestination.Enabled; }
        set { m_frmDialog.pnlDestination.Enabled = value; }
      }
      #endregion
    }
    #endregion

    #region OptionsWizardStep

    /// <summary>
    /// Lets the user choose whether the destination's user settings survive the copy; Execute reads
    /// StepOptions_rdoPreserveSettings, which starts out checked.
    /// </summary>
    private class OptionsWizardStep : WizardStep {
      #region Constructor
      public OptionsWizardStep(frmCopy wizardDialog) {
        m_frmDialog = wizardDialog;
      }
      #endregion


      #region Methods
      /// <summary>
      /// Either radio button is a valid choice, so this step never blocks Next.
      /// </summary>
      public override bool ValidateStep() {
        return true;
      }

      public override void SetDialogTitle() {
        m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Options");
      }
      #endregion

      #region Properties
      public override bool Enabled {
        get {
          return m_frmDialog.pnlOptions.Enabled;
        }
        set {
          m_frmDialog.pnlOptions.Enabled = value;
        }
      }
      #endregion

      public override void ShowMe() {
        SetDialogTitle();

        // Bring pnlOptions to the front
        m_frmDialog.pnlOptions.BringToFront();
      }
    }
    #endregion

    #region ProgressWizardStep
    /// <summary>
    /// Final step; its Next button reads Finish, and pressing it makes frmCopy.Next call
    /// Copy.Execute instead of advancing.
    /// </summary>
    private class ProgressWizardStep : WizardStep {
      #region Constructor
      public ProgressWizardStep(frmCopy wizardDialog) {
        m_frmDialog = wizardDialog;
      }
      #endregion

      #region Methods
      public override bool ValidateStep() {
        return true;
      }

      /// <summary>
      /// The title depends on what is copied, so it comes from the Copy subclass.
      /// </summary>
      public override void SetDialogTitle() {
        m_frmDialog.m_refCopy.SetDialogTitle();
      }

      #endregion

      #region Properties
      public override bool Enabled {
        get {
          return m_frmDialog.pnlProgress.Enabled;
        }
        set {
          m_frmDialog.pnlProgress.Enabled = value;
        }
      }
      #endregion

      /// <summary>
      /// Shown before the copy starts, including after Back and Next again, so the bars are reset
      /// to zero here.
      /// </summary>
      public override void ShowMe() {
        SetDialogTitle();

        // Setting Value to 0 is valid because ProgressBar.Minimum keeps its default of 0 in this
        // form.
        m_frmDialog.StepProgress_pbarDeleteProgress.Value = 0;
        m_frmDialog.StepProgress_pbarCopyProgress.Value = 0;

        // Bring pnlProgress to the front
        m_frmDialog.pnlProgress.BringToFront();
      }
    }
    #endregion

    #region Copy
    /// <summary>
    /// Base strategy for one kind of copy. It owns the step list, fills the destination tree and
    /// counts valid targets, and runs the transfer; subclasses give the title, help topic,
    /// permission test and replication area.
    /// </summary>
    private abstract class Copy {
      #region Attributes

      /// <summary>
      /// Wizard steps in display order: destination, then options unless this is an SSOCopy, then
      /// progress.
      /// </summary>
      public ArrayList m_alstWizardSteps = new ArrayList();
      /// <summary>
      /// Number of destination leaf nodes added across all three scope groups;
      /// DestinationWizardStep disables Next when it is 0.
      /// </summary>
      protected int m_intValidConnectedCosCount = 0;
      protected frmCopy m_frmCopy;
      protected string m_strSourceConnectionString;
      protected DatabaseProviderType m_enmSourceDatabaseProviderType;
      protected RepositoryNode m_refDestinationRepositoryNode;

      #endregion
      #region Factory
      /// <summary>
      /// Builds the subclass for the area and then calls Init to fill the destination tree; any
      /// other area throws DWCoreException.
      /// </summary>
      public static Copy Factory(ReplicationArea replicationArea, frmCopy wizardForm) {
        switch (replicationArea) {
          case ReplicationArea.ReplicateSSO:
            SSOCopy ssoCopy = new SSOCopy(wizardForm);
            // Init runs after the constructor has finished, so the tree and the destination count
            // exist before InitializeForm calls ShowStep.
            ssoCopy.Init(wizardForm);
            return ssoCopy;

          case ReplicationArea.ReplicateObject:
            ProjectsCopy projectsCopy = new ProjectsCopy(wizardForm);
            projectsCopy.Init(wizardForm);
            return projectsCopy;

          case ReplicationArea.ReplicateDWCore:
            CommonObjectStoreCopy commonObjectStoreCopy = new CommonObjectStoreCopy(wizardForm);
            commonObjectStoreCopy.Init(wizardForm);
            return commonObjectStoreCopy;

          default:
            throw new DWCoreException(StringResource.Singleton.GetString("Msg_Error_ReplicationArea_Invalid"));
        }
      }
      #endregion
      /// <summary>
      /// Holds the destination's exported user settings between CopyDestinationUserSettingsToMemory
      /// and CopyDestinationUserSettingsFromMemory.
      /// </summary>
      protected  MemoryStream m_refMemoryStream = new MemoryStream();

      #region Constructor
      /// <summary>
      /// Reads the source connection from the form, so frmCopy.m_refRepositoryConnection must
      /// already be set.
      /// </summary>
      public Copy(frmCopy wizardForm) {
        m_frmCopy = wizardForm;
        m_strSourceConnectionString = m_frmCopy.m_refRepositoryConnection.ConnectionString;
        m_enmSourceDatabaseProviderType = m_frmCopy.m_refRepositoryConnection.DatabaseProviderType;

        // Localize calls the virtual LocalizeStepOptions, so from this base constructor the
        // subclass override runs.
        Localize(wizardForm);

        ///Step Destination
        m_alstWizardSteps.Add(new DestinationWizardStep(wizardForm));

        ///Step Options
        if (this is SSOCopy) {
          // SSO copies skip the options step, so the panel is hidden and the list has only two
          // steps.
          m_frmCopy.pnlOptions.Visible = false;
        }
        else {
          // For the other copy kinds the list has three steps, so the progress step is at index 2.
          m_alstWizardSteps.Add(new OptionsWizardStep(wizardForm));
        }

        ///Step Progress
        m_alstWizardSteps.Add(new ProgressWizardStep(wizardForm));
      }

      /// <summary>
      /// Fills the destination tree and, as a side effect, sets m_intValidConnectedCosCount.
      /// </summary>
      public void Init(frmCopy wizardForm) {
        CreateCommonObjectStoreTree(wizardForm.StepDestination_tvwDestination);
      }
      #endregion

      #region Localization
      /// <summary>
      /// Sets the step description labels; the option texts are left to the overridable
      /// LocalizeStepOptions.
      /// </summary>
      private void Localize(frmCopy form) {
        // Select Destination
        form.StepDestination_lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Destination");

        // Options
        LocalizeStepOptions(form);

        // Progress
        form.StepProgress_lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish");
      }

      /// <summary>
      /// Texts for the preserve-settings question and its two radio buttons; SSOCopy overrides this
      /// with an empty body.
      /// </summary>
      protected virtual void LocalizeStepOptions(frmCopy form) {
        form.StepOptions_lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_SaveUserSettings");
        form.StepOptions_rdoPreserveSettings.Text = StringResource.Singleton.GetString("Cap_Replication_SaveUserYes");
        form.StepOptions_rdoDontPreserveSettings.Text = StringResource.Singleton.GetString("Cap_Replication_SaveUserNo");
      }
      #endregion

      #region Methods
      /// <summary>
      /// Copies the given area from the source connection to m_refDestinationRepositoryNode in one
      /// transaction; returns true on commit, false after showing the error and rolling back.
      /// </summary>
      protected bool CopyToDestination(ReplicationArea replicationArea) {
        ContentReplication contentReplication = null;

        try {
          //Creates an instance of the advanced replication class, with source and destination connections
          contentReplication = new ContentReplication(m_strSourceConnectionString, m_enmSourceDatabaseProviderType, 
                                                      m_refDestinationRepositoryNode.RepositoryConnectionManager.ConnectionString, 
                                                      m_refDestinationRepositoryNode.RepositoryConnectionManager.DatabaseProviderType, 
                                                      replicationArea);

          // Progress events drive the two progress bars through OnTransferProgress while Transfer
          // runs.
          contentReplication.OnTransferProgress += new ReplicationBase.TransferProgress(this.OnTransferProgress);

          // Transfer and commit happen inside this transaction; any exception before the commit
          // leads to the rollback in the catch block.
          contentReplication.BeginTransaction();

          contentReplication.Transfer();

          contentReplication.CommitTransaction();

          //We return a DialogResult Ok in order to close the form.
          m_frmCopy.DialogResult = DialogResult.OK;

          // Reached only after CommitTransaction has succeeded.
          return true;
        }
        catch(Exception ex) {
          // DWCoreException is shown to the user but not written to the log; every other exception
          // is logged too.
          if (!(ex is DWCoreException)) {
            LOG.WriteError(ex);
          }

          CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, null);
          // Null if the ContentReplication constructor itself threw; a failing rollback is only
          // logged so that the first error stays the one reported.
          if (contentReplication != null) {
            try {
              contentReplication.RollbackTransaction();
            }
            catch (Exception ex2) {
              if (!(ex2 is DWCoreException)) {
                LOG.WriteError(ex2);
              }
            }
          }
        }
        finally {
          // Disposes on every path, success or failure.
          if (contentReplication != null) {
            contentReplication.Dispose();
          }
        }

        // Reached only after a caught exception.
        return false;
      }

      /// <summary>
      /// Runs the copy after Finish; the selected node was already checked to carry a
      /// RepositoryNode by DestinationWizardStep.ValidateStep.
      /// </summary>
      public void Execute() {
        // Stored in a field because CopyToDestination and both settings methods read the
        // destination from it.
        m_refDestinationRepositoryNode = this.m_frmCopy.StepDestination_tvwDestination.SelectedNode.Tag as RepositoryNode;

        // If the items don't need to preserve user settings, CopyDestinationUserSettings method doesn't do anything
        if ( !(this is SSOCopy) && m_frmCopy.StepOptions_rdoPreserveSettings.Checked) {
          // The && chain stops at the first failure: settings are exported, then the data is
          // copied, then the settings are imported back; if the export fails nothing is copied.
          if (CopyDestinationUserSettingsToMemory() && CopyToDestination() && CopyDestinationUserSettingsFromMemory()) {
            CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, StringResource.Singleton.GetString("Msg_CopyFinishedSuccessfully"), m_frmCopy.Icon);
            m_frmCopy.Close();
          }
        }
        else {
          // SSO copies, and copies with "don't preserve" chosen, only transfer the data.
          if (CopyToDestination()) {
            CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, StringResource.Singleton.GetString("Msg_CopyFinishedSuccessfully"), m_frmCopy.Icon);
            m_frmCopy.Close();
          }
        }

        // Refresh connection
        m_refDestinationRepositoryNode.ConnectDisconnect();
        // These two calls run whether the copy succeeded or failed.
        m_refDestinationRepositoryNode.ConnectDisconnect();
      }

      public ArrayList WizardSteps {
        get { return this.m_alstWizardSteps; }
      }

      /// <summary>
      /// Exports the destination repository's user settings into m_refMemoryStream so they can be
      /// put back after the copy; returns false if settings are not checked in or the export fails.
      /// </summary>
      protected bool CopyDestinationUserSettingsToMemory() {
        PermissionAndSettingsReplication customerPreferencesReplication = null;
        try {
          // IsCheckedIn shows its own warning and closes the form when it returns false, so this
          // method then just returns false.
          if (IsCheckedIn()) {
            // The destination acts as the source of this export; no target connection is given
            // because the data goes to a stream.
            customerPreferencesReplication = new PermissionAndSettingsReplication(
                                                        m_refDestinationRepositoryNode.RepositoryConnectionManager.ConnectionString,
                                                        m_refDestinationRepositoryNode.RepositoryConnectionManager.DatabaseProviderType,
                                                        null,
                                                        default(DatabaseProviderType));
            customerPreferencesReplication.SourceSettingChecked = true;
            customerPreferencesReplication.TargetSettingChecked = true;

            // Save customer preferences to a stream
            customerPreferencesReplication.BeginTransaction();
            customerPreferencesReplication.Export(m_refMemoryStream);
            customerPreferencesReplication.CommitTransaction();

            // Returns true only when the export was committed.
            return true;
          }
        }
        catch (Exception ex) {
          if (!(ex is DWCoreException)) {
            LOG.WriteError(ex);
          }

          CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, null);
          // Null when the exception came from IsCheckedIn or from this constructor, so there is
          // nothing to roll back.
          if (customerPreferencesReplication != null) {
            customerPreferencesReplication.RollbackTransaction();
          }
          m_frmCopy.Close();
        }

        // Reached when settings are not checked in or after a caught exception.
        return false;
      }

      /// <summary>
      /// Imports the settings saved by CopyDestinationUserSettingsToMemory into the destination,
      /// which now acts as the target.
      /// </summary>
      protected bool CopyDestinationUserSettingsFromMemory() {
        // Created outside the try, so an exception from this constructor reaches the caller
        // instead of the catch below.
        PermissionAndSettingsReplication customerPreferencesReplication = new PermissionAndSettingsReplication(null,
                                                                                                                default(DatabaseProviderType),
                                                                                                                m_refDestinationRepositoryNode.RepositoryConnectionManager.ConnectionString, 
                                                                                                                m_refDestinationRepositoryNode.RepositoryConnectionManager.DatabaseProviderType);
        customerPreferencesReplication.TargetSettingChecked = true;
        customerPreferencesReplication.SourceSettingChecked = true;

        try {
          // Restore customer preferences from a stream
          m_refMemoryStream.Position = 0;
          // The stream was rewound to the start just above, since the export left its position at
          // the end of the written data.
          customerPreferencesReplication.BeginTransaction();
          customerPreferencesReplication.Import(m_refMemoryStream);
          customerPreferencesReplication.CommitTransaction();
          return true;
        }
        catch (Exception ex) {
          if (!(ex is DWCoreException)) {
            LOG.WriteError(ex);
          }

          CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, null);
          customerPreferencesReplication.RollbackTransaction();
          m_frmCopy.Close();
        }

        return false;
      }

      /// <summary>
      /// Checks that settings are checked in on the source and then on the destination; on either
      /// failure it warns, closes the form and returns false.
      /// </summary>
      protected bool IsCheckedIn() {
        PermissionAndSettingsReplication customerPreferencesReplication = new PermissionAndSettingsReplication(m_strSourceConnectionString,
                                                                                                                        m_enmSourceDatabaseProviderType,
                                                                                                                        m_refDestinationRepositoryNode.RepositoryConnectionManager.ConnectionString,
                                                                                                                        m_refDestinationRepositoryNode.RepositoryConnectionManager.DatabaseProviderType);
        try {
          // The source is tested first, so when neither side is checked in only the source message
          // is shown.
          if (customerPreferencesReplication.SourceSettingsCheckedIn() == false) {
            //the Copy wizard will not be available until the Setting are checked in
            throw new SourceSettingsNotCheckedInException();
          }
          else if (customerPreferencesReplication.TargetSettingsCheckedIn() == false) {
            throw new TargetSettingsNotCheckedInException();
          }
        }
        catch (SourceSettingsNotCheckedInException ex) {
          // Both cases are handled the same way; each exception's own message tells which side is
          // not checked in.
          CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, null);
          m_frmCopy.Close();
          return false;
        }
        catch (TargetSettingsNotCheckedInException ex) {
          CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, null);
          m_frmCopy.Close();
          return false;
        }

        // Exceptions other than the two checked-in ones are not caught here and reach the caller.
        return true;
      }

      /// <summary>
      /// Routes transfer progress: ImportProgress drives the copy bar and ExportProgress drives the
      /// delete bar; other progress types are ignored.
      /// </summary>
      protected void OnTransferProgress(object sender, TransferProgressEventArgs e) {
        switch (e.ProgressType) {
          case ProgressArea.ImportProgress:
            // Maximum is updated before Value, because ProgressBar throws
            // ArgumentOutOfRangeException for a Value outside Minimum..Maximum; e.g. with Max 250
            // and Current 120, Maximum becomes 250 and then Value 120.
            if (this.m_frmCopy.StepProgress_pbarCopyProgress.Maximum != e.Max) {
              this.m_frmCopy.StepProgress_pbarCopyProgress.Maximum = e.Max;
            }

            // Sets e.Current directly, so it must lie between 0 and e.Max.
            this.m_frmCopy.StepProgress_pbarCopyProgress.Value = e.Current;
            break;

          case ProgressArea.ExportProgress:
            // Same Maximum-before-Value order as for the copy bar.
            if (this.m_frmCopy.StepProgress_pbarDeleteProgress.Maximum != e.Max) {
              this.m_frmCopy.StepProgress_pbarDeleteProgress.Maximum = e.Max;
            }

            this.m_frmCopy.StepProgress_pbarDeleteProgress.Value = e.Current;
            break;
        }
      }

      /// <summary>
      /// Returns true only if administration objects can be built for both the source and the
      /// destination connection; any exception gives false, and non-DWCoreException ones are
      /// logged.
      /// </summary>
      protected bool Validate() {
        try {
          Administration.DatabaseAdministration(this.m_strSourceConnectionString, m_enmSourceDatabaseProviderType, SnapinEnvironment.Singleton.SnapinSubCulture);
          Administration.DatabaseAdministration(m_refDestinationRepositoryNode.RepositoryConnectionManager.ConnectionString, m_refDestinationRepositoryNode.RepositoryConnectionManager.DatabaseProviderType, SnapinEnvironment.Singleton.SnapinSubCulture);
          return true;
        }
        catch (Exception ex) {
          if (!(ex is DWCoreException)) {
            LOG.WriteError(ex);
          }

          return false;
        }
      }

      /// <summary>
      /// Asks the database administration layer for the instance name of a connection; used to
      /// leave out repositories on the source's own instance.
      /// </summary>
      private string GetInstanceName(string ConnectString, DatabaseProviderType dbType) {
        IDatabaseAdministration databaseAdministration = Administration.DatabaseAdministration(ConnectString, dbType, SnapinEnvironment.Singleton.SnapinSubCulture);
        return databaseAdministration.InstanceName;
      }

      /// <summary>
      /// Rebuilds the tree as three top-level groups (current user, local machine, enterprise),
      /// each holding the eligible destinations of that configuration scope.
      /// </summary>
      protected void CreateCommonObjectStoreTree(TreeView treeView) {
        treeView.Nodes.Clear();

        // Looked up once and passed down, so each candidate is compared against the same source
        // instance.
        string currentInstanceName = GetInstanceName(m_strSourceConnectionString, m_enmSourceDatabaseProviderType);      

        CreateCurrentUserSubTree(treeView, currentInstanceName);
        CreateLocalMachineSubTree(treeView, currentInstanceName);
        CreateEnterprisesSubTree(treeView, currentInstanceName);
      }

      /// <summary>
      /// Group for user-scope repositories, captioned with the current Windows account name.
      /// </summary>
      protected void CreateCurrentUserSubTree(TreeView treeView, string CurrentInstanceName) {
        // Tag is null, so DestinationWizardStep.ValidateStep rejects this grouping node as a
        // destination.
        TreeNode currentUserNode = CreateTreeNode(string.Format(StringResource.Singleton.GetString("Cap_Current_User") + " ({0})", System.Security.Principal.WindowsIdentity.GetCurrent().Name), 49, 49, null);
        treeView.Nodes.Add(currentUserNode);
        CreateSubTreeObjects(currentUserNode, ConfigurationScope.User, CurrentInstanceName);
      }

      protected void CreateLocalMachineSubTree(TreeView treeView, string CurrentInstanceName) {
        TreeNode localMachineNode = CreateTreeNode(string.Format(StringResource.Singleton.GetString("Cap_Local_Machine") + " ({0})", System.Environment.MachineName), 29, 29, null);
        treeView.Nodes.Add(localMachineNode);
        CreateSubTreeObjects(localMachineNode, ConfigurationScope.Machine, CurrentInstanceName);
      }

      /// <summary>
      /// Group for enterprise-scope repositories; its normal and selected image indices differ,
      /// unlike the other two groups.
      /// </summary>
      protected void CreateEnterprisesSubTree(TreeView treeView, string CurrentInstanceName) {
        TreeNode enterpriseNode = CreateTreeNode(StringResource.Singleton.GetString("Cap_Enterprise"), 30, 29, null);
        treeView.Nodes.Add(enterpriseNode);
        CreateSubTreeObjects(enterpriseNode, ConfigurationScope.Enterprise, CurrentInstanceName);
      }

      /// <summary>
      /// Adds a leaf under the group node for each repository that passes every filter, and adds
      /// one to m_intValidConnectedCosCount for each.
      /// </summary>
      private void CreateSubTreeObjects(TreeNode nod, ConfigurationScope configScopeEnum, string CurrentInstanceName) {
        RepositoryNode repositoryNode = null;
        string nodeInstanceName;

        // Candidates are the children of the first child of the root node.
        foreach (BaseNode node in ((RootNode.BaseNode.Children[0]) as BaseNode).ChildrenCollection) {
          repositoryNode = node.Tag as RepositoryNode;
          // Filter nodes.
          // Don't show:
          // * Source node
          // * Not connected its related cos
          // * Doesn't have cos administrative permission
          if ( repositoryNode.RepositoryConnectionManager.CommonObjectStore.Parent.Type == configScopeEnum &&
                m_frmCopy.m_refSourceRepositoryNode.MMCNode.HScopeItem != node.HScopeItem &&
                repositoryNode.RepositoryConnectionManager.Connected &&
                HasCopyPermission(repositoryNode)) {

            // Only fetched for repositories that passed the cheaper tests above, since it builds
            // an administration object per call.
            nodeInstanceName = GetInstanceName(repositoryNode.RepositoryConnectionManager.ConnectionString,
                                                repositoryNode.RepositoryConnectionManager.DatabaseProviderType);

            // Don't display local instance name
            if (string.Compare(CurrentInstanceName, nodeInstanceName, true) != 0) {
              // Create a node for each available destination cos
              nod.Nodes.Add(CreateTreeNode(node.DisplayName, 7, 7, repositoryNode));
              // Example: with four repositories listed, one being the source, one disconnected and
              // one on the source's instance (case-insensitive compare), only one leaf is added
              // and the count ends at 1.
              this.m_intValidConnectedCosCount++;
            }
          }
        }
      }

      /// <summary>
      /// Creates a tree node with the given caption, images and tag; the tag is a RepositoryNode
      /// for leaves and null for group nodes.
      /// </summary>
      private TreeNode CreateTreeNode(string text, int imageIndex, int selectedImageIndex, object tag) {
        TreeNode node = new TreeNode();
        node.Text = text;
        node.ImageIndex = imageIndex;
        node.SelectedImageIndex = selectedImageIndex;
        node.Tag = tag;
        // Called before the node is added to a tree, so each group node is set to show expanded
        // once it is added.
        node.Expand();
        return node;
      }

      #endregion

      #region Abstract Methods
      /// <summary>
      /// The wizard title for this kind of copy; the progress step uses it.
      /// </summary>
      public abstract void SetDialogTitle();
      public abstract void ShowHelp();
      /// <summary>
      /// Decides whether the connected user may copy into a candidate repository; used as a filter
      /// in CreateSubTreeObjects.
      /// </summary>
      protected abstract bool HasCopyPermission(RepositoryNode repositoryNode);
      protected abstract bool CopyToDestination();
      #endregion

      #region Properties
      /// <summary>
      /// Read by DestinationWizardStep.ShowMe; it is final once Init has built the tree.
      /// </summary>
      public int ValidCosDestinationCount {
        get{return m_intValidConnectedCosCount;}
      }
      #endregion
    }
    #endregion

    #region CommonObjectStoreCopy
    /// <summary>
    /// Copies the core store area (ReplicateDWCore); used by the constructor that takes a
    /// RepositoryNode.
    /// </summary>
    private class CommonObjectStoreCopy : Copy {
      #region Constructor
      public CommonObjectStoreCopy(frmCopy wizardForm)
        : base(wizardForm) {
      }
      #endregion

      #region Abstract Methods implementation

      public override void SetDialogTitle() {
        m_frmCopy.Text = StringResource.Singleton.GetString("Cap_Copy_COS_Data");
      }

      public override void ShowHelp() {
        HelpProvider.Singleton.ShowHelp(HelpTopics.HelpCopyOperationsCommonObjectStore);
      }

      protected override bool CopyToDestination() {
        return CopyToDestination(ReplicationArea.ReplicateDWCore);
      }

      /// <summary>
      /// Needs both administrator rights on the destination, so this is the strictest of the three
      /// filters.
      /// </summary>
      protected override bool HasCopyPermission(RepositoryNode repositoryNode) {
        return repositoryNode.RepositoryConnectionManager.IsSsoAdministrator &&
               repositoryNode.RepositoryConnectionManager.IsRepositoryAdministrator;
      }
      #endregion
    }
    #endregion

    #region SSOCopy
    /// <summary>
    /// Copies user-management data (ReplicateSSO); its wizard has only the destination and progress
    /// steps, and Execute never preserves settings for it.
    /// </summary>
    private class SSOCopy : Copy {
      #region Constructor
      public SSOCopy(frmCopy wizardForm)
        : base(wizardForm) {
      }
      #endregion

      #region Abstract Methods implementation
      /// <summary>
      /// Left empty because the options panel is hidden for SSO copies, so its labels are never
      /// shown.
      /// </summary>
      protected override void LocalizeStepOptions(frmCopy form) {
      }

      public override void SetDialogTitle() {
        m_frmCopy.Text = StringResource.Singleton.GetString("Cap_Copy_UserManagement_Data");
      }

      public override void ShowHelp() {
        HelpProvider.Singleton.ShowHelp(HelpTopics.HelpCopyOperationsSso);
      }

      protected override bool CopyToDestination() {
        return CopyToDestination(ReplicationArea.ReplicateSSO);
      }

      /// <summary>
      /// Only SSO administrator rights are needed on the destination.
      /// </summary>
      protected override bool HasCopyPermission(RepositoryNode repositoryNode) {
        return repositoryNode.RepositoryConnectionManager.IsSsoAdministrator;
      }
      #endregion
    }
    #endregion

    #region ProjectsCopy
    /// <summary>
    /// Copies all projects (ReplicateObject); used by the constructor that takes a ProjectsNode.
    /// </summary>
    private class ProjectsCopy : Copy {
      #region Constructor
      public ProjectsCopy(frmCopy wizardForm)
        : base(wizardForm) {
      }
      #endregion

      #region Abstract Methods implementation
      public override void SetDialogTitle() {
        m_frmCopy.Text = StringResource.Singleton.GetString("Cap_Copy_AllProjects_Data");
      }

      public override void ShowHelp() {
        HelpProvider.Singleton.ShowHelp(HelpTopics.HelpCopyOperationsProjects);
      }

      protected override bool CopyToDestination() {
        return CopyToDestination(ReplicationArea.ReplicateObject);
      }

      /// <summary>
      /// Only repository administrator rights are needed on the destination.
      /// </summary>
      protected override bool HasCopyPermission(RepositoryNode repositoryNode) {
        return repositoryNode.RepositoryConnectionManager.IsRepositoryAdministrator;
      }
      #endregion      
    }
    #endregion
  }
}
