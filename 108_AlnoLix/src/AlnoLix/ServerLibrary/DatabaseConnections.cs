/*
 * Wraps one IDatabaseConnector for a single user session and routes everything through it:
 * permission checks, stored-procedure calls, raw SQL, user registration and nested transactions.
 * Most calls are stamped with the internal user id, cached as upper-case text. One of the Init
 * overloads must run first. It picks a connector for the provider type via InitialProvider, logs
 * version data, then compares the database's interface version (sVersion) and schema version
 * (sObjStore) with DWCoreDefinition.DatabaseVersion, throwing or flagging the registration when
 * they differ. While no connector is set, most wrappers return a neutral value (null, empty
 * string, false, -1 or 0) instead of calling. Transactions are depth-counted so that only the
 * outermost begin, commit or rollback reaches the connector.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using AlnoLix.Global;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;
using ZalneZa.Common.Application;

namespace AlnoLix.ServerLibrary
{
    //Allgemeines
    //Diese Klasse managed alle Datenbankoperationen mit Hilfe eines IDatabaseConnector
    //Primär wird hier die Datenbank gekapselt.

    internal class DatabaseConnections
    {
        #region Construtor + Destructor --------------------------------     

        /// <summary>
        /// Keeps the user name and caches the text form of _internalUserId, which is still the
        /// default Guid here. The cache is replaced only when RegisterInternalUser or
        /// RegisterInternalSsoUser obtain a real id, so calls made before that pass the default
        /// id's text.
        /// </summary>
        public DatabaseConnections(string userName)
 		{
            _userName = userName;
            _strInternalUserId = _internalUserId.ToString().ToUpper();
		}		

        #endregion --------------------------------------------------------


        #region Var/Const ---------------------------------

        /// <summary>
        /// Current connector. It is null before any Init, after Close, when the provider type is
        /// Combined and when a repository lookup fails. Nearly every public method tests it before
        /// calling.
        /// </summary>
        private IDatabaseConnector _connector;
        /// <summary>
        /// Built by the Init overloads once the version checks pass or are recorded; the
        /// ConnectionInformation property hands it out and nothing else in this class reads it.
        /// </summary>
        private ConnectionInformation _conInf;

        /// <summary>
        /// Start time of the outermost transaction; CommitTransaction and RollbackTransaction
        /// subtract it from the current time to log how long the transaction lasted.
        /// </summary>
        private DateTime _transactionStart = DateTime.Now;
        /// <summary>
        /// Nesting depth of BeginTransaction calls. Only the step from 0 to 1 starts a real
        /// connector transaction, and only the step from 1 back to 0 commits or rolls it back.
        /// </summary>
        private int _transactionCount;
        /// <summary>
        /// Set by a rollback at an inner level; it makes the outermost commit roll back instead and
        /// throw. It is cleared only when a new outermost transaction begins.
        /// </summary>
        private bool _transactionInnerRollbacked;
        /// <summary>
        /// Pipe-joined list last built by one of the registration methods; each call overwrites it.
        /// </summary>
        private string _authObjects = string.Empty;
        /// <summary>
        /// Object names given to BeginTransaction(string[]).
        /// InTransactionAndNotInPreClaimObjectList reads them, and they are cleared when the
        /// outermost transaction ends or when InTransaction finds no open transaction.
        /// </summary>
        private string[] _preClaimedObjectNames;
        /// <summary>
        /// Culture name handed to the connector's Init; the Init overloads fill it from their
        /// argument or from a fallback before InitialProvider runs.
        /// </summary>
        private string _culture = string.Empty;
        private bool _databaseCompare;
        /// <summary>
        /// The Guid and its upper-case text must change together, because connector calls receive
        /// the text form (_strInternalUserId), not the Guid.
        /// </summary>
        private Guid _internalUserId;
        private string _strInternalUserId;
        /// <summary>
        /// Id returned by RegisterOfficialUser; its upper-case text is passed to the setting and
        /// variable lookups instead of the internal id.
        /// </summary>
        private Guid _officialUserId;
        private string _userName = string.Empty;
        /// <summary>
        /// One-shot user id override from SetNextUserId. CallGetPublicObject, CallGetObjectCount,
        /// CallSpToDataTable and CallVoidSp use it in place of the internal id and then reset it to
        /// null, so it affects exactly the next of those calls.
        /// </summary>
        private string _nextUserId;
        /// <summary>
        /// Forwarded to CallSpToString and CallVoidSp(DataTable).
        /// </summary>
        private bool _createUniqueNames;
        /// <summary>
        /// Starts true; RefreshObjectList switches it according to the initialize type.
        /// </summary>
        private bool _readOnly = true;
        /// <summary>
        /// These two hold the interface and schema version texts found by CheckDbVersion and
        /// CheckDbShemaVersion; Init copies them into the registration and exception messages.
        /// </summary>
        private string _oldDbVersion = string.Empty;
        private string _oldDbShemaVersion = string.Empty;
        /// <summary>
        /// Offset of the interface version CheckDbVersion matched; 0 means the current one, and
        /// RefreshObjectList turns a non-zero value into an older version name.
        /// </summary>
        private int _diffDbVersion;
        /// <summary>
        /// Static, so it is shared by all instances; it serves as a one-use fallback connector for
        /// the Oracle provider types in InitialProvider.
        /// </summary>
        static private IDatabaseConnector _oraConnector;
        #endregion -------------------------------------------------


        #region Access ------------------------------------

        #region Properties

        /// <summary>
        /// Reading the property empties the slot. A connector stored here is therefore returned
        /// once and then gone, e.g. set A, read → A, read again → null.
        /// </summary>
        static public IDatabaseConnector TempOracleConnector
        {
            set { _oraConnector = value; }
            get 
            { 
                IDatabaseConnector tmpConnector = _oraConnector;
                _oraConnector = null;
                return tmpConnector;
            }
        }
        
        public bool CompareEnabled
        {
            get {return _databaseCompare;}
        }
        
        /// <summary>
        /// Empty when no connector is set.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (_connector != null)
                    return _connector.ConnectionString;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Without a connector this reports Combined, the same type for which InitialProvider
        /// deliberately sets no connector.
        /// </summary>
        public DatabaseProviderType DatabaseType
        {
            get
            {
                if (_connector != null)
                    return _connector.GetProviderType();
                else
                    return DatabaseProviderType.Combined;
            }
        }

        /// <summary>
        /// Only consulted by the DataTable-based CallSpToString and CallVoidSp overloads.
        /// </summary>
        public bool CreateUniqueNames
        {
            set
            {
                _createUniqueNames = value;
            }
            get
            {
                return _createUniqueNames;
            }
        }

        /// <summary>
        /// CheckDbVersion overwrites this during Init; setting it afterwards changes which version
        /// name RefreshObjectList asks for.
        /// </summary>
        public int DiffDbVersion
        {
            set { _diffDbVersion = value; }
            get { return _diffDbVersion; }
        }


        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

      
        #endregion

        #region Methods

        /// <summary>
        /// Initialises from an explicit provider type and connection string rather than a
        /// registration. Version problems throw and are not recorded anywhere. _conInf is set only
        /// when the interface version matches and the schema is current or newer, so every other
        /// outcome leaves it null (or at a previous value).
        /// </summary>
        public void Init(string connectionString, DatabaseProviderType providerType, string culture, bool allowUpdateDatabase)
        {
            _culture = culture;
            // An empty culture argument falls back to the culture name of the calling thread; a
            // null argument would fail on Length.
            if (_culture.Length <= 0)
            {
                _culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }

            // Passing a null database makes InitialProvider use providerType and connectionString
            // as given; Combined leaves the connector null, so the version queries below get no
            // result.
            InitialProvider(null, providerType, connectionString);
            
            try
            {
                // No matching generated interface version: a newer schema throws whatever
                // allowUpdateDatabase says, an older one throws only when updating is not allowed.
                // Each CheckDbShemaVersion call runs its query again.
                if (!CheckDbVersion())
                {
                    if (CheckDbShemaVersion() > 0)
                        throw new DWCoreNotSupportedDatabaseVersionException(_oldDbShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion, DWCoreDefinition.DatabaseVersion.InterfaceVersion);
                    else
                        if (allowUpdateDatabase == false)
                            throw new DWCoreNotSupportedDatabaseVersionException(ServerName(), DbName(), DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings_Server.SQLServer : Strings_Server.Oracle, this._oldDbShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion);
                }
                else
                    if (CheckDbShemaVersion() < 0)
                    {
                        // Interface matched but schema older: tolerated only when the caller
                        // allows updating, and in that case _conInf stays unset.
                        if (allowUpdateDatabase == false)
                            throw new DWCoreNotSupportedDatabaseVersionException(ServerName(), DbName(), DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings_Server.SQLServer : Strings_Server.Oracle, this._oldDbShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion);
                    }
                    else
                        _conInf = new ConnectionInformation(connectionString, providerType);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Resolves the repository by name in the current configuration and delegates to the
        /// registration overload. A null lookup result clears the connector before throwing, so the
        /// instance is left without a database.
        /// </summary>
        public void Init(string repositoryName, string culture, bool allowUpdateDatabase)
        {
            ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, "Configuration search for repository: " + repositoryName);
            IRepositoryRegistration regConfiguration = DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations[repositoryName];
            if (regConfiguration != null)
            {
                Init(regConfiguration, culture, allowUpdateDatabase);
            }
            else
            {
                _connector = null;
                throw new DWCoreMissingRepositoryException(repositoryName);
            }
        }

        /// <summary>
        /// Unlike the string overloads, this records version findings on cos.Database (IsOutOfDate,
        /// IsDBSchemaNewer, OldDBVersion, OldDBShemaVersion) so callers can inspect them. When no
        /// exception escapes, it ends with _conInf set from the registration. A null registration
        /// clears the connector and throws.
        /// </summary>
        public void Init(IRepositoryRegistration cos, string culture, bool allowUpdateDatabase)
        {
            if (cos != null)
            {
                ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, "Configuration <" + cos.Name + "> found");

                _culture = culture;
                if (_culture.Length <= 0)
                {
                    // With no culture given, the registration's own culture is used.
                    _culture = cos.Culture.Name;
                }
                _databaseCompare = false;
                // The SqlServer2000 argument has no effect here: because cos.Database is not null,
                // InitialProvider takes both type and connection string from it.
                InitialProvider(cos.Database, DatabaseProviderType.SqlServer2000, null);

                string providerInfo = _connector.GetProviderInformation();
                cos.Database.ServerVersion = GetServerVersion(providerInfo);
                cos.Database.CheckServerVersion();

                // The version checks below run only if the registration is not out of date, or is
                // out of date with a bad login; otherwise only _conInf is set at the end.
                if (cos.Database.IsOutOfDate == false || cos.Database.IsOutOfDateAndBadLogin == true)
                {
                    // Cleared first so values from an earlier Init on the same registration don't
                    // survive.
                    cos.Database.OldDBVersion = string.Empty;
                    cos.Database.OldDBShemaVersion = string.Empty;

                    if (!CheckDbVersion())
                    {
                        // Newer schema with no matching interface is flagged and always thrown,
                        // even when updating is allowed.
                        if (CheckDbShemaVersion() > 0)
                        {
                            cos.Database.IsDBSchemaNewer = true;
                            throw new DWCoreNotSupportedDatabaseVersionException(this._oldDbShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion, DWCoreDefinition.DatabaseVersion.InterfaceVersion);
                        }
                        else
                        {
                            // Out-of-date interface. _oldDbVersion is only written by
                            // CheckDbVersion on a match, so here it carries whatever it held
                            // before, empty on a fresh instance.
                            cos.Database.IsOutOfDate = true;
                            cos.Database.OldDBVersion = this._oldDbVersion;
                            // _conInf is set before the possible throw, so a caller that catches
                            // the exception can still read ConnectionInformation.
                            _conInf = new ConnectionInformation(cos);
                            // The exception is raised only when updating is not allowed and the
                            // login was not flagged as bad.
                            if (allowUpdateDatabase == false && cos.Database.IsOutOfDateAndBadLogin == false)
                                throw new DWCoreNotSupportedDatabaseVersionException(ServerName(),
                                                                                    DbName(),
                                                                                    DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings_Server.SQLServer : Strings_Server.Oracle,
                                                                                    this._oldDbVersion,
                                                                                    DWCoreDefinition.DatabaseVersion.InterfaceVersion);
                        }
                    }

                    // This check also runs after the interface branch above when that did not
                    // throw, so both kinds of outdatedness can be recorded in one call.
                    if (CheckDbShemaVersion() < 0)
                    {
                        cos.Database.IsOutOfDate = true;
                        cos.Database.OldDBShemaVersion = _oldDbShemaVersion;
                        _conInf = new ConnectionInformation(cos);
                        if (allowUpdateDatabase == false && cos.Database.IsOutOfDateAndBadLogin == false)
                            throw new DWCoreNotSupportedDatabaseVersionException(ServerName(),
                                                                                DbName(),
                                                                                DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings_Server.SQLServer : Strings_Server.Oracle,
                                                                                this._oldDbShemaVersion,
                                                                                DWCoreDefinition.DatabaseVersion.SchemaVersion);
                    }

                    // A newer schema with a matching interface is only flagged, not thrown, in
                    // contrast to the no-interface case above.
                    if (CheckDbShemaVersion() > 0)
                    {
                        cos.Database.IsDBSchemaNewer = true;
                        cos.Database.OldDBShemaVersion = _oldDbShemaVersion;
                        _conInf = new ConnectionInformation(cos);
                    }

                }
                _conInf = new ConnectionInformation(cos);
            }
            else
            {
                // The placeholder text stands in for the repository name in the exception.
                _connector = null;
                throw new DWCoreMissingRepositoryException("-not defined-");
            }
        }
        
        /// <summary>
        /// Switches read-only mode by initialise type, then asks the connector for the object list
        /// of the chosen version. Each row's Name is mapped to its ShortName in a SortedList
        /// ordered by Name. Types other than the three listed leave _readOnly unchanged. Two rows
        /// with the same Name make SortedList.Add throw. Without a connector a
        /// DWCoreMissingConnectionException is thrown.
        /// </summary>
        public SortedList RefreshObjectList(EInititializeType type)
        {
            switch (type)
            {
                case EInititializeType.DataReadWrite:
                    _readOnly = false;
                    break;
                case EInititializeType.SsoReadOnly:
                    _readOnly = true;
                    break;
                case EInititializeType.AdminReadOnly:
                    _readOnly = true;
                    break;
            }

            string version;
            // E.g. after CheckDbVersion matched at offset 2, _diffDbVersion is 2 and
            // OffsetDbVersion(2) is requested instead of the current DbVersion.
            if (_diffDbVersion == 0)
            {
                version = DWCoreDefinition.DatabaseVersion.DbVersion;
            }
            else
            {
                version = DWCoreDefinition.DatabaseVersion.OffsetDbVersion(_diffDbVersion);
            }

            try
            {
                if (_connector != null)
                {
                    SortedList list = new SortedList();

                    // A null table from the connector yields an empty list rather than an error.
                    using (DataTable table = _connector.ListOfObjects(version, type))
                    {
                        if (table != null)
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                list.Add(row["Name"], row["ShortName"]);
                            }
                        }
                    }
                    return list;
                }
                else
                    throw new DWCoreMissingConnectionException();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Rolls back every open level the connector reports, regardless of _transactionCount,
        /// before closing. The connector is then dropped, so later calls take the no-connector
        /// paths until Init runs again.
        /// </summary>
        public void Close()
        {
            if (_connector != null)
            {
                while (_connector.InTransaction())
                    _connector.RollbackTransaction();
                _connector.Close();
                _connector = null;
            }
        }

        /// <summary>
        /// Loads all non-deleted registered applications through the versioned swRegApp procedure.
        /// For each requested context it takes the ID of the first row with that Name, then
        /// registers the internal user with the collected ids. Contexts without a row are skipped;
        /// a null context array registers an empty list. The catch is empty, so the method returns
        /// normally whether or not anything succeeded.
        /// </summary>
        public void RegisterApplicationInternalUser(string[] applicationContexts)
        {
            try
            {
                List<Guid> lstIds = new List<Guid>();

                if (applicationContexts != null && _connector != null)
                {
                    SpParameter sp1 = new SpParameter();
                    sp1.Type = StoredProcedureType.SelectWhere;
                    sp1.Deleted = false;
                    // The procedure name is the fixed prefix followed by the current DbVersion
                    // text.
                    string spName = "swRegApp" + DWCoreDefinition.DatabaseVersion.DbVersion;
                    
                    using (DataTable table = CallSpToDataTable("RegisterredApplication", spName, ref sp1))
                    {
                        if (table.Rows.Count > 0)
                        {
                            foreach (string appContext in applicationContexts)
                            {
                                string filter = string.Format("(Name='{0}')", appContext);

                                // Only the first matching row counts; its ID is parsed from text
                                // into a Guid.
                                DataRow[] rows = table.Select(filter);

                                if (rows.Length > 0)
                                {
                                    lstIds.Add(new Guid(rows[0]["ID"].ToString()));
                                }
                            }
                        }
                    }
                }
                // Runs even when no contexts matched, sending an empty id array.
                if (_connector != null)
                    _connector.RegisterApplicationInternalUser(_internalUserId, lstIds.ToArray());
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Joins the authorization objects with '|', e.g. {"A","B","C"} becomes "A|B|C". A fresh
        /// Guid is offered as identifier, and the id the connector returns becomes the internal
        /// user id in both Guid and text form. Without a connector the existing _internalUserId is
        /// returned unchanged. A null array fails in the loop.
        /// </summary>
        public Guid RegisterInternalUser(string userName, string[] authObjects, string culture, Guid authProviderType)
        {
            Guid identifier = Guid.NewGuid();

            try
            {
                _authObjects = string.Empty;
                // Items are appended as given, without doubling single quotes.
                foreach (string item in authObjects)
                {
                    if (_authObjects.Length > 0)
                        _authObjects += "|";
                    _authObjects += item;
                }

                if (_connector != null)
                {
                    _internalUserId = _connector.RegisterInternalUser(userName, _authObjects, identifier, authProviderType);
                    _strInternalUserId = _internalUserId.ToString().ToUpper();
                }
                return _internalUserId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the user name first, so it changes even if registration fails. The cached
        /// internal id text is passed along, so RegisterInternalUser or RegisterInternalSsoUser
        /// must run before this to link the two users. Without a connector the previous
        /// _officialUserId is returned.
        /// </summary>
        public Guid RegisterOfficialUser(string identifier, string userName, Guid authenticationType, string authenticationTypeName, Guid ssoType, string culture)
        {
            this._userName = userName;
            Guid id = Guid.NewGuid();

            try
            {
                if (_connector != null)
                    _officialUserId = _connector.RegisterOfficialUser(identifier, userName, id, authenticationType, authenticationTypeName, ssoType, _strInternalUserId);
                return _officialUserId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Like RegisterInternalUser, but each item has its single quotes doubled before joining,
        /// e.g. a'b becomes a''b. The id text is parsed with new Guid, which throws FormatException
        /// on malformed input. Without a connector the result is Guid.Empty and only _authObjects
        /// changes.
        /// </summary>
        public Guid RegisterInternalAuthorizationObject(string id, string[] authObjects, string culture, Guid authProviderType)
        {
            Guid authObjectId = Guid.Empty;

            try
            {
                _authObjects = string.Empty;
                foreach (string item in authObjects)
                {
                    if (_authObjects.Length > 0)
                        _authObjects += "|";
                    _authObjects += item.Replace("'", "''");
                }

                if (_connector != null)
                {
                    authObjectId = _connector.RegisterInternalAuthorizationObject(new Guid(id), _authObjects, authProviderType);
                }

                return authObjectId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool RegisterSsoUser(string culture)
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same joining and id caching as RegisterInternalUser, but the list holds authorization
        /// object ids and no provider type is sent.
        /// </summary>
        public Guid RegisterInternalSsoUser(string userName, string[] authObjIds)
        {
            Guid identifier = Guid.NewGuid();

            try
            {
                _authObjects = string.Empty;
                foreach (string item in authObjIds)
                {
                    if (_authObjects.Length > 0)
                        _authObjects += "|";
                    _authObjects += item;
                }

                if (_connector != null)
                {
                    _internalUserId = _connector.RegisterInternalSsoUser(userName, _authObjects, identifier);
                    _strInternalUserId = _internalUserId.ToString().ToUpper();
                }
                return _internalUserId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Counts checkout rows of the current internal user through ExecuteScalar. The
        /// #NOLOCKHINT# marker is sent unchanged, since this class does no substitution. Returns -1
        /// when there is no connector or no result; Int32.Parse throws if the result text is not an
        /// integer.
        /// </summary>
        public int GetNumberOfCheckedOutObjects()
        {
            int number = -1;
            string strsql = "select count(*) from sCheckout #NOLOCKHINT# where (IDUser='" + _strInternalUserId + "')";
            object result = ExecuteScalar(strsql);
            if (result != null)
            {
                string val = result.ToString();
                number = Int32.Parse(val);
            }
            return number;
        }

        /// <summary>
        /// Same as above for all users: -1 without a connector or result.
        /// </summary>
        public int GetNumberOfCheckedOutObjectsOverall()
        {
            int number = -1;
            string strsql = "select count(*) from sCheckout #NOLOCKHINT#";
            object result = ExecuteScalar(strsql);
            if (result != null)
            {
                string val = result.ToString();
                number = Int32.Parse(val);
            }
            return number;
        }

        /// <summary>
        /// Reports status for the current internal user; null without a connector.
        /// </summary>
        public DataTable CheckoutStatus(string objectId)
        {
            if (_connector != null)
                return _connector.CheckoutStatus(objectId, _strInternalUserId);
            else
                return null;
        }

        /// <summary>
        /// Consumes the one-shot override even when no connector is set, so the override is lost
        /// either way.
        /// </summary>
        public DataTable CallGetPublicObject(string shortName, string version, string objectId)
        {
            string userId = _strInternalUserId;
            if (_nextUserId != null)
            {
                userId = _nextUserId;
                _nextUserId = null;
            }

            if (_connector != null)
                return _connector.CallGetPublicObject(shortName, version, objectId, userId);
            else
                return null;
        }

        /// <summary>
        /// Same override handling as CallGetPublicObject; 0 when no connector is set.
        /// </summary>
        public int CallGetObjectCount(string shortName, string version, string objectId)
        {
            string userId = _strInternalUserId;
            if (_nextUserId != null)
            {
                userId = _nextUserId;
                _nextUserId = null;
            }

            if (_connector != null)
                return _connector.CallGetObjectCount(shortName, version, objectId, userId);
            else
                return 0;
        }

        //tmTransaction
        public void BeginTransaction()
        {
            // Only at depth zero (a negative depth from unmatched commits is reset to 0 first)
            // does a real transaction start. That step resets the inner-rollback flag, clears the
            // pre-claimed names and records the start time. The connector is cast with as, so a
            // connector not implementing IDbTransaction gives a NullReferenceException here.
            if (_transactionCount <= 0)
            {
                _transactionCount = 0;
                _transactionInnerRollbacked = false;
                if (_connector != null)
                {
                    _preClaimedObjectNames = null;
                    _transactionStart = DateTime.Now;
                    (_connector as AlnoLix.ServerAPI.Database.IDbTransaction).BeginTransaction();
                }
            }

            // Depth rises on every call, e.g. Begin, Begin gives depth 2 with one real
            // transaction; nested levels are only logged.
            _transactionCount++;
            if (_transactionCount > 1)
            {
                ApplicationContext.Log.Debug(GetType(), Strings_Server.ID_000100, "IDbTransaction.BeginTransaction - count=" + _transactionCount.ToString());
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but the outer call records objectNames as the
        /// pre-claimed list and passes them to the connector; nested calls ignore their names.
        /// </summary>
        public void BeginTransaction(string[] objectNames)
        {
            if (_transactionCount <= 0)
            {
                _transactionCount = 0;
                _transactionInnerRollbacked = false;
                if (_connector != null)
                {
                    _preClaimedObjectNames = objectNames;
                    _transactionStart = DateTime.Now;
                    (_connector as AlnoLix.ServerAPI.Database.IDbTransaction).BeginTransaction(objectNames);
                }
            }

            _transactionCount++;
            if (_transactionCount > 1)
            {
                ApplicationContext.Log.Debug(GetType(), Strings_Server.ID_000100, "IDbTransaction.BeginTransaction - count=" + _transactionCount.ToString());
            }
        }

        //tmTransaction
        public void CommitTransaction()
        {
            // Depth drops first. At zero, a pending inner rollback turns the commit into a real
            // rollback plus an exception. Trace: Begin, Begin, Rollback (depth 1, flag set),
            // Commit (depth 0) gives a connector rollback and DWCoreInvalidOperationException. A
            // nested commit after an inner rollback throws at once, but depth is already lowered,
            // so the caller's outer Rollback still ends the real transaction.
            _transactionCount--;
            if (_transactionCount == 0)
            {
                _preClaimedObjectNames = null;
                if (_transactionInnerRollbacked == true)
                {
                    if (_connector != null)
                        _connector.RollbackTransaction();
                    throw new DWCoreInvalidOperationException("Inner transaction rollbacked and outer transaction committed is not supported.");
                }

                if (_connector != null)
                {
                    _connector.CommitTransaction();
                    // Duration is now minus the recorded start, built from tick counts, and logged
                    // at debug level.
                    DateTime now = DateTime.Now;
                    TimeSpan stop = System.TimeSpan.FromTicks(now.Ticks);
                    stop = stop.Subtract(System.TimeSpan.FromTicks(this._transactionStart.Ticks));
                    ApplicationContext.Log.Debug(GetType(), Strings_Server.ID_000500, "The transaction did last " + stop.ToString());
                }
            }
            else
            {
                ApplicationContext.Log.Debug(GetType(), Strings_Server.ID_000100, "IDbTransaction.CommitTransaction - count=" + _transactionCount.ToString());
                if (_transactionInnerRollbacked == true)
                {
                    throw new DWCoreInvalidOperationException("Inner transaction rollbacked and outer transaction committed is not supported.");
                }
            }
        }

        //tmTransaction
        public void RollbackTransaction()
        {
            // At depth zero this rolls back on the connector and logs the duration. At an inner
            // level it only sets the flag, which forces the outermost CommitTransaction to roll
            // back and throw.
            this._transactionCount--;
            if (_transactionCount == 0)
            {
                _preClaimedObjectNames = null;
                if (_connector != null)
                {
                    _connector.RollbackTransaction();
                    DateTime now = DateTime.Now;
                    TimeSpan stop = System.TimeSpan.FromTicks(now.Ticks);
                    stop = stop.Subtract(System.TimeSpan.FromTicks(this._transactionStart.Ticks));
                    ApplicationContext.Log.Debug(GetType(), Strings_Server.ID_000500, "The transaction did last " + stop);
                }
            }
            else
            {
                _transactionInnerRollbacked = true;
                ApplicationContext.Log.Debug(GetType(), Strings_Server.ID_000100, "IDbTransaction.RollbackTransaction - count=" + _transactionCount);
            }
        }

        //tmTransaction
        public bool InTransaction()
        {
            // Asks the connector rather than the depth counter, and clears the pre-claimed names
            // when no transaction is open. Without a connector the answer is false.
            bool result = false;
            if (_connector != null)
                result = _connector.InTransaction();

            if (result == false)
                _preClaimedObjectNames = null;

            return result;
        }

        public bool InnerTransactionRollbacked()
        {
            return _transactionInnerRollbacked;
        }

        /// <summary>
        /// True only while a pre-claimed list exists and objectName is not in it; the comparison is
        /// ordinal and case-sensitive. E.g. list {"A","B"}: "C" gives true, "A" gives false; with
        /// no list the result is false.
        /// </summary>
        internal bool InTransactionAndNotInPreClaimObjectList(string objectName)
        {
            bool result = false;
            if (_preClaimedObjectNames != null)
            {
                result = true;
                for (int i = 0; i < _preClaimedObjectNames.Length; i++)
                {
                    if (_preClaimedObjectNames[i] != null &&
                        _preClaimedObjectNames[i] == objectName)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reports true when no connector exists at all. False comes only from a connector that
        /// says it is disconnected or throws while asked.
        /// </summary>
        public bool IsConnected()
        {
            try
            {
                if (_connector != null)
                {
                    if (_connector.Connected() == false)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsReadOnly()
        {
            return _readOnly;
        }

        public string DbName()
        {
            if (_connector != null)
                return _connector.DbName();
            else
                return string.Empty;
        }

        public string ServerName()
        {
            if (_connector != null)
                return _connector.ServerName();
            else
                return string.Empty;
        }

        /// <summary>
        /// Reconnects only a connector that reports itself disconnected; returns true otherwise,
        /// including with no connector, and lets exceptions from the connector propagate.
        /// </summary>
        public bool ReConnect()
        {
            try
            {
                if (_connector != null)
                {
                    if (_connector.Connected() == false)
                    {
                        _connector.ReConnect();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CultureInfo GetDatabaseLanaguage()
        {
            if (_connector != null)
                return _connector.GetDatabaseLanguage();
            else
                return null;
        }

        /// <summary>
        /// An empty statement returns null without touching the connector; a null statement fails
        /// on Length.
        /// </summary>
        public DataTable Execute(string sql)
        {
            if (sql.Length <= 0)
            {
                return null;
            }
            if (_connector != null)
                return _connector.RunSql(sql);
            else
                return null;
        }

        /// <summary>
        /// Same guards as Execute; several internal checks rely on the null result to mean "no
        /// value".
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            if (sql.Length <= 0)
            {
                return null;
            }
            if (_connector != null)
                return _connector.RunSqlScalar(sql);
            else
                return null;
        }

        /// <summary>
        /// Empty text or no connector both make this a silent no-op.
        /// </summary>
        public void ExecuteNoneQuery(string sql)
        {
            if (sql.Length > 0)
            {
                if (_connector != null)
                    _connector.RunSqlVoid(sql);
            }
        }
        #endregion

        #endregion


        #region Read Method -------------------------------------------

        #region Permission/Security methods

        /// <summary>
        /// An empty permission type is replaced by DWCoreDefinition.NullObjectID before the lookup
        /// for the current internal user; a null type fails on Length.
        /// </summary>
        public DataTable CallPermissionstoDataTable(string permissionTypeId)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallPermissionstoDataTable(permtype, _strInternalUserId);
            else
                return null;
        }

        /// <summary>
        /// Looks up permissions of the given authorization object, upper-cased to match the form of
        /// the cached ids.
        /// </summary>
        public DataTable CallPermissionstoDataTable(string permissionTypeId, string authorizationObjectId)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallPermissionstoDataTable(permtype, authorizationObjectId.ToUpper());
            else
                return null;
        }

        public DataTable CallSsoPermissionstoDataTable()
        {
            if (_connector != null)
                return _connector.CallSsoPermissionstoDataTable(_strInternalUserId);
            else
                return null;
        }

        /// <summary>
        /// The current internal user is passed in both user positions.
        /// </summary>
        public DataTable CallModelPermissionstoDataTable(string modelId, string permissionTypeId)
        {
 			string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallModelPermissionstoDataTable(modelId, permtype, _strInternalUserId, _strInternalUserId);
            else
                return null;
        }

        /// <summary>
        /// With whatIf true the authorization object is passed first and the current user second.
        /// With whatIf false both positions get the authorization object, e.g. (auth X, whatIf
        /// false) sends X, X.
        /// </summary>
        public DataTable CallModelPermissionstoDataTable(string modelId, string permissionTypeId, string authorizationObjectId, bool whatIf)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            string whatId = _strInternalUserId;
            string authId = authorizationObjectId.ToUpper();
            if (whatIf == false)
                whatId = authId;
            if (_connector != null)
                return _connector.CallModelPermissionstoDataTable(modelId, permtype, authId, whatId);
            else
                return null;
        }

        /// <summary>
        /// whatIf is passed straight to the connector here; only the current internal user is sent.
        /// </summary>
        public DataTable CallModelRolePermissionstoDataTable(string roleId, string permissionTypeId, bool whatIf)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallModelRolePermissionstoDataTable(roleId, permtype, _strInternalUserId, whatIf);
            else
                return null;
        }

        /// <summary>
        /// Passes the current internal user in both positions, like the model overload.
        /// </summary>
        public DataTable CallReportPermissionstoDataTable(string reportId, string permissionTypeId)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallReportPermissionstoDataTable(reportId, permtype, _strInternalUserId, _strInternalUserId);
            else
                return null;
        }

        public DataTable CallDashboardPermissionstoDataTable(string dashboardId, string permissionTypeId)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallDashboardPermissionstoDataTable(dashboardId, permtype, _strInternalUserId, _strInternalUserId);
            else
                return null;
        }

        /// <summary>
        /// Same whatIf mapping as the model overload: whatIf false sends the upper-cased
        /// authorization object in both positions.
        /// </summary>
        public DataTable CallReportPermissionstoDataTable(string reportId, string permissionTypeId, string authorizationObjectId, bool whatIf)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            string whatId = _strInternalUserId;
            string authId = authorizationObjectId.ToUpper();
            if (whatIf == false)
                whatId = authId;
            if (_connector != null)
                return _connector.CallReportPermissionstoDataTable(reportId, permtype, authId, whatId);
            else
                return null;
        }

        /// <summary>
        /// Same whatIf mapping as the report overload above.
        /// </summary>
        public DataTable CallDashboardPermissionstoDataTable(string dashboardId, string permissionTypeId, string authorizationObjectId, bool whatIf)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            string whatId = _strInternalUserId;
            string authId = authorizationObjectId.ToUpper();
            if (whatIf == false)
                whatId = authId;
            if (_connector != null)
                return _connector.CallDashboardPermissionstoDataTable(dashboardId, permtype, authId, whatId);
            else
                return null;
        }

        /// <summary>
        /// Unlike the four-argument report lookup, whatIf is forwarded rather than used to pick
        /// ids.
        /// </summary>
        public DataTable CallReportRolePermissionstoDataTable(string reportId, string roleId, string permissionTypeId, bool whatIf)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallReportRolePermissionstoDataTable(reportId, roleId, permtype, _strInternalUserId, whatIf);
            else
                return null;
        }

        public DataTable CallDashboardRolePermissionstoDataTable(string dashboardId, string roleId, string permissionTypeId, bool whatIf)
        {
            string permtype = ((permissionTypeId.Length > 0) ? permissionTypeId : DWCoreDefinition.NullObjectID);
            if (_connector != null)
                return _connector.CallDashboardRolePermissionstoDataTable(dashboardId, roleId, permtype, _strInternalUserId, whatIf);
            else
                return null;
        }

        /// <summary>
        /// Roles for the current internal user; the overload below takes an explicit, upper-cased
        /// authorization object.
        /// </summary>
        public DataTable CallModelRolestoDataTable(string modelId)
        {
            if (_connector != null)
                return _connector.CallModelRolestoDataTable(modelId, _strInternalUserId);
            else
                return null;
        }

        public DataTable CallModelRolestoDataTable(string modelId, string authorizationObjectId)
        {
            if (_connector != null)
                return _connector.CallModelRolestoDataTable(modelId, authorizationObjectId.ToUpper());
            else
                return null;
        }

        /// <summary>
        /// All the permission probes below answer false when no connector is set.
        /// </summary>
        public bool CallHasPermission(string permissionId)
        {
            if (_connector != null)
                return _connector.CallHasPermission(permissionId, _strInternalUserId);
            else
                return false;
        }

        public bool CallIsCosAdminSet()
        {
            if (_connector != null)
                return _connector.CallIsCosAdminSet();
            else
                return false;
        }

        public bool CallHasSsoPermission(string permissionId)
        {
            if (_connector != null)
                return _connector.CallHasSsoPermission(permissionId, _strInternalUserId);
            else
                return false;
        }

        public bool CallHasModelPermission(string modelId, string permissionId)
        {
            if (_connector != null)
                return _connector.CallHasModelPermission(modelId, permissionId, _strInternalUserId);
            else
                return false;
        }

        public bool CallHasReportPermission(string reportId, string permissionId)
        {
            if (_connector != null)
                return _connector.CallHasReportPermission(reportId, permissionId, _strInternalUserId);
            else
                return false;
        }

        public bool CallHasDashboardPermission(string dashboardId, string permissionId)
        {
            if (_connector != null)
                return _connector.CallHasDashboardPermission(dashboardId, permissionId, _strInternalUserId);
            else
                return false;
        }

        #endregion

        #region Common methods

        /// <summary>
        /// -1 signals that no connector was available.
        /// </summary>
        public int CallSelectHistory(string tableName, DateTime date)
        {
            if (_connector != null)
                return _connector.CallSelectHistory(tableName, date, _strInternalUserId);
            else
                return -1;
        }

        /// <summary>
        /// This and the two schedule methods below do nothing without a connector.
        /// </summary>
        public void CallDropHistory(string tableName, DateTime date)
        {
            if (_connector != null)
            {
                _connector.CallDropHistory(tableName, date, _strInternalUserId);
            }
        }

        public void CallDropScheduleActivities(string reportingId)
        {
            if (_connector != null)
            {
                _connector.CallDropScheduleActivities(reportingId, _strInternalUserId);
            }
        }

        public void CallDropScheduleActivities(string scheduleId, int limit)
        {
            if (_connector != null)
            {
                _connector.CallDropScheduleActivities(scheduleId, limit, _strInternalUserId);
            }
        }

        /// <summary>
        /// Settings and variables are resolved for the official user id, so they depend on
        /// RegisterOfficialUser having run; otherwise the default Guid's text is sent.
        /// </summary>
        public string CallGetModelSetting(string modelId, string settingId)
        {
            if (_connector != null)
                return _connector.CallGetModelSetting(modelId, settingId, _officialUserId.ToString().ToUpper());
            else
                return string.Empty;
        }

        public string CallGetReportSetting(string reportId, string settingId)
        {
            if (_connector != null)
                return _connector.CallGetReportSetting(reportId, settingId, _officialUserId.ToString().ToUpper());
            else
                return string.Empty;
        }

        /// <summary>
        /// The connector receives the data source id before the model id, the reverse of this
        /// method's parameters. An empty result, or no connector at all, is replaced by the text of
        /// Guid.Empty.
        /// </summary>
        public string CallGetProjectDataSourceSetting(string modelId, string dataSourceId)
        {
            string result = string.Empty;
            if (_connector != null)
                result = _connector.CallGetProjectDataSourceSetting(dataSourceId, modelId, _officialUserId.ToString().ToUpper());
            if (result.Length <= 0)
            {
                Guid id = Guid.Empty;
                result = id.ToString();
            }
            return result;
        }

        /// <summary>
        /// Same order swap and Guid.Empty fallback as the data source lookup above.
        /// </summary>
        public string CallGetProjectContentConnectionSetting(string modelId, string connectionId)
        {
            string result = string.Empty;
            if (_connector != null)
                result = _connector.CallGetProjectContentConnectionSetting(connectionId, modelId, _officialUserId.ToString().ToUpper());
            if (result.Length <= 0)
            {
                Guid id = Guid.Empty;
                result = id.ToString();
            }
            return result;
        }

        public string CallGetProjectVariable(string variableId)
        {
            if (_connector != null)
                return _connector.CallGetProjectVariable(variableId, _officialUserId.ToString().ToUpper());
            else
                return string.Empty;
        }

        public string CallGetReportVariable(string variableId)
        {
            if (_connector != null)
                return _connector.CallGetReportVariable(variableId, _officialUserId.ToString().ToUpper());
            else
                return string.Empty;
        }

        /// <summary>
        /// Unlike the variables above, shared strings are resolved for the internal user id.
        /// </summary>
        public string CallGetStringValue(string sharedStringId, string cultureInfo)
        {
            if (_connector != null)
                return _connector.CallGetStringValue(sharedStringId, cultureInfo, _strInternalUserId);
            else
                return string.Empty;
        }
        
        #endregion

        #endregion


        #region Void Method -------------------------------------------


        /// <summary>
        /// Consumes the one-shot override, then runs the procedure. When the parameter asks for
        /// lazy loading, the XMLDefinition column of Permission, SsoPermission and Setting results
        /// is filled from the XML resource. parameter is passed by ref, so the connector may change
        /// it for the caller.
        /// </summary>
        public DataTable CallSpToDataTable(string objectType, string procName, ref SpParameter parameter)
        {
            string userId = _strInternalUserId;
            if (_nextUserId != null)
            {
                userId = _nextUserId;
                _nextUserId = null;
            }

            DataTable dataTable = null;
            if (_connector != null)
            {
                dataTable = _connector.CallSPtoDataTable(procName, userId, ref parameter);
                if (parameter.LazyLoad)
                    CorrectXmlDefinition(objectType, ref dataTable);
            }
            return dataTable;
        }

        /// <summary>
        /// Does not use the one-shot override; null without a connector.
        /// </summary>
        public string CallSpToString(string procName, ref DataTable dataObject)
        {
            if (_connector != null)
                return _connector.CallSPtoString(procName, ref dataObject, _createUniqueNames, _strInternalUserId);
            else
                return null;
        }

        /// <summary>
        /// Consumes the override, then runs the procedure. A database error of type
        /// DeleteLastAdministerAssignement is wrapped in DWCoreDeleteAdminPermissionException.
        /// Every other database error is rethrown unchanged.
        /// </summary>
        public void CallVoidSp(string procName, ref SpParameter parameter)
        {
            string userId = _strInternalUserId;
            if (_nextUserId != null)
            {
                userId = _nextUserId;
                _nextUserId = null;
            }

            try
            {
                if (_connector != null)
                    _connector.CallVoidSp(procName, userId, ref parameter);
            }
            catch (DWCoreDatabaseException dbe)
            {
                if (dbe.ErrorType == DWCoreDatabaseExceptionType.DeleteLastAdministerAssignement)
                    throw new DWCoreDeleteAdminPermissionException(dbe);
                
                throw;
            }
        }

        public void CallVoidSp(string procName, ref DataTable dataObject)
        {
            if (_connector != null)
                _connector.CallVoidSp(procName, ref dataObject, _createUniqueNames, _strInternalUserId);
        }

        /// <summary>
        /// Finds the meta object by LongName. With exactly one row it creates the property, writes
        /// an "Ok" protocol entry, then reads the new property's ID by name and meta object id.
        /// Zero rows throw DWCoreNotSupportedArgumentException; more than one row returns
        /// Guid.Empty without creating anything. A database error during creation is protocolled
        /// with its message and rethrown.
        /// </summary>
        public Guid CreateExtendedProperty(string objectType, string columnName, string dataTypeName, string propertyName, string description)
        {
            Guid objExtPropId = Guid.Empty;
            //Ermitteln metaobjektid
            string spName = "swMetaObject" + DWCoreDefinition.DatabaseVersion.DbVersion;
            // QuoteSqlText doubles single quotes, e.g. a'b becomes a''b inside the quoted literal.
            string where = "@@LongName='" + QuoteSqlText(objectType) + "'";
            SpParameter parameter = new SpParameter();
            parameter.Type = StoredProcedureType.SelectWhere;
            parameter.WhereClause = where;
            // Lazy loading is off, so CallSpToDataTable skips XML correction for both lookups.
            parameter.LazyLoad = false;

            using (DataTable data = CallSpToDataTable(objectType, spName, ref parameter))
            {
                if (data.Rows.Count == 1)
                {
                    Guid metaObjectId = DWConvertion.ToGuid(data.Rows[0]["ID"]);
                    if (_connector != null)
                    {
                        try
                        {
                            _connector.CreateExtendedProperty(metaObjectId, columnName, dataTypeName, propertyName, description);
                            _connector.ProtocolAdministrationAction(_userName, "+ Ext.Prop create " + objectType + "." + propertyName, "MMC.Snapin", "Ok");

                            //Ext prop id holen
                            spName = "swMetaObjExtProp" + DWCoreDefinition.DatabaseVersion.DbVersion;
                            where = "@@Name='" + QuoteSqlText(propertyName) + "' AND @@IDMetaObject='" + metaObjectId.ToString().ToUpper() + "'";
                            // The same parameter object is reused, keeping its type and lazy-load
                            // setting and replacing only the where clause.
                            parameter.WhereClause = where;
                            using (DataTable data1 = CallSpToDataTable(objectType, spName, ref parameter))
                            {
                                // Anything but exactly one row leaves the result at Guid.Empty
                                // even though the property was created.
                                if (data1.Rows.Count == 1)
                                {
                                    objExtPropId = DWConvertion.ToGuid(data1.Rows[0]["ID"]);
                                }
                            }
                        }
                        catch (DWCoreDatabaseException e)
                        {
                            _connector.ProtocolAdministrationAction(_userName, "+ Ext.Prop create " + objectType + "." + propertyName, "MMC.Snapin", e.Message);
                            throw;
                        }
                    }
                }
                else if (data.Rows.Count == 0)
                {
                    throw new DWCoreNotSupportedArgumentException("ObjectID", objectType);
                }
            }
            return objExtPropId;
        }

        /// <summary>
        /// Drops the property and writes a protocol entry either way. The success entry names the
        /// property id, the failure entry the object type; database errors are rethrown after
        /// logging.
        /// </summary>
        public void DropExtendedProperty(Guid objectExtPropId, string objectType, string propertyName)
        {
            if (_connector != null)
            {
                try
                {
                    _connector.DropExtendedProperty(objectExtPropId);
                    _connector.ProtocolAdministrationAction(_userName, "+ Ext.Prop drop " + objectExtPropId.ToString() + "." + propertyName, "MMC.Snapin", "Ok");
                }
                catch (DWCoreDatabaseException e)
                {
                    _connector.ProtocolAdministrationAction(_userName, "+ Ext.Prop drop " + objectType + "." + propertyName, "MMC.Snapin", e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Counts extended properties of the object type with that name, comparing both names
        /// case-insensitively via upper. Without a connector ExecuteScalar yields null,
        /// Convert.ToInt32(null) gives 0, and the answer is false.
        /// </summary>
        public bool ExistExtendedProperty(string objectType, string propertyName)
        {
            bool exist = false;
            string sql = "SELECT count(*) FROM sExtProp #NOLOCKHINT#, sObjExtProp #NOLOCKHINT#, sObjType #NOLOCKHINT# WHERE sExtProp.IDExtProp=sObjExtProp.IDExtProp ";
            string sqlWhere = "and sObjExtProp.IDObjType=sObjType.IDObjType and upper(sObjType.Name)=upper('{0}') and upper(sExtProp.Name)=upper('{1}')";
            string strsql = sql + String.Format(sqlWhere, QuoteSqlText(objectType), QuoteSqlText(propertyName));
            object result = this.ExecuteScalar(strsql);
            int val = Convert.ToInt32(result);
            exist = (val > 0);
            return exist;
        }

        /// <summary>
        /// Database errors while protocolling are ignored; other exception types still propagate.
        /// </summary>
        public void ProtocolAdministrationAction(string userName, string action, string module, string status)
        {
            if (_connector != null)
            {
                try
                {
                    _connector.ProtocolAdministrationAction(userName, action, module, status);
                }
                catch (DWCoreDatabaseException)
                {
                }
            }
        }

        /// <summary>
        /// Same error rule as ProtocolAdministrationAction: database errors are dropped, others
        /// propagate.
        /// </summary>
        public void InsertAuditEntry(Int32 type, Int32 application, String process, String user, String message)
        {
            if (_connector != null)
            {
                try
                {
                    _connector.InsertAuditEntry(type, application, process, user, message);
                }
                catch (DWCoreDatabaseException)
                {
                }
            }
        }

        /// <summary>
        /// Runs for the current internal user; database errors are dropped as above.
        /// </summary>
        public void ChildNumberRangeReorganisation()
        {
            if (_connector != null)
            {
                try
                {
                    _connector.ChildNumberRangeReorganisation(_strInternalUserId);
                }
                catch (DWCoreDatabaseException)
                {
                }
            }
        }

        public void DatabaseInterfaceAction(string version, DatabaseInterfaceActionStyle action)
        {
            if (_connector != null)
                _connector.DatabaseInterfaceAction(version, action);
        }

        //----------------------------------------------------

        public void CallGetValidTechnicalName(string checkString, Guid objectTypeId, Guid objectId, Guid parentId, bool disableAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName)
        {
            // The out values are preset so callers get empty strings and false when no connector
            // is set.
            techName = string.Empty;
            invalidChars = string.Empty;
            isValidTechName = false;
            
            if (_connector != null)
                _connector.CallGetValidTechnicalName(checkString, objectTypeId, objectId, parentId, disableAsciiCheck, out techName, out invalidChars, out isValidTechName);
        }

        /// <summary>
        /// -1 marks that no connector was available to supply a number.
        /// </summary>
        public int CallGetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario)
        {
            if (_connector != null)
            {
                return _connector.CallGetNextBookingNumber(applicationBookingStoreId, year, bookingType, periods, scenario);
            }
            return -1;
        }

        public void CallSetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario, int value)
        {
            if (_connector != null)
            {
                _connector.CallSetNextBookingNumber(applicationBookingStoreId, year, bookingType, periods, scenario, value);
            }
        }
        
        //----------------------------------------------------
        public DateTime GetCurrentDbTime()
        {
            // Without a connector the local machine clock is returned instead of the database
            // time.
            if (_connector != null)
                return _connector.GetDbDate();
            else
                return DateTime.Now;
        }

        public string GetDbDateConverter()
        {
            if (_connector != null)
                return _connector.GetDbDateConverter();
            else
                return string.Empty;
        }

        public string GetDbDateFormat()
        {
            if (_connector != null)
                return _connector.GetDbDateFormat();
            else
                return string.Empty;
        }

        /// <summary>
        /// Upper-cased to match the cached id form; it affects only the next call that consumes the
        /// override. A null argument fails on ToUpper.
        /// </summary>
        public void SetNextUserId(string userId)
        {
            _nextUserId = userId.ToUpper();
        }

        public void SetCommandTimeout(int commandTimeout)
        {
            if (_connector != null)
                _connector.SetCommandTimeout(commandTimeout);
        }

        public int GetCommandTimeout()
        {
            if (_connector != null)
                return _connector.GetCommandTimeout();
            else
                return 0;
        }
        
        #endregion -----------------------------------------------------


        #region Spezials -------------------------------------------------

        public ConnectionInformation ConnectionInformation
        {
            get { return this._conInf; }
        }


        /// <summary>
        /// Any exception is ignored, including the one raised when no connector is set.
        /// </summary>
        public void InsertCultureInfos()
        {
            try
            {
                _connector.InsertCultureInfos();
            }
            catch
            {
            }
        }

        #endregion

        #region obsolete properties

        public Guid InternalUserId
        {
            get { return _internalUserId; }
        }

        public Guid OfficialUserId
        {
            get { return _officialUserId; }
        }

        public string UserName
        {
            set { this._userName = value; }
            get { return this._userName; }
        }

        /// <summary>
        /// Forwards the culture to the connector only when it actually changes.
        /// </summary>
        public string Culture
        {
            set
            {
                if (this._culture != value)
                {
                    _culture = value;
                    if (_connector != null)
                        _connector.Culture = value;
                }
            }
            get
            {
                return _culture;
            }
        }

        #endregion

        #region Private methods ----------------------------------------------

        /// <summary>
        /// Null passes through unchanged; otherwise each single quote is doubled, e.g. it's becomes
        /// it''s.
        /// </summary>
        private static string QuoteSqlText(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Normalises a cell to text for Compare: Guids upper-case, booleans "1" or "0", everything
        /// else via ToString. Null gives an empty string, and DBNull.ToString also gives an empty
        /// string, so the two compare equal.
        /// </summary>
        private string ValueText(object obj)
        {
            string strVal = string.Empty;

            if (obj != null)
            {
                if (obj is Guid)
                {
                    strVal = obj.ToString().ToUpper();
                }
                else if (obj is bool)
                {
                    if ((bool)obj == true)
                        strVal = "1";
                    else
                        strVal = "0";
                }
                else
                    strVal = obj.ToString();
            }

            return strVal;
        }

        /// <summary>
        /// True only when both tables exist, have the same column names in the same order
        /// (case-insensitive) and the same row count. Every tab1 row must also match a distinct,
        /// still unmatched tab2 row, ignoring a STAMPTIME column. Row order does not matter: [x,y]
        /// vs [y,x] is true, [x,x] vs [x,y] is false.
        /// </summary>
        private bool Compare(DataTable tab1, DataTable tab2)
        {
            bool result = false;


            if (tab1 != null && tab2 != null)
            {
                // Taken from tab1's names; since names must line up by position, the same index
                // also marks the column in tab2.
                int stampIndex = -1;
                if (tab1.Columns.Count == tab2.Columns.Count)
                {
                    result = true;

                    for (int i = 0; i < tab1.Columns.Count; i++)
                    {
                        if (tab1.Columns[i].ToString().ToUpper() == "STAMPTIME")
                            stampIndex = i;
                        if (tab1.Columns[i].ToString().ToUpper() != tab2.Columns[i].ToString().ToUpper())
                        {
                            result = false;
                            break;
                        }
                    }
                }

                if (result)
                {
                    if (tab1.Rows.Count == tab2.Rows.Count)
                    {
                        // Keys are tab2 row indexes not yet paired with a tab1 row.
                        System.Collections.SortedList tmpList = new System.Collections.SortedList();

                        for (int i = 0; i < tab2.Rows.Count; i++)
                        {
                            tmpList.Add(i, i);
                        }

                        for (int i = 0; i < tab1.Rows.Count; i++)
                        {
                            bool found = false;
                            foreach (int key in tmpList.Keys)
                            {
                                bool equal = true;

                                for (int j = 0; j < tab1.Columns.Count; j++)
                                {
                                    if (j != stampIndex)
                                    {
                                        string strVal = ValueText(tab1.Rows[i][j]);
                                        string strVal2 = ValueText(tab2.Rows[key][j]);

                                        if (strVal != strVal2)
                                        {
                                            equal = false;
                                            break;
                                        }
                                    }
                                }
                                if (equal)
                                {
                                    found = true;
                                    // The break right after Remove ends the foreach, so the
                                    // changed SortedList is not enumerated further.
                                    tmpList.Remove(key);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                result = false;
                                break;
                            }
                        }

                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        // Ermitteln der registrierten SSO-Benutzer
        private ArrayList GetRegisteredSsoWindowsGroups()
        {
            // The procedure name is the select-where code, the list name and the current
            // DbVersion. An empty where clause reads every row. Each row yields its OriginalName,
            // or its Name when OriginalName is empty.
            string ssoList = "coNTGroup";
            string s = Definition.SpCode(EnumSelectSpCode.SelectWhere) + ssoList + DWCoreDefinition.DatabaseVersion.DbVersion;
            SpParameter parameter = new SpParameter();
            parameter.Type = StoredProcedureType.SelectWhere;
            parameter.WhereClause = string.Empty;
            parameter.LazyLoad = false;

            ArrayList arrayList = new ArrayList();
            using (DataTable table = CallSpToDataTable(ssoList, s, ref parameter))
            {
                foreach (DataRow row in table.Rows)
                {
                    string originalName = row["OriginalName"].ToString();
                    if (originalName.Length <= 0)
                        originalName = row["Name"].ToString();
                    arrayList.Add(originalName);
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Only acts on lazily loaded Permission, SsoPermission or Setting results, matched
        /// case-insensitively. For each row it looks up XML by the row's ID, read as a Guid or
        /// parsed from text, and overwrites XMLDefinition when the resource returns a value. Any
        /// error ends the loop quietly, leaving rows already replaced as they are.
        /// </summary>
        private void CorrectXmlDefinition(string objectType, ref DataTable result)
        {
            if (result != null)
            {
                if (string.Compare(objectType, "Permission", true) == 0 ||
                    string.Compare(objectType, "SsoPermission", true) == 0 ||
                    string.Compare(objectType, "Setting", true) == 0)
                {

                    if (result.Rows.Count > 0)
                    {
                        try
                        {
                            string columnKeyName = "ID";
                            string columnXmlDefinitionName = "XMLDefinition";

                            bool typedGuid = (result.Columns[columnKeyName].DataType == typeof(Guid));

                            if (result.Columns.Contains(columnXmlDefinitionName))
                            {
                                for (int i = 0; i < result.Rows.Count; i++)
                                {
                                    Guid key;
                                    if (typedGuid)
                                        key = (Guid)result.Rows[i][columnKeyName];
                                    else
                                        key = new Guid(result.Rows[i][columnKeyName].ToString());
                                    string value = AlnoLix.Resource.XmlResource.Singleton.GetXml(key);

                                    if (value != null) result.Rows[i][columnXmlDefinitionName] = value;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks offsets 0 to Minor-1 and reads the Generated flag of each interface version. The
        /// first flag that is neither "False" nor "0" stores the version and offset and returns
        /// true. E.g. Minor 3, offset 0 missing, offset 1 generated gives true with _diffDbVersion
        /// 1. If Minor is not positive, no query runs and the result is true.
        /// </summary>
        private bool CheckDbVersion()
        {
            bool result = true;
            for (int i = 0; i < DWCoreDefinition.DatabaseVersion.Minor; i++)
            {
                string interfaceVersion = DWCoreDefinition.DatabaseVersion.OffsetInterfaceVersion(i);
                string strsql = "select Generated from sVersion #NOLOCKHINT# where Name='" + interfaceVersion + "'";
                object o = ExecuteScalar(strsql);
                if (o != null)
                {
                    string val = o.ToString();
                    if (val == "False" || val == "0")
                    {
                        result = false;
                    }
                    else
                    {
                        _oldDbVersion = interfaceVersion;
                        _diffDbVersion = i;
                        return true;
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        
        /// <summary>
        /// A missing row gives -1, the same as an older schema, and leaves _oldDbShemaVersion
        /// unchanged. The comparison uses the DatabaseVersion == and &gt; operators on the parsed
        /// text. Each call runs the query again.
        /// </summary>
        private int CheckDbShemaVersion()
        {
            // -1 wenn Datenbankschema veraltet Version < Definitionsversion
            //  0 wenn Datenbankschema aktuell Version = Definitionsversion
            //  1 wenn Datenbankschema neuer Version > Definitionsversion 

            string strsql = "select Version from sObjStore #NOLOCKHINT# where ( Name = 'Schema Version' )";
            object o = ExecuteScalar(strsql);
            if (o != null)
            {
                string val = o.ToString();
                this._oldDbShemaVersion = val;
                DatabaseVersion dataBaseSchemaVersion = new DatabaseVersion(this._oldDbShemaVersion);
                if (dataBaseSchemaVersion == DWCoreDefinition.DatabaseVersion)
                {
                    return 0;
                }
                else
                {
                    if (dataBaseSchemaVersion > DWCoreDefinition.DatabaseVersion)
                    {
                        return 1;
                    }
                }
            }
            return -1;
        }
        
        /// <summary>
        /// A non-null registration database overrides both the type and connection string
        /// arguments. Combined deliberately yields no connector. A provider type not listed leaves
        /// _connector as it was. Culture must already be in _culture, because the new connector is
        /// initialised with it.
        /// </summary>
        private void InitialProvider(IRepositoryDatabase database ,DatabaseProviderType databaseType, string connectionString)
        {
            if (database != null)
            {
                databaseType = database.Type;
                connectionString = database.ConnectionString;
            }

            switch (databaseType)
            {
                case DatabaseProviderType.Combined:
                    _connector = null;
                    break;
                case DatabaseProviderType.Oracle8i:
                case DatabaseProviderType.Oracle9i:
                    // If the loader throws, the one-use TempOracleConnector is taken instead, and
                    // the original exception is rethrown only when that slot is empty.
                    try
                    {
                        _connector = OracleLoader.GetConnector();
                        _connector.ConnectionString = connectionString;
                    }
                    catch (Exception)
                    {
                        IDatabaseConnector connector = TempOracleConnector;
                        if (connector != null)
                        {
                            connector.ConnectionString = connectionString;
                            _connector = connector;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    break;
                case DatabaseProviderType.SqlServer2000:
                    _connector = SqlServerLoader.GetConnector(connectionString);
                    break;
            }

            if (_connector != null)
            {
                _connector.Init(_culture);
                // Failures while logging versions are ignored, so Init continues to the version
                // checks.
                try
                {
                    ProtocollDbVersion(_connector);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Logs the assembly version, the provider text, every sObjStore row and every sVersion row
        /// with its activation state. On SqlServer2000 it also logs the collation descriptions. Any
        /// failure is replaced by DWCoreUnknownDatabaseStructureException, and the original
        /// exception is not kept.
        /// </summary>
        private void ProtocollDbVersion(IDatabaseConnector connector)
        {
            if (connector != null)
            {

                try
                {
                    //Version information of this software
                    string ver = string.Format("COS Version : {0}", System.Reflection.Assembly.GetAssembly(this.GetType()).GetName().Version);
                    ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, ver);

                    //Version information of the root database
                    string dbVer = string.Format("COS Database Provider : {0}", connector.GetProviderInformation());
                    ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, dbVer);

                    //Version information of the current database schema
                    string strsql = "select Name,Version,Stamp from sObjStore #NOLOCKHINT#";
                    using (DataTable objectStoreResultTable = connector.RunSql(strsql))
                    {
                        if (objectStoreResultTable != null)
                        {
                            foreach (DataRow dataRow in objectStoreResultTable.Rows)
                            {
                                string name = dataRow["Name"].ToString();
                                string version = dataRow["Version"].ToString();
                                string stamp = dataRow["Stamp"].ToString();
                                string ObjStor = string.Format("COS Database Schema {0} : {1}   created {2} ", name, version, stamp);
                                ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, ObjStor);
                            }
                        }
                    }

                    strsql = "select Name,Description,Generated from sVersion #NOLOCKHINT# order by Name";
                    using (DataTable objectVersionResultTable = connector.RunSql(strsql))
                    {
                        if (objectVersionResultTable != null)
                        {
                            foreach (DataRow dataRow in objectVersionResultTable.Rows)
                            {
                                string name = dataRow["Name"].ToString();
                                string description = dataRow["Description"].ToString();
                                bool generated = DWConvertion.ToBoolean(dataRow["Generated"]);
                                string intstate = generated ? "activated" : "not activated";
                                string DbVersion = string.Format("COS Supported Interfaces {0} - {1} - {2}", name, description, intstate);
                                ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, DbVersion);
                            }
                        }
                    }

                    // Ermitteln der Datenbank Sort Order
                    if (connector.GetProviderType() == DatabaseProviderType.SqlServer2000)
                    {
                        // Collation des Datentyps dwname ermitteln
                        strsql = "select h.description ";
                        // Looks up the description of the collation that the dwname user type
                        // uses, via the fn_helpcollations system function.
                        strsql += "from INFORMATION_SCHEMA.DOMAINS as d, ::fn_helpcollations() as h ";
                        strsql += "WHERE d.DOMAIN_NAME='dwname' collate database_default ";
                        strsql += "AND Upper(d.COLLATION_NAME)=Upper(h.name) collate database_default";
                        using (DataTable quickInfoTable = connector.RunSql(strsql))
                        {
                            if (quickInfoTable != null)
                            {
                                foreach (DataRow dataRow in quickInfoTable.Rows)
                                {
                                    string supplement = dataRow["description"].ToString();
                                    string supportedInterface = string.Format("COS Database Info: {0}", supplement);
                                    ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, supportedInterface);
                                }
                            }
                        }

                        // Server Collation ermitteln
                        strsql = "select h.description ";
                        // Looks up the description of the server's default collation by matching
                        // its name against fn_helpcollations.
                        strsql += "from (SELECT SERVERPROPERTY( 'Collation' ) AS Server_Default_Collation) as i, ::fn_helpcollations() as h ";
                        strsql += "WHERE UPPER(CAST(i.Server_Default_Collation as varchar)) = Upper(h.name)";
                        using (DataTable serverCollation = connector.RunSql(strsql))
                        {
                            if (serverCollation != null)
                            {
                                foreach (DataRow dataRow in serverCollation.Rows)
                                {
                                    string supplement = dataRow["description"].ToString();
                                    string supportedInterface = string.Format("COS Server Info: {0}", supplement);
                                    ApplicationContext.Log.Info(GetType(), Resource.Strings_Server.ID_000200, supportedInterface);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    DWCoreUnknownDatabaseStructureException UnknownDatabaseExc = new DWCoreUnknownDatabaseStructureException();
                    throw UnknownDatabaseExc;
                }
            }
        }

        private string GetServerVersion(string versionString)
        {
            string serverVersion = string.Empty;
            string[] versionComponents = versionString.Split(' ');
            foreach (string component in versionComponents)
            {
                if (RegexDisposable.IsMatch(component, @"\d*\.\d*\.\d*.*"))
                {
                    serverVersion = component;
                    break;
                }
            }
            return serverVersion;
        }

        #endregion
    }
}
