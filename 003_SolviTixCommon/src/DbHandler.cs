#region NameSpaces

using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;

#endregion

namespace SolviTix.Common
{
    /// <summary>
    /// A base class to abstract a database connection
    /// </summary>
    /// <remarks>
    /// Use this class as base to create connections to various databases, using OleDb, ODBC, ADO.Net, etc
    /// </remarks>
    public class DbHandler : IDisposable
    {

        #region Constants

        /// <summary>
        /// <para>
        /// type used for dynamics using Oracle
        /// </para>
        /// </summary>
        public const string ORACLE_PROVIDER = "SolviTix.Common.OracleProvider";

        /// <summary>
        /// <para>
        /// Type used fro dynamics instatiation using Ora
        /// </para>
        /// </summary>
        public const string ORACLE_OBJECTWRAPPER = "SolviTix.Common.OracleDBProvider";

        #endregion

        #region private members

        /// <summary>
        /// <para>
        /// the OLEDB connection
        /// </para>
        /// </summary>
        private IDbConnection m_conn = null;

        /// <summary>
        /// <para>
        /// true if we created the connection, false if it was injected from the outside
        /// </para>
        /// </summary>
        private bool m_ownConnection = false;

        /// <summary>
        /// <para>
        /// The type of connection (based on Enum Type in this class).  Allows for different SQL syntax
        /// to be used depending on database connection
        /// </para>
        /// </summary>
        private ConnType m_connType = ConnType.OleDb;

        /// <summary>
        /// <para>
        /// keep the maximum size of a varchar/nvarchar variable here
        /// </para>
        /// </summary>
        private int m_varcharMaxLength;

        /// <summary>
        /// <para>
        /// Helper for getting database specific SQL syntax
        /// </para>
        /// </summary>
        private DBInfo m_dbInfo;


        /// <summary>
        /// True only while the string constructor runs; it suppresses the ConnectionChanged event.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Created on the first read of DBProvider and kept for the lifetime of the handler.
        /// </summary>
        private IDBProvider m_Provider;

        /// <summary>
        /// <para>
        /// Reference instance for dynamically created Provider type
        /// </para>
        /// </summary>
        private IDBProvider DBProvider
        {
            get
            {
                // The provider is chosen from m_connType only once, so m_connType must be set
                // before the first access.
                if (m_Provider == null)
                {
                    switch (m_connType)
                    {
                        case ConnType.OleDbOracle:
                        case ConnType.Oracle:
                            string OracleConnector = ORACLE_PROVIDER;
                            Assembly thisAssembly = Assembly.GetExecutingAssembly();
                            try
                            {
                                // When the executing assembly's code base contains "merged", the
                                // Oracle wrapper type is looked up in this assembly first. Any
                                // failure is swallowed so that the separate assembly below is
                                // tried next.
                                if (thisAssembly.CodeBase.Contains("merged"))
                                {
                                    m_Provider = (IDBProvider)(thisAssembly.
                                        CreateInstance(ORACLE_OBJECTWRAPPER) as IDBProvider);
                                } 
                            }
                            catch (Exception)
                            {
                            }
                            if (m_Provider == null)
                            {
                                // The Oracle provider assembly is found by taking this assembly's
                                // full name and swapping only the simple name for ORACLE_PROVIDER.
                                // Version, culture and public key token stay the same, so both
                                // assemblies must be built and signed as a matching pair.
                                string targetasm = thisAssembly.FullName;
                                targetasm = targetasm.Replace(thisAssembly.GetName().Name, OracleConnector);
                                Assembly oracleAsm = Assembly.Load(targetasm);
                                if (oracleAsm != null)
                                {
                                    // CreateInstance returns null when the type is not in the
                                    // loaded assembly. The check after the switch then reports the
                                    // uninitialized provider.
                                    object obj = oracleAsm.CreateInstance(ORACLE_OBJECTWRAPPER);
                                    m_Provider = (IDBProvider)obj;
                                }
                                else
                                {
                                    throw new Exception(string.
                                        Format(T.PMC("Dynamically referenced provider '{0}' for database " +
                                        "type '{1}' cannot be loaded!"), targetasm, m_conn.GetType().ToString()));
                                }
                            }
                            break;

                        case ConnType.OleDbSql:
                        case ConnType.SqlServer:
                            m_Provider = new SqlServerDBProvider();
                            break;
                        
                        // Every connection type without its own case here, including plain OLE DB
                        // and Access, ends in this exception. Any member that reaches DBProvider
                        // fails for those types.
                        case ConnType.OleDb:
                        default:
                            throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_conn.GetType().ToString()));
                    }    
                }

                // Guards the Oracle path, where a missing wrapper type leaves m_Provider null
                // without an exception.
                if (m_Provider == null)
                {
                    throw new Exception(string.Format(T.PMC("Dynamically referenced provider for database " +
                        "type '{0}' is not initialized!"), m_conn.GetType().ToString()));
                }

