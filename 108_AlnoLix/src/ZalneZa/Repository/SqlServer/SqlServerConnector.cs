/*
 * Implements a SQL Server connector over one long-lived SqlConnection. Init opens the connection.
 * The public methods build a SqlCommand or SqlDataAdapter for inline SQL or stored procedures, and
 * every execution goes through RetrieveNoValue, RetrieveScalar or Retrieve. Those helpers log the
 * command and its parameters and attach the shared _transaction when one is open; otherwise they
 * rerun a command that fails with error 1205, up to three attempts with a pause between them.
 * Nearly every public method turns a SqlException into DWCoreDatabaseException and any other
 * exception into DWCoreException, and some turn deadlocks into DWCoreDeadlockInDatabaseException.
 * The command timeout is read from a settings row and cached until SetCommandTimeout marks it
 * stale. ListOfObjects fills _listUniques, which the save calls consult before retrying a
 * duplicate-key failure.
 */
namespace ZalneZa.Repository.SqlServer
{
  #region Using directives

  using System;
  using System.Collections;
  using System.Data;
  using System.Data.SqlClient;
  using System.Globalization;
  using System.Text;
  using System.Threading;
  using ZalneZa.Common;
  using ZalneZa.Common.Application;
  using ZalneZa.Repository;
  using AlnoLix.Global;
  using AlnoLix.ServerAPI;
  using AlnoLix.ServerAPI.Database;
  using AlnoLix.ServerAPI.Provider;
  using AlnoLix.Tools;
  using AlnoLix.Tools.Configuration;

  #endregion Using directives

  #region SqlServerConnector class

  /// <summary>
  /// Database Connection Class
  /// </summary>
  internal sealed class SqlServerConnector : IDatabaseConnector, AlnoLix.ServerAPI.Database.IDbTransaction, IDatabaseProtocol, IDatabaseCreateExtended, IImplementConnectionStringBuilder
  {
    #region Variable declaration

    /// <summary>
    /// Maximum number of deadlock retries
    /// </summary>
    private const int MaximumDeadLockRetry = 3;

    /// <summary>
    /// DeadLockDelay
    /// </summary>
    private const int DeadLockDelayInMSec = 200;

    /// <summary>
    /// The connection instance
    /// </summary>
    private SqlConnection _connection;

    /// <summary>
    /// stores the transaction
    /// </summary>
    private SqlTransaction _transaction;

    /// <summary>
    /// Seconds applied to every command. GetCommandTimeout loads it from a settings row and never
    /// lets it go below 0; it stays 0 until the first successful load. DbName and ServerName read
    /// this field directly instead of calling GetCommandTimeout, so they can see that initial 0.
    /// </summary>
    private int _commandTimeout;

    /// <summary>
    /// Nesting depth of CallSPtoString retries after a duplicate-key error on a unique-name type.
    /// It rises by one per nested retry and is capped at 100. The finally block resets it to 0 as
    /// each call unwinds.
    /// </summary>
    private int _countRecursionsCallSPtoString;
    /// <summary>
    /// Same retry depth counter as above, but for the DataTable overload of CallVoidSp, with the
    /// same cap of 100 and the same reset in finally.
    /// </summary>
    private int _countRecursionsCallVoidSp;
    /// <summary>
    /// Guards the reopen-and-retry path in GetCommandTimeout. Nothing in this class decrements it,
    /// so that path runs at most once for the life of an instance.
    /// </summary>
    private int _getCommandTimeoutRecursionCheck;

    /// <summary>
    /// Used as a set of object type short names: keys are added by ListOfObjects with null values
    /// and are never removed. CallSPtoString and CallVoidSp check membership before they retry a
    /// duplicate-key failure.
    /// </summary>
    private readonly Hashtable _listUniques = new Hashtable(30);

    /// <summary>
    /// Holds the culture given to Init or to the Culture property; no query in this class reads it.
    /// </summary>
    private string _culture = string.Empty;
    /// <summary>
    /// Normalised connection string. It is used to create the shared connection in Init and the
    /// separate short-lived connections opened by DbName and ServerName.
    /// </summary>
    private string _connectionString = string.Empty;

    /// <summary>
    ///   Sets if the CommandTimeout has to be changed
    /// </summary>
    private bool _commandTimeoutChanged = true;

    #endregion Variable declaration

    #region SqlServerConnection

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlServerConnector"/> class.
    /// </summary>
    /// <param name="connection">The connection.</param>
    public SqlServerConnector(string connection)
    {
      // Only normalises and stores the string through the builder's ToString(true). No
      // SqlConnection is created or opened until Init runs.
      _connectionString = ((SqlConnectionStringBuilder) GetConnectionStringBuilder(connection)).ToString(true);
    }

    #endregion SqlServerConnection

    #region IDatabaseConnector members

    #region Init

