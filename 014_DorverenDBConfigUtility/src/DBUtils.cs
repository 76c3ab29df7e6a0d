/*
 * Runs the installer's database steps against SQL Server under the current Windows account:
 * creating and dropping databases, running script files listed in a DBScriptManager XML, writing
 * the default tenant row, adding a user, and reading the default tenant's database name back. The
 * steps that touch a database report failures in a message box, the event log or a log file, and
 * return false or an empty string instead of throwing, so callers chain them by checking the
 * result. RunScripts coordinates the script work: it matches XML entries to extracted files and
 * hands each file to ExecuteScripts or UpgradeTenantDatabases. All other SQL goes through
 * SQLCommand, which opens a new connection for every call, so no step shares a connection or
 * transaction with another.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Dorveren.DBConfig.Utility
{
    /// <summary>
    /// Database helper routines for the Workspace installer
    /// </summary>
    public class DBUtils
    {        
        /// <summary>
        /// The name is appended to the install folder as plain text, so the folder should be given
        /// without a trailing backslash; C:\App gives C:\App\CustomUtils_log.txt.
        /// </summary>
        private const string INSTALLERLOGFILE = @"\CustomUtils_log.txt";

        /// <summary>
        /// CreateDatabase
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="server"></param>
        /// <returns></returns>
        public bool CreateDatabase(string dbName, string server)
        {
            try
            {
                // The name is escaped two ways: single quotes are doubled inside the N'' literal
                // and closing brackets are doubled inside the [] identifier, so O'Ne]x becomes
                // N'O''Ne]x' and [O'Ne]]x]. Because of the IF NOT EXISTS guard, a repeat call for
                // an existing database succeeds without an error.
                string sTestDB = " IF NOT EXISTS (SELECT name FROM sys.databases WHERE name = N'" + dbName.Replace("'", "''") + "')" +
                                      "  CREATE DATABASE [" + dbName.Replace("]", "]]") + "]"; 

                // The connection targets master because the new database does not exist yet; the
                // server string is inserted as given.
                string connectionString = @"Initial Catalog=master;Data Source=" + server + ";Integrated Security=SSPI;";
                SQLCommand sqlCmd = new SQLCommand(connectionString);
                sqlCmd.ExecuteNonQuery(sTestDB);
            }
            catch (Exception ex)
            {
                // The error is shown to the user and turned into false rather than thrown, so Main
                // can decide the next step from the return value alone.
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Delete database
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public bool DeleteDatabase(string dbName,string server)
        {
            try
            {
                // This uses the same escaping and guard as CreateDatabase, so dropping a database
                // that is absent does nothing and returns true.
                string sTestDB = @" IF EXISTS (SELECT name FROM sys.databases WHERE name = N'" + dbName.Replace("'", "''") + "')" +
                                      "  DROP DATABASE [" + dbName.Replace("]", "]]") + "]";

                string connectionString = @"Initial Catalog=master;Data Source=" + server + ";Integrated Security=SSPI;";
                SQLCommand sqlCmd = new SQLCommand(connectionString);
                sqlCmd.ExecuteNonQuery(sTestDB);
            }
            catch (Exception ex)
            {
                // Unlike the other steps, this failure uses an information icon, but it still
                // returns false.
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Executes the SQL Query
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="server"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExecuteScripts(string dbName, string server, string fileName)
        {
            try
            {
                // The connection opens the target database itself, so unqualified names in the
                // script resolve in that database.
                string connString = "Initial Catalog=" + dbName + ";Data Source=" + server + ";Integrated Security=SSPI;";
                FileInfo fi = new FileInfo(fileName);
                StreamReader sr = fi.OpenText();
                // The whole file is sent as one batch, so it cannot contain client-side separators
                // such as GO, which only tools like sqlcmd understand. Any failure aborts the
                // whole call with a message box and false.
                string commandLine = sr.ReadToEnd();
                SQLCommand sqlCmd = new SQLCommand(connString);
                sqlCmd.ExecuteNonQuery(commandLine);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Executes the SQL Query
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="server"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool UpgradeTenantDatabases(string dbName, string server, string fileName, out bool failureInDbUpgarde)
        {
            // retVal reports only failures outside the per-tenant loop, such as an unreadable file
            // or a failing tenant query. A tenant whose script fails sets failureInDbUpgarde
            // instead, and the result stays true.
            bool retVal = true;
            failureInDbUpgarde = false;

            try
            {
                // dbName is the database that holds TenantInfo and DBProvider, not one of the
                // tenants being upgraded.
                string connString = "Initial Catalog=" + dbName + ";Data Source=" + server + ";Integrated Security=SSPI;";
                FileInfo fi = new FileInfo(fileName);
                StreamReader sr = fi.OpenText();
                string commandLine = sr.ReadToEnd();

                SQLCommand sqlCmd = new SQLCommand(connString);

                // Selects every SqlClient tenant except the default 'dorveren' one, which the caller
                // upgrades through the normal script path.
                string tenantQuery = "SELECT * FROM [TenantInfo] WHERE TenantID != 'dorveren'  AND ProviderID = (Select [ProviderID] FROM DBProvider WHERE ProviderName='System.Data.SqlClient')";

                // The tenant list is read into memory before any tenant is touched, and
                // ReadToDataSet has already closed the config connection by then.
                System.Data.DataSet ds = sqlCmd.ReadToDataSet(tenantQuery);

                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each tenant is reached through its own stored connection string, so the
                        // script runs wherever that string points, with whatever credentials it
                        // holds.
                        string socialConnectionString = dr["ConnectionString"].ToString();                            
                        SQLCommand sqlCmdT = new SQLCommand(socialConnectionString);

                        try
                        {
                            // The same script text is reused for every tenant. With three tenants
                            // where the second fails, the first and third are still upgraded,
                            // failureInDbUpgarde becomes true and the method returns true.
                            sqlCmdT.ExecuteNonQuery(commandLine);
                        }
                        catch (Exception error)
                        { 
                            // Not rolling back on error, as app can function even with upgrade error.
                            // In this set up, the app tenant db has to be created prior to the social shell db. (hence not complying with transaction logic)
                            failureInDbUpgarde = true;                                
                            // Writing to the event log with source "DorverenCollaboration" needs
                            // that source to be registered or the process to have rights to create
                            // it; otherwise this throws into the outer catch.
                            System.Diagnostics.EventLog.WriteEntry("DorverenCollaboration", RemovePassword(socialConnectionString) + "  \n" + error.Message + error.StackTrace); 
                        }
                    }                                                           
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                System.Diagnostics.EventLog.WriteEntry("DorverenCollaboration", ex.Message + ex.StackTrace);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Executes the SQL Query
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="server"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool RunScripts(string dbName, string server, string tempFolder, bool isSocialDB, bool upgradeOtherSocialDB, out bool failureInDbUpgarde)
        {
            // Scripts run in XML order: entries are walked in document order, and within an entry
            // the ScriptFile items run in the order listed. Once retVal turns false every later
            // script is skipped, but the loops still run to the end.
            bool retVal = true;
            // database and fileName live outside the try so the catch can record which entry and
            // script were being processed.
            string database = string.Empty;
            string fileName = string.Empty;
            failureInDbUpgarde = false;
            try
            {
                DBScriptManager manager = new DBScriptManager();
                // The out overload catches load and parse errors and sets manager to null, which
                // replaces the instance created above; a missing or malformed XML file therefore
                // reaches the else branch below.
                DBScriptManager.LoadFromFile(tempFolder + @"\dbscripts\DBScriptManager.xml", out manager);

                // The folder is listed before the null check, so if the dbscripts folder itself is
                // absent this throws and the catch reports that error instead of the missing-XML
                // message.
                string[] dbSqlScriptFiles = Directory.GetFiles(tempFolder + @"\dbscripts");

                if (manager != null) 
                {
                    foreach (DBScriptManagerDatabase db in manager.Database)
                    {
                        // Entry names are compared in lower case, so SocialDB and socialdb both
                        // match; entries with any other name are ignored.
                        database = db.name.ToLower();
                        // isSocialDB selects which XML entry runs: true takes the socialdb entry
                        // and false takes the tenantdb entry, and both run against dbName.
                        if (isSocialDB && database.Equals("socialdb"))
                        {
                            foreach (DBScriptManagerDatabaseScriptFile f in db.ScriptFile)
                            {
                                // Files are matched on file name only and without regard to case,
                                // against the full paths from the folder listing. A listed script
                                // with no matching file is skipped silently, and break stops at
                                // the first match.
                                foreach (string fi in dbSqlScriptFiles)
                                {
                                    fileName = f.name;
                                    if (Path.GetFileName(fi).ToLower().Equals(fileName.ToLower()))
                                    {
                                        // With upgradeOtherSocialDB set, the script runs against
                                        // every other tenant listed in dbName's TenantInfo instead
                                        // of against dbName itself. Tenant failures are ORed into
                                        // failureInDbUpgarde, so a later success cannot clear an
                                        // earlier failure.
                                        if (upgradeOtherSocialDB && database.Equals("socialdb"))
                                        {
                                            if (retVal)
                                            {
                                                bool tenantFailure;
                                                retVal = UpgradeTenantDatabases(dbName, server, fi, out tenantFailure);
                                                failureInDbUpgarde = failureInDbUpgarde || tenantFailure;
                                            }
                                        }
                                        else 
                                        {
                                            if (retVal)
                                                retVal = ExecuteScripts(dbName, server, fi);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        else if (!isSocialDB && database.Equals("tenantdb"))
                        {
                            // tenantdb scripts ignore upgradeOtherSocialDB and always run against
                            // dbName.
                            foreach (DBScriptManagerDatabaseScriptFile f in db.ScriptFile)
                            {
                                foreach (string fi in dbSqlScriptFiles)
                                {
                                    fileName = f.name;
                                    if (Path.GetFileName(fi).ToLower().Equals(fileName.ToLower()))
                                    {
                                        if (retVal)
                                            retVal = ExecuteScripts(dbName, server, fi);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // This path sets retVal to false, so a missing configuration file is
                    // reported as a failure to the caller.
                    MessageBox.Show("Could not find the configuration xml file!.", "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only exceptions that escape the helpers land here, because ExecuteScripts and
                // UpgradeTenantDatabases return false instead of throwing. The log names the last
                // entry and file that were reached.
                System.Diagnostics.EventLog.WriteEntry("DorverenCollaboration", "Error executing script in database - " + database + " - Script File - " + fileName + "\n" + ex.Message + ex.StackTrace);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// InsertToTenantConfig
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="server"></param>
        /// <param name="tenantId"></param>
        /// <param name="dataPath"></param>
        /// <returns></returns>
        public bool InsertToTenantConfig(string dbName, string server, string tenantId, string dataPath)
        {
            try
            {
                // connString opens the config database. socialConnectionString is the value stored
                // in the tenant row and names tenantId as a database on the same server: tenantId
                // SocialDB and server SQL1 give Database=SocialDB;Server=SQL1;Integrated
                // Security=True;.
                string connString = "Initial Catalog=" + dbName + ";Data Source=" + server + ";Integrated Security=SSPI;";
                string socialConnectionString = "Database=" + tenantId + ";Server=" + server + ";Integrated Security=True;" ;

                // This makes sure a System.Data.SqlClient provider row exists with ID 1. If one
                // already exists under another ID, it is left alone and that ID is used below.
                string sTestDBProvider = "IF NOT EXISTS (SELECT 1 FROM [DBProvider] WHERE ProviderName='System.Data.SqlClient')"
                                       + " INSERT [dbo].[DBProvider] ([ProviderID], [ProviderName]) VALUES (1, N'System.Data.SqlClient')";

                SQLCommand sqlCmd = new SQLCommand(connString);
                sqlCmd.ExecuteNonQuery(sTestDBProvider);

                // Before you insert, remove the existing default tenant row.
                string deleteRows = "DELETE FROM TenantInfo WHERE TenantID='dorveren'";
                // Deleting first means the insert below replaces any earlier default tenant row,
                // so rerunning this step updates the stored connection string and paths instead of
                // keeping the old ones.
                sqlCmd.ExecuteNonQuery(deleteRows);
                
                // Quotes are doubled for the SQL literals. With dataPath C:\Data, the row gets
                // C:\Data as the content folder and C:\Data\Index as the index folder.
                string escapedDataPath = dataPath.Replace("'", "''");
                // The INSERT ... SELECT takes ProviderId from DBProvider, so if no SqlClient
                // provider row exists nothing is inserted and no error is raised.
                sTestDBProvider = "IF NOT EXISTS (SELECT 1 FROM TenantInfo WHERE TenantID='dorveren')"
                                    + "INSERT TenantInfo([TenantID], [TenantName], [ProviderID], [ConnectionString], [VersionNo], [DBVersionNo], [UserContentFolderPath], [LuceneIndexFolderPath])"
                                    + "SELECT 'dorveren', 'Default Tenant', ProviderId, N'" + socialConnectionString.Replace("'", "''") + "', '10.3', '10.3', '" + escapedDataPath + "', '" + escapedDataPath + "\\Index' "
                                    + "FROM DBProvider WHERE ProviderName='System.Data.SqlClient'";

                sqlCmd.ExecuteNonQuery(sTestDBProvider);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts the new login user
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="server"></param>
        /// <param name="username"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool InsertUser(string dbName, string server, string username, string filepath)
        {
            try
            {
                // filepath is the folder that holds the extracted dbscripts subfolder. The script
                // read from there must use the @user parameter, which is the only one SQLCommand
                // binds.
                string connString = "Initial Catalog=" + dbName + ";Data Source=" + server + ";Integrated Security=SSPI;";
                string dbScriptsPath = Path.Combine(filepath, "dbscripts");
                FileInfo fi = new FileInfo(Path.Combine(dbScriptsPath, "InsertNewUserGroup.sql"));
                StreamReader sr = fi.OpenText();
                string commandLine = sr.ReadToEnd();
                // Only the part after the first backslash is kept: DOMAIN\jdoe becomes jdoe, a\b\c
                // becomes b, and a name without a backslash passes through unchanged.
                string[] userGroup = username.Split('\\');
                if (userGroup.Length > 1)
                {
                    username = userGroup[1];
                }
                SQLCommand sqlCmd = new SQLCommand(connString);
                sqlCmd.ExecuteQueryWithParam(commandLine, username);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dorveren Workspace Installation Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the embedded SQL query
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string ReadScript(string name)
        {
            // The resource is looked up by its full manifest name. If no resource has that name,
            // the stream is null, the StreamReader constructor throws ArgumentNullException, and
            // that exception is rethrown to the caller.
            StringBuilder sb = new StringBuilder();
            try
            {
                System.Reflection.Assembly _assembly = this.GetType().Assembly;
                using (Stream s = _assembly.GetManifestResourceStream(name))
                using (StreamReader ss = new StreamReader(s))
                {
                    sb.Append(ss.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Retrieves the default tenant database name from the config database
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="configDB"></param>
        /// <returns></returns>
        public string GetTenentDB(string dbServer, string configDB,string installLocaton)
        {
            // The install folder is created first because the log file inside it is opened in
            // append mode before any database work starts.
            if (!Directory.Exists(installLocaton))
            {
                Directory.CreateDirectory(installLocaton);
            }

            using (StreamWriter swLog = new StreamWriter(installLocaton + INSTALLERLOGFILE, true))
            {                
                System.Data.SqlClient.SqlConnection conn = null;
                try
                {
                    // CleanupNulls removes NUL characters from both ends of the server and
                    // database names before they go into the connection string.
                    dbServer = CleanupNulls(dbServer);
                    configDB = CleanupNulls(configDB);
                    string connectionString = "Initial Catalog=" + configDB + ";Data Source=" + dbServer + ";Integrated Security=SSPI;";
                    
                    // The logged connection string holds no password because it uses integrated
                    // security.
                    LogComment(swLog, "Info: " + connectionString);

                    conn = new System.Data.SqlClient.SqlConnection(connectionString);
                    string createQuery = "SELECT * FROM [TenantInfo] WHERE TenantID = 'dorveren' ";

                    conn.Open();                                                
                    LogComment(swLog, "Info: Connection opened");
                    System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                    command.Connection = conn;
                    command.CommandText = createQuery;
                    System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command);
                    System.Data.DataSet ds = new System.Data.DataSet();
                    adapter.Fill(ds);

                    LogComment(swLog, "Info: " + createQuery);

                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                        {
                            // The first part of the stored connection string whose lower-case text
                            // starts with database is split on = and its second piece is returned:
                            // Database=SocialDB;Server=SQL1 gives SocialDB. Data Source does not
                            // match that prefix.
                            string connstrValue = dr["ConnectionString"].ToString();
                            string[] connstrVals = connstrValue.Split(';');
                            foreach (string s in connstrVals)
                            {
                                if (s.ToLower().StartsWith("database"))
                                {
                                    string[] dbvals = s.Split('=');                                        
                                    // Returning here still runs the finally, which closes the
                                    // connection, and the using block, which flushes and closes
                                    // the log.
                                    return dbvals[1];
                                }
                            }                                                      
                        }
                    }                        
                }
                catch (Exception ex)
                {
                    // Errors are only logged, so callers get the same empty string for a failure
                    // as for a missing row or for a connection string without a database part.
                    LogComment(swLog, "Error : GetTenentDB() " + ex.Message);
                }
                finally
                {
                    if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }
            return "";
        }      

        //GUId       
        public string GetGUID()
        {
            // The d format gives 32 lowercase hex digits in 8-4-4-4-12 groups, joined by hyphens
            // and without braces.
            Guid myUUID = Guid.NewGuid();
            string myUUIDAsString = myUUID.ToString("d");
            return myUUIDAsString;
        }

        /// <summary>
        /// LogComment
        /// </summary>
        /// <param name="sr"></param>
        /// <param name="comment"></param>
        public void LogComment(StreamWriter sr, string comment)
        {
            // The current culture's short date and time formats are used. The caller owns the
            // writer and is responsible for flushing it.
            sr.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + comment);
        }

        /// <summary>
        /// Read Registry Value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string ReadRegistry(string key)
        {
            Microsoft.Win32.RegistryKey prodRegKey;
            // The product key is opened read-only under HKEY_LOCAL_MACHINE; if the key is missing,
            // the method returns null without throwing.
            Microsoft.Win32.RegistryKey prodKey = Microsoft.Win32.Registry.LocalMachine;
            string dorveren_workspaceRegKey = @"SOFTWARE\Dorveren\Workspace";

            prodRegKey = prodKey.OpenSubKey(dorveren_workspaceRegKey);

            if (prodRegKey == null) // New Install
            {                
                return null;
            }
            else
            {
                try
                {
                    // Registry value names are not case-sensitive, so upper-casing does not change
                    // which value is found. A missing value gives null, and a non-string value
                    // such as a DWORD makes the cast throw InvalidCastException.
                    string keyValue = (string)prodRegKey.GetValue(key.ToUpper());
                    return keyValue;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// CleanupNulls
        /// </summary>
        /// <param name="sourceString"></param>
        /// <returns></returns>
        private string CleanupNulls(string sourceString)
        {
            // Trim strips NUL characters only at the ends, so one in the middle stays; null passes
            // through unchanged.
            if (sourceString == null)
                return sourceString;
            return sourceString.Trim(new char[] { '\u0000' });
        }

        /// <summary>
        /// Removes the password from a connection string before it is logged
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        private string RemovePassword(string connectionString)
        {
            try
            {
                // The builder parses the string and rebuilds it without the Password key, so the
                // event log entry keeps the server and database. A string the builder cannot parse
                // is logged as an empty string instead of causing an exception.
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
                builder.Remove("Password");
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