                return m_Provider;
            }
        }


        #endregion

        #region events and delegates

        /// <summary>
        /// <para>
        /// Delegate to report connection changes
        /// </para>
        /// </summary>
        public delegate void ConnectionChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Event fired when connected to another database
        /// </summary>
        /// <remarks>
        /// Sender is the DbHandler object instance that triggered the change
        /// </remarks>
        public event ConnectionChangedEventHandler ConnectionChanged;

        #endregion

        #region activation

        /// <summary>
        /// Initializes a new instance of the <see cref="DbHandler"/> class.
        /// </summary>
        /// <param name="connectString">the connection string</param>
        /// <remarks>
        /// when and OleDb connection is used, than the connectString is an OLEDB
        /// ConnectString.  Without specific conversion parts  of the code will not work,
        /// as the connection is already a connection bound to a specific database type.<br></br>
        /// Access to specific SQL functions happens via derived classes and the abstract 
        /// DbHandler interface.<br></br>
        /// DbHandler handles database connections.
        /// </remarks>
        public DbHandler(string connectString) 
        {
            // Marks the constructor path so SetOleDbConnectString does not raise
            // ConnectionChanged.
            initializing = true;
            SetOleDbConnectString(connectString);
            initializing = false;
        }

        /// <summary>
        /// <para>
        /// Sets the Connection based on an OLEDB DB connect string
        /// </para>
        /// </summary>
        /// <param name="connectString"></param>
        protected void SetOleDbConnectString(string connectString) 
        {
            try 
            {
                // Only a connection this handler created is disposed. An injected connection stays
                // open and remains the caller's responsibility.
                if (m_conn != null) 
                {
                    if (m_ownConnection)
                        m_conn.Dispose();
                }

                // Parsing strips the provider keyword and picks m_connType, which DBProvider reads
                // on its first access to choose the provider that builds the connection.
                // InitializePrivateMembers then derives the type again from the connection object
                // that was actually created.
                connectString = DbHandler.ParseConnectionString(connectString, ref m_connType);
                m_conn = DBProvider.CreateConnection(connectString);
                // Type, provider, maximum varchar length and DBInfo are set before Open. A failure
                // here therefore happens before any server round trip.
                InitializePrivateMembers();
                m_conn.Open();
                // Ownership is recorded only after Open succeeded, so Dispose will close this
                // connection.
                m_ownConnection = true;
            } 
            catch (Exception ex) 
            {
                // If Open or anything after it failed on an open connection, it is closed before
                // the exception is passed on.
                if (Connection != null && Connection.State == System.Data.ConnectionState.Open)
                    Connection.Close();
                throw ex;
            } 
            finally 
            {
                // ConnectionChanged fires after every call, successful or not, except from the
                // constructor. No handler can be attached before the constructor returns.
                if (!initializing) 
                {
                    if (ConnectionChanged != null) 
                    {
                        ConnectionChanged(this, new EventArgs());
                    }
                }
            }
        }

        #endregion

        #region Database Server Specific Functions

        /// <summary>
        /// <para>
        /// Sets an injected, ready to use OLEDB connection (adapter is then not in charge
        /// of creating and closing the connection)
        /// </para>
        /// </summary>
        /// <param name="conn"></param>
        public DbHandler(IDbConnection conn) 
        {
            // The injected connection is used in whatever state it is in: it is not opened here,
            // ownership stays with the caller, and no ConnectionChanged event is raised.
            m_conn = conn;
            m_ownConnection = false;
            InitializePrivateMembers();
        }

        /// <summary>
        /// Initializes private data members based on a given connection
        /// </summary>
        private void InitializePrivateMembers() 
        {
                // Types are compared exactly, so subclasses of these connection classes are not
                // recognized. OLE DB providers are matched by substring of the lowercased provider
                // name.
                if (m_conn.GetType() == typeof(OleDbConnection)) 
                {
                    // Jet maps to Access; sqloledb or sqlncli map to OleDbSql; oraoledb or msdaora
                    // map to OleDbOracle; any other OLE DB provider maps to generic OleDb.
                    if (((OleDbConnection)m_conn).Provider.ToLower().IndexOf("microsoft.jet.oledb") >= 0) 
                    {
                        m_connType = ConnType.OleDbAccess;

                    }
                    else if (((OleDbConnection)m_conn).Provider.ToLower().IndexOf("sqloledb") >= 0 ||
                        ((OleDbConnection)m_conn).Provider.ToLower().IndexOf("sqlncli") >= 0)
                    {
                        m_connType = ConnType.OleDbSql;

                    }
                    else if (((OleDbConnection)m_conn).Provider.ToLower().IndexOf("oraoledb") >= 0 ||
                        ((OleDbConnection)m_conn).Provider.ToLower().IndexOf("msdaora") >= 0) 
                    {
                        m_connType = ConnType.OleDbOracle;
                    }
                    else 
                    {
                        m_connType = ConnType.OleDb;

                    }
                }
                else if (m_conn.GetType() == typeof(System.Data.SqlClient.SqlConnection)) 
                {
                    m_connType = ConnType.SqlServer;
                }
                else if (m_conn.GetType().ToString() == "Oracle.DataAccess.Client.OracleConnection")
                {
                    m_connType = ConnType.Oracle;
                }
                else 
                {
                    throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_conn.GetType().ToString()));
                }

                // This length is the threshold in GetDbDataType between a bounded string type and
                // a large-object type.
                m_varcharMaxLength = DBProvider.MaxVarcharLength;

                //create DB Info
                m_dbInfo = CreateDbInfo();
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public IDbConnection Connection 
        {
            get
            {
                return m_conn;
            }
        }

        /// <summary>
        /// Creates a command.
        /// </summary>
        /// <returns></returns>
        public IDbCommand CreateCommand() 
        {
            IDbCommand cmd = Connection.CreateCommand();
            // A CommandTimeout of zero means ADO.NET waits without limit, so long imports are
            // never cut off by the client.
            cmd.CommandTimeout = 0;
            return cmd;
        }
        
        /// <summary>
        /// Creates an OleDbDataAdapter
        /// </summary>
        /// <param name="selectCommandText">The select SQL command to be used.</param>
        /// <returns></returns>
        public IDbDataAdapter DataAdapter(string selectCommandText) 
        {
            return DBProvider.CreateDataAdapter(selectCommandText, m_conn);
        }

        /// <summary>
        /// Returns an OleDbCommandbuilder based on a Select Command
        /// </summary>
        /// <param name="selectCommand"></param>
        /// <returns></returns>
        public ICommandBuilderProxy CommandBuilderProxy(string selectCommand)
        {
            IDbDataAdapter adapter = DBProvider.CreateDataAdapter(selectCommand, m_conn);
            return DBProvider.CreateCommandBuilder(adapter);
        }

        /// <summary>
        /// Returns an Database Operator instance
        /// </summary>
        /// <returns></returns>
        public IDBOperations CreateOperator() 
        {
            return DBProvider.CreateOperator(m_conn);
        }

        /// <summary>
        /// Gives access to the Database Info object managed
        /// by this class.  This object allows to obtain database 
        /// specific information such as the data type name of a 
        /// DataColumn, etc.
        /// </summary>
        public DBInfo DatabaseInfo
        {
            get
            {
                return m_dbInfo;
            }
        } 
        
        /// <summary>
        /// Creates a new DBInfo instance
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Override this method to provide a specific (child) DbInfo object to a child DbHandler
        /// </remarks>
        protected virtual DBInfo CreateDbInfo()
        { 
            return new DBInfo(this);
        }

        #endregion

        #region Common Functions

        #region Helpers

        /// <summary>
        /// <para>
        /// Synchronizes connections.  (following Microsoft SQL Sever Knowledge Base 
        /// article:  FIX: Simple Transaction Recovery Does Not Work When Client 
        /// Connection Pooling Is Turned On)
        /// </para>
        /// </summary>
        /// <remarks>would be great if we could use the native okodbe API, but unfortunately this is not managed
        ///  Microsoft OleDbConnection object.</remarks>
        public virtual void SynchronizeConnections() 
        {
            DBProvider.SynchronizeConnections(m_conn);
        }

        /// <summary>
        /// Turns an OLE DB connect string into one for the managed SQL Server or Oracle provider
        /// and reports the chosen type. "Provider=SQLOLEDB;Data Source=srv;Initial Catalog=db"
        /// becomes "Data Source=srv;Initial Catalog=db" with type SqlServer. Any other provider
        /// returns the string unchanged with type OleDb.
        /// </summary>
        public static string ParseConnectionString(string oleDbConnectStr, ref ConnType type)
        {
            type = ConnType.OleDb;
            StringBuilder result = new StringBuilder(oleDbConnectStr);
            // Spaces are removed and the text lowercased only for detection; the returned string
            // keeps its original spelling.
            if (oleDbConnectStr.Replace(" ", "").ToLower().IndexOf("provider=sqloledb") > -1)
            {
                string[] splittedStr = oleDbConnectStr.Split(";".ToCharArray());
                result = new StringBuilder();

                foreach (string item in splittedStr)
                {
                    //dont copy the provider information
                    if (item.Replace(" ", "").ToLower().IndexOf("provider=sqloledb") == -1)
                        result.Append(item + ";");
                }
                // Every kept item was appended with ";", so the last separator is removed. An
                // input ending in ";" still yields one trailing empty item.
                if (result.Length > 0)
                    result.Remove(result.Length - 1, 1);

                type = ConnType.SqlServer;
            }
            else if (oleDbConnectStr.Replace(" ", "").ToLower().IndexOf("provider=sqlncli") > -1)
            {
                string[] connectProperties = oleDbConnectStr.Split(";".ToCharArray());
                result = new StringBuilder();

                foreach (string property in connectProperties)
                {
                    string keyString = "integrated security=";
                    string compareString = property.ToLower();
                    if (compareString.IndexOf(keyString) > -1)
                    {
                        #region handle "integrated security=" option

                        // An "Integrated Security" entry whose value is empty once quotes are
                        // removed is dropped. For example, Integrated Security="" disappears,
                        // while Integrated Security=SSPI is kept.
                        string value = property.Substring(keyString.Length);
                        value = value.Replace("\"", string.Empty);
                        if (value == string.Empty)
                            continue;

                        #endregion
                    }

                    //dont copy the provider and SPN information
                    if (compareString.IndexOf("server spn=") == -1
                        && compareString.Replace(" ", "").IndexOf("provider=sqlncli") == -1)
                        result.Append(property + ";");
                }

                if (result.Length > 0)
                    result.Remove(result.Length - 1, 1);

                type = ConnType.SqlServer;
            }

            else if (oleDbConnectStr.Replace(" ", "").ToLower().IndexOf("provider=oraoledb") > -1)
            {
                string[] splittedStr = oleDbConnectStr.Split(";".ToCharArray());
                result = new StringBuilder();

                foreach (string item in splittedStr)
                {
                    //dont copy the provider information
                    if (item.Replace(" ", "").ToLower().IndexOf("provider=oraoledb") == -1)
                        result.Append(item + ";");
                }
                if (result.Length > 0)
                    result.Remove(result.Length - 1, 1);

                // Only OraOLEDB strings switch to the managed Oracle provider. MSDAORA strings
                // fall through and stay OleDb.
                type = ConnType.Oracle;
            }
            else
            {
                type = ConnType.OleDb;
            }			
            return result.ToString();
        }

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes of the connection.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                //if the connection has been created internally
                if (m_conn != null && m_ownConnection)
                {
                    // Only a connection created by this handler is disposed; an injected one stays
                    // open.
                    m_conn.Dispose();
                }
                //prevent further finalization
                GC.SuppressFinalize(this);
            }
        }
 
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
 
        #endregion

        /// <summary>
        /// get proxy for technical SQL string handling
        /// </summary>
        /// <returns></returns>
        public SqlStringHelper GetSqlStringHelper()
        {
            return DBProvider.GetSqlStringHelper();
        }

        /// <summary>
        /// Enumerates connection types which are supported.
        /// </summary>
        public enum ConnType 
        {
            /// <summary>
            /// The OLE DB Connection type
            /// </summary>
            OleDb, 
            
            /// <summary>
            /// SQL ServerconnectionType
            /// </summary>
            OleDbSql, 
            
            /// <summary>
            /// a OleDB Microsoft Data access based conntection
            /// </summary>
            OleDbAccess, 
            
            /// <summary>
            /// an Oracle based OleDB connectionType
            /// </summary>
            OleDbOracle,
            
            /// <summary>
            /// Ms SQL Server connection type
            /// </summary>
            SqlServer,

            /// <summary>
            /// Oracle connection type
            /// </summary>
            Oracle
        };

        #region Helper Classes

        /// <summary>
        /// Provides database specific SQL syntax and type information.
        /// In SQL Server, this will escape table and column names 
        /// using brackets to avoid conflicts with sql keywords
        /// </summary>
        public class DBInfo 
        {
            #region private members
            /// <summary>
            /// prefix used for unique names
            /// </summary>
            private const string INDEX_PREFIX = "i";

            /// <summary>
            /// maximum number of attempts to find a unique index name
            /// </summary>
            private const int limit = 1000;

            /// <summary>
            /// Binding to the data base handler
            /// </summary>
            private DbHandler m_db;

            /// <summary>
            /// counting indices
            /// </summary>
            private int m_indexCount = 0;
            #endregion



            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="dbHandler">the db we work with</param>
            protected internal DBInfo(DbHandler dbHandler) 
            {
                m_db = dbHandler;
            }

            /// <summary>
            /// Gets connection type
            /// </summary>
            /// <value>The type of the connection.</value>
            public ConnType ConnectionType 
            {
                get
                {
                    // Read live from the handler, so it follows the handler's current connection
                    // type.
                    return m_db.m_connType;
                }
            }

            /// <summary>
            /// Gets the data type name for a given system type
            /// </summary>
            /// <param name="DataType">the System type</param>
            /// <returns></returns>
            public string GetDbDataTypeBySystemDataType(Type DataType)
            {
                // Length 0 means no length suffix for string types, for example "NVARCHAR" on SQL
                // Server.
                return GetDbDataType(DataType, 0);
            }   

            /// <summary>
            /// Gets the db column definition.
            /// simplications (from HP): ONLY works for system types - not for OLEDB native types
            /// and ignores defaults!
            /// </summary>
            /// <param name="col">the DataColumn.</param>
            /// <param name="useNullabilityOfCol">flag to addtionally consider the nullable property 
            /// of the column description when creating the type definition </param>
            /// <returns></returns>
            public string GetDbColumnDefinitionSql(DataColumn col, bool useNullabilityOfCol)
            {
                return GetDbColumnDefinitionSql(col, "", useNullabilityOfCol);
            }   

            /// <summary>
            /// Gets the db column definition.
            /// simplications (from HP): ONLY works for system types - not for OLEDB native types
            /// and ignores defaults!
            /// </summary>
            /// <param name="col">the DataColumn.</param>
            /// <param name="newName">The new column name</param>
            /// <param name="useNullabilityOfCol">flag to addtionally consider the nullable property 
            /// of the column description when creating the type definition </param>
            /// <returns>SQL formatted text</returns>
            public string GetDbColumnDefinitionSql(DataColumn col, string newName, bool useNullabilityOfCol)
            {
                // An empty newName means the column's own name, escaped. A name passed in is used
                // exactly as given, without escaping.
                if (newName.Equals(""))
                {
                    newName = HandleColumnNameEscape(col.ColumnName);
                }

                string result = newName;
                string dataType = GetDbDataType(col.DataType, col.MaxLength);
                result = result + " " + dataType;

                // NOT NULL is written only when the caller asks to honor nullability and the
                // column disallows DBNull; every other case gives NULL.
                if (col.AllowDBNull || !useNullabilityOfCol)
                {
                    result += " NULL";
                }
                else
                {
                    result += " NOT NULL";
                }
                return result;
            }

            /// <summary>
            /// Gets the data type.
            /// </summary>
            /// <param name="DataType">Type of the data.</param>
            /// <param name="length">The length.</param>
            /// <returns></returns>
            public string GetDbDataType(Type DataType, long length) 
            {
                #region select case
                // The switch runs on the lowercased full type name, so "System.String" matches
                // "system.string".
                switch (DataType.ToString().ToLower()) 
                {
                    case "system.string":
                        // Strings longer than the provider's varchar limit become NTEXT, MEMO,
                        // CLOB or the LongVarChar enum name, with no length suffix.
                        if (length > m_db.m_varcharMaxLength)
                        {
                            return m_db.m_connType == ConnType.SqlServer
                                || m_db.m_connType == ConnType.OleDbSql ? "NTEXT" :
                                m_db.m_connType == ConnType.OleDbAccess ? "MEMO" : 
                                (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle) ? 
                                "CLOB" : Enum.GetName(typeof(OleDbType), OleDbType.LongVarChar);
                        }
                        return (m_db.m_connType == ConnType.SqlServer || 
                            m_db.m_connType == ConnType.OleDbSql ? 
                            "NVARCHAR" : (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle) ? "NVARCHAR2" :
                            Enum.GetName(typeof(OleDbType), OleDbType.VarChar)) + 
                            (length < 0 ? "(255)" : length == 0 ? "" : "(" + length.ToString() + ")");

                    case "system.boolean":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql
                            || m_db.m_connType == ConnType.OleDbAccess ? "BIT" :
                            (m_db.m_connType == ConnType.Oracle || m_db.m_connType == ConnType.OleDbOracle) ? "SMALLINT" : 
                            Enum.GetName(typeof(OleDbType), OleDbType.Boolean);

                    case "system.int16":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql  
                            ? "SMALLINT" : m_db.m_connType == ConnType.OleDbAccess ? "SHORT" :
                            Enum.GetName(typeof(OleDbType), OleDbType.SmallInt);

                    case "system.byte":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql 
                            ? "TINYINT" : m_db.m_connType == ConnType.OleDbAccess ? "BYTE" :
                            Enum.GetName(typeof(OleDbType), OleDbType.TinyInt);

                    case "system.int":
                    case "system.int32":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql ||
                            m_db.m_connType == ConnType.Oracle ? "INT" :
                            m_db.m_connType == ConnType.OleDbAccess ? "LONG" :
                            Enum.GetName(typeof(OleDbType), OleDbType.Integer);

                    case "system.int64":
                        return m_db.m_connType == ConnType.Oracle || m_db.m_connType == ConnType.OleDbOracle ? "INT" : Enum.GetName(typeof(OleDbType), OleDbType.BigInt);

                    case "system.decimal":
                        // DEC is written without precision or scale for every database.
                        return "DEC";

                    case "system.single":
                    case "system.double":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql ||
                            (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle) 
                            ? "FLOAT" : m_db.m_connType == ConnType.OleDbAccess ? "DOUBLE" : Enum.GetName(typeof(OleDbType), OleDbType.Double);

                    case "system.date":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql ? 
                            "DATETIME" : m_db.m_connType == ConnType.OleDbAccess ? "DATE" :
                            Enum.GetName(typeof(OleDbType), OleDbType.Date);

                    case "system.datetime":
                        return m_db.m_connType == ConnType.SqlServer || m_db.m_connType == ConnType.OleDbSql ? 
                            "DATETIME" : m_db.m_connType == ConnType.OleDbAccess ? "DATE" :
                            (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle) ?
                            "timestamp(6)" : Enum.GetName(typeof(OleDbType), OleDbType.Date);

                    default:
                        // Unmapped types become character columns. With the default length -1 this
                        // gives "VarChar(255)", because -1 is within the varchar limit.
                        if (length <= m_db.m_varcharMaxLength)
                            return Enum.GetName(typeof(OleDbType), OleDbType.VarChar) +
                                (length < 0 ? "(255)" : length == 0 ? "" : "(" + length.ToString() + ")");
                        else
                            return Enum.GetName(typeof(OleDbType), OleDbType.LongVarChar) +
                                (length < 0 ? "(255)" : length == 0 ? "" : "(" + length.ToString() + ")");

                }
                #endregion
            }

            /// <summary>
            /// Gets the parameter.
            /// </summary>
            /// <param name="colName">Name of the col.</param>
            /// <param name="position">The position.</param>
            /// <returns></returns>
            public string GetParameter(string colName, int position)
            {
                // SQL Server gets named parameters "@col", and Oracle gets ":pcol", so column Name
                // becomes ":pName". OLE DB placeholders are positional "?", so parameters must be
                // added in the order the placeholders appear in the statement.
                switch (m_db.m_connType)
                {
                    case ConnType.SqlServer:
                       return "@" + colName;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                       return ":p" + colName;

                    case ConnType.OleDb:
                    case ConnType.OleDbAccess:
                    case ConnType.OleDbSql:
                        return "?";

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }            

            }
            
            /// <summary>
            /// Makes the unicode string, if we use the unicode version of MS SQL Server
            /// </summary>
            /// <param name="text">the text we need to analyze</param>
            /// <returns></returns>
            public string MakeUnicodeString(string text) 
            {
                switch (m_db.m_connType)
                {
                    case ConnType.SqlServer:
                    case ConnType.OleDbSql:
                        return "N" + AddSingleQuotes(text);

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        return "N" + AddSingleQuotes(text);
                 
                    case ConnType.OleDb:
                    case ConnType.OleDbAccess:
                        return AddSingleQuotes(text);

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
   
            }

            /// <summary>
            /// Adds the single quotes to a string.
            /// </summary>
            /// <param name="text">The text.</param>
            /// <returns></returns>
            public string AddSingleQuotes(string text) 
            {
                StringBuilder txt = new StringBuilder();
                txt.Append("'");
                txt.Append(text == null ? text : text.Replace("'", "''"));
                txt.Append("'");
                return txt.ToString();
            }

            /// <summary>
            /// Makes the unicode string array.
            /// </summary>
            /// <param name="text">the array to manage</param>
            /// <returns>MS SQL compatible unicode array for unicode</returns>
            public string[] MakeUnicodeString(string[] text) 
            {
                // The result has the same length and order as the input, and each element is
                // quoted as by the single-string overload.
                string[] result = new string[text.Length];

                for (int i = 0; i < text.Length; i++)
                    result[i] = MakeUnicodeString(text[i]);
                
                return result;
            }

            /// <summary>
            /// Adjusts the column types.
            /// </summary>
            /// <param name="srcTable">The SRC table.</param>
            /// <param name="trgTable">The TRG table.</param>
            public void AdjustColumnTypes(DataTable srcTable, ref DataTable trgTable) 
            {
                // Target columns are matched by name and take the source column's type. DataColumn
                // accepts a new DataType only while its table holds no rows, so this must run
                // before the target is filled.
                foreach (DataColumn dc in srcTable.Columns)
                    if (trgTable.Columns.Contains(dc.ColumnName) && ! dc.DataType.Equals(trgTable.Columns[dc.ColumnName].DataType))
                        trgTable.Columns[dc.ColumnName].DataType = dc.DataType;
            }

            /// <summary>
            /// Gets the unequal operator. Remember: Never use this for SQL!
            /// </summary>
            /// <returns></returns>
            public string GetUnEqualOperator() 
            {
                // Access SQL uses "<>", every other type gets "!=".
                string result = "!=";
                if (m_db.m_connType == ConnType.OleDbAccess) 
                    result = "<>";
                
                return result;
            }

            /// <summary>
            /// Gets the prefix character to tag a identifier name
            /// </summary>
            /// <returns></returns>
            public string GetEscapePrefixCharacter() 
            {
                // Oracle quotes identifiers with double quotes; every other type uses square
                // brackets.
                switch (m_db.m_connType)
                {
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        return "\"";

                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                    case ConnType.OleDbAccess:
                    case ConnType.OleDb:
                    default:
                        return "[";
                }
            }

            /// <summary>
            /// Gets the suffix character to tag a identifier name
            /// </summary>
            /// <returns></returns>
            public string GetEscapeSuffixCharacter() 
            {
                switch (m_db.m_connType)
                {
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        return "\"";

                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                    case ConnType.OleDbAccess:
                    case ConnType.OleDb:
                    default:
                        return "]";
                }
            }

            /// <summary>
            /// Returns the wildcard character "*" or "%"
            /// </summary>
            /// <returns></returns>
            public string GetWildcardCharacter() 
            {
                string result = "%";
                if (m_db.m_connType == ConnType.OleDbAccess) 
                {
                    result = "%";
                }
                return result;
            }
            
            /// <summary>
            /// Gets a statement that deletes all rows from a table
            /// </summary>
            /// <param name="table">table name</param>
            /// <returns>SQL script string</returns>
            /// <remarks>
            /// The statement uses a special command for fast table truncation (not supported by Access)
            /// </remarks>
            public string GetFastDeleteStatement(string table)
            {
                // The table name is used as passed, without escaping.
                string result = string.Format("delete from {0}", table);
                // SQL Server and Oracle empty the table with TRUNCATE. It removes all rows without
                // row-by-row deletion, but both databases refuse it on a table referenced by a
                // foreign key.
                if (m_db.m_connType == ConnType.OleDbSql || m_db.m_connType == ConnType.SqlServer ||
                    m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                    result = string.Format("truncate table {0}", table);
                return result;
            }

            #region update statement builders

            /// <summary>
            /// Gets the update statement.
            /// </summary>
            /// <param name="srcTable">The SRC table.</param>
            /// <param name="trgTable">The TRG table.</param>
            /// <param name="joinCondition">The join condition.</param>
            /// <param name="fields">The fields.</param>
            /// <param name="conditions">The conditions.</param>
            /// <returns></returns>
            public string GetUpdateStatement(string srcTable, string trgTable, string joinCondition, 
                Hashtable fields, string conditions, string[] trgPKCol) 
            {
                StringBuilder result = new StringBuilder();

                string[] updCols = new string[fields.Keys.Count];
                fields.Keys.CopyTo(updCols, 0);

                switch (m_db.m_connType)
                {
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        string alias = "x_";
                        result.AppendFormat("update {0} {1} set (", trgTable, alias);
                        // Column names and their value expressions are both written from updCols.
                        // The Hashtable key order is arbitrary, but both loops walk the same
                        // array, so the n-th column always pairs with the n-th value.
                        foreach (string s in updCols) result.AppendFormat("{0}, ", s);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        result.Append(") = (select distinct ");
                        foreach (string s in updCols) result.AppendFormat("{0}, ", fields[s]);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        // The correlated subquery must refer to the row being updated, so every
                        // whole-name reference to the target table in the join condition is replaced
                        // by the alias x_. With target T, source S, join "T.id = S.id" and fields
                        // {A: "S.A"}, this gives "update T x_ set (A) = (select distinct S.A from
                        // S where x_.id = S.id)".
                        string trgTableName = "(?<!\\w)" + Regex.Escape(trgTable) + "(?!\\w)";
                        result.AppendFormat(" from {0} where {1}", srcTable, Regex.Replace(joinCondition, trgTableName, alias));

                        // The extra conditions get the same alias replacement as the join
                        // condition, because they run inside the correlated subquery.
                        if (!conditions.Equals(""))  result.AppendFormat(" and ({0})", Regex.Replace(conditions, trgTableName, alias));
                        result.Append(")");

                        //on Oracle we have to create an "in" expression with all the PK Columns
                        if (trgPKCol.Length > 0)
                        {
                            result.Append(" where (");
                            // Each key column is written as "x_.col ," and the last two characters
                            // strip the final " ,". Keys id and nr give "(x_.id ,x_.nr) in (select
                            // distinct T.id, T.nr from T inner join S on ...)".
                            foreach (string s in trgPKCol) result.AppendFormat("{0}.{1} ,", alias, s);
                            result.Remove(result.Length - 2, 2).Append(") in (select distinct ");
                            foreach (string s in trgPKCol) result.AppendFormat("{0}.{1}, ", trgTable, s);
                            result.Remove(result.Length - 2, 2).Append(" ");
                            result.AppendFormat(" from {0} inner join {1} on {2}", trgTable, srcTable, joinCondition);
                            // Inside this IN subquery the target table is not aliased, so the
                            // conditions are used with the original table name.
                            if (!conditions.Equals("")) result.AppendFormat(" where {0}", conditions);
                            result.Append(")");
                        }

                        break;

                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        result.AppendFormat("update {0} set ", trgTable);
                        // Produces "update T set A = S.A from T inner join S on ...", so only
                        // target rows with a matching source row are touched.
                        foreach (string s in updCols)
                            result.AppendFormat("{0} = {1}, ", s, fields[s]);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        result.AppendFormat(" from {0} inner join {1} on {2}", trgTable, srcTable, joinCondition);
                        if (!conditions.Equals(""))
                            result.AppendFormat(" where {0}", conditions);
                        break;

                    case ConnType.OleDbAccess:
                        // Access SQL puts the join before SET and has no FROM clause, so the
                        // assignments are qualified with the target table name.
                        result.AppendFormat("update {0} inner join {1} on {2} set ", trgTable, srcTable, joinCondition);
                        foreach (string s in updCols) 
                            result.AppendFormat("{0}.{1} = {2}, ", trgTable, s, fields[s]);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        if (!conditions.Equals(""))
                            result.AppendFormat(" where {0}", conditions);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result.ToString();
            }

            /// <summary>
            /// Gets the update statement using individual aliases for source table
            /// and target table.
            /// </summary>
            /// <param name="srcTable"></param>
            /// <param name="aliasSrc">alias used for the source table</param>
            /// <param name="trgTable"></param>
            /// <param name="aliasTrg">alias used for the source table</param>
            /// <param name="joinCondition"></param>
            /// <param name="fields"></param>
            /// <param name="conditions"></param>
            /// <param name="trgPKCol">PK colum in target table</param>
            /// <returns></returns>
            public string GetUpdateStatement(string srcTable, string aliasSrc, string trgTable, string aliasTrg, string joinCondition, 
                Hashtable fields, string conditions, string trgPKCol) 
            {
                StringBuilder result = new StringBuilder();

                string[] updCols = new string[fields.Keys.Count];
                fields.Keys.CopyTo(updCols, 0);

                switch (m_db.m_connType)
                {
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result.AppendFormat("update {0} {1} set (", trgTable, aliasTrg);
                        foreach (string s in updCols) result.AppendFormat("{0}, ", s);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        result.Append(") = (select distinct ");
                        foreach (string s in updCols) result.AppendFormat("{0}, ", fields[s]);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        result.AppendFormat(" from {0} {1} where {2}", srcTable, aliasSrc, joinCondition);

                        if (!conditions.Equals(""))
                            result.AppendFormat(" and ({0})", conditions);
                        result.Append(")");

                        if (!string.IsNullOrEmpty(trgPKCol))
                        {
                            // trgPKCol is written verbatim both in the outer filter and in the
                            // subquery select list. Both places alias the target as aliasTrg, so
                            // an expression qualified with aliasTrg resolves in both. Unlike the
                            // other overload, the join condition and conditions are not rewritten
                            // and must already use the aliases.
                            result.AppendFormat(" where ({0}) in (select distinct {0} ", trgPKCol);
                            result.AppendFormat(" from {0} {1} inner join {2} {3} on {4}", trgTable, aliasTrg,
                                srcTable, aliasSrc, joinCondition);
                            if (!conditions.Equals("")) result.AppendFormat(" where {0}", conditions);
                            result.Append(")");
                        }
                        break;

                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // T-SQL updates through the alias named in the FROM clause. With aliases t
                        // and s this gives "update t set t.A = ... from T as t inner join S as s
                        // on ...".
                        result.AppendFormat("update {0} set ", aliasTrg);
                        foreach (string s in updCols)
                            result.AppendFormat("{0}.{1} = {2}, ", aliasTrg, s, fields[s]);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        result.AppendFormat(" from {0} as {1} inner join {2} as {3} on {4}", trgTable, aliasTrg, 
                            srcTable, aliasSrc, joinCondition);
                        if (!conditions.Equals(""))
                            result.AppendFormat(" where {0}", conditions);
                        break;

                    case ConnType.OleDbAccess:
                        // Access SQL puts the join before SET. With aliases t and s this gives
                        // "update T as t inner join S as s on ... set t.A = ...".
                        result.AppendFormat("update {0} as {1} inner join {2} as {3} on {4} set ", trgTable, 
                            aliasTrg, srcTable, aliasSrc, joinCondition);
                        foreach (string s in updCols) 
                            result.AppendFormat("{0}.{1} = {2}, ", aliasTrg, s, fields[s]);
                        if (result.Length > 2) result.Remove(result.Length - 2, 2);
                        if (!conditions.Equals(""))
                            result.AppendFormat(" where {0}", conditions);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }

                return result.ToString();
            }
            #endregion


            #region create statement builders

            /// <summary>
            /// Gets the create clustered index statement.
            /// Uses a generated index name
            /// </summary>
            /// <param name="table">The table.</param>
            /// <param name="column">The column.</param>
            /// <returns></returns>
            public string GetCreateClusteredIndexStatement(string table, string column) 
            {
                string[] colLst = { column };
                return GetCreateClusteredIndexStatement(table, colLst);
            }

            /// <summary>
            /// Gets the create clustered index statement.
            /// Uses a generated index name
            /// </summary>
            /// <param name="table">The table.</param>
            /// <param name="columns">The columns.</param>
            /// <returns></returns>
            public string GetCreateClusteredIndexStatement(string table, string[] columns) 
            {
                string result = "";

                columns = (string[])columns.Clone();
                for (int i = 0; i < columns.Length; i++)
                    columns[i] = HandleColumnNameEscape(columns[i]);
                table = EscapeTableName(table);

                //find a unique index name (avoid the limit attempts)
                string idxName = EscapeTableName(INDEX_PREFIX + m_indexCount.ToString());
                m_indexCount++;

                int escapeCount = 0;
                // Probe names i0, i1, i2, and so on until the catalog reports no index of that
                // name. Each probe is one query through DBTools.IndexExists. m_indexCount keeps
                // rising across calls on this DBInfo, so the next call starts after the last name
                // handed out instead of re-probing from zero.
                while (escapeCount < limit && DBTools.IndexExists(m_db, idxName))
                {
                    idxName = EscapeTableName(INDEX_PREFIX + m_indexCount.ToString());
                    m_indexCount++;
                }

                switch (m_db.m_connType)
                {
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // SQL Server gets a clustered index; all other types get a plain index,
                        // since only SQL Server is given the CLUSTERED keyword here.
                        result = string.Format("CREATE CLUSTERED INDEX {0} ON {1} ({2})", idxName, table, string.Join(",", columns));
                        break;

                    case ConnType.OleDb:
                    case ConnType.OleDbAccess:
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result = string.Format("CREATE INDEX {0} ON {1} ({2})", idxName, table, string.Join(",", columns));
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result;
                
            }

            /// <summary>
            /// The Create Index is able to create two different types of indexes on Non-clustered indexes ("B-Tree") 
            /// and a clustered index. 
            /// A clustered index is essentially an index that also for an ordering of the data items in a relation page in the 
            /// database, mapping directly to where each data item can be located. A non-clustered index simply stores an additional 
            /// location path for each item, such as an ISSN, a Library call number, or other identifier.
            /// </summary>
            /// <param name="table">The table.</param>
            /// <param name="column">The column.</param>
            /// <returns>generated SQL statement</returns>
            public string GetCreateIndexStatement(string table, string column)
            {
                string[] colLst = { column };
                return GetCreateIndexStatement(table, colLst);
            }

            /// <summary>
            /// The Create Index is able to create two different types of indexes on Non-clustered indexes ("B-Tree") 
            /// and a clustered index. 
            /// A clustered index is essentially an index that also for an ordering of the data items in a relation page in the 
            /// database, mapping directly to where each data item can be located. A non-clustered index simply stores an additional 
            /// location path for each item, such as an ISSN, a Library call number, or other identifier.
            /// </summary>
            /// <param name="table">The table.</param>
            /// <param name="columns">The columns.</param>
            /// <returns>generated SQL statement</returns>
            public string GetCreateIndexStatement(string table, string[] columns)
            {
                string result = "";
                table = EscapeTableName(table);
                int i;

                // Escaping writes back into the caller's array, so the caller sees escaped names
                // after the call.
                if (EscapeColumnNames)
                {
                    for (i = 0; i < columns.Length; i++)
                        columns[i] = HandleColumnNameEscape(columns[i]);
                }

                //find a unique index name (avoid the limit attempts)
                string idxName = EscapeTableName(INDEX_PREFIX + m_indexCount.ToString());
                m_indexCount++;

                int escapeCount = 0;
                // Probe names i0, i1, i2, and so on until the catalog reports no index of that
                // name. Each probe is one query, and m_indexCount is never reset, so later calls
                // skip names already handed out by this instance.
                while (escapeCount < limit && DBTools.IndexExists(m_db, idxName))
                {
                    idxName = EscapeTableName(INDEX_PREFIX + m_indexCount.ToString());
                    m_indexCount++;
                }

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.OleDbAccess:
                    case ConnType.OleDbOracle:
                    case ConnType.SqlServer:
                    case ConnType.Oracle:
                        result = string.Format("CREATE INDEX {0} ON {1} ({2})", idxName, table, string.Join(",", columns));
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }

                return result;
            }

            /// <summary>
            /// Gets the create unique index statement.
            /// </summary>
            /// <param name="table">The table.</param>
            /// <param name="indexName">Name of the index.</param>
            /// <param name="columns">The columns.</param>
            /// <returns></returns>
            public string GetCreateUniqueIndexStatement(string table, string indexName, string[] columns)
            {
                string result = "";

                table = EscapeTableName(table);
                string idxName = EscapeTableName(indexName);
                // Columns are escaped into a new array, so the caller's array is left unchanged.
                // Escaping here uses table-name rules and does not depend on EscapeColumnNames.
                string[] cols = new string[columns.Length];
                
                for (int i = 0; i < columns.Length; i++)
                    cols[i] = EscapeTableName(columns[i]);

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.OleDbAccess:
                    case ConnType.OleDbOracle:
                    case ConnType.SqlServer:
                    case ConnType.Oracle:
                        result = string.Format("ALTER TABLE {0} ADD CONSTRAINT {1} UNIQUE ({2})", table, idxName, 
                            string.Join(",", cols));
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }

                return result;
            }

            #endregion

            #region meta info functions

            /// <summary>
            /// Gets the relations for all tables
            /// </summary>
            /// <param name="table"></param>
            /// <returns></returns>
            /// <remarks>
            /// The query selects all constraints (primary, foreign, unique) for a specific table;
            /// @tableName contains the queried table
            /// CONSTRAINT_NAME: name of the constraint (primary key, foreign key, index, unique index)
            /// TABLE_NAME: the table is the table containing the column the consttraint belongs to
            /// COLUMN_NAME: the column the constraint belongs to
            /// FOREING_TABLE:the table the constraint is referencing
            /// UPDATE_RULE: the update rule (e.g. propagate)
            /// DELETE_RULE: the delete rule (e.g. propagate) 
            /// Use it like this
            /// select *from INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE c, INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS con, 
            /// INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE tc 
            /// where c.CONSTRAINT_NAME = @constr AND con.CONSTRAINT_NAME = @constr 
            /// AND 
            /// con.UNIQUE_CONSTRAINT_NAME = @constr group by tc.TABLE_NAME
            /// group by allows COLUMN_NAME to be mapped to more FOREING_TABLE entries
            /// </remarks>
            public string GetSelectAllRelations(string table) 
            {
                // The table name is compared with the catalog as a quoted literal, so it must be
                // passed unescaped and in the exact case stored in the catalog. On Oracle,
                // unquoted names are stored in upper case.
                string result = "";

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // Returns a row when the table is on either side of a foreign key, as the
                        // referencing table or the referenced one.
                        result = string.Format(@"
                              SELECT DISTINCT 
                                    c.CONSTRAINT_NAME CONSTRAINT_NAME, 
                                    c.TABLE_NAME TABLE_NAME, 
                                    c.COLUMN_NAME COLUMN_NAME, 
                                    tc.TABLE_NAME FOREIGN_TABLE, 
                                    UPDATE_RULE, 
                                    DELETE_RULE 
                                FROM 
                                    INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE c, 
                                    INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS con, 
                                    INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE tc
                                WHERE 
                                    c.CONSTRAINT_NAME = con.CONSTRAINT_NAME and 
                                    con.UNIQUE_CONSTRAINT_NAME = tc.CONSTRAINT_NAME and
                                    (c.TABLE_NAME = '{0}' OR tc.TABLE_NAME = '{0}')
                            ", table);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        // The Oracle result has no UPDATE_RULE or DELETE_RULE columns, so readers
                        // must not expect them for this type.
                        result = string.Format(@"
                                    SELECT 
                                      uc.CONSTRAINT_NAME CONSTRAINT_NAME,
                                      uc.TABLE_NAME TABLE_NAME,
                                      ucc.COLUMN_NAME COLUMN_NAME,
                                      uc2.TABLE_NAME FOREIGN_TABLE                                      
                                    FROM
                                      USER_CONSTRAINTS uc,
                                      USER_CONS_COLUMNS ucc,
                                      USER_CONSTRAINTS uc2
                                    WHERE
                                        uc.CONSTRAINT_NAME = ucc.CONSTRAINT_NAME AND
                                        uc.R_CONSTRAINT_NAME = uc2.CONSTRAINT_NAME  AND
                                        (uc.TABLE_NAME = '{0}' OR uc2.TABLE_NAME = '{0}')
                                    ", table);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result;
            }
 
            /// <summary>
            /// Selects the index information
            /// </summary>
            /// <param name="table">The table.</param>
            /// <returns></returns>
            /// <remarks>
            /// The query information is made up of the index name, the table, the column and 
            /// various settings like clustered, primary key and unique key.
            /// 
            /// INDEX_NAME name of the index
            /// TABLE_NAME name of table the index belongs to
            /// IsClustered the index is clustered (1, 0)
            /// IsPrimaryKey the index is a primary key (1, 0)
            /// IsUniqueKey the index is a unique key (1, 0)
            /// COLUMN_NAME the column the index is referencing
            /// 
            /// The conditions eliminate the following ERROR_CASE
            /// The filters eliminates all indexes which are 
            /// not user-defined keys or indexes
            /// 
            /// Use it like this
            /// select 
            /// i.name, o.name, i.status, k.colid, c.name 
            /// from sysindexes i, sysobjects o, syscolumns c, sysindexkeys k 
            /// where i.id = o.id and c.id = i.id and k.id = i.id and k.indid = i.indid and 
            /// k.id = c.id and k.colid = c.colid and i.indid > 0 and i.indid < 255 and 
            /// o.type = 'U' and (i.status & 64) = 0 and (i.status & 8388608) = 0 and 
            /// (i.status & 16777216)= 0 and o.name = @table
            /// 
            /// SqlServer provides some useful tsql functions like:
            /// 
            /// select 
            /// is_primary_key, is_unique, type 
            /// from sys.indexes i join syscolumns c on i.[object_id] = c.id 
            /// where is_primary_key = 1 AND c.name = @column
            /// 
            /// is_primary_key primary key (1, 0), 
            /// is_unique unique key (1, 0), 
            /// type clustered, non-clustered
            /// 
            /// see http://msdn.microsoft.com/en-us/library/ms180043.aspx
            /// </remarks>
            public string GetSelectAllIndicesStatement(string table) 
            {
                string result = "";

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        result = string.Format(@"
                              SELECT 
                              'INDEX_NAME' = i.name, 
                              'TableName' = o.name,                              
                              'IsClustered' = case when (i.status & 16)<>0 then 1 else 0 end,
                              'IsPrimaryKey' = case when (i.status & 2048)<>0 then 1 else 0 end,
                              'IsUniqueKey' = case when (i.status & 4096)<>0 then 1 else 0 end,
                              'ColumnName' = c.name
                            FROM 
                                sysindexes i, 
                                sysobjects o, 
                                syscolumns c, 
                                sysindexkeys k
                            WHERE 
                                i.id = o.id and 
                                c.id = i.id and 
                                k.id = i.id AND 
                                k.indid = i.indid and 
                                k.id = c.id AND 
                                k.colid = c.colid and
                                i.indid > 0 and
                                i.indid < 255 and --all the clustered (=1), non clusterd (>1 and <251), and text or image (=255) 
                                o.type = 'U' and --user table
                                (i.status & 64) = 0 and --index with duplicates
                                (i.status & 8388608) = 0 and --auto created index
                                (i.status & 16777216)= 0 and --stats no recompute
                                o.name ='{0}'	
                            ORDER BY o.name
                            ", table);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        // Oracle reports IsClustered as 0 for every index. The outer join (+)
                        // keeps indexes that belong to no constraint, which then have both key
                        // flags as 0.
                        result = string.Format(@"
                                    SELECT
                                      ui.INDEX_NAME ""INDEX_NAME"",
                                      ui.TABLE_NAME ""TableName"",                                      
                                      0 ""IsClustered"",  
                                      CASE uc.CONSTRAINT_TYPE
                                        WHEN 'P' THEN 1
                                        ELSE 0
                                      END ""IsPrimaryKey"",
                                      CASE uc.CONSTRAINT_TYPE
                                        WHEN 'U' THEN 1
                                        ELSE 0
                                      END ""IsUniqueKey"",
                                      uic.COLUMN_NAME ""ColumnName""
                                    FROM
                                      USER_INDEXES ui,
                                      USER_IND_COLUMNS uic,
                                      USER_CONSTRAINTS uc
                                    WHERE
                                         ui.INDEX_NAME = uic.INDEX_NAME AND
                                         ui.INDEX_NAME = uc.INDEX_NAME (+) AND 
                                         ui.TABLE_NAME = '{0}'
                                    ", table);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result;
            }
      
            /// <summary>
            /// Selects all Keys information for a given table
            /// </summary>
            /// <param name="table">The table.</param>
            /// <returns></returns>
            /// <remarks>
            /// This method returns a list of keys created by the user on the given table.
            /// Keys for Speedy’s internal use like ft_catalog, ft_index, I ignore. So the SQL returns 
            /// the following information
            /// 
            /// CONSTRAINT_NAME = name of the key
            /// 
            /// The information is filterd by the type/xtype. For further information see AllConstraints 
            /// sql statements:
            /// 
            /// C = CHECK constraint
            /// D = DEFAULT (constraint or stand-alone)
            /// F = FOREIGN KEY
            /// L = Log
            /// FN = scalar function
            /// IF = inlined table-function
            /// P = stored procedure
            /// PK = PRIMARY KEY constraint (type is K)
            /// RF = Replication filter stored procedure
            /// S = system table
            /// TF = table function
            /// TR = trigger
            /// U = user table
            /// UQ = UNIQUE constraint (type is K)
            /// V = view 
            /// X = extended stored procedure
            /// </remarks>
            public string GetSelectAllKeysStatement(string table)
            {
                string result = "";

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // SQL Server returns primary and foreign keys only. The Oracle branch also
                        // returns unique constraints ('U'), with 'R' for foreign keys.
                        result = string.Format(@"SELECT S1.[name] CONSTRAINT_NAME
                                                FROM sysobjects S1 JOIN sysobjects S2 
                                                ON S1.[parent_obj] = S2.[id] AND S2.Name = '{0}'
                                                WHERE S1.[xtype] = 'PK' OR S1.[xtype] = 'F'", table);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result = string.Format(@"SELECT CONSTRAINT_NAME FROM USER_CONSTRAINTS WHERE TABLE_NAME = '{0}' AND CONSTRAINT_TYPE IN ('P', 'U', 'R')", table);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result;
            }

            /// <summary>
            /// select all constraints for a given table
            /// </summary>
            /// <param name="table"></param>
            /// <returns></returns>
            /// <remarks>
            /// Selects all constraints on a table. Constraints are used to describe column 
            /// characteristics, default values, etc.
            /// 
            /// CONSTRAINT_NAME = name of the key
            /// SOURCE_TABLE = table the key belongs to
            /// 
            /// The resonsult is filtered by the type/xtype. For further information see AllConstraints 
            /// sql statements:
            /// 
            /// C = CHECK constraint
            /// D = DEFAULT (constraint or stand-alone)
            /// F = FOREIGN KEY
            /// L = Log
            /// FN = scalar function
            /// IF = inlined table-function
            /// P = stored procedure
            /// PK = PRIMARY KEY constraint (type is K)
            /// RF = Replication filter stored procedure
            /// S = system table
            /// TF = table function
            /// TR = trigger
            /// U = user table
            /// UQ = UNIQUE constraint (type is K)
            /// V = view 
            /// X = extended stored procedure
            /// </remarks>
            public string GetSelectAllConstrainstStatement(string table)
            {
                string result = "";

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // SQL Server lists every object whose parent is the table, with its xtype
                        // in CONSTRAINT_TYPE. Oracle lists only foreign keys, one row per column
                        // pair matched by position, with a different set of columns.
                        result = string.Format(@"SELECT S1.[name] CONSTRAINT_NAME, S2.[name] SOURCE_TABLE, S1.[xtype] CONSTRAINT_TYPE
                                                FROM sysobjects S1 JOIN sysobjects S2 
                                                ON S1.[parent_obj] = S2.[id] AND S2.Name = '{0}'", table);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result = string.Format(@"SELECT 
                                UC.CONSTRAINT_NAME, UC.TABLE_NAME AS SOURCE_TABLE,UCC.COLUMN_NAME AS SOURCE_COLUMN, 
                                UCT.TABLE_NAME AS TARGET_TABLE, UCCT.COLUMN_NAME AS TARGET_COLUMN 
                            FROM USER_CONSTRAINTS UC, USER_CONS_COLUMNS UCC, USER_CONSTRAINTS UCT, USER_CONS_COLUMNS UCCT 
                            WHERE UC.TABLE_NAME = '{0}' AND UC.CONSTRAINT_TYPE = 'R' 
                                AND UC.CONSTRAINT_NAME = UCC.CONSTRAINT_NAME AND UC.TABLE_NAME = UCC.TABLE_NAME 
                                AND UC.R_CONSTRAINT_NAME = UCT.CONSTRAINT_NAME AND UCT.CONSTRAINT_NAME = UCCT.CONSTRAINT_NAME 
                                AND UCT.TABLE_NAME = UCCT.TABLE_NAME AND UCC.POSITION = UCCT.POSITION", table);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }

                return result;
            }

            /// <summary>
            /// Gets a SQL statement that selects triggers referencving a particular table and column
            /// </summary>
            /// <param name="table"></param>
            /// <param name="column"></param>
            /// <returns></returns>
            /// <remarks>
            /// Selects all triggers which belong to a specified table and selected column.
            /// To drop the triggers use the following sql:
            /// 
            /// DROP TRIGGER [test1].[test]
            /// </remarks>
            public string GetSelectAllTrigger(string table, string column)
            {
                string result = "";

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // SQL Server returns all triggers on the table regardless of the column;
                        // only Oracle filters by column through USER_TRIGGER_COLS.
                        result = string.Format(@"SELECT S1.[name] TRIGGER_NAME
                                                FROM sysobjects S1 JOIN sysobjects S2 ON S1.parent_obj = S2.[id] 
                                                AND S2.Name = '{0}' 
                                                WHERE S1.xtype='TR'", table);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result = string.Format(@"SELECT UTC.TRIGGER_NAME 
                                    FROM USER_TRIGGER_COLS UTC 
                                    WHERE UTC.TABLE_NAME = '{0}' AND UTC.COLUMN_NAME = '{1}'", table, column);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }

                return result;
            }

            /// <summary>
            /// Gets the drop SQL expr for a table and a constraint (several different statements)
            /// </summary>
            /// <param name="table">table from which to delete the constraint</param>
            /// <param name="constraint">name of the constraint</param>
            /// <returns></returns>
            /// <remarks>
            /// Drops a constrains from a table.  Constraints are used to describe column 
            /// characteristics, default values, etc.
            /// e.g. DBTools.ExecuteDbCommandTransactional(Conn, "ALTER TABLE test DROP foreignkey");
            /// </remarks>
            public string GetDropConstraintStatement(string table, string constraint) 
            {
                string result = "";
                table = EscapeTableName(table);
                // The constraint name is escaped with the column rules, so it follows
                // EscapeColumnNames.
                constraint = HandleColumnNameEscape(constraint);

                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // In T-SQL, DROP without an object keyword drops a constraint. Oracle
                        // needs the CONSTRAINT keyword.
                        result = string.Format("ALTER TABLE {0} DROP {1}", table, constraint);
                        break;
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result = string.Format("ALTER TABLE {0} DROP CONSTRAINT {1}", table, constraint) ;
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result;
            }

            /// <summary>
            /// Gets the drop SQL expr a trigger
            /// </summary>
            /// <param name="trigger">name of the trigger</param>
            /// <returns></returns>
            /// <remarks>
            /// Drops a trigger which must be contained in the database.  Triggers are used to locate the behavior
            /// of a database whenver a specific event occurs.
            /// e.g. DBTools.ExecuteDbCommandTransactional(Conn, "DROP TRIGGER testtrigger");
            /// </remarks>
            public string GetDropTriggerStatement(string trigger)
            {
                return string.Format("DROP TRIGGER {0}", trigger);
            }

            /// <summary>
            /// Gets the time stamp statement (non oracle)
            /// </summary>
            /// <returns></returns>
            public string GetTimeStampStatement()
            {
                // Types other than SQL Server and Oracle get "select now".
                string result = "select now";
                //SQLServer
                if (m_db.m_connType == ConnType.OleDbSql || m_db.m_connType == ConnType.SqlServer)
                    result = "select getdate()";

                //Oracle
                else if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                    result = "SELECT CURRENT_TIMESTAMP FROM DUAL";
                return result;

            }

            /// <summary>
            /// Gets the identity col statement.
            /// </summary>
            /// <param name="start">the start value for the upcoming rows</param>
            /// <param name="inc">the increment value</param>
            /// <returns>source code</returns>
            public string GetIdentityColStatement(int start, int inc)
            {
                string result = "";
                // Oracle gets an empty string because it has no IDENTITY clause. Use
                // GetCreateSequenceStatement and GetNextValueForIdentityColStatement there
                // instead.
                if (m_db.m_connType == ConnType.OleDbSql || m_db.m_connType == ConnType.SqlServer ||
                    m_db.m_connType == ConnType.OleDb || m_db.m_connType == ConnType.OleDbAccess)
                {
                   result = string.Format("IDENTITY ({0}, {1})", start.ToString(), inc.ToString());
                }
                return result;
            }

            /// <summary>
            /// Enables the writing of IDENTITY numbers to a table
            /// </summary>
            /// <param name="tablename">The tablename.</param>
            /// <returns></returns>
            public string GetEnableIdentityInsertStatement(string tablename)
            {
                // This T-SQL statement is returned for every connection type.
                return string.Format("SET IDENTITY_INSERT {0} ON", EscapeTableName(tablename));
            }

            /// <summary>
            /// Disables the writing of IDENTITY numbers to a table
            /// </summary>
            /// <param name="tablename">The tablename.</param>
            /// <returns></returns>
            public string GetDisableIdentityInsertStatement(string tablename)
            {
                return string.Format("SET IDENTITY_INSERT {0} OFF", EscapeTableName(tablename));
            }

            /// <summary>
            /// Determines whether [supports identity cols].
            /// </summary>
            /// <returns>
            /// 	<c>true</c> if [supports identity cols]; otherwise, <c>false</c>.
            /// </returns>
            public bool SupportsIdentityCols
            {
                get
                {
                    bool result = false;
                    // Covers the same types as GetIdentityColStatement, so a true value here means
                    // that method returns a non-empty clause.
                    if (m_db.m_connType == ConnType.OleDbSql || m_db.m_connType == ConnType.SqlServer ||
                        m_db.m_connType == ConnType.OleDb || m_db.m_connType == ConnType.OleDbAccess)
                    {
                        result = true;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Creates a database sequence
            /// </summary>
            /// <param name="seqName">Name of the seq.</param>
            /// <param name="min">The min.</param>
            /// <param name="start">The start.</param>
            /// <param name="inc">The inc.</param>
            /// <returns>source code</returns>
            public string GetCreateSequenceStatement(string seqName, int min, int start, int inc)
            {
                string result = "";
                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    // The name is quoted, so Oracle keeps its exact case, and nextval must use the
                    // same spelling. NOCACHE hands out each value from the sequence itself. Other
                    // types get an empty string.
                    result = string.Format("create sequence \"{0}\" minvalue {1} start with {2} increment by {3} nocache",
                        seqName, min.ToString(), start.ToString(), inc.ToString());
                }
                return result;
            }

            /// <summary>
            /// Gets the next identity col value statement.
            /// </summary>
            /// <param name="seqName">Name of the seq.</param>
            /// <returns>Source code</returns>
            public string GetNextValueForIdentityColStatement(string seqName)
            {
                string result = "";
                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    result = string.Format("\"{0}\".nextval", seqName);
                }
                return result;
            }

            /// <summary>
            /// Selects the first N rows (order not guaranteed unless sorting specified explicitly)
            /// </summary>
            /// <param name="numberOfRows">The number of rows.</param>
            /// <param name="table">The table to query</param>
            /// <returns>SQL query</returns>
            public string GetTopNRowsStatement(int numberOfRows, string table)
            {
                return GetTopNRowsStatement(numberOfRows, table, "");
            }

            /// <summary>
            /// Selects the first N rows in a sorted manner
            /// </summary>
            /// <param name="numberOfRows">The number of rows.</param>
            /// <param name="table">The table.</param>
            /// <param name="sortCriteria">The sort criteria.</param>
            /// <returns></returns>
            /// <example>
            /// <remarks>To sort by firstname and lastname you would specify sort criteria like this:
            /// lastname, firstname desc, age</remarks>
            /// </example>
            public string GetTopNRowsStatement(int numberOfRows, string table, string sortCriteria)
            {
                string result = "";
                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    // rownum counts from 1, so "< N + 1" keeps N rows: 10 gives "rownum < 11". On
                    // Oracle the order by is applied to the rows that pass the rownum filter,
                    // while TOP on the other types picks rows after sorting.
                    result = string.Format("select * from {0} where rownum < {1}", EscapeTableName(table), (numberOfRows + 1).ToString());
                }
                else 
                {
                    result = string.Format("select top {0} * from {1}", numberOfRows.ToString(), EscapeTableName(table));
                }
                if (!string.IsNullOrEmpty(sortCriteria))
                {
                    result += string.Format(" order by {0}", sortCriteria);
                }

                return result;
            }

            /// <summary>
            /// Returns the from expr. for selecting arithmetic expressions only.
            /// </summary>
            /// <returns></returns>
            public string GetFromDummyTableExpr()
            {
                string result = "";
                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    // Oracle needs FROM dual to select an expression. The surrounding spaces let
                    // the text be appended directly; other types get an empty string.
                    result = " from dual ";
                }
                return result;
            }

            /// <summary>
            /// The maximum length of a table name
            /// </summary>
            /// <returns></returns>
            public int TableNameMaxLength
            {
                get
                {
                    int result = 0;
                    if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                    {
                        // Oracle limits identifiers to 30 characters here; the other types use
                        // 128.
                        result = 30;
                    }
                    else
                    {
                        result = 128;
                    }
                    return result;
                }
            }

            /// <summary>
            /// Get the SQL syntax for creating a table that is part of predefined select 
            /// </summary>
            /// <param name="trgTable"></param>
            /// <param name="selectExpr"></param>
            /// <param name="fromPart"></param>
            /// <returns></returns>
            public string GetCreateTableFromQueryStatement(string trgTable, string selectExpr, string fromPart)
            {
                string result = "";
                trgTable = EscapeTableName(trgTable);

                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    // selectExpr must start with "select" and fromPart with "from". "select a, b"
                    // and "from S" give "Create table \"T\" as (select a, b from S)" on Oracle,
                    // and "select a, b into [T] from S" elsewhere.
                    result = string.Format("Create table {0} as ({1} {2})", trgTable, selectExpr, fromPart);
                }
                else
                {
                    result = string.Format("{0} into {1} {2}", selectExpr, trgTable, fromPart);
                }

                return result;
            }

            /// <summary>
            /// Returns SQL code handling switches (32 bit integer bitfields)
            /// </summary>
            /// <param name="field">FQN or alias of the bitfield</param>
            /// <param name="value">bit value to be removed</param>
            /// <returns></returns>
            public string GetBitAndStatement(string field, int value)
            {
                string result = "";
                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    // Oracle has no "&" operator for numbers, so BITAND is used. The field is
                    // escaped with the column rules.
                    result = string.Format(" bitand({0}, {1}) ", HandleColumnNameEscape(field), value.ToString());
                }
                else
                {
                    result = string.Format(" ({0} & {1}) ", HandleColumnNameEscape(field), value.ToString());
                }
                return result;
            }

            /// <summary>
            /// handles SQL version to reset a certain flags setting in a field
            /// </summary>
            /// <param name="field">the unescaped field name</param>
            /// <param name="flags">the flags to set</param>
            /// <returns>SQL code for resetting the flags</returns>
            /// <remarks>
            /// no full plausibility checks incl. datatypes are done!
            /// </remarks>
            public string GetResetFlagsStatement(string field, int flags)
            {
                string result = "";
                if (m_db.m_connType == ConnType.OleDbOracle || m_db.m_connType == ConnType.Oracle)
                {
                    // Oracle has no bitwise OR or XOR operator, so the set bits are subtracted
                    // instead. Field 13 with flags 5 gives BITAND = 5, and 13 - 5 = 8, the same
                    // result as the other branch.
                    result = string.Format(" {0} - BITAND({0}, {1}) ", HandleColumnNameEscape(field), flags.ToString());
                }
                else
                {
                    // OR sets every bit in flags, then XOR toggles exactly those bits off, so the
                    // other bits survive. Field 13 (1101) with flags 5 (0101) gives 13 | 5 = 13,
                    // then 13 ^ 5 = 8 (1000).
                    result = string.Format(" ({0} | {1}) ^ {1} ", HandleColumnNameEscape(field), flags.ToString());
                }
                return result;
            }

            #endregion

            #region identifier escaping, EscapeObjectName

            /// <summary>
            /// Escapes a table name for being preceded and succeded by special  DB specific characters
            /// e.g. [, ] to avoid conflicts with SQL server naming rules.
            /// </summary>
            /// <param name="table">table to escape</param>
            /// <returns></returns>
            /// <example>
            /// <code>
            /// string escapedTableName = EscapeTableName("Calculation");
            /// // Result = "[Calculation]"
            /// </code>
            /// condition to avoid double escaping
            /// </example>
            public string EscapeTableName(string table) 
            {
                string preChar = m_db.DatabaseInfo.GetEscapePrefixCharacter();
                string postChar = m_db.DatabaseInfo.GetEscapeSuffixCharacter();
                // Each escape character is added only if missing, so a name already escaped comes
                // back unchanged, and "Calc]" becomes "[Calc]". An empty name is returned as is.
                // "dbo.T" becomes "[dbo.T]", one identifier; use HandleEscapeTableAndColumName for
                // table.column.
                if (table.Length > 0) 
                {
                    if (!table.Substring(0, 1).Equals(preChar)) 
                    {
                        table = preChar + table;
                    }
                    if (!table.Substring(table.Length - 1, 1).Equals(postChar)) 
                    {
                        table += postChar;
                    }
                }
                return table;
            }

            /// <summary>
            /// Unescapes a give sql table name.
            /// "[" and "]" get cut off
            /// </summary>
            /// <param name="table">table name</param>
            /// <returns></returns>
            /// <remarks>
            /// this method allows for easy removing of escape chars
            /// </remarks>
            public string UnEscapeTableName(string table) 
            {
                string preChar = m_db.DatabaseInfo.GetEscapePrefixCharacter();
                string postChar = m_db.DatabaseInfo.GetEscapeSuffixCharacter();
                // The name must not be empty, because Substring(0, 1) throws on an empty string.
                // Only one escape character is removed from each end.
                if (table.Substring(0, 1).Equals(preChar)) 
                {
                    table = table.Substring(1);
                }
                if (table.Substring(table.Length - 1, 1).Equals(postChar)) 
                {
                    table = table.Substring(0, table.Length - 1);
                }
                return table;
            }

            /// <summary>
            /// Handles the column name escaping depending on the requested flag.
            /// </summary>
            /// <param name="col">the column to escape</param>
            /// <returns></returns>
            /// <remarks>
            /// this method allows for easy removing of escape chars
            /// </remarks>
            public string HandleColumnNameEscape(string col) 
            {
                // With EscapeColumnNames false, the name is returned unchanged. Otherwise the same
                // add-if-missing rule as EscapeTableName applies.
                if (EscapeColumnNames) 
                {
                    string preChar = m_db.DatabaseInfo.GetEscapePrefixCharacter();
                    string postChar = m_db.DatabaseInfo.GetEscapeSuffixCharacter();
                    if (col.Length > 0) 
                    {
                        if (!col.Substring(0, 1).Equals(preChar)) 
                        {
                            col = preChar + col;
                        }
                        if (!col.Substring(col.Length - 1, 1).Equals(postChar)) 
                        {
                            col += postChar;
                        }
                    }
                }
                return col;
            }

            /// <summary>
            /// Handles the escape table and column on a string with tablename.columnname
            /// </summary>
            /// <param name="tableAndColumnName">table and column .</param>
            /// <returns>returns the string with escaped table nam and column name</returns>
            public string HandleEscapeTableAndColumName(string tableAndColumnName)
            {

                string[] tableColumnSplit = tableAndColumnName.Split(".".ToCharArray());
                // Exactly one dot is required: "T.col" passes, while "col" or "dbo.T.col" throws.
                if(tableColumnSplit.Length != 2)
                {
                    throw new ArgumentOutOfRangeException("tableAndColumnName"
                        , T.PMC("Variable must be defined as tablename.columnname"));
                }

                StringBuilder result = new StringBuilder();
                result.Append(EscapeTableName(tableColumnSplit[0]));
                result.Append(".");
                result.Append(HandleColumnNameEscape(tableColumnSplit[1]));
                return result.ToString();
            }


            /// <summary>
            /// Unescapes a given column name.     
            /// </summary>
            /// <param name="col">The col.</param>
            /// <returns></returns>
            public string UnEscapeColumnName(string col) 
            {
                string preChar = m_db.DatabaseInfo.GetEscapePrefixCharacter();
                string postChar = m_db.DatabaseInfo.GetEscapeSuffixCharacter();
                // The name must not be empty, because Substring(0, 1) throws on an empty string.
                if (col.Substring(0, 1).Equals(preChar)) 
                {
                    col = col.Substring(1);
                }
                if (col.Substring(col.Length - 1, 1).Equals(postChar)) 
                {
                    col = col.Substring(0, col.Length - 1);
                }
                return col;
            }

            #endregion

            /// <summary>
            /// Returns the converted string expression for the given expression
            /// </summary>
            /// <param name="sqlExpression"></param>
            /// <returns></returns>
            public string GetConvertToStringExpr(string sqlExpression)
            {
                string result = "";                
                switch (m_db.m_connType)
                {
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        // The result is nvarchar(255), so longer text is cut to 255 characters.
                        result = string.Format("convert(nvarchar(255), {0})", sqlExpression);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        result = string.Format("TO_CHAR({0})", sqlExpression);
                        break;

                    case ConnType.OleDb:
                    case ConnType.OleDbAccess:
                        result = string.Format("cstr({0})", sqlExpression);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));
                }
                return result;
            }

            /// <summary>
            /// Outputs SQL filter expression to return true if a column is either null or empty
            /// </summary>
            /// <param name="col"></param>
            /// <returns></returns>
            public string GetIsNullOrEmptyStringExpr(string col)
            {
                string result = "";
                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.OleDbAccess:
                    case ConnType.SqlServer:
                        result = string.Format(@"({0} = '' or {0} is null)", col);
                        break;

                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        // Oracle stores an empty string as NULL, so the "is null" test is what
                        // catches empty values there.
                        result = string.Format(@"(length({0}) = 0 or {0} is null)", col);
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));

                }
                return result;
            }

            /// <summary>
            /// Determines wheter column names are being treated cases-sensitve by the RDBMS - Oracle e.g. is not!
            /// Columns anyway have to be escape according to most recent experience because of reserved words.
            /// </summary>
            /// <value><c>true</c> if [case sensitive column names]; otherwise, <c>false</c>.</value>
            public bool CaseSensitiveColumnNames
            {
                get
                {
                    bool result = true;
                    switch (m_db.m_connType)
                    {
                        case ConnType.OleDb:
                        case ConnType.OleDbSql:
                        case ConnType.OleDbAccess:
                        case ConnType.SqlServer:
                            result = true;
                            break;

                        case ConnType.OleDbOracle:
                        case ConnType.Oracle:
                            result = false;
                            break;

                        default:
                            throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));

                    }
                    return result;
                }
            }

            /// <summary>
            /// Returns whether the column names shall be escaped before usage to avoid reserved words conflicts
            /// </summary>
            /// <value><c>true</c> if [escape column names]; otherwise, <c>false</c>.</value>
            protected virtual bool EscapeColumnNames
            {
                get
                {
                    // Derived DBInfo classes can return false to stop column escaping. This
                    // affects HandleColumnNameEscape and GetCreateIndexStatement, but not
                    // EscapeTableName.
                    return true;
                }
            }

            /// <summary>
            /// Gets the index exists statement.
            /// </summary>
            /// <param name="indexname">The indexname.</param>
            /// <returns></returns>
            public string GetIndexExistsStatement(string indexname)
            {
                string result = "";
                // Catalogs store names without escape characters, so "[i3]" is looked up as "i3".
                // On Oracle, a name created in quotes keeps its case, so the lowercase name
                // matches.
                indexname = UnEscapeTableName(indexname);
                switch (m_db.m_connType)
                {
                    case ConnType.OleDb:
                    case ConnType.OleDbSql:
                    case ConnType.SqlServer:
                        result = string.Format("SELECT *  FROM sysindexes where name = '{0}'", indexname);
                        break;
                    
                    case ConnType.OleDbOracle:
                    case ConnType.Oracle:
                        // all_indexes covers indexes in every schema the user can see, so a
                        // same-named index in another schema also counts as taken.
                        result = string.Format("select * from all_indexes where index_name = '{0}'", indexname);
                        break;

                    case ConnType.OleDbAccess:
                        // The Access query never returns rows, so the name probe in the index
                        // builders accepts the first candidate.
                        result = "SELECT *  FROM MSysObjects where 1 = 0";
                        break;

                    default:
                        throw new Exception(string.Format(T.PMC("Not handled connection type '{0}'!"), m_db.m_conn.GetType().ToString()));

                }
                return result;
            }
        }

        #endregion
    }
}
