using System;
using Ixritra.PM;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Text.RegularExpressions;

namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// GenericConnection provides a way to create connection strings 
	/// generically when both Oracle and SQL are supported. 
	/// </summary>
	public class GenericConnection : IDbConnection
	{
		/// <summary>
		/// Each pattern matches the key without regard to case and captures lazily up to the next
		/// semicolon, dropping trailing whitespace. A value therefore needs a following semicolon,
		/// which is why the parsers append one. Example: "Provider=MSDAORA ;Data Source=db;"
		/// captures "MSDAORA".
		/// </summary>
		private const string ProviderPattern = @"(?i:provider\s*=\s*)(?<providerName>.*?)\s*;";
		private const string ProviderNameVariable = @"${providerName}";

		private const string PasswordPattern = @"(?i:password\s*=\s*)(?<passwordName>.*?)\s*;";
		private const string PwdPattern = @"(?i:pwd\s*=\s*)(?<passwordName>.*?)\s*;";
		private const string PasswordNameVariable = @"${passwordName}";

		/// <summary>
		/// Only the value SSPI, in any case, counts as integrated security. Any other value leaves
		/// the string treated as basic security.
		/// </summary>
		private const string IntegratedSecurityPattern = @"(?i:integrated\s*security\s*=\s*SSPI)";

		private const string UserIDPattern = @"(?i:user\s*id\s*=\s*)(?<userID>.*?)\s*;";
		private const string UidPattern = @"(?i:uid\s*=\s*)(?<userID>.*?)\s*;";
		private const string UserIDNameVariable = @"${userID}";

		private const string ServerNamePattern = @"(?i:data\s*source\s*=\s*)(?<serverName>.*?)\s*;";
		private const string ServerNameVariable = @"${serverName}";

		/// <summary>
		/// At least one whitespace character is required between "initial" and "catalog".
		/// </summary>
		private const string DatabaseNamePattern = @"(?i:initial \s*catalog\s*=\s*)(?<databaseName>.*?)\s*;";
		private const string DatabaseNameVariable = @"${databaseName}";

		private bool disposed;

		private DatabaseType _databaseType;
		private string _userId;
		private string _password;
		private SecurityType _securityType;
		private string _serverName;
		private string _databaseName;

		private IDbConnection _databaseConnection;
		private string _schemaName;
		private string _escapedConnectionString;

		/// <summary>
		/// This is in seconds. It is copied onto each command when CreateCommand runs, so a change
		/// affects only commands created afterwards.
		/// </summary>
		private int _commandTimeout_s = 30;

		/// <summary>
		/// Constructor for a connection object. Genericly builds a connection string
		/// and sets the object's connection string.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the server is null.</exception>
		/// <exception cref="ArgumentException">If the server is an empty string.</exception>
		/// <exception cref="ArgumentNullException">If the security type is not integrated security and the User Id is null.</exception>
		/// <exception cref="ArgumentException">If the security type is not integrated security and the User Id is an empty string.</exception>
		/// <exception cref="ArgumentNullException">If the security type is not integrated security and the password is null (the oracle 8i hack).</exception>
		public GenericConnection(DatabaseType databaseType, string userId, string password, SecurityType securityType, string serverName, string databaseName)
		{
			// Protect the instance members from invalid values
			if (serverName == null)
			{
				throw new ArgumentNullException("serverName", "The server name may not be null.");
			}
			if (serverName == string.Empty)
			{
				throw new ArgumentException("The server name may not be empty.", "serverName");
			}

			// Integrated security needs no credentials, so userId and password may then be null.
			// An empty password is accepted for any security type.
			if (securityType != SecurityType.Integrated)
			{
				if (userId == null)
				{
					throw new ArgumentNullException("userId", "Cannot connect to the database with a null user ID.");
				}
				if (userId == string.Empty)
				{
					throw new ArgumentException("Cannot connect to the database with an empty user ID.", "userId");
				}

				if (password == null)
				{
					throw new ArgumentNullException("password", "Cannot connect to the database with a null password.");
				}
			}

			this._databaseType = databaseType;
			this._serverName = serverName;
			this._databaseName = databaseName;
			this._securityType = securityType;
			this._userId = userId;
			this._password = password;

			// create the connection string for connecting to the DBMS, and create the connection object
			string connectionString = CreateConnectionString();
			_databaseConnection = CreateConnection();
			_databaseConnection.ConnectionString = connectionString;

			// The escaped form is built from the same fields and is kept separately. It is never
			// given to the native connection.
			this._escapedConnectionString = CreateEscapedConnectionString();
		}

		/// <summary>
		/// Constructor for a connection object given a full connection string.
		/// </summary>
		/// <param name="connectionString">Sets the object's connection string.</param>
		/// <exception cref="ArgumentNullException">If the connection string is null.</exception>
		/// <exception cref="ArgumentException">If the connection string is an empty string.</exception>
		public GenericConnection(string connectionString)
		{
			if (connectionString == null)
			{
				throw new ArgumentNullException("connectionString");
			}
			if (connectionString.Length == 0)
			{
				throw new ArgumentException("The connection string cannot be empty.", "connectionString");
			}

			// Parsing fills the fields from the text and strips the Provider entry, a keyword the
			// native SqlConnection and OracleConnection classes do not accept.
			connectionString = ParseConnectionString(connectionString);
			this._databaseConnection = CreateConnection();
			this._databaseConnection.ConnectionString = connectionString;
			// Without SSPI, a string lacking a user id or password makes this call throw. By then
			// the native connection has already been created.
			this._escapedConnectionString = CreateEscapedConnectionString();
		}

		/// <summary>Implement the IDisposable interface</summary>
		/// <remarks>Do not make this method Virtual.
		/// A derived class should not be able to override this method.
		/// </remarks>		
		public void Dispose()
		{
			/* Call our dispose passing true indicating that we want 
			 * the .Net Garbage Collector to prepare our objects for 
			 * when it decides to reap them.  */
			Dispose(true);

			/* Finalization prevention.  Because Dispose (above) has 
			 * already done the required clean up for this class, 
			 * we now create a "black bag" which is separate from those 
			 * used by other relatives of GenericConnection (both up and down 
			 * the inheritance chain) */
			GC.SuppressFinalize(this);
		}

		#region Implementation of the Dispose pattern: http://msdn.microsoft.com/library/en-us/dnbda/html/bdadotnetarch001.asp Section J9.2
		/// <summary>
		/// Performed actual dispose for object.
		/// </summary>
		/// <remarks>
		/// This Dispose style probably relates to some older documentation or some confused 
		/// documentation on msdn.  It is what was strongly recommended at the time we started 
		/// writing .Net code and it is what we have stuck to.
		/// 
		/// The older documentation (as discussed in e.g. the MSDN Article 
		/// Demystifying Dispose describes this methodas being for both IDisposable.Dispose 
		/// and ~GenericConnection() but concentrates on IDisposable.Dispose.) also describes 
		/// it as protected virtual Dispose but this pattern has subsequently changed to 
		/// yield a class which has a concrete (public non-virtual not overridable) Dispose. 
		/// Updating our code to conform to the new recommended practise, should not 
		/// change the way we currently do things.
		/// 
		/// As the code discussion zone on MSDN mentions (in a code example in the section 
		/// "Building Finalizable and Disposable Types"):
		/// "
		/// On the term "disposing":
		/// Now that I've done, I realize this naming convention couldn't be more confusing. The convention says to call 
		/// the overridden finalizer-request method Dispose, and the virtual method that actually cleans up the instance 
		/// Dispose(true). No wonder people are confused. So despite the fact that the guideline repeatedly talks about 
		/// writing a public nonvirtual Dispose method to expose a consistent pattern, what you really have is:
		/// IDisposable::Dispose()
		/// ~Rectange()
		/// or explicit / implicit execution of either of these
		/// --- Call some dispose method one or more times
		/// Rectangle::Dispose(bool)
		/// --- intrinsically virtual method for cleaning up the instance
		/// Additionally, there are two different kinds of disposal going on?.The distinction between disposing of 
		/// managed and unmanaged resources really needs to be pointed out to explain why this method has this 
		/// mysterious parameter called disposing.
		/// 
		/// Your convention could have been called Dispose and InternalDispose, making it totally clear. But Microsoft decided 
		/// otherwise so that's what we've got.
		/// "
		/// </remarks>
		/// <param name="disposing">True when called from Dispose.</param>
		private void Dispose(bool disposing)
		{
			// Repeated calls skip Close. A call with disposing false only marks the object as
			// disposed.
			if (!this.disposed)
			{
				if (disposing)
				{
					Close();
				}
			}
			disposed = true;
		}
		#endregion

		/// <summary>The command timeout.</summary>
		/// <remarks>This is not intended to be called by consumers ? if the client is
		/// trying to create a database and the data exceeds the timeout, this value can
		/// be increased.  IDbCommand exposes one inside of the type casting. </remarks>
		public int CommandTimeout
		{
			get
			{
				return _commandTimeout_s;
			}
			set
			{
				_commandTimeout_s = value;
			}
		}

		/// <summary>
		/// Gets the connection string for the DBMS, terminated by a semicolon. The 
		/// password is appended if neither integrated security nor a password is 
		/// present in it.
		/// </summary>
		/// <exception cref="NotSupportedException">When the set method is called,
		/// an exception is thrown saying setting the ConnectionString directly is
		/// not yet supported.</exception>
		public string ConnectionString
		{
			get
			{
				// The native connection may report its string without the password, for instance
				// SqlConnection once opened. The stored password is then appended so the result
				// can still be used to connect.
				string connectionString = _databaseConnection.ConnectionString;
				// A final semicolon lets the patterns, which need one after each value, match the
				// last entry as well. Example: "uid=u;password=p" becomes "uid=u;password=p;".
				if (!connectionString.EndsWith(";"))
				{
					connectionString += ";";
				}

				Regex integratedSecurityRegex = new Regex(IntegratedSecurityPattern);
				Match match = integratedSecurityRegex.Match(connectionString);

				// Search for standard "password" and for "pwd" we special case this
				// because the client may choose to specify their own password
				Regex passwordRegex = new Regex(PasswordPattern);
				Match passwordMatch = passwordRegex.Match(connectionString);
				Regex pwdRegex = new Regex(PwdPattern);
				Match pwdMatch = pwdRegex.Match(connectionString);

				//If connection is not Integrated Security or a password was not specified,
				//add database's password to connection string.
				if (!match.Success && !pwdMatch.Success && !passwordMatch.Success)
				{
					// No semicolon follows the appended password. Example: "Data Source=s;uid=u;"
					// becomes "Data Source=s;uid=u;password=p".
					connectionString = connectionString + "password=" + _password;
				}

				return connectionString;
			}
			set
			{
				throw new NotSupportedException("Setting the connection string is currently only supported when the object is constructed.");
			}
		}

		/// <summary>
		/// Gets the value of the _databaseConnection's property.  The value of this property cannot be changed after 
		/// construction.</summary>		
		/// <returns>Returns Read Only value of the _databaseConnection's 
		/// ConnectionTimeout property
		/// </returns>
		public int ConnectionTimeout
		{
			get
			{
				return _databaseConnection.ConnectionTimeout;
			}
		}

		/// <summary>
		/// Gets the value of the _databaseConnection's property.  The value of this property cannot be changed after 
		/// construction.
		/// </summary>		
		/// <returns>Returns Read Only value of the _databaseConnection's Database 
		/// property
		/// </returns>
		public string Database
		{
			get
			{
				return _databaseConnection.Database;
			}
		}

		/// <summary>
		/// Gets or sets the schema name.
		/// </summary>		
		/// <returns>Returns the value of the _schemaName
		/// </returns>
		public string Schema
		{
			get
			{
				return _schemaName;
			}
			set
			{
				_schemaName = value;
			}
		}

		/// <summary>
		/// Gets the value of the _databaseConnection's property.  The value of this property cannot be changed after 
		/// construction.
		/// </summary>		
		/// <returns>Returns Read Only value of the _databaseConnection's State property
		/// </returns>
		public ConnectionState State
		{
			get
			{
				return _databaseConnection.State;
			}
		}

		/// <summary>
		/// The connection string to be used with the generic connections.  This value is copy of ConnectionStringWithDirectProvider.
		/// </summary>
		/// <remarks>
		/// Uses the Direct Provider (e.g., "MSDAORA") as opposed to the Indirect Provider "(e.g. "ORAOLEDB.ORACLE")
		/// </remarks>
		public string ConnectionStringWithProvider
		{
			get
			{
				return this.ConnectionStringWithDirectProvider;
			}
		}

		/// <summary>
		/// The connection string to be used with OleDB.  Uses the Indirect Provider (e.g. "ORAOLEDB.ORACLE")
		/// </summary>
		public string ConnectionStringWithOleDBProvider
		{
			get
			{
				string provider = null;
				// The provider is put in front of the full ConnectionString, which includes the
				// password.
				switch (this._databaseType)
				{
					case DatabaseType.SqlServer:
						provider = "SQLOLEDB";
						break;
					case DatabaseType.Oracle:
						provider = "ORAOLEDB.ORACLE";
						break;
					default:
						throw new InvalidEnumValueException("_databaseType", this._databaseType.ToString(), typeof(DatabaseType));
				}

				string connectionString = this.ConnectionString;
				connectionString = "Provider=" + provider + ";" + connectionString;
				return connectionString;
			}
		}

		/// <summary>
		/// Uses the Direct Provider (e.g., "MSDAORA") as opposed to the Indirect Provider "(e.g. "ORAOLEDB.ORACLE")
		/// See http://support.microsoft.com/?scid=kb%3Ben-us%3B280983&x=12&y=16 for more details.
		/// </summary>
		public string ConnectionStringWithDirectProvider
		{
			get
			{
				string providerCode = null;
				switch (this._databaseType)
				{
					case DatabaseType.SqlServer:
						// These names start with prefixes that GetDatabaseType recognises, so a
						// string built here can be passed back to the string constructor.
						providerCode = "MSDASQL";
						break;
					case DatabaseType.Oracle:
						providerCode = "MSDAORA";
						break;
					default:
						throw new InvalidEnumValueException("_databaseType", this._databaseType.ToString(), typeof(DatabaseType));
				}

				string connectionString = this.ConnectionString;
				connectionString = "Provider=" + providerCode + ";" + connectionString;
				return connectionString;
			}
		}


		/// <summary>
		/// Connection string that can be displayed in an exception.
		/// </summary>
		public string ConnectionStringWithoutPassword
		{
			get
			{
				string connectionString = CommunicationException.RemoveConnectionStringPassword(this.ConnectionString);
				return connectionString;
			}
		}

		/// <summary>
		/// The connection string escaped for single quotes.
		/// </summary>
		public string EscapedConnectionString
		{
			get
			{
				return this._escapedConnectionString;
			}
		}

		/// <summary>
		/// The underlying native IDbConnection (OracleConnection or SqlConnection).
		/// </summary>
		public IDbConnection NativeConnection
		{
			get
			{
				return this._databaseConnection;
			}
		}

		/// <summary>
		/// The name of the database.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				return _databaseName;
			}
		}

		/// <summary>
		/// The type of database.
		/// </summary>
		public DatabaseType DatabaseType
		{
			get
			{
				return this._databaseType;
			}
		}

		/// <summary>
		/// The name of the server hosting the database.
		/// </summary>
		public string ServerName
		{
			get
			{
				return _serverName;
			}
		}

		/// <summary>
		/// The User ID used to connect to the database.
		/// </summary>
		public string UserId
		{
			get
			{
				return _userId;
			}
		}

		/// <summary>
		/// The password used to connect to the database.
		/// </summary>
		public string Password
		{
			get
			{
				return this._password;
			}
		}

		/// <summary>
		/// The kind of security used to connect with this database.
		/// </summary>
		public SecurityType SecurityType
		{
			get
			{
				return this._securityType;
			}
		}

		/// <summary>Begins a transaction on the _databaseConnection.</summary>		
		/// <remarks>
		/// Changes the SQL statements sent to a data source to remain consistent with the current state of the underlying data. 
		/// </remarks>
		/// <returns>Returns an IDbTransaction.</returns>
		public IDbTransaction BeginTransaction()
		{
			IDbTransaction transaction = _databaseConnection.BeginTransaction();
			return transaction;
		}

		/// <summary>Begins a transaction on the _databaseConnection.</summary>		
		/// <remarks>
		/// Changes the SQL statements sent to a data source to remain consistent with the current state of the underlying data. 
		/// </remarks>
		/// <param name="level">specified the isolation level inside the transaction</param>
		/// <returns>Returns an IDbTransaction.</returns>
		public IDbTransaction BeginTransaction(IsolationLevel level)
		{
			IDbTransaction transaction = _databaseConnection.BeginTransaction(level);
			return transaction;
		}

		/// <summary>Changes the database used by the _databaseConnection.</summary>
		/// <param name="databaseName">The name of the new database.</param>
		/// <exception cref="NotImplementedException">Not implemented yet</exception>
		public void ChangeDatabase(string databaseName)
		{
			throw new NotImplementedException("Not implemented yet.");
		}

		/// <summary>Creates an IDbCommand.</summary>
		/// <remarks>Just calls the command. </remarks>
		/// <exception cref="InvalidEnumValueException">If the _databaseType is not supported.</exception>
		/// <returns>Returns an IDbCommand.</returns>
		public IDbCommand CreateCommand()
		{
			// Only the database type and the timeout are passed on. The command is not given this
			// connection here.
			IDbCommand command = new GenericCommand(this._databaseType);
			command.CommandTimeout = this._commandTimeout_s;
			return command;
		}

		/// <summary>Opens a _databaseConnection.</summary>
		public void Open()
		{
			_databaseConnection.Open();
		}

		/// <summary>Closes the _databaseConnection to the database.</summary>		
		public void Close()
		{
			if(_databaseConnection != null)
			{
				this._databaseConnection.Close();
			}
		}

		/// <summary>Creates an IDbCommand.</summary>
		/// <remarks>Just calls the non generic command. </remarks>
		/// <param name="query">The text command to run against the data source.</param> 
		/// <exception cref="InvalidEnumValueException">If the _databaseType is not supported.</exception>
		/// <returns>Returns an IDbCommand.</returns>
		public IDbCommand CreateCommand(string query)
		{
			IDbCommand command = new GenericCommand(query, this._databaseType);
			command.CommandTimeout = this._commandTimeout_s;
			return command;
		}

		/// <summary>Gets schema collection for specified _databaseType.</summary>
		public DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			DataTable dataTable = null;

			// The casts hold because CreateConnection built the native type that matches
			// _databaseType. Any other type returns null.
			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					SqlConnection sqlConnection = (SqlConnection)_databaseConnection;
					dataTable = sqlConnection.GetSchema(collectionName, restrictionValues);
					break;
				case DatabaseType.Oracle:
					OracleConnection oracleConnection = (OracleConnection)_databaseConnection;
					dataTable = oracleConnection.GetSchema(collectionName, restrictionValues);
					break;
			}

			return dataTable;
		}

		/// <summary>Creates either a SqlConnection or an OracleConnection object based on the database type.</summary>
		/// <returns>Returns a SqlConnection or an OracleConnection object.</returns>
		private IDbConnection CreateConnection()
		{
			IDbConnection connection;
			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					connection = new SqlConnection();
					break;
				case DatabaseType.Oracle:
					connection = new OracleConnection();
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return connection;
		}

		/// <summary>Creates a generic connection string without a provider.</summary>
		/// <returns>Returns a generic connection string without a provider.</returns>
		private string CreateConnectionString()
		{
			if (_securityType != SecurityType.Integrated)
			{
				if (_userId == null)
				{
					throw new ArgumentNullException("_userId", "Cannot create a connect string with a null user ID.");
				}
				if (_userId == string.Empty)
				{
					throw new ArgumentException("Cannot create a connect string with an empty user ID.", "_userId");
				}

				if (_password == null)
				{
					throw new ArgumentNullException("_password", "Cannot create a connect string with a null password.");
				}
			}

			//Create a generic connect string.
			string connectionString = string.Empty;

			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					connectionString = "Data Source=" + _serverName;
					// A null or empty database name omits Initial Catalog, so the server's default
					// database for the login is used.
					if (_databaseName != null && _databaseName.Length > 0)
					{
						connectionString = connectionString + ";Initial Catalog=" + _databaseName;
					}

					if (_securityType == SecurityType.Integrated)
					{
						connectionString += ";integrated security=SSPI";
					}
					else
					{
						connectionString = connectionString +
							";uid=" + _userId +
							";password=" + _password;
					}
					break;
				// Oracle ignores the database name and the security type. It always writes User ID
				// and password, and null values become empty text.
				case DatabaseType.Oracle:
					connectionString = "Data Source=" + _serverName +
						";User ID=" + _userId +
						";password=" + _password;
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return connectionString;
		}

		/// <summary>Creates a generic connection string whose values are escaped with single quotes.</summary>
		/// <returns>Returns a generic connection string whose values are escaped with single quotes.</returns>
		private string CreateEscapedConnectionString()
		{
			if (_securityType != SecurityType.Integrated)
			{
				if (_userId == null)
				{
					throw new ArgumentNullException("_userId", "Cannot create a connect string with a null user ID.");
				}
				if (_userId == string.Empty)
				{
					throw new ArgumentException("Cannot create a connect string with an empty user ID.", "_userId");
				}

				if (_password == null)
				{
					throw new ArgumentNullException("_password", "Cannot create a connect string with a null password.");
				}
			}

			//Create a generic connect string.
			string connectionString = string.Empty;

			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					connectionString = "Data Source=" + EscapeStringWithSingleQuotes(_serverName);
					if (_databaseName != null && _databaseName.Length > 0)
					{
						connectionString = connectionString + ";Initial Catalog=" + EscapeStringWithSingleQuotes(_databaseName);
					}

					if (_securityType == SecurityType.Integrated)
					{
						connectionString += ";integrated security=SSPI";
					}
					else
					{
						connectionString = connectionString +
							";uid=" + EscapeStringWithSingleQuotes(_userId) +
							";password=" + EscapeStringWithSingleQuotes(_password);
					}
					break;
				case DatabaseType.Oracle:
					connectionString = "Data Source=" + EscapeStringWithSingleQuotes(_serverName) +
						";User ID=" + EscapeStringWithSingleQuotes(_userId) +
						";password=" + EscapeStringWithSingleQuotes(_password);
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return connectionString;
		}

		/// <summary>
		/// Parses through a full connection string to build out internal dependent types.  Removes the provider name from the string and all its surrounding whitespace.
		/// </summary>
		/// <exception cref="ArgumentNullException">connectionString is null, or provider contained by connectionString is null</exception>
		/// <exception cref="ArgumentException">provider contained inside connectionString is not supported</exception>
		private string ParseConnectionString(string connectionString)
		{
			// The type is read first, so a missing or unsupported provider throws before any other
			// field is set. All lookups run on the text while it still holds Provider.
			this._databaseType = GetDatabaseType(connectionString);
			this._serverName = GetServerName(connectionString);
			this._databaseName = GetDatabaseName(connectionString);
			this._securityType = GetSecurityType(connectionString);
			this._userId = GetUserID(connectionString);
			this._password = GetUserPassword(connectionString);

			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			// Removes every "Provider=...;" entry together with its semicolon. Example:
			// "Provider=MSDAORA;Data Source=db;" becomes "Data Source=db;".
			connectionString = Regex.Replace(connectionString, ProviderPattern, string.Empty);

			return connectionString;
		}

		/// <summary>
		/// Pulls the database type out of the connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to pull the database type out of.</param>
		/// <returns>The database type found inside the specified connection string.</returns>
		/// <exception cref="ArgumentException">The provider found inside the connection string is not supported.</exception>
		/// <exception cref="ArgumentNullException">The connection string does not contain a provider.</exception>
		private DatabaseType GetDatabaseType(string connectionString)
		{
			string provider = GetProvider(connectionString);
			if (provider == null)
			{
				throw new ArgumentNullException("connectionString", "No provider was found in the connection string.");
			}

			//Assign the database type.
			string providerUpper = provider.ToUpper();
			// Both the upper-casing and the prefix test are used, so forms such as "sqloledb.1"
			// are accepted too.
			if (providerUpper.StartsWith("SQLOLEDB") || providerUpper.StartsWith("MSDASQL"))
			{
				return DatabaseType.SqlServer;
			}
			else if (providerUpper.StartsWith("ORAOLEDB.ORACLE") || providerUpper.StartsWith("MSDAORA"))
			{
				return DatabaseType.Oracle;
			}
			else
			{
				//unsupported provider type
				throw new ArgumentException("The provider '" + provider + "' is not supported.", "connectionString");
			}
		}

		/// <summary>
		/// Pulls the security type out of the connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to pull the security type out of.</param>
		/// <returns>The security type found inside the specified connection string.</returns>
		private SecurityType GetSecurityType(string connectionString)
		{
			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			Regex integratedSecurityRegex = new Regex(IntegratedSecurityPattern);
			Match match = integratedSecurityRegex.Match(connectionString);
			// Any string without SSPI is taken as basic security, whether or not it holds
			// credentials.
			SecurityType securityType = SecurityType.Basic;
			if (match.Success)
			{
				securityType = SecurityType.Integrated;
			}

			return securityType;
		}

		/// <summary>
		/// Gets the server name found within the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to search for the server name.</param>
		/// <returns>The server name found within the specified connection string.</returns>
		private string GetServerName(string connectionString)
		{
			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			Regex serverNameRegex = new Regex(ServerNamePattern);
			Match match = serverNameRegex.Match(connectionString);
			// This stays null when the string has no Data Source entry.
			string serverName = null;
			if (match.Success)
			{
				serverName = match.Result(ServerNameVariable);
			}

			return serverName;
		}

		/// <summary>
		/// Gets the database name found within the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to search for the database name.</param>
		/// <returns>The database name found within the specified connection string.</returns>
		private string GetDatabaseName(string connectionString)
		{
			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			Regex userIdRegex = new Regex(DatabaseNamePattern);
			Match match = userIdRegex.Match(connectionString);
			string databaseName = null;
			if (match.Success)
			{
				databaseName = match.Result(DatabaseNameVariable);
			}

			return databaseName;
		}

		/// <summary>
		/// Gets the user id found within the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string to search for the user id.</param>
		/// <returns>The user id found within the specified connection string.</returns>
		private string GetUserID(string connectionString)
		{
			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			Regex userIdRegex = new Regex(UserIDPattern);
			Match match = userIdRegex.Match(connectionString);
			Regex uidRegex = new Regex(UidPattern);
			Match matchUid = uidRegex.Match(connectionString);
			string userId = null;
			// When both forms are present, "User ID" takes precedence over "uid".
			if (match.Success)
			{
				userId = match.Result(UserIDNameVariable);
			}
			else if (matchUid.Success)
			{
				userId = matchUid.Result(UserIDNameVariable);
			}

			return userId;
		}

		/// <summary>
		/// Finds the provider within the specified connection string, if one exists.
		/// </summary>
		/// <param name="connectionString">The connection string to search within.</param>
		/// <returns>The provider found within the specified string, or null if none is found.</returns>
		private string GetProvider(string connectionString)
		{
			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			Regex providerRegex = new Regex(ProviderPattern);
			Match match = providerRegex.Match(connectionString);
			string provider = null;
			if (match.Success)
			{
				provider = match.Result(ProviderNameVariable);
			}

			return provider;
		}

		/// <summary>
		/// Searches within the specified connection string for any password information that is there.
		/// </summary>
		/// <param name="connectionString">The connection string which to search for the password.</param>
		/// <returns>Returns the password found within the connection string.</returns>
		private string GetUserPassword(string connectionString)
		{
			if (!connectionString.EndsWith(";"))
			{
				connectionString += ";";
			}

			Regex passwordRegex = new Regex(PasswordPattern);
			Match match = passwordRegex.Match(connectionString);
			Regex pwdRegex = new Regex(PwdPattern);
			Match matchPwd = pwdRegex.Match(connectionString);
			string password = null;
			// When both forms are present, "password" takes precedence over "pwd".
			if (match.Success)
			{
				password = match.Result(PasswordNameVariable);
			}
			else if (matchPwd.Success)
			{
				password = matchPwd.Result(PasswordNameVariable);
			}

			return password;
		}

		/// <summary>
		/// Escapes a string by doubling any single quotes inside the string and then surrounding the string with single quotes.
		/// </summary>
		private string EscapeStringWithSingleQuotes(string unescapedString)
		{
			// Null is returned unchanged, so a missing value produces an empty entry such as "User
			// ID=".
			if (unescapedString == null)
				return null;

			string escapedString = unescapedString.Replace("'", "''");
			escapedString = "'" + escapedString + "'";
			return escapedString;
		}
	}
}
