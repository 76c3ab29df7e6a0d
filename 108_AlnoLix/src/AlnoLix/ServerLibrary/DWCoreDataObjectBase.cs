/*
 * Acts as a per-session gateway to one repository database. A login call first builds a
 * DatabaseConnections from a repository name, a repository registration or a fixed connection
 * string. It then loads the object-type list and the table of crypted properties, and finally
 * registers the user, either from an authentication ticket or through one of the SSO login paths.
 * Transactions, permission checks, raw SQL and the SSO settings in the oSetting and sSsoLink
 * tables all go through that DatabaseConnections, usually after CheckState has confirmed the
 * connection and the object list. A static cache lets one instance hand its connection set to
 * another instance by a numeric id, and Close removes that hand-off again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using AlnoLix.ServerAPI.Provider;
using AlnoLix.ServerLibrary.SSO;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.Tools.SSO.Exceptions;

using ZalneZa.Common.Application;
using ah = ZalneZa.Common.ah;

namespace AlnoLix.ServerLibrary
{
    public class DWCoreDataObjectBase : MarshalByRefObject,
						ServerAPI.Database.IDWCoreDataObjectBase,
						ServerAPI.Database.IDbTransaction,
						ServerAPI.Database.ISqlExec,
						ServerAPI.Database.ISsoConnection,
						ServerAPI.Database.ISsoConnString
    {
        /// <summary>
        /// Shared by every instance in the process. It maps an int id from _tempNextConnectionId to
        /// a DatabaseConnections. All access locks on the list itself, because any instance may add
        /// or take entries.
        /// </summary>
        private static readonly SortedList TempConnectionCache = new SortedList();

	/// <summary></summary>
	public DWCoreDataObjectBase()
	{
		// With _useConnectionString left false, every login method finds its database by
		// repository name or registration, not by a fixed string.
		UseLocalSso = false;
		Connected = false;
		_useConnectionString = false;
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreDataObject constructor");
	}

	/// <summary></summary>
	public DWCoreDataObjectBase(string connectionString, DatabaseProviderType providerType)
	{
		UseLocalSso = false;
		Connected = false;
		// Null and empty strings are both rejected before any field that depends on the string is
		// set.
		if((connectionString==null)||(connectionString.Length<=0))
		{
			throw new DWCoreEmptyArgumentException("ConnectionString");
		}
		_useConnectionString = true;
		// A string containing a ';' after its first character is stored as given; anything else
		// first goes through Plain.
		_connectionString = Plain(connectionString);
		_providerType = providerType;

		ApplicationContext.Log.LeaveFunction(GetType(), "DWCoreDataObject");
	}

        /// <summary>
        /// Static and only incremented while TempConnectionCache is locked. The first id handed out
        /// is 0, and ids are never reused within the process.
        /// </summary>
        private static int _tempNextConnectionId = 0;
        private DatabaseConnections _databaseConnections;
        /// <summary>
        /// Used as a set: keys are lower-cased object type names with at least one crypted
        /// property, and values are always null.
        /// </summary>
        private readonly SortedList _codedObjects = new SortedList();
        /// <summary>
        /// Maps "objecttype:COLUMN" (type lower-cased, column upper-cased) to the crypt type read
        /// in InitCodedPropertyList. For example, type "Person" with column "secret" is stored
        /// under "person:SECRET".
        /// </summary>
        private readonly Hashtable _codeds = new Hashtable(30);
        private Guid _internalUserId;
        private Guid _officialUserId;
        private string _userName = string.Empty;
        private string _culture = string.Empty;
        /// <summary>
        /// Filled by DatabaseConnections.RefreshObjectList. Its values are cast to string and
        /// spliced into stored procedure names by GenerateSpName.
        /// </summary>
        private SortedList _objects;

	private string _connectionString;
	private DatabaseProviderType _providerType;
	private bool _useConnectionString;

        ///<summary></summary>
	public string ConnectionString
	{
		get
		{
			// Returns null rather than throwing while no login has succeeded.
			return Connected ? _databaseConnections.ConnectionString : null;
		}
	}
        ///<summary></summary>
	public DatabaseProviderType DatabaseType
	{
		get
		{
			// Combined is the fallback when nothing is connected; the SSO link code also uses
			// Combined to mean "same database".
			return Connected ? _databaseConnections.DatabaseType : DatabaseProviderType.Combined;
		}
	}

        internal string Ticket { get; set; }

        /// <summary>
        /// Remembered so that RefreshObjectList reloads the list with the same initialization type
        /// that Initialize used.
        /// </summary>
        private EInititializeType _initType;

	/// <summary>
	/// Only ever set to false in the constructors, so LoginHelper always compares the ticket's SSO
	/// id with the linked SSO id.
	/// </summary>
	private bool UseLocalSso { get; set; }

	/// <summary></summary>
	public string CurrentUiCulture()
	{
		return Thread.CurrentThread.CurrentUICulture.Name;
	}


        ///<summary></summary>
	internal DatabaseConnections Connections
	{
		get
		{
			return _databaseConnections;
		}
	}
	///<summary></summary>
	protected SortedList ObjectList
	{
		get
		{
			return _objects;
		}
	}
	/// <summary></summary>
	protected bool IsCodedProperty(string objectType, string columnName)
	{
		// Builds the key exactly as InitCodedPropertyList does, so lookups ignore case in both the
		// type and the column part.
		string key = objectType.ToLowerInvariant() + ":" + columnName.ToUpperInvariant();
		return _codeds.ContainsKey(key);
	}

	/// <summary></summary>
	protected int GetPropertyCodedType(string objectType, string columnName)
	{
		// Stays 0 when the property is not crypted. Real entries come from the CryptType column,
		// or are 1 when the fallback query is used.
		int codedType = 0;
		string key = objectType.ToLowerInvariant() + ":" + columnName.ToUpperInvariant();
		if(_codeds.ContainsKey(key))
		{
			codedType = (int)_codeds[key];
		}
		return codedType;
	}

    /// <summary></summary>
	protected bool IsCodedObject(string objectType)
	{
		// Only the lower-cased type name is checked, matching how _codedObjects is filled.
		return _codedObjects.ContainsKey(objectType.ToLowerInvariant());
	}
	/// <summary></summary>
	protected internal bool CheckState()
	{
		// Never returns false: it either returns true or throws. Callers that write "CheckState()
		// && ..." therefore only skip the second call by way of an exception. The order matters:
		// connections must exist before IsConnected is asked, and one ReConnect attempt is made
		// before giving up.
		if(Connections==null)
		{
			throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_NoConnection);
		}
		if(!Connections.IsConnected())
		{
			if(!Connections.ReConnect())
			{
				throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_CannotReconnect);
			}
		}
		if(null==ObjectList)
		{
			throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_NoObjectList);
		}
		return true;
	}
	///<summary></summary>
	protected internal bool CheckState(string objectType)
	{
		// Unlike the parameterless overload, this tests the Connected flag instead of a null
		// Connections. After the shared checks it also requires objectType to be a key of
		// ObjectList.
		if(!Connected)
		{
			throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_NoConnection);
		}
		if(!Connections.IsConnected())
		{
			if(!Connections.ReConnect())
			{
				throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_CannotReconnect);
			}
		}
		if(ObjectList==null)
		{
			throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_NoObjectList);
		}
		if(ObjectList.ContainsKey(objectType))
		{
			return true;
		}
		throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_InvalidObjectType,objectType);
	}

	// INTERNAL MEMBERS
    internal ConnectionInformation ConnectionInformation
    {
        get
        {
            // Returns null instead of throwing when no connection set exists yet.
            return _databaseConnections != null ? _databaseConnections.ConnectionInformation : null;
        }
    }

	/// <summary>
	/// The name is the SpCode prefix, then the object list entry, then a version suffix. When
	/// DiffDbVersion is 0 the suffix is the current DbVersion; otherwise OffsetDbVersion shifts it
	/// by that difference. An unknown type throws before any lookup.
	/// </summary>
	internal string GenerateSpName(EnumSelectSpCode ecode, string objectType)
	{
		if(!ObjectList.ContainsKey(objectType))
		{
			throw new AlnoLix.Tools.DWCoreNotSupportedArgumentException("ObjectType",objectType);
		}
		if(_databaseConnections.DiffDbVersion==0)
		{
			return Definition.SpCode(ecode)+(string)ObjectList[objectType]+Global.DWCoreDefinition.DatabaseVersion.DbVersion;
		}
		return Definition.SpCode(ecode)+(string)ObjectList[objectType]+Global.DWCoreDefinition.DatabaseVersion.OffsetDbVersion(_databaseConnections.DiffDbVersion);
	}
	/// <summary>
	/// Builds the same three-part name for action procedures. There is no ObjectList check here, so
	/// a type missing from the list adds an empty middle part, because a null string concatenates
	/// as nothing.
	/// </summary>
	internal string GenerateSpName(EnumActionSpCode ecode, string objectType)
	{
		if(_databaseConnections.DiffDbVersion==0)
		{
			return Definition.SpCode(ecode)+(string)ObjectList[objectType]+Global.DWCoreDefinition.DatabaseVersion.DbVersion;
		}
		return Definition.SpCode(ecode)+(string)ObjectList[objectType]+Global.DWCoreDefinition.DatabaseVersion.OffsetDbVersion(_databaseConnections.DiffDbVersion);
	}

	internal bool InTransactionAndNotInPreClaimObjectList(string objectName)
	{
		// Throws through CheckState when disconnected; otherwise the answer comes from
		// DatabaseConnections.
		return CheckState() && Connections.InTransactionAndNotInPreClaimObjectList(objectName);
	}

	// -------------------------------
	// --- Copy parameterset to "shared" connection. ---
	// -------------------------------
	/// <summary>
	/// </summary>
	public int CurrentConnectionId
	{
		get
		{
			// Every read stores the current connection set under a fresh id, so two reads give two
			// ids for the same set. Close later removes all of them.
			return CacheConnectionTemporarily(ref _databaseConnections);
		}
	}

	/// <summary>
	/// </summary>
		
	public bool SetSharedConnection(int connectionId, string ticket)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreDataObject.SetSharedConnection", "connectionId", connectionId);
		// monitorLock is passed by reference so the finally block exits the monitor only if Enter
		// actually took it.
		bool monitorLock = false;
		try
		{
			Monitor.Enter(TempConnectionCache, ref monitorLock);
			if (TempConnectionCache.ContainsKey(connectionId))
			{
				// The entry is removed once taken, so an id can hand over a connection set only
				// once.
				_databaseConnections = (DatabaseConnections)TempConnectionCache[connectionId];
				TempConnectionCache.Remove(connectionId);
				Ticket = ticket;
				// Identity and culture are copied from the connection set, so this instance
				// reports the same user without logging in again.
				_internalUserId = _databaseConnections.InternalUserId;
				_officialUserId = _databaseConnections.OfficialUserId;
				_userName = _databaseConnections.UserName;
				_culture = _databaseConnections.Culture;
				Connected = true;
				// A new object list is loaded with this instance's _initType, which
				// SetSharedConnection itself never assigns. The coded property table is then
				// extended from the same database.
				_objects = new SortedList();
				RefreshObjectList();
				InitCodedPropertyList();
				return true;
			}
		}
		finally
		{
			if (monitorLock)
				Monitor.Exit(TempConnectionCache);
		}
		// Reached when the id was never issued, was already consumed, or was removed by Close.
		return false;
	}

	///<summary></summary>
	public bool Connected { get; private set; }

	/// <summary></summary>
	public string Culture()
	{
		// _culture starts empty, so the first call falls back to the thread's UI culture and keeps
		// it.
		if(_culture==string.Empty)
		{
			_culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
		}
		return _culture;
	}
	/// <summary></summary>
	public void Culture(string cultureString)
	{
		// Also pushed to the connection set when one exists, so database-side calls use the same
		// culture.
		if(_culture!=cultureString)
		{
			_culture = cultureString;
			if(_databaseConnections!=null)
			{
				_databaseConnections.Culture = cultureString;
			}
		}
	}

    /// <summary></summary>
	public bool CreateUniqueNames
	{
		get
		{
			// Reads as false and ignores writes while not connected, because no connection set is
			// guaranteed to exist then.
			return Connected && _databaseConnections.CreateUniqueNames;
		}
		set
		{
			if(Connected)
			{
				_databaseConnections.CreateUniqueNames = value;
			}
		}
	}

	///<summary></summary>
	public void SetCommandTimeout(int sec)
	{
		// HasPermission runs CheckState, so a disconnected object throws before the permission
		// itself is evaluated.
		if(HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E"))
		{//Administer COS
			Connections.SetCommandTimeout(sec);
			return;
		}
		throw new DWCorePermissionException("Administer COS");
	}
	///<summary></summary>
	public int GetCommandTimeout()
	{
		// Any failure, including having no connection set, yields 0 instead of an exception.
		int to = 0;
		try
		{
			to = Connections.GetCommandTimeout();
		}
		catch(Exception)
		{
		}
		return to;
	}

	///<summary></summary>
	public DateTime GetCurrentDbTime()
	{
		// Before initialization the local machine clock is used instead of the database clock.
		return _databaseConnections != null ? _databaseConnections.GetCurrentDbTime() : DateTime.Now;
	}

	///<summary></summary>
	public string GetDbDateConverter()
	{
		// Returns an empty string instead of throwing while no connection set exists.
		return _databaseConnections != null ? _databaseConnections.GetDbDateConverter() : string.Empty;
	}

	///<summary></summary>
	public string GetDbDateFormat()
	{
		return _databaseConnections != null ? _databaseConnections.GetDbDateFormat() : string.Empty;
	}


	// ***************************
	// ***** ISsoConnString *****
	// ***************************
	bool ServerAPI.Database.ISsoConnString.LoginSso(string repositoryName, string culture)
	{
		// Initializes read-only admin access with database updates allowed, but registers no user.
		// It always reports success and marks the object as connected.
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnString.LoginSso", "repositoryName", repositoryName);
		if(!Connected)
		{
			if(_useConnectionString)
			{
				Initialize(_connectionString,_providerType,ServerAPI.Provider.EInititializeType.AdminReadOnly, true);
			}
			else
			{
				Initialize(repositoryName, ServerAPI.Provider.EInititializeType.AdminReadOnly, true);
			}
		}
		_culture = culture;
		Connected = true;
		return true;
	}
	string ServerAPI.Database.ISsoConnString.SsoConnectionString()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnString.SsoConnectionString");
		// A null result means sSsoLink has no row. One row is inserted and the query is repeated,
		// so the second read is expected to return the stored single space.
		object cs = _databaseConnections.ExecuteScalar("select Connectionstring from sSsoLink #NOLOCKHINT#");
		string code;
		if(cs==null)
		{
			InitialSsoLinkRecord();
			cs = _databaseConnections.ExecuteScalar("select Connectionstring from sSsoLink #NOLOCKHINT#");
			code = cs.ToString();
		}
		else
		{
			code = cs.ToString();
		}
		// Values of length 0 or 1, such as the single space written by InitialSsoLinkRecord or by
		// the setter, come back as an empty string and are not decoded.
		if(code.Length>1)
		{
			try
			{
				// DeCode derives its key from SsoId, so a value decodes only while oSetting holds
				// the same SSOGuid that was used when it was stored.
				code = DeCode(code);
			}
			catch(Exception e)
			{
				throw new DWCoreSSOLinkException(e);
			}
		}
		else
		{
			code = string.Empty;
		}
		return code;
	}
	DatabaseProviderType ServerAPI.Database.ISsoConnString.SsoDatabaseType()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnString.SsoDatabaseType");
		// A missing row is created first. A DBNull column, written when the provider type was
		// Combined or unknown, also yields Combined.
		object idDbType = _databaseConnections.ExecuteScalar("select IDDBType from sSsoLink #NOLOCKHINT#");
		if(idDbType==null)
		{
			InitialSsoLinkRecord();
			idDbType = _databaseConnections.ExecuteScalar("select IDDBType from sSsoLink #NOLOCKHINT#");
		}
		if(!(idDbType is DBNull))
		{
			// Compared after upper-casing, using the same fixed identifiers that the setter writes
			// for each provider.
			switch(idDbType.ToString().ToUpper())
			{
				case "F1C68944-CC04-4BD3-9050-32030C241ED3":
					return DatabaseProviderType.SqlServer2000;
				case "82296779-AB93-4AC7-991C-05B061FA0A2E":
					return DatabaseProviderType.Oracle8i;
				case "3FD895CD-3B9E-4BE5-B91A-724EC110C8C3":
					return DatabaseProviderType.Oracle9i;
				default:
					return DatabaseProviderType.Combined;
			}
		}
		return DatabaseProviderType.Combined;
	}
	void ServerAPI.Database.ISsoConnString.SsoConnectionString(string connectionString, DatabaseProviderType type, bool isSsoLinkAdmin)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnString.SsoConnectionString");
		// A caller that passes isSsoLinkAdmin skips the permission lookup entirely.
		if(isSsoLinkAdmin || HasPermission("9EBB6CDB-2885-4DCE-8B88-2540B0989451"))
		{
			if(connectionString==null)
			{
				throw new DWCoreEmptyArgumentException("ConnectionString");
			}
			// encrypt connectionstring !!!
			string code = connectionString;
			// Strings of length 0 or 1 are stored as a single space, which the getter turns back
			// into an empty string.
			if(code.Length>1)
			{
				try
				{
					code = Code(code);
				}
				catch(Exception e)
				{
					throw new DWCoreSSOLinkException(e);
				}
			}
			else
			{
				code = " ";
			}
			string idDb;
			// Mirrors the mapping in SsoDatabaseType. Combined and any other value clear IDDBType,
			// which then reads back as Combined.
			switch(type)
			{
				case DatabaseProviderType.SqlServer2000:
					idDb = "F1C68944-CC04-4BD3-9050-32030C241ED3";
					break;
				case DatabaseProviderType.Oracle8i:
					idDb = "82296779-AB93-4AC7-991C-05B061FA0A2E";
					break;
				case DatabaseProviderType.Oracle9i:
					idDb = "3FD895CD-3B9E-4BE5-B91A-724EC110C8C3";
					break;
				case DatabaseProviderType.Combined:
					idDb = string.Empty;
					break;
				default:
					idDb = string.Empty;
					break;
			}
			string update;
			if(idDb.Length>0)
			{
				// The UPDATE has no WHERE clause, so it changes every row in sSsoLink.
				update = string.Format("UPDATE sSsoLink SET Connectionstring='{0}', IDDBType='{1}'",code,idDb);
			}
			else
			{
				update = string.Format("UPDATE sSsoLink SET Connectionstring='{0}', IDDBType=NULL ",code);
			}
			_databaseConnections.ExecuteNoneQuery(update);
			return;
		}
		throw new DWCorePermissionException("SecurityAdmin");
	}

	void ServerAPI.Database.ISsoConnString.SetNextUserId(string userId)
	{
		// Does nothing before initialization.
		if (_databaseConnections != null)
		{
			_databaseConnections.SetNextUserId(userId);
		}
	}
	// -----------------
	// --- ISqlExec
	// -----------------
    void ServerAPI.Database.ISqlExec.ExecuteNonQuery(string sql)
	{
		// Null and empty SQL are rejected before Connections is touched.
		if((sql==null)||(sql.Length<=0))
		{
			throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Sql");
		}
		Connections.ExecuteNoneQuery(sql);
	}

    DataTable ServerAPI.Database.ISqlExec.Execute(string sql)
	{
		// Same argument rule as ExecuteNonQuery; the DataTable comes straight from
		// Connections.Execute.
		if((sql==null)||(sql.Length<=0))
		{
			throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Sql");
		}
		return Connections.Execute(sql);
	}
        bool ServerAPI.Database.ISsoConnection.LoginSso(string repositoryName, string culture, bool allowUpdateDatabase)
        {
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.LoginSso", "repositoryName", repositoryName, "culture", culture, "allowUpdateDatabase", allowUpdateDatabase);
                // Initialization happens only once per object; a later call on a connected object
                // goes straight to user registration.
                if (!Connected)
                {
                        try
                        {
                                if (_useConnectionString)
                                {
                                        Initialize(_connectionString, _providerType, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
                                }
                                else
                                {
                                        Initialize(repositoryName, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
                                }
                        }
                        catch (Exception e)
                        {
                                string str;

                                // Wraps the failure in DWCoreMissingRepositoryException. With a
                                // connection string, every "Password=…" segment is removed before
                                // it goes into the exception: "Server=a;Password=x;Db=b" becomes
                                // "Server=a;Db=b".
                                if (_useConnectionString)
                                    str = Regex.Replace(_connectionString, "Password=[^;]{0,};{0,1}", string.Empty, RegexOptions.IgnoreCase);
                                else
                                    str = repositoryName;

                                // Only the exact DWCoreNotSupportedDatabaseVersionException type
                                // is rethrown unwrapped; derived types are wrapped like any other
                                // error.
                                if (e.GetType() == typeof(DWCoreNotSupportedDatabaseVersionException))
                                    throw; //WISDOM-13560

                                throw new DWCoreMissingRepositoryException(str, e);
                        }
                }

                _culture = culture;
                try
                {
                        // Reading SsoId creates the oSetting row when none exists, so the row is
                        // there before RegisterSsoUser runs.
                        var SsoId = ((ServerAPI.Database.ISsoConnection)this).SsoId;
                        if (_databaseConnections.RegisterSsoUser(culture))
                        {
                                Connected = true;
                                return true;
                        }

                        // A refused registration clears Connected. An exception is only logged,
                        // returns false and leaves Connected as it was.
                        Connected = false;
                        ApplicationContext.Log.Debug(GetType(), 101, "LoginSso: RegisterSsoUser failed. Not connected");
                        return false;
                }
                catch (Exception e)
                {
                        ApplicationContext.Log.Debug(GetType(), 101, "LoginSso: RegisterSsoUser failed. Not connected: {0}.", e.Message);
                }
                return false;
        }

        bool ServerAPI.Database.ISsoConnection.LoginSso(IRepositoryRegistration commonObjectStore, string culture, bool allowUpdateDatabase)
        {
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.LoginSso", "commonObjectStore", commonObjectStore);
                if (!Connected)
                {
                        try
                        {
                                if (_useConnectionString)
                                {
                                        Initialize(_connectionString, _providerType, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
                                }
                                else
                                {
                                        Initialize(commonObjectStore, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
                                }
                        }
                        catch (Exception e)
                        {
                                string str;

                                // The message names the repository by cleaned connection string,
                                // by registration name, or by a fixed marker when neither exists.
                                if (_useConnectionString)
                                    str = Regex.Replace(_connectionString, "Password=[^;]{0,};{0,1}", string.Empty, RegexOptions.IgnoreCase);
                                else if (commonObjectStore != null)
                                    str = commonObjectStore.Name;
                                else
                                    str = "-not defined-";

                                if (e.GetType() == typeof(DWCoreNotSupportedDatabaseVersionException))
                                    throw; //WISDOM-13560

                                throw new DWCoreMissingRepositoryException(str, e);
                        }
                }

                _culture = culture;
                try
                {
                        var SsoId = ((ServerAPI.Database.ISsoConnection)this).SsoId;
                        if (_databaseConnections.RegisterSsoUser(culture))
                        {
                                Connected = true;
                                return true;
                        }

                        // Same flow as the repository-name overload, but exceptions from
                        // registration are swallowed without a log entry.
                        Connected = false;
                        return false;
                }
                catch (Exception)
                {
                }
                return false;
        }

	bool ServerAPI.Database.ISsoConnection.LoginSso(string repositoryName, string userName, string[] authobjIDs, string culture, bool allowUpdateDatabase)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.LoginSso", "repositoryName", repositoryName, "userName", userName);
		// There is no try block here, so initialization errors reach the caller unwrapped.
		if(!Connected)
		{
			if(_useConnectionString)
			{
				Initialize(_connectionString,_providerType, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
			}
			else
			{
				Initialize(repositoryName, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
			}
		}
		return LoginSsoHelper(userName, authobjIDs, culture);
	}
	bool ServerAPI.Database.ISsoConnection.LoginSso(IRepositoryRegistration commonObjectStore, string userName, string[] authobjIDs, string culture, bool allowUpdateDatabase)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.LoginSso", "commonObjectStore", commonObjectStore, "userName", userName);
		// Same as the repository-name overload with user and authorization ids, but the database
		// is found through the registration object.
		if(!Connected)
		{
			if(_useConnectionString)
			{
				Initialize(_connectionString, _providerType, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
			}
			else
			{
				Initialize(commonObjectStore, ServerAPI.Provider.EInititializeType.SsoReadOnly, allowUpdateDatabase);
			}
		}
		return LoginSsoHelper(userName, authobjIDs, culture);
	}

	DataTable ServerAPI.Database.ISsoConnection.GetSsoPermissions()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.GetSsoPermissions");
		// Returns the SSO permission table only after CheckState succeeds; CheckState throws
		// rather than returning false.
		if(CheckState())
		{
			return _databaseConnections.CallSsoPermissionstoDataTable();
		}
		return null;
	}
	bool ServerAPI.Database.ISsoConnection.HasSsoPermission(string permissionId)
	{
		// The argument is validated before logging and before CheckState.
		if((permissionId==null)||(permissionId.Length<=0))
		{
			throw new DWCoreEmptyArgumentException("PermissionID");
		}
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.HasSsoPermission", "permissionId", permissionId);
		if(CheckState())
		{
			return _databaseConnections.CallHasSsoPermission(permissionId);
		}
		return false;
	}
	bool ServerAPI.Database.ISsoConnection.HasSsoPermission(ServerAPI.Database.SsoPermissionType permission)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "ISsoConnection.HasSsoPermission", "permission", permission);
		// Maps each enum value to a fixed permission identifier and delegates to the string
		// overload. Enum values not listed return false.
		switch(permission)
		{
			case ServerAPI.Database.SsoPermissionType.Admin:
				return ((ServerAPI.Database.ISsoConnection)this).HasSsoPermission("62ABC862-6B5C-4174-8EDE-2CE541A2402E");
			case ServerAPI.Database.SsoPermissionType.LoginAs:
				return ((ServerAPI.Database.ISsoConnection)this).HasSsoPermission("9269B6EB-DA07-4966-8B2D-DC91AA876693");
			case ServerAPI.Database.SsoPermissionType.Password:
				return ((ServerAPI.Database.ISsoConnection)this).HasSsoPermission("C02E701D-4A93-422A-B81E-8BB6A1250B50");
		}
		return false;
	}

	string ServerAPI.Database.ISsoConnection.SsoId
	{
		get
		{
			// A null result means there is no oSetting row; InitialSsoRecord creates one with a
			// new GUID before the read is repeated. A DBNull column converts to an empty string.
			object ssoGuid = _databaseConnections.ExecuteScalar("select SSOGuid from oSetting #NOLOCKHINT#");
			string code;
			if(ssoGuid==null)
			{
				InitialSsoRecord();
				ssoGuid = _databaseConnections.ExecuteScalar("select SSOGuid from oSetting #NOLOCKHINT#");
				code = ssoGuid.ToString();
			}
			else
			{
				code = ssoGuid.ToString();
			}
			return code;
		}
	}
	long ServerAPI.Database.ISsoConnection.SsoTimeoutMinutes
	{
		get
		{
			// The TicketTimeout column is converted with Convert.ToInt32 and widened to long, so
			// stored values beyond the int range throw.
			object ssoTimeout = _databaseConnections.ExecuteScalar("select TicketTimeout from oSetting #NOLOCKHINT#");
			long timeout;
			if(ssoTimeout==null)
			{
				InitialSsoRecord();
				ssoTimeout = _databaseConnections.ExecuteScalar("select TicketTimeout from oSetting #NOLOCKHINT#");
				timeout = Convert.ToInt32(ssoTimeout.ToString());
			}
			else
			{
				timeout = Convert.ToInt32(ssoTimeout.ToString());
			}
			return timeout;
		}
		set
		{
			// Every oSetting setter follows one pattern: it requires the Admin SSO permission,
			// reads the current value (which may create the row), and issues an UPDATE without a
			// WHERE clause only when the value changes.
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				long check = ((ServerAPI.Database.ISsoConnection)this).SsoTimeoutMinutes;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET TicketTimeout={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	string ServerAPI.Database.ISsoConnection.SsoName
	{
		get
		{
			object name = _databaseConnections.ExecuteScalar("select Name from oSetting #NOLOCKHINT#");
			string code;
			if(name==null)
			{
				InitialSsoRecord();
				name = _databaseConnections.ExecuteScalar("select Name from oSetting #NOLOCKHINT#");
				code = name.ToString();
			}
			else
			{
				code = name.ToString();
			}
			return code;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				string check = ((ServerAPI.Database.ISsoConnection)this).SsoName;
				if(check!=value)
				{
					// Single quotes are doubled and null is written as an empty string. The N
					// prefix marks the literal as Unicode.
					string update = string.Format("UPDATE oSetting SET Name=N'{0}'",(value ?? string.Empty).Replace("'", "''"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	string ServerAPI.Database.ISsoConnection.SsoDescription
	{
		get
		{
			object descr = _databaseConnections.ExecuteScalar("select Description from oSetting #NOLOCKHINT#");
			string code;
			if(descr==null)
			{
				InitialSsoRecord();
				descr = _databaseConnections.ExecuteScalar("select Description from oSetting #NOLOCKHINT#");
				code = descr.ToString();
			}
			else
			{
				code = descr.ToString();
			}
			return code;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				string check = ((ServerAPI.Database.ISsoConnection)this).SsoDescription;
				if(check!=value)
				{
					// Escaped the same way as SsoName: quotes doubled, null stored as empty.
					string update = string.Format("UPDATE oSetting SET Description=N'{0}'",(value ?? string.Empty).Replace("'", "''"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	int ServerAPI.Database.ISsoConnection.MinimumPasswordLength
	{
		get
		{
			// Like every integer setting here, the value is parsed from its string form, so a
			// DBNull column fails in Convert.ToInt32.
			object pwd = _databaseConnections.ExecuteScalar("select PwdMinLen from oSetting #NOLOCKHINT#");
			int value;
			if(pwd==null)
			{
				InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdMinLen from oSetting #NOLOCKHINT#");
				value = Convert.ToInt32(pwd.ToString());
			}
			else
			{
				value = Convert.ToInt32(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				// The current value is widened to long before comparison; the update is still
				// skipped when the value is unchanged.
				long check = ((ServerAPI.Database.ISsoConnection)this).MinimumPasswordLength;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdMinLen={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	int ServerAPI.Database.ISsoConnection.MaximumPasswordLength
	{
		get
		{
			// Read and created on demand exactly like PwdMinLen.
			object pwd = _databaseConnections.ExecuteScalar("select PwdMaxLen from oSetting #NOLOCKHINT#");
			int value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdMaxLen from oSetting #NOLOCKHINT#");
				value = Convert.ToInt32(pwd.ToString());
			}
			else
			{
				value = Convert.ToInt32(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				int check = ((ServerAPI.Database.ISsoConnection)this).MaximumPasswordLength;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdMaxLen={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	int ServerAPI.Database.ISsoConnection.MaximumBadLoginAttemps
	{
		get
		{
			// Same on-demand read pattern; the value is the MaxBadLogins column.
			object pwd = _databaseConnections.ExecuteScalar("select MaxBadLogins from oSetting #NOLOCKHINT#");
			int value;
			if(pwd==null)
			{
				InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select MaxBadLogins from oSetting #NOLOCKHINT#");
				value = Convert.ToInt32(pwd.ToString());
			}
			else
			{
				value = Convert.ToInt32(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				int check = ((ServerAPI.Database.ISsoConnection)this).MaximumBadLoginAttemps;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET MaxBadLogins={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	int ServerAPI.Database.ISsoConnection.MaximumPasswordLifetime
	{
		get
		{
			// Same on-demand read pattern; the value is the PwdMaxLife column.
			object pwd = _databaseConnections.ExecuteScalar("select PwdMaxLife from oSetting #NOLOCKHINT#");
			int value;
			if(pwd==null)
			{
				InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdMaxLife from oSetting #NOLOCKHINT#");
				value = Convert.ToInt32(pwd.ToString());
			}
			else
			{
				value = Convert.ToInt32(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				int check = ((ServerAPI.Database.ISsoConnection)this).MaximumPasswordLifetime;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdMaxLife={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	int ServerAPI.Database.ISsoConnection.MaximumPasswordHistorySize
	{
		get
		{
			// Same on-demand read pattern; the value is the PwdHistSize column.
			object pwd = _databaseConnections.ExecuteScalar("select PwdHistSize from oSetting #NOLOCKHINT#");
			int value;
			if(pwd==null)
			{
				InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdHistSize from oSetting #NOLOCKHINT#");
				value = Convert.ToInt32(pwd.ToString());
			}
			else
			{
				value = Convert.ToInt32(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				int check = ((ServerAPI.Database.ISsoConnection)this).MaximumPasswordHistorySize;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdHistSize={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.UseCaseSensitivePassword
	{
		get
		{
			// Boolean settings are parsed from their string form by DWConvertion.ToBoolean and
			// written back as the literal 1 or 0.
			object pwd = _databaseConnections.ExecuteScalar("select PwdCS from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
				InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdCS from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).UseCaseSensitivePassword;
				if(check!=value)
				{
					// Written as an unquoted 1 or 0, so the column receives a numeric flag.
					string update = string.Format("UPDATE oSetting SET PwdCS={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	int ServerAPI.Database.ISsoConnection.MaximumNumberOfRepeatedCharacters
	{
		get
		{
			// Same on-demand read pattern; the value is the MaxRepChars column.
			object pwd = _databaseConnections.ExecuteScalar("select MaxRepChars from oSetting #NOLOCKHINT#");
			int value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select MaxRepChars from oSetting #NOLOCKHINT#");
				value = Convert.ToInt32(pwd.ToString());
			}
			else
			{
				value = Convert.ToInt32(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				int check = ((ServerAPI.Database.ISsoConnection)this).MaximumNumberOfRepeatedCharacters;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET MaxRepChars={0}",value.ToString());
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.RequestLowerCharInPassword
	{
		get
		{
			// The four PwdStrong columns each hold one required character class; all use the same
			// read-and-update pattern.
			object pwd = _databaseConnections.ExecuteScalar("select PwdStrongLChar from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
				InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdStrongLChar from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).RequestLowerCharInPassword;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdStrongLChar={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.RequestUpperCharInPassword
	{
		get
		{
			object pwd = _databaseConnections.ExecuteScalar("select PwdStrongUChar from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdStrongUChar from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).RequestUpperCharInPassword;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdStrongUChar={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.RequestNumberInPassword
	{
		get
		{
			object pwd = _databaseConnections.ExecuteScalar("select PwdStrongNumber from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdStrongNumber from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).RequestNumberInPassword;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdStrongNumber={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.RequestSpeacialCharInPassword
	{
		get
		{
			object pwd = _databaseConnections.ExecuteScalar("select PwdStrongSpecial from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdStrongSpecial from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).RequestSpeacialCharInPassword;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdStrongSpecial={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.AllowNameAsPassword
	{
		get
		{
			// Read through the same on-demand pattern as the other boolean settings.
			object pwd = _databaseConnections.ExecuteScalar("select PwdEqualName from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select PwdEqualName from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).AllowNameAsPassword;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET PwdEqualName={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}
	bool ServerAPI.Database.ISsoConnection.DisablePasswordPolicy
	{
		get
		{
			// Read through the same on-demand pattern as the other boolean settings.
			object pwd = _databaseConnections.ExecuteScalar("select DisablePwdSec from oSetting #NOLOCKHINT#");
			bool value;
			if(pwd==null)
			{
                InitialSsoRecord();
				pwd = _databaseConnections.ExecuteScalar("select DisablePwdSec from oSetting #NOLOCKHINT#");
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			else
			{
				value = DWConvertion.ToBoolean(pwd.ToString());
			}
			return value;
		}
		set
		{
			if(((ServerAPI.Database.ISsoConnection)this).HasSsoPermission(ServerAPI.Database.SsoPermissionType.Admin))
			{
				bool check = ((ServerAPI.Database.ISsoConnection)this).DisablePasswordPolicy;
				if(check!=value)
				{
					string update = string.Format("UPDATE oSetting SET DisablePwdSec={0}",(value?"1":"0"));
					_databaseConnections.ExecuteNoneQuery(update);
				}
				return;
			}
			throw new DWCorePermissionException("SsoAdministration");
		}
	}

	// ------------------------ IDbTransaction ------------------------
	///<summary></summary>
	public void BeginTransaction()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "IDbTransaction.BeginTransaction");
		// Transaction calls are forwarded only after CheckState, which throws when disconnected
		// rather than skipping the call.
		if(CheckState())
		{
			Connections.BeginTransaction();
		}
	}
	///<summary></summary>
	public void BeginTransaction(string[] objectNames)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "IDbTransaction.BeginTransaction", "objectNames", objectNames);
		var sb = new StringBuilder();
		if(objectNames!=null)
		{
			for(int i=0;i<objectNames.Length;i++)
			{
				if(sb.Length>0)
				{
					sb.Append(",");
				}
				if(objectNames[i]!=null)
				{
					sb.Append(objectNames[i]);
				}
			}
		}
		if(CheckState())
		{
			// The objectNames array is forwarded unchanged, null entries included.
			Connections.BeginTransaction(objectNames);
		}
	}
	///<summary></summary>
	public void CommitTransaction()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "IDbTransaction.CommitTransaction");
		if(CheckState())
		{
			// Same CheckState guard as BeginTransaction; the commit itself is done by
			// DatabaseConnections.
			Connections.CommitTransaction();
		}
	}
	///<summary></summary>
	public void RollbackTransaction()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "IDbTransaction.RollbackTransaction");
		if(CheckState())
		{
			Connections.RollbackTransaction();
		}
	}
	///<summary></summary>
	public bool InTransaction()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "IDbTransaction.InTransaction");
		// Returns false only when the connection set says so; a disconnected object throws
		// instead.
		return CheckState() && Connections.InTransaction();
	}

	public bool InnerTransactionRollbacked()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "IDbTransaction.InnerTransactionRollbacked");
		// Same guard as InTransaction, delegating to the connection set's own inner rollback
		// state.
		return CheckState() && Connections.InnerTransactionRollbacked();
	}


	// ------------------------ DWCoreObject ------------------------
	///<summary></summary>
	public void Close()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.Close");
		// Removes every cache entry that holds this connection set, however many
		// CurrentConnectionId reads created, so no later SetSharedConnection can receive a closed
		// set.
		lock(TempConnectionCache)
		{
			while(TempConnectionCache.ContainsValue(_databaseConnections))
			{
				TempConnectionCache.RemoveAt(TempConnectionCache.IndexOfValue(_databaseConnections));
			}
		}
		if(_databaseConnections!=null)
		{
			_databaseConnections.Close();
		}
		// The user name is cleared while _databaseConnections is still set, so the cleared name
		// also reaches the connection set before the reference is dropped.
		SetUserName(string.Empty);
		_databaseConnections = null;
		Connected = false;
		_objects = null;
	}

	///<summary></summary>
	public IEnumerable<string> ListOfRepositoryNames()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.ListOfRepositoryNames");
		// The repository list comes from the configured registrations; an instance bound to a
		// fixed connection string offers none.
		if (!_useConnectionString)
		{
			return
				DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations.Select(cos => cos.Name).ToArray();
		}
		return new string[0];
	}

        public string DatabaseBuildVersion()
        {
            // "?" is returned when no 'Build Version' row exists. No CheckState runs here, so the
            // connection set must already be initialized.
            var ret = "?";
            object o = _databaseConnections.ExecuteScalar("select Version from sObjStore #NOLOCKHINT# where (Name='Build Version')");
            if (o != null)
                ret = o.ToString();
            return ret;
        }

	///<summary></summary>
        public bool Login(string repositoryName, string ticket, string culture)
        {
            return LoginHelper(null, repositoryName, ticket, culture);
        }

        public bool Login(IRepositoryRegistration commonObjectStore, string ticket, string culture)
        {
            // A registration is required here, while the name overload passes null and relies on
            // the repository name alone.
            if (commonObjectStore == null)
            {
                throw new DWCoreEmptyArgumentException("CommonObjectStore");
            }
            return LoginHelper(commonObjectStore, commonObjectStore.Name, ticket, culture);
        }

	///<summary></summary>
	public DataTable GetPermissions(string permissionTypeId)
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.GetPermissions", "permissionTypeId", permissionTypeId);
		// Only null is rejected; an empty type id is passed on to the database call.
		if(permissionTypeId==null)
		{
			throw new DWCoreEmptyArgumentException("PermissionTypeID");
		}
		if(CheckState())
		{
			return Connections.CallPermissionstoDataTable(permissionTypeId);
		}
		return null;
	}
	///<summary></summary>
	public bool HasPermission(string permissionId)
	{
		if((permissionId==null)||(permissionId.Length<=0))
		{
			throw new DWCoreEmptyArgumentException("PermissionID");
		}
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.HasPermission", "permissionId", permissionId);
		// The argument check runs before CheckState, so a bad id fails even on a disconnected
		// object.
		return CheckState() && Connections.CallHasPermission(permissionId);
	}

	///<summary></summary>
	public void RefreshObjectList()
	{
			ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.RefreshObjectList:");
			if(CheckState())
			{
				// Uses the _initType chosen by the last Initialize, not a type passed by the
				// caller.
				_objects = _databaseConnections.RefreshObjectList(_initType);
			}
	}
	/// <summary>
	/// Checks connection state and refreshes the database object list (if required).
	/// </summary>
	public void CheckAndRefreshObjectList()
	{
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.CheckAndRefreshObjectList:");
		// Any non-empty list is treated as current, so entries added to the database later appear
		// only after an explicit RefreshObjectList.
		if ((_objects != null) && (_objects.Count > 0))
		{ 
			//Do nothing, the list already exists so there is no need to refresh the ObjectList
			return;
		}
		RefreshObjectList();
	}
	///<summary></summary>
	public Guid CosId()
	{
		if(Connected)
		{
			// Guid.Empty is returned when disconnected or when SsoId cannot be parsed as a GUID,
			// because every exception is caught.
			try
			{
				var id = new Guid(((ServerAPI.Database.ISsoConnection)this).SsoId);
				return id;
			}
			catch
			{
			}
		}
		return Guid.Empty;
	}
	///<summary></summary>
	public Guid UserId()
	{
		// Unlike CosId, this throws instead of returning Guid.Empty while disconnected.
		if(Connected)
		{
			return _officialUserId;
		}
		throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_UserIDNotSet);
	}
	///<summary></summary>
	public string Username()
	{
		if(Connected)
		{
			return _userName;
		}
		throw new DWCoreException(Resource.Strings_Exceptions.Exp_Library_UserIDNotSet);
	}

	/// <summary>
	/// Treats a string with no ';', or only a leading one, as needing ah.Decrypt. For example,
	/// "Server=x;Db=y" has its first ';' at index 8 and is kept as is. If ah.Decrypt throws, the
	/// original text is used.
	/// </summary>
	private string Plain(string connectionString)
	{
		string plainConnection = connectionString;
		if(connectionString.IndexOf(';')<=0)
		{
			try
			{
				plainConnection = ah.Decrypt(plainConnection);
			}
			catch(Exception)
			{
				plainConnection = connectionString;
			}
		}
		return plainConnection;
	}

        private void Initialize(string repositoryName, EInititializeType type, bool allowUpdateDatabase)
        {
            // The steps must run in this order: the type is recorded for later refreshes, a new
            // connection set is created with the current user name, Init opens it, and only then
            // can the object list and crypted properties be queried.
            _initType = type;
            _databaseConnections = new DatabaseConnections(_userName);
            _databaseConnections.Init(repositoryName, string.Empty, allowUpdateDatabase);
            _objects = _databaseConnections.RefreshObjectList(type);
            InitCodedPropertyList();
        }
        private void Initialize(IRepositoryRegistration commonObjectStore, EInititializeType type, bool allowUpdateDatabase)
        {
            // Same sequence as the repository-name overload; only the Init call differs.
            _initType = type;
            _databaseConnections = new DatabaseConnections(_userName);
            _databaseConnections.Init(commonObjectStore, string.Empty, allowUpdateDatabase);
            _objects = _databaseConnections.RefreshObjectList(type);
            InitCodedPropertyList();
        }
        private void Initialize(string connectionString, DatabaseProviderType providerType, EInititializeType type, bool allowUpdateDatabase)
        {
            // Same sequence as the other overloads, with the provider type taken from the
            // constructor.
            _initType = type;
            _databaseConnections = new DatabaseConnections(_userName);
            _databaseConnections.Init(connectionString, providerType, string.Empty, allowUpdateDatabase);
            _objects = _databaseConnections.RefreshObjectList(type);
            InitCodedPropertyList();
        }

	/// <summary>
	/// Fills _codeds and _codedObjects from the object-type and property tables. The ContainsKey
	/// guards make repeated calls add only new entries. If the first query fails with
	/// DWCoreDatabaseException, both collections are cleared and a query without CryptType runs,
	/// giving every crypted property type 1.
	/// </summary>
	private void InitCodedPropertyList()
	{
		string sql;
		try
		{
			sql = "select sObjType.Name, sObjProp.Name, sObjProp.CryptType from sObjType #NOLOCKHINT#, sObjProp #NOLOCKHINT#" + 
				" where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsCrypted='1')";
			using (DataTable dt = _databaseConnections.Execute(sql))
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					string objectType = dt.Rows[i][0].ToString().ToLowerInvariant();
					string propertyName = dt.Rows[i][1].ToString().ToUpperInvariant();

					string key = objectType + ":" + propertyName;
					if (!_codeds.ContainsKey(key))
					{
						// CryptType is read as a 16-bit value and stored as an int.
						int cryptoType = Convert.ToInt16(dt.Rows[i][2]);
						_codeds.Add(key, cryptoType);
					}
					if (!_codedObjects.ContainsKey(objectType))
					{
						_codedObjects.Add(objectType, null);
					}
				}
			}
		}
		catch (DWCoreDatabaseException)
		{
			//For backward compability
			sql = "select sObjType.Name, sObjProp.Name from sObjType #NOLOCKHINT#, sObjProp #NOLOCKHINT#" + 
				" where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsCrypted='1')";
			// Clearing first discards any entries the failed first pass added, before the fallback
			// query refills them.
			_codeds.Clear();
			_codedObjects.Clear();
			using (DataTable dt = _databaseConnections.Execute(sql))
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					string objectType = dt.Rows[i][0].ToString().ToLowerInvariant();
					string propertyName = dt.Rows[i][1].ToString().ToUpperInvariant();

					string key = objectType + ":" + propertyName;
					if (!_codeds.ContainsKey(key))
					{
						// Without a CryptType column, every crypted property gets type 1.
						int cryptoType = 1;
						_codeds.Add(key, cryptoType);
					}
					if (!_codedObjects.ContainsKey(objectType))
					{
						_codedObjects.Add(objectType, null);
					}
				}
			}
		}
    }

	private int CacheConnectionTemporarily(ref DatabaseConnections connections)
	{
		int connectionId = -1;
		bool monitorLock = false;
		try
		{
			Monitor.Enter(TempConnectionCache, ref monitorLock);
			// Read and increment happen under the lock, so two instances caching at the same time
			// never receive the same id.
			connectionId = _tempNextConnectionId;
			_tempNextConnectionId++;
			TempConnectionCache.Add(connectionId, connections);
		}
		finally
		{
			if (monitorLock)
				Monitor.Exit(TempConnectionCache);
		}

		return connectionId;
	}

	/// <summary>
	/// Looks up an SSOManualUser by name and needs exactly one row; any exception or row count
	/// other than one gives false. Auto-created users are checked against an empty password instead
	/// of userPassword.
	/// </summary>
	private bool CheckUser(string username, string userPassword)
	{
		try
		{
			string objectType = "SSOManualUser";
			string spName = GenerateSpName( EnumSelectSpCode.SelectWhere, objectType);
			ServerAPI.Provider.SpParameter sp = new ServerAPI.Provider.SpParameter();
			sp.Type = ServerAPI.Provider.StoredProcedureType.SelectWhere;
			// Single quotes in the name are doubled before being placed in the where clause.
			sp.WhereClause = "Name='"+(username ?? string.Empty).Replace("'", "''")+"'";
			sp.LazyLoad = true;
			using (DataTable dt = Connections.CallSpToDataTable(objectType,spName,ref sp))
			{
				if(dt.Rows.Count==1)
				{
					string pwd = string.Empty;
					DataRow dr = dt.Rows[0];
					object autoCreated = dr["AutoCreated"];
					if(!DWConvertion.ToBoolean(autoCreated))
					{
						pwd = userPassword;
					}

					if(dr["Password"]!=null)
					{
						string storedPassword = dr["Password"].ToString();
						string culture = string.Empty;
						if(!(dr["Culture"] is DBNull))
						{
							culture = dr["Culture"].ToString();
						}
						// The case of the stored value's trailing marker decides the third
						// argument passed to ah.CodePassword. The login succeeds only if that
						// call's result equals the stored text exactly.
						if(storedPassword.EndsWith("?pW:DwC?"))
						{
							string test = ah.CodePassword(username,pwd,true,culture);
							if(storedPassword==test)
							{
								return true;
							}
						}
						else if(storedPassword.EndsWith("?pW:DwC?".ToUpperInvariant()))
						{
							string test = ah.CodePassword(username,pwd,false,culture);
							if(storedPassword==test)
							{
								return true;
							}
						}
					}
				}
			}
		}
		catch(Exception)
		{
		}
		return false;
	}
	private void InitialSsoLinkRecord()
	{
		// Creates the single sSsoLink row with a new upper-cased id, a one-space connection string
		// and no provider type. The getters read this back as an empty string and Combined.
		var idSsoLink = Guid.NewGuid();
		string id = idSsoLink.ToString().ToUpper();
		string code = " ";
		string insert = string.Format("INSERT INTO sSsoLink (IDSsoLink,Connectionstring,IDDBType) VALUES ('{0}','{1}',NULL)",id,code);
	    _databaseConnections.ExecuteNoneQuery(insert);
	}

	/// <summary>
	/// The 16 bytes of the SsoId GUID serve twice: their SHA-256 hash is the 32-byte key, and the
	/// raw bytes are the 16-byte IV, which matches the cipher's 128-bit block. Bytes flow from the
	/// encryptor into a base64 transform and then into the memory stream, so the result is base64
	/// text. Closing the outer stream flushes the final block through both stages.
	/// </summary>
	private string Code(string value)
	{
		var id = new Guid(((ServerAPI.Database.ISsoConnection)this).SsoId);
		byte[] key = id.ToByteArray();
		var rijndael = System.Security.Cryptography.Rijndael.Create();
		var sha = new System.Security.Cryptography.SHA256Managed();
		rijndael.Key = sha.ComputeHash(key);
		rijndael.IV = key;
        MemoryStream ms = new MemoryStream();
		var tbase64 = new System.Security.Cryptography.ToBase64Transform();
		var cs64 = new System.Security.Cryptography.CryptoStream(ms,tbase64,System.Security.Cryptography.CryptoStreamMode.Write);
		var cs_code = new System.Security.Cryptography.CryptoStream(cs64,rijndael.CreateEncryptor(),System.Security.Cryptography.CryptoStreamMode.Write);
		byte[] code = Encoding.UTF8.GetBytes(value);
		cs_code.Write(code,0,code.Length);
		cs_code.Close();
		return Encoding.UTF8.GetString(ms.ToArray());
	}

	/// <summary>
	/// Reverses Code with the same key and IV. The base64 text is decoded first and then decrypted
	/// into the memory stream, so the stored value only decodes while SsoId is unchanged.
	/// </summary>
	private string DeCode(string value)
	{
		var id = new Guid( ((ServerAPI.Database.ISsoConnection)this).SsoId );
		byte[] key = id.ToByteArray();
		var rijndael = System.Security.Cryptography.Rijndael.Create();
        var sha = new System.Security.Cryptography.SHA256Managed();
		rijndael.Key = sha.ComputeHash(key);
		rijndael.IV = key;
		MemoryStream ms = new MemoryStream();
		var de_code = new System.Security.Cryptography.CryptoStream(ms,rijndael.CreateDecryptor(),System.Security.Cryptography.CryptoStreamMode.Write);
		var d64 = new System.Security.Cryptography.CryptoStream(de_code,new System.Security.Cryptography.FromBase64Transform(),System.Security.Cryptography.CryptoStreamMode.Write);
		byte[] code = Encoding.UTF8.GetBytes(value);
		d64.Write(code,0,code.Length);
		d64.Close();
		return Encoding.UTF8.GetString(ms.ToArray());
	}

	/// <summary>
	/// The user name and culture are set before registration, so they stay set even when the login
	/// fails.
	/// </summary>
	private bool LoginSsoHelper(string userName, string[] authobjIDs, string culture)
	{
		SetUserName(userName);
		_culture = culture;
		try
		{
			// Reading SsoId makes sure an oSetting row exists before RegisterInternalSsoUser is
			// called.
			var SsoId = ((ServerAPI.Database.ISsoConnection)this).SsoId;
			_internalUserId = _databaseConnections.RegisterInternalSsoUser(userName, authobjIDs);
			if (_internalUserId != Guid.Empty)
			{
				Connected = true;
				return true;
			}
			Connected = false;
			return false;
		}
		catch (Exception)
		{
		}
		// Any exception ends in false without logging, and Connected is left unchanged.
		return false;
	}

	private void InitialSsoRecord()
	{
		// Inserts the oSettingO row first and then the matching oSetting row with the same id. The
		// name is the machine name, ":" and the database name. TicketTimeout is 60 * 24 = 1440,
		// which SsoTimeoutMinutes later reports as minutes.
		var idSetting = Guid.NewGuid();
		string id = idSetting.ToString().ToUpper();
		string name = Environment.MachineName + ":" + _databaseConnections.DbName();
		var idSso = Guid.NewGuid();
		string guid = idSso.ToString().ToUpper();
		const long timeout = 60 * 24;
		string insert = string.Format("INSERT INTO oSettingO (IDSetting) VALUES ('{0}')",id);
		_databaseConnections.ExecuteNoneQuery(insert);
		insert = string.Format(
			"INSERT INTO oSetting (IDSetting,Name,SSOGuid,TicketTimeout) VALUES ('{0}','{1}','{2}',{3})",
			id,
			name,
			guid,
			timeout);
	    _databaseConnections.ExecuteNoneQuery(insert);
	}

	// We cannot use SSOAuthentication.GetSsoLinkSsoId() because the ticket might be created elsewhere.
	// In that case we could be using the connection string of the DW server. And the SsoId might not exist in both cases.
	private string GetSsoLinkSsoId()
	{
		// A provider type other than Combined means the SSO settings live in another database. A
		// temporary connection set is then opened with the decoded link string and read instead.
		DatabaseConnections sourceConnections = _databaseConnections;
		DatabaseProviderType ssoDatabaseType = ((ServerAPI.Database.ISsoConnString)this).SsoDatabaseType();
		if(ssoDatabaseType!=DatabaseProviderType.Combined)
		{// Different database! Create a link
			string connectionString = ((ServerAPI.Database.ISsoConnString)this).SsoConnectionString();
			var linkCn = new DatabaseConnections(sourceConnections.UserName);
			linkCn.Init(connectionString, ssoDatabaseType, string.Empty, false);
			sourceConnections = linkCn;
		}
		try
		{
			object ssoGuid = sourceConnections.ExecuteScalar("select SSOGuid from oSetting #NOLOCKHINT#");
			string code;
			if(ssoGuid==null)
			{
				InitialSsoRecord();
				ssoGuid = sourceConnections.ExecuteScalar("select SSOGuid from oSetting #NOLOCKHINT#");
				code = ssoGuid.ToString();
			}
			else
			{
				code = ssoGuid.ToString();
			}
			return code;
		}
		finally
		{
			// Only the temporary linked connection set is closed; the instance's own set stays
			// open.
			if(sourceConnections!=_databaseConnections)
			{
				sourceConnections.Close();
			}
		}
	}

	private bool LoginHelper(IRepositoryRegistration commonObjectStore, string repositoryName, string ticket, string culture)
	{
		// Login by ticket: it initializes read-write access without database updates, rejects
		// expired tickets, swaps in a local ticket when the SSO ids differ, then registers the
		// internal and official user. Every initialization error is wrapped, including unsupported
		// database versions.
		ApplicationContext.Log.EnterFunctionWithName(GetType(), "DWCoreObject.Login", "repositoryName", repositoryName);
		if((ticket==null)||(ticket.Length<=0))
		{
			throw new DWCoreEmptyArgumentException("Ticket");
		}
		if(!Connected)
		{
			try
			{
				if(_useConnectionString)
				{
					Initialize(_connectionString,_providerType,ServerAPI.Provider.EInititializeType.DataReadWrite, false);
				}
				else if(commonObjectStore!=null)
				{
					Initialize(commonObjectStore,ServerAPI.Provider.EInititializeType.DataReadWrite, false);
				}
				else
				{
					Initialize(repositoryName,ServerAPI.Provider.EInititializeType.DataReadWrite, false);
				}
			}
			catch(Exception e)
			{
				string str = repositoryName;
				if(_useConnectionString)
				{
					str = Regex.Replace(_connectionString, "Password=[^;]{0,};{0,1}",string.Empty,RegexOptions.IgnoreCase);
				}
				throw new DWCoreMissingRepositoryException(str,e);
			}
		}
		// The user name is cleared before the ticket is read. A null culture keeps the previous
		// one.
		_userName = string.Empty;
		if(culture!=null)
		{
			_culture = culture;
		}
		string diff = string.Empty;
		try
		{
			Ticket = ticket;
			AuthenticationTicket ticketObject = TicketFormatter.Deserialize(ticket);
			ApplicationContext.Log.Info(GetType(), 202, "Login user <{0}> into repository <{1}> with ticket",ticketObject.Name,repositoryName);
			// Compared against database time, not local time. A ticket expires exactly when the
			// two are equal.
			if (DateTime.Compare(GetCurrentDbTime(), ticketObject.ExpirationDateTime) >= 0)
			{
				ApplicationContext.Log.Info(GetType(), 202, "Login user ticket expires: <{0}> Current time in DB: <{1}>",
											ticketObject.ExpirationDateTime.ToLongTimeString(),
											GetCurrentDbTime().ToLongTimeString());
				// Connected is cleared before the exception, so the object does not stay marked as
				// logged in with an expired ticket.
				Connected = false;
				throw new TicketExpiredException();
			}

			// The ticket's SSO id is compared case-insensitively with the one from the SSO link.
			// On mismatch, SSOAuthentication issues a new ticket through the same database source,
			// and that ticket replaces both Ticket and ticketObject.
			if(!UseLocalSso)
			{
				// DifferentSSO!
				if (ticketObject.SsoID.ToUpper() != GetSsoLinkSsoId().ToUpper())
				{
					ApplicationContext.Log.Info(GetType(), 202, "Login user <{0}> recreate ticket",ticketObject.Name);
					string ssoTicket = string.Empty;
					if(_useConnectionString)
					{
						using (var sso = new SSOAuthentication(_connectionString, _providerType))
						{
							ssoTicket = sso.Login(ticketObject);
						}
					}
					else if(commonObjectStore!=null)
					{
						using (var sso = new SSOAuthentication(commonObjectStore))
						{
							ssoTicket = sso.Login(ticketObject);
						}
					}
					else
					{
						using (var sso = new SSOAuthentication(repositoryName))
						{
							ssoTicket = sso.Login(ticketObject);
						}
					}
					Ticket = ssoTicket;
					ticketObject = TicketFormatter.Deserialize(ssoTicket);
				}
			}
			// The list of authorization ids always contains the user's own identifier. For
			// example, objects [g1, g2] with identifier u give [g1, g2, u], while objects [u, g1]
			// stay [u, g1].
			string id = ticketObject.Identifier;
			bool found = false;
			for(int i=0;i<ticketObject.AuthorizationObjects.Count;i++)
			{
				if (ticketObject.AuthorizationObjects[i].Identifier==id)
				{
					found = true;
					break;
				}
			}
			string[] authIds = null;
			if(found)
			{
				authIds = new string[ticketObject.AuthorizationObjects.Count];
			}
			else
			{
				authIds = new string[ticketObject.AuthorizationObjects.Count+1];
			}
			for(int i=0;i<ticketObject.AuthorizationObjects.Count;i++)
			{
				authIds[i] = ticketObject.AuthorizationObjects[i].Identifier;
			}
			if (!found)
			{
				authIds[authIds.Length - 1] = id;
			}

			// Guid.Empty from RegisterInternalUser means the login is refused and Connected is
			// cleared.
			_internalUserId = _databaseConnections.RegisterInternalUser(id, authIds,culture,ticketObject.SsoProviderType);

			if (_internalUserId != Guid.Empty)
			{
				// Login ok;
				Connected = true;
				// Connected must be true and the user name set before RegisterOfficialUser, which
				// receives _userName.
				SetUserName(ticketObject.Name);
				_officialUserId = _databaseConnections.RegisterOfficialUser(id, _userName, ticketObject.SsoProviderUserType, ticketObject.SsoProviderUserTypeName, ticketObject.SsoProviderType, culture);
				_databaseConnections.RegisterApplicationInternalUser(ticketObject.ApplicationContexts);
				ApplicationContext.Log.Info(GetType(), 202, "Login user <{0}> into repository <{1}> with ticket succeeded", ticketObject.Name, repositoryName);
				AuditHelper.AddAuditEntry((object)(this as ServerAPI.Database.IGeneralAdministration), AuditType.Login, "User has been logged in to this repository.");
				GetCommandTimeout();
				return true;
			}
			Connected = false;
			return false;
		}
		catch (Exception exe)
		{
			diff = exe.Message;
			// The exception is rethrown unchanged, so callers see the original type and stack.
			throw;
		}
	}

	/// <summary>
	/// Keeps the instance's name and the connection set's name the same; before initialization only
	/// the field changes.
	/// </summary>
	private void SetUserName(string name)
	{
		_userName = name;
		if(_databaseConnections!=null)
		{
			_databaseConnections.UserName = _userName;
		}
	}
	}
}
