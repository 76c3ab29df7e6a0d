/*
 * Dialog that edits a single connection parameter string for this auth provider. The caller
 * assigns Parameter, which parses it with Parameters and fills the controls. The user then edits
 * the fields. Test validates them, opens an OLE DB connection, checks the target with
 * HelperClass.IsBPADatabase, and keeps the new string only on success. OK rebuilds the string from
 * the controls without testing it, and the caller reads it back through Parameter. Provider names
 * are mapped in both directions between the display names shown in the combo box and the driver
 * names stored in the string.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace AlnoLix.BPAAuthProvider
{
    public class frmSetting : Form
    {
        /// <summary>
        /// Each display text has a matching driver name: the combo box shows the display texts,
        /// while Parameters stores the driver names.
        /// </summary>
        private const string Const_Provider_SQLOLEDB = "Microsoft SQL Server (SQLOLEDB)";
        private const string Const_Provider_SQLOLEDB_Driver = "SQLOLEDB";
        private const string Const_Provider_OraOLEDB = "Oracle (OraOLEDB)";
        private const string Const_Provider_OraOLEDB_Driver = "OraOLEDB.Oracle.1";

        private AlnoLix.SsoProvider.ISsoProviderHelp m_ISsoProviderHelp = null;
        private global::AlnoLix.LogAPI.ILog m_ILog = null;

        private global::System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button BTN_CANCEL;
        private System.Windows.Forms.Button BTN_OK;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.MaskedTextBox mtbPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblProvider;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.TextBox tbDatabaseName;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.Label lblDBName;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ComboBox cbProvider;
        private System.Windows.Forms.CheckBox ckShowUsers;

        /// <summary>
        /// Holds the serialized parameter string; it is empty until it is assigned or rebuilt.
        /// </summary>
        private string m_Parameter = String.Empty;

        public frmSetting(global::AlnoLix.LogAPI.ILog log, global::AlnoLix.SsoProvider.ISsoProviderHelp providerHelp)
        {
            m_ILog = log;
            m_ISsoProviderHelp = providerHelp;

            // Runs first because it creates every control used by the next lines.
            InitializeComponent();

            // Clearing the list ensures the combo box holds only the two known display names,
            // which are the only values the mapping code recognises.
            cbProvider.Items.Clear();
            cbProvider.Items.Add(Const_Provider_SQLOLEDB);
            cbProvider.Items.Add(Const_Provider_OraOLEDB);

            // Replaces the texts that ApplyResources set during InitializeComponent with the
            // localized strings.
            Localize();
        }

        private void Localize()
        {
            // Form
            this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmSettings.Text");

            // Labels
            lblServer.Text = EmbeddedStringResourceManager.Singleton.GetString("lblServer.Text");
            lblDBName.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDBName.Text");
            lblProvider.Text = EmbeddedStringResourceManager.Singleton.GetString("lblProvider.Text");
            lblUsername.Text = EmbeddedStringResourceManager.Singleton.GetString("lblUsername.Text");
            lblPassword.Text = EmbeddedStringResourceManager.Singleton.GetString("lblPassword.Text");
            ckShowUsers.Text = EmbeddedStringResourceManager.Singleton.GetString("ckShowUsers");

            // Buttons
            btnTest.Text = EmbeddedStringResourceManager.Singleton.GetString("btnTest.Text");
            BTN_CANCEL.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
            BTN_OK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
        }

        private void InitValues()
        {
            // A null or empty string leaves the controls in their designer state.
            if ((m_Parameter != null) && m_Parameter.Length > 0)
            {
                Parameters paras = null;

                try
                {
                    paras = new Parameters(m_Parameter);
                }
                catch (Exception ex)
                {
                    // If the string cannot be parsed, the error is logged and the fields stay as
                    // they were, so the dialog still opens.
                    m_ILog.LOG(ex);
                    return;
                }

                tbServer.Text = paras.Server;

                // Setting Text on a DropDownList combo box selects the matching item, which raises
                // SelectedIndexChanged and adjusts the database field and the server label. A
                // driver name matching neither constant leaves the combo box unselected.
                if (paras.Provider == Const_Provider_OraOLEDB_Driver)
                {
                    cbProvider.Text = Const_Provider_OraOLEDB;
                }
                else if (paras.Provider == Const_Provider_SQLOLEDB_Driver)
                {
                    cbProvider.Text = Const_Provider_SQLOLEDB;
                }

                tbDatabaseName.Text = paras.DBName;
                tbUsername.Text = paras.Username;
                mtbPassword.Text = paras.Password;
                ckShowUsers.Checked = paras.ShowUsers;
            }
        }

        /// <summary>
        /// Rebuilds the parameter from the current field values without validating or testing them,
        /// replacing anything Test stored.
        /// </summary>
        private void BTN_OK_Click(object sender, EventArgs e)
        {
            ClearErrorProvider();
            CreateParameter();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BTN_CANCEL_Click(object sender, EventArgs e)
        {
            ClearErrorProvider();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first empty field, so only one error icon is
        /// shown at a time. The database name is required only for SQL Server, because Oracle puts
        /// its TNS name in the server field.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            ClearErrorProvider();

            #region "Error-Check"

            if (String.IsNullOrEmpty(tbServer.Text))
            {
                errorProvider1.SetError(tbServer, EmbeddedStringResourceManager.Singleton.GetString("Err_ServerNameIsEmpty"));
                return;
            }
            if (String.IsNullOrEmpty(cbProvider.Text))
            {
                errorProvider1.SetError(cbProvider, EmbeddedStringResourceManager.Singleton.GetString("Err_ProviderNameIsEmpty"));
                return;
            }
            if (cbProvider.Text == Const_Provider_SQLOLEDB)
            {
                if (String.IsNullOrEmpty(tbDatabaseName.Text))
                {
                    errorProvider1.SetError(tbDatabaseName, EmbeddedStringResourceManager.Singleton.GetString("Err_DBNameIsEmpty"));
                    return;
                }
            }
            if (String.IsNullOrEmpty(tbUsername.Text))
            {
                errorProvider1.SetError(tbUsername, EmbeddedStringResourceManager.Singleton.GetString("Err_UserNameIsEmpty"));
                return;
            }
            if (String.IsNullOrEmpty(mtbPassword.Text))
            {
                errorProvider1.SetError(mtbPassword, EmbeddedStringResourceManager.Singleton.GetString("Err_PWDNameIsEmpty"));
                return;
            }

            #endregion

            // The validation above guarantees a selection, and the combo box can hold only the two
            // listed names, so one of these branches is taken.
            string provider = String.Empty;
            if (cbProvider.Text == Const_Provider_OraOLEDB)
            {
                provider = Const_Provider_OraOLEDB_Driver;
            }
            else if (cbProvider.Text == Const_Provider_SQLOLEDB)
            {
                provider = Const_Provider_SQLOLEDB_Driver;
            }

            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection();
            Parameters paras = new Parameters(tbServer.Text, provider, tbDatabaseName.Text, tbUsername.Text, mtbPassword.Text, ckShowUsers.Checked);
            try
            {
                conn.ConnectionString = paras.ConnString;
                // Opening the connection only shows that the server and credentials are reachable.
                // The database check that follows works from the parameter string, not from this
                // connection.
                conn.Open();

                if (HelperClass.IsBPADatabase(paras.Parameter))
                {
                    MessageBox.Show(EmbeddedStringResourceManager.Singleton.GetString("Msg_SuccessfullTest"), this.Text);

                    // The tested string is stored only when the check succeeds, and it is still
                    // replaced if the user presses OK afterwards.
                    m_Parameter = paras.Parameter;
                }
                else
                {
                    MessageBox.Show(EmbeddedStringResourceManager.Singleton.GetString("Msg_NotABPADatabase"), this.Text);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in opening the connection or in the check, is shown as its
                // message, and m_Parameter is left unchanged.
                MessageBox.Show(ex.Message, this.Text);
            }
            finally
            {
                if (conn != null)
                {
                    // Close runs whether or not Open succeeded.
                    conn.Close();
                    conn = null;
                }
            }
        }

        /// <summary>
        /// Uses the same display-to-driver mapping as btnTest_Click; both must change together if a
        /// provider is added.
        /// </summary>
        private void CreateParameter()
        {
            string provider = String.Empty;
            if (cbProvider.Text == Const_Provider_OraOLEDB)
            {
                provider = Const_Provider_OraOLEDB_Driver;
            }
            else if (cbProvider.Text == Const_Provider_SQLOLEDB)
            {
                provider = Const_Provider_SQLOLEDB_Driver;
            }

            Parameters paras = new Parameters(tbServer.Text, provider, tbDatabaseName.Text, tbUsername.Text, mtbPassword.Text, ckShowUsers.Checked);
            m_Parameter = paras.Parameter;
        }

        private void ClearErrorProvider()
        {
            // Setting an empty string removes the error icon from that control.
            errorProvider1.SetError(tbDatabaseName, String.Empty);
            errorProvider1.SetError(cbProvider, String.Empty);
            errorProvider1.SetError(tbServer, String.Empty);
            errorProvider1.SetError(tbUsername, String.Empty);
            errorProvider1.SetError(mtbPassword, String.Empty);

        }

        /// <summary>
        /// Assigning this property immediately fills the controls through InitValues, so it should
        /// be set after construction and before the dialog is shown.
        /// </summary>
        public string Parameter
        {
            set
            {
                m_Parameter = value;
                InitValues();
            }
            get
            {
                return m_Parameter;
            }
        }

        /// <summary>
        /// Choosing Oracle disables the database name and relabels the server field for a TNS name.
        /// Choosing SQL Server restores both.
        /// </summary>
        private void cbProvider_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbProvider.Text == Const_Provider_SQLOLEDB)
            {
                lblDBName.Enabled = true;
                tbDatabaseName.Enabled = true;
                lblServer.Text = EmbeddedStringResourceManager.Singleton.GetString("lblServer.Text");
            }
            else if (cbProvider.Text == Const_Provider_OraOLEDB)
            {
                lblDBName.Enabled = false;
                tbDatabaseName.Enabled = false;
                lblServer.Text = EmbeddedStringResourceManager.Singleton.GetString("TNSNAME");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns errorProvider1, so disposing it also releases the error
                // provider.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. AcceptButton and CancelButton bind Enter and Esc to OK and Cancel,
        /// and ControlBox is false, so only the buttons close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetting));
            this.BTN_CANCEL = new System.Windows.Forms.Button();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.cbProvider = new System.Windows.Forms.ComboBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.tbDatabaseName = new System.Windows.Forms.TextBox();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.lblDBName = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblProvider = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.mtbPassword = new System.Windows.Forms.MaskedTextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.ckShowUsers = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // BTN_CANCEL
            // 
            resources.ApplyResources(this.BTN_CANCEL, "BTN_CANCEL");
            this.BTN_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTN_CANCEL.Name = "BTN_CANCEL";
            this.BTN_CANCEL.Click += new System.EventHandler(this.BTN_CANCEL_Click);
            // 
            // BTN_OK
            // 
            resources.ApplyResources(this.BTN_OK, "BTN_OK");
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // cbProvider
            // 
            resources.ApplyResources(this.cbProvider, "cbProvider");
            this.cbProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProvider.Name = "cbProvider";
            this.cbProvider.SelectedIndexChanged += new System.EventHandler(this.cbProvider_SelectedIndexChanged);
            // 
            // tbUsername
            // 
            resources.ApplyResources(this.tbUsername, "tbUsername");
            this.tbUsername.Name = "tbUsername";
            // 
            // tbDatabaseName
            // 
            resources.ApplyResources(this.tbDatabaseName, "tbDatabaseName");
            this.tbDatabaseName.Name = "tbDatabaseName";
            // 
            // tbServer
            // 
            resources.ApplyResources(this.tbServer, "tbServer");
            this.tbServer.Name = "tbServer";
            // 
            // lblDBName
            // 
            resources.ApplyResources(this.lblDBName, "lblDBName");
            this.lblDBName.Name = "lblDBName";
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // lblProvider
            // 
            resources.ApplyResources(this.lblProvider, "lblProvider");
            this.lblProvider.Name = "lblProvider";
            // 
            // lblServer
            // 
            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.Name = "lblServer";
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // mtbPassword
            // 
            resources.ApplyResources(this.mtbPassword, "mtbPassword");
            this.mtbPassword.MinimumSize = new System.Drawing.Size(186, 20);
            this.mtbPassword.Name = "mtbPassword";
            this.mtbPassword.PasswordChar = '*';
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // ckShowUsers
            // 
            resources.ApplyResources(this.ckShowUsers, "ckShowUsers");
            this.ckShowUsers.Name = "ckShowUsers";
            this.ckShowUsers.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmSetting
            // 
            this.AcceptButton = this.BTN_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.BTN_CANCEL;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.mtbPassword);
            this.Controls.Add(this.cbProvider);
            this.Controls.Add(this.ckShowUsers);
            this.Controls.Add(this.tbUsername);
            this.Controls.Add(this.tbDatabaseName);
            this.Controls.Add(this.BTN_OK);
            this.Controls.Add(this.tbServer);
            this.Controls.Add(this.BTN_CANCEL);
            this.Controls.Add(this.lblDBName);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.lblProvider);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblServer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
