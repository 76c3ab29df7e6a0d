/*
 * Edits the log file path and the custom property string of the IASUserSettings object held by the
 * authentication info. Both values are read into text boxes on construction and written back when
 * a box loses focus or a file is picked. Every access goes through ASUserSettings, which throws
 * ArgumentException when the settings are of another type.
 */
using System;
using System.Windows.Forms;

namespace EltaNor.Forms.EditDatabaseAlias
{
    internal class AuthenticationAS : UserControl
    {
        private Common.IApplicationConnection _appConnection;
        private IAuthenticationInfo _authenticationInfo;

        public AuthenticationAS(Common.IApplicationConnection appConnection, IAuthenticationInfo authenticationInfo)
            : base()
        {
            _appConnection   = appConnection;
            _authenticationInfo = authenticationInfo;
            // The text boxes exist only after InitializeComponent, so they are filled afterwards.
            InitializeComponent();
            tbLogFile.Text   = ASUserSettings.LogFile;
            tbProperties.Text = ASUserSettings.CustomProperties;
        }

        private TextBox tbProperties;
        private Label lblProperties;
        private Label lblLogFile;
        private TextBox tbLogFile;
        private Button btnLogFile;

        /// <summary>
        /// Fetches the settings anew on every access, so the constructor and each handler throw if
        /// the settings are not IASUserSettings.
        /// </summary>
        private Torvodex.Olap.ObjectModel.IASUserSettings ASUserSettings
        {
            get
            {
                if (!(_authenticationInfo.GetUserSettings() is Torvodex.Olap.ObjectModel.IASUserSettings))
                {
                    throw new ArgumentException(Resources.Strings.EDA_WrongUserSettings, "ASUserSettings");
                }

                return _authenticationInfo.GetUserSettings() as Torvodex.Olap.ObjectModel.IASUserSettings;
            }
        }

        private void tbProperties_Leave(object sender, EventArgs e)
        {
            ASUserSettings.CustomProperties = tbProperties.Text;
        }

        #region Initialize Component

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationAS));
            this.tbProperties = new System.Windows.Forms.TextBox();
            this.lblProperties = new System.Windows.Forms.Label();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.tbLogFile = new System.Windows.Forms.TextBox();
            this.btnLogFile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbProperties
            // 
            resources.ApplyResources(this.tbProperties, "tbProperties");
            this.tbProperties.Name = "tbProperties";
            this.tbProperties.Leave += new System.EventHandler(this.tbProperties_Leave);
            // 
            // lblProperties
            // 
            resources.ApplyResources(this.lblProperties, "lblProperties");
            this.lblProperties.Name = "lblProperties";
            // 
            // lblLogFile
            // 
            resources.ApplyResources(this.lblLogFile, "lblLogFile");
            this.lblLogFile.Name = "lblLogFile";
            // 
            // tbLogFile
            // 
            resources.ApplyResources(this.tbLogFile, "tbLogFile");
            this.tbLogFile.Name = "tbLogFile";
            this.tbLogFile.Leave += new System.EventHandler(this.tbLogFile_Leave);
            // 
            // btnLogFile
            // 
            resources.ApplyResources(this.btnLogFile, "btnLogFile");
            this.btnLogFile.Name = "btnLogFile";
            this.btnLogFile.UseVisualStyleBackColor = true;
            this.btnLogFile.Click += new System.EventHandler(this.btnLogFile_Click);
            // 
            // AuthenticationAS2K
            // 
            this.Controls.Add(this.btnLogFile);
            this.Controls.Add(this.tbLogFile);
            this.Controls.Add(this.lblLogFile);
            this.Controls.Add(this.tbProperties);
            this.Controls.Add(this.lblProperties);
            this.Name = "AuthenticationAS2K";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private void tbLogFile_Leave(object sender, EventArgs e)
        {
            ASUserSettings.LogFile = tbLogFile.Text;
        }

        private void btnLogFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Turned off so the user can name a log file that does not exist yet.
            dlg.CheckFileExists = false;
            if (dlg.ShowDialog(_appConnection.Parent.MainWindow) == DialogResult.OK)
            {
                tbLogFile.Text = dlg.FileName;
                // The setting is written directly because assigning Text does not raise Leave on
                // the text box.
                ASUserSettings.LogFile = dlg.FileName;
                tbProperties.Focus();
            }
        }
    }
}
