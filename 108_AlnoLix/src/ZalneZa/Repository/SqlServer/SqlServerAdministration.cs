/*
 * Administers one SQL Server instance through ADO.NET. Nearly every member opens its own
 * short-lived SqlConnection from the connection string fixed at construction, runs one or a few
 * commands, and closes it again. It reads server identity and version, lists databases, runs
 * scripts split on GO lines, and drops, detaches and attaches databases, copying data and log
 * files into the server's default directories when needed. Constructors read the command timeout
 * from a settings table before anything else runs. Scripts flow from ReadFile or File.ReadAllText
 * through PrepareStatements into ExecuteStatements, which runs the pieces in order on one
 * connection and stops at the first failure.
 */
namespace ZalneZa.Repository.SqlServer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Localization;
    using AlnoLix.ServerAPI.Administration;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;

    internal sealed class SqlServerAdministration : ISqlServerAdministration
    {
        /// <summary>
        /// Seconds allowed per command, read once by GetCommandTimeout. It is 0 when no settings
        /// row matches, when that lookup raises a SqlException, or when the stored value is
        /// negative. ADO.NET treats a CommandTimeout of 0 as no limit.
        /// </summary>
        private readonly int _commandTimeout;
        private SqlConnectionStringBuilder _sqlConnStringBuilder;
        /// <summary>
        /// Connection string captured by the constructor. Every query in this class connects with
        /// this string, not with the builder.
        /// </summary>
        private readonly string _connectionString = string.Empty;

        public SqlServerAdministration(IConnectionStringBuilder connectionStringBuilder)
        {
            // The cast succeeds only when the object passed in really is a
            // SqlConnectionStringBuilder. Any other IConnectionStringBuilder throws
            // InvalidCastException here.
            this._sqlConnStringBuilder = (SqlConnectionStringBuilder)connectionStringBuilder;
            this._connectionString = this._sqlConnStringBuilder.ToString(true);
            // This must come after _connectionString is set, because GetCommandTimeout connects
            // with it. Construction therefore opens a connection, and it throws for any failure
            // other than a SqlException.
            this._commandTimeout = this.GetCommandTimeout();

        }

        public SqlServerAdministration(string connectionString)
        {
            this._sqlConnStringBuilder = new SqlConnectionStringBuilder(connectionString);
            this._connectionString = this._sqlConnStringBuilder.ToString(true);
            this._commandTimeout = this.GetCommandTimeout();
        }

        public string Version
        {
            get
            {
                // SERVERPROPERTY returns one sql_variant column in one row, so Rows[0] is read
                // directly. A value that does not arrive as a string yields an empty version.
                DataTable dataTable = Execute("SELECT SERVERPROPERTY('productversion') as version;");
                string version;

                if (!TryReadSingleValue(dataTable.Rows[0], out version))
                    version = string.Empty;
                return version;
            }
        }

        public string MinimalSupportedVersion
        {
            get 
            {
                return ConfigurationFactory.SqlServerVersion.ToString();
            }
        }

        public bool IsVersionSupported
        {
            get
            {
                bool isVersionSupported = true;
                // The parts are compared left to right, and the first part that differs decides
                // the result. Only as many parts as the minimal version has are compared. For
                // example, minimal 11.0.2100 against working 12.0.2000.8 stops at 12 > 11 and
                // returns true, while working 10.50.1600 returns false at 10 < 11. Equal values in
                // every compared part count as supported.
                string[] minimalVersion = MinimalSupportedVersion.Split('.');
                string[] workingVersion = Version.Split('.');
                       
                for(int i = 0; i < minimalVersion.Length; i++)
                {                    
                    // Each part goes through int.Parse. An empty Version (split gives one empty
                    // part) or any non-numeric part throws FormatException. A working version with
                    // fewer parts than the minimal one throws IndexOutOfRangeException.
                    if (int.Parse(workingVersion[i]) > int.Parse(minimalVersion[i]))
                        break;
                    else if (int.Parse(workingVersion[i]) < int.Parse(minimalVersion[i]))
                    {
                        isVersionSupported = false;
                        break;
                    }
                } 

                return isVersionSupported;
            }
         }

        /// <summary>
        /// Does nothing, and the culture argument is ignored.
        /// </summary>
        public void Init(string culture)
        {
        }

        public string ConnectionString
        {
            // Only the builder is replaced here. Queries keep connecting with _connectionString,
            // which was set in the constructor.
            set { _sqlConnStringBuilder = new SqlConnectionStringBuilder(value); }
            get { return _sqlConnStringBuilder.ToString(false); }
        }

        public IConnectionStringBuilder ConnectionStringBuilder
        {
            get { return _sqlConnStringBuilder; }
            set { _sqlConnStringBuilder = (SqlConnectionStringBuilder)value; }
        }

        public string HostName
        {
            get
            {
                string machineName;
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();

                    // CONVERT to varchar makes ExecuteScalar return a string, which the cast
                    // needs. The value is trimmed before it is returned.
                    using (SqlCommand command = new SqlCommand("select CONVERT(varchar(200), serverproperty('MachineName'))", connection))
                    {
                        command.CommandTimeout = this._commandTimeout;
                        machineName = (string)command.ExecuteScalar();
                        machineName = machineName.Trim();
                    }

                    connection.Close();
                }
                return machineName;
            }
        }

        public string InstanceName
        {
            get
            {
                string machineName;
                string dbName;
                string result;
                
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();

                    // Both queries run one after the other on the same open connection. The second
                    // one reads the database that connection is currently using.
                    string cmd = "select CONVERT(varchar(200), serverproperty('ServerName'))";
                    using (SqlCommand command = new SqlCommand(cmd, connection))
                    {
                        command.CommandTimeout = this._commandTimeout;
                        machineName = (string)command.ExecuteScalar();
                        machineName = machineName.Trim();

                        cmd = "select db_name()";

                        using (SqlCommand command1 = new SqlCommand(cmd, connection))
                        {
                            command1.CommandTimeout = this._commandTimeout;
                            dbName = (string)command1.ExecuteScalar();
                            dbName = dbName.Trim();

                            // The result joins the server name and the current database with a
                            // backslash. For example, server SRV\SQL1 with database Repo gives
                            // SRV\SQL1\Repo.
                            result = machineName + "\\" + dbName;
                        }
                    }

                    connection.Close();
                }
                return result;
            }
        }

        public string ServerName
        {
            get
            {
                string result;
                string serverName;
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();

                    // This is the same query as the first step of InstanceName, returned alone and
                    // trimmed.
                    using (SqlCommand command = new SqlCommand("select CONVERT(varchar(200), serverproperty('ServerName'))", connection))
                    {
                        command.CommandTimeout = this._commandTimeout;
                        result = (string)command.ExecuteScalar();
                        serverName = result.Trim();
                    }
                    connection.Close();
                }
                return serverName;
            }
        }

        /// <summary>
        /// Returns only the databases that contain a readable sObjStore table. sp_databases lists
        /// every database. Then, for each one, a USE switches the shared connection to that
        /// database and sObjStore is selected. A database is added only if that select succeeds,
        /// and any exception simply skips it.
        /// </summary>
        public IEnumerable<string> GetListOfRepositories()
        {
            ArrayList list = new ArrayList();

            using (SqlConnection connection = new SqlConnection(_connectionString))
             {
                 connection.Open();

                 // The USE [master] prefix makes sp_databases run from master, whatever database
                 // the connection started in.
                 string cmd = "use [master] exec [dbo].[sp_databases]";
                 using (DataTable databaseDataTable = new DataTable())
                 {
                     using (SqlDataAdapter databaseAdapter = new SqlDataAdapter())
                     {
                         databaseAdapter.SelectCommand = new SqlCommand(cmd, connection);
                         databaseAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                         databaseAdapter.Fill(databaseDataTable);

                         if (null != databaseDataTable)
                         {
                             for (int i = 0; i < databaseDataTable.Rows.Count; i++)
                             {
                                 string databaseName = databaseDataTable.Rows[i]["DATABASE_NAME"].ToString();
                                 // Closing brackets are doubled so that a name such as a]b stays
                                 // one bracketed identifier, [a]]b]. Each iteration issues its own
                                 // USE, so the database context left behind by the previous
                                 // iteration does not matter.
                                 cmd = "use [" + databaseName.Replace("]", "]]") + "] select * from [sObjStore]";

                                 using (DataTable dt = new DataTable())
                                 {
                                     SqlDataAdapter da = new SqlDataAdapter();
                                     da.SelectCommand = new SqlCommand(cmd, connection);
                                     da.SelectCommand.CommandTimeout = this._commandTimeout;
                                     try
                                     {
                                         // The rows fetched here are discarded. Only whether Fill
                                         // succeeds decides membership.
                                         da.Fill(dt);
                                         list.Add(databaseName); 
                                     }
                                     catch (Exception)
                                     {

                                         continue;
                                     }
                                 }
                             }
                         }
                     }

                     connection.Close();
                 }
             }

            // OfType<string> turns the untyped ArrayList into a string sequence. Every element is
            // a database name string.
            return list.OfType<string>();
        }

        /// <summary>
        /// Collects database names from three sources: sp_databases, sysdatabases and
        /// INFORMATION_SCHEMA.SCHEMATA. The HashSet makes a name reported by more than one source
        /// appear once. Each source has its own try block, so a failing query adds nothing and the
        /// next one still runs.
        /// </summary>
        public IEnumerable<string> GetListOfDatabases()
        {
            HashSet<string> list=new HashSet<string>();

            using (SqlConnection connection = new SqlConnection(_connectionString))
             {
                 connection.Open();

                 string cmd = "use [master] exec [dbo].[sp_databases]";
                 try
                 {
                     using (DataTable databaseDataTable = new DataTable())
                     {
                         using (SqlDataAdapter databaseAdapter = new SqlDataAdapter())
                         {
                             databaseAdapter.SelectCommand = new SqlCommand(cmd, connection);
                             databaseAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                             databaseAdapter.Fill(databaseDataTable);

                             if (null != databaseDataTable)
                             {
                                 for (int i = 0; i < databaseDataTable.Rows.Count; i++)
                                 {
                                     list.Add(databaseDataTable.Rows[i]["DATABASE_NAME"].ToString()); 
                                 }
                             }
                         }

                         // Closing here does not stop the later queries. SqlDataAdapter.Fill opens
                         // a closed connection by itself and closes it again afterwards.
                         connection.Close();
                     }
                 }
                 catch (Exception)
                 {
                 }
                     


                 // The sysdatabases view uses a column called name, not DATABASE_NAME.
                 cmd = "use [master] select * from [dbo].[sysdatabases]";
                 try
                 {
                     using (DataTable databaseDataTable = new DataTable())
                     {
                         using (SqlDataAdapter databaseAdapter = new SqlDataAdapter())
                         {
                             databaseAdapter.SelectCommand = new SqlCommand(cmd, connection);
                             databaseAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                             databaseAdapter.Fill(databaseDataTable);

                             if (null != databaseDataTable)
                             {
                                 for (int i = 0; i < databaseDataTable.Rows.Count; i++)
                                 {
                                     list.Add(databaseDataTable.Rows[i]["name"].ToString()); 
                                 }
                             }
                         }

                         connection.Close();
                     }
                 }
                 catch (Exception)
                 {
                 }

                 // CATALOG_NAME in SCHEMATA names the database the query runs in. This source
                 // therefore adds that single name once per schema, and the set collapses the
                 // repeats.
                 cmd = "select CATALOG_NAME from INFORMATION_SCHEMA.SCHEMATA";
                 try
                 {
                     using (DataTable databaseDataTable = new DataTable())
                     {
                         using (SqlDataAdapter databaseAdapter = new SqlDataAdapter())
                         {
                             databaseAdapter.SelectCommand = new SqlCommand(cmd, connection);
                             databaseAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                             databaseAdapter.Fill(databaseDataTable);

                             if (null != databaseDataTable)
                             {
                                 for (int i = 0; i < databaseDataTable.Rows.Count; i++)
                                 {
                                     list.Add(databaseDataTable.Rows[i]["CATALOG_NAME"].ToString()); 
                                 }
                             }
                         }

                         connection.Close();
                     }
                 }
                 catch (Exception)
                 {
                 }
            }

            // Names come back in HashSet enumeration order, with no sorting applied.
            return list.ToArray();
        }

        public string GetProviderInformation()
        {
            string result;
            string information;
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();

                // @@version returns a multi-line description of the server build; it is trimmed
                // before it is returned.
                result = "select @@version";
                using (SqlCommand command = new SqlCommand(result, connection))
                {
                    command.CommandTimeout = this._commandTimeout;
                    information = (string)command.ExecuteScalar();
                    information = information.Trim();
                }
                connection.Close();
            }
            return information;
        }

        /// <summary>
        /// Opens and closes a single connection to test it. On any exception, it either rethrows
        /// the original exception unchanged or returns false, depending on throwException.
        /// </summary>
        public bool IsValidConnection(bool throwException)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(_connectionString))
                {
                    connection.Open();
                    connection.Close();
                }
            }
            catch (Exception)
            {
                if (throwException)
                    throw;
                else
                   return false;
            }
            return true;
        }

        public void Close()
        {
        }

        public bool ExecuteNonQueries(string statementsFile, bool throwException = true)
        {
            // A missing file raises the same empty-argument exception as a null or empty path,
            // with the path given in the message.
            if (string.IsNullOrEmpty(statementsFile) || !File.Exists(statementsFile))
                throw new DWCoreEmptyArgumentException(string.Format("There is no such file: '{0}'", statementsFile));

            // Unlike CreateSchema, this reads the file with File.ReadAllText and not ReadFile. It
            // also passes no database name, so no "DWCore" substitution happens and use master /
            // create database lines are kept.
            string content = File.ReadAllText(statementsFile);

            IEnumerable<string> statements = PrepareStatements(content, null, false);
            // With throwException false, the first failing statement makes this return false.
            // Statements that ran before it stay applied.
            bool success = ExecuteStatements(statements, throwException);

            return success;
        }

        public void DropDatabase(string databaseName)
        {
            // Closing brackets are doubled for the bracketed identifier. A null name becomes an
            // empty identifier, [].
            string safeName = (databaseName ?? string.Empty).Replace("]", "]]");
            // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions so
            // that DROP DATABASE is not blocked by them. Both statements are sent as one batch in
            // one ExecuteNonQuery call.
            string cmd = "ALTER DATABASE [" + safeName + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;" + "drop database [" + safeName + "];";
            this.ExecuteNonQuery(cmd);
        }

        public void CreateSchema(string databaseName, string sqlScriptFilename, bool createInExistingDb)
        {
            ApplicationContext.Log.EnterFunctionWithName(this.GetType(), "SqlServerAdministration.CreateSchema:" + databaseName + ":" + sqlScriptFilename);

            // ReadFile tries strict UTF-8 first and falls back to UTF-16.
            string cmd = this.ReadFile(sqlScriptFilename);
            // createInExistingDb comments out the use master and create database lines, so the
            // script runs against the database the connection already targets.
            var statements = PrepareStatements(cmd, databaseName, createInExistingDb);

            // throwException is true, so the first failing statement raises an exception and the
            // rest are not run.
            this.ExecuteStatements(statements, true);
        }

        public void CreateSchema(string databaseName, string sqlScriptFilename)
        {
            // Runs the script with its database-creation lines left in place.
            this.CreateSchema(databaseName, sqlScriptFilename, false);
        }

        public string DetachDatabaseFile(string databaseName)
        {
            string mdfFileName=string.Empty;
            // Single quotes are doubled because the name is embedded in string literals, both in
            // the lookup and in the detach call.
            string safeName = (databaseName ?? string.Empty).Replace("'", "''");

            using (SqlConnection connection = new SqlConnection(_connectionString))
             {
                 connection.Open();

                 // The primary data file path is read before detaching, because the database is no
                 // longer listed in sysdatabases once it has been detached. If no row matches, an
                 // empty string is returned.
                 string cmd = "use master select [filename] from [sysdatabases] where [name] = '" + safeName + "'";
                 using (DataTable filenameDataTable = new DataTable())
                 {
                     using (SqlDataAdapter filenameAdapter = new SqlDataAdapter())
                     {
                         filenameAdapter.SelectCommand = new SqlCommand(cmd, connection);
                         filenameAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                         filenameAdapter.Fill(filenameDataTable);
                         if (null != filenameDataTable && filenameDataTable.Rows.Count > 0)
                         {
                             mdfFileName = filenameDataTable.Rows[0][0].ToString();
                         }
                     }
                 }

                 cmd = "EXEC sp_detach_db '" + safeName + "', 'true'";
                 // The detach runs through ExecuteNonQuery on a separate connection, while the
                 // connection opened here stays open until afterwards.
                 this.ExecuteNonQuery(cmd);

                 connection.Close();
                 return mdfFileName;
            }
        }

        public void AttachDatabaseFile(string databaseName, string dataFileName)
        {
            FileInfo mdfInfo = new FileInfo(dataFileName);

            // The log file's base name is derived from the data file's name. The longest suffix is
            // stripped first; otherwise DATA.MDF would leave a trailing underscore. For example,
            // Repo_Data.mdf becomes REPO_DATA.MDF and then REPO, so REPO_log.ldf is tried, then
            // REPOlog.ldf, both in the same directory.
            string logFileName = mdfInfo.Name;
            logFileName = logFileName.ToUpper().Replace("_DATA.MDF", string.Empty);
            logFileName = logFileName.ToUpper().Replace("DATA.MDF", string.Empty);
            logFileName = logFileName.ToUpper().Replace(".MDF", string.Empty);
            string ldfFileName = mdfInfo.DirectoryName + Path.DirectorySeparatorChar + logFileName + "_log.ldf";
            // hasLog decides both whether a log file is copied and whether sp_attach_db is given a
            // second file.
            bool hasLog = File.Exists(ldfFileName);
            if (!hasLog)
            {
                ldfFileName = mdfInfo.DirectoryName + Path.DirectorySeparatorChar + logFileName + "log.ldf";
                hasLog = File.Exists(ldfFileName);
            }
            
            string dataPath = this.GetDataPath();

            string original_file_path_mdf = dataPath + Path.DirectorySeparatorChar + databaseName + ".mdf";
            string original_file_path_mdf2 = dataPath + Path.DirectorySeparatorChar + databaseName + "_data.mdf";
            string original_file_path_ldf = ldfFileName;

            // A data file that already sits in the data directory as <name>.mdf or <name>_data.mdf
            // is compared case-insensitively and attached in place. Any other file is copied to
            // <data>\<name>.mdf, and its log is copied to <log>\<name>_log.ldf. File.Copy does not
            // overwrite, so it throws if the target already exists.
            if ((original_file_path_mdf.ToUpper() != dataFileName.ToUpper()) && (original_file_path_mdf2.ToUpper() != dataFileName.ToUpper()))
            {
                File.Copy(dataFileName, original_file_path_mdf);
                if (hasLog)
                {
                    string logPath = this.GetLogPath();
                    original_file_path_ldf = logPath + Path.DirectorySeparatorChar + databaseName + "_log.ldf";
                    File.Copy(ldfFileName, original_file_path_ldf);
                }
            }
            else
                original_file_path_mdf = dataFileName;

            var fileInfo = new FileInfo(original_file_path_mdf);
            // Assigning Archive alone replaces every other attribute, which clears ReadOnly on the
            // file that will be attached.
            fileInfo.Attributes = FileAttributes.Archive;
            try
            {
                string cmd;
                if (hasLog)
                {
                    // With a log file, both the data and log paths are passed. Every literal has
                    // its quotes doubled, and N'' makes the literals Unicode.
                    cmd = "use master EXEC sp_attach_db @dbname = N'" + (databaseName ?? string.Empty).Replace("'", "''") + "', @filename1 = N'" + original_file_path_mdf.Replace("'", "''") + "', @filename2 = N'" + original_file_path_ldf.Replace("'", "''") + "'";
                }
                else
                {
                    cmd = "use master EXEC sp_attach_db @dbname = N'" + (databaseName ?? string.Empty).Replace("'", "''") + "', @filename1 = N'" + original_file_path_mdf.Replace("'", "''") + "'";
                }
                this.ExecuteNonQuery(cmd);
            }
            catch (SqlException ex)
            {
                // On error number 5105, the code checks whether sysdatabases already lists a
                // database using this data file, compared case-insensitively. If one does, it
                // returns without deleting anything or throwing. A failure of this check is
                // ignored, and cleanup continues.
                if (ex.Number == 5105)
                {
                    string cmd = string.Format("select * from master.dbo.sysdatabases where UPPER(filename) = UPPER('{0}')", original_file_path_mdf.Replace("'", "''"));
                    try
                    {
                        DataTable res = this.Execute(cmd);
                        if (res.Rows.Count > 0)
                        {
                            return; //The same db exist , posibly it was attached by brother we stoped waiting
                        }
                    }
                    catch
                    {
                    }
                }

                // Deletes the data and log files after a failed attach. When no copy was made,
                // original_file_path_mdf is the caller's own dataFileName, so that file is deleted
                // as well. The <name>_data.mdf file is deleted only when it is that same file,
                // since this call never creates it.
                if (File.Exists(original_file_path_mdf))
                {
                    File.Delete(original_file_path_mdf);
                }

                if (File.Exists(original_file_path_mdf2) && original_file_path_mdf2.ToUpper() == original_file_path_mdf.ToUpper())
                {
                    File.Delete(original_file_path_mdf2);
                }

                if (File.Exists(original_file_path_ldf))
                {
                    File.Delete(original_file_path_ldf);
                }

                // Only a SqlException reaches this point. Other exceptions from the attach
                // propagate without the file cleanup.
                var dwCoreException = new DWCoreDatabaseException(ex);
                throw dwCoreException;
            }
        }

        public void ExecuteNonQuery(string sql)
        {
            // Null or empty SQL is rejected before any connection is opened.
            if ((sql == null) || (sql.Length <= 0))
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            // Each call uses a fresh connection. A SqlException propagates unwrapped, unlike in
            // Execute.
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    command.CommandTimeout = this._commandTimeout;
                    command.ExecuteNonQuery();
                }

                connection.Close();
            }
        }

        public DataTable Execute(string sql)
        {
            if ((sql == null) || (sql.Length <= 0))
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            DataTable data = new DataTable();
            using (SqlConnection sqlConnection = new SqlConnection(_connectionString))
            {
                sqlConnection.Open();

                using (SqlDataAdapter adapter = new SqlDataAdapter())
                {
                    try
                    {
                        // Literals that follow an equals sign with zero, one or two spaces are
                        // made Unicode. For example, WHERE a='x' and WHERE a = 'x' both become
                        // WHERE a=N'x'. A literal already written as N'x' does not contain =' and
                        // is left unchanged.
                        string sqlNormalized = sql.Replace("='", "=N'");
                        sqlNormalized = sqlNormalized.Replace("= '", "=N'");
                        sqlNormalized = sqlNormalized.Replace("=  '", "=N'");

                        adapter.SelectCommand = new SqlCommand(sqlNormalized, sqlConnection);
                        // This calls GetCommandTimeout again, and not the cached _commandTimeout.
                        // Each Execute therefore opens an extra connection and rereads the
                        // setting.
                        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();

                        adapter.Fill(data);
                    }
                    catch (SqlException ex)
                    {
                        // SqlException is wrapped in DWCoreDatabaseException and any other
                        // exception in DWCoreException. A failure while opening the connection
                        // happens outside this try and propagates as it is.
                        var dwCoreException = new DWCoreDatabaseException(ex);
                        throw dwCoreException;
                    }
                    catch (Exception ex)
                    {
                        var dwCoreException = new DWCoreException(ex.Message, new object[] { ex });
                        throw dwCoreException;
                    }
                }
                sqlConnection.Close();
            }

            return data;
        }


        private string ReadFile(string path)
        {
            // The whole file is read into memory in one Read call.
            FileStream fs = File.OpenRead(path);
            byte[] array = new byte[fs.Length];
            fs.Read(array, 0, (int)fs.Length);
            fs.Close();

            string fileContent = string.Empty;
            bool decodingSuccessful = false;

            //try to decode using UTF8
            try
            {
                // The true, true arguments make the decoder throw on invalid byte sequences, which
                // is what triggers the UTF-16 fallback.
                var enc = new System.Text.UTF8Encoding(true, true);
                fileContent = enc.GetString(array);
                decodingSuccessful = true;
            }
            catch { }

            if (!decodingSuccessful)
            {
                //try using Unicode
                try
                {
                    var enc = new System.Text.UnicodeEncoding();
                    // The first two bytes are skipped as the UTF-16 byte order mark. A file
                    // shorter than two bytes makes this throw, and the method then returns an
                    // empty string.
                    fileContent = enc.GetString(array, 2, array.Length - 2); //starting from 3rd byte to skip the BOM
                    decodingSuccessful = true;
                }
                catch (Exception)
                {
                }
            }

            return fileContent;
        }

        private static IEnumerable<string> PrepareStatements(string sql, string databaseName, bool createInExistingDb)
        {
            var statementSeparateors = new[] { '~' };
            // The format places a newline, then '~', then a newline, so each GO line becomes a
            // line containing only the separator.
            string separatorToken = string.Format("{2}{0}{1}", statementSeparateors[0], Environment.NewLine, Environment.NewLine);

            if (databaseName != null)
                sql = sql.Replace(@"""DWCore""", @"""" + databaseName + @"""");

            // GO lines are matched in upper or lower case, with an optional trailing space,
            // whether the line ends in CRLF, a lone CR or LF. A mixed-case Go is not matched.
            sql = sql.Replace(Environment.NewLine + "GO" + Environment.NewLine, separatorToken);
            sql = sql.Replace(Environment.NewLine + "GO " + Environment.NewLine, separatorToken);
            sql = sql.Replace(Environment.NewLine + "go" + Environment.NewLine, separatorToken);
            sql = sql.Replace(Environment.NewLine + "go " + Environment.NewLine, separatorToken);

            sql = sql.Replace("\rGO" + Environment.NewLine, separatorToken);
            sql = sql.Replace("\rGO " + Environment.NewLine, separatorToken);
            sql = sql.Replace("\rgo" + Environment.NewLine, separatorToken);
            sql = sql.Replace("\rgo " + Environment.NewLine, separatorToken);

            sql = sql.Replace("\nGO\n", separatorToken);
            sql = sql.Replace("\nGO \n", separatorToken);
            sql = sql.Replace("\ngo\n", separatorToken);
            sql = sql.Replace("\ngo \n", separatorToken);
            // A script that ends in a GO line without a final newline loses the last two
            // characters, so ...\nGO becomes ...\n.
            if (sql.EndsWith("\nGO", StringComparison.InvariantCultureIgnoreCase))
                sql = sql.Substring(0, sql.Length - 2);

            if (createInExistingDb)
            {
                // Both replacements match only these exact lowercase phrases. Each one turns the
                // rest of its line into a comment, so create database "Repo" becomes -- "Repo".
                sql = sql.Replace("use master", "--");
                sql = sql.Replace("create database", "--");
            }

            // Splitting on '~' means a tilde anywhere in the script, even inside a string literal,
            // also ends a statement. Empty or whitespace-only pieces are kept.
            var statements = sql.Split(statementSeparateors);

            return statements;
        }

        /// <summary>
        /// All statements share one connection and one SqlCommand, with no transaction around them.
        /// Statements that ran before a failure stay applied, and the ones after it are not run.
        /// </summary>
        private bool ExecuteStatements(IEnumerable<string> statements, bool throwException)
        {
            bool success = true;

            using (SqlConnection connection = new SqlConnection(this._connectionString))
            {
                connection.Open();

                // The index starts at -1 so that the first statement is logged as index 0.
                int statementIndex = -1;
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandTimeout = this._commandTimeout;

                    foreach (var statement in statements)
                    {
                        statementIndex++;
                        try
                        {
                            command.CommandText = statement;
                            command.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            // Only the first 200 characters of the failing statement are logged,
                            // at debug level with event id 501.
                            string statementPrefix = (statement.Length > 200) ? statement.Substring(0, 200) : statement;
                            string message = string.Format("SqlServerAdministration.ExecuteStatements: Failed to execute statement (index:{0}):\n{1}", statementIndex, statementPrefix);
                            ApplicationContext.Log.Debug(this.GetType(), 501, message);

                            if (throwException)
                            {
                                // With throwException false, the loop stops and the method returns
                                // false instead of throwing.
                                throw new DWCoreDatabaseException(ex);
                            }

                            success = false;
                            break;
                        }
                        catch (Exception ex)
                        {
                            string statementPrefix = (statement.Length > 200) ? statement.Substring(0, 200) : statement;
                            string message = string.Format("SqlServerAdministration.ExecuteStatements: Failed to execute statement (index:{0}):\n{1}", statementIndex, statementPrefix);
                            ApplicationContext.Log.Debug(this.GetType(), 501, message);

                            if (throwException)
                            {
                                // A non-SQL failure is wrapped together with the same logged
                                // message.
                                throw new DWCoreException(ex, message);
                            }

                            success = false;
                            break;
                        }
                    }
                }

                connection.Close();
            }

            return success;
        }

        /// <summary>
        /// Utility method to read single string value from DataRow object.
        /// </summary>
        /// <param name="row">DataRow containing a value to read.</param>
        /// <param name="value">String variable where the value will be stored (null if no such value or incorrect value type).</param>
        /// <returns>Bool flag indicating whether a value is present in the row.</returns>
        private static bool TryReadSingleValue(DataRow row, out string value)
        {
            var success = false;
            value = null;

            // A row with more than one column, or a DBNull value, is reported as no value, because
            // DBNull is not a string.
            if (row.ItemArray.Length == 1)
            {
                object itemObject = row.ItemArray[0];
                if ((itemObject != null) && (itemObject is string))
                {
                    value = Convert.ToString(itemObject);
                    success = true;
                }
            }

            return success;
        }

        private string NoLockHint
        {
            get
            {
                // Inserted into the settings query so the setting is read without taking shared
                // locks.
                return " with(NOLOCK) ";
            }
        }

        /// <summary>
        /// Uses its own connection, and its command runs with ADO.NET's default timeout, because
        /// the configured one is not yet known. A SqlException, for example a missing settings
        /// table or a connection that fails to open, leaves the result at 0. Any other exception is
        /// rethrown.
        /// </summary>
        private int GetCommandTimeout()
        {
            int commandTimeout = 0;

            SqlConnection sqlConnection = new SqlConnection(this._connectionString);
            try
            {
                sqlConnection.Open();

                // The row is selected by a fixed identifier, and the placeholder is replaced with
                // the lock hint before execution.
                string cmd = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                
                cmd = cmd.Replace("#NOLOCKHINT#", this.NoLockHint);
                
                using (SqlCommand command = new SqlCommand(cmd, sqlConnection))
                {
                    // With no matching row, ExecuteScalar returns null and Convert.ToInt32 turns
                    // it into 0. A stored "60" becomes 60. A non-numeric or NULL value throws a
                    // non-SQL exception, which is rethrown.
                    commandTimeout = Convert.ToInt32(command.ExecuteScalar());
                }

                if (commandTimeout < 0)
                {
                    commandTimeout = 0;
                }

            }
            catch(SqlException)
            { 
                
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The finally block releases the connection even when the method rethrows.
                sqlConnection.Close();
                sqlConnection.Dispose();
            }

            return commandTimeout;
        }

        private string GetDataPath()
        {
            string cmd = string.Empty;
            cmd += "declare @rc int, @dir nvarchar(4000) ";
            // The default data directory is read from the instance's registry settings. When it is
            // null or empty, SQLDataRoot with \Data appended is used.
            cmd += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\MSSQLServer',N'DefaultData', @dir output, 'no_output' ";
            cmd += "if (@dir is null) or (@dir='') begin ";
            cmd += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\Setup',N'SQLDataRoot', @dir output, 'no_output' ";
            cmd += "select @dir = @dir + N'\\Data' ";
            cmd += "end ";
            cmd += "select @dir ";

            string retVal = string.Empty;

            using (SqlConnection sqlConnection = new SqlConnection(this._connectionString))
            {
                sqlConnection.Open();

                using (DataTable filenameDataTable = new DataTable())
                {
                    using (SqlDataAdapter filenameAdapter = new SqlDataAdapter())
                    {
                        filenameAdapter.SelectCommand = new SqlCommand(cmd, sqlConnection);
                        filenameAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                        filenameAdapter.Fill(filenameDataTable);
                        // A NULL @dir arrives as DBNull, whose ToString() is an empty string, so
                        // the fallback below runs.
                        if (null != filenameDataTable && filenameDataTable.Rows.Count > 0)
                        {
                            //MDF directory
                            retVal = filenameDataTable.Rows[0][0].ToString();
                        }
                    }
                }

                // The last resort is the directory holding master's data file, with a trailing
                // separator. For example, C:\X\master.mdf gives C:\X\.
                if (retVal.Length <= 0)
                {
                    cmd = "use master select [filename] from [sysdatabases] where [name] = 'master'";
                    using (DataTable filenameDataTable = new DataTable())
                    {
                        using (SqlDataAdapter filenameAdapter = new SqlDataAdapter())
                        {
                            filenameAdapter.SelectCommand = new SqlCommand(cmd, sqlConnection);
                            filenameAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                            filenameAdapter.Fill(filenameDataTable);
                            if (null != filenameDataTable && filenameDataTable.Rows.Count > 0)
                            {
                                //Master's MDF.  We will use this directory
                                string masterMdfFileName = filenameDataTable.Rows[0][0].ToString();
                                FileInfo mdfInfo = new FileInfo(masterMdfFileName);
                                retVal = mdfInfo.DirectoryName + Path.DirectorySeparatorChar;
                            }
                        }
                    }
                }

                sqlConnection.Close();
            }

            return retVal;
        }

        private string GetLogPath()
        {
            string cmd = string.Empty;
            cmd += "declare @rc int, @dir nvarchar(4000) ";
            // This is the same lookup as GetDataPath, but it reads DefaultLog. Here only a null
            // value switches to SQLDataRoot.
            cmd += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\MSSQLServer',N'DefaultLog', @dir output, 'no_output' ";
            cmd += "if (@dir is null) begin ";
            cmd += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\Setup',N'SQLDataRoot', @dir output, 'no_output' ";
            cmd += "select @dir = @dir + N'\\Data' ";
            cmd += "end ";
            cmd += "select @dir ";

            string retVal = string.Empty;
            
            using (SqlConnection sqlConnection = new SqlConnection(this._connectionString))
            {
                sqlConnection.Open();

                using (DataTable filenameDataTable = new DataTable())
                {
                    using (SqlDataAdapter filenameAdapter = new SqlDataAdapter())
                    {
                        filenameAdapter.SelectCommand = new SqlCommand(cmd, sqlConnection);
                        filenameAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                        filenameAdapter.Fill(filenameDataTable);
                        if (null != filenameDataTable && filenameDataTable.Rows.Count > 0)
                        {
                            //LDF directory
                            retVal = filenameDataTable.Rows[0][0].ToString();
                        }
                    }
                }

                // An empty or NULL result, including an empty DefaultLog, falls back to the
                // directory of master's data file.
                if (retVal.Length <= 0)
                {
                    cmd = "use master select [filename] from [sysdatabases] where [name] = 'master'";
                    using (DataTable filenameDataTable = new DataTable())
                    {
                        using (SqlDataAdapter filenameAdapter = new SqlDataAdapter())
                        {
                            filenameAdapter.SelectCommand = new SqlCommand(cmd, sqlConnection);
                            filenameAdapter.SelectCommand.CommandTimeout = this._commandTimeout;
                            filenameAdapter.Fill(filenameDataTable);
                            if (null != filenameDataTable && filenameDataTable.Rows.Count > 0)
                            {
                                //Master's MDF.  We will use this directory
                                string masterMdfFileName = filenameDataTable.Rows[0][0].ToString();
                                FileInfo mdfInfo = new FileInfo(masterMdfFileName);
                                retVal = mdfInfo.DirectoryName + Path.DirectorySeparatorChar;
                            }
                        }
                    }
                }


                sqlConnection.Close();
            }

            return retVal;
        }
    }
}
