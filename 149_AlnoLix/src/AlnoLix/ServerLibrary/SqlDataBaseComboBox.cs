using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Log;
using AlnoLix.Resource ;
using System.Data.SqlClient;
using System.Data;
using QuaneRaControls;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Drop-down listing the databases reachable through ConnectionString, filled by GetDataBases
    /// each time a new non-empty connection string is set.
    /// </summary>
    public class SqlDataBaseComboBox : ListViewCombo
    {
        #region Members

        private DWCoreSqlConnectionStringBuilder connectionStringBuilder;
        private string previousConnString;
        private bool showCosDatabasesOnly;

        #endregion

        #region Constructor


        public SqlDataBaseComboBox()
        {
            // Set before InitializeComponent; the setter also clears previousConnString, so the
            // first ConnectionString assignment always triggers a refresh.
            ShowCosDatabasesOnly = true;
            InitializeComponent();
        }
        
        /// <summary>
        /// This overload leaves ShowCosDatabasesOnly false, so every database found is listed
        /// unless the property is set afterwards.
        /// </summary>
        public SqlDataBaseComboBox(string connectionString)
        {
           InitializeComponent();
            ConnectionString = connectionString;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Indicates if only COS databases are shown
        /// </summary>
        [DefaultValue(true)]
        [Category("Appereance")]
        [Browsable(true)]
        [Description("Defines if the control should show only COS databases")]

        public bool ShowCosDatabasesOnly
        {
            get { return showCosDatabasesOnly; }
            // Clearing previousConnString makes the next assignment of the same connection string
            // reload the list under the new filter; changing this flag alone does not reload.
            set { previousConnString = string.Empty; showCosDatabasesOnly = value; }
        }

        /// <summary>
        /// seet and get the connection string
        /// </summary>
        [DefaultValue(null)]
        [Category("Appereance")]
        [Browsable(true)]
        [Description("Connection string")]
        [EditorAttribute("System.ComponentModel.Design.DataSourcePropertyEditor, Microsoft.VisualStudio.Data.Design, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ConnectionString
        {
            get
            {
                if (connectionStringBuilder == null)
                    return string.Empty;
                // Includes the password, because the same string is used to open connections in
                // IsCosDatabase and FillDatabases.
                return connectionStringBuilder.ToString(true);
            }
            // Setting null, an empty string or the current value does nothing, so the list is only
            // refreshed when the string really changes.
            set
            {
                //Connection string has just changed, refresh data bases
                if (previousConnString != value && !string.IsNullOrEmpty(value))
                {
                    previousConnString = value;
                    connectionStringBuilder = new DWCoreSqlConnectionStringBuilder(value);

                    //Do not need pooling
                    connectionStringBuilder.Pooling = false;

                    // Must run before SelectVisibleText, which looks up the current Text among the
                    // nodes just loaded.
                    GetDataBases();

                    //Select the current database name
                    SelectVisibleText();
                }
            }
            #endregion
        }

        /// <summary>
        /// Selects the node whose text equals the control text, or clears the selection when no
        /// node matches; an empty text leaves the selection as it is.
        /// </summary>
        private void SelectVisibleText()
        {
            if (Text != string.Empty)
            {
                ITreeNode node = UsedDocument.GetNode(Text);

                if (node != null)
                {
                    UsedDocument.SelectNode(node.ID);
                    UsedDocument.EnsureSelectionVisible();
                }
                //Not found, set to -1
                else
                    UsedDocument.SelectNode(-1);

            }
        }

        private void InitializeComponent()
        {
            UsedDocument = new ListDocTree();
            TextChanged += new EventHandler<ListControlTextChangedEventArgs>(cbDatabases_TextChanged);

        }

        /// <summary>
        /// Keeps the highlighted list entry in step with text typed or set in the control.
        /// </summary>
        void cbDatabases_TextChanged(object sender, ListControlTextChangedEventArgs e)
        {
            SelectVisibleText();
        }
        #region Operations

        /// <summary>
        /// Clear items and selected value
        /// </summary>
        private void ClearItems()
        {
            UsedDocument.RemoveAll();
            Text = string.Empty;
        }

        /// <summary>
        /// Tests if the database is a COS database. 
        /// Is simulates a connection and tries to read from sVersion table. 
        /// If no exception is catches, the database is a COS one. 
        /// </summary>
        /// <param name="sDataBaseName"></param>
        /// <returns></returns>
        private bool IsCosDatabase(string sDataBaseName)
        {
            // Any failure (login, missing database, missing sVersion table) counts as "not a COS
            // database".
            bool bIsCos = false;
            SqlConnection conn = null;

            try
            {
                //Change database on a copy, so the control's own connection string is kept
                DWCoreSqlConnectionStringBuilder probeBuilder = new DWCoreSqlConnectionStringBuilder(ConnectionString);
                probeBuilder.InitialCatalog = sDataBaseName;

                conn = new SqlConnection(probeBuilder.ToString(true));
                conn.Open();

                SqlCommand cmd = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT Top 1 IDVersion FROM sVersion" 
                };
                
                // Only success matters here; the query fails when sVersion or IDVersion is absent,
                // and that failure marks the database as non-COS.
                cmd.ExecuteNonQuery();

                bIsCos = true;
            }
            catch
            {
                bIsCos = false;
            }
            finally
            {
                if (conn != null)
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Close();

                    conn.Dispose();
                }
            }

            return bIsCos;
        }

        /// <summary>
        /// Get the database names for the current connection
        /// </summary>
        private void GetDataBases()
        {
            // Three sources are tried in turn; each later one runs only if the earlier ones failed
            // or returned no rows.
            bool dbDetectionFailed = false;
            // First tries with "master" database 
            try
            {
                FillDatabases(CommandType.Text, "use master; select name from sysdatabases");
            }
            catch (Exception)
            {
                dbDetectionFailed = true;
            }

            // If list of databases is empty, it is possible that the user don't hame the access to master database.
            // In that case we try to read the databases by using "information_schema.schemata"
            if (UsedDocument.RootNode.ChildCount == 0 || dbDetectionFailed)
            {
                try
                {
                    FillDatabases(CommandType.Text, "select CATALOG_NAME from INFORMATION_SCHEMA.SCHEMATA");
                }
                catch (Exception)
                {
                    dbDetectionFailed = true;
                }
            }

            // If the information schema fails, we can read the list of databases by executing the stored procedure "sp_databases" 
            if (UsedDocument.RootNode.ChildCount == 0 || dbDetectionFailed)
            {
                try
                {
                    // Last attempt; only its failure is shown to the user, earlier failures are
                    // swallowed.
                    FillDatabases(CommandType.StoredProcedure, "sp_databases");
                }
                catch (Exception ex)
                {
                    // Something wrong is happening, display an exception
                    CommonBox.ShowWarning(StringResource.Singleton.GetString("SqlConnectionStringBuilderTitle"),
                       ex.Message, null);
                }
            }
        }

        /// <summary>
        /// Generic method to fill the list of databases
        /// </summary>
        /// <param name="type"></param>
        /// <param name="commandText"></param>
        private void FillDatabases(CommandType type, string commandText)
        {
            // Fills the list from the first column of each returned row; on failure the list and
            // text are cleared and the exception is thrown again to GetDataBases.
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(ConnectionString);
                conn.Open();

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = type;
                cmd.CommandText = commandText;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    //Clear previous items
                    UsedDocument.RemoveAll();

                    while (reader.Read())
                    {
                        //Do we have to filter by COS databases?
                        if (!ShowCosDatabasesOnly)
                            UsedDocument.RootNode.AddChild(reader.GetString(0));
                        else //Select only cos databases
                        {
                            // Opens a separate connection for every row while this reader is still
                            // open, so filtering costs one extra round trip per database.
                            if (IsCosDatabase(reader.GetString(0)))
                                UsedDocument.RootNode.AddChild(reader.GetString(0));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                UsedDocument.RemoveAll();
                ClearItems();
                // "throw e" restarts the stack trace at this line; callers only use the message.
                throw e;
            }
            finally
            {
                if (conn != null)
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Close();

                    conn.Dispose();
                }
            }
        }

        #endregion
    }
}
