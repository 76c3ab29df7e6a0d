/*
 * Hosts a two-tab editor for an Oracle connection string. A connection page and an options page
 * are created from an optional existing string and placed in the tabs. GetConnectionString reads
 * both pages' properties into a DWCoreOracleConnectionStringBuilder and renders it.
 * IsValidConnection opens an OracleOPDConnector with that string and can also query sVersion, and
 * the Test and OK buttons both rely on it. The owner learns of outcomes through the overridden
 * events: ButtonOkClick fires only after a successful connection, and Busy and Ready bracket every
 * build and connection attempt.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Oracle.DataAccess.Client;

using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.ServerAPI;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.ProviderODP
{
    public partial class uscOracleConnectionStringBuilder : DWCoreConnectionStringBuilderUserControlBase
    {
        /// <summary>
        /// Raised by btnOK_Click only after IsValidConnection connects. The COS-database branch
        /// there decides whether it is held back.
        /// </summary>
        public override event EventHandler ButtonOkClick;
        public override event EventHandler ButtonCancelClick;
        public override event EventHandler ButtonHelpClick;
        /// <summary>
        /// Busy and Ready bracket both GetConnectionString and IsValidConnection. Because
        /// IsValidConnection calls GetConnectionString, one connection attempt raises Busy, Busy,
        /// Ready, and then Ready again after the connector closes. A single Ready therefore does
        /// not mean all work has ended.
        /// </summary>
        public override event EventHandler Busy;
        public override event EventHandler Ready;

        private string m_Title = string.Empty;

        /// <summary>
        /// Created once in InitiliazeControls. GetConnectionString reads them on every call, so
        /// they must exist before any build.
        /// </summary>
        private uscOracleConnectionPage uscOracleConnectionPage;
        private uscOracleOptionsPage uscOracleOptionsPage;

        public uscOracleConnectionStringBuilder()
        {
            // InitializeComponent must run first, because Localize writes to the buttons it
            // creates.
            InitializeComponent();
            Localize();
            InitiliazeControls(null);
        }

        public uscOracleConnectionStringBuilder(string sConnectionString)
        {
            InitializeComponent();
            Localize();
            InitiliazeControls(sConnectionString);
        }

        #region Event Handling
        /// <summary>
        /// Zugriffsfunktion auf den Titel des UserControl
        /// </summary>
        public override string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }
        /// <summary>
        /// Zugriffsfunktion auf den "Weiter"-Button-Reference
        /// </summary>
        public override Button AcceptButton
        {
            get { return btnOK; }
        }
        /// <summary>
        /// Zugriffsfunktion auf den "Abbrechen"-Button-Reference
        /// </summary>
        public override Button CancelButton
        {
            get { return btnCancel; }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            btnOK.Text = ((UICultureResourceManager)StringResource.Singleton).GetString("Cap_OK");
            btnCancel.Text = ((UICultureResourceManager)StringResource.Singleton).GetString("Cap_Cancel");
            btnHelp.Text = ((UICultureResourceManager)StringResource.Singleton).GetString("Cap_Help");
        }

        private void InitiliazeControls(string connString)
        {
            Dock = DockStyle.Fill;

            Title = ((UICultureResourceManager)StringResource.Singleton).GetString("OracleConnectionStringBuilderTitle");

            // IsNullOrEmpty sends both null and an empty string to the parameterless page
            // constructors.
            if (string.IsNullOrEmpty(connString))
            {
                uscOracleConnectionPage = new uscOracleConnectionPage();
                uscOracleOptionsPage = new uscOracleOptionsPage();
            }
            else
            {
                uscOracleConnectionPage = new uscOracleConnectionPage(connString);
                uscOracleOptionsPage = new uscOracleOptionsPage(connString);
            }

            tabConnection.Controls.Add(uscOracleConnectionPage);
            tabOption.Controls.Add(uscOracleOptionsPage);
        }

        /// <summary>
        /// Each of these raise helpers checks for subscribers first, because invoking an event with
        /// none would throw a NullReferenceException.
        /// </summary>
        private void OnButtonOkClick()
        {
            if (ButtonOkClick != null)
            {
                ButtonOkClick(this, new EventArgs());
            }
        }

        private void OnButtonCancelClick()
        {
            if (ButtonCancelClick != null)
            {
                ButtonCancelClick(this, new EventArgs());
            }
        }

        private void OnButtonHelpClick()
        {
            if (ButtonHelpClick != null)
            {
                ButtonHelpClick(this, new EventArgs());
            }
        }

        private void onBusy()
        {
            if (Busy != null)
            {
                Busy(this, new EventArgs());
            }
        }

        private void onReady()
        {
            if (Ready != null)
            {
                Ready(this, new EventArgs());
            }
        }

        public override string GetConnectionString()
        {
            // Includes the password by default.
            return GetConnectionString(true);
        }

        public override string GetConnectionString(bool bWithPassword)
        {
            var builder = new DWCoreOracleConnectionStringBuilder();
            try
            {
                // Ready is raised in the finally block, so it follows Busy even when reading a
                // page property throws.
                onBusy();
                // NetServiceName chooses whether DataSource takes the plain service name or the
                // advanced data-source text.
                if (uscOracleConnectionPage.NetServiceName)
                {
                    builder.DataSource = uscOracleConnectionPage.OracleServiceName;
                }
                else
                {
                    builder.DataSource = uscOracleConnectionPage.AdvancedOracleDataSourceString;
                }
                builder.UserID = uscOracleConnectionPage.UserName;
                builder.Password = uscOracleConnectionPage.Password;

                builder.Enlist = uscOracleOptionsPage.Enlist;
                builder.PersistSecurityInfo = uscOracleOptionsPage.PersistSecInfo;
                // Numeric options are passed to the builder as strings.
                builder.ConnectTimeout = uscOracleOptionsPage.ConnTimeout.ToString();
                builder.ConnectionLifetime = uscOracleOptionsPage.LifeTime.ToString();
                // DBAPrivilege is assigned only for a privilege other than Default. With Default the
                // builder property is left untouched.
                if (uscOracleConnectionPage.DBAPrivileges.Value != OracleDBAPrivileg.Default)
                {
                    builder.DBAPrivilege = uscOracleConnectionPage.DBAPrivileges.Value;
                }

                builder.Pooling = uscOracleOptionsPage.Pooling;
                // Pool sizes are written only when pooling is on; otherwise the builder keeps
                // whatever values it already holds for them.
                if (uscOracleOptionsPage.Pooling)
                {
                    builder.IncrPoolSize = uscOracleOptionsPage.IncPoolSize.ToString();
                    builder.DecrPoolSize = uscOracleOptionsPage.DecPoolSize.ToString();
                    builder.MaxPoolSize = uscOracleOptionsPage.MaxPoolSize.ToString();
                    builder.MinPoolSize = uscOracleOptionsPage.MinPoolSize.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                onReady();
            }

            // bWithPassword takes effect only here, at rendering time. Every field, including the
            // password, is set on the builder regardless of the flag.
            return builder.ToString(bWithPassword);
        }

        /// <summary>
        /// Passes false, so the sVersion query is skipped. A failed connection has already shown a
        /// warning inside IsValidConnection, so only success is reported here.
        /// </summary>
        private void TestConnectionString()
        {
            if (IsValidConnection(false).Connected)
            {
                CommonBox.ShowInfo(Title, ((UICultureResourceManager)StringResource.Singleton).GetString("Msg_DatabaseConnectionString_ConnectionSuccessful"), null);
            }
        }

        /// <summary>
        /// Connected becomes true only after Init succeeds. COSDatabase is set only when
        /// bCheckCosDatabase is true: it is true if the sVersion query runs and false on any error
        /// from that query. Any other exception is shown as a warning and not rethrown, so callers
        /// inspect the returned flags.
        /// </summary>
        private DWCoreDataBaseConnectionStringCheck IsValidConnection(bool bCheckCosDatabase)
        {
            OracleOPDConnector connection = null;
            var check = new DWCoreDataBaseConnectionStringCheck(false, false);
            try
            {
                onBusy();
                connection = new OracleOPDConnector(GetConnectionString(true));
                connection.Init(string.Empty);
                check.Connected = true;

                // CheckCOSDatabase:
                if (bCheckCosDatabase)
                {
                    try
                    {
                        connection.RunSqlVoid("SELECT * FROM sVersion");
                        check.COSDatabase = true;
                    }
                    catch
                    {
                        check.COSDatabase = false;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonBox.ShowWarning(Title, ex.Message, null);
            }
            finally
            {
                // The connector is closed whenever it was constructed, even if Init or the
                // sVersion query failed.
                if (connection != null)
                {
                    connection.Close();
                }
                onReady();
            }
            return check;
        }
        #endregion

        #region Events
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs with the COS check. On failure the warning has already been shown, so the
            // handler just returns.
            var check = IsValidConnection(true);

            if (!check.Connected)
            {
                return;
            }

            if (!check.COSDatabase)
            {
                // When sVersion cannot be queried, the user gets a yes/no warning. ButtonOkClick
                // is raised only if the answer is No; answering Yes raises nothing.
                var res = CommonBox.ShowWarning(
                    Title, Strings_Controls.Question_RegistrationWizard_NoCosDatabase, CommonBoxButtons.YesNo, null);
                if (res == CommonBoxResult.No)
                {
                    OnButtonOkClick();
                }
            }
            else
            {
                OnButtonOkClick();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnButtonCancelClick();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            TestConnectionString();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            OnButtonHelpClick();
        }
        #endregion
    }
}
