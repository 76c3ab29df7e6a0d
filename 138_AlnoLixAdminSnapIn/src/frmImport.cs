/*
 * A multi-step import wizard that loads a replication export file into the repository named by
 * RepositoryConnection. The constructor picks an Import subclass by replication area; that object
 * builds an ordered list of WizardStep objects, each driving one panel of the form, and Next and
 * Back move an index through that list. When Next is pressed on the last step, the file's content
 * type is checked against the area's scope and Import.Execute runs the import. It may first copy
 * user settings to memory and restore them afterwards, and it runs inside a database transaction
 * that is rolled back on failure. The shared-media import needs SetProject to be called before the
 * import runs.
 */
using System;
using AlnoLix.Tools.Log;
using ZalneZa.Common.Extenders;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Replication;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
    public partial class frmImport : Form
    {
        /// <summary>
        /// Store name used only when the Import object builds the default file name for the source
        /// step.
        /// </summary>
        private string m_strCommonObjectStoreName;
        /// <summary>
        /// Chooses the Import subclass in Import.Factory and the scope that IsImportFileValid
        /// expects inside the file.
        /// </summary>
        private ReplicationArea m_enmReplicationArea;
        /// <summary>
        /// Owns the wizard step list and the import logic; created once in InitializeForm and used
        /// by every navigation method.
        /// </summary>
        private Import m_refImport;
        /// <summary>
        /// Zero-based index into m_refImport.WizardSteps; Next and Back keep it within 0 and Count
        /// - 1.
        /// </summary>
        private int m_intCurrentWizardStep;
        /// <summary>
        /// Target project for the shared-media import, read by ProjectSharedMediasImport only when
        /// the import runs.
        /// </summary>
        private Project m_Project;

        public RepositoryConnection RepositoryConnection { get; set; }

        /// <summary>
        /// The fields and RepositoryConnection are assigned before InitializeForm, because
        /// Import.Factory runs inside it and the Import constructor reads ConnectionString and
        /// DatabaseProviderType from RepositoryConnection.
        /// </summary>
        public frmImport(ReplicationArea replicationArea, string commonObjectStoreName, RepositoryConnection repositoryConnection)
        {
            InitializeComponent();

            m_strCommonObjectStoreName = commonObjectStoreName;
            m_enmReplicationArea = replicationArea;
            RepositoryConnection = repositoryConnection;

            InitializeForm();

            // Runs after InitializeForm's first ShowStep, so on the first step the Next caption
            // ends with " > " from here rather than " >" from ShowStep.
            LocalizeForm();
        }

        /// <summary>
        /// Must be called before Finish for a shared-media import, because
        /// ProjectSharedMediasImport reads the project through GetProject when the import starts.
        /// </summary>
        public void SetProject(Project project)
        {
            m_Project = project;
        }

        internal Project GetProject()
        {
            return m_Project;
        }

        /// <summary>
        /// The layout is set first so every step panel sits at the same spot. The four progress
        /// widgets stay hidden until Next reaches the import. Import.Factory throws DWCoreException
        /// for an unsupported area, so the form constructor fails in that case.
        /// </summary>
        private void InitializeForm()
        {
            SetFormLayout();
            picPicture.Image = ImageManager.Singleton.GetImage(SpecialImages.RepositoryWizard);
            pnlSource.BringToFront();

            m_refImport = Import.Factory(m_enmReplicationArea, this);

            StepProgress_lblDelete.Visible = false;
            StepProgress_pbarDelete.Visible = false;
            StepProgress_lblImport.Visible = false;
            StepProgress_pbarImport.Visible = false;

            ShowStep();
        }

        /// <summary>
        /// Sizes the client area to the picture panel plus one step panel across, and the picture
        /// plus the button strip down. For example, a 160-wide picture panel and a 400-wide source
        /// panel give a 560-wide client area. All step panels share one location and are stacked,
        /// so only the panel brought to the front is seen.
        /// </summary>
        private void SetFormLayout()
        {
            ClientSize = new System.Drawing.Size(pnlPicture.Width + pnlSource.Width, pnlPicture.Height + pnlButtons.Height);
            pnlPicture.Location = new System.Drawing.Point(0, 0);
            pnlSource.Location = new System.Drawing.Point(pnlPicture.Width, pnlPicture.Top);
            pnlOptions.Location = pnlSource.Location;
            pnlOptions2.Location = pnlSource.Location;
            pnlProgress.Location = pnlSource.Location;
            pnlButtons.Location = new System.Drawing.Point(pnlPicture.Left, pnlPicture.Height);
            pnlButtons.Width = this.Width;
        }

        private void LocalizeForm()
        {
            StepSource_btnBrowse.Image = ImageManager.Singleton.GetImage(Images.Browse);

            btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
            btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " > ";
            btnBack.Text = " < " + StringResource.Singleton.GetString("Btn_Back");
            btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
        }

        /// <summary>
        /// The current step must validate before anything moves. Below the last step it only
        /// advances. On the last step it runs the import. Any exception from validation, the file
        /// check or Execute is caught here and ends the dialog with Cancel. The busy cursor is
        /// always reset in finally.
        /// </summary>
        private void Next()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                if (!GetCurrentWizardStep().ValidateStep()) return;

                // For example, with four steps at index 3, 3 + 1 < 4 is false, so the Finish press
                // falls through to the import branch.
                if (m_intCurrentWizardStep + 1 < m_refImport.WizardSteps.Count)
                {
                    m_intCurrentWizardStep++;
                    ShowStep();
                }
                else
                {
                    StepProgress_lblDelete.Visible = true;
                    StepProgress_pbarDelete.Visible = true;
                    StepProgress_lblImport.Visible = true;
                    StepProgress_pbarImport.Visible = true;
                    // Repaints now so the progress bars appear before the import blocks the UI
                    // thread.
                    Update();

                    if (!IsImportFileValid())
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }

                    m_refImport.Execute();
                    // Set even when Execute reports a failure through a warning box, because
                    // Execute returns nothing to this method.
                    DialogResult = DialogResult.OK;
                }
            }
            catch
            {
                DialogResult = DialogResult.Cancel;
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// At index 0 the index stays put, but ShowStep still runs and redraws the first step.
        /// </summary>
        private void Back()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                if (m_intCurrentWizardStep - 1 >= 0)
                {
                    m_intCurrentWizardStep--;
                }
                ShowStep();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Refreshes the buttons for the current index, then enables only the current step's panel
        /// before that step brings its panel to the front and sets the title.
        /// </summary>
        private void ShowStep()
        {
            btnBack.Enabled = m_intCurrentWizardStep > 0;

            if (m_intCurrentWizardStep == m_refImport.WizardSteps.Count - 1)
            {
                btnNext.Text = StringResource.Singleton.GetString("Btn_Finish");
            }
            else
            {
                btnNext.Text = StringResource.Singleton.GetString("Btn_Next") + " >";
            }

            DisableInvisibleSteps();
            GetCurrentWizardStep().ShowMe();
        }

        /// <summary>
        /// Each step's Enabled maps to its own panel, so the hidden panels stacked behind the
        /// current one cannot take input or focus.
        /// </summary>
        private void DisableInvisibleSteps()
        {
            for (int index = 0; index < m_refImport.WizardSteps.Count; index++)
            {
                WizardStep step = (WizardStep)m_refImport.WizardSteps[index];
                step.Enabled = index == m_intCurrentWizardStep;
            }
        }

        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Help()
        {
            m_refImport.ShowHelp();
        }

        private WizardStep GetCurrentWizardStep()
        {
            // WizardSteps is a non-generic ArrayList, so the element is cast back here; every
            // entry is added as a WizardStep by the Import constructor.
            return m_refImport.WizardSteps[m_intCurrentWizardStep] as WizardStep;
        }

        /// <summary>
        /// Returns true only when the file's content type contains the scope identifier of the
        /// form's replication area. Otherwise it warns with that scope and returns false. A
        /// ContentReplicationVersionMismatchException gets its own warning. Other exceptions
        /// propagate, and Next turns them into Cancel.
        /// </summary>
        private bool IsImportFileValid()
        {
            try
            {
                string contentType = ObjectReplicationInformation.GetFileContentType(StepSource_txtPath.Text);
                if (contentType.Contains(ReplicationBase.ScopeIdentifier(m_enmReplicationArea)))
                {
                    return true;
                }

                string scope = ReplicationBase.ScopeIdentifier(m_enmReplicationArea);
                CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, Strings_Snapin.Error_InvalidNodeImport.RFormat(scope), CommonBoxButtons.OK, null);
            }
            catch (ContentReplicationVersionMismatchException)
            {
                CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, Strings_Snapin.Error_InvalidImportFile, CommonBoxButtons.OK, null);
            }

            return false;
        }

        /// <summary>
        /// Keeps focus on Next each time the form is activated, so Enter follows the AcceptButton
        /// set in the designer.
        /// </summary>
        private void frmImport_Activated(object sender, EventArgs e)
        {
            btnNext.Focus();
        }

        private void frmImport_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Help();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Next();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// The replace-driver box can be used only while Replace is selected. The designer sets
        /// Merge checked before attaching this handler, so it does not run for the initial state.
        /// </summary>
        private void StepOptions2_rdoMerge_CheckedChanged(object sender, EventArgs e)
        {
            StepOptions2_cbReplaceDriver.Enabled = !StepOptions2_rdoMerge.Checked;
        }

        #region Wizard steps

        /// <summary>
        /// One wizard page. Enabled and ShowMe act on a panel of the owning form, and ValidateStep
        /// decides whether Next may leave the page.
        /// </summary>
        private abstract class WizardStep
        {
            protected frmImport m_frmDialog;

            public abstract bool ValidateStep();

            public abstract void SetDialogTitle();

            public abstract bool Enabled { get; set; }

            public abstract void ShowMe();
        }

        private class SourceWizardStep : WizardStep
        {
            private readonly string m_strDefaultFileName;

            /// <summary>
            /// Hooks the browse button and prefills the path with the local application data folder
            /// plus the default name. For example, a store "Store1" and import type "Media" give
            /// "&lt;folder&gt;\Store1_Media.dat" on Windows.
            /// </summary>
            public SourceWizardStep(frmImport form, string defaultFileName)
            {
                m_frmDialog = form;
                m_strDefaultFileName = defaultFileName;

                m_frmDialog.StepSource_btnBrowse.Click += new EventHandler(StepSource_btnBrowse_Click);

                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                m_frmDialog.StepSource_txtPath.Text = string.Format("{0}{1}{2}", folder, Path.DirectorySeparatorChar, m_strDefaultFileName);
            }

            /// <summary>
            /// Clears any earlier error icon first, so a corrected path no longer shows it. The
            /// text is trimmed back into the box, so the later import uses the trimmed path. Empty
            /// text and a path to no existing file each set an error and block Next.
            /// </summary>
            public override bool ValidateStep()
            {
                m_frmDialog.errorProvider.SetError(m_frmDialog.StepSource_txtPath, string.Empty);
                m_frmDialog.StepSource_txtPath.Text = m_frmDialog.StepSource_txtPath.Text.Trim();

                if (string.IsNullOrEmpty(m_frmDialog.StepSource_txtPath.Text))
                {
                    m_frmDialog.errorProvider.SetError(m_frmDialog.StepSource_txtPath, StringResource.Singleton.GetString("Msg_Error_SelectValidFile"));
                    return false;
                }

                if (!File.Exists(m_frmDialog.StepSource_txtPath.Text))
                {
                    m_frmDialog.errorProvider.SetError(m_frmDialog.StepSource_txtPath, StringResource.Singleton.GetString("Msg_Error_InvalidPath"));
                    return false;
                }

                return true;
            }

            public override void SetDialogTitle()
            {
                m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Replication_SpecifyImportFile");
            }

            public override bool Enabled
            {
                get { return m_frmDialog.pnlSource.Enabled; }
                set { m_frmDialog.pnlSource.Enabled = value; }
            }

            public override void ShowMe()
            {
                SetDialogTitle();
                m_frmDialog.pnlSource.BringToFront();
            }

            /// <summary>
            /// Leaves the path unchanged unless the dialog returns OK.
            /// </summary>
            private void StepSource_btnBrowse_Click(object sender, EventArgs e)
            {
                m_frmDialog.fileOpener.Title = StringResource.Singleton.GetString("Cap_Replication_SpecifyImportFile");
                m_frmDialog.fileOpener.Filter = "Data files (*.dat)|*.dat|All files (*.*)|*.*";
                if (m_frmDialog.fileOpener.ShowDialog() != DialogResult.OK) return;
                m_frmDialog.StepSource_txtPath.Text = m_frmDialog.fileOpener.FileName;
            }
        }

        private class OptionsWizardStep : WizardStep
        {
            public OptionsWizardStep(frmImport wizardDialog)
            {
                m_frmDialog = wizardDialog;
            }

            public override bool ValidateStep()
            {
                return true;
            }

            public override void SetDialogTitle()
            {
                m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Replication_SpecifyOptions");
            }

            public override bool Enabled
            {
                get { return m_frmDialog.pnlOptions.Enabled; }
                set { m_frmDialog.pnlOptions.Enabled = value; }
            }

            public override void ShowMe()
            {
                SetDialogTitle();
                m_frmDialog.pnlOptions.BringToFront();
            }
        }

        private class Options2WizardStep : WizardStep
        {
            public Options2WizardStep(frmImport wizardDialog)
            {
                m_frmDialog = wizardDialog;
            }

            public override bool ValidateStep()
            {
                return true;
            }

            public override void SetDialogTitle()
            {
                m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Replication_SpecifyOptions2");
            }

            public override bool Enabled
            {
                get { return m_frmDialog.pnlOptions2.Enabled; }
                set { m_frmDialog.pnlOptions2.Enabled = value; }
            }

            public override void ShowMe()
            {
                SetDialogTitle();
                m_frmDialog.pnlOptions2.BringToFront();
            }
        }

        /// <summary>
        /// Last page in every step list, so Finish is pressed on it and the import fills its two
        /// progress bars.
        /// </summary>
        private class ProgressWizardStep : WizardStep
        {
            public ProgressWizardStep(frmImport wizardDialog)
            {
                m_frmDialog = wizardDialog;
            }

            public override bool ValidateStep()
            {
                return true;
            }

            public override void SetDialogTitle()
            {
                m_frmDialog.Text = StringResource.Singleton.GetString("Cap_Importing_Data");
            }

            public override bool Enabled
            {
                get { return m_frmDialog.pnlProgress.Enabled; }
                set { m_frmDialog.pnlProgress.Enabled = value; }
            }

            /// <summary>
            /// Resets both bars so a return to this page starts from zero.
            /// </summary>
            public override void ShowMe()
            {
                SetDialogTitle();
                m_frmDialog.StepProgress_pbarDelete.Value = 0;
                m_frmDialog.StepProgress_pbarImport.Value = 0;
                m_frmDialog.pnlProgress.BringToFront();
            }
        }

        #endregion

        #region Imports

        /// <summary>
        /// Holds the step list and the shared import routines; each subclass supplies help,
        /// localization and its own ImportToDestination for one replication area.
        /// </summary>
        private abstract class Import
        {
            #region Private constants

            /// <summary>
            /// Filled with the common object store name and the import type to make the default
            /// source file name.
            /// </summary>
            private const string Const_DefaultFileNameTemplate = "{0}_{1}.dat";

            /// <summary>
            /// Table and column names inside the exported shared-media data sets that
            /// ImportMediaRecords reads.
            /// </summary>
            private const string DbSharedMediaTable = "COSHAREDMEDIA";
            private const string DbSharedMediaId = "IDSHAREDMEDIA";
            private const string DbSharedMediaName = "NAME";
            private const string DbSharedMediaDescription = "DESCRIPTION";
            private const string DbSharedMediaProjectId = "IDAPP";
            private const string DbSharedMediaTypeId = "IDMEDIATYPE";
            private const string DbSharedMediaPath = "PATH";
            private const string DbSharedMediaMultimedia = "MULTIMEDIA";

            #endregion

            protected readonly frmImport m_frmImport;
            private readonly string m_strConnectionString;
            private readonly DatabaseProviderType m_enmDatabaseProviderType;
            /// <summary>
            /// m_bReplace and m_bReplaceDriver are read from the Options2 controls at the start of
            /// each ImportToDestination call.
            /// </summary>
            private bool m_bReplace;
            private bool m_bReplaceDriver;
            protected Project m_Project;
            /// <summary>
            /// Filled by OnProcessExternalData while the file is imported, then applied by
            /// UpdateSsoLink before the commit.
            /// </summary>
            private SsoLinkDetails m_SsoLink;
            private bool isSsoLinkAdmin;
            /// <summary>
            /// Created only for SSO link administrators; UpdateSsoLink uses it only when a link was
            /// read, and OnProcessExternalData throws for non-administrators in that case, so it is
            /// set whenever it is used.
            /// </summary>
            private SSO sso;

            private readonly ArrayList m_alstWizardSteps = new ArrayList();
            /// <summary>
            /// Holds the destination's user settings between CopyDestinationUserSettingsToMemory
            /// and CopyDestinationUserSettingsFromMemory within one Execute.
            /// </summary>
            private readonly MemoryStream m_refMemoryStream = new MemoryStream();

            public abstract void ShowHelp();

            protected abstract bool ImportToDestination();

            protected abstract void Localize(frmImport form);

            /// <summary>
            /// The abstract Localize call runs before the derived constructor body, so overrides
            /// must not rely on fields that body sets.
            /// </summary>
            protected Import(frmImport wizardForm, string importType)
            {
                m_frmImport = wizardForm;
                m_strConnectionString = m_frmImport.RepositoryConnection.ConnectionString;
                m_enmDatabaseProviderType = m_frmImport.RepositoryConnection.DatabaseProviderType;

                Localize(wizardForm);

                string defaultFileName = string.Format(Const_DefaultFileNameTemplate, wizardForm.m_strCommonObjectStoreName, importType);

                // The order added here is the wizard order: source, import type, user settings
                // only for "CommonObjectStore", then progress. That gives four steps or three.
                m_alstWizardSteps.Add(new SourceWizardStep(wizardForm, defaultFileName));
                m_alstWizardSteps.Add(new Options2WizardStep(wizardForm));
                if (importType == "CommonObjectStore")
                {
                    m_alstWizardSteps.Add(new OptionsWizardStep(wizardForm));
                }
                else
                {
                    // With no options step the radio cannot be changed, so unchecking it makes the
                    // base Execute skip the settings copy.
                    m_frmImport.StepOptions_rdoPreserveSettings.Checked = false;
                }
                m_alstWizardSteps.Add(new ProgressWizardStep(wizardForm));
            }

            public static Import Factory(ReplicationArea replicationArea, frmImport wizardForm)
            {
                switch (replicationArea)
                {
                    case ReplicationArea.ReplicateSSO:
                        return new SSOImport(wizardForm);
                    case ReplicationArea.ReplicateObject:
                        return new ProjectsImport(wizardForm);
                    case ReplicationArea.ReplicateDWCore:
                        return new CommonObjectStoreImport(wizardForm);
                    case ReplicationArea.ReplicateMediaFiles:
                        return new ProjectSharedMediasImport(wizardForm);
                    default:
                        throw new DWCoreException(StringResource.Singleton.GetString("Msg_Error_ReplicationArea_Invalid"));
                }
            }

            /// <summary>
            /// Sets the texts shared by all imports; the two keys differ per subclass and
            /// LocalizeStepOptions can be overridden to leave the options page untouched.
            /// </summary>
            protected void Localize(frmImport form, string importFileDesc, string clickFinishDesc)
            {
                form.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Source");
                form.StepSource_lblDescription.Text = StringResource.Singleton.GetString(importFileDesc);
                LocalizeStepOptions(form);
                form.StepProgress_lblDescription.Text = StringResource.Singleton.GetString(clickFinishDesc);
                form.StepOptions2_lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_ImportTypeSettings");
                form.StepOptions2_rdoMerge.Text = StringResource.Singleton.GetString("Cap_Replication_ImportMerge");
                form.StepOptions2_rdoReplace.Text = StringResource.Singleton.GetString("Cap_Replication_ImportReplace");
                form.StepOptions2_cbReplaceDriver.Text = StringResource.Singleton.GetString("Cap_Replication_ImportReplaceDriver");
            }

            protected virtual void LocalizeStepOptions(frmImport form)
            {
                form.StepOptions_lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_SaveUserSettings");
                form.StepOptions_rdoPreserveSettings.Text = StringResource.Singleton.GetString("Cap_Replication_SaveUserYes");
                form.StepOptions_rdoDontPreserveSettings.Text = StringResource.Singleton.GetString("Cap_Replication_SaveUserNo");
            }

            /// <summary>
            /// Imports the file inside one transaction on the target connection. When Replace is
            /// chosen, the target content for the area is deleted first through a
            /// ContentReplication that shares that connection. Any failure is logged unless it is a
            /// DWCoreException, shown with its inner message, and rolled back, and the method
            /// returns false. Both replication objects are disposed on every path.
            /// </summary>
            protected bool ImportToDestination(ReplicationArea replicationArea)
            {
                ObjectsReplication srcProxy = null;
                ContentReplication contentReplication = null;

                m_bReplace = m_frmImport.StepOptions2_rdoReplace.Checked;
                m_bReplaceDriver = m_frmImport.StepOptions2_cbReplaceDriver.Checked;

                try
                {
                    srcProxy = new ObjectsReplication();
                    srcProxy.SetTargetConnection(m_strConnectionString, m_enmDatabaseProviderType);
                    srcProxy.OnTransferProgress += OnTransferProgress;
                    srcProxy.OnProcessExternalData += OnProcessExternalData;

                    srcProxy.BeginTransaction();
                    // Stops before any delete or import when BeginTransaction did not leave the
                    // connection in a transaction, so nothing runs outside one.
                    if (!srcProxy.TargetConnection.InTransaction)
                    {
                        throw new DWCoreException(Strings_Exceptions.Exp_DbTransactionNotStarted);
                    }

                    isSsoLinkAdmin = m_frmImport.RepositoryConnection.IsSsoLinkAdministrator;
                    if (isSsoLinkAdmin)
                    {
                        sso = new SSO(m_frmImport.RepositoryConnection);
                    }

                    if (m_bReplace)
                    {
                        contentReplication = new ContentReplication
                        {
                            TargetConnection = srcProxy.TargetConnection,
                            Area = replicationArea
                        };
                        contentReplication.OnTransferProgress += OnTransferProgress;

                        // Unless "replace driver" is ticked, the oCustomSSO table is excluded from
                        // the delete.
                        if (!m_bReplaceDriver)
                        {
                            contentReplication.NoDeleteOnTargetTable("oCustomSSO");
                        }
                        contentReplication.DeleteTarget();
                    }

                    srcProxy.Import(Guid.Empty, null, m_frmImport.StepSource_txtPath.Text, ReplicationBase.ScopeIdentifier(replicationArea));
                    // Runs after the import, because the link details only arrive through
                    // OnProcessExternalData during srcProxy.Import, and before the commit.
                    UpdateSsoLink();
                    srcProxy.CommitTransaction();
                    return true;
                }
                catch (Exception ex)
                {
                    if (!(ex is DWCoreException))
                    {
                        LOG.WriteError(ex);
                    }

                    string message = ex.Message;
                    if (ex.InnerException != null && ex.InnerException.Message != null)
                    {
                        message = message + "\n" + ex.InnerException.Message;
                    }
                    CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, message, CommonBoxButtons.OK, null);

                    // The rollback has its own catch so a failing rollback cannot hide the first
                    // error or skip the return false.
                    try
                    {
                        if (srcProxy != null)
                        {
                            srcProxy.RollbackTransaction();
                        }
                    }
                    catch (Exception rollbackEx)
                    {
                        if (!(rollbackEx is DWCoreException))
                        {
                            LOG.WriteError(rollbackEx);
                        }
                    }
                }
                finally
                {
                    if (contentReplication != null)
                    {
                        contentReplication.Dispose();
                    }
                    if (srcProxy != null)
                    {
                        srcProxy.Dispose();
                    }
                }

                return false;
            }

            /// <summary>
            /// Does nothing when the file carried no SSO link. Only the SQL Server 2000 and Oracle
            /// 9i providers are handled; any other provider leaves the link unchanged.
            /// </summary>
            private void UpdateSsoLink()
            {
                if (m_SsoLink == null) return;

                switch (m_SsoLink.Provider)
                {
                    case DatabaseProviderType.SqlServer2000:
                        sso.SetSqlServerConnectionString(m_SsoLink.ConnectionString, isSsoLinkAdmin);
                        break;
                    case DatabaseProviderType.Oracle9i:
                        sso.SetOracle9iConnectionString(m_SsoLink.ConnectionString, isSsoLinkAdmin);
                        break;
                }
            }

            /// <summary>
            /// External data is taken as link details only when its type name equals that of
            /// string[], which is "System.String[]". Throwing DWCorePermissionException here for a
            /// non-administrator stops srcProxy.Import, and ImportToDestination then rolls back.
            /// </summary>
            private void OnProcessExternalData(object sender, ProcessExternalDataEventArgs e)
            {
                if (string.Compare(e.ExternalDataType, typeof(string[]).ToString()) == 0)
                {
                    string[] linkData = (string[])e.ExternalData;
                    m_SsoLink = SsoLinkDetails.FromArray(linkData);
                }

                if (m_SsoLink != null && !isSsoLinkAdmin)
                {
                    throw new DWCorePermissionException("SecurityAdmin");
                }
            }

            /// <summary>
            /// When settings are preserved the three calls short-circuit. A failed snapshot skips
            /// the import, and a failed import skips restoring the settings. The form closes only
            /// after full success.
            /// </summary>
            public virtual void Execute()
            {
                if (m_frmImport.StepOptions_rdoPreserveSettings.Checked)
                {
                    if (CopyDestinationUserSettingsToMemory() && ImportToDestination() && CopyDestinationUserSettingsFromMemory())
                    {
                        CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, StringResource.Singleton.GetString("Msg_ImportFinishedSuccessfully"), m_frmImport.Icon);
                        m_frmImport.Close();
                    }
                }
                else if (ImportToDestination())
                {
                    CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, StringResource.Singleton.GetString("Msg_ImportFinishedSuccessfully"), m_frmImport.Icon);
                    m_frmImport.Close();
                }
            }

            public ArrayList WizardSteps
            {
                get { return m_alstWizardSteps; }
            }

            /// <summary>
            /// Exports the destination's permissions and settings into m_refMemoryStream, with the
            /// repository as source and no target. If the source settings are not checked in, it
            /// warns, closes the form and returns false before exporting. Other failures are
            /// logged, shown and rolled back.
            /// </summary>
            private bool CopyDestinationUserSettingsToMemory()
            {
                PermissionAndSettingsReplication permissionAndSettings = null;
                try
                {
                    permissionAndSettings = new PermissionAndSettingsReplication(m_strConnectionString, m_enmDatabaseProviderType, null, DatabaseProviderType.SqlServer2000);

                    try
                    {
                        if (!permissionAndSettings.SourceSettingsCheckedIn())
                        {
                            throw new SourceSettingsNotCheckedInException();
                        }
                    }
                    catch (SourceSettingsNotCheckedInException ex)
                    {
                        CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, CommonBoxButtons.OK, null);
                        m_frmImport.Close();
                        return false;
                    }

                    permissionAndSettings.SourceSettingChecked = true;
                    permissionAndSettings.BeginTransaction();
                    permissionAndSettings.Export(m_refMemoryStream);
                    permissionAndSettings.CommitTransaction();
                    return true;
                }
                catch (Exception ex)
                {
                    if (!(ex is DWCoreException))
                    {
                        LOG.WriteError(ex);
                    }

                    CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, CommonBoxButtons.OK, null);
                    permissionAndSettings.RollbackTransaction();
                }

                return false;
            }

            /// <summary>
            /// Writes the snapshot back with the roles swapped, so the repository is now the
            /// target. Position is reset to 0 because the export left it at the end of the stream.
            /// </summary>
            private bool CopyDestinationUserSettingsFromMemory()
            {
                PermissionAndSettingsReplication permissionAndSettings = new PermissionAndSettingsReplication(null, DatabaseProviderType.SqlServer2000, m_strConnectionString, m_enmDatabaseProviderType);
                try
                {
                    m_refMemoryStream.Position = 0;
                    permissionAndSettings.BeginTransaction();
                    permissionAndSettings.Import(m_refMemoryStream);
                    permissionAndSettings.CommitTransaction();
                    return true;
                }
                catch (Exception ex)
                {
                    if (!(ex is DWCoreException))
                    {
                        LOG.WriteError(ex);
                    }

                    CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, CommonBoxButtons.OK, null);
                    permissionAndSettings.RollbackTransaction();
                }

                return false;
            }

            /// <summary>
            /// Called from the replication objects and from ImportMediaFiles. Maximum is updated
            /// before Value because a ProgressBar throws when Value lies outside Minimum..Maximum.
            /// For example, with Max 50 and Current 10, Maximum becomes 50 and then Value becomes
            /// 10.
            /// </summary>
            private void OnTransferProgress(object sender, TransferProgressEventArgs e)
            {
                switch (e.ProgressType)
                {
                    case ProgressArea.DeleteProgress:
                        if (m_frmImport.StepProgress_pbarDelete.Maximum != e.Max)
                        {
                            m_frmImport.StepProgress_pbarDelete.Maximum = e.Max;
                        }
                        m_frmImport.StepProgress_pbarDelete.Value = e.Current;
                        break;

                    case ProgressArea.ImportProgress:
                        if (m_frmImport.StepProgress_pbarImport.Maximum != e.Max)
                        {
                            m_frmImport.StepProgress_pbarImport.Maximum = e.Max;
                        }
                        m_frmImport.StepProgress_pbarImport.Value = e.Current;
                        break;
                }
            }

            /// <summary>
            /// Imports shared media into m_Project under a transaction on the project root rather
            /// than on srcProxy. Replace first deletes every existing shared media. The proxy then
            /// collects the file's data sets into a list instead of writing them. The shared-media
            /// rows are inserted through ImportMediaRecords, and the transaction is committed.
            /// </summary>
            protected bool ImportMediaFiles(string filePath, bool replace)
            {
                ObjectsReplication srcProxy = null;
                try
                {
                    srcProxy = new ObjectsReplication();
                    srcProxy.SetTargetConnection(m_strConnectionString, m_enmDatabaseProviderType);
                    srcProxy.OnTransferProgress += OnTransferProgress;

                    m_Project.Root().BeginTransaction();
                    if (!m_Project.Root().InTransaction())
                    {
                        throw new DWCoreException(Strings_Exceptions.Exp_DbTransactionNotStarted);
                    }

                    if (replace)
                    {
                        int total = m_Project.ProjectSharedMedias.Count;
                        TransferProgressEventArgs progress = new TransferProgressEventArgs(ProgressArea.DeleteProgress, 0, total);
                        OnTransferProgress(this, progress);

                        // Always takes item 0, so the loop ends only because each delete removes
                        // that item from ProjectSharedMedias. Progress is total minus what
                        // remains; for example, with 5 items the bar reads 1 after the first
                        // delete and 5 at the end.
                        while (m_Project.ProjectSharedMedias.Count > 0)
                        {
                            ProjectSharedMedia media = m_Project.ProjectSharedMedias[0];
                            media.CheckoutRecursive(true, true);
                            media.DeleteRecursive(true);
                            media.CheckinRecursive(true);

                            progress = new TransferProgressEventArgs(ProgressArea.DeleteProgress, total - m_Project.ProjectSharedMedias.Count, total);
                            OnTransferProgress(this, progress);
                        }
                    }

                    ObjectReplicationInformation information = srcProxy.GetInformation(filePath);

                    List<KeyValuePair<string, DataSet>> output = new List<KeyValuePair<string, DataSet>>();
                    // With ImportToDatabase off, the proxy fills output with table-name and
                    // DataSet pairs instead of writing to the database.
                    srcProxy.ImportToDatabase = false;
                    srcProxy.ExternalOutput = output;

                    // IDs are compared as strings. The last argument is false when the file's
                    // object ID equals the target project's ID, and true otherwise.
                    if (information.ObjectID.ToString() == m_Project.ID.ToString())
                    {
                        srcProxy.Import(m_Project.ID, Project.ObjectName(), filePath, ProjectSharedMedia.ObjectName(), false);
                    }
                    else
                    {
                        srcProxy.Import(m_Project.ID, Project.ObjectName(), filePath, ProjectSharedMedia.ObjectName(), true);
                    }

                    // Keeps only the pairs keyed with the shared-media table; other tables in the
                    // file are ignored.
                    List<KeyValuePair<string, DataSet>> mediaRecords = output.FindAll(rec => rec.Key == DbSharedMediaTable);
                    ImportMediaRecords(mediaRecords);

                    m_Project.Root().CommitTransaction();
                    return true;
                }
                catch (Exception ex)
                {
                    if (!(ex is DWCoreException))
                    {
                        LOG.WriteError(ex);
                    }

                    string message = ex.Message;
                    if (ex.InnerException != null && ex.InnerException.Message != null)
                    {
                        message = message + "\n" + ex.InnerException.Message;
                    }
                    CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, message, CommonBoxButtons.OK, null);

                    try
                    {
                        m_Project.Root().RollbackTransaction();
                    }
                    catch (Exception rollbackEx)
                    {
                        if (!(rollbackEx is DWCoreException))
                        {
                            LOG.WriteError(rollbackEx);
                        }
                    }
                }
                finally
                {
                    if (srcProxy != null)
                    {
                        srcProxy.Dispose();
                    }
                }

                return false;
            }

            /// <summary>
            /// Builds one new row per record from the first row of its shared-media table, and
            /// skips records with no rows. A record whose name equals an existing shared media in
            /// the project, compared case-sensitively, raises a warning and is skipped. The loop
            /// does not stop at the first match, so each matching media shows a warning.
            /// </summary>
            private void ImportMediaRecords(List<KeyValuePair<string, DataSet>> mediaRecords)
            {
                IDWCoreDataObject connRepository = m_frmImport.RepositoryConnection.FlatRoot;
                if (connRepository == null)
                    throw new DWCoreMissingConnectionException();

                foreach (KeyValuePair<string, DataSet> record in mediaRecords)
                {
                    // A fresh blank table per record, so each Insert carries exactly one new row.
                    DataTable mediaTable = connRepository.SelectBlanco(ProjectSharedMedia.ObjectName());

                    if (record.Value.Tables[DbSharedMediaTable].Rows.Count > 0)
                    {
                        bool nameExists = false;
                        DataRow sourceRow = record.Value.Tables[DbSharedMediaTable].Rows[0];
                        DataRow newRow = mediaTable.NewRow();
                        // Upper-cased so the same ID string is used for the inserted row and for
                        // the Checkin call.
                        string mediaId = sourceRow[DbSharedMediaId].ToString().ToUpperInvariant();
                        string mediaName = sourceRow[DbSharedMediaName].ToString();

                        foreach (ProjectSharedMedia media in m_Project.ProjectSharedMedias)
                        {
                            if (media.Name == mediaName)
                            {
                                CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, Strings_Controls.Warning_MediaNameExist.RFormat(mediaName), CommonBoxButtons.OK, null);
                                nameExists = true;
                            }
                        }

                        if (!nameExists)
                        {
                            // The stream's ToArray returns a copy of the stored bytes, so the new
                            // row does not share the source row's array.
                            byte[] content = (byte[])sourceRow[DbSharedMediaMultimedia];
                            using (MemoryStream stream = new MemoryStream(content))
                            {
                                newRow[ProjectSharedMedia.Property_MediaStream] = stream.ToArray();
                            }

                            newRow[ProjectSharedMedia.Property_ID] = mediaId;
                            newRow[ProjectSharedMedia.Property_Name] = mediaName;
                            newRow[ProjectSharedMedia.Property_Description] = sourceRow[DbSharedMediaDescription];
                            newRow[ProjectSharedMedia.Property_IDProject] = m_Project.ID.ToString().ToUpperInvariant();
                            newRow[ProjectSharedMedia.Property_IDProjectMediaType] = sourceRow[DbSharedMediaTypeId].ToString().ToUpperInvariant();
                            newRow[ProjectSharedMedia.Property_Filename] = sourceRow[DbSharedMediaPath];
                            // The imported media starts with no linked project content and state
                            // 0.
                            newRow[ProjectSharedMedia.Property_IDProjectContent] = DBNull.Value;
                            newRow[ProjectSharedMedia.Property_ProjectContentState] = 0;

                            mediaTable.Rows.Add(newRow);
                            connRepository.Insert(ProjectSharedMedia.ObjectName(), mediaTable);
                            connRepository.Checkin(ProjectSharedMedia.ObjectName(), mediaId, true, string.Empty);
                        }
                    }
                }
            }
        }

        private class CommonObjectStoreImport : Import
        {
            public CommonObjectStoreImport(frmImport wizardForm)
                : base(wizardForm, ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateDWCore))
            {
                // Only the common object store and SSO imports show the replace-driver box; the
                // two project imports hide it.
                wizardForm.StepOptions2_cbReplaceDriver.Visible = true;
            }

            protected override void Localize(frmImport form)
            {
                Localize(form, "Cap_Replication_Select_Importfile", "Cap_Replication_ClickFinishImport");
            }

            public override void ShowHelp()
            {
                QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.dialog_import_object_stores);
            }

            protected override bool ImportToDestination()
            {
                return ImportToDestination(ReplicationArea.ReplicateDWCore);
            }
        }

        private class SSOImport : Import
        {
            public SSOImport(frmImport wizardForm)
                : base(wizardForm, ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateSSO))
            {
                // Hides the user-settings page, and LocalizeStepOptions is overridden empty, so
                // its texts are never set for this import.
                wizardForm.pnlOptions.Visible = false;
                wizardForm.StepOptions2_cbReplaceDriver.Visible = true;
            }

            protected override void Localize(frmImport form)
            {
                Localize(form, "Cap_Replication_Select_SSOImportFile", "Cap_Replication_ClickFinish_ImportSSO");
            }

            protected override void LocalizeStepOptions(frmImport form)
            {
            }

            public override void ShowHelp()
            {
                QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.dialog_import_sso_table);
            }

            protected override bool ImportToDestination()
            {
                return ImportToDestination(ReplicationArea.ReplicateSSO);
            }

            /// <summary>
            /// Always skips the user-settings copy, whatever the preserve radio holds, and runs the
            /// import alone.
            /// </summary>
            public override void Execute()
            {
                if (ImportToDestination())
                {
                    CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, StringResource.Singleton.GetString("Msg_ImportFinishedSuccessfully"), m_frmImport.Icon);
                    m_frmImport.Close();
                }
            }
        }

        private class ProjectsImport : Import
        {
            public ProjectsImport(frmImport wizardForm)
                : base(wizardForm, ReplicationBase.ScopeIdentifier(ReplicationArea.ReplicateObject))
            {
                wizardForm.StepOptions2_cbReplaceDriver.Visible = false;
            }

            protected override void Localize(frmImport form)
            {
                Localize(form, "Cap_Replication_Select_ProjectImportFile", "Cap_Replication_ClickFinish_ImportProject");
            }

            public override void ShowHelp()
            {
                QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.dialog_import_project_content);
            }

            protected override bool ImportToDestination()
            {
                return ImportToDestination(ReplicationArea.ReplicateObject);
            }
        }

        private class ProjectSharedMediasImport : Import
        {
            private readonly frmImport m_Wizard;

            /// <summary>
            /// Passes the shared-media object name as the import type, so the default file name and
            /// the step list use it. The file check in IsImportFileValid still uses the scope of
            /// the media replication area.
            /// </summary>
            public ProjectSharedMediasImport(frmImport wizardForm)
                : base(wizardForm, ProjectSharedMedia.ObjectName())
            {
                m_Wizard = wizardForm;
                wizardForm.StepOptions2_cbReplaceDriver.Visible = false;
            }

            protected override void Localize(frmImport form)
            {
                Localize(form, "Cap_Replication_Select_ProjectSharedMediaImportFile", "Cap_Replication_ClickFinish_ImportProject");
            }

            public override void ShowHelp()
            {
                QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.dialog_import_project_content);
            }

            /// <summary>
            /// Reads the project from the form only now, so SetProject must have been called before
            /// Finish. The replace flag comes straight from the Replace radio.
            /// </summary>
            protected override bool ImportToDestination()
            {
                m_Project = m_Wizard.GetProject();
                return ImportMediaFiles(m_frmImport.StepSource_txtPath.Text, m_frmImport.StepOptions2_rdoReplace.Checked);
            }
        }

        #endregion
    }
}
