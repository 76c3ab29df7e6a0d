/*
 * Administers a SQL Server instance through plain ADO.NET calls. It reports the server version,
 * host, instance and database names, lists databases, checks connections, runs scripts, and drops,
 * detaches and attaches databases. Each public member opens its own short-lived SqlConnection from
 * m_ConnectionString, runs its SQL and closes it, so the class holds no open connection between
 * calls. The command timeout is read from a settings table once, when the object is constructed,
 * and most commands reuse that cached value. Script files pass through ReadFile and
 * PrepareStatements, which split them into batches, and then through ExecuteStatements, which runs
 * the batches in order on a single connection.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.Collections;
    using AlnoLix.ServerAPI.Administration;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.Log;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using AlnoLix.ServerAPI;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Linq;
    using QuateTo.Tools;

    /// <summary>
    /// Holds only connection settings and a cached timeout. Every query opens a fresh connection,
    /// which is why Close has nothing to release.
    /// </summary>
    internal sealed class SqlServerAdministration : ISqlServerAdministration, IDWCoreSQL
    {
        private string m_Culture = string.Empty;
        /// <summary>
        /// Seconds applied to most commands, fetched by GetCommandTimeout at construction. A value
        /// of 0 means SqlCommand waits without limit, and that is also the result when the settings
        /// query fails with a SqlException.
        /// </summary>
        private int m_commandTimeout;

        /// <summary>
        /// The builder's ToString(true) form. It is the string every SqlConnection in this class is
        /// opened with, while the ConnectionString getter hands out the ToString(false) form
        /// instead.
        /// </summary>
        private string m_ConnectionString = string.Empty;
        private DWCoreSqlConnectionStringBuilder m_sqlConnStringBuilder;

        #region IDatabaseAdministration, IDWCoreSQL Members
        /// <summary>
        /// The cast throws InvalidCastException if the builder is not the SQL Server kind.
        /// m_ConnectionString must be assigned before GetCommandTimeout runs, because that method
        /// opens a connection with it.
        /// </summary>
        public SqlServerAdministration(DWCoreConnectionStringBuilderBase ConnectionStringBuilder)
        {
            m_sqlConnStringBuilder = (DWCoreSqlConnectionStringBuilder)ConnectionStringBuilder;
            m_ConnectionString = m_sqlConnStringBuilder.ToString(true);
            m_commandTimeout = GetCommandTimeout();
        }

        /// <summary>
        /// Same order as the other constructor: build, store the connection string, then query the
        /// timeout setting over that connection.
        /// </summary>
        public SqlServerAdministration(string ConnectionString)
        {
            m_sqlConnStringBuilder = new DWCoreSqlConnectionStringBuilder(ConnectionString);
            m_ConnectionString = m_sqlConnStringBuilder.ToString(true);
            m_commandTimeout = GetCommandTimeout();
        }

        public string Version
        {
            get
            {
                string version;
                // Fills a table with one row and one column, which TryReadSingleValue then
                // inspects.
                DataTable fvs = Execute(@"SELECT SERVERPROPERTY('productversion') as version;");
                // SERVERPROPERTY returns sql_variant. The value counts only when it arrives as a
                // string. Otherwise Version is empty, and IsVersionSupported then reports it as
                // unsupported.
                if (!TryReadSingleValue(fvs.Rows[0], out version))
                {
                    version = string.Empty;
                }
                return version;
            }
        }

        /// <summary>
        /// Gets the minimal version of Sql server that is supported by this version of the system manager.
        /// </summary>
        /// <returns>The minimal supported version of Sql Server.</returns>
        public string MinimalSupportedVersion
        {
            get { return ConfigurationFactory.SqlServerVersion.ToString(); }
        }

        /// <summary>
        /// Indicates whether the Version of Sql server is supported or not.
        /// </summary>
        public bool IsVersionSupported
        {
            get
            {
                bool isSupported = true;
                // Compares dotted versions part by part as integers. For example, with a minimum
                // of 10.0.1600, the version 11.0.2100.60 stops at 11 > 10 and is supported, while
                // 10.0.1500 ties on 10 and 0 and then fails on 1500 < 1600.
                string[] minimalSupportedVersion = MinimalSupportedVersion.Split('.');
                string[] currentVersion = Version.Split('.');
                // An empty Version, meaning the server value was not a string, splits to a single
                // empty element and is reported as unsupported before any parsing happens.
                if (currentVersion[0].Length == 0) return false;
                // Only the parts present in both versions are compared, so equal prefixes such as
                // 10.0 against 10.0.1600 count as supported. A non-numeric part makes int.Parse
                // throw FormatException.
                for (int i = 0; i < minimalSupportedVersion.Length && i < currentVersion.Length; i++)
                {
                    if (int.Parse(currentVersion[i]) > int.Parse(minimalSupportedVersion[i]))
                    {
                        break;
                    }
                    else if (int.Parse(currentVersion[i]) < int.Parse(minimalSupportedVersion[i]))
                    {
                        isSupported = false;
                        break;
                    }
                }
                return isSupported;
            }
        }

        public void Init(string Culture)
        {
            m_Culture = Culture;
        }

        public string ConnectionString
        {
            get
            {
                // Returns a different ToString form from the one stored in m_ConnectionString, so
                // the string handed out is not necessarily the one connections are opened with.
                return m_sqlConnStringBuilder.ToString(false);
            }
            set
            {
                // The builder and m_ConnectionString, which all queries use, are replaced. The
                // cached timeout keeps its value from the constructor.
                m_sqlConnStringBuilder = new DWCoreSqlConnectionStringBuilder(value);
                m_ConnectionString = m_sqlConnStringBuilder.ToString(true);
            }
        }

        public DWCoreConnectionStringBuilderBase ConnectionStringBuilder
        {
            get
            {
                return m_sqlConnStringBuilder;
            }
            set
            {
                // Like the constructor, this throws InvalidCastException for a builder of another
                // type. m_commandTimeout is not refreshed here either.
                m_sqlConnStringBuilder = (DWCoreSqlConnectionStringBuilder)value;
                m_ConnectionString = m_sqlConnStringBuilder.ToString(true);
            }
        }

        public string HostName
        {
            get
            {
                string Result = string.Empty;
                using (SqlConnection c = new SqlConnection(m_ConnectionString))
                {
                    c.Open();
                    // The CONVERT to varchar turns the sql_variant result of serverproperty into a
                    // plain string, so the cast to string below works instead of throwing.
                    string sql = "select CONVERT(varchar(200), serverproperty('MachineName'))";
                    using (SqlCommand cmd = new SqlCommand(sql, c))
                    {
                        cmd.CommandTimeout = m_commandTimeout;
                        Result = (string)cmd.ExecuteScalar();
                        // Trim runs on the scalar directly, so a NULL result from the server would
                        // throw here instead of returning empty.
                        Result = Result.Trim();
                    }
                    c.Close();
                }
                return Result;
            }
        }

        public string InstanceName
        {
            get
            {
                string Result = string.Empty;
                using (SqlConnection c = new SqlConnection(m_ConnectionString))
                {
                    c.Open();
                    string sql = "select CONVERT(varchar(200), serverproperty('ServerName'))";
                    using (SqlCommand cmd = new SqlCommand(sql, c))
                    {
                        cmd.CommandTimeout = m_commandTimeout;
                        // The server name alone may already contain an instance part, for example
                        // HOST\INST.
                        string sqlserver = (string)cmd.ExecuteScalar();
                        sqlserver = sqlserver.Trim();
                        // get service name
                        sql = "select db_name()";
                        using (SqlCommand cmdSvc = new SqlCommand(sql, c))
                        {
                            cmdSvc.CommandTimeout = m_commandTimeout;
                            string service = (string)cmdSvc.ExecuteScalar();
                            service = service.Trim();
                            // Joins the server name and the current database of the connection
                            // with a backslash. For example, HOST\INST and Sales give
                            // HOST\INST\Sales.
                            Result = sqlserver + @"\" + service;
                        }
                    }
                    c.Close();
                }
                return Result;
            }
        }

        public string ServerName
        {
            get
            {
                string Result = string.Empty;
                using (SqlConnection c = new SqlConnection(m_ConnectionString))
                {
                    c.Open();
                    string sql = "select CONVERT(varchar(200), serverproperty('ServerName'))";
                    using (SqlCommand cmd = new SqlCommand(sql, c))
                    {
                        cmd.CommandTimeout = m_commandTimeout;
                        string sqlserver = (string)cmd.ExecuteScalar();
                        Result = sqlserver.Trim();
                    }
                    c.Close();
                }
                return Result;
            }
        }

        public string[] GetListOfDWCores()
        {
            ArrayList Result = new ArrayList();
            using (SqlConnection c = new SqlConnection(this.m_ConnectionString))
            {
                c.Open();
                // sp_databases returns one row per database, with its name in DATABASE_NAME.
                string sql = "use [master] exec [dbo].[sp_databases]";
                using (DataTable dtAll = new DataTable())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter())
                    {
                        da.SelectCommand = new SqlCommand(sql, c);
                        da.SelectCommand.CommandTimeout = m_commandTimeout;
                        da.Fill(dtAll);
                        if (dtAll != null)
                        {
                            for (int i = 0; i < dtAll.Rows.Count; i++)
                            {
                                string db_name = dtAll.Rows[i]["DATABASE_NAME"].ToString();
                                // Probes each database by selecting from sObjStore on the same
                                // connection. The brackets plus EscapeIdentifier keep a name such
                                // as a]b intact as [a]]b].
                                sql = "use [" + EscapeIdentifier(db_name) + "] select * from [sObjStore]";
                                using (DataTable dt = new DataTable())
                                {
                                    SqlDataAdapter da2 = new SqlDataAdapter();
                                    da2.SelectCommand = new SqlCommand(sql, c);
                                    da2.SelectCommand.CommandTimeout = m_commandTimeout;
                                    try
                                    {
                                        // A database is added only when the probe succeeds. Any
                                        // exception, such as a missing table or access denied,
                                        // silently skips that database.
                                        da2.Fill(dt);
                                        Result.Add(db_name);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                c.Close();
            }
            return (string[])Result.ToArray(typeof(string));
        }

        public string[] GetListOfDatabases()
        {
            // Three catalog sources are merged, and the HashSet keeps each name once even when
            // several sources report it.
            HashSet<string> Result = new HashSet<string>();
            using (SqlConnection c = new SqlConnection(this.m_ConnectionString))
            {
                c.Open();
                // The first source is sp_databases. Failures in each of the three blocks are
                // swallowed, so the result holds whatever the successful sources returned,
                // possibly nothing.
                string sql = "use [master] exec [dbo].[sp_databases]";
                try
                {
                    using (DataTable dtAll = new DataTable())
                    {
                        using (SqlDataAdapter da = new SqlDataAdapter())
                        {
                            da.SelectCommand = new SqlCommand(sql, c);
                            da.SelectCommand.CommandTimeout = m_commandTimeout;
                            da.Fill(dtAll);
                            if (dtAll != null)
                            {
                                for (int i = 0; i < dtAll.Rows.Count; i++)
                                {
                                    Result.Add(dtAll.Rows[i]["DATABASE_NAME"].ToString());
                                }
                            }
                        }
                    }
                    c.Close();
                }
                catch (Exception e)
                {
                }

                // The second source is the legacy sysdatabases view, read from its name column.
                sql = "use [master] select * from [dbo].[sysdatabases]";
                try
                {
                    using (DataTable dtAll = new DataTable())
                    {
                        using (SqlDataAdapter da = new SqlDataAdapter())
                        {
                            da.SelectCommand = new SqlCommand(sql, c);
                            da.SelectCommand.CommandTimeout = m_commandTimeout;
                            da.Fill(dtAll);
                            if (dtAll != null)
                            {
                                for (int i = 0; i < dtAll.Rows.Count; i++)
                                {
                                    Result.Add(dtAll.Rows[i]["name"].ToString());
                                }
                            }
                        }
                    }
                    c.Close();
                }
                catch (Exception e)
                {
                }

                // The third source is INFORMATION_SCHEMA.SCHEMATA, whose CATALOG_NAME column holds
                // the database each schema belongs to.
                sql = "select CATALOG_NAME from INFORMATION_SCHEMA.SCHEMATA";
                try
                {
                    using (DataTable dtAll = new DataTable())
                    {
                        using (SqlDataAdapter da = new SqlDataAdapter())
                        {
                            da.SelectCommand = new SqlCommand(sql, c);
                            da.SelectCommand.CommandTimeout = m_commandTimeout;
                            da.Fill(dtAll);
                            if (dtAll != null)
                            {
                                for (int i = 0; i < dtAll.Rows.Count; i++)
                                {
                                    Result.Add(dtAll.Rows[i]["CATALOG_NAME"].ToString()); // dbname
                                }
                            }
                        }
                    }
                    c.Close();
                }
                catch (Exception e)
                {
                }
            }
            return Result.ToArray();
        }

        public string GetProviderInformation()
        {
            string Result = string.Empty;
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();
                string sql = "select @@version";
                using (SqlCommand cmd = new SqlCommand(sql, c))
                {
                    cmd.CommandTimeout = m_commandTimeout;
                    // @@version returns the full product description text, which is trimmed before
                    // it is returned.
                    Result = (string)cmd.ExecuteScalar();
                    Result = Result.Trim();
                }
                c.Close();
            }
            return Result;
        }

        public bool IsValidConnection(bool throwException)
        {
            try
            {
                using (SqlConnection c = new SqlConnection(m_ConnectionString))
                {
                    // Validity here means only that a connection can be opened. No query is run.
                    c.Open();
                    c.Close();
                }
            }
            catch (Exception e)
            {
                // With throwException the failure propagates to the caller. Otherwise every
                // exception type becomes a false result.
                if (throwException)
                {
                    throw e;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region IDBAdministration Members
        public void Close()
        {
            // No need for closing here, since connections are opened and closed inside this class.
        }

        /// <summary>
        /// Execute all sql statements in the file that are separated by "\r\nGO\r\n".
        /// </summary>
        /// <param name="statementsFile">File containing SQL statements separated by "\r\nGO\r\n"</param>
        /// <param name="throwException">If true, throw an exception in case of errors, false otherwise.</param>
        /// <returns>true on success, false otherwise.</returns>
        public bool ExecuteNonQueries(string statementsFile, bool throwException = true)
        {
            // A null, empty or missing path is rejected up front with
            // DWCoreEmptyArgumentException, before any connection is opened.
            if (string.IsNullOrEmpty(statementsFile) || !File.Exists(statementsFile)) { throw new DWCoreEmptyArgumentException(string.Format("There is no such file: '{0}'", statementsFile)); }
            string sqlStatements = File.ReadAllText(statementsFile);
            // Unlike CreateSchema, this uses File.ReadAllText and applies no database-name
            // substitution and no removal of use master or create database lines.
            IEnumerable<string> statements = PrepareStatements(sqlStatements, null, false);
            bool success = ExecuteStatements(statements, throwException);
            return success;
        }

        public void DropDatabase(string DBName)
        {
            // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions so the
            // DROP in the same batch is not blocked by open connections. EscapeIdentifier keeps a
            // closing bracket in the name from ending the identifier early.
            string sql = @"ALTER DATABASE [" + EscapeIdentifier(DBName) + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;" + @"drop database [" + EscapeIdentifier(DBName) + "];";
            ExecuteNonQuery(sql);
        }

        public void CreateSchema(string DBName, string SqlScriptFilename, bool CreateInExistingDB)
        {
            LOG.WriteDebug(LogDWCore.System, "SqlServerAdministration.CreateSchema:" + DBName + ":" + SqlScriptFilename);
            // ReadFile decodes UTF-8 or falls back to UTF-16, unlike the File.ReadAllText path
            // used by ExecuteNonQueries.
            string sqlStatements = ReadFile(SqlScriptFilename);
            IEnumerable<string> statements = PrepareStatements(sqlStatements, DBName, CreateInExistingDB);
            // throwException is true, so the first failing batch raises an exception and stops the
            // script.
            ExecuteStatements(statements, true);
        }

        public void CreateSchema(string DBName, string SqlScriptFilename)
        {
            CreateSchema(DBName, SqlScriptFilename, false);
        }

        public string DetachDatabaseFile(string DBName)
        {
            string dataFile = String.Empty;
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();

                // The primary file path must be read from sysdatabases before the detach, because
                // the row disappears once the database is detached. If no row matches, the method
                // returns an empty string.
                string sql = "use master select [filename] from [sysdatabases] where [name] = '" + EscapeLiteral(DBName) + "'";
                using (DataTable dt = new DataTable())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter())
                    {
                        da.SelectCommand = new SqlCommand(sql, c);
                        da.SelectCommand.CommandTimeout = m_commandTimeout;
                        da.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            dataFile = dt.Rows[0][0].ToString();
                        }
                    }
                }

                // The second argument of sp_detach_db is @skipchecks, so the detach does not
                // update statistics first.
                sql = "EXEC sp_detach_db '" + EscapeLiteral(DBName) + "', 'true'";

                // ExecuteNonQuery opens its own connection for the detach. The connection c only
                // served the lookup above.
                ExecuteNonQuery(sql);
                c.Close();
                return dataFile;
            }
        }

        public void AttachDatabaseFile(string DBName, string DataFileName)
        {
            FileInfo fi = new FileInfo(DataFileName);
            string fileName = fi.Name;
            // Derives a base name for finding the log file. For example, Sales_Data.mdf becomes
            // SALES_DATA.MDF, and stripping _DATA.MDF leaves SALES. The replacements match
            // anywhere in the uppercased name, not only at its end.
            fileName = fileName.ToUpper().Replace("_DATA.MDF", string.Empty);
            fileName = fileName.ToUpper().Replace("DATA.MDF", string.Empty);
            fileName = fileName.ToUpper().Replace(".MDF", string.Empty);

            // Looks beside the data file for BASE_log.ldf first, then for BASElog.ldf. If neither
            // exists, the attach is done with the data file alone.
            string LogFile = fi.DirectoryName + Path.DirectorySeparatorChar + fileName + "_log.ldf";
            bool bHasLogFile = File.Exists(LogFile);
            if (!bHasLogFile)
            {
                LogFile = fi.DirectoryName + Path.DirectorySeparatorChar + fileName + "log.ldf";
                bHasLogFile = File.Exists(LogFile);
            }

            string dataPath = GetDataPath();

            // compare names, if not the same, found error
            // compare directories.
            String sourceDataFile = dataPath + Path.DirectorySeparatorChar + DBName + ".mdf";
            String sourceDataFile2 = dataPath + Path.DirectorySeparatorChar + DBName + "_data.mdf";
            String sourceLogFile = LogFile;
            bool bCopied = false;
            // A plain case-insensitive string comparison of full paths decides whether the file
            // already sits in the server's data folder as DBName.mdf or DBName_data.mdf. Any other
            // path leads to a copy into that folder under DBName.mdf.
            if (sourceDataFile.ToUpper() != DataFileName.ToUpper()
                && sourceDataFile2.ToUpper() != DataFileName.ToUpper())
            {
                // Always copy mdf and log files to database physical home path folder 
                // for C, D drive issue.
                System.IO.File.Copy(DataFileName, sourceDataFile, false);
                // bCopied marks that the files in the data folder belong to this method, which the
                // failure path relies on before deleting anything.
                bCopied = true;
                if (bHasLogFile)
                {
                    string logPath = GetLogPath();
                    // A copied log file goes to the server's log folder as DBName_log.ldf, and the
                    // attach then points at that copy.
                    sourceLogFile = logPath + Path.DirectorySeparatorChar + DBName + "_log.ldf";
                    System.IO.File.Copy(LogFile, sourceLogFile);
                }
            }
            else
            {
                // The file is attached in place, and any log file found beside it is used from its
                // original location.
                sourceDataFile = DataFileName;
            }

            // when copy the file from other folder, the readonly flag will also copy to new folder.
            // remove it from the file.
            FileInfo fileInfo = new FileInfo(sourceDataFile);
            // Setting the attributes to Archive alone also clears ReadOnly, which a copied file
            // can carry over from its source.
            fileInfo.Attributes = FileAttributes.Archive;

            try
            {
                string sql = string.Empty;
                if (bHasLogFile)
                {
                    // EscapeLiteral doubles single quotes in the database name and paths so they
                    // stay inside the N'...' literals.
                    sql = "use master EXEC sp_attach_db @dbname = N'" + EscapeLiteral(DBName) + "', @filename1 = N'" + EscapeLiteral(sourceDataFile) + "', @filename2 = N'" + EscapeLiteral(sourceLogFile) + "'";
                }
                else
                {
                    sql = "use master EXEC sp_attach_db @dbname = N'" + EscapeLiteral(DBName) + "', @filename1 = N'" + EscapeLiteral(sourceDataFile) + "'";
                }
                ExecuteNonQuery(sql);
            }
            catch (SqlException exe)
            {
                // For SQL error number 5105 the method first checks whether some database already
                // uses this data file. If one does, it returns without an error.
                if (exe.Number == 5105)
                {
                    // The match on the file name is case-insensitive on both sides. Any error from
                    // this check is ignored, and the method then falls through to the cleanup
                    // below.
                    string checkIfExist = string.Format("select * from master.dbo.sysdatabases where UPPER(filename) = UPPER('{0}')", EscapeLiteral(sourceDataFile));
                    try
                    {
                        DataTable dt = Execute(checkIfExist);
                        if (dt.Rows.Count > 0)
                        {
                            return;
                        }
                    }
                    catch
                    {
                    }
                }
                // On any other attach failure only the files this method copied are deleted.
                // When no copy happened, the files are the caller's own and are kept.
                if (bCopied && File.Exists(sourceDataFile))
                {
                    File.Delete(sourceDataFile);
                }
                if (bCopied && File.Exists(sourceLogFile))
                {
                    File.Delete(sourceLogFile);
                }
                // The SqlException is wrapped in DWCoreDatabaseException after cleanup, so callers
                // see only the DWCore exception type.
                DWCoreDatabaseException ex = new DWCoreDatabaseException(exe);
                throw ex;
            }
        }

        public void ExecuteNonQuery(string Sql)
        {
            // Null and empty SQL are rejected before any connection is opened. Errors from the
            // server are not wrapped here, unlike in Execute.
            if (Sql == null || Sql.Length <= 0)
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            // Each call runs on its own connection, so session state such as a USE statement does
            // not carry over to later calls.
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();
                using (SqlCommand cmd = new SqlCommand(Sql, c))
                {
                    cmd.CommandTimeout = m_commandTimeout;
                    cmd.ExecuteNonQuery();
                }
                c.Close();
            }
        }

        public DataTable Execute(string Sql)
        {
            if (Sql == null || Sql.Length <= 0)
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            DataTable Result = new DataTable();
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();
                using (SqlDataAdapter da = new SqlDataAdapter())
                {
                    try
                    {
                        // Turns literals following an equals sign into Unicode literals. For
                        // example, name = 'x' becomes name =N'x'. Only zero, one or two spaces
                        // before the quote are matched, and other operators such as LIKE are left
                        // as they are.
                        string sql1 = Sql.Replace("='", "=N'");
                        sql1 = sql1.Replace("= '", "=N'");
                        sql1 = sql1.Replace("=  '", "=N'");
                        da.SelectCommand = new SqlCommand(sql1, c);
                        // Unlike the other methods, this calls GetCommandTimeout for every query,
                        // which costs an extra connection and picks up the current setting rather
                        // than the cached one.
                        da.SelectCommand.CommandTimeout = GetCommandTimeout();
                        da.Fill(Result);
                    }
                    catch (SqlException exe)
                    {
                        // SQL errors surface as DWCoreDatabaseException, and any other failure as
                        // DWCoreException carrying the original message.
                        DWCoreDatabaseException ex = new DWCoreDatabaseException(exe);
                        throw ex;
                    }
                    catch (Exception e)
                    {
                        DWCoreException ex = new DWCoreException(e.Message, e);
                        throw ex;
                    }
                }
                c.Close();
            }
            return Result;
        }

        #endregion

        #region Private Stuff
        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes for use inside a T-SQL string literal, so it's becomes it''s.
            // Null stays null, and concatenating null adds nothing to the SQL text.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string EscapeIdentifier(string value)
        {
            // Doubles closing brackets for use inside a [ ] identifier, so a]b becomes a]]b. Null
            // passes through as null.
            return value == null ? null : value.Replace("]", "]]");
        }

        private string ReadFile(string Path)
        {
            // Reads the whole file into memory with a single Read call, sized to the file length.
            FileStream StreamObject = File.OpenRead(Path);
            byte[] Buffer = new byte[StreamObject.Length];				// Read file into buffer
            StreamObject.Read(Buffer, 0, (int)StreamObject.Length);
            StreamObject.Close();

            // Convert UTF-8 encoded file to unicode
            string TempBuffer = string.Empty;
            bool HitException = false;

            try
            {
                // The second constructor argument makes invalid byte sequences throw instead of
                // being replaced, which is how non-UTF-8 input is detected.
                System.Text.UTF8Encoding ut = new System.Text.UTF8Encoding(true, true);
                TempBuffer = ut.GetString(Buffer);
                // The flag is set only after a decode succeeds, so the UTF-16 attempt below runs
                // only when strict UTF-8 decoding threw.
                HitException = true;
            }
            catch
            {
            }

            if (!HitException)
            {
                try
                {
                    System.Text.UnicodeEncoding uun = new System.Text.UnicodeEncoding();
                    // Decodes as little-endian UTF-16 after skipping the first two bytes. A file
                    // shorter than two bytes makes this call throw, and the exception is caught.
                    TempBuffer = uun.GetString(Buffer, 2, Buffer.Length - 2);	// if it's a unicode file, remove the 0xfeff prefix that the unicode file would
                    // introduce.
                    HitException = true;
                }
                catch (Exception)
                {
                }
            }
            // If both decodes threw, the script is returned as an empty string.
            return TempBuffer;					// return the read script.
        }

        private string NoLockHint
        {
            get
            {
                // The table hint is substituted into queries through the #NOLOCKHINT# placeholder,
                // so the setting read does not wait on shared locks.
                return " with(NOLOCK) ";
            }
        }

        private int GetCommandTimeout()
        {
            int result = 0;
            // The command below has no explicit timeout, so it uses the SqlCommand default, since
            // m_commandTimeout is still being computed.
            SqlConnection c = new SqlConnection(m_ConnectionString);
            try
            {
                c.Open();
                // Reads one setting row from sObjSetting, selected by a fixed identifier.
                string sql = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                sql = sql.Replace("#NOLOCKHINT#", NoLockHint);
                using (SqlCommand cmd = new SqlCommand(sql, c))
                {
                    // When no row matches, ExecuteScalar returns null and Convert.ToInt32 turns it
                    // into 0. A text value that is not a number throws and is rethrown below.
                    result = Convert.ToInt32(cmd.ExecuteScalar());
                }
                // Negative settings are clamped to 0. For SqlCommand, 0 means no timeout.
                if (result < 0)
                {
                    result = 0;
                }
            }
            catch (SqlException)
            {
            }
            catch (Exception e)
            {
                // Only SqlException, which covers an unreachable server or a missing table, is
                // swallowed. Other errors propagate to the constructor.
                throw e;
            }
            finally
            {
                c.Close();
                c.Dispose();
            }
            return result;
        }

        private string GetDataPath()
        {
            // It's hard to find out where the request database is stored...
            // Get the default physical file
            string sql = string.Empty;
            // xp_instance_regread reads the instance's DefaultData registry value into @dir. The
            // 'no_output' argument suppresses the procedure's own result set, so the only row
            // returned is the final select.
            sql += "declare @rc int, @dir nvarchar(4000) ";
            sql += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\MSSQLServer',N'DefaultData', @dir output, 'no_output' ";
            // When DefaultData is null or empty, the path falls back to SQLDataRoot with \Data
            // appended.
            sql += "if (@dir is null) or (@dir='') begin ";
            sql += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\Setup',N'SQLDataRoot', @dir output, 'no_output' ";
            sql += "select @dir = @dir + N'\\Data' ";
            sql += "end ";
            sql += "select @dir ";

            string dataPath = string.Empty;
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();
                using (DataTable dt = new DataTable())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter())
                    {
                        da.SelectCommand = new SqlCommand(sql, c);
                        da.SelectCommand.CommandTimeout = m_commandTimeout;
                        da.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // A NULL @dir arrives as DBNull, whose ToString is empty, so the
                            // length check below also catches that case.
                            dataPath = dt.Rows[0][0].ToString();
                        }
                    }
                }
                // The last resort is the folder holding master's data file.
                if (dataPath.Length <= 0)
                {
                    string masterdir = string.Empty;
                    sql = "use master select [filename] from [sysdatabases] where [name] = 'master'";
                    using (DataTable dt = new DataTable())
                    {
                        using (SqlDataAdapter da = new SqlDataAdapter())
                        {
                            da.SelectCommand = new SqlCommand(sql, c);
                            da.SelectCommand.CommandTimeout = m_commandTimeout;
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                masterdir = dt.Rows[0][0].ToString();
                                FileInfo fi = new FileInfo(masterdir);
                                // The result ends with a separator. For example,
                                // D:\SQL\DATA\master.mdf gives D:\SQL\DATA\, whereas the registry
                                // paths are used exactly as the server returns them.
                                dataPath = fi.DirectoryName + Path.DirectorySeparatorChar;
                            }
                        }
                    }
                }
                c.Close();
            }
            return dataPath;
        }

        private string GetLogPath()
        {
            string sql = string.Empty;
            // Get the default physical file
            sql += "declare @rc int, @dir nvarchar(4000) ";
            sql += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\MSSQLServer',N'DefaultLog', @dir output, 'no_output' ";
            // Unlike GetDataPath, only a NULL DefaultLog triggers the SQLDataRoot fallback. An
            // empty value comes back empty and then falls through to the master-folder lookup
            // below.
            sql += "if (@dir is null) begin ";
            sql += "exec @rc = master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE',N'Software\\Microsoft\\MSSQLServer\\Setup',N'SQLDataRoot', @dir output, 'no_output' ";
            sql += "select @dir = @dir + N'\\Data' ";
            sql += "end ";
            sql += "select @dir ";
            string logPath = string.Empty;
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();
                using (DataTable dt = new DataTable())
                {
                    using (SqlDataAdapter da = new SqlDataAdapter())
                    {
                        da.SelectCommand = new SqlCommand(sql, c);
                        da.SelectCommand.CommandTimeout = m_commandTimeout;
                        da.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            logPath = dt.Rows[0][0].ToString();
                        }
                    }
                }
                // This is the same master-folder fallback as in GetDataPath, so the log path can
                // equal the data folder.
                if (logPath.Length <= 0)
                {
                    string masterdir = string.Empty;
                    sql = "use master select [filename] from [sysdatabases] where [name] = 'master'";
                    using (DataTable dt = new DataTable())
                    {
                        using (SqlDataAdapter da = new SqlDataAdapter())
                        {
                            da.SelectCommand = new SqlCommand(sql, c);
                            da.SelectCommand.CommandTimeout = m_commandTimeout;
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                masterdir = dt.Rows[0][0].ToString();
                                FileInfo fi = new FileInfo(masterdir);
                                logPath = fi.DirectoryName + Path.DirectorySeparatorChar;
                            }
                        }
                    }
                }
                c.Close();
            }
            return logPath;
        }

        private static IEnumerable<string> PrepareStatements(string sql, string dbName, bool createInExistingDB)
        {
            char[] separator = { '~' };
            string separator2 = string.Format("\r\n{0}\r\n", separator[0]);

            // Replace database name to exactly what user input
            if (dbName != null)
            {
                // Replaces each quoted "DWCore" in the script with the caller's database name,
                // inserted without escaping.
                sql = sql.Replace("\"DWCore\"", "\"" + dbName + "\"");
            }

            // Every recognised GO line, in CRLF, CR-only or LF-only form with an optional trailing
            // space, becomes the separator. Other casings such as Go are not matched, and every
            // tilde already in the script also ends a statement when the text is split.
            sql = sql.Replace("\r\nGO\r\n", separator2);
            sql = sql.Replace("\r\nGO \r\n", separator2);
            sql = sql.Replace("\r\ngo\r\n", separator2);
            sql = sql.Replace("\r\ngo \r\n", separator2);
            sql = sql.Replace("\rGO\r\n", separator2);
            sql = sql.Replace("\rGO \r\n", separator2);
            sql = sql.Replace("\rgo\r\n", separator2);
            sql = sql.Replace("\rgo \r\n", separator2);
            sql = sql.Replace("\nGO\n", separator2);
            sql = sql.Replace("\nGO \n", separator2);
            sql = sql.Replace("\ngo\n", separator2);
            sql = sql.Replace("\ngo \n", separator2);

            // A script that ends in a GO line has its last two characters cut off. For example,
            // ...\r\nGO becomes ...\r\n. The case-insensitive check also accepts go.
            if (sql.EndsWith("\nGO", StringComparison.InvariantCultureIgnoreCase))
            {
                sql = sql.Substring(0, sql.Length - 2);
            }

            if (createInExistingDB)
            {
                // If createInExistingDB, commands 
                // "use master"
                // and
                // "create database" 
                // in the sql script shouldn't be executed.
                // Comment out both of them.
                sql = sql.Replace("use master", "--");
                // Each replacement leaves -- in place, which comments out the rest of that line.
                // For example, create database "X" becomes -- "X". Only these exact lowercase
                // spellings are matched.
                sql = sql.Replace("create database", "--");
            }
            // For example, A\r\nGO\r\nB becomes A\r\n~\r\nB, which splits into A\r\n and \r\nB.
            // The surrounding line breaks stay in the pieces.
            return sql.Split(separator);
        }

        /// <summary>
        /// Helper method for executing the given statementsto the db server. Logs errors to the log in case of problems.
        /// </summary>
        /// <param name="statements">statements to execute</param>
        /// <param name="throwException">If execution fails and this parameter is false, discard exception and return false as failure status. If true, exception is thrown and nothing is returned.</param>
        /// <returns>false in case of errors occurred during execution, true otherwise.</returns>
        /// <exception cref="DWCoreDatabaseException">If execution fails and throwException parameter to this method is true.</exception>
        private bool ExecuteStatements(IEnumerable<string> statements, bool throwException)
        {
            bool success = true;
            using (SqlConnection c = new SqlConnection(m_ConnectionString))
            {
                c.Open();

                int index = -1;
                // One connection and one command serve every statement, so a USE or SET in one
                // batch stays in effect for the batches after it.
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = c;
                    command.CommandTimeout = m_commandTimeout;
                    foreach (string line in statements)
                    {
                        // The index is zero-based, so a failure in the third batch is logged as
                        // index 2.
                        index++;
                        try
                        {
                            command.CommandText = line;
                            command.ExecuteNonQuery();
                        }
                        catch (SqlException se)
                        {
                            // Only the first 200 characters of the failing batch go into the debug
                            // log.
                            string newLine = line.Length > 200
                                ? line.Substring(0, 200)
                                : line;
                            string errorMessage = string.Format("SqlServerAdministration.ExecuteStatements: Failed to execute statement (index:{0}):\n{1}", index, newLine);
                            LOG.WriteDebug(LogDWCore.Error, errorMessage);
                            if (throwException)
                            {
                                throw new DWCoreDatabaseException(se);
                            }

                            // Execution stops at the first failing batch, and earlier batches are
                            // not undone because no transaction wraps them.
                            success = false;
                            break;
                        }
                        catch (Exception e)
                        {
                            string newLine = line.Length > 200
                                ? line.Substring(0, 200)
                                : line;
                            string errorMessage = string.Format("SqlServerAdministration.ExecuteStatements: Failed to execute statement (index:{0}):\n{1}", index, newLine);
                            LOG.WriteDebug(LogDWCore.Error, errorMessage);
                            if (throwException)
                            {
                                throw new DWCoreException(e, errorMessage);
                            }

                            success = false;
                            break;
                        }
                    }
                }
                c.Close();
            }
            return success;
        }

        public static bool TryReadSingleValue(DataRow row, out string value)
        {
            bool result = false;
            value = null;
            // Succeeds only for a row with exactly one column whose value is a string. DBNull and
            // other types give false with value null.
            if (row.ItemArray.Length == 1)
            {
                object v = row.ItemArray[0];
                if (v != null && v is string)
                {
                    value = Convert.ToString(v);
                    result = true;
                }
            }
            return result;
        }
        #endregion
    }
}
