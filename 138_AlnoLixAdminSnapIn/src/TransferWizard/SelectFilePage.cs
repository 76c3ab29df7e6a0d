/*
 * Lets the user choose the file for an export or import in the transfer wizard. Initialize sets
 * the captions and a starting path from the transfer direction and object type, and the browse
 * button opens a save or open dialog. NextPage runs IsValid before routing to the change-name page
 * or the finish page. Reading Result stores the path in the shared WizardResult and, on import,
 * loads the object name and ID from the file. Every error message on this page is attached to the
 * browse button, not the text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Replication;

namespace AlnoLix.Admin.SnapIn.TransferWizard
{
    public class SelectFilePage : UserControl, IWizardPage
    {
        #region Constants

        /// <summary>
        /// Filled with the store name, the object type and the object name, for example
        /// "Main_Project_Alpha.od".
        /// </summary>
        const String Const_DefaultFileNameTemplate = "{0}_{1}_{2}.od";

        #endregion Constants

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFilePage));
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.fileOpener = new System.Windows.Forms.OpenFileDialog();
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.Name = "txtPath";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.StepDestination_btnBrowse_Click);
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // SelectFilePage
            // 
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblPath);
            this.Name = "SelectFilePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code

        #region Attributes

        private TextBox txtPath;
        private Label lblDescription;
        private Label lblPath;
        private ErrorProvider errorProvider1;
        private Button btnBrowse;
        WizardResult m_Result = null;
        private OpenFileDialog fileOpener;

        /// <summary>
        /// Set only for export in Initialize, and used as the starting name in the save dialog.
        /// </summary>
        String m_DefaultFilename = null;
        private SaveFileDialog saveFile;
        private System.ComponentModel.IContainer components;

        #endregion Attributes

        #region Constructors

        public SelectFilePage()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        bool IWizardPage.IsValid
        {
            get { return true; }
        }
        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                return WizardPage.SelectFile;
            }
        }
        WizardPage IWizardPage.NextPage
        {
            get
            {
                // Validation runs here. An invalid file keeps the user on this page with the error
                // icon on the browse button.
                if (IsValid())
                {
                    // Exports and common object store transfers go straight to Finish; other
                    // imports go to the change-name page.
                    m_Result.AfterChangeNamePage = false;
                    if ((m_Result.TransferType == TransferType.Export) || (m_Result.TransferObjectType == TransferObjectType.COS))
                    {
                       return WizardPage.Finish;
                    }
                    return WizardPage.ChangeName;
                }
                return WizardPage.SelectFile;
            }
        }

        bool IWizardPage.IsLastPage
        {
            get { return false; }
        }

        #endregion Properties

        #region Methods

        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            btnBrowse.Image = ImageManager.Singleton.GetImage(Resource.Images.Image_OpenFile);
            m_Result = wizardResult;
            // Reset so the flag is false each time this page is entered.
            m_Result.AfterChangeNamePage = false;
            // Object types not named in the inner switches leave lblDescription unchanged.
            switch (m_Result.TransferType)
            {
                case TransferType.Export:
                    switch (m_Result.TransferObjectType)
                    {
                        case TransferObjectType.Project:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Export_ProjectFile");
                            break;
                        case TransferObjectType.AleaPerm:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Export_AleaFile");
                            break;
                        case TransferObjectType.COS:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Export_File");
                            break;
                        case TransferObjectType.SSO:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Export_SSOFile");
                            break;
                    }

                    // ParentForm is dereferenced here, so the page has to be hosted in a form
                    // before Initialize runs.
                    ParentForm.Text = StringResource.Singleton.GetString("Cap_Replication_SpecifyExportFile");
                    lblPath.Text = StringResource.Singleton.GetString("Cap_ExportFile");

                    // Built from the source store connection, so an export needs
                    // SourceRepoConnection set beforehand.
                    m_DefaultFilename = String.Format(Const_DefaultFileNameTemplate, m_Result.SourceRepoConnection.CommonObjectStore.Name, m_Result.ObjectType, m_Result.ObjectName);
                    // A filename already in the result, for example after stepping back, is kept
                    // in preference to the default under the local application data folder.
                    if (String.IsNullOrEmpty(m_Result.Filename))
                        txtPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + m_DefaultFilename;
                    else
                        txtPath.Text = m_Result.Filename;

                    break;
                case TransferType.Import:
                    switch (m_Result.TransferObjectType)
                    {
                        case TransferObjectType.Project:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_ProjectImportFile");
                            break;
                        case TransferObjectType.AleaPerm:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_AleaImportFile");
                            break;
                        case TransferObjectType.COS:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_Importfile");
                            break;
                        case TransferObjectType.SSO:
                            lblDescription.Text = StringResource.Singleton.GetString("Cap_Replication_Select_SSOImportFile");
                            break;
                    }

                    ParentForm.Text = StringResource.Singleton.GetString("Cap_Replication_SpecifyImportFile");
                    lblPath.Text = StringResource.Singleton.GetString("Cap_ImportFile");
                    // Import starts with the folder path only, so the user still has to pick a
                    // file before IsValid accepts it.
                    if (String.IsNullOrEmpty(m_Result.Filename))
                        txtPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    else
                        txtPath.Text = m_Result.Filename;
                    break;
            }
        }

        private void pnlPage_Paint(object sender, PaintEventArgs e)
        {

        }

        WizardResult IWizardPage.Result
        {
            get
            {
                switch (m_Result.TransferType)
                {
                    case TransferType.Import:
                        m_Result.Filename = txtPath.Text;
                        // The file is read again here, so it must still be readable when Result is
                        // fetched. The object name and ID come from the file, not from earlier
                        // pages.
                        ObjectReplicationInformation importInformation = ObjectReplicationInformation.LoadInfo(m_Result.Filename);
                        m_Result.ObjectName = importInformation.ObjectName;
                        m_Result.ObjectID = importInformation.ObjectID;
                        break;
                    case TransferType.Export:
                        m_Result.Filename = txtPath.Text;
                        break;
                }
                return m_Result;
            }
        }

        #endregion Methods

        #region Events

        private void StepDestination_btnBrowse_Click(object sender, EventArgs e)
        {
            switch (m_Result.TransferType)
            {
                case TransferType.Import:
                    fileOpener.Title = StringResource.Singleton.GetString("Cap_Replication_SpecifyImportFile");
                    // The filter lists .od files first, with all files as the second choice.
                    fileOpener.Filter = "Data files (*.od)|*.od|All files (*.*)|*.*";

                    // Cancelling leaves the current path unchanged.
                    if (fileOpener.ShowDialog() != DialogResult.OK)
                        return;
                    txtPath.Text = fileOpener.FileName;
                    break;

                case TransferType.Export:
                    saveFile.Title = StringResource.Singleton.GetString("Cap_Replication_SpecifyExportFile");
                    saveFile.Filter = "Data files (*.od)|*.od|All files (*.*)|*.*";
                    // The save dialog starts with the default name built in Initialize.
                    saveFile.FileName = m_DefaultFilename;
                    if (saveFile.ShowDialog() != DialogResult.OK)
                        return;
                    txtPath.Text = saveFile.FileName;
                    break;
            }
        }

        #endregion Events

        #region Global tools

        private void ClearErrorProvider()
        {
            errorProvider1.SetError(btnBrowse, String.Empty);
        }

        private bool IsValid()
        {

            ClearErrorProvider();
            // An empty path fails before any file access is tried.
            if (String.IsNullOrEmpty(txtPath.Text))
            {
                errorProvider1.SetError(btnBrowse , StringResource.Singleton.GetString("Msg_Error_SelectValidFile"));
                return false;
            }

            // File access verification
            try
            {
                switch (m_Result.TransferType)
                {
                    case TransferType.Import:
                        // Opening with FileMode.Open checks that the file exists and can be
                        // opened, and the file is closed at once. A missing file or folder lands
                        // in the specific catch blocks below.
                        FileStream fs = File.Open(txtPath.Text, FileMode.Open);
                        fs.Close();
                        ObjectReplicationInformation info = ObjectReplicationInformation.LoadInfo(txtPath.Text);
                        // A file whose info has neither an object name nor a schema database name
                        // is treated as invalid. A warning box is shown, and the thrown exception
                        // reaches the general catch, which sets the select-valid-file error.
                        if (string.IsNullOrEmpty(info.ObjectName)
                         && string.IsNullOrEmpty(info.SchemaDB))
                        {
                            CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_Warning"), 
                                                  StringResource.Singleton.GetString("Msg_Error_InvalidProjectFile"), 
                                                  CommonBoxButtons.OK, null);
                            throw new Exception();
                        }
                        break;
                    case TransferType.Export:
                        // For export, only the folder part of the path must exist. A bare name
                        // such as "a.od" has an empty directory part, which Directory.Exists
                        // rejects.
                        if (!Directory.Exists(Path.GetDirectoryName(txtPath.Text)))
                        {
                            errorProvider1.SetError(btnBrowse, StringResource.Singleton.GetString("Msg_Error_InvalidPath"));
                            return false;
                        }
                        break;
                }
            }
            catch (FileNotFoundException)
            {
                // The specific catches come before the general one, and each maps its failure to
                // one error message on the browse button.
                errorProvider1.SetError(btnBrowse, StringResource.Singleton.GetString("Msg_FileDoesNotExist"));
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                errorProvider1.SetError(btnBrowse, StringResource.Singleton.GetString("Msg_Error_InvalidPath"));
                return false;
            }
            catch (Exception)
            {
                // Any other failure, including the exception thrown for an info file without
                // names, sets the generic select-valid-file message.
                errorProvider1.SetError(btnBrowse, StringResource.Singleton.GetString("Msg_Error_SelectValidFile"));
                return false;
            }
            return true;
        }

        #endregion Global tools
    }
}
