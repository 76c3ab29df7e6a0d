/*
 * Runs a two-step wizard that writes repository data to an export file. The constructor stores the
 * replication area, store name and connection, then Export.Factory picks the Export subclass for
 * that area. The subclass builds the step objects: a destination step that checks the chosen file
 * path, and a progress step. Next moves through the steps and, on the last one, runs Execute.
 * Execute opens an ObjectsReplication transaction, lets the subclass queue its objects, finishes
 * and commits the file, rolls back on any exception, and always closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Replication;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using AlnoLix.Tree;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;
using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Wizard dialog that exports repository objects to a data file.
	/// </summary>
    public class frmExport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must match the number of steps the Export constructor adds to WizardSteps (destination,
        /// then progress). Next compares the step index against it to decide between advancing and
        /// executing, and ShowStep uses it to find the last step.
        /// </summary>
        const int Const_WizardStepsCount = 2;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label StepDestination_lblPath;
        private System.Windows.Forms.TextBox StepDestination_txtPath;
        private System.Windows.Forms.Button StepDestination_btnBrowse;
        private System.Windows.Forms.Label StepDestination_lblDescription;
        private System.Windows.Forms.Label StepProgress_lblDescription;
        private System.Windows.Forms.ProgressBar StepProgress_pbarProgress;
        private System.Windows.Forms.Label StepProgress_lblProgress;
		private System.Windows.Forms.Panel pnlDestination;
        private System.Windows.Forms.Panel pnlProgress;

        /// <summary>
        /// Read by the Export constructor to build the default file name, so it must be set before
        /// InitializeForm runs.
        /// </summary>
        private readonly string              m_strCommonObjectStoreName;
        /// <summary>
        /// Selects the Export subclass in Export.Factory.
        /// </summary>
        private readonly ReplicationArea     m_enmReplicationArea;
        /// <summary>
        /// Provides the source connection string and provider type for Execute, and the connection
        /// passed to the subclass's PrepareExport.
        /// </summary>
        private readonly RepositoryConnection m_refRepositoryConnection;

        /// <summary>
        /// Created in InitializeForm and never replaced. It owns the step objects and supplies the
        /// help topic, scope identifier, parent ID and object selection for the chosen area.
        /// </summary>
        private Export                       m_refExport = null;
        /// <summary>
        /// Holds the container of the footer buttons.
        /// </summary>
        private Panel pnlButtons;
        /// <summary>
        /// Holds the container of the wizard picture.
        /// </summary>
        Panel pnlPicture;
        /// <summary>
        /// Holds the index of the currently displayed wizard step.
        /// </summary>
        int m_intCurrentWizardStep = 0;
        /// <summary>
        ///    Wizard picture.
        /// </summary>
        PictureBox picPicture;
        /// <summary>
        /// Used only by the shared-media export as the parent of the exported media. SetProject
        /// must be called before that export runs.
        /// </summary>
        Project m_Project;

		/// <summary>
		/// The constructor
		/// </summary>
		public frmExport(ReplicationArea replicationArea, 
                         string commonObjectStoreName,
                         RepositoryConnection repositoryConnection)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
            // These assignments must come before InitializeForm, because Export.Factory and the
            // Export constructor read the store name and replication area through this form.
            this.m_strCommonObjectStoreName = commonObjectStoreName;
            this.m_enmReplicationArea       = replicationArea;
            this.m_refRepositoryConnection  = repositoryConnection;

            // InitializeForm calls ShowStep, which sets the Next caption. LocalizeForm runs
            // afterwards, so its button texts are the ones shown first.
            this.InitializeForm();
            this.LocalizeForm();
		}

        /// <summary>
        /// Needed only before a shared-media export. ProjectSharedMediasExport reads the project
        /// for both ParentID and PrepareExport. If it was never set, those calls throw, and Execute
        /// reports the error and rolls back.
        /// </summary>
        public void SetProject(Project project)
        {
            m_Project = project;
        }

        private Project GetProject()
        {
            return m_Project;
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        private void InitializeForm()
        {
            // Sizes and places the panels before the first step is shown, so that BringToFront on
            // the overlapping step panels gives the right layout.
            this.SetFormLayout();
            this.ShowIcon = false;

            // The picture comes from the image manager, not from the designer resources.
            this.picPicture.Image = ImageManager.Singleton.GetImage(SpecialImages.RepositoryWizard);
            // Brings the destination panel forward early, before the Export steps exist. ShowStep
            // later confirms the same choice for step 0.
            this.pnlDestination.BringToFront();
            // The Export constructor runs the subclass Localize and creates both step objects. The
            // destination step's constructor fills in the default path, so the text box has a
            // value from here on.
            this.m_refExport = Export.Factory(this.m_enmReplicationArea, this);

            // The progress label and bar stay hidden on the progress step until Finish is pressed.
            // Next makes them visible just before Execute.
            this.StepProgress_lblProgress.Visible = false;
            this.StepProgress_pbarProgress.Visible = false;

            this.ShowStep();
        }

        private void SetFormLayout()
        {
            // The client area is the picture width plus the step panel width, and the picture
            // height plus the button strip height. For example, a 160×310 picture, a 340-wide step
            // panel and a 45-high button strip give 500×355.
            this.ClientSize = new System.Drawing.Size(this.pnlPicture.Width + this.pnlDestination.Width, 
                                                      this.pnlPicture.Height + this.pnlButtons.Height);

            this.pnlPicture.Location     = new System.Drawing.Point(0, 0);
            // Both step panels share one location to the right of the picture. Only the one
            // brought to the front is visible.
            this.pnlDestination.Location = new System.Drawing.Point(this.pnlPicture.Width, this.pnlPicture.Top);
            this.pnlProgress.Location    = this.pnlDestination.Location;
            // The button strip sits directly under the picture and stretches across the whole form
            // width.
            this.pnlButtons.Location     = new System.Drawing.Point(this.pnlPicture.Left, this.pnlPicture.Height);
            this.pnlButtons.Width = this.Width;
        }

        /// <summary>
        /// Localizes the strings and tooltips of all controls.
        /// </summary>
        private void LocalizeForm()
        {
            this.StepDestination_btnBrowse.Image   = ImageManager.Singleton.GetImage(Images.Browse);
            this.btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
            // ShowStep sets the Next caption again on every step change, and switches it to Finish
            // on the last step.
            this.btnNext.Text   = StringResource.Singleton.GetString("Btn_Next") + " > ";
            this.btnBack.Text   = " < " + StringResource.Singleton.GetString("Btn_Back");
            this.btnHelp.Text   = StringResource.Singleton.GetString("Btn_Help");
        }		
		
		/// <summary>
		/// Advances the wizard, or on the last step starts the export. The cursor is set busy for
		/// the whole call and always reset in the finally block, including the early return when
		/// validation fails.
		/// </summary>
		private void Next()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// Checks if the data on the current wizard step is valid.
				if (!this.GetCurrentWizardStep().ValidateStep())
				{
					return;
				}

				// With two steps: from index 0, 0+1 < 2, so the wizard moves to the progress step.
				// From index 1, 1+1 is not < 2, so Next acts as Finish and the export runs.
				if (this.m_intCurrentWizardStep+1 < Const_WizardStepsCount)
				{
                    this.m_intCurrentWizardStep = this.m_intCurrentWizardStep + 1;
                    this.ShowStep();
				}
				else
				{
                    this.StepProgress_lblProgress.Visible = true;
                    this.StepProgress_pbarProgress.Visible = true;
					// Forces a repaint so the newly shown progress controls appear before Execute
					// starts its long synchronous work on this thread.
					this.Update();
                    // Execute closes the form in its finally block, so nothing after this call in
                    // the wizard flow runs against an open dialog.
                    this.Execute();
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
		
		/// <summary>
		/// Steps back one page. At index 0 the index is left unchanged, but the page is still
		/// redrawn.
		/// </summary>
		private void Back()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				if (this.m_intCurrentWizardStep-1 >= 0)
				{
					this.m_intCurrentWizardStep = this.m_intCurrentWizardStep - 1;
				}

				this.ShowStep();
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

        /// <summary>
        /// Arranges the user interface for the current wizard step.
        /// </summary>
        private void ShowStep()
        {
            // Back is available on every step except the first.
            this.btnBack.Enabled = this.m_intCurrentWizardStep > 0;

            // The Next button has the name "Finish" on the last step.
            if (this.m_intCurrentWizardStep == Const_WizardStepsCount-1)
            {
                this.btnNext.Text = StringResource.Singleton.GetString("Btn_Finish");
            }
            else
            {
                this.btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
            }

            // Must run before ShowMe, so that only the panel of the current step accepts input.
            this.DisableInvisibleSteps();

            // ShowMe sets the dialog title for the step and brings its panel to the front.
            this.GetCurrentWizardStep().ShowMe();
        }

        /// <summary>
        /// Enables the panel of the current step and disables every other step panel. The list
        /// index is compared with the current step index.
        /// </summary>
        private void DisableInvisibleSteps()
        {
            for (int i=0; i<this.m_refExport.WizardSteps.Count; i++)
            {
                WizardStep step = (WizardStep)this.m_refExport.WizardSteps[i];
                step.Enable = (i == this.m_intCurrentWizardStep);
            }
        }

        /// <summary>
        /// Reached from ObjectsReplication's transfer-progress event. Maximum is set before Value,
        /// so an index above the old maximum does not go past the range.
        /// </summary>
        private void ProgressChanged(int index, int maxIndex, ProgressArea progressArea)
        {
            // Maximum changes only when the reported total differs, so repeated events with the
            // same total don't reset the bar's range.
            if (this.StepProgress_pbarProgress.Maximum != maxIndex)
            {
                this.StepProgress_pbarProgress.Maximum = maxIndex;
            }

            this.StepProgress_pbarProgress.Value = index;
        }

        private static void Cancel()
        {
        }

        private void Help()
        {
            // Each Export subclass opens its own help topic. Both F1 and the Help button come
            // here.
            this.m_refExport.ShowHelp();
        }

        /// <summary>
        /// Runs the export as one transaction. It first asks PermissionAndSettingsReplication
        /// whether the source settings are checked in; if not, it shows a warning and exports
        /// nothing. Otherwise it connects ObjectsReplication to the source, subscribes to progress,
        /// begins the transaction, and opens the chosen file. It then lets the subclass queue
        /// objects, stores the parent ID, and finishes and commits. Any exception shows a warning
        /// and triggers a rollback. The replication object is always disposed and the form always
        /// closed.
        /// </summary>
        private void Execute()
        {
            ObjectsReplication objsReplica = new ObjectsReplication();
            // Despite its name, true means the export goes ahead. It is set to false only when the
            // settings check-in test fails.
            bool errorOccured = true;

            try
            {
                // Only a source connection is supplied. The target connection is null and the
                // target provider is None, since this object is used only for the check-in test.
                PermissionAndSettingsReplication settingsReplica = new PermissionAndSettingsReplication(m_refRepositoryConnection.ConnectionString,
                                                                                                         m_refRepositoryConnection.DatabaseProviderType, null, DatabaseProviderType.None);
                try
                {
                    // The exception is thrown and caught within the same block. This turns the
                    // failed check into a warning with the exception's message, without reaching
                    // the outer error handling and rollback.
                    if (!settingsReplica.SourceSettingsCheckedIn()) 
                    {
                        throw new SourceSettingsNotCheckedInException();
                    }
                }
                catch (SourceSettingsNotCheckedInException exc)
                {
                    // After this warning the export is skipped, and the finally block still closes
                    // the form.
                    CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, exc.Message, null);
                    errorOccured = false;
                }

                if (errorOccured)
                {
                    objsReplica.SetSourceConnection(this.m_refRepositoryConnection.ConnectionString,
                                                    this.m_refRepositoryConnection.DatabaseProviderType);
                    // Progress events go through OnTransferProgress into the progress bar while
                    // StartExport, PrepareExport and FinishExport run.
                    objsReplica.OnTransferProgress += new ObjectsReplication.TransferProgress(this.OnTransferProgress);
                    
                    // Starts the export.
                    objsReplica.BeginTransaction();
                    // The path has already been trimmed and checked for writability by the
                    // destination step's ValidateStep.
                    objsReplica.StartExport(this.StepDestination_txtPath.Text);

                    // Exports the objects.
                    bool isSourceFullReplication = this.m_refExport.PrepareExport(ref objsReplica, this.m_refRepositoryConnection);

                    // Sets the root as parent, export the scope information and commit.
                    objsReplica.StoreParentID(this.m_refExport.ParentID);

                    // The scope identifier comes from the Export subclass, which ties the file to
                    // its replication area.
                    objsReplica.FinishExport(isSourceFullReplication, this.m_refExport.ScopeIdentifier);
                    // Commit only runs if every earlier call returned without throwing. Any
                    // exception up to this point goes to the catch block and a rollback.
                    objsReplica.CommitTransaction();

                    // Success.
				    String strMessage = StringResource.Singleton.GetStringWithReplace("Msg_ExportFinishedSuccessfully");
                    CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, strMessage, this.Icon);
                }
			}
            catch (Exception exc)
            {
                // DWCoreException failures are only shown to the user. Any other exception is also
                // written to the log.
                if (!(exc is DWCoreException))
                {
                    LOG.WriteError(exc);
                }

                CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, exc.Message, null);
                
                // Both wizard buttons are disabled after a failure. The form is closed in the
                // finally block in any case.
                this.btnBack.Enabled = false;
                this.btnNext.Enabled = false;

                // Rolls back the transaction.
                try
                {
                    // The rollback gets its own try block, so a failure here is logged and does
                    // not hide the original error already shown.
                    objsReplica.RollbackTransaction();
                }
                catch (Exception refNewExc)
                {
                    if (!(refNewExc is DWCoreException))
                    {
                        LOG.WriteError(refNewExc);
                    }
                }
            }
            finally
            {
                // Disposal and closing happen on every path: success, the settings warning, and
                // failure.
                objsReplica.Dispose();
                base.Close();
            }
        }

        /// <summary>
        /// Gets the WizardStep of the currently displayed wizard step.
        /// </summary>
        /// <returns>Current WizardStep.</returns>
        WizardStep GetCurrentWizardStep()
        {
            // Casts the entry at the current index. This relies on the Export constructor having
            // added exactly Const_WizardStepsCount WizardStep objects.
            return (WizardStep)this.m_refExport.WizardSteps[this.m_intCurrentWizardStep];
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExport));
            this.StepDestination_lblPath = new System.Windows.Forms.Label();
            this.StepDestination_txtPath = new System.Windows.Forms.TextBox();
            this.StepDestination_btnBrowse = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.StepDestination_lblDescription = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnlPicture = new System.Windows.Forms.Panel();
            this.picPicture = new System.Windows.Forms.PictureBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.pnlDestination = new System.Windows.Forms.Panel();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.StepProgress_lblProgress = new System.Windows.Forms.Label();
            this.StepProgress_pbarProgress = new System.Windows.Forms.ProgressBar();
            this.StepProgress_lblDescription = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pnlPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture)).BeginInit();
            this.pnlDestination.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // StepDestination_lblPath
            // 
            resources.ApplyResources(this.StepDestination_lblPath, "StepDestination_lblPath");
            this.StepDestination_lblPath.Name = "StepDestination_lblPath";
            // 
            // StepDestination_txtPath
            // 
            this.errorProvider.SetIconAlignment(this.StepDestination_txtPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("StepDestination_txtPath.IconAlignment"))));
            resources.ApplyResources(this.StepDestination_txtPath, "StepDestination_txtPath");
            this.StepDestination_txtPath.Name = "StepDestination_txtPath";
            // 
            // StepDestination_btnBrowse
            // 
            resources.ApplyResources(this.StepDestination_btnBrowse, "StepDestination_btnBrowse");
            this.StepDestination_btnBrowse.Name = "StepDestination_btnBrowse";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // StepDestination_lblDescription
            // 
            resources.ApplyResources(this.StepDestination_lblDescription, "StepDestination_lblDescription");
            this.StepDestination_lblDescription.Name = "StepDestination_lblDescription";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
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
            // pnlDestination
            // 
            this.pnlDestination.Controls.Add(this.StepDestination_txtPath);
            this.pnlDestination.Controls.Add(this.StepDestination_btnBrowse);
            this.pnlDestination.Controls.Add(this.StepDestination_lblDescription);
            this.pnlDestination.Controls.Add(this.StepDestination_lblPath);
            resources.ApplyResources(this.pnlDestination, "pnlDestination");
            this.pnlDestination.Name = "pnlDestination";
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.StepProgress_lblProgress);
            this.pnlProgress.Controls.Add(this.StepProgress_pbarProgress);
            this.pnlProgress.Controls.Add(this.StepProgress_lblDescription);
            resources.ApplyResources(this.pnlProgress, "pnlProgress");
            this.pnlProgress.Name = "pnlProgress";
            // 
            // StepProgress_lblProgress
            // 
            resources.ApplyResources(this.StepProgress_lblProgress, "StepProgress_lblProgress");
            this.StepProgress_lblProgress.Name = "StepProgress_lblProgress";
            // 
            // StepProgress_pbarProgress
            // 
            resources.ApplyResources(this.StepProgress_pbarProgress, "StepProgress_pbarProgress");
            this.StepProgress_pbarProgress.Name = "StepProgress_pbarProgress";
            // 
            // StepProgress_lblDescription
            // 
            resources.ApplyResources(this.StepProgress_lblDescription, "StepProgress_lblDescription");
            this.StepProgress_lblDescription.Name = "StepProgress_lblDescription";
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
            // frmExport
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.pnlPicture);
            this.Controls.Add(this.pnlDestination);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmExport_Activated);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmExport_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.pnlPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPicture)).EndInit();
            this.pnlDestination.ResumeLayout(false);
            this.pnlDestination.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Puts the focus to the next button so that it's not cleared after wizard step change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmExport_Activated(object sender, System.EventArgs e)
        {
            // Keeps Next focused so that Enter, the form's AcceptButton, keeps advancing the
            // wizard after step changes.
            this.btnNext.Focus();
        }

        /// <summary>
        /// Displays help.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void frmExport_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.Help();
        }

        /// <summary>
        /// Displays help.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            this.Help();
        }

        /// <summary>
        /// Backs to the previous wizard step.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            this.Back();
        }

        /// <summary>
        /// Proceeds to next wizard step.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            this.Next();
        }

        /// <summary>
        /// Cancels the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Called to let know that there was advance in the export process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTransferProgress(object sender, TransferProgressEventArgs e)
        {
            // Passes the event's current and maximum counts to ProgressChanged, which updates the
            // bar.
            this.ProgressChanged(e.Current, e.Max, e.ProgressType);
        }

        /// <summary>
        /// Base for one wizard page. Each step works on controls of the owning form through
        /// m_frmDialog. Enable toggles the page's panel, and ShowMe sets the title and brings the
        /// panel to the front.
        /// </summary>
        private abstract class WizardStep
        {
            protected frmExport m_frmDialog;

            public abstract bool Enable { get; set; }

            public abstract void ShowMe();

            public virtual bool ValidateStep()
            {
                // By default a step can't be left. Subclasses override this to allow it.
                return false;
            }

            public abstract void SetDialogTitle();
        }

        /// <summary>
        /// The page where the user picks the export file. It fills in a default path, offers a save
        /// dialog through the Browse button, and checks that the path can be written before the
        /// wizard moves on.
        /// </summary>
        private class DestinationWizardStep : WizardStep
        {
            readonly String m_strDefaultFileName;
            /// <summary>
            /// One save dialog is reused on every Browse click.
            /// </summary>
            readonly SaveFileDialog saveFile = new SaveFileDialog();

            public DestinationWizardStep(frmExport form, string defaultFileName)
            {
                this.m_frmDialog = form;
                this.m_strDefaultFileName = defaultFileName;

                // Hooks the form's Browse button to this step. The Export constructor creates this
                // step once, so the handler is attached once.
                this.m_frmDialog.StepDestination_btnBrowse.Click += new EventHandler(this.StepDestination_btnBrowse_Click);

                // Sets default destination path.
                String strDesktop = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // The default path is the local application data folder joined with the default
                // file name built by the Export constructor. For example, a store name "Store1"
                // and an export type "Media" give "…\Store1_Media.dat".
                this.m_frmDialog.StepDestination_txtPath.Text = strDesktop + @"\" + this.m_strDefaultFileName;
            }

            /// <summary>
            /// Returns true only when the trimmed path is non-empty and a file there can be opened
            /// or created for writing. Otherwise it shows a message on the text box through the
            /// error provider and returns false.
            /// </summary>
            public override bool ValidateStep()
            {
                String msg;

                // Clears the previous error first, so a now-valid path leaves no stale error icon.
                this.m_frmDialog.errorProvider.SetError(this.m_frmDialog.StepDestination_txtPath, String.Empty);

                // Writes the trimmed path back into the text box, so Execute later uses the same
                // trimmed value.
                this.m_frmDialog.StepDestination_txtPath.Text = this.m_frmDialog.StepDestination_txtPath.Text.Trim();
                if (String.Empty == this.m_frmDialog.StepDestination_txtPath.Text)
                {
                    msg = StringResource.Singleton.GetString("Msg_Error_SelectValidFile");
                    this.m_frmDialog.errorProvider.SetError(this.m_frmDialog.StepDestination_txtPath, msg);
                    return false;
                }

                StreamWriter sw = null;

                try
                {
                    // FileMode.Open with write access opens an existing file without truncating
                    // it, so the check leaves the file's contents unchanged.
                    if (File.Exists(this.m_frmDialog.StepDestination_txtPath.Text))
                    {
                        // Tests write access to the existing file without changing its contents.
                        File.Open(this.m_frmDialog.StepDestination_txtPath.Text, FileMode.Open, FileAccess.Write).Close();
                    }
                    else
                    {
                        // Tests if it can create the destination file. You never know about user attributes.
                        sw = File.CreateText(this.m_frmDialog.StepDestination_txtPath.Text);
                        // Actually writing a line checks write permission, not just the right to
                        // create the file. The file is then closed and deleted, so only the real
                        // export creates it.
                        sw.WriteLine("test only");
                        sw.Close();

                        // Deletes the file.
                        File.Delete(this.m_frmDialog.StepDestination_txtPath.Text);
                    }
                }
                catch (Exception exc)
                {
                    // Any failure (bad path, missing folder, no permission) ends up here and is
                    // reported as an invalid path.
                    if (!(exc is DWCoreException))
                    {
                        LOG.WriteError(exc);
                    }

                    try
                    {
                        if (sw != null)
                        {
                            // Closes a writer that was opened before the failure, so the file
                            // handle is released. Errors while closing are ignored.
                            sw.Close();
                        }
                    }
                    catch
                    {
                    }

                    msg = StringResource.Singleton.GetString("Msg_Error_Path");
                    this.m_frmDialog.errorProvider.SetError(this.m_frmDialog.StepDestination_txtPath, msg);
                    return false;
                }

                return true;
            }

            public override void SetDialogTitle()
            {
                this.m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Replication_SpecifyExportFile");
            }

            public override bool Enable
            {
                get
                {
                    return this.m_frmDialog.pnlDestination.Enabled;
                }
                set
                {
                    this.m_frmDialog.pnlDestination.Enabled = value;
                }
            }

            public override void ShowMe()
            {
                SetDialogTitle();
                // The destination and progress panels share one location, so bringing this one
                // forward hides the progress panel.
                this.m_frmDialog.pnlDestination.BringToFront();
            }

            private void StepDestination_btnBrowse_Click(object sender, System.EventArgs e)
            {
                this.saveFile.Title = StringResource.Singleton.GetString("Cap_Replication_SpecifyExportFile");
                // The filter offers *.dat first, matching the ".dat" extension of the default
                // name.
                this.saveFile.Filter = "Data files (*.dat)|*.dat|All files (*.*)|*.*";
                this.saveFile.FileName = m_strDefaultFileName;

                if (saveFile.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                
                // A cancelled dialog returns earlier and leaves the typed path unchanged.
                this.m_frmDialog.StepDestination_txtPath.Text = saveFile.FileName;
                // If the chosen name ends in a backslash, it is treated as a folder and the
                // default file name is appended. For example, "C:\Exports\" becomes "C:\Exports\"
                // followed by the default name.
                if (this.m_frmDialog.StepDestination_txtPath.Text.EndsWith(@"\"))
                {
                    this.m_frmDialog.StepDestination_txtPath.Text = this.m_frmDialog.StepDestination_txtPath.Text + 
                                                                    this.m_strDefaultFileName;
                }
            }
        }

        /// <summary>
        /// The last page. It shows the description and progress bar. Pressing Finish on it triggers
        /// Execute in Next.
        /// </summary>
        private class ProgressWizardStep : WizardStep
        {
            public ProgressWizardStep(frmExport wizardDialog)
            {
                this.m_frmDialog = wizardDialog;
            }

            public override bool ValidateStep()
            {
                // Always true, so Next goes on to Execute from this page.
                return true;
            }

            public override void SetDialogTitle()
            {
                this.m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Exporting_Data");
            }

            public override bool Enable
            {
                get
                {
                    return this.m_frmDialog.pnlProgress.Enabled;
                }
                set
                {
                    this.m_frmDialog.pnlProgress.Enabled = value;
                }
            }

            public override void ShowMe()
            {
                SetDialogTitle();
                // The bar is reset each time the page is shown, so returning via Back and then
                // Next starts it from zero.
                m_frmDialog.StepProgress_pbarProgress.Value = 0;
                this.m_frmDialog.pnlProgress.BringToFront();
            }
        }

        /// <summary>
        /// Per-area export logic. Each subclass supplies the help topic, localized captions, scope
        /// identifier, parent ID, and which objects to queue. The base class builds the two wizard
        /// steps and holds shared helpers that queue objects one by one into ObjectsReplication.
        /// </summary>
        private abstract class Export
        {
            /// <summary>
            /// Filled with the common object store name and the export type. For example, "Store1"
            /// and "Media" give "Store1_Media.dat".
            /// </summary>
            const string Const_DefaultFileNameTemplate = "{0}_{1}.dat";

            /// <summary>
            /// Passed to FinishExport to mark what the file contains.
            /// </summary>
            public abstract string ScopeIdentifier { get; }
            /// <summary>
            /// Passed to StoreParentID before the export is finished.
            /// </summary>
            public abstract Guid ParentID { get; }

            public abstract void ShowHelp();

            protected abstract void Localize(frmExport wizardForm);

            /// <summary>
            /// Queues the subclass's objects for export and returns whether every individual
            /// ExportObject call reported success.
            /// </summary>
            public abstract bool PrepareExport(ref ObjectsReplication objsReplica, 
                                               RepositoryConnection connection);

            /// <summary>
            /// Holds the step objects in display order. Index 0 is the destination step and index 1
            /// the progress step, matching frmExport's step index.
            /// </summary>
            readonly ArrayList m_alstWizardSteps = new ArrayList();

            /// <summary>
            /// Localize runs from the base constructor, before any subclass field is assigned.
            /// Overrides must therefore use only the passed form, not subclass fields such as
            /// ProjectSharedMediasExport's m_Wizard.
            /// </summary>
            protected Export(frmExport wizardForm, string exportType)
            {
                this.Localize(wizardForm);

                // Constructs the default file name.
                string strDefaultFileName = String.Format(Const_DefaultFileNameTemplate,
                                                           wizardForm.m_strCommonObjectStoreName,
                                                           exportType);

                // The order of these two calls sets the wizard page order, and the count must
                // equal Const_WizardStepsCount.
                this.WizardSteps.Add(new frmExport.DestinationWizardStep(wizardForm, strDefaultFileName));
                this.WizardSteps.Add(new frmExport.ProgressWizardStep(wizardForm));
            }

            public ArrayList WizardSteps 
            { 
                get
                {
                    return m_alstWizardSteps;
                }
            }

            /// <summary>
            /// Sets the form caption and the descriptions of both steps from resource keys chosen
            /// by each subclass. The destination step later replaces the caption in ShowMe.
            /// </summary>
            protected static void Localize(frmExport form, string exportFileDesc, string clickFinishDesc)
            {
                form.Text                              = StringResource.Singleton.GetString("Cap_Replication_Select_Export_Destination");
                form.StepDestination_lblDescription.Text = StringResource.Singleton.GetString(exportFileDesc);
                form.StepProgress_lblDescription.Text  = StringResource.Singleton.GetString(clickFinishDesc);
            }

            public static Export Factory(ReplicationArea replicationArea, 
                                         frmExport          wizardForm)
            {
                // Any area value not listed throws a DWCoreException. This propagates out of the
                // frmExport constructor, so no dialog is built.
                switch (replicationArea)
                {
                    case ReplicationArea.ReplicateSSO: return new SSOExport(wizardForm);
                    case ReplicationArea.ReplicateObject: return new ProjectsExport(wizardForm);
                    case ReplicationArea.ReplicateDWCore: return new CommonObjectStoreExport(wizardForm);
                    case ReplicationArea.ReplicateMediaFiles: return new ProjectSharedMediasExport(wizardForm);
                    default: throw new DWCoreException(StringResource.Singleton.GetString("Msg_Error_ReplicationArea_Invalid"));
                }
            }

            /// <summary>
            /// Queues every member of a collection. With &amp;= (no short-circuit), members after a
            /// failed one are still exported. For example, results true, false, true give false,
            /// yet all three are attempted.
            /// </summary>
            private static bool PrepareExport(ref ObjectsReplication objsReplica,
                                                DataCollectionBase members)
            {
                bool isExportSuccessful = true;

                DataObjectBase member;
                foreach (DictionaryEntry item in members)
                {
                    // The collection is enumerated as dictionary entries, and each value is cast
                    // to DataObjectBase.
                    member = (DataObjectBase)item.Value;
                    isExportSuccessful &= PrepareExport(ref objsReplica, member);
                }

                return isExportSuccessful;
            }

            private static bool PrepareExport(ref ObjectsReplication objsReplica, DataObjectBase member)
            {
                string objectType = member.ObjectType();
                Guid identification = member.Identification();
                // Identifies an object for export by its type name and ID.
                return objsReplica.ExportObject(objectType, identification);
            }

            /// <summary>
            /// Same as PrepareExport but the arguments are consistent with the procedure
            /// ob ObjectReplication.ExportObject.
            /// </summary>
            private static bool PrepareExportString(ref ObjectsReplication objsReplica,
                                       string[] data)
            {
                // Exports a ready-made string array in one call, used for the SSO link details.
                bool success = objsReplica.ExportObjects(data);
                return success;
            }

            /// <summary>
            /// Queues SSO data. When an SSO database provider is configured, the link details come
            /// first. Then the manual and custom users and groups, permissions, roles and provider
            /// entries are read from the flat root by object name and ID property. Every call runs
            /// even after a failure, and the result is true only if all of them succeeded.
            /// </summary>
            protected static bool PrepareSsoExport(ref ObjectsReplication objsReplica,
                                                   RepositoryConnection connection)
            {
                bool isExportSuccessful = true;

                SSO sso = new SSO(connection);
                // With no SSO provider (None) the link details are skipped, but the seven object
                // kinds below are still exported.
                if (sso.DatabaseProvider != DatabaseProviderType.None)
                {
                    SsoLinkDetails linkDetails = new SsoLinkDetails(sso.DatabaseProvider, 
                                                                    sso.ConnectionString);
                    isExportSuccessful &= PrepareExportString(ref objsReplica, linkDetails.ToArray());
                }
                
                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot, 
                                                               SsoManualUser.ObjectName(), 
                                                               SsoManualUser.Property_ID);

                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot, 
                                                               SsoManualGroup.ObjectName(), 
                                                               SsoManualGroup.Property_ID);
                
                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot, 
                                                               SsoCustomUser.ObjectName(), 
                                                               SsoCustomUser.Property_ID);

                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot, 
                                                               SsoCustomGroup.ObjectName(), 
                                                               SsoCustomGroup.Property_ID);

                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot, 
                                                               SsoPermission.ObjectName(), 
                                                               SsoPermission.Property_ID);

                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot,
                                                               SsoRole.ObjectName(),
                                                               SsoRole.Property_ID);

                isExportSuccessful &= objsReplica.ExportObject(connection.FlatRoot,
                                                               SsoProviderEntry.ObjectName(),
                                                               SsoProviderEntry.Property_ID);

                return isExportSuccessful;
            }

            private static DWCoreDataObject GetSsoDWCoreDataObject(Root root)
            {
                DWCoreDataObject ssoDWCoreDataObject = null;

                if (root.Connected == true)
                {
                    System.Reflection.PropertyInfo propInfo = root.GetType().GetProperty("SsoData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                    if (propInfo != null)
                    {
                        System.Reflection.MethodInfo methInfo = propInfo.GetGetMethod(true);
                        ssoDWCoreDataObject = (DWCoreDataObject)methInfo.Invoke(root, null);
                    }
                }

                return ssoDWCoreDataObject;
            }

            /// <summary>
            /// Queues projects, authorization objects, permissions and repository roles, then the
            /// settings. Settings come last and follow their own parent-first order.
            /// </summary>
            protected static bool PrepareProjectsExport(ref ObjectsReplication objsReplica,
                                                        Root root)
            {
                bool isExportSuccessful = true;

                isExportSuccessful &= PrepareExport(ref objsReplica, root.Projects);
                isExportSuccessful &= PrepareExport(ref objsReplica, root.AuthorizationObjects);
                isExportSuccessful &= PrepareExport(ref objsReplica, root.Permissions);
                isExportSuccessful &= PrepareExport(ref objsReplica, root.RepositoryRoles);

                isExportSuccessful &= PrepareSettingsExport(ref objsReplica, root);

                return isExportSuccessful;
            }

            /// <summary>
            /// Exports settings level by level, starting with those whose parent is Guid.Empty.
            /// Each later pass exports the not-yet-exported settings whose parent has been
            /// exported. For example, with A at the top, B under A and C under B: pass one exports
            /// A, pass two B, pass three C, and then no candidate is left so the loop ends. A
            /// parent is therefore always exported before its children.
            /// </summary>
            private static bool PrepareSettingsExport(ref ObjectsReplication objsReplica,
                                                      Root root)
            {
                bool isExportSuccessful = true;

                // A failed refresh makes the result false, but the export of the settings still
                // goes ahead.
                isExportSuccessful &= root.Settings.Refresh();

                System.Collections.Generic.List<Guid> exportedItems = new System.Collections.Generic.List<Guid>();
                System.Collections.Generic.List<Guid> itemsForProcessing = new System.Collections.Generic.List<Guid>();
                foreach (AlnoLix.Tree.Setting setting in root.Settings)
                {
                    if (setting.IDParentSetting == Guid.Empty)
                    {
                        itemsForProcessing.Add(setting.ID);
                    }
                }

                while (itemsForProcessing.Count > 0)
                {
                    foreach (Guid item in itemsForProcessing)
                    {
                        AlnoLix.Tree.Setting settingItem = root.Settings[item];
                        isExportSuccessful &= objsReplica.ExportObject(settingItem.ObjectType(), settingItem.Identification());
                        exportedItems.Add(settingItem.ID);
                    }

                    // The candidate list is cleared and rebuilt after each pass. It is never
                    // changed while the foreach above is running over it.
                    itemsForProcessing.Clear();
                    foreach (AlnoLix.Tree.Setting setting in root.Settings)
                    {
                        // A setting qualifies once its parent is exported and it has not been
                        // exported itself, so no setting is exported twice.
                        if (!(exportedItems.Contains(setting.ID)) && exportedItems.Contains(setting.IDParentSetting))
                        {
                            itemsForProcessing.Add(setting.ID);
                        }
                    }
                }
                return isExportSuccessful;
            }

            protected static bool PrepareProjectSharedMediasExport(ref ObjectsReplication objsReplica, 
                Project project)
            {
                bool isExportSuccessful = true;

                // Exports only the shared media of the given project, which ParentID names as
                // their parent.
                isExportSuccessful &= PrepareExport(ref objsReplica, project.ProjectSharedMedias);

                return isExportSuccessful;
            }
        }

        /// <summary>
        /// Full export of the common object store: SSO data followed by projects, security objects
        /// and settings.
        /// </summary>
        private class CommonObjectStoreExport : Export
        {
            /// <summary>
            /// A static field is set before any instance constructor runs, so it can be passed to
            /// the base constructor as the export type for the default file name.
            /// </summary>
            static readonly string SCOPE_IDENTIFIER = ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateDWCore);

            public CommonObjectStoreExport(frmExport wizardForm)
                : base(wizardForm, SCOPE_IDENTIFIER)
            {
            }

            public override string ScopeIdentifier
            {
                get { return SCOPE_IDENTIFIER; }
            }

            public override System.Guid ParentID
            {
                get { return Guid.Empty; }
            }

            public override void ShowHelp()
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.Topic10_ExportForm);
            }

            protected override void Localize(frmExport form)
            {
                Export.Localize(form, "Cap_Replication_Export_File", "Cap_Replication_ClickFinishExport");
            }

            public override bool PrepareExport(ref ObjectsReplication objsReplica, 
                                               RepositoryConnection connection)
            {

                bool isExportSuccessful = true;

                // SSO data is queued before the tree objects. Both calls run whatever the first
                // one returns.
                isExportSuccessful &= PrepareSsoExport(ref objsReplica, connection);
                isExportSuccessful &= PrepareProjectsExport(ref objsReplica, connection.TreeRoot);

                return isExportSuccessful;
            }
        }

        /// <summary>
        /// Exports only the SSO data, using the SSO scope identifier and help topic.
        /// </summary>
        private class SSOExport : Export
        {
            static readonly string SCOPE_IDENTIFIER = ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateSSO);

            public SSOExport(frmExport wizardForm)
                : base(wizardForm, SCOPE_IDENTIFIER)
            {
            }

            public override string ScopeIdentifier
            {
                get { return SCOPE_IDENTIFIER; }
            }

            public override System.Guid ParentID
            {
                get { return Guid.Empty; }
            }

            public override void ShowHelp()
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.Topic35_ExportSSOUsersOrGroups);
            }

            protected override void Localize(frmExport form)
            {
                Export.Localize(form, "Cap_Replication_Export_SSOFile", "Cap_Replication_ClickFinish_ExportSSO");
            }

            public override bool PrepareExport(ref ObjectsReplication objsReplica, 
                                               RepositoryConnection connection)
            {
                return PrepareSsoExport(ref objsReplica, connection);
            }
        }

        /// <summary>
        /// Exports the tree objects (projects, authorization objects, permissions, roles and
        /// settings) without SSO data.
        /// </summary>
        private class ProjectsExport : Export
        {
            static readonly string SCOPE_IDENTIFIER = ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateObject);

            public ProjectsExport(frmExport wizardForm)
                : base(wizardForm, SCOPE_IDENTIFIER)
            {
            }

            public override string ScopeIdentifier
            {
                get { return SCOPE_IDENTIFIER; }
            }

            public override System.Guid ParentID
            {
                get { return Guid.Empty; }
            }

            public override void ShowHelp()
            {
                HelpProvider.Singleton.ShowHelp(HelpTopics.Topic55_ExportProjects);
            }

            protected override void Localize(frmExport form)
            {
                Export.Localize(form, "Cap_Replication_Export_ProjectFile", "Cap_Replication_ClickFinish_ExportProject");
            }

            public override bool PrepareExport(ref ObjectsReplication objsReplica,
                                               RepositoryConnection connection)
            {
                return PrepareProjectsExport(ref objsReplica, connection.TreeRoot);
            }
        }

        /// <summary>
        /// Exports the shared media of one project. The project comes from SetProject on the form,
        /// and its ID becomes the parent ID. Unlike the other exports, its scope identifier and
        /// file-name part are the shared-media object name.
        /// </summary>
        private class ProjectSharedMediasExport : Export
        {
            /// <summary>
            /// Kept so that ParentID and PrepareExport can reach the form's project later. It is
            /// assigned only after the base constructor has returned.
            /// </summary>
            readonly frmExport m_Wizard;

            public ProjectSharedMediasExport(frmExport wizardForm)
                : base(wizardForm, ProjectSharedMedia.ObjectName())
            {
                m_Wizard = wizardForm;
            }

            public override string ScopeIdentifier
            {
                get { return ProjectSharedMedia.ObjectName(); }
            }

            public override System.Guid ParentID
            {
                // Read in Execute after PrepareExport, so SetProject must have been called by
                // then.
                get { return m_Wizard.GetProject().ID; }
            }

            public override void ShowHelp()
            {
                // Uses the same help topic as the project export.
                HelpProvider.Singleton.ShowHelp(HelpTopics.Topic55_ExportProjects);
            }

            protected override void Localize(frmExport form)
            {
                Export.Localize(form, "Cap_Replication_Export_ProjectSharedMediasFile", "Cap_Replication_ClickFinish_ExportProject");
            }

            public override bool PrepareExport(ref ObjectsReplication objsReplica,
                                               RepositoryConnection connection)
            {
                return PrepareProjectSharedMediasExport(ref objsReplica, m_Wizard.GetProject());
            }
        }
	}
}
