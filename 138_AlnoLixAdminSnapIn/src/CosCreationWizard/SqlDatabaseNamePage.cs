/*
 * Lets the user either type a name for a new SQL database or pick an existing one from the server.
 * Initialize restores the earlier choice from the shared WizardResult. The radio-button handlers
 * switch which input is enabled and reload the list. NextPage accepts the choice only after
 * IsValidDatabaseName passes: a typed name must be unused and must survive a trial create and
 * drop. Every server access goes through m_Result.ISQLAdmin and is opened with Init and closed
 * with Close around each use. Reading Result writes the choice and the name back into the
 * WizardResult.
 */
using System;
using System.Data;
using QuateTo.Resources;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Database;
using System.Data.SqlClient;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{

    /// <summary>
    /// Summary description for SqlDatabaseNamePage.
    /// </summary>
    public partial class SqlDatabaseNamePage : System.Windows.Forms.UserControl,IWizardPage
    {
        #region Private Declarations ...

        /// <summary>
        /// Shared wizard state, set by Initialize; every other member reads it, so Initialize must
        /// run first.
        /// </summary>
        WizardResult m_Result;

        #endregion

        #region Constructor... 


        public SqlDatabaseNamePage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #endregion

        #region Implementation of Interface IWizardPage

        bool IWizardPage.IsValid 
        {
            get
            {
                return true;
            }
        }
        
        WizardPage IWizardPage.PreviousPage
        {
            get
            {
                // Going back discards any validation icons and records that the user left this
                // page toward the connection options.
                ClearErrorProvider();
                m_Result.BeforeDatabaseNamePage = true;
                return WizardPage.SqlConnectionOptions;
            }
        }
        WizardPage IWizardPage.NextPage
        {
            get
            {
                // Both branches differ only in the DatabaseNew flag. A failed check returns this
                // same page, so the wizard stays here with the error icon shown.
                if(this.rdoTypeDatabaseName.Checked)
                {
                    if(this.IsValidDatabaseName())
                    {
                        m_Result.BeforeDatabaseNamePage = false;
                        m_Result.DatabaseNew=true;
                        return WizardPage.SqlSelectDatabaseFile;
                    }
                    else
                        return WizardPage.SqlDatabaseName;
                }
                else
                {
                    if(this.IsValidDatabaseName())
                    {
                        m_Result.BeforeDatabaseNamePage = false;
                        m_Result.DatabaseNew=false;
                        
                        return WizardPage.SqlSelectDatabaseFile;
                    }
                    else
                        return WizardPage.SqlDatabaseName;
                }
            }
        }
        bool IWizardPage.IsLastPage
        {
            get
            {
                return false;
            }
        }
        void IWizardPage.Initialize(WizardResult wizardResult)
        {
            m_Result=wizardResult;

            // For a new database the box is prefilled with the name entered earlier, falling back
            // to the registration name when that is null or empty.
            if(m_Result.DatabaseNew)
            {
                this.rdoTypeDatabaseName.Checked=true;
                if (!string.IsNullOrEmpty(m_Result.DatabaseIndicateDatabaseName))
                    this.txtDatabaseName.Text = m_Result.DatabaseIndicateDatabaseName;
                else
                    this.txtDatabaseName.Text = m_Result.RegistrationName;
            }
            else
                this.rdoSelectDatabaseName.Checked=true;

            // Setting the radio buttons above can already fire their CheckedChanged handlers. This
            // call makes sure the enabled state matches the final choice.
            this.SetEnableState();
        }

        #endregion 

        private void pnlPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        
        }

        #region Private methods...
        private void SetEnableState()
        {
            // In typed mode the list is emptied and disabled; in select mode the list and Refresh
            // button are enabled and the list is read again from the server.
            if(rdoTypeDatabaseName.Checked)
            {
                this.txtDatabaseName.Enabled=true;
                // Focus moves to the box only when it is empty, so a prefilled name is not
                // interrupted.
                if(string.IsNullOrEmpty(this.txtDatabaseName.Text))
                    this.txtDatabaseName.Focus();

                this.lvwDatabases.Items.Clear();
                this.lvwDatabases.Enabled=false;
                this.btnRefresh.Enabled=false;
            }
            else
            {
                this.txtDatabaseName.Enabled=false;
                this.lvwDatabases.Enabled=true;
                this.btnRefresh.Enabled=true;

                this.LoadListView();
            }
        }

        private void LoadListView()
        {
            this.lvwDatabases.Items.Clear();
            try
            {
                // The busy state is reset in the finally block, even when a server call throws.
                DWFormsUtilities.SetClientBusy();

                ISqlServerAdministration sqlAdmin = m_Result.ISQLAdmin;

                sqlAdmin.Init(string.Empty);

                string[] dbNames = sqlAdmin.GetListOfDatabases();
                string[] dwCoreNames = sqlAdmin.GetListOfDWCores();

                // The connection is closed once both name arrays are read, before the filtering
                // loop.
                sqlAdmin.Close();

                foreach(string dbName in dbNames)
                {
                    string dbNameLower = dbName.ToLowerInvariant();

                    bool found = false;
                    // Names already listed by GetListOfDWCores are hidden, compared without regard
                    // to case, so "Sales" and "SALES" count as the same.
                    foreach(string dwCoreName in dwCoreNames)
                    {
                        if(dbNameLower == dwCoreName.ToLowerInvariant())
                        {
                            found = true;
                            break;
                        }
                    }

                    if(! found)
                    {
                        // The five named databases are never offered, whatever their case.
                        if(dbNameLower != "master"
                        && dbNameLower != "model"
                        && dbNameLower != "msdb"
                        && dbNameLower != "pubs"
                        && dbNameLower != "tempdb")
                        {
                            ListViewItem item = this.lvwDatabases.Items.Add(dbName, 112);
                            // Unlike the filter above, this match is case-sensitive, so only an
                            // exact earlier name is reselected.
                            if(dbName == m_Result.DatabaseIndicateDatabaseName)
                                item.Selected = true;
                        }
                    }
                }
                // Sorting runs after all items are added, so the list appears in ascending order
                // by name.
                this.lvwDatabases.Sorting = System.Windows.Forms.SortOrder.Ascending;
                this.lvwDatabases.Sort();

            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
          
        }

        #endregion
        # region Public Methods
        public bool IsValidDatabaseName()
        {
            // Any earlier icons are cleared first, so only errors from this check are shown.
            this.ClearErrorProvider();

            if (this.rdoTypeDatabaseName.Checked)
            {

                // The trimmed text is written back into the box, so "  Sales " becomes "Sales"
                // both here and in what Result reads later.
                this.txtDatabaseName.Text = this.txtDatabaseName.Text.Trim();

                if (string.IsNullOrEmpty(this.txtDatabaseName.Text))
                {
                    this.errorProviderDatabaseName.SetError(this.txtDatabaseName, Strings_Snapin_Forms.Error_DatabaseNameCannotBeEmpty);
                    return false;
                }

                //CATI#7754 - Kiem tra co trung ten trong server database khong
                if(!this.IsUniqueDatabaseName()) 
                    return false;

                // The name is probed by creating and then dropping a database under it as a
                // double-quoted identifier, with each embedded quote doubled, so a"b is sent as
                // "a""b".
                try
                {
                    m_Result.ISQLAdmin.Init(string.Empty);
                    m_Result.ISQLAdmin.ExecuteNonQuery("Create database \"" + this.txtDatabaseName.Text.Trim().Replace("\"", "\"\"") + "\"");
                    m_Result.ISQLAdmin.ExecuteNonQuery("Drop database \"" + this.txtDatabaseName.Text.Trim().Replace("\"", "\"\"") + "\"");
                }
                catch (Exception ex)
                {
                    string errorText = null;

                    // For SQL error number 5170 the server's own message is shown; any other
                    // failure shows the generic invalid-name text.
                    if (ex is SqlException && ((SqlException)ex).Number == 5170)
                        errorText = ex.Message;
                    else
                        errorText = StringResource.Singleton.GetString(Strings_Snapin_Forms.Error_InvalidDatabaseName);

                    this.errorProviderDatabaseName.SetError(this.txtDatabaseName, errorText);

                    return false;
                }
                finally
                {
                    // The connection opened for the probe is closed whether the probe succeeded or
                    // threw.
                    m_Result.ISQLAdmin.Close();
                }
            }
            else
            {
                // Select mode needs a non-empty list with an item selected; an empty list asks the
                // user to refresh instead.
                if (this.lvwDatabases.Items.Count > 0)
                {
                    if (this.lvwDatabases.SelectedItems.Count == 0)
                    {
                        this.errorProviderSelect.SetError(this.lvwDatabases, Strings_Snapin_Forms.Error_RegistrationWizard_SelectDatabase);
                        return false;
                    }
                }

                else
                {
                    this.errorProviderSelect.SetError(this.lvwDatabases, Strings_Snapin_Forms.Error_RegistrationWizard_RefreshDatabaseList);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Reports a clash, and sets the error icon, when the typed name equals any database on the
        /// server without regard to case.
        /// </summary>
        private bool IsUniqueDatabaseName()
        {
            ISqlServerAdministration sqlAdmin = m_Result.ISQLAdmin;

            sqlAdmin.Init(string.Empty);

            string[] dbNames = sqlAdmin.GetListOfDatabases();

            sqlAdmin.Close();

            foreach (string dbName in dbNames)
            {
                if (this.txtDatabaseName.Text.ToLowerInvariant() == dbName.ToLowerInvariant())
                {
                    this.errorProviderDatabaseName.SetError(this.txtDatabaseName, Strings_Controls.Error_NameAlreadyExists);
                    return false;
                }   
            }

            return true;
        }
        #endregion

        #region Events 

        /// <summary>
        /// Clears the icons on both the name box and the list.
        /// </summary>
        private void ClearErrorProvider()
        {
            this.errorProviderDatabaseName.SetError(this.txtDatabaseName, string.Empty);
            this.errorProviderSelect.SetError(this.lvwDatabases, string.Empty);
        }

        #endregion

        private void rdoTypeDatabaseName_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ClearErrorProvider();
            this.SetEnableState();
        }

        /// <summary>
        /// Reloads the server list whenever this button's checked state changes.
        /// </summary>
        private void rdoSelectDatabaseName_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ClearErrorProvider();
            this.LoadListView();
        }

        /// <summary>
        /// Refresh goes through SetEnableState, which in select mode reads the list again from the
        /// server.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            this.ClearErrorProvider();
            this.SetEnableState();
        }

        /// <summary>
        /// A double-click asks NextPage for the target, so the choice is validated and the wizard
        /// either moves on or stays here with the error shown.
        /// </summary>
        private void lvwDatabases_DoubleClick(object sender, System.EventArgs e)
        {
            IWizardPage page = this;
            ((CreationWizard)this.ParentForm).ShowPage(page.NextPage);
        }

        #region Interface IWizardPage... 
        WizardResult IWizardPage.Result 
        {
            get
            {
                if(this.rdoTypeDatabaseName.Checked)
                {
                    m_Result.DatabaseNew=true;
                    m_Result.DatabaseIndicateDatabaseName=this.txtDatabaseName.Text.Trim();
                }
                else
                {
                    m_Result.DatabaseNew=false;
                    // The stored name changes only when exactly one item is selected; otherwise
                    // the earlier name is kept.
                    if(this.lvwDatabases.SelectedItems.Count==1)
                        m_Result.DatabaseIndicateDatabaseName=this.lvwDatabases.SelectedItems[0].Text;
                }

                return m_Result;
            }
        }
        #endregion
    }
}