    /// <summary>
    /// Initializes the connection.
    /// </summary>
    /// <param name="culture">The culture.</param>
    public void Init(string culture)
    {
      // Stored before the connection attempt, so the culture is kept even when opening the
      // connection fails.
      _culture = culture;

      try
      {
        // The connection object is created once and reused. Close sets the field back to null, so
        // the next Init builds a new SqlConnection from the current _connectionString.
        if (_connection == null)
        {
          _connection = new SqlConnection(_connectionString);
        }

        // Only a Closed connection is opened, so calling Init again on an open connection just
        // updates the culture.
        if (_connection.State == ConnectionState.Closed)
        {
          _connection.Open();
        }
      }
      catch (SqlException sqlException)
      {
        var exceptionNumber = sqlException.Number;

        // Each known server error number at startup is mapped to its own exception type so callers
        // can tell these failures apart. For example, 18456 becomes
        // SqlServerWrongUsernamePasswordException. Any other number becomes a
        // DWCoreDatabaseException that wraps the original exception.
        switch (exceptionNumber)
        {
          case 4060:
            var databaseNotExistingException = new SqlServerDatabaseNotExistingException();
            throw databaseNotExistingException;
          case 17:
            var stoppedException = new SqlServerStoppedException();
            throw stoppedException;
          case 18452:
            var authenticationException = new SqlServerAuthenticationException();
            throw authenticationException;
          case 18456:
            var usernamePasswordException = new SqlServerWrongUsernamePasswordException();
            throw usernamePasswordException;
          case 17142:
            var pausedException = new SqlServerPausedException();
            throw pausedException;
          default:
            var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
            throw sqlServerDatabaseException;
        }
      }
      catch (Exception e)
      {
        // The exceptions thrown in the SqlException handler above do not reach this block, because
        // a catch block never catches what a sibling catch throws. Only non-SQL failures, such as
        // an InvalidOperationException from Open, get wrapped here.
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
    }

    #endregion Init

    #region GetProviderType

    /// <summary>
    /// Gets the type of the repository provider.
    /// </summary>
    /// <returns></returns>
    public DatabaseProviderType GetProviderType()
    {
      // Always reports SqlServer2000, whatever server the connection actually reaches.
      // GetProviderInformation uses this enum name as its fallback text.
      return DatabaseProviderType.SqlServer2000;
    }

    #endregion GetProviderType

    #region GetProviderInformation

    /// <summary>
    /// Returns Service Identification string.
    /// </summary>
    /// <returns></returns>
    public string GetProviderInformation()
    {
      // Starts from the enum name, so a null result from the @@version query still returns a
      // non-null string.
      string returnValue = GetProviderType().ToString();

      try
      {
        // Runs through RetrieveScalar, so the query joins an open transaction and gets deadlock
        // retries like other calls. It sets no CommandTimeout, so the SqlCommand default applies.
        using (var cmd = new SqlCommand("select @@version", _connection))
        {
          object retVal = RetrieveScalar(cmd);
          if (retVal != null)
          {
            returnValue = (string) retVal;
          }
        }
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }

      return returnValue;
    }

    #endregion GetProviderInformation

    #region GetDatabaseLanguage

    /// <summary>
    /// Gets the database language.
    /// </summary>
    /// <returns></returns>
    public CultureInfo GetDatabaseLanguage()
    {
      CultureInfo returnValue = null;
      // sp_helplanguage with @@LANGUAGE describes the session's current language. RunSql leaves
      // this text unchanged because it has no =' pattern and no NOLOCK placeholder.
      using (DataTable table = RunSql("sp_helplanguage @@LANGUAGE"))
      {
        // Anything other than exactly one row with an lcid column leaves the result null, so
        // callers must handle a null CultureInfo.
        if (table != null && table.Rows.Count == 1 && table.Columns.Contains("lcid"))
        {
          var lcid = Convert.ToInt32(table.Rows[0]["lcid"]);
          // Convert.ToInt32 throws InvalidCastException on a DBNull lcid, and that exception
          // leaves this method unwrapped because there is no handler here.
          returnValue = new CultureInfo(lcid);
        }
      }

      return returnValue;
    }

    #endregion GetDatabaseLanguage

    #region Close

    /// <summary>
    /// Closes this instance.
    /// </summary>
    public void Close()
    {
      if (_connection != null)
      {
        if ((_connection.State & ConnectionState.Open) == ConnectionState.Open)
        {
          // Any open transaction is rolled back before the connection closes, so uncommitted work
          // is discarded explicitly. RollbackTransaction relies on Connected, which holds inside
          // this branch.
          RollbackTransaction();

          try
          {
            // An InvalidOperationException from Close or Dispose is swallowed, so teardown always
            // reaches the null assignment below.
            _connection.Close();
            _connection.Dispose();
          }
          catch (InvalidOperationException)
          {
            //Provider is not closed, try the next
          }
        }

        // The field is cleared even when the connection was not open, so the next Init always
        // creates a fresh SqlConnection.
        _connection = null;
      }
    }

    #endregion Close

    #region Connected

    /// <summary>
    /// Determines whether this instance is connected.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if this instance is connected; otherwise, <c>false</c>.
    /// </returns>
    public bool Connected()
    {
      // ConnectionState is a flags enum, so the bit test also accepts combined states such as Open
      // with Executing. A null connection counts as not connected.
      return _connection != null && (_connection.State & ConnectionState.Open) == ConnectionState.Open;
    }

    /// <summary>
    /// Gets or sets the connection string.
    /// </summary>
    /// <value>
    /// The connection string.
    /// </value>
    public string ConnectionString
    {
      // The getter hands the stored string to ae.Encrypt instead of returning it as stored.
      get { return ae.Encrypt(_connectionString); }
      // The setter normalises the value through the builder in the same way as the constructor. A
      // connection that is already open keeps the string it was created with until Close and Init
      // build a new one.
      set { _connectionString = ((SqlConnectionStringBuilder) GetConnectionStringBuilder(value)).ToString(true); }
    }

    /// <summary>
    /// Gets the no lock hint.
    /// </summary>
    /// <value>
    /// The no lock hint.
    /// </value>
    public string NoLockHint
    {
      // The spaces on both sides stop the hint from fusing with the words around the #NOLOCKHINT#
      // placeholder. For example, FROM sObjSetting #NOLOCKHINT# WHERE becomes FROM sObjSetting
      // with(NOLOCK)  WHERE.
      get { return " with(NOLOCK) "; }
    }

    /// <summary>
    /// Gets the db date.
    /// </summary>
    /// <returns></returns>
    public DateTime GetDbDate()
    {
      // Failures surface as exceptions wrapped by RunSqlScalar. Only a null scalar falls back to
      // the local machine's UTC clock below.
      object result = RunSqlScalar("select GETUTCDATE()");
      if (result != null)
      {
        // GETUTCDATE gives the server's UTC time, so both paths return UTC and callers can compare
        // the result with DateTime.UtcNow.
        return (DateTime) result;
      }

      return DateTime.UtcNow;
    }

    /// <summary>
    /// Gets or sets the culture.
    /// </summary>
    /// <value>
    /// The culture.
    /// </value>
    public string Culture
    {
      get { return _culture; }
      set { _culture = value; }
    }

    #endregion Connected

    #region DbName

    /// <summary>
    /// Db name
    /// </summary>
    public string DbName()
    {
      // The check only confirms that the shared connection is open; the query itself runs on its
      // own connection below.
      if (((IDatabaseConnector) this).Connected())
      {
        string dbname;
        // This query runs on a separate connection, so it is never enlisted in _transaction and
        // skips the logging and deadlock retry of the Retrieve helpers.
        using (SqlConnection connection = new SqlConnection(_connectionString))
        {
          connection.Open();

          using (var cmd = new SqlCommand("select db_name()", connection))
          {
            // Uses the cached field directly. Until GetCommandTimeout has loaded a value it is 0,
            // which ADO.NET treats as no time limit.
            cmd.CommandTimeout = _commandTimeout;
            dbname = (string) cmd.ExecuteScalar();
            dbname = dbname.Trim();
          }

          connection.Close();
        }

        return dbname;
      }

      return string.Empty;
    }

    #endregion DbName

    #region ServerName

    /// <summary>
    /// Server name
    /// </summary>
    public string ServerName()
    {
      if (((IDatabaseConnector) this).Connected())
      {
        string serverName;
        using (SqlConnection connection = new SqlConnection(_connectionString))
        {
          connection.Open();

          // CONVERT gives a plain varchar result, which the string cast below expects; Trim then
          // removes surrounding blanks.
          using (var cmd = new SqlCommand("select CONVERT(varchar(200), serverproperty('ServerName'))", connection))
          {
            cmd.CommandTimeout = _commandTimeout;
            serverName = (string) cmd.ExecuteScalar();
            serverName = serverName.Trim();
          }

          connection.Close();
        }

        return serverName;
      }

      return string.Empty;
    }

    #endregion ServerName

    #region ReConnect

    /// <summary>
    /// Reconnects this instance.
    /// </summary>
    /// <returns></returns>
    public bool ReConnect()
    {
      try
      {
        // Requires Init to have created _connection first. On a null field the resulting
        // NullReferenceException is wrapped as DWCoreException by the general handler.
        if (_connection.State == ConnectionState.Closed)
        {
          _connection.Open();
        }

        // Reports the state after the open attempt rather than assuming that Open succeeded.
        return ((IDatabaseConnector) this).Connected();
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
    }

    #endregion ReConnect

    #region RegisterApplicationInternalUser

    /// <summary>
    /// Registers the application internal user.
    /// </summary>
    /// <param name="internalUserId">The internal user id.</param>
    /// <param name="applicationIDs">The application I ds.</param>
    public void RegisterApplicationInternalUser(Guid internalUserId, Guid[] applicationIDs)
    {
      var applications = new StringBuilder();
      // Builds a comma-separated list of upper-cased ids with no spaces. Two ids A and B give A,B,
      // and an empty array gives an empty string, sent as N''.
      for (int i = 0; i < applicationIDs.Length; i++)
      {
        if (i != 0)
        {
          applications.Append(",");
        }

        applications.Append(applicationIDs[i].ToString().ToUpper());
      }

      // The whole call is inline text. The user id appears in Guid.ToString's default lower-case
      // form, while the application ids were upper-cased above.
      var sql = "sfSetRegAppUser N'" + internalUserId.ToString() + "',N'" + applications + "'";
      var cmd = new SqlCommand(sql, _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        // RetrieveNoValue attaches _transaction when one is open; without one, it retries
        // deadlocks before the handlers below see the error.
        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
    }

    #endregion RegisterApplicationInternalUser

    #region RegisterInternalUser

    /// <summary>
    /// Registers the internal user.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="authobjs">The authobjs.</param>
    /// <param name="newObjectId">The new object id.</param>
    /// <param name="authProviderType">The authentication provider type.</param>
    /// <returns></returns>
    public Guid RegisterInternalUser(string userName, string authobjs, Guid newObjectId, Guid authProviderType)
    {
      try
      {
        // Lists longer than 4000 characters go through the parameterised sfGetInternalUserID4,
        // which sends them as NText; lists of 4000 characters or fewer are embedded inline in an
        // sfGetInternalUserID3 call. A null authobjs fails here when its Length is read, and that
        // NullReferenceException is not caught.
        if (authobjs.Length > 4000)
        {
          return RegisterInternalUserHelper(userName, authobjs, newObjectId, authProviderType);
        }

        // Both text values pass through AdjustSqlString, so single quotes in them are doubled. The
        // two Guids are embedded in their default lower-case form.
        var sql = "sfGetInternalUserID3 N'" + AdjustSqlString(userName) + "',N'" + AdjustSqlString(authobjs) + "',N'" + newObjectId + "',N'" + authProviderType + "'";
        return RegisterInternalUserHelper(sql);
      }
      catch (SqlException sqlException)
      {
        // Both helpers rethrow error 2812 unchanged, so it arrives here as a raw SqlException. The
        // registration is then repeated inline against sfGetInternalUserID2, which takes no
        // provider type. Every other error reaches the caller already wrapped by the helpers.
        if (sqlException.Number == 2812)
        {
          var sql = "sfGetInternalUserID2 N'" + AdjustSqlString(userName) + "',N'" + AdjustSqlString(authobjs) + "',N'" + newObjectId + "'";
          // If this fallback also fails with 2812, that raw SqlException leaves the method,
          // because it is thrown from inside the catch block.
          return RegisterInternalUserHelper(sql);
        }

        throw;
      }
    }

    /// <summary>
    /// Registers the internal user helper.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="authobjs">The authobjs.</param>
    /// <param name="newObjectId">The new object id.</param>
    /// <param name="authProviderType">The authentication provider type.</param>
    /// <returns></returns>
    private Guid RegisterInternalUserHelper(string userName, string authobjs, Guid newObjectId, Guid authProviderType)
    {
      // Stored procedure form with typed parameters, used for authorization lists too long to
      // embed inline. The Guid parameters are sent as upper-case 36-character strings.
      var cmd = new SqlCommand("sfGetInternalUserID4", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.CommandType = CommandType.StoredProcedure;
      SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.NVarChar, 255);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = userName;

      // NText carries the full list whatever its length, unlike the inline text path.
      sqlParam = cmd.Parameters.Add("@sAuthObj", SqlDbType.NText);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = authobjs;

      sqlParam = cmd.Parameters.Add("@sNewID", SqlDbType.Char, 36);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = newObjectId.ToString().ToUpper();

      sqlParam = cmd.Parameters.Add("@sSSOType", SqlDbType.Char, 36);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = authProviderType.ToString().ToUpper();

      try
      {
        // The procedure must return a uniqueidentifier scalar. A null scalar makes the unboxing
        // cast throw NullReferenceException, which the general handler wraps as DWCoreException.
        return (Guid) RetrieveScalar(cmd);
      }
      catch (SqlException sqlException)
      {
        //sfGetInternalUserID still focuses on SSO user so the caller function could choose whether to reconstruct sql if SSO user already exists
        if (sqlException.Number == 2812)
        {
          // RegisterInternalUser catches exactly this number and retries with
          // sfGetInternalUserID2, so it must not be wrapped here.
          throw;
        }

        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        // The command is disposed on every path, including the raw rethrow above.
        cmd.Dispose();
      }
    }

    /// <summary>
    /// Runs a complete inline call built by RegisterInternalUser. Error handling matches the
    /// parameterised overload, so 2812 also leaves this method unwrapped.
    /// </summary>
    private Guid RegisterInternalUserHelper(string sql)
    {
      var cmd = new SqlCommand(sql, _connection);
      cmd.CommandTimeout = GetCommandTimeout();

      try
      {
        return (Guid) RetrieveScalar(cmd);
      }
      catch (SqlException sqlException)
      {
        //sfGetInternalUserID still focuses on SSO user so the caller function could choose whether to reconstruct sql if SSO user already exists
        if (sqlException.Number == 2812)
        {
          throw;
        }

        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion RegisterInternalUser

    #region RegisterOfficialUser

    /// <summary>
    /// Registers the official user.
    /// </summary>
    /// <param name="identifier">The identifier.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="newObjectId">The new object id.</param>
    /// <param name="authObjType">Type of the authentication obj.</param>
    /// <param name="authObjName">Name of the authentication obj.</param>
    /// <param name="ssoType">Type of the SSO.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public Guid RegisterOfficialUser(string identifier, string userName, Guid newObjectId, Guid authObjType, string authObjName, Guid ssoType, string userId)
    {
      // All text inputs pass through AdjustSqlString, and the three Guids appear in their default
      // lower-case form. The argument order in the text is identifier, user name, auth object
      // type, user id, new object id, SSO type, auth object name, which differs from the method's
      // parameter order.
      var sql = "sfGetOfficialUserIDWithType N'" + AdjustSqlString(identifier) + "',N'" + AdjustSqlString(userName) + "',N'" +
                authObjType + "',N'" + AdjustSqlString(userId) + "',N'" + newObjectId + "',N'" + ssoType + "',N'" + AdjustSqlString(authObjName) + "'";

      var cmd = new SqlCommand(sql, _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        // The scalar must be a uniqueidentifier; any other value fails the cast and is wrapped as
        // DWCoreException.
        return (Guid) RetrieveScalar(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion RegisterOfficialUser

    #region RegisterInternalAuthorizationObject

    /// <summary>
    /// Registers an authorization object
    /// </summary>
    /// <param name="id">Id of the new auth object</param>
    /// <param name="authObjs">Ids of parent authorization objects in json format</param>
    /// <param name="authProviderType">Type of the authentication provider</param>
    /// <returns>New object Id</returns>
    public Guid RegisterInternalAuthorizationObject(Guid id, string authObjs, Guid authProviderType)
    {
      // Reuses internal-user registration, with the id's string form as the user name and the id
      // itself as the new object id. Long lists and the 2812 fallback therefore behave exactly as
      // for users.
      return ((IDatabaseConnector) this).RegisterInternalUser(id.ToString(), authObjs, id, authProviderType);
    }

    #endregion RegisterInternalAuthorizationObject

    #region RegisterInternalSsoUser

    /// <summary>
    /// Registers the internal SSO user.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="authobjIDs">The authobj I ds.</param>
    /// <param name="newObjectId">The new object id.</param>
    public Guid RegisterInternalSsoUser(string userName, string authobjIDs, Guid newObjectId)
    {
      var result = Guid.Empty;
      // noError records whether the parameterised path produced the result. While it is false, the
      // inline procedure runs below.
      var noError = false;

      // Only lists longer than 4000 characters try sfSetInternalSsoUserID3 first. If that fails
      // with error 2812, the code falls through to the inline call with the full list.
      if (authobjIDs.Length > 4000)
      {
        try
        {
          result = RegisterInternalSsoUserHelper(userName, authobjIDs, newObjectId);
          noError = true;
        }
        catch (SqlException sqlException)
        {
          if (sqlException.Number != 2812)
          {
            throw;
          }
        }
      }

      if (!noError)
      {
        // Inline call used for short lists and as the fallback. Text values get their quotes
        // doubled, and the Guid is in its default lower-case form.
        var sql = "sfSetInternalSsoUserID2 N'" + AdjustSqlString(userName) + "',N'" + AdjustSqlString(authobjIDs) + "',N'" +
                  newObjectId + "'";

        var cmd = new SqlCommand(sql, _connection);
        cmd.CommandTimeout = GetCommandTimeout();
        try
        {
          result = (Guid) RetrieveScalar(cmd);
        }
        catch (SqlException sqlException)
        {
          var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
          throw sqlServerDatabaseException;
        }
        catch (Exception e)
        {
          var dwCoreException = new DWCoreException(e.Message, e);
          throw dwCoreException;
        }
        finally
        {
          cmd.Dispose();
        }
      }

      return result;
    }

    /// <summary>
    /// Parameterised counterpart of the inline SSO call, used for long lists. Like the
    /// internal-user helper, it lets error 2812 out unwrapped so RegisterInternalSsoUser can fall
    /// back.
    /// </summary>
    private Guid RegisterInternalSsoUserHelper(string userName, string authObjIDs, Guid newObjectId)
    {
      var cmd = new SqlCommand("sfSetInternalSsoUserID3", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.CommandType = CommandType.StoredProcedure;
      SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.NVarChar, 255);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = userName;

      sqlParam = cmd.Parameters.Add("@sAuthObjID", SqlDbType.NText);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = authObjIDs;

      sqlParam = cmd.Parameters.Add("@sNewID", SqlDbType.Char, 36);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = newObjectId.ToString().ToUpper();

      try
      {
        return (Guid) RetrieveScalar(cmd);
      }
      catch (SqlException sqlException)
      {
        if (sqlException.Number == 2812)
        {
          throw;
        }

        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion RegisterInternalSsoUser

    #region ListOfObjects

    /// <summary>
    /// Lists of objects.
    /// </summary>
    /// <param name="objectVersion">The object version.</param>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public DataTable ListOfObjects(string objectVersion, EInititializeType type)
    {
      // Stays null when any step fails, because the catch below swallows every exception; callers
      // must expect a null table.
      DataTable table = null;

      try
      {
        // RunSql rewrites ='1' to =N'1' before this query runs.
        var sql = "select sObjType.ShortName from sObjType with(NOLOCK) where (sObjType.CreateUniqueName='1')";

        using (DataTable unq = RunSql(sql))
        {
          for (var i = 0; i < unq.Rows.Count; i++)
          {
            var shortname = unq.Rows[i][0].ToString();
            // The key check avoids the ArgumentException that Hashtable.Add throws on a duplicate
            // key. Names are only added, so the set keeps growing across calls.
            if (!_listUniques.ContainsKey(shortname))
            {
              _listUniques.Add(shortname, null);
            }
          }
        }

        // The initialise type picks the second query. A type not listed leaves sql holding the
        // unique-name query, so that query runs again and its one-column result is returned.
        switch (type)
        {
          case EInititializeType.DataReadWrite:
            // The version string is escaped by AdjustSqlString, and RunSql then turns the quoted
            // literal after = into an N literal.
            sql = "select sObjType.ShortName,sObjType.Name from sObjType with(NOLOCK),sVerObjType with(NOLOCK),sVersion with(NOLOCK) " +
                  "where (sVersion.Version='" + AdjustSqlString(objectVersion) + "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) " +
                  "order by sObjType.Name";
            break;
          case EInititializeType.SsoReadOnly:
            // Like the read-write query, but only object types whose subsystem is named SSO,
            // Security or Internal are kept.
            sql = "select sObjType.ShortName,sObjType.Name from sObjType with(NOLOCK),sVerObjType with(NOLOCK),sVersion with(NOLOCK),sSubsystem with(NOLOCK) " +
                  "where (sVersion.Version='" + AdjustSqlString(objectVersion) +
                  "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) and (sObjType.IDSubsystem = sSubsystem.IDSubsystem) and " +
                  "(sSubsystem.Name in ('SSO','Security','Internal'))" +
                  "order by sObjType.Name";
            break;
          case EInititializeType.AdminReadOnly:
            // The condition 1=0 returns the same two columns with no rows, so the caller gets an
            // empty table of the same shape.
            sql = "select sObjType.ShortName,sObjType.Name from sObjType with(NOLOCK) where (1=0)";
            break;
        }

        table = RunSql(sql);
      }
      catch (Exception)
      {
      }

      return table;
    }

    #endregion ListOfObjects

    #region RunSql

    /// <summary>
    /// Run Sql
    /// </summary>
    /// <param name="sql">Sql Query</param>
    /// <returns></returns>
    public DataTable RunSql(string sql)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Turns string literals after = into Unicode literals: x='a', x= 'a' and x=  'a' all
        // become x=N'a'. Literals after other operators, such as LIKE 'a' or IN ('a'), and those
        // after three or more spaces are left unchanged.
        string realSql = sql.Replace("='", "=N'");
        realSql = realSql.Replace("= '", "=N'");
        realSql = realSql.Replace("=  '", "=N'");
        // The placeholder is replaced after the literal rewriting, so the hint text itself is
        // never touched by it.
        realSql = realSql.Replace("#NOLOCKHINT#", ((IDatabaseConnector) this).NoLockHint);
        adapter.SelectCommand = new SqlCommand(realSql, _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        // The table is passed by ref because Retrieve may replace it with a fresh instance on a
        // retry. The returned table belongs to the caller, while the adapter is disposed in
        // finally.
        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion RunSql

    #region RunSqlScalar

    /// <summary>
    /// Run sql which returns scalar value
    /// </summary>
    /// <param name="sql">Sql Query</param>
    /// <returns></returns>
    public object RunSqlScalar(string sql)
    {
      // Unlike RunSql and RunSqlVoid, only the placeholder is replaced here; literals keep
      // whatever prefix the caller wrote.
      string realSql = sql.Replace("#NOLOCKHINT#", ((IDatabaseConnector) this).NoLockHint);

      try
      {
        using (var cmd = new SqlCommand(realSql, _connection))
        {
          cmd.CommandTimeout = GetCommandTimeout();
          return RetrieveScalar(cmd);
        }
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
    }

    #endregion RunSqlScalar

    #region RunSqlVoid

    /// <summary>
    /// Run Sql without parameter
    /// </summary>
    /// <param name="sql">Sql Query</param>
    public void RunSqlVoid(string sql)
    {
      // Same literal rewriting and placeholder substitution as RunSql, applied to statements that
      // return nothing.
      string realSql = sql.Replace("='", "=N'");
      realSql = realSql.Replace("= '", "=N'");
      realSql = realSql.Replace("=  '", "=N'");
      realSql = realSql.Replace("#NOLOCKHINT#", ((IDatabaseConnector) this).NoLockHint);
      // The command is owned here and disposed in finally whatever the outcome.
      var cmd = new SqlCommand(realSql, _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion RunSqlVoid

    #region InsertCultureInfos

    /// <summary>
    /// Inserts the culture infos.
    /// </summary>
    public void InsertCultureInfos()
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Reads through a plain adapter instead of Retrieve, so there is no logging or deadlock
        // retry, and the transaction is attached by hand below.
        adapter.SelectCommand = new SqlCommand("SELECT * FROM sCulture with(NOLOCK)", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        // ADO.NET refuses to run a command on a connection with a pending local transaction unless
        // the command carries that transaction.
        if (_transaction != null)
        {
          adapter.SelectCommand.Transaction = _transaction;
        }

        // we don't need a command builder, but is required by adapter for update
        adapter.Fill(table);

        // Rows are seeded only into an empty table; if even one row already exists, nothing is
        // inserted.
        if (table.Rows.Count > 0)
        {
          return;
        }

        // DWCultureInfo.InsertCultureInfos adds rows to the in-memory table passed by ref; Update
        // below writes them to the database.
        DWCultureInfo.InsertCultureInfos(ref table);
        // Constructing the builder registers it on the adapter, which lets Update derive INSERT
        // statements from the SELECT * query; the local variable itself is never read.
        var culture = new SqlCommandBuilder(adapter);
        adapter.Update(table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
        // The table is disposed here because only the database side effect matters to callers.
        table.Dispose();
      }
    }

    #endregion InsertCultureInfos

    #region CallSPtoDataTable

    /// <summary>
    /// Calls the PSP to data table.
    /// </summary>
    /// <param name="storProcName">Name of the stor proc.</param>
    /// <param name="userId">The user id.</param>
    /// <param name="parameter">The parameter.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallSPtoDataTable(string storProcName, string userId, ref SpParameter parameter)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // The procedure name comes from the caller. The parameters below depend on parameter.Type,
        // and @sUser is always added last.
        adapter.SelectCommand = new SqlCommand(storProcName, _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();

        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam;

        // A type not listed adds no specific parameters, so only @sUser is sent.
        switch (parameter.Type)
        {
          case StoredProcedureType.SelectId:
            spParam = adapter.SelectCommand.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            // ObjectId is sent as given, without the upper-casing applied to ids in the permission
            // calls.
            spParam.Value = parameter.ObjectId;

            spParam = adapter.SelectCommand.Parameters.Add("@bWithLazyFields", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.LazyLoad;

            break;

          case StoredProcedureType.SelectExtended:
          case StoredProcedureType.SelectHistoryIDs:
            spParam = adapter.SelectCommand.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            break;

          case StoredProcedureType.SelectHistory:
          case StoredProcedureType.SelectExtendedHistory:
            spParam = adapter.SelectCommand.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            spParam = adapter.SelectCommand.Parameters.Add("@iVersion", SqlDbType.Int);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.HistoryId;

            break;

          case StoredProcedureType.SelectWhere:
            // Quoted literals after = and as the first argument of Upper or Lower, in these exact
            // spellings, become N literals. For example, Name='a' and Upper('b') becomes Name=N'a'
            // and Upper(N'b'). The result then has the NOLOCK placeholder replaced and is sent as
            // @Querydef.
            string querydef = parameter.WhereClause.Replace("='", "=N'");
            querydef = querydef.Replace("= '", "=N'");
            querydef = querydef.Replace("=  '", "=N'");
            querydef = querydef.Replace("Upper('", "Upper(N'");
            querydef = querydef.Replace("UPPER('", "UPPER(N'");
            querydef = querydef.Replace("Lower('", "Lower(N'");
            querydef = querydef.Replace("LOWER('", "LOWER(N'");
            querydef = querydef.Replace("#NOLOCKHINT#", ((IDatabaseConnector) this).NoLockHint);
            // No size is declared, so ADO.NET sizes the parameter from the string it carries.
            spParam = adapter.SelectCommand.Parameters.Add("@Querydef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = querydef;

            spParam = adapter.SelectCommand.Parameters.Add("@Orderdef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.OrderDefinition;

            spParam = adapter.SelectCommand.Parameters.Add("@bWithLazyFields", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.LazyLoad;

            spParam = adapter.SelectCommand.Parameters.Add("@bDeleted", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Deleted;

            break;
        }

        spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId;

        // Outside a transaction, Retrieve has already made up to three attempts on a deadlock
        // before any exception arrives here.
        Retrieve(ref adapter, ref table);
      }

      catch (SqlException sqlException)
      {
        // Every error in the collection is checked, not just the first. A deadlock reported among
        // other messages therefore still becomes DWCoreDeadlockInDatabaseException, which callers
        // can catch to retry the load.
        foreach (SqlError error in sqlException.Errors)
        {
          if (error.Number == 1205)
          {
            //deadlock in the database, retry the load
            throw new DWCoreDeadlockInDatabaseException(sqlException);
          }
        }

        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallSPtoDataTable

    #region CallPermissionstoDataTable

    /// <summary>
    /// Calls the permissions to data table.
    /// </summary>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallPermissionstoDataTable(string permissionTypeId, string userId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Lists permissions of one type for a user through sfGetPermissions. The result set is
        // returned as it comes, and the caller owns the table.
        adapter.SelectCommand = new SqlCommand("sfGetPermissions", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        // Ids are upper-cased before being sent as Char(36), the same form CreateSqlCommand
        // produces for Guid columns.
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallPermissionstoDataTable

    #region CallHasPermission

    /// <summary>
    /// Calls the has permission.
    /// </summary>
    /// <param name="permissionId">The permission id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    ///   <c>true</c> if the user has the permission, otherwise <c>false</c>.
    /// </returns>
    public bool CallHasPermission(string permissionId, string userId)
    {
      var cmd = new SqlCommand("sfHasPermission", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        // The ReturnValue parameter receives the procedure's integer RETURN status. Its name
        // RetVal is also what ProtocolCommandRetVal looks for when logging the result.
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.Int);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sPermission", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = permissionId.ToUpper();

        RetrieveNoValue(cmd);
        // The value is read only after RetrieveNoValue has run. Convert.ToBoolean maps 0 to false
        // and any other integer to true.
        return Convert.ToBoolean(retVal.Value);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallHasPermission

    #region  CallIsCosAdminSet

    /// <summary>
    /// Calls if the cos admin set.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if the user has the permission, otherwise <c>false</c>.
    /// </returns>
    public bool CallIsCosAdminSet()
    {
      // Takes no inputs; only the RETURN status of sfCOSPermSet is read and converted to a bool in
      // the same way as in CallHasPermission.
      var cmd = new SqlCommand("sfCOSPermSet", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter sqlParam = cmd.Parameters.Add("RetVal", SqlDbType.Int);
        sqlParam.Direction = ParameterDirection.ReturnValue;

        RetrieveNoValue(cmd);
        return Convert.ToBoolean(sqlParam.Value);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallIsCosAdminSet

    #region  CallSsoPermissionstoDataTable

    /// <summary>
    /// Calls the sso permissions to data table.
    /// </summary>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallSsoPermissionstoDataTable(string userId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // SSO permission listing needs only the user id; like the other listing calls, it returns
        // the procedure's result set unchanged.
        adapter.SelectCommand = new SqlCommand("sfGetSsoPermissions", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallSsoPermissionstoDataTable

    #region CallHasSsoPermission

    /// <summary>
    /// Calls the sso has permission.
    /// </summary>
    /// <param name="permissionId">The permission id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    ///   <c>true</c> if the user has the permission, otherwise <c>false</c>.
    /// </returns>
    public bool CallHasSsoPermission(string permissionId, string userId)
    {
      // Same RETURN-status pattern as CallHasPermission, against sfHasSsoPermission.
      var cmd = new SqlCommand("sfHasSsoPermission", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.Int);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sPermission", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = permissionId.ToUpper();

        RetrieveNoValue(cmd);
        return Convert.ToBoolean(retVal.Value);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallHasSsoPermission

    #region CallModelPermissionstoDataTable

    /// <summary>
    /// Calls the model permissions to data table.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallModelPermissionstoDataTable(string modelId, string permissionTypeId, string userId, string actorId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // The parameters are added in the order user, actor, model, permission type. SqlClient
        // binds stored procedure parameters by name, so this order need not match the procedure's
        // declaration.
        adapter.SelectCommand = new SqlCommand("sfGetModelPermissions", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sActor", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = actorId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sModel", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = modelId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallModelPermissionstoDataTable

    #region CallModelRolePermissionstoDataTable

    /// <summary>
    /// Calls the model role permissions to data table.
    /// </summary>
    /// <param name="roleId">The role id.</param>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallModelRolePermissionstoDataTable(string roleId, string permissionTypeId, string userId, bool whatIf)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Adds a role and a @sWhatIf bit to the model permission lookup. The bit is passed through
        // unchanged for the procedure to act on.
        adapter.SelectCommand = new SqlCommand("sfGetModelRolePerms", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sRole", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = roleId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sWhatIf", SqlDbType.Bit);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = whatIf;

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallModelRolePermissionstoDataTable

    #region CallModelRolestoDataTable

    /// <summary>
    /// Calls the model roles to data table.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallModelRolestoDataTable(string modelId, string userId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Lists the roles of one model for a user; both ids are upper-cased like everywhere else
        // in the permission calls.
        adapter.SelectCommand = new SqlCommand("sfGetModelRoles", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sModel", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = modelId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallModelRolestoDataTable

    #region CallHasModelPermission

    /// <summary>
    /// Calls the has model permission.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    /// <param name="permissionId">The permission id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    ///   <c>true</c> if the user has the permission, otherwise <c>false</c>.
    /// </returns>
    public bool CallHasModelPermission(string modelId, string permissionId, string userId)
    {
      // Same RETURN-status pattern as CallHasPermission, with the model id as an extra Char(36)
      // parameter.
      var cmd = new SqlCommand("sfHasModelPermission", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.Int);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sModel", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = modelId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sPermission", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = permissionId.ToUpper();

        RetrieveNoValue(cmd);
        return Convert.ToBoolean(retVal.Value);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallHasModelPermission

    #region CallReportPermissionstoDataTable

    /// <summary>
    /// Calls the report permissions to data table.
    /// </summary>
    /// <param name="reportId">The report id.</param>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallReportPermissionstoDataTable(string reportId, string permissionTypeId, string userId, string actorId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Report counterpart of CallModelPermissionstoDataTable, with the same user, actor and
        // permission type parameters and the report id as @sReport.
        adapter.SelectCommand = new SqlCommand("sfGetReportPermissions", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sActor", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = actorId.ToUpper();


        spParam = adapter.SelectCommand.Parameters.Add("@sReport", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = reportId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallReportPermissionstoDataTable

    #region CallReportRolePermissionstoDataTable

    /// <summary>
    /// Calls the report role permissions to data table.
    /// </summary>
    /// <param name="reportId">The report id.</param>
    /// <param name="roleId">The role id.</param>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallReportRolePermissionstoDataTable(string reportId, string roleId, string permissionTypeId, string userId, bool whatIf)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Report counterpart of the model role lookup, with report, role and permission type ids
        // plus the @sWhatIf bit.
        adapter.SelectCommand = new SqlCommand("sfGetReportRolePerms", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sRole", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = roleId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sReport", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = reportId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sWhatIf", SqlDbType.Bit);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = whatIf;

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallReportRolePermissionstoDataTable

    #region CallHasReportPermission

    /// <summary>
    /// Calls the has report permission.
    /// </summary>
    /// <param name="reportId">The report id.</param>
    /// <param name="permissionId">The permission id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    ///   <c>true</c> if the user has the permission, otherwise <c>false</c>.
    /// </returns>
    public bool CallHasReportPermission(string reportId, string permissionId, string userId)
    {
      // Same RETURN-status pattern as CallHasPermission, with the report id as an extra Char(36)
      // parameter.
      var cmd = new SqlCommand("sfHasReportPermission", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.Int);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sReport", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = reportId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sPermission", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = permissionId.ToUpper();

        RetrieveNoValue(cmd);
        return Convert.ToBoolean(retVal.Value);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallHasReportPermission

    #region CallDashboardPermissionstoDataTable

    /// <summary>
    /// Calls the dashboard permissions to data table.
    /// </summary>
    /// <param name="dashboardId">The dashboard id.</param>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallDashboardPermissionstoDataTable(string dashboardId, string permissionTypeId, string userId, string actorId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Dashboard counterpart of the model and report permission listings, calling
        // sfGetDashbPermissions with the dashboard id as @sDashboard.
        adapter.SelectCommand = new SqlCommand("sfGetDashbPermissions", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sActor", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = actorId.ToUpper();


        spParam = adapter.SelectCommand.Parameters.Add("@sDashboard", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = dashboardId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallDashboardPermissionstoDataTable

    #region CallDashboardRolePermissionstoDataTable

    /// <summary>
    /// Calls the dashboard role permissions to data table.
    /// </summary>
    /// <param name="dashboardId">The dashboard id.</param>
    /// <param name="roleId">The role id.</param>
    /// <param name="permissionTypeId">The permission type id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// DataTable
    /// </returns>
    public DataTable CallDashboardRolePermissionstoDataTable(string dashboardId, string roleId, string permissionTypeId, string userId, bool whatIf)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Dashboard counterpart of the role permission lookups, with the same @sWhatIf bit.
        adapter.SelectCommand = new SqlCommand("sfGetDashbRolePerms", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sRole", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = roleId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sDashboard", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = dashboardId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sPermissionType", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = permissionTypeId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sWhatIf", SqlDbType.Bit);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = whatIf;

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallDashboardRolePermissionstoDataTable

    #region CallHasDashboardPermission

    /// <summary>
    /// Calls the has dashboard permission.
    /// </summary>
    /// <param name="dashboardId">The dashboard id.</param>
    /// <param name="permissionId">The permission id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    ///   <c>true</c> if the user has the permission, otherwise <c>false</c>.
    /// </returns>
    public bool CallHasDashboardPermission(string dashboardId, string permissionId, string userId)
    {
      // Same RETURN-status pattern as CallHasPermission, with the dashboard id as an extra
      // Char(36) parameter.
      var cmd = new SqlCommand("sfHasDashboardPermission", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.Int);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sDashboard", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = dashboardId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sPermission", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = permissionId.ToUpper();

        RetrieveNoValue(cmd);
        return Convert.ToBoolean(retVal.Value);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallHasDashboardPermission

    #region CallGetModelSetting

    /// <summary>
    /// Calls the get model setting.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    /// <param name="settingId">The setting id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetModelSetting(string modelId, string settingId, string userId)
    {
      var cmd = new SqlCommand("sfGetModelSetting", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        // The return slot is declared NVarChar and read back through ToString after execution, so
        // the caller receives the string form of whatever the procedure returns.
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.NVarChar);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sModel", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = modelId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sSetting", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = settingId.ToUpper();

        RetrieveNoValue(cmd);
        return retVal.Value.ToString();
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallGetModelSetting

    #region CallGetReportSetting

    /// <summary>
    /// Calls the get report setting.
    /// </summary>
    /// <param name="reportId">The report id.</param>
    /// <param name="settingId">The setting id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetReportSetting(string reportId, string settingId, string userId)
    {
      var cmd = new SqlCommand("sfGetReportSetting", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        // Mirrors CallGetModelSetting for reports, with the report id as @sReport.
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.NVarChar);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sReport", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = reportId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sSetting", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = settingId.ToUpper();

        RetrieveNoValue(cmd);
        return retVal.Value.ToString();
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallGetReportSetting

    #region CallGetProjectDataSourceSetting

    /// <summary>
    /// Calls the get project data source setting.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    /// <param name="dataSourceId">The data source id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetProjectDataSourceSetting(string dataSourceId, string modelId, string userId)
    {
      // The first argument is the data source id, sent as @sDSAlias, and the second is the model
      // id, sent as @sModel. All three ids are upper-cased.
      var cmd = new SqlCommand("sfGetProjectDsSetting", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        // Unlike the model and report settings, this return slot is declared VarChar rather than
        // NVarChar.
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.VarChar);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sModel", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = modelId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sDSAlias", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = dataSourceId.ToUpper();

        RetrieveNoValue(cmd);
        return retVal.Value.ToString();
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallGetProjectDataSourceSetting

    #region CallGetProjectConnectionSetting

    /// <summary>
    /// Calls the get project content connection setting.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    /// <param name="connectionId">The content connection id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetProjectContentConnectionSetting(string connectionId, string modelId, string userId)
    {
      // Same shape as the data source setting call: the connection id goes as @sProjConn and the
      // model id as @sModel.
      var cmd = new SqlCommand("sfGetProjConnSetting", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.VarChar);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sModel", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = modelId.ToUpper();

        sqlParam = cmd.Parameters.Add("@sProjConn", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = connectionId.ToUpper();

        RetrieveNoValue(cmd);
        return retVal.Value.ToString();
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallGetProjectConnectionSetting

    #region CallGetProjectVariable

    /// <summary>
    /// Calls the get project variable.
    /// </summary>
    /// <param name="variableId">The variable id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetProjectVariable(string variableId, string userId)
    {
      // Returns an empty string when the procedure yields no rows. Otherwise it returns the first
      // column of the first row via ToString, where a DBNull also becomes an empty string.
      var returnvalue = string.Empty;
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        adapter.SelectCommand = new SqlCommand("sfGetProjectVariableEx", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sVariable", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = variableId.ToUpper();

        Retrieve(ref adapter, ref table);

        if (table.Rows.Count > 0)
        {
          // Only the first cell is read; any further rows or columns are ignored.
          returnvalue = table.Rows[0][0].ToString();
        }
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
        // The table is disposed here because only the extracted string leaves the method.
        table.Dispose();
      }

      return returnvalue;
    }

    #endregion CallGetProjectVariable

    #region CallGetReportVariable

    /// <summary>
    /// Calls the get report variable.
    /// </summary>
    /// <param name="variableId">The variable id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetReportVariable(string variableId, string userId)
    {
      var returnvalue = string.Empty;
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Mirrors CallGetProjectVariable against sfGetReportVariable, with the same empty-string
        // result when there are no rows.
        adapter.SelectCommand = new SqlCommand("sfGetReportVariable", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sVariable", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = variableId.ToUpper();

        Retrieve(ref adapter, ref table);

        if (table.Rows.Count > 0)
        {
          returnvalue = table.Rows[0][0].ToString();
        }
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
        table.Dispose();
      }

      return returnvalue;
    }

    #endregion CallGetReportVariable

    #region CallGetStringValue

    /// <summary>
    /// Callgets the string value.
    /// </summary>
    /// <param name="sharedStringId">The shared string id.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallGetStringValue(string sharedStringId, string cultureInfo, string userId)
    {
      // The parameter order is shared string id, culture, user; only the two ids are upper-cased,
      // and the culture name is sent exactly as given.
      var cmd = new SqlCommand("sfGetStringValueEx", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter retVal = cmd.Parameters.Add("RetVal", SqlDbType.NVarChar);
        retVal.Direction = ParameterDirection.ReturnValue;

        SqlParameter sqlParam = cmd.Parameters.Add("@sSharedStringID", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = sharedStringId.ToUpper();

        // The culture name travels as VarChar with a declared size of 10, which bounds what is
        // sent.
        sqlParam = cmd.Parameters.Add("@sCulture", SqlDbType.VarChar, 10);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = cultureInfo;

        sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = userId.ToUpper();

        RetrieveNoValue(cmd);
        return retVal.Value.ToString();
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallGetStringValue

    #region CheckoutStatus

    /// <summary>
    /// Checkouts the status.
    /// </summary>
    /// <param name="objectId">The object id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public DataTable CheckoutStatus(string objectId, string userId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        // Returns the procedure's result set for one object and user unchanged; the caller owns
        // the table.
        adapter.SelectCommand = new SqlCommand("sfGetObjectStatus", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@sObject", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = objectId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CheckoutStatus

    #region CallGetPublicObject

    /// <summary>
    /// Calls the get public object.
    /// </summary>
    /// <param name="shortName">Name of the short.</param>
    /// <param name="version">The version.</param>
    /// <param name="objectId">The object id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public DataTable CallGetPublicObject(string shortName, string version, string objectId, string userId)
    {
      var table = new DataTable();
      var adapter = new SqlDataAdapter();

      try
      {
        adapter.SelectCommand = new SqlCommand("sfGetPublicObject", _connection);
        adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
        adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

        // The short name and version go as VarChar(50) without upper-casing, while the object and
        // user ids are upper-cased.
        SqlParameter spParam = adapter.SelectCommand.Parameters.Add("@ObjectShortName", SqlDbType.VarChar, 50);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = shortName;

        spParam = adapter.SelectCommand.Parameters.Add("@version", SqlDbType.VarChar, 50);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = version;

        spParam = adapter.SelectCommand.Parameters.Add("@ID", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = objectId.ToUpper();

        spParam = adapter.SelectCommand.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        Retrieve(ref adapter, ref table);
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        adapter.Dispose();
      }

      return table;
    }

    #endregion CallGetPublicObject

    #region CallGetObjectCount

    /// <summary>
    /// Calls the get object count.
    /// </summary>
    /// <param name="shortName">Name of the short.</param>
    /// <param name="version">The version.</param>
    /// <param name="objectId">The object id.</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public int CallGetObjectCount(string shortName, string version, string objectId, string userId)
    {
      // The using block disposes the command on every path, including the wrapped rethrows inside
      // it.
      using (var cmd = new SqlCommand("sfGetObjectCount", _connection))
      {
        int result;
        try
        {
          cmd.CommandTimeout = GetCommandTimeout();
          cmd.CommandType = CommandType.StoredProcedure;

          SqlParameter spParam = cmd.Parameters.Add("@ObjectShortName", SqlDbType.VarChar, 50);
          spParam.Direction = ParameterDirection.Input;
          spParam.Value = shortName;

          spParam = cmd.Parameters.Add("@version", SqlDbType.VarChar, 50);
          spParam.Direction = ParameterDirection.Input;
          spParam.Value = version;

          spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
          spParam.Direction = ParameterDirection.Input;
          spParam.Value = objectId.ToUpper();

          spParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
          spParam.Direction = ParameterDirection.Input;
          spParam.Value = userId.ToUpper();

          // The scalar must be a boxed int. A long, a DBNull or a null fails the unboxing cast and
          // is wrapped as DWCoreException.
          result = (int) RetrieveScalar(cmd);
        }
        catch (SqlException sqlException)
        {
          var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
          throw dwCoreDatabaseException;
        }

        catch (Exception e)
        {
          var dwCoreException = new DWCoreException(e.Message, e);
          throw dwCoreException;
        }

        return result;
      }
    }

    #endregion CallGetObjectCount

    #region CallSPtoString

    /// <summary>
    /// Internal Method to call an sp, which return the new ID
    /// </summary>
    /// <param name="storProcName">The stor proc name.</param>
    /// <param name="dataObject">The data object.</param>
    /// <param name="createUniqueName">if set to <c>true</c> [create unique name].</param>
    /// <param name="userId">The user id.</param>
    /// <returns></returns>
    public string CallSPtoString(string storProcName, ref DataTable dataObject,
      bool createUniqueName, string userId)
    {
      // CreateSqlCommand builds one parameter per column of the first row, adds @bCreateUniqueName
      // and @sUser, and attaches _transaction when one is open. A table with no rows fails there,
      // outside the try block, so that exception is not wrapped.
      SqlCommand cmd = CreateSqlCommand(ref storProcName, ref dataObject, createUniqueName, ref userId);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        // ToString on a null scalar throws NullReferenceException, which the general handler wraps
        // as DWCoreException.
        return RetrieveScalar(cmd).ToString();
      }
      catch (SqlException sqlException)
      {
        foreach (SqlError error in sqlException.Errors)
        {
          if (error.Number == 1205)
          {
            //deadlock in the database, retry the save
            throw new DWCoreDeadlockInDatabaseException(sqlException);
          }
        }

        //Check if the type has an unique name and if the exception was because of a duplicate name
        var shortName = storProcName.Substring(2, storProcName.Length - 4);
        //Unique flag is not being properly saved for some reason, so callSPtoString was recursing repeating the query
        //in order to never get out of the recursion (until the stack overflow)
        if (createUniqueName && sqlException.Number == 2627 && _listUniques.ContainsKey(shortName) && _countRecursionsCallSPtoString < 100)
        {
          // A retry happens only when the caller asked for a unique name, the error number is
          // 2627, the type's short name is in _listUniques, and fewer than 100 retries are nested.
          // The short name is the procedure name minus its first two and last two characters: a
          // 10-character name keeps characters 2 to 7. A name shorter than four characters makes
          // Substring throw from inside this handler.
          _countRecursionsCallSPtoString++;
          // The retry rebuilds the command from the same table and calls back through the
          // interface. Its result is returned directly, and its own finally disposes its own
          // command.
          return ((IDatabaseConnector) this).CallSPtoString(storProcName, ref dataObject, createUniqueName, userId);
        }

        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }

      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        // The reset runs only as each level unwinds, after the nested retries have finished, so
        // the cap limits nesting depth within one top-level call.
        _countRecursionsCallSPtoString = 0;
        cmd.Dispose();
      }
    }

    #endregion CallSPtoString

    #region CallSelectHistory

    /// <summary>
    /// Calls the SP select history
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="date">The date.</param>
    /// <param name="userId">The user id.</param>
    /// <returns>
    /// The key numbers
    /// </returns>
    public int CallSelectHistory(string tableName, DateTime date, string userId)
    {
      var sql = new string[6];

      sql[0] = "declare @date datetime ";
      // The datetime is built in SQL from a yyyyMMdd literal plus hour, minute and second offsets,
      // so the server never parses culture-dependent date text. For 14:05:09, @date becomes that
      // day's midnight plus 14 hours, 5 minutes and 9 seconds; milliseconds are dropped.
      sql[1] = string.Format("set @date = N'{0}' ", date.ToString("yyyyMMdd"));
      sql[2] = string.Format("set @date = dateadd(Hour,{0}, @date) ", date.Hour.ToString());
      sql[3] = string.Format("set @date = dateadd(minute,{0}, @date) ", date.Minute.ToString());
      sql[4] = string.Format("set @date = dateadd(second,{0}, @date) ", date.Second.ToString());
      // Only the user and table name are parameters; the date parts are integers formatted into
      // the script text.
      sql[5] = "exec sfSelectHistory @sUser, @sTable, @date";

      var cmd = new SqlCommand(string.Concat(sql), _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      // A null is replaced by an empty string because a parameter whose value is null is not sent
      // at all, and the procedure would then report it as missing.
      cmd.Parameters.AddWithValue("@sUser", userId ?? string.Empty);
      cmd.Parameters.AddWithValue("@sTable", tableName ?? string.Empty);

      try
      {
        // The first value returned by sfSelectHistory must be an int; anything else fails the cast
        // and is wrapped as DWCoreException.
        return (int) RetrieveScalar(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallSelectHistory

    #region CallDropHistory

    /// <summary>
    /// Calls the SP drop history
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="date">The date.</param>
    /// <param name="userId">The user id.</param>
    public void CallDropHistory(string tableName, DateTime date, string userId)
    {
      // Builds the same date script as CallSelectHistory but ends in sfDropHistory and discards
      // any result.
      var sql = new string[6];

      sql[0] = "declare @date datetime ";
      sql[1] = string.Format("set @date = N'{0}' ", date.ToString("yyyyMMdd"));
      sql[2] = string.Format("set @date = dateadd(Hour,{0}, @date) ", date.Hour.ToString());
      sql[3] = string.Format("set @date = dateadd(minute,{0}, @date) ", date.Minute.ToString());
      sql[4] = string.Format("set @date = dateadd(second,{0}, @date) ", date.Second.ToString());
      sql[5] = "exec sfDropHistory @sUser, @sTable, @date";

      var cmd = new SqlCommand(string.Concat(sql), _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.Parameters.AddWithValue("@sUser", userId ?? string.Empty);
      cmd.Parameters.AddWithValue("@sTable", tableName ?? string.Empty);

      try
      {
        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallDropHistory

    #region CallDropScheduleActivities

    /// <summary>
    /// Calls the SP drop schedule activities
    /// </summary>
    /// <param name="reportingId">id of the planning</param>
    /// <param name="userId">id of the user</param>
    public void CallDropScheduleActivities(string reportingId, string userId)
    {
      // Both ids are sent exactly as given, not upper-cased as in the permission calls, and
      // reportingId is passed as @sModel.
      var cmd = new SqlCommand("sfDropSchdActivity", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter spParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId;

        spParam = cmd.Parameters.Add("@sModel", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = reportingId;

        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    /// <summary>
    /// Calls the SP drop schedule activities
    /// </summary>
    /// <param name="scheduleId">id of the schedule</param>
    /// <param name="limit">limit</param>
    /// <param name="userId">id of the user</param>
    public void CallDropScheduleActivities(string scheduleId, int limit, string userId)
    {
      // The schedule id goes in as @sObject and the limit as @iLimit; both are passed through
      // unchanged.
      var cmd = new SqlCommand("sfLimitSchdActivity", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter spParam = cmd.Parameters.Add("@sObject", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = scheduleId;

        spParam = cmd.Parameters.Add("@iLimit", SqlDbType.Int);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = limit;

        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion CallDropScheduleActivities

    #region CallVoidSp

    /// <summary>
    /// Calls the void SP.
    /// </summary>
    /// <param name="storProcName">Name of the stor proc.</param>
    /// <param name="userId">The user id.</param>
    /// <param name="parameter">User parameters.</param>
    public void CallVoidSp(string storProcName, string userId, ref SpParameter parameter)
    {
      var cmd = new SqlCommand(storProcName, _connection);
      cmd.CommandTimeout = GetCommandTimeout();

      try
      {
        cmd.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam;

        // Each operation type has its own parameter set, and @sUser is added to every one after
        // the switch. A type not listed here sends only @sUser.
        switch (parameter.Type)
        {
          case StoredProcedureType.Unknown:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            // Even with no specific type, the procedure still receives an @ID, set to
            // DWCoreDefinition.NullObjectID.
            spParam.Value = DWCoreDefinition.NullObjectID;
            break;

          case StoredProcedureType.CheckinAll:
            spParam = cmd.Parameters.Add("@Querydef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            // WhereClause is sent unchanged, without the N-prefix rewriting that CallSPtoDataTable
            // applies to where clauses.
            spParam.Value = parameter.WhereClause;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@iPass", SqlDbType.Int);
            spParam.Direction = ParameterDirection.Input;
            // @iPass is always 0 from this connector, both here and in the single-object Checkin
            // case.
            spParam.Value = 0;

            spParam = cmd.Parameters.Add("@Comment", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Comment;
            break;

          case StoredProcedureType.UndoCheckoutAll:
            spParam = cmd.Parameters.Add("@Querydef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.WhereClause;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;
            break;

          case StoredProcedureType.DeleteAll:
            spParam = cmd.Parameters.Add("@Querydef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.WhereClause;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            // DeleteAll and UnDeleteAll send the same parameters and differ only in the @bUndelete
            // flag; @bParent is always false.
            spParam = cmd.Parameters.Add("@bParent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;

            spParam = cmd.Parameters.Add("@bUndelete", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;
            break;

          case StoredProcedureType.UnDeleteAll:
            spParam = cmd.Parameters.Add("@Querydef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.WhereClause;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@bParent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;

            spParam = cmd.Parameters.Add("@bUndelete", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = true;
            break;

          // The bulk checkout adds @bSilent from the parameter and fixes @bParent to false, with
          // no @bUndelete.
          case StoredProcedureType.CheckoutAll:
            spParam = cmd.Parameters.Add("@Querydef", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.WhereClause;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@bSilent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Silent;

            spParam = cmd.Parameters.Add("@bParent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;
            break;

          case StoredProcedureType.Checkin:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            // The single-object cases mirror the bulk ones, with @ID holding ObjectId in place of
            // @Querydef.
            spParam.Value = parameter.ObjectId;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@iPass", SqlDbType.Int);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = 0;

            spParam = cmd.Parameters.Add("@Comment", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Comment;
            break;

          case StoredProcedureType.UndoCheckout:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;
            break;

          case StoredProcedureType.Delete:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@bParent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;

            spParam = cmd.Parameters.Add("@bUndelete", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;
            break;

          case StoredProcedureType.UnDelete:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@bParent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;

            spParam = cmd.Parameters.Add("@bUndelete", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = true;
            break;

          case StoredProcedureType.Checkout:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            spParam = cmd.Parameters.Add("@bRecursive", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Recursive;

            spParam = cmd.Parameters.Add("@bSilent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Silent;

            spParam = cmd.Parameters.Add("@bParent", SqlDbType.Bit);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = false;
            break;

          // A property update sends the property name as VarChar and its new value as NVarChar,
          // both with sizes inferred from the values.
          case StoredProcedureType.UpdateProperty:
            spParam = cmd.Parameters.Add("@ID", SqlDbType.Char, 36);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.ObjectId;

            spParam = cmd.Parameters.Add("@Property", SqlDbType.VarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.PropertyName;

            spParam = cmd.Parameters.Add("@Value", SqlDbType.NVarChar);
            spParam.Direction = ParameterDirection.Input;
            spParam.Value = parameter.Value;
            break;
        }

        spParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId;

        RetrieveNoValue(cmd);
      }

      catch (SqlException sqlException)
      {
        // Deadlocks are mapped to DWCoreDeadlockInDatabaseException after RetrieveNoValue has
        // already spent its own retries outside a transaction.
        foreach (SqlError error in sqlException.Errors)
        {
          if (error.Number == 1205)
          {
            throw new DWCoreDeadlockInDatabaseException(sqlException);
          }
        }

        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    /// <summary>
    /// Calls the void SP.
    /// </summary>
    /// <param name="storProcName">Name of the stor proc.</param>
    /// <param name="dataObject">The data object.</param>
    /// <param name="createUniqueName">if set to <c>true</c> [create unique name].</param>
    /// <param name="userId">The user id.</param>
    public void CallVoidSp(string storProcName, ref DataTable dataObject, bool createUniqueName, string userId)
    {
      // The table's first row becomes the procedure parameters, exactly as in CallSPtoString; only
      // the handling of the result differs.
      SqlCommand cmd = CreateSqlCommand(ref storProcName, ref dataObject, createUniqueName, ref userId);
      cmd.CommandTimeout = GetCommandTimeout();

      try
      {
        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        foreach (SqlError error in sqlException.Errors)
        {
          if (error.Number == 1205)
          {
            //deadlock in the database, retry the save
            throw new DWCoreDeadlockInDatabaseException(sqlException);
          }
        }

        //Check if the type has an unique name and if the exception was because of a duplicate name
        var shortName = storProcName.Substring(2, storProcName.Length - 4);
        if (createUniqueName && sqlException.Number == 2627 && _listUniques.ContainsKey(shortName) && _countRecursionsCallVoidSp < 100)
        {
          // After a successful nested retry, this overload returns normally with no exception,
          // since there is no result to pass back.
          _countRecursionsCallVoidSp++;
          ((IDatabaseConnector) this).CallVoidSp(storProcName, ref dataObject, createUniqueName, userId);
        }
        else
        {
          var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
          throw sqlServerDatabaseException;
        }
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        // The counter is reset here as each nesting level unwinds, matching CallSPtoString.
        _countRecursionsCallVoidSp = 0;
        cmd.Dispose();
      }
    }

    #endregion CallVoidSp

    #region ChildNumberRangeReorganisation

    /// <summary>
    /// Childs the number range reorganisation.
    /// </summary>
    /// <param name="userId">The user id.</param>
    public void ChildNumberRangeReorganisation(string userId)
    {
      // Sends only the upper-cased user id to sfReorgChildOrder and returns nothing.
      var cmd = new SqlCommand("sfReorgChildOrder", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;

        SqlParameter spParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
        spParam.Direction = ParameterDirection.Input;
        spParam.Value = userId.ToUpper();

        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion ChildNumberRangeReorganisation

    #region SetCommandTimeout

    /// <summary>
    /// Sets the command timeout.
    /// </summary>
    /// <param name="commandTimeout">The command timeout.</param>
    public void SetCommandTimeout(int commandTimeout)
    {
      try
      {
        // RunSqlVoid turns IDObjSetting=' into IDObjSetting=N' before executing. The timeout is
        // written as a bare number, so 120 gives Value=120 on the fixed setting row.
        string sql = "UPDATE sObjSetting SET Value=" + commandTimeout + " where IDObjSetting='" + "B53370CC-A2E3-4374-A93D-13ED07BAAC2C" + "'";
        ((IDatabaseConnector) this).RunSqlVoid(sql);
        // Marking the cache stale makes the next GetCommandTimeout reread the row instead of
        // returning the old value. The flag is set only after the update completed without
        // throwing.
        _commandTimeoutChanged = true;
      }
      catch (SqlException)
      {
        //if something goes wrong use old value for timeout
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
    }

    #endregion SetCommandTimeout

    #region GetCommandTimeout

    /// <summary>
    /// Gets the command timeout.
    /// </summary>
    /// <returns></returns>
    public int GetCommandTimeout()
    {
      // The flag starts true, so the first call always queries the database. After that the cached
      // value is returned until SetCommandTimeout marks it stale again.
      if (_commandTimeoutChanged)
      {
        try
        {
          // Runs through RetrieveScalar directly rather than RunSqlScalar, because RunSqlScalar
          // calls GetCommandTimeout and would recurse. This command keeps the SqlCommand default
          // timeout.
          string sql = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='" + "B53370CC-A2E3-4374-A93D-13ED07BAAC2C" + "'";
          sql = sql.Replace("#NOLOCKHINT#", ((IDatabaseConnector) this).NoLockHint);
          using (var cmd = new SqlCommand(sql, _connection))
          {
            object retVal = RetrieveScalar(cmd);

            // When the setting row is missing, the previous value is kept, which is 0 before any
            // successful load.
            if (retVal != null)
            {
              // The setting is stored as text, so the scalar must be a string. Convert.ToInt32
              // turns "120" into 120, and a non-numeric text fails and is wrapped as
              // DWCoreException.
              var value = (string) retVal;
              _commandTimeout = Convert.ToInt32(value);
            }

            //Set CommandTimeout 
            if (_commandTimeout < 0)
            {
              // Negative values are raised to 0, which ADO.NET treats as no time limit.
              _commandTimeout = 0;
            }

            // The flag is cleared only after a successful read, so a failed read leaves it set and
            // the next call queries again.
            _commandTimeoutChanged = false;
          }
        }
        catch (SqlException sqlException)
        {
          // For error 4 or 233 on a closed connection, the connection is reopened and the lookup
          // repeated once. Any other SqlException is swallowed, and the cached value is returned
          // with the flag still set.
          if (sqlException.Number == 4 || sqlException.Number == 233)
          {
            if (_connection.State == ConnectionState.Closed && _getCommandTimeoutRecursionCheck == 0)
            {
              // Incremented before the retry so the recursive call cannot take this branch again,
              // and it is never reset.
              _getCommandTimeoutRecursionCheck++;
              _connection.Open();
              return ((IDatabaseConnector) this).GetCommandTimeout();
            }
          }
        }
        catch (Exception e)
        {
          var dwCoreException = new DWCoreException(e.Message, e);
          throw dwCoreException;
        }
      }

      return _commandTimeout;
    }

    #endregion GetCommandTimeout

    #region DatabaseInterfaceAction

    /// <summary>
    /// Database interface action.
    /// </summary>
    /// <param name="version">The version.</param>
    /// <param name="action">The action.</param>
    public void DatabaseInterfaceAction(string version, DatabaseInterfaceActionStyle action)
    {
      try
      {
        var sql = string.Empty;
        // Activate and Deactivate choose the procedure. Any other value leaves sql empty, and
        // RunSqlVoid is still called with that empty text.
        switch (action)
        {
          case DatabaseInterfaceActionStyle.Activate:
            // The version is escaped and embedded in quotes. RunSqlVoid adds no N prefix here
            // because no = comes before the quote.
            sql = string.Format("sfCreateSpVersion '{0}'", AdjustSqlString(version));
            break;
          case DatabaseInterfaceActionStyle.Deactivate:
            sql = string.Format("sfDeleteSpVersion '{0}'", AdjustSqlString(version));
            break;
        }

        ((IDatabaseConnector) this).RunSqlVoid(sql);
      }
      catch (DWCoreDatabaseException)
      {
        // RunSqlVoid has already wrapped its own failures, so they are rethrown as they are
        // instead of being wrapped a second time.
        throw;
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
    }

    #endregion DatabaseInterfaceAction

    /// <summary>
    /// Asks sfGetValidTechName to check checkString for an object of the given type under the given
    /// parent, and returns three output values. The ids are upper-cased, and the ASCII switch
    /// travels as a one-character value of 0 or 1. After execution each output is read with
    /// ToString, so an output left NULL becomes an empty string. isValidTechName is true only for
    /// exactly "1".
    /// </summary>
    public void CallGetValidTechnicalName(string checkString, Guid objectTypeId, Guid objectId, Guid parentId, bool disableAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName)
    {
      var oid = objectId.ToString().ToUpper();
      var pid = parentId.ToString().ToUpper();
      var cmd = new SqlCommand("sfGetValidTechName", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        cmd.CommandType = CommandType.StoredProcedure;
        SqlParameter sqlParam = cmd.Parameters.Add("@pCheckString", SqlDbType.NVarChar, 200);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = checkString;

        sqlParam = cmd.Parameters.Add("@pObjectTypeID", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = objectTypeId.ToString().ToUpper();

        sqlParam = cmd.Parameters.Add("@pObjectID", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = oid;
        
        sqlParam = cmd.Parameters.Add("@pParentID", SqlDbType.Char, 36);
        sqlParam.Direction = ParameterDirection.Input;
        sqlParam.Value = pid;

        sqlParam = cmd.Parameters.Add("@pNoAsciiCheck", SqlDbType.NVarChar, 1);
        sqlParam.Direction = ParameterDirection.Input;
        // Starts as 0 and becomes 1 only when disableAsciiCheck is set.
        sqlParam.Value = 0;
        
        if (disableAsciiCheck)
        {
          sqlParam.Value = 1;
        }

        // Output parameters need a declared size; each one here is declared as nvarchar of 200.
        sqlParam = cmd.Parameters.Add("@pTechName", SqlDbType.NVarChar, 200);
        cmd.Parameters["@pTechName"].Direction = ParameterDirection.Output;

        sqlParam = cmd.Parameters.Add("@pInvalidChars", SqlDbType.NVarChar, 200);
        cmd.Parameters["@pInvalidChars"].Direction = ParameterDirection.Output;

        sqlParam = cmd.Parameters.Add("@pIsValidTechName", SqlDbType.NVarChar, 1);
        cmd.Parameters["@pIsValidTechName"].Direction = ParameterDirection.Output;

        RetrieveNoValue(cmd);

        techName = cmd.Parameters["@pTechName"].Value.ToString();
        invalidChars = cmd.Parameters["@pInvalidChars"].Value.ToString();
        string isValidTechNameValue = cmd.Parameters["@pIsValidTechName"].Value.ToString();
        // Any value other than "1", including an empty string from a NULL output, yields false.
        isValidTechName = isValidTechNameValue == "1";
      }
      catch (SqlException sqlException)
      {
        var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
        throw dwCoreDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }
    #endregion IDatabaseConnector members

    #region IProtocol members
    /// <summary>
    /// Calls the next booking number.
    /// </summary>
    /// <param name="applicationBookingStoreId"></param>
    /// <param name="year">The year.</param>
    /// <param name="bookingType">Type of the booking.</param>
    /// <param name="periods">The periods.</param>
    /// <param name="scenario">The scenario.</param>
    /// <returns></returns>
    public int CallGetNextBookingNumber(
      Guid applicationBookingStoreId,
      int year,
      Guid bookingType,
      string periods,
      string scenario)
    {
      // The using block disposes the command. RetrieveNoValue runs it inside _transaction when one
      // is open, so the number is drawn as part of the surrounding work.
      using (var cmd = new SqlCommand("sfGetBookingNumber2", _connection))
      {
        int number;
        try
        {
          cmd.CommandTimeout = GetCommandTimeout();
          cmd.CommandType = CommandType.StoredProcedure;
          SqlParameter sqlParam = cmd.Parameters.Add("@IDApplicationBookingStore", SqlDbType.Char, 36);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = applicationBookingStoreId.ToString().ToUpper();

          sqlParam = cmd.Parameters.Add("@iYear", SqlDbType.Int);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = year;

          sqlParam = cmd.Parameters.Add("@IDApplicationBookingType", SqlDbType.Char, 36);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = bookingType.ToString().ToUpper();

          sqlParam = cmd.Parameters.Add("@Periods", SqlDbType.NVarChar, 72);
          sqlParam.Direction = ParameterDirection.Input;
          // A null periods or scenario is sent as DBNull so the procedure receives SQL NULL; a
          // parameter left holding null would not be sent at all.
          if (periods != null)
          {
            sqlParam.Value = periods;
          }
          else
          {
            sqlParam.Value = DBNull.Value;
          }

          sqlParam = cmd.Parameters.Add("@Scenario", SqlDbType.NVarChar, 72);
          sqlParam.Direction = ParameterDirection.Input;
          if (scenario != null)
          {
            sqlParam.Value = scenario;
          }
          else
          {
            sqlParam.Value = DBNull.Value;
          }

          // The new number comes back in the @Result output parameter, not in a result set.
          sqlParam = cmd.Parameters.Add("@Result", SqlDbType.Int);
          sqlParam.Direction = ParameterDirection.Output;

          RetrieveNoValue(cmd);

          // Unboxing requires an int, so a NULL output (DBNull) fails the cast and is wrapped as
          // DWCoreException.
          number = (int)cmd.Parameters["@Result"].Value;
        }
        catch (SqlException sqlException)
        {
          var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
          throw dwCoreDatabaseException;
        }
        catch (Exception e)
        {
          var dwCoreException = new DWCoreException(e.Message, e);
          throw dwCoreException;
        }

        return number;
      }
    }

    /// <summary>
    /// Sets the next booking number.
    /// </summary>
    /// <param name="applicationBookingStoreId"></param>
    /// <param name="year">The year.</param>
    /// <param name="bookingType">Type of the booking.</param>
    /// <param name="periods">The periods.</param>
    /// <param name="scenario">The scenario.</param>
    /// <param name="value">The value.</param>
    public void CallSetNextBookingNumber(
      Guid applicationBookingStoreId,
      int year,
      Guid bookingType,
      string periods,
      string scenario,
      int value)
    {
      // Takes the same key parameters as CallGetNextBookingNumber, with the same null-to-DBNull
      // handling, plus the value to store; nothing is read back.
      using (var cmd = new SqlCommand("sfSetBookingNumber2", _connection))
      {
        try
        {
          cmd.CommandTimeout = GetCommandTimeout();
          cmd.CommandType = CommandType.StoredProcedure;
          SqlParameter sqlParam = cmd.Parameters.Add("@IDApplicationBookingStore", SqlDbType.Char, 36);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = applicationBookingStoreId.ToString().ToUpper();

          sqlParam = cmd.Parameters.Add("@iYear", SqlDbType.Int);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = year;

          sqlParam = cmd.Parameters.Add("@IDApplicationBookingType", SqlDbType.Char, 36);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = bookingType.ToString().ToUpper();

          sqlParam = cmd.Parameters.Add("@Periods", SqlDbType.NVarChar, 72);
          sqlParam.Direction = ParameterDirection.Input;
          if (periods != null)
          {
            sqlParam.Value = periods;
          }
          else
          {
            sqlParam.Value = DBNull.Value;
          }

          sqlParam = cmd.Parameters.Add("@Scenario", SqlDbType.NVarChar, 72);
          sqlParam.Direction = ParameterDirection.Input;
          if (scenario != null)
          {
            sqlParam.Value = scenario;
          }
          else
          {
            sqlParam.Value = DBNull.Value;
          }

          sqlParam = cmd.Parameters.Add("Value", SqlDbType.Int);
          sqlParam.Direction = ParameterDirection.Input;
          sqlParam.Value = value;

          RetrieveNoValue(cmd);
        }
        catch (SqlException sqlException)
        {
          var dwCoreDatabaseException = new DWCoreDatabaseException(sqlException);
          throw dwCoreDatabaseException;
        }
        catch (Exception e)
        {
          var dwCoreException = new DWCoreException(e.Message, e);
          throw dwCoreException;
        }
      }
    }

    /// <summary>
    /// Inserts audit entry.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="application">The application.</param>
    /// <param name="process">The process.</param>
    /// <param name="user">The user.</param>
    /// <param name="message">The message.</param>
    public void InsertAuditEntry(int type, int application, string process, string user, string message)
    {
      var sql = new StringBuilder();

      // The timestamp is built from the local DateTime.Now, day literal plus hour, minute and
      // second offsets, unlike GetDbDate, which uses UTC.
      sql.AppendFormat("declare @date datetime ");
      sql.AppendFormat("set @date = N'{0}' ", DateTime.Now.ToString("yyyyMMdd"));
      sql.AppendFormat("set @date = dateadd(Hour,{0}, @date) ", DateTime.Now.Hour);
      sql.AppendFormat("set @date = dateadd(minute,{0}, @date) ", DateTime.Now.Minute);
      sql.AppendFormat("set @date = dateadd(second,{0}, @date) ", DateTime.Now.Second);
      // The VALUES list is positional: a new upper-case id, type, application, @user, process,
      // @date, message, in sAudit's column order. Process and message become NULL when null or
      // empty; otherwise they are quoted with quotes doubled, so it's becomes 'it''s'.
      sql.AppendFormat("INSERT INTO sAudit VALUES(N'{0}',{1},{2},@user,{3},@date,{4})",
                       new object[] { Guid.NewGuid().ToString().ToUpper(), type, application, 
        string.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'", 
        string.IsNullOrEmpty(message)? "NULL": "'" + message.Replace("'", "''") + "'"});

      var cmd = new SqlCommand(sql.ToString(), _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      // Only the user name is a parameter; a null user is sent as an empty string.
      cmd.Parameters.AddWithValue("@user", user ?? string.Empty);

      try
      {
        // RetrieveNoValue enlists the insert in any open _transaction, so a later rollback also
        // removes this audit row.
        RetrieveNoValue(cmd);
      }
      catch (SqlException)
      {
        //Do not generate error because of protocol insert
      }
      catch (Exception)
      {
        //Do not generate error because of protocol insert
      }
      finally
      {
        cmd.Dispose();
      }
    }
    #endregion IProtocol members

    #region IDatabaseCreateExtended members
    /// <summary>
    /// Get Format String for converting from a datetime string 
    /// with specified format to Db column format
    /// </summary>
    /// <returns></returns>
    public string GetDbDateConverter()
    {
      // Format template: {0} is the date text and {1} the style code. With GetDbDateFormat it
      // becomes convert(datetime, '<text>', 120).
      return "convert(datetime, '{0}', {1})";
    }

    /// <summary>
    /// Get Date Format for use with Date Converter method
    /// </summary>
    /// <returns></returns>
    public string GetDbDateFormat()
    {
      // The style code substituted as {1} in the converter template; the date text given as {0}
      // must be written in the layout the server expects for this style.
      return "120";
    }
    #endregion IDatabaseCreateExtended members

    #region Database Transaction members

    #region Begin Transaction

    /// <summary>
    /// Begins the transaction.
    /// </summary>
    public void BeginTransaction()
    {
      // Does nothing when a transaction is already open or the connection is down. Calls therefore
      // never nest, and later work simply runs in the existing transaction.
      if ((_transaction == null) && ((IDatabaseConnector) this).Connected())
      {
        _transaction = _connection.BeginTransaction();
      }
    }

    /// <summary>
    /// BeginTransaction and locks objects.
    /// </summary>
    public void BeginTransaction(string[] objectNames)
    {
      if ((_transaction == null) && ((IDatabaseConnector) this).Connected())
      {
        _transaction = _connection.BeginTransaction();

        var names = new StringBuilder();
        // Joins the names with commas. Leading nulls are skipped, but a null after the first name
        // still adds a comma: ["a", null, "b"] gives a,,b, while [null, "a"] gives a.
        for (int i = 0; i < objectNames.Length; i++)
        {
          if (names.Length > 0)
          {
            names.Append(",");
          }

          if (objectNames[i] != null)
          {
            names.Append(objectNames[i]);
          }
        }

        string objects = names.ToString();
        // When no usable names are left, the transaction is still begun but no lock procedure
        // runs.
        if (objects.Length > 0)
        {
          using (var cmd = new SqlCommand("sfLockTables", _connection))
          {
            cmd.CommandTimeout = GetCommandTimeout();

            try
            {
              cmd.CommandType = CommandType.StoredProcedure;

              SqlParameter sqlParam = cmd.Parameters.Add("@sObjects", SqlDbType.VarChar);
              sqlParam.Direction = ParameterDirection.Input;
              sqlParam.Value = objects;

              // _transaction was just set above, so the lock command always runs inside it.
              if (_transaction != null)
              {
                cmd.Transaction = _transaction;
              }

              var count = 0;

              // On each 1205 the current transaction is rolled back, the code waits 200 ms, begins
              // a new transaction and runs sfLockTables again. The third deadlock is rethrown and
              // wrapped below, and _transaction keeps the last transaction begun, so the caller
              // still has to roll it back.
              while (true)
              {
                try
                {
                  cmd.ExecuteNonQuery();
                  break;
                }
                catch (SqlException sqlException)
                {
                  if (sqlException.Number == 1205)
                  {
                    count++;
                    if (count == MaximumDeadLockRetry)
                    {
                      throw;
                    }

                    ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 206, "Deadlock, retry " + count);

                    // try to rollback transaction and begin a new one
                    try
                    {
                      // Rollback errors are ignored, since the server may already have ended a
                      // transaction chosen as deadlock victim; the field is replaced either way.
                      _transaction.Rollback();
                    }
                    catch (Exception)
                    {
                    }

                    _transaction = null;
                    Thread.Sleep(DeadLockDelayInMSec);
                    // The rerun command must carry the new transaction, because the old one is
                    // gone.
                    _transaction = _connection.BeginTransaction();
                    cmd.Transaction = _transaction;
                  }
                  else
                  {
                    throw;
                  }
                }
              }
            }
            catch (SqlException sqlException)
            {
              var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
              throw sqlServerDatabaseException;
            }
            catch (Exception e)
            {
              var dwCoreException = new DWCoreException(e.Message, e);
              throw dwCoreException;
            }
          }
        }
      }
    }

    #endregion Begin Transaction

    #region Commit Transaction

    /// <summary>
    /// Commits the transaction.
    /// </summary>
    public void CommitTransaction()
    {
      // When the connection is no longer open, nothing is committed and the field is left as it
      // is; callers get no error.
      if (_transaction != null && ((IDatabaseConnector) this).Connected())
      {
        _transaction.Commit();
        _transaction = null;
      }
    }

    #endregion Commit Transaction

    #region Rollback Transaction

    /// <summary>
    /// Rollbacks the transaction.
    /// </summary>
    public void RollbackTransaction()
    {
      if (_transaction != null && ((IDatabaseConnector) this).Connected())
      {
        // Close relies on this call to discard uncommitted work. As with commit, nothing happens
        // unless both a transaction and an open connection exist.
        _transaction.Rollback();
        _transaction = null;
      }
    }

    #endregion Rollback Transaction

    #region InTransaction

    /// <summary>
    /// In Transaction
    /// </summary>
    public bool InTransaction()
    {
      // ADO.NET clears a transaction's Connection once it has been committed or rolled back,
      // including by the server. Such a stale object is dropped here and false is returned.
      if (_transaction != null && _transaction.Connection == null)
      {
        _transaction = null;
        return false;
      }

      if (_transaction != null)
      {
        // @@trancount is read on the shared connection inside _transaction. A 0 means the server
        // has no open transaction even though the object still exists; the field is not cleared in
        // that case.
        var count = (int) RunSqlScalar("SELECT @@trancount");
        if (count > 0)
        {
          return true;
        }

        return false;
      }

      // Reached only when _transaction is null, so the result here is false.
      return _transaction != null && ((IDatabaseConnector) this).Connected();
    }

    #endregion InTransaction

    /// <summary>
    /// This connector does not track inner rollbacks and always answers false.
    /// </summary>
    public bool InnerTransactionRollbacked()
    {
      return false;
    }

    #endregion Database Transaction members

    #region Create / Drop Extended/User Property

    /// <summary>
    /// Creates the extended property.
    /// </summary>
    /// <param name="objectTypeId">The object type id.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="dataTypeName">Name of the data type.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="description">The description.</param>
    public void CreateExtendedProperty(Guid objectTypeId, string columnName, string dataTypeName,
      string propertyName, string description)
    {
      // All values go as parameters, and null strings become empty strings. The type id is sent in
      // Guid.ToString's default lower-case form.
      var cmd = new SqlCommand("sfCreateExtProp @objectTypeId,@columnName,@dataTypeName,@propertyName,@description", _connection);
      cmd.Parameters.AddWithValue("@objectTypeId", objectTypeId.ToString());
      cmd.Parameters.AddWithValue("@columnName", columnName ?? string.Empty);
      cmd.Parameters.AddWithValue("@dataTypeName", dataTypeName ?? string.Empty);
      cmd.Parameters.AddWithValue("@propertyName", propertyName ?? string.Empty);
      cmd.Parameters.AddWithValue("@description", description ?? string.Empty);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    /// <summary>
    /// Drops the extended property.
    /// </summary>
    /// <param name="objectExtPropId">The object ext prop id.</param>
    public void DropExtendedProperty(Guid objectExtPropId)
    {
      // The id is embedded in quotes in its default lower-case form, and the procedure's result is
      // discarded.
      var cmd = new SqlCommand("sfDropExtProp '" + objectExtPropId + "'", _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      try
      {
        RetrieveNoValue(cmd);
      }
      catch (SqlException sqlException)
      {
        var sqlServerDatabaseException = new DWCoreDatabaseException(sqlException);
        throw sqlServerDatabaseException;
      }
      catch (Exception e)
      {
        var dwCoreException = new DWCoreException(e.Message, e);
        throw dwCoreException;
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion Create / Drop Extended/User Property

    #region Protocol Administration

    /// <summary>
    /// Protocoladministrations the specified user name.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="action">The action.</param>
    /// <param name="module">The module.</param>
    /// <param name="statusDesc">The status desc.</param>
    public void ProtocolAdministrationAction(string userName, string action, string module, string statusDesc)
    {
      // An empty or null status puts a literal NULL into VALUES; otherwise the statement refers to
      // @statusDesc.
      var descr = "NULL";
      if (!string.IsNullOrEmpty(statusDesc))
      {
        descr = "@statusDesc";
      }

      var sql = new StringBuilder();
      sql.AppendFormat("declare @date datetime ");
      sql.AppendFormat("set @date = N'{0}' ", DateTime.Now.ToString("yyyyMMdd"));
      sql.AppendFormat("set @date = dateadd(Hour,{0}, @date) ", DateTime.Now.Hour);
      sql.AppendFormat("set @date = dateadd(minute,{0}, @date) ", DateTime.Now.Minute);
      sql.AppendFormat("set @date = dateadd(second,{0}, @date) ", DateTime.Now.Second);
      // Positional VALUES in sProtocol's column order: a new upper-case id, action, module, user
      // name, the local timestamp, then the status.
      sql.AppendFormat("INSERT INTO sProtocol VALUES(N'{0}',@action,@module,@userName,@date,{1})",
                       new object[] { Guid.NewGuid().ToString().ToUpper(), descr });

      var cmd = new SqlCommand(sql.ToString(), _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.Parameters.AddWithValue("@action", action ?? string.Empty);
      cmd.Parameters.AddWithValue("@module", module ?? string.Empty);
      cmd.Parameters.AddWithValue("@userName", userName ?? string.Empty);
      // The parameter is added in both cases, as DBNull when the status is null, even when the
      // text does not refer to it.
      cmd.Parameters.AddWithValue("@statusDesc", (object) statusDesc ?? DBNull.Value);

      try
      {
        // The row joins any open _transaction, and any failure is swallowed so logging never
        // breaks the caller.
        RetrieveNoValue(cmd);
      }
      catch (SqlException)
      {
        //Do not generate error because of protocol insert
      }
      catch (Exception)
      {
        //Do not generate error because of protocol insert
      }
      finally
      {
        cmd.Dispose();
      }
    }

    #endregion Protocol Administration

    #region IImplementConnectionStringBuilder Members

    /// <summary>
    /// Gets the connection string builder.
    /// </summary>
    /// <returns></returns>
    public IConnectionStringBuilder GetConnectionStringBuilder()
    {
      // The constructor and the ConnectionString setter cast the returned builder back to
      // SqlConnectionStringBuilder before calling ToString(true).
      return new SqlConnectionStringBuilder();
    }

    /// <summary>
    /// Gets the connection string builder.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <returns></returns>
    public IConnectionStringBuilder GetConnectionStringBuilder(string connectionString)
    {
      return new SqlConnectionStringBuilder(connectionString);
    }
    #endregion IImplementConnectionStringBuilder Members

    #region Helpers

    #region ProtocolCommand

    /// <summary>
    /// Protocol Full Command
    /// </summary>
    /// <param name="cmd">SqlCommand</param>
    /// <returns></returns>
    private string ProtocolCommand(SqlCommand cmd)
    {
      // Builds the text logged before each execution: the command text, then
      // P<index>:<name>:<value> for each parameter. For sfX with @sUser set to ABC, it gives sfX
      // P0:@sUser:ABC. Parameter values, including user ids and where clauses, appear verbatim in
      // the debug log.
      var sb = new StringBuilder();
      if (cmd != null)
      {
        if (cmd.CommandText != null)
        {
          sb.Append(cmd.CommandText);
        }

        for (int i = 0; i < cmd.Parameters.Count; i++)
        {
          if (cmd.Parameters[i] != null)
          {
            sb.Append(string.Format(" P{0}:", i));
            if (cmd.Parameters[i].ParameterName != null)
            {
              sb.Append(cmd.Parameters[i].ParameterName);
            }

            sb.Append(":");
            if (cmd.Parameters[i].Value != null)
            {
              sb.Append(cmd.Parameters[i].Value.ToString());
            }
          }
        }
      }

      return sb.ToString();
    }

    #endregion ProtocolCommand

    #region ProtocolCommandRetVal

    /// <summary>
    /// Protocol Command Return Value
    /// </summary>
    /// <param name="cmd">SqlCommand</param>
    /// <returns></returns>
    private string ProtocolCommandRetVal(SqlCommand cmd)
    {
      var sb = new StringBuilder();
      if (cmd != null)
      {
        for (int i = 0; i < cmd.Parameters.Count; i++)
        {
          // Only the first parameter named exactly RetVal is reported; that is the name the Has
          // and setting methods give their return slot. Commands without one produce an empty
          // string.
          if (cmd.Parameters[i] != null && cmd.Parameters[i].ParameterName == "RetVal")
          {
            sb.Append(string.Format(" P{0}:", i));
            if (cmd.Parameters[i].ParameterName != null)
            {
              sb.Append(cmd.Parameters[i].ParameterName);
            }

            sb.Append(":");
            if (cmd.Parameters[i].Value != null)
            {
              sb.Append(cmd.Parameters[i].Value.ToString());
            }

            break;
          }
        }
      }

      return sb.ToString();
    }

    #endregion ProtocolCommandRetVal

    #region ProtocolTable

    /// <summary>
    /// Protocol table return information
    /// </summary>
    /// <param name="table">DataTable</param>
    /// <returns></returns>
    private string ProtocolTable(DataTable table)
    {
      var sb = new StringBuilder();
      if (table != null)
      {
        // Gives, for example, " Rows:3 Columns:2", which is appended to the log line after a fill.
        sb.Append(string.Format(" Rows:{0}", table.Rows.Count));
        sb.Append(string.Format(" Columns:{0}", table.Columns.Count));
      }

      return sb.ToString();
    }

    #endregion ProtocolTable

    #region AdjustSqlString

    /// <summary>
    /// Adjusts the SQL string.
    /// </summary>
    /// <param name="sql">The SQL.</param>
    /// <returns></returns>
    private string AdjustSqlString(string sql)
    {
      string returnValue = sql;

      if (returnValue != null)
      {
        // Doubles every quote, then collapses any run of four back to two, so input that is
        // already escaped is not escaped twice. O'Brien becomes O''Brien, and O''Brien stays
        // O''Brien; null passes through unchanged.
        returnValue = returnValue.Replace("'", "''");
        returnValue = returnValue.Replace("''''", "''");
      }

      return returnValue;
    }

    #endregion AdjustSqlString

    #region CreateSqlCommand

    /// <summary>
    /// Create Sql Server Command from a Stored Procedure
    /// </summary>
    /// <param name="storProcName">Stored Procedure Name</param>
    /// <param name="dataObject">DataTable with stored procedure parameter </param>
    /// <param name="createUniqueName">Flag wheter to create a unique name</param>
    /// <param name="userId">User Id</param>
    /// <returns></returns>
    private SqlCommand CreateSqlCommand(ref string storProcName,
                                        ref DataTable dataObject,
                                        bool createUniqueName,
                                        ref string userId)
    {
      var cmd = new SqlCommand(storProcName, _connection);
      cmd.CommandTimeout = GetCommandTimeout();
      cmd.CommandType = CommandType.StoredProcedure;

      if (_transaction != null)
      {
        cmd.Transaction = _transaction;
      }

      // Only the first row becomes parameters. The table must have at least one row, or this
      // indexer throws.
      DataRow row = dataObject.Rows[0];

      foreach (DataColumn col in dataObject.Columns)
      {
        string colName = col.ColumnName.ToUpperInvariant();
        // The three stamp column names are compared in upper case, so stampStatus and STAMPSTATUS
        // are both skipped and never sent.
        if (colName != "STAMPSTATUS" && colName != "STAMPACTOR" && colName != "STAMPTIME")
        {
          if (col.DataType != typeof(DBNull))
          {
            SqlParameter spParam;

            // The mapping follows the column's CLR type. A type not listed below, such as short or
            // float, adds no parameter at all.
            if (col.DataType == typeof(Guid))
            {
              // Guid columns are sent as upper-case Char(36) strings, and a DBNull value stays
              // DBNull.
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.Char, 36);
              spParam.Direction = ParameterDirection.Input;

              if (row[col.ColumnName] is DBNull)
              {
                spParam.Value = DBNull.Value;
              }
              else
              {
                spParam.Value = row[col.ColumnName].ToString().ToUpper();
              }
            }
            else if (col.DataType == typeof(string))
            {
              // A string longer than 2000 characters goes as NText, otherwise as NVarChar: 2000
              // characters stay NVarChar, while 2001 become NText. A DBNull value has ToString
              // length 0 here and goes as NVarChar.
              if (row[col.ColumnName].ToString().Length > 2000)
              {
                spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.NText);
              }
              else
              {
                spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.NVarChar);
              }

              spParam.Value = row[col.ColumnName];
              spParam.Direction = ParameterDirection.Input;
            }
            else if (col.DataType == typeof(bool))
            {
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.Bit);
              spParam.Direction = ParameterDirection.Input;
              spParam.Value = row[col.ColumnName];
            }
            else if (col.DataType == typeof(decimal) || col.DataType == typeof(int))
            {
              // decimal columns are declared as Int, exactly like int columns.
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.Int);
              spParam.Direction = ParameterDirection.Input;
              spParam.Value = row[col.ColumnName];
            }
            else if (col.DataType == typeof(long))
            {
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.BigInt);
              spParam.Direction = ParameterDirection.Input;
              spParam.Value = row[col.ColumnName];
            }
            else if (col.DataType == typeof(double))
            {
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.Float);
              spParam.Direction = ParameterDirection.Input;
              spParam.Value = row[col.ColumnName];
            }
            else if (col.DataType == typeof(DateTime))
            {
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.DateTime);
              spParam.Direction = ParameterDirection.Input;
              spParam.Value = row[col.ColumnName];
            }
            else if (col.DataType == typeof(byte[]))
            {
              // Byte arrays go as Image, carrying the whole array.
              spParam = cmd.Parameters.Add("@" + col.ColumnName, SqlDbType.Image);
              spParam.Direction = ParameterDirection.Input;
              spParam.Value = row[col.ColumnName];
            }
          }
        }
      }

      // These two parameters are always added after the column parameters, whatever the table
      // contains.
      SqlParameter sqlParam = cmd.Parameters.Add("@bCreateUniqueName", SqlDbType.Bit);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = createUniqueName;

      sqlParam = cmd.Parameters.Add("@sUser", SqlDbType.Char, 36);
      sqlParam.Direction = ParameterDirection.Input;
      sqlParam.Value = userId;

      return cmd;
    }

    #endregion CreateSqlCommand

    #region DataRetrieve

    /// <summary>
    /// Retrieve Protocol with no return
    /// </summary>
    /// <param name="cmd">SqlCommand to be executed</param>
    private void RetrieveNoValue(SqlCommand cmd)
    {
      // The log text is built once, before execution. Inside a transaction the command runs
      // exactly once, and a deadlock goes straight to the caller without a retry.
      string pc = ProtocolCommand(cmd);
      if (_transaction != null)
      {
        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 501, "SqlServerConnector.ExecuteNonQuery:" + pc);
        // A command on a connection with a pending transaction must carry it, or ADO.NET refuses
        // to run the command.
        cmd.Transaction = _transaction;
        cmd.ExecuteNonQuery();
        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.ExecuteNonQuery: return" + ProtocolCommandRetVal(cmd));
      }
      else
      {
        // Outside a transaction, error 1205 allows up to three attempts with 200 ms pauses. A
        // command deadlocked three times has waited 400 ms before the third exception is rethrown;
        // other errors are rethrown at once.
        var count = 0;

        while (true)
        {
          try
          {
            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 501, "SqlServerConnector.ExecuteNonQuery:" + pc);
            cmd.ExecuteNonQuery();
            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.ExecuteNonQuery: return" + ProtocolCommandRetVal(cmd));
            break;
          }
          catch (SqlException sqlException)
          {
            if (sqlException.Number == 1205)
            {
              count++;
              if (count == MaximumDeadLockRetry)
              {
                throw;
              }

              Thread.Sleep(DeadLockDelayInMSec);
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 206, "Deadlock, retry " + count);
            }
            else
            {
              throw;
            }
          }
        }
      }
    }

    /// <summary>
    /// Retrieve SqlCommand as Protocol Scalar
    /// </summary>
    /// <param name="cmd">SqlCommand to be executed</param>
    /// <returns>Object</returns>
    private object RetrieveScalar(SqlCommand cmd)
    {
      // Returns whatever ExecuteScalar gives: the first column of the first row, null when there
      // are no rows, or DBNull for a NULL value. Transaction and retry handling match
      // RetrieveNoValue.
      string pc = ProtocolCommand(cmd);
      if (_transaction != null)
      {
        cmd.Transaction = _transaction;
        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 501, "SqlServerConnector.ExecuteScalar:" + pc);
        object ret = cmd.ExecuteScalar();
        if (ret != null)
        {
          ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.ExecuteScalar: return " + ret);
        }
        else
        {
          ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.ExecuteScalar: return null");
        }

        // Inside a transaction the value is returned after one attempt, with no deadlock retry.
        return ret;
      }
      else
      {
        var count = 0;

        while (true)
        {
          try
          {
            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 501, "SqlServerConnector.ExecuteScalar:" + pc);
            object ret = cmd.ExecuteScalar();

            if (ret != null)
            {
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.ExecuteScalar: return " + ret);
            }
            else
            {
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.ExecuteScalar: return null");
            }

            return ret;
          }
          catch (SqlException sqlException)
          {
            if (sqlException.Number == 1205)
            {
              count++;
              if (count == MaximumDeadLockRetry)
              {
                throw;
              }

              Thread.Sleep(DeadLockDelayInMSec);
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 206, "Deadlock, retry " + count);
            }
            else
            {
              throw;
            }
          }
        }
      }
    }

    /// <summary>
    /// Retrieves the specified Adapter as Protocol DataTable
    /// </summary>
    /// <param name="adapter">SqlDataAdapter to be executed</param>
    /// <param name="table">DataTable</param>
    private void Retrieve(ref SqlDataAdapter adapter, ref DataTable table)
    {
      // The adapter's select command is logged and executed. Transaction and retry rules match
      // RetrieveNoValue, except that the table is managed as described below.
      string pc = ProtocolCommand(adapter.SelectCommand);
      if (_transaction != null)
      {
        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 501, "SqlServerConnector.Adapter.FillTable:" + pc);
        adapter.SelectCommand.Transaction = _transaction;
        // Inside a transaction the caller's table is filled directly, in a single attempt.
        adapter.Fill(table);
        ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.Adapter.FillTable: return" + ProtocolTable(table));
      }
      else
      {
        var count = 0;

        while (true)
        {
          try
          {
            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 501, "SqlServerConnector.Adapter.FillTable:" + pc);
            // A fresh table for each attempt keeps rows from a failed attempt out of the result.
            // Because table is passed by ref, the caller ends up holding the instance from the
            // final attempt.
            table = new DataTable();
            adapter.Fill(table);
            ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 502, "SqlServerConnector.Adapter.FillTable: return" + ProtocolTable(table));
            break;
          }
          catch (SqlException sqlException)
          {
            if (sqlException.Number == 1205)
            {
              count++;
              if (count == MaximumDeadLockRetry)
              {
                throw;
              }

              Thread.Sleep(DeadLockDelayInMSec);
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 206, "Deadlock, retry " + count);
              // The failed attempt's table is disposed before the next loop. On the third deadlock
              // the exception is rethrown before this point, so the last table is left undisposed.
              table.Dispose();
            }
            else
            {
              throw;
            }
          }
        }
      }
    }
    #endregion DataRetrieve
    #endregion Helpers
  }

  #endregion SqlServerConnector class
}
