/*
 * Presents a list of IDatabaseConnector objects as one database connection. Most calls run on
 * connector 0 and return its result; when m_bDatabaseCompare is true, the other connectors get the
 * same call, and any tables they return go to Compare. The Init overloads build the connectors
 * through InitialProvider first, because the version checks that follow (CheckDBVersion,
 * CheckDBShemaVersion) query through ExecuteScalar. The methods share state: the internal and
 * official user IDs set by the Register methods and sent with later calls, a one-shot user ID
 * override, a transaction nesting counter and a read-only flag. Close releases all connectors and
 * sets the array to null.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Global;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Threading;
using System.Runtime;
using System.Data.SqlClient;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Resource;
using System.Globalization;
using System.Configuration;
using ZalneZa.Repository.SsoApi;
using QuateTo.Tools;

namespace AlnoLix.ServerLibrary
{
	/// <summary>
	/// Each connector slot may be null. Most methods skip null slots, treat slot 0 as the primary
	/// result and touch higher slots only for comparison or for writes that must reach every
	/// database.
	/// </summary>
	internal class DatabaseConnections
	{
        /// <summary>
        /// Built by Init from the connection string or registration. In the connection-string
        /// overload it is only set when both version checks pass, so it can stay null after a
        /// successful Init that allows updates.
        /// </summary>
        private ConnectionInformation m_ConInf = null;

        /// <summary>
        /// Index 0 is the primary connector whose results are returned. Replaced by
        /// InitialProvider, set to an empty array when a repository is missing, and set to null by
        /// Close.
        /// </summary>
        private IDatabaseConnector[] m_arrConnectors = null;
		/// <summary>
		/// Nesting depth of transactions. The connectors only begin a transaction when this goes up
		/// from zero, and only commit or roll back when it comes back to zero.
		/// </summary>
		private int m_TransactionCount = 0;
        /// <summary>
        /// Set when the outermost transaction begins; used to log how long the transaction took
        /// when it ends.
        /// </summary>
        private DateTime m_TransactionStart = DateTime.Now;
		/// <summary>
		/// Set by a nested rollback and cleared by the next outermost BeginTransaction; while set,
		/// every CommitTransaction throws.
		/// </summary>
		private bool m_TransactionInnerRollbacked = false;
        /// <summary>
        /// Object names passed to BeginTransaction(string[]); null outside such a transaction. Read
        /// by InTransactionAndNotInPreClaimObjectList.
        /// </summary>
        private string[] m_PreClaimedObjectNames = null;
		/// <summary>
		/// When true, secondary connectors receive the same read calls as connector 0 and their
		/// results are compared.
		/// </summary>
		private bool m_bDatabaseCompare = false;

        /// <summary>
        /// Authorization objects from the last Register call, joined with "|", for example
        /// {"a","b"} becomes "a|b".
        /// </summary>
        private string m_AuthObjs = string.Empty;
        /// <summary>
        /// Taken from connector 0's answer in RegisterInternalUser or RegisterInternalSsoUser;
        /// until then it holds the default Guid.
        /// </summary>
        private Guid m_InternalUserID;
        /// <summary>
        /// Upper-case text form of m_InternalUserID, sent as the user argument on almost every
        /// connector call. It must be refreshed whenever the Guid changes.
        /// </summary>
        private string m_sInternalUserID;
        /// <summary>
        /// Taken from connector 0's answer in RegisterOfficialUser; the setting and variable
        /// lookups send its upper-case text.
        /// </summary>
        private Guid m_OfficialUserID = new Guid();
        /// <summary>
        /// One-shot user ID. The next call to CallGetPublicObject, CallGetObjectCount,
        /// CallSPtoDataTable or CallVoidSP(SPParameter) uses it instead of the internal user ID and
        /// then resets it to null.
        /// </summary>
        private string m_NextUserID = null;

        /// <summary>
        /// Culture name handed to each connector's Init; it must be set before InitialProvider
        /// runs.
        /// </summary>
        private string m_Culture = string.Empty;
        /// <summary>
        /// Passed through to CallSPtoString and CallVoidSP(DataTable).
        /// </summary>
        private bool m_bCreateUniqueNames = false;
        /// <summary>
        /// Offset at which CheckDBVersion found a generated interface version; RefreshObjectList
        /// uses it to pick the version it asks for.
        /// </summary>
        private int m_diffDBVersion = 0;

        /// <summary>
        /// User name written into administration protocol entries.
        /// </summary>
        private string m_UserName = string.Empty;

        /// <summary>
        /// Starts true; RefreshObjectList switches it according to the initialize type.
        /// </summary>
        private bool m_ReadOnly = true;

        /// <summary>
        /// Interface and schema version texts found by the version checks, reported in exceptions
        /// and copied to the registration.
        /// </summary>
        private string m_oldDBVersion = string.Empty;
        private string m_oldDBShemaVersion = string.Empty;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseConnections(string userName)
        {
            // Only records the user name; no connector exists until one of the Init overloads
            // runs.
            m_UserName = userName;
            // Gives the string form a value before any user has been registered.
            m_sInternalUserID = m_InternalUserID.ToString().ToUpper();
        }
        #endregion
        #region Initialize
		/// <summary>
		/// Version rules: if no interface version is generated and the schema is newer, Init always
		/// throws. If no interface version is generated otherwise, or the schema is older, it
		/// throws unless allowUpdateDatabase is true. Only a passing interface check with a schema
		/// version that is not older sets m_ConInf.
		/// </summary>
		public void Init(string ConnectionString, DatabaseProviderType ProviderType, string Culture, Boolean allowUpdateDatabase)
		{
			m_Culture = Culture;
			// An empty culture falls back to the current thread's culture name, for example
			// "de-DE".
			if (m_Culture.Length <= 0)
			{
				m_Culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }

            // Connectors must exist before the version checks, because those checks run SQL
            // through ExecuteScalar on connector 0.
            InitialProvider(null, ProviderType, ConnectionString);

            try
            {
                if (!CheckDBVersion())
                {
                    // CheckDBShemaVersion runs a new query on every call, so the branches below
                    // can query the schema version twice.
                    if (CheckDBShemaVersion() > 0)
                    {
                        throw new DWCoreNotSupportedDatabaseVersionException(m_oldDBShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion, DWCoreDefinition.DatabaseVersion.InterfaceVersion);
                    }
                    else if (!allowUpdateDatabase)
                    {
                        // Any provider type other than SqlServer2000 is reported with the Oracle
                        // label.
                        throw new DWCoreNotSupportedDatabaseVersionException(ServerName(), DBName(), (this.DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings.SQLServer : Strings.Oracle), m_oldDBShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion);
                    }
                }
                else if (CheckDBShemaVersion() < 0)
                {
                    if (!allowUpdateDatabase)
                    {
                        throw new DWCoreNotSupportedDatabaseVersionException(ServerName(), DBName(), (this.DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings.SQLServer : Strings.Oracle), m_oldDBShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion);
                    }
                }
                else
                {
                    // Reached only when the interface version is generated and the schema version
                    // is equal or newer.
                    m_ConInf = new ConnectionInformation(ConnectionString, ProviderType);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up the named registration in the current configuration and hands it to the
        /// registration overload.
        /// </summary>
        public void Init(string RepositoryName, string Culture, Boolean allowUpdateDatabase)
        {
            LOG.WriteInfo(LogDWCore.Configuration, "Configuration search for repository: " + RepositoryName);

            DWCoreConfiguration dwcoreConfig = DWCoreConfiguration.Singleton;
            IRepositoryRegistration cos = dwcoreConfig.GetCurrentConfiguration().Registrations[RepositoryName];
            if (cos != null)
            {
                this.Init(cos, Culture, allowUpdateDatabase);
            }
            else
            {
                // Leaves an empty connector array before throwing, so DBName, ServerName and the
                // other slot-0 members return their empty defaults instead of failing.
                m_arrConnectors = new IDatabaseConnector[0];
                throw new DWCoreMissingRepositoryException(RepositoryName);
            }
        }

        /// <summary>
        /// Unlike the connection-string overload, this overload flags the registration
        /// (IsOutOfDate, IsDBSchemaNewer, old version texts) instead of always throwing. Callers
        /// can therefore open an out-of-date repository when updates are allowed or the
        /// registration reports a bad login.
        /// </summary>
        public void Init(IRepositoryRegistration cos, string Culture, Boolean allowUpdateDatabase)
        {
            if (cos != null)
            {
                LOG.WriteInfo(LogDWCore.Configuration, "Configuration <" + cos.Name + "> found");

                // An empty culture falls back to the culture stored in the registration.
                m_Culture = Culture;
                if (m_Culture.Length <= 0)
                {
                    m_Culture = cos.Culture.Name;
                }
                // Comparison stays off here, so only connector 0 is asked on reads.
                m_bDatabaseCompare = false;

                // The provider type argument is ignored on this path, because InitialProvider
                // reads the type and connection string from each database entry.
                this.InitialProvider(new ArrayList { cos.Database }, DatabaseProviderType.SqlServer2000, null);
                // A DSQLClient registration leaves an empty array, which gives empty provider
                // information.
                String serverInfo = m_arrConnectors.Length > 0 ? m_arrConnectors[0].GetProviderInformation() : string.Empty;
                // The provider information text is reduced to a version token, for example
                // "10.50.1600", before the registration checks it.
                cos.Database.ServerVersion = GetServerVersion(serverInfo);
                cos.Database.CheckServerVersion();

                // The version checks run only when the registration is not already out of date, or
                // when it is out of date and also reports a bad login.
                if (!cos.Database.IsOutOfDate || cos.Database.IsOutOfDateAndBadLogin)
                {
                    // Clears earlier results so that only versions found in this check are stored.
                    cos.Database.OldDBVersion = String.Empty;
                    cos.Database.OldDBShemaVersion = String.Empty;

                    if (!CheckDBVersion())
                    {
                        // A newer schema without a generated interface version can never be
                        // opened, so this throws even when updates are allowed.
                        if (CheckDBShemaVersion() > 0)
                        {
                            cos.Database.IsDBSchemaNewer = true;
                            throw new DWCoreNotSupportedDatabaseVersionException(m_oldDBShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion, DWCoreDefinition.DatabaseVersion.InterfaceVersion);
                        }

                        cos.Database.IsOutOfDate = true;
                        cos.Database.OldDBVersion = m_oldDBVersion;
                        // Set before a possible throw so that callers catching the exception still
                        // get connection information.
                        m_ConInf = new ConnectionInformation(cos);

                        // Throws only when updates are not allowed and the bad-login case does not
                        // apply.
                        if (!allowUpdateDatabase && !cos.Database.IsOutOfDateAndBadLogin)
                        {
                            throw new DWCoreNotSupportedDatabaseVersionException(ServerName(), DBName(), (DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings.SQLServer : Strings.Oracle), m_oldDBVersion, DWCoreDefinition.DatabaseVersion.InterfaceVersion);
                        }
                    }

                    // Older schema: same pattern as the interface check, but reporting the schema
                    // version.
                    if (CheckDBShemaVersion() < 0)
                    {
                        cos.Database.IsOutOfDate = true;
                        cos.Database.OldDBShemaVersion = m_oldDBShemaVersion;
                        m_ConInf = new ConnectionInformation(cos);
                        if (!allowUpdateDatabase && !cos.Database.IsOutOfDateAndBadLogin)
                        {
                            throw new DWCoreNotSupportedDatabaseVersionException(ServerName(), DBName(), (DatabaseType == DatabaseProviderType.SqlServer2000 ? Strings.SQLServer : Strings.Oracle), m_oldDBShemaVersion, DWCoreDefinition.DatabaseVersion.SchemaVersion);
                        }
                    }

                    // A newer schema with a working interface is only flagged, not rejected.
                    if (CheckDBShemaVersion() > 0)
                    {
                        cos.Database.IsDBSchemaNewer = true;
                        cos.Database.OldDBShemaVersion = m_oldDBShemaVersion;
                        m_ConInf = new ConnectionInformation(cos);
                    }
                }
                // Runs on every path that gets this far, so m_ConInf always reflects the
                // registration afterwards.
                m_ConInf = new ConnectionInformation(cos);
            }
            else
            {
                m_arrConnectors = new IDatabaseConnector[0];
                throw new DWCoreMissingRepositoryException("-not defined-");
            }
        }
        #endregion

        #region ProviderInitalize
        /// <summary>
        /// With dbs null, one slot is built from dbType and ConnectionString. Otherwise there is
        /// one slot per list entry, and each entry's own Type and ConnectionString replace the
        /// parameters. Provider types not listed in the switch leave their slot null.
        /// </summary>
        private void InitialProvider(ArrayList dbs, DatabaseProviderType dbType, string ConnectionString)
        {
            int nLen = 1;
            if (dbs != null)
            {
                nLen = dbs.Count;
            }

            // Replaces any earlier array; connectors from a previous Init are dropped without
            // being closed.
            m_arrConnectors = new IDatabaseConnector[nLen];

            for (int i = 0; i < nLen; i++)
            {
                if (dbs != null)
                {
                    IRepositoryDatabase db = (IRepositoryDatabase)dbs[i];

                    dbType = db.Type;
                    ConnectionString = db.ConnectionString;
                }

                switch (dbType)
                {
                    case DatabaseProviderType.Combined:
                    {
                        // DSQLClient replaces the whole array with an empty one, so index i no
                        // longer exists. The check below tests the length before the slot.
                        m_arrConnectors = new IDatabaseConnector[0];
                    }
                        break;
                    // Both Oracle versions use the same loader. If it throws, a connector placed
                    // in TempOracleConnector is used instead; if none is there, the original
                    // exception is rethrown.
                    case DatabaseProviderType.Oracle8i:
                    case DatabaseProviderType.Oracle9i:
                    {
                        try
                        {
                            m_arrConnectors[i] = OracleLoader.GetConnector();
                            m_arrConnectors[i].ConnectionString = ConnectionString;
                        }
                        catch(Exception ex)
                        {
                            // Reading the property clears the static field, so a fallback
                            // connector is handed out once only.
                            IDatabaseConnector test = TempOracleConnector;
                            if ( test != null )
                            {
                                test.ConnectionString = ConnectionString;
                                m_arrConnectors[i] = test;
                            }
                            else
                                throw ex;
                        }
                    }
                        break;
                    case DatabaseProviderType.SqlServer2000:
                    {
                        // The SQL Server connector takes its connection string through the
                        // constructor rather than the property.
                        m_arrConnectors[i] = new SQLServerConnector(ConnectionString);
                    }
                        break;
                }

                if (i < m_arrConnectors.Length && m_arrConnectors[i] != null)
                {
                    // Initializes the connector with m_Culture, which is why both Init overloads
                    // set the culture before calling this method.
                    m_arrConnectors[i].Init(m_Culture);

                    // Daten für Debug ausgeben.
                    if ( LOG.FilterDefined )
                    {
                        try
                        {
                            ProtocollDBVersion(m_arrConnectors[i]);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Static one-shot handoff shared by all instances: the setter stores a connector, the
        /// getter returns it and resets the field to null. A second read returns null.
        /// </summary>
        public static IDatabaseConnector TempOracleConnector
        {
            get
            {
                IDatabaseConnector tmp = oraConnector;
                oraConnector = null;

                return tmp;
            }
            set
            {
                oraConnector = value;
            }
        }
        private static IDatabaseConnector oraConnector = null;
        #endregion

        /// <summary>
        /// Returns a SortedList mapping each object Name to its ShortName as reported by connector
        /// 0, for the version matching m_diffDBVersion. Throws DWCoreMissingConnectionException
        /// when slot 0 is missing or null, even if other slots exist.
        /// </summary>
        public SortedList RefreshObjectList(
            EInititializeType type )
		{
            // DataReadWrite clears the read-only flag; the two read-only types set it; any other
            // type leaves it as it was.
            switch ( type )
            {
                case EInititializeType.DataReadWrite:
                    m_ReadOnly = false;
                    break;
                case EInititializeType.SsoReadOnly:
                case EInititializeType.AdminReadOnly:
                    m_ReadOnly = true;
                    break;
            }
			SortedList items = new SortedList();

			string version = string.Empty;
            // An offset of zero asks for the current version; otherwise the version is shifted by
            // the offset CheckDBVersion found.
            if (m_diffDBVersion == 0)
            {
                version = DWCoreDefinition.DatabaseVersion.DbVersion;
            }
            else
            {
                version = DWCoreDefinition.DatabaseVersion.OffsetDbVersion(m_diffDBVersion);
			}
			try
			{
				bool bOK = false;
				if ( m_arrConnectors != null )
				{
					for (int i = 0; i < m_arrConnectors.Length; i++)
					{
						if ( m_arrConnectors[i] != null )
						{
							SortedList items2 = new SortedList();

							DataTable dt = m_arrConnectors[i].ListOfObjects(version,type);
							try
							{
								if ( dt != null )
								{
									foreach ( DataRow row in dt.Rows )
									{
										// SortedList.Add throws on a duplicate or null key, so two
										// rows with the same Name make this method fail.
										items2.Add(row["Name"],row["ShortName"]);
									}
								}
							}
							finally
							{
								// The table is disposed even when filling the list throws.
								if ( dt != null )
									dt.Dispose();
							}
							// Only slot 0 can set bOK, so its list is the one returned.
							if ( i == 0 )
							{
								bOK = true;
								items = items2;
							}
							else if ( m_bDatabaseCompare )
							{
								bool bOK2 = (items2.Count == items.Count);
								if ( bOK2 )
								{
									foreach ( object key in items2.GetKeyList() )
									{
										if (( !items.ContainsKey(key) )
											|| ( items2[key].ToString() != items[key].ToString() ))
										{
											bOK2 = false;
											break;
										}
									}
								}
							}
						}
					}
				}

				if ( !bOK )
				{
					DWCoreMissingConnectionException ex = new DWCoreMissingConnectionException();
					throw ex;
				}
				return items;
			}
            catch (Exception)
            {
                throw;
			}
		}

		/// <summary>
		/// Each connector is rolled back until it reports no open transaction, then closed. The
		/// array itself becomes null, so any later call that reads m_arrConnectors.Length throws
		/// until Init runs again.
		/// </summary>
		public void Close()
		{
            if (m_arrConnectors != null)
            {
                for (int i = 0; i < m_arrConnectors.Length; i++)
                {
                    if (m_arrConnectors[i] != null)
                    {
                        while (m_arrConnectors[i].InTransaction())
                        {
                            m_arrConnectors[i].RollbackTransaction();
                        }
                        m_arrConnectors[i].Close();
                        m_arrConnectors[i] = null;
                    }
                }
                m_arrConnectors = null;
            }
        }

        #region Internal UserID functions

		/// <summary>
		/// Collects the IDs of the registered applications whose names appear in
		/// applicationContexts and passes them, with the current internal user ID, to every
		/// connector. RegisterInternalUser must therefore run first. Every exception is swallowed,
		/// so a failure registers nothing and reports nothing.
		/// </summary>
		public void RegisterApplicationInternalUser(string[] applicationContexts)
		{
			try
			{
                List<Guid> appIDs = new System.Collections.Generic.List<Guid>();

                // With no contexts or no connectors, the connectors are still called, but with an
                // empty ID list.
                if (applicationContexts != null && m_arrConnectors.Length > 0)
                {
                    SPParameter spParam = new SPParameter();
                    spParam.Type = StoredProcedureType.SelectWhere;
                    spParam.Deleted = false;
                    // The stored procedure name is the prefix followed by the current database
                    // version text.
                    string sql = "swRegApp" + DWCoreDefinition.DatabaseVersion.DbVersion;

                    // Runs through CallSPtoDataTable, so a pending SetNextUserID override is used
                    // and consumed here.
                    using (DataTable dtReg = CallSPtoDataTable("RegisterredApplication", sql, ref spParam))
                    {
                        if (dtReg.Rows.Count > 0)
                        {
                            foreach (var appContext in applicationContexts)
                            {
                                string filter = String.Format("(Name='{0}')", appContext);
                                DataRow[] resultRows = dtReg.Select(filter);
                                // Only the first matching row counts, and names with no match are
                                // skipped. For example, contexts {"A","B"} with only A registered
                                // yield one ID.
                                if (resultRows.Length > 0)
                                {
                                    appIDs.Add(new Guid(resultRows[0]["ID"].ToString()));
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < m_arrConnectors.Length; i++)
                {
                    if (m_arrConnectors[i] != null)
                    {
                        m_arrConnectors[i].RegisterApplicationInternalUser(m_InternalUserID, appIDs.ToArray());
                    }
                }
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Registers the user on every connector with the same newly generated Guid. The Guid
		/// returned by connector 0 becomes the internal user ID used by all later queries. Authobjs
		/// must not be null, since it is enumerated without a check.
		/// </summary>
		public Guid RegisterInternalUser(string UserName, string[] Authobjs, string Culture, Guid AuthProviderType)
		{
			Guid retValue;
			Guid NewGUID = Guid.NewGuid();
			try
			{
				m_AuthObjs = string.Empty;
                foreach (string Authobj in Authobjs)
				{
					if ( m_AuthObjs.Length > 0 )
						m_AuthObjs += "|";
					m_AuthObjs += Authobj;
				}
				for (int i = 0; i < m_arrConnectors.Length; i++)
				{
					if ( m_arrConnectors[i] != null )
					{
						retValue = m_arrConnectors[i].RegisterInternalUser(UserName, m_AuthObjs, NewGUID, AuthProviderType);
						if ( m_bDatabaseCompare )
						{
							if ( i > 0 )
							{
								if ( retValue != m_InternalUserID )
								{
									// Fehler
								}
							}
						}
						// Updates the Guid and its upper-case string together so the two never
						// disagree.
						if ( i == 0 )
						{
							m_InternalUserID = retValue;
							m_sInternalUserID = m_InternalUserID.ToString().ToUpper();
						}
					}
				}
				// If slot 0 is null, the previous internal user ID is returned unchanged.
				return m_InternalUserID;
			}
			catch(Exception)
			{
				throw;
			}
		}

        #endregion Internal UserID functions

		#region Official UserID functions

        /// <summary>
        /// Stores the user name for protocol entries, then registers the official user on every
        /// connector, linked to m_sInternalUserID. Call it after the internal user is registered,
        /// or the link carries the default Guid.
        /// </summary>
        public Guid RegisterOfficialUser(
            string Identifier,
            string UserName,
            Guid AuthenticationType,
            string AuthenticationTypeName,
			Guid SsoType,
			string Culture)
		{
            m_UserName = UserName;

            Guid retValue;

                Guid NewGUID = Guid.NewGuid();
                try
                {
                    for (int i = 0; i < m_arrConnectors.Length; i++)
                    {
                        if (m_arrConnectors[i] != null)
                        {
                            retValue = m_arrConnectors[i].RegisterOfficialUser(
                                    Identifier,
                                    UserName,
                                    NewGUID,
                                    AuthenticationType,
                                    AuthenticationTypeName,
                                    SsoType,
                                    m_sInternalUserID);
                            if (m_bDatabaseCompare)
                            {
                                if (i > 0)
                                {
                                    if (retValue != m_OfficialUserID)
                                    {
                                        // Fehler
                                    }
                                }
                            }
                            if (i == 0)
                            {
                                // Connector 0's answer becomes the official user ID used by the
                                // setting and variable lookups.
                                m_OfficialUserID = retValue;
                            }
                        }
                    }
                    return m_OfficialUserID;
                }
                catch (Exception)
                {
                    throw;
                }
		}

        /// <summary>
        /// Registers the object under the Guid parsed from ID, which throws on text that is not a
        /// Guid. Returns connector 0's answer, or Guid.Empty when slot 0 is null.
        /// </summary>
        public Guid RegisterInternalAuthorizationObject(string ID, string[] Authobjs, string Culture, Guid AuthProviderType)
		{
            Guid retValue = Guid.Empty;
			try
			{
				m_AuthObjs = string.Empty;
				foreach (string Authobj in Authobjs)
				{
					if ( m_AuthObjs.Length > 0 )
						m_AuthObjs += "|";
					// Single quotes are doubled here, for example O'Neil becomes O''Neil, unlike
					// the joins in the other Register methods.
					m_AuthObjs += Authobj.Replace("'","''");
				}
				for (int i = 0; i < m_arrConnectors.Length; i++)
				{
					if ( m_arrConnectors[i] != null )
					{
						Guid id = m_arrConnectors[i].RegisterInternalAuthorizationObject(new Guid(ID), m_AuthObjs, AuthProviderType);
						if ( i == 0 )
						{
							retValue = id;
						}
						else if( m_bDatabaseCompare )
						{
							if ( id != retValue )
							{
								// Fehler
							}
						}
					}
				}
				return retValue;
			}
			catch(Exception)
			{
				throw;
			}
		}

		public bool RegisterSsoUser(string Culture)
		{
			try
			{
				return true;
			}
			catch(Exception)
			{
				throw;
			}
		}

        /// <summary>
        /// Same flow as RegisterInternalUser without a provider type: joins the IDs with "|",
        /// registers with one new Guid everywhere and adopts connector 0's answer as the internal
        /// user ID.
        /// </summary>
        public Guid RegisterInternalSsoUser(string UserName, string[] AuthobjIDs)
		{
			Guid retValue;
			Guid NewGUID = Guid.NewGuid();
			try
			{
                m_AuthObjs = string.Empty;
                foreach (string uName in AuthobjIDs)
                {
                    if (m_AuthObjs.Length > 0)
                        m_AuthObjs += "|";
                    m_AuthObjs += uName;
                }
				for (int i = 0; i < m_arrConnectors.Length; i++)
				{
					if ( m_arrConnectors[i] != null )
					{
                        retValue = m_arrConnectors[i].RegisterInternalSsoUser(UserName, m_AuthObjs, NewGUID);
						if ( m_bDatabaseCompare )
						{
							if ( i > 0 )
							{
								if ( retValue != m_InternalUserID )
								{
									// Fehler
								}
							}
						}
						if ( i == 0 )
						{
							m_InternalUserID = retValue;
							m_sInternalUserID = m_InternalUserID.ToString().ToUpper();
						}
					}
				}
				return m_InternalUserID;
			}
			catch(Exception)
			{
				throw;
			}
        }

        #endregion Official UserID functions


        #region Objekt handling

        /// <summary>
        /// Counts checkout rows for the current internal user through connector 0. Returns -1 when
        /// the query yields null; Int32.Parse throws if the scalar text is not an integer.
        /// </summary>
        public int GetNumberOfCheckedOutObjects()
        {
            int value = -1;
            // The #NOLOCKHINT# marker is part of the SQL text handed to the connector.
            string sql = "select count(*) from sCheckout #NOLOCKHINT# where (IDUser='" + m_sInternalUserID + "')";

            object result = this.ExecuteScalar(sql);
            if (result != null)
            {
                string resultString = result.ToString();
                value = Int32.Parse(resultString);
            }
            return value;
        }

        /// <summary>
        /// Same as the per-user count, without the user filter.
        /// </summary>
        public int GetNumberOfCheckedOutObjectsOverall()
        {
            int value = -1;
            string sql = "select count(*) from sCheckout #NOLOCKHINT#";

            object result = this.ExecuteScalar(sql);
            if (result != null)
            {
                string resultString = result.ToString();
                value = Int32.Parse(resultString);
            }
            return value;
        }

#endregion Objekt handling

        #region DataBase connection methodes
		/// <summary>
		/// Shows the read pattern used throughout: connector 0's table is returned and owned by the
		/// caller, and tables from other connectors are compared and then disposed by the using
		/// block. Returns null when slot 0 is null.
		/// </summary>
		public DataTable	CheckoutStatus(string ObjectID)
		{
			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retTable = m_arrConnectors[i].CheckoutStatus(ObjectID,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
						using (compTable = m_arrConnectors[i].CheckoutStatus(ObjectID,m_sInternalUserID))
						{
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}

		public DataTable CallGetPublicObject(string ShortName, string Version, string ObjectID)
        {
            string userID = m_sInternalUserID;
            // The override is cleared before the query runs, so it is gone even if the query
            // throws.
            if (m_NextUserID != null)
            {
                userID = m_NextUserID;
                m_NextUserID = null;
            }

			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
                        retTable = m_arrConnectors[i].CallGetPublicObject(ShortName, Version, ObjectID, userID);
					}
					else if ( m_bDatabaseCompare )
					{
                        using (compTable = m_arrConnectors[i].CallGetPublicObject(ShortName, Version, ObjectID, userID))
                        {
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}

		/// <summary>
		/// Returns 0 when slot 0 is null.
		/// </summary>
		public int CallGetObjectCount(string ShortName, string Version, string ObjectID)
		{
            string userID = m_sInternalUserID;
            if (m_NextUserID != null)
            {
                userID = m_NextUserID;
                m_NextUserID = null;
            }

			int retValue = 0;
			int compValue = 0;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
                        retValue = m_arrConnectors[i].CallGetObjectCount(ShortName, Version, ObjectID, userID);
					}
					else if ( m_bDatabaseCompare )
					{
                        compValue = m_arrConnectors[i].CallGetObjectCount(ShortName, Version, ObjectID, userID);
					}
				}
			}
			return retValue;
		}

        #region Transaction
        /// <summary>
        /// Nested calls only increase the counter. For example, Begin, Begin gives a count of 2
        /// with a single connector transaction. A count at or below zero is reset to zero first, so
        /// earlier unmatched commits cannot leave a negative depth.
        /// </summary>
        public void BeginTransaction()
        {
            if (m_TransactionCount <= 0)
            {
                m_TransactionCount = 0;
                m_TransactionInnerRollbacked = false;
                for (int i = 0; i < m_arrConnectors.Length; i++)
                {
                    if (m_arrConnectors[i] != null)
                    {
                        // The plain overload clears any pre-claimed name list from a previous
                        // transaction.
                        m_PreClaimedObjectNames = null;
                        m_TransactionStart = DateTime.Now;
                        m_arrConnectors[i].BeginTransaction();
                    }
                }
            }
            m_TransactionCount++;
            if (m_TransactionCount > 1)
            {
                LOG.WriteDebug(LogDWCore.TransactionDuration, "IDWCoreTransaction.BeginTransaction - count=" + m_TransactionCount.ToString());
            }
        }

        /// <summary>
        /// Like BeginTransaction(), but also hands ObjectNames to each connector and stores them.
        /// Only the outermost call stores names; nested calls keep the outer list.
        /// </summary>
        public void BeginTransaction(string[] ObjectNames)
        {
			if ( m_TransactionCount <= 0 )
			{
				m_TransactionCount = 0;
                m_TransactionInnerRollbacked = false;
				for ( int i = 0;i < m_arrConnectors.Length;i++)
				{
					if ( m_arrConnectors[i] != null )
					{
						m_PreClaimedObjectNames = ObjectNames;
						m_TransactionStart = DateTime.Now;
						m_arrConnectors[i].BeginTransaction( ObjectNames );
					}
				}
			}
			m_TransactionCount++;
			if ( m_TransactionCount > 1 )
			{
                LOG.WriteDebug(LogDWCore.TransactionDuration, "IDWCoreTransaction.BeginTransaction - count=" + m_TransactionCount.ToString());
			}
		}

        /// <summary>
        /// Decrements first, then acts. At zero, a flagged inner rollback rolls back every
        /// connector and throws; otherwise all connectors commit. Above zero, only a flagged inner
        /// rollback throws. Trace: Begin, Begin, Rollback (count 1, flagged), Commit (count 0)
        /// leads to rollback and exception.
        /// </summary>
        public void CommitTransaction()
        {
            m_TransactionCount--;
            if (m_TransactionCount == 0)
            {
                m_PreClaimedObjectNames = null;
				if ( m_TransactionInnerRollbacked )
				{
					for ( int i = 0;i < m_arrConnectors.Length;i++)
					{
						if ( m_arrConnectors[i] != null )
						{
							m_arrConnectors[i].RollbackTransaction();
						}
					}

					// By this point the counter is already zero and the connectors have been
					// rolled back, so the caller must not roll back again.
					throw new DWCoreInvalidOperationException("Inner transaction rollbacked and outer transaction committed is not supported.");
				}
				for ( int i = 0;i < m_arrConnectors.Length;i++)
				{
					if ( m_arrConnectors[i] != null )
					{
						m_arrConnectors[i].CommitTransaction();

						// Elapsed time is logged once for each connector that commits.
						TimeSpan time = TimeSpan.FromTicks( DateTime.Now.Ticks );
						time = time.Subtract(TimeSpan.FromTicks(m_TransactionStart.Ticks));
                        LOG.WriteDebug(LogDWCore.TransactionDuration, "The transaction did last " + time.ToString());
					}
				}
			}
			else
			{
                LOG.WriteDebug(LogDWCore.TransactionDuration, "IDWCoreTransaction.CommitTransaction - count=" + m_TransactionCount.ToString());
				if ( m_TransactionInnerRollbacked )
				{
					throw new DWCoreInvalidOperationException("Inner transaction rollbacked and outer transaction committed is not supported.");
				}
			}
		}

		/// <summary>
		/// At depth zero every connector rolls back. A nested rollback only sets the flag that
		/// makes the outer commit fail, and the database changes stay pending until the outermost
		/// call.
		/// </summary>
		public void RollbackTransaction()
		{
			m_TransactionCount--;
			if ( m_TransactionCount == 0 )
			{
                m_PreClaimedObjectNames = null;
				for (int i = 0; i < m_arrConnectors.Length; i++)
				{
					if (m_arrConnectors[i] != null)
					{
						m_arrConnectors[i].RollbackTransaction();

						TimeSpan time = TimeSpan.FromTicks(DateTime.Now.Ticks);
						time = time.Subtract(TimeSpan.FromTicks(m_TransactionStart.Ticks));
                        LOG.WriteDebug(LogDWCore.TransactionDuration, "The transaction did last " + time.ToString());
					}
				}
			}
			else
			{
				m_TransactionInnerRollbacked = true;

                LOG.WriteDebug(LogDWCore.TransactionDuration, "IDWCoreTransaction.RollbackTransaction - count=" + m_TransactionCount.ToString());
			}
		}

		/// <summary>
		/// Reports connector 0's own transaction state, not m_TransactionCount, and clears the
		/// pre-claimed names when it reports none. Returns false when slot 0 is null.
		/// </summary>
		public bool InTransaction()
		{
			bool retValue = false;

			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].InTransaction();
					}
					else if ( m_bDatabaseCompare )
					{
						m_arrConnectors[i].InTransaction();
					}
				}
			}
			if ( !retValue )
			{
				m_PreClaimedObjectNames = null;
			}
			return retValue;
		}

		public bool InnerTransactionRollbacked()
		{
			return m_TransactionInnerRollbacked;
		}
        #endregion

        /// <summary>
        /// True only while a pre-claimed name list exists and ObjectName is not in it, using an
        /// exact, case-sensitive match. For example, with list {"A","B"}: "C" gives true, "A" gives
        /// false; with no list the result is false.
        /// </summary>
        internal bool InTransactionAndNotInPreClaimObjectList(string ObjectName)
        {
            bool retValue = false;

            if (m_PreClaimedObjectNames != null)
            {
                retValue = true;
                for (int i = 0; i < m_PreClaimedObjectNames.Length; i++)
                {
                    if (m_PreClaimedObjectNames[i] != null && m_PreClaimedObjectNames[i] == ObjectName)
                    {
                        retValue = false;
                        break;
                    }
                }
            }
            return retValue;
        }

		#region Connectiontest
		/// <summary>
		/// True only if every non-null connector reports a connection; an empty array gives true,
		/// and any exception gives false.
		/// </summary>
		public bool IsConnected()
		{
			try
			{
				for ( int i = 0;i < m_arrConnectors.Length;i++)
				{
					if ( m_arrConnectors[i] != null )
					{
						if ( !m_arrConnectors[i].Connected() )
						{
							return false;
						}
					}
				}
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public bool IsReadOnly()
		{
			return m_ReadOnly;
		}

		/// <summary>
		/// Name comes from connector 0; an empty array gives an empty string.
		/// </summary>
		public string DBName()
		{
			if ( m_arrConnectors.Length > 0 )
			{
				return m_arrConnectors[0].DBName();
			}
			return string.Empty;
		}

		public string ServerName()
		{
			if ( m_arrConnectors.Length > 0 )
			{
				return m_arrConnectors[0].ServerName();
			}
			return string.Empty;
		}

		/// <summary>
		/// Reconnects only the connectors that report no connection. Unlike IsConnected, it lets
		/// exceptions propagate.
		/// </summary>
		public bool ReConnect()
		{
			try
			{
				for ( int i = 0;i < m_arrConnectors.Length;i++)
				{
					if ( m_arrConnectors[i] != null )
					{
						if ( !m_arrConnectors[i].Connected() )
						{
							m_arrConnectors[i].ReConnect();
						}
					}
				}
				return true;
			}
			catch(Exception)
			{
				throw;
			}
		}
        #endregion

        #region Database methods
		/// <summary>
		/// Text form used by Compare: Guids in upper case, bools as "1" or "0", and other values
		/// through ToString. Null gives an empty string, and so does DBNull, whose ToString is
		/// empty.
		/// </summary>
		private string ValueText(object obj)
		{
			string ret = string.Empty;

			if ( obj != null )
			{
				if ( obj.GetType() == typeof(Guid) )
				{
					ret = obj.ToString().ToUpper();
				}
				else if ( obj.GetType() == typeof(bool) )
				{
					if ( (bool)obj )
					{
						ret = "1";
					}
					else
					{
						ret = "0";
					}
				}
				else
				{
					ret = obj.ToString();
				}
			}
			return ret;
		}

		/// <summary>
		/// True when both tables have the same column names in the same order (ignoring case) and
		/// the same rows in any order, ignoring the STAMPTIME column. Each Tab1 row uses up the
		/// first unused equal Tab2 row. Rows [a,b] against [b,a] match; [a,a] against [a,b] do not.
		/// Null tables give false.
		/// </summary>
		private bool Compare(DataTable Tab1, DataTable Tab2)
		{
			bool retValue = false;
            if (Tab1 != null && Tab2 != null)
            {
				int columnToCompare = -1;
                if (Tab1.Columns.Count == Tab2.Columns.Count)
                {
					retValue = true;
					for ( int i = 0;i < Tab1.Columns.Count;i++)
					{
						// The column is found by its name in Tab1; if several columns carry that
						// name, the last one is ignored.
						if ( Tab1.Columns[i].ToString().ToUpper() == "STAMPTIME" )
						{
							columnToCompare = i;
						}
						if ( Tab1.Columns[i].ToString().ToUpper() != Tab2.Columns[i].ToString().ToUpper() )
						{
							retValue = false;
							break;
						}
					}
                }
				if ( retValue )
				{
					retValue = false;
					if ( Tab1.Rows.Count == Tab2.Rows.Count )
					{
						retValue = true;
						// Keys are the Tab2 row indexes not yet matched.
						SortedList list = new SortedList();
						for ( int i = 0;i < Tab2.Rows.Count;i++)
						{
							list.Add(i,i);
						}
						for ( int i = 0;i < Tab1.Rows.Count;i++)
						{
							bool bFound = false;
							foreach ( int row in list.Keys )
							{
								bool bEqual = true;
								for ( int j = 0;j < Tab1.Columns.Count;j++)
								{
									if ( j != columnToCompare )
									{
										string val1 = ValueText(Tab1.Rows[i][j]);
										string val2 = ValueText(Tab2.Rows[row][j]);
										if ( val1 != val2 )
										{
											bEqual = false;
											break;
										}
									}
								}
								if ( bEqual )
								{
									bFound = true;
									// The loop breaks right after Remove, so enumeration does not
									// continue over the changed list.
									list.Remove(row);
									break;
								}
							}
							if ( !bFound )
							{
								retValue = false;
								break;
							}
						}
					}
					else
					{
						retValue = false;
					}
				}
            }
			return retValue;
		}

		public bool CompareEnabled
		{
			get { return m_bDatabaseCompare; }
		}

		#region Connection

		/// <summary>
		/// Reported from connector 0 only; empty when there are no connectors.
		/// </summary>
		public string ConnectionString
		{
			get { 
				if ( m_arrConnectors.Length > 0 )
				{
					return m_arrConnectors[0].ConnectionString; 
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// An empty connector array, as left by the Combined case or a missing repository, reports
		/// Combined.
		/// </summary>
		public DatabaseProviderType DatabaseType
		{
			get
			{
                if (m_arrConnectors.Length > 0)
                {
                    return m_arrConnectors[0].GetProviderType();
                }

                return DatabaseProviderType.Combined;
            }
		}
		#endregion

		public bool CreateUniqueNames
		{
			get { return m_bCreateUniqueNames; }
			set { m_bCreateUniqueNames = value; }
		}

        #region Database strings and Language
        /// <summary>
        /// Returns null when there are no connectors.
        /// </summary>
        public CultureInfo GetDatabaseLanaguage()
        {
            if (m_arrConnectors.Length > 0)
            {
                return m_arrConnectors[0].GetDatabaseLanguage();
            }

            return null;
        }
        #endregion

        #region Raw SQl and ExecuteNoneQuery

        /// <summary>
        /// Empty SQL returns null without calling any connector; null SQL throws on Length.
        /// </summary>
        public DataTable Execute(string Sql)
        {
            if (Sql.Length <= 0)
                return null;

            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].RunSql(Sql);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].RunSql(Sql))
                        {
                            Compare(compTable, retTable);
						}
					}
				}
			}
			return retTable;
		}

        /// <summary>
        /// Runs on connector 0 only, even when comparison is enabled. Empty SQL, or a null slot 0,
        /// gives null.
        /// </summary>
        public object ExecuteScalar(string Sql)
        {
            if (Sql.Length <= 0)
                return null;

            object retValue = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null && i == 0)
                {
                    retValue = m_arrConnectors[i].RunSqlScalar(Sql);
                }
            }
            return retValue;
        }

        /// <summary>
        /// As Execute; {0}, {1}, ... in Sql stand for the values, which connector 0 binds as parameters.
        /// </summary>
        public DataTable Execute(string Sql, params object[] Values)
        {
            // Unlike the overload without values, there is no empty-SQL check and no check that a
            // connector exists.
            return m_arrConnectors[0].RunSql(Sql, Values);
        }

        /// <summary>
        /// As ExecuteScalar; {0}, {1}, ... in Sql stand for the values, which connector 0 binds as parameters.
        /// </summary>
        public object ExecuteScalar(string Sql, params object[] Values)
        {
            return m_arrConnectors[0].RunSqlScalar(Sql, Values);
        }

		/// <summary>
		/// Runs on every non-null connector regardless of the comparison flag, so the write reaches
		/// all databases; connectors after a failing one are not reached.
		/// </summary>
		public void ExecuteNoneQuery(string Sql)
		{
			if (Sql.Length > 0)
			{
				for (int i = 0; i < m_arrConnectors.Length; i++)
				{
					if (m_arrConnectors[i] != null)
					{
                        m_arrConnectors[i].RunSqlVoid(Sql);
					}
				}
			}
		}
        #endregion

        #region Call Methodes

        #region Permission

        /// <summary>
        /// An empty permission type is replaced by DWCoreDefinition.NullObjectID; a null one throws
        /// on Length. Permissions are read for the internal user.
        /// </summary>
        public DataTable CallPermissionstoDataTable(string PermissionTypeID)
		{
			string mPermissionTypeID;
			if ( PermissionTypeID.Length > 0 )
			{
				mPermissionTypeID = PermissionTypeID;
			}
			else
			{
				mPermissionTypeID = DWCoreDefinition.NullObjectID;
			}

            DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retTable = m_arrConnectors[i].CallPermissionstoDataTable(mPermissionTypeID,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
						using (compTable = m_arrConnectors[i].CallPermissionstoDataTable(mPermissionTypeID,m_sInternalUserID))
						{
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}

		/// <summary>
		/// Same as the single-argument overload, but for the given authorization object in upper
		/// case instead of the internal user.
		/// </summary>
		public DataTable CallPermissionstoDataTable(string PermissionTypeID, string AuthorizationObjectID)
		{
			string mPermissionTypeID;
			if ( PermissionTypeID.Length > 0 )
			{
				mPermissionTypeID = PermissionTypeID;
			}
			else
			{
				mPermissionTypeID = DWCoreDefinition.NullObjectID;
			}

			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
                        retTable = m_arrConnectors[i].CallPermissionstoDataTable(mPermissionTypeID, AuthorizationObjectID.ToUpper());
					}
					else if ( m_bDatabaseCompare )
					{
                        using (compTable = m_arrConnectors[i].CallPermissionstoDataTable(mPermissionTypeID, AuthorizationObjectID.ToUpper()))
                        {
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}

		/// <summary>
		/// SSO permissions of the internal user, in the compare pattern.
		/// </summary>
		public DataTable CallSsoPermissionstoDataTable()
		{
			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
                        retTable = m_arrConnectors[i].CallSsoPermissionstoDataTable(m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
                        using (compTable = m_arrConnectors[i].CallSsoPermissionstoDataTable(m_sInternalUserID))
                        {
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}
        #endregion

        #region ModelRolePermission
        /// <summary>
        /// The internal user ID fills both user arguments of the connector call.
        /// </summary>
        public DataTable CallModelPermissionstoDataTable(string ModelID, string PermissionTypeID)
        {
            string mPermissionTypeID;
            if (PermissionTypeID.Length > 0)
            {
                mPermissionTypeID = PermissionTypeID;
            }
            else
            {
                mPermissionTypeID = DWCoreDefinition.NullObjectID;
            }

            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].CallModelPermissionstoDataTable(ModelID, mPermissionTypeID, m_sInternalUserID, m_sInternalUserID);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].CallModelPermissionstoDataTable(ModelID, mPermissionTypeID, m_sInternalUserID, m_sInternalUserID))
                        {
                            Compare(compTable, retTable);
                        }
                    }
                }
            }
            return retTable;
        }

        /// <summary>
        /// The upper-case authorization object is always the third argument. The fourth is the
        /// internal user when WhatIf is true and the object itself when it is false. For example,
        /// WhatIf true with "ab" sends ("AB", internal ID).
        /// </summary>
        public DataTable CallModelPermissionstoDataTable(string ModelID, string PermissionTypeID, string AuthorizationObjectID, bool WhatIf)
        {
            string mPermissionTypeID;
            if (PermissionTypeID.Length > 0)
            {
                mPermissionTypeID = PermissionTypeID;
            }
            else
            {
                mPermissionTypeID = DWCoreDefinition.NullObjectID;
            }
            string iAuthObjectID = m_sInternalUserID;
            string authObj = AuthorizationObjectID.ToUpper();
            if (!WhatIf)
            {
                iAuthObjectID = authObj;
            }

            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].CallModelPermissionstoDataTable(ModelID, mPermissionTypeID, authObj, iAuthObjectID);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].CallModelPermissionstoDataTable(ModelID, mPermissionTypeID, authObj, iAuthObjectID))
                        {
                            Compare(compTable, retTable);
                        }
                    }
                }
            }
            return retTable;
        }

        /// <summary>
        /// Empty permission type becomes NullObjectID; WhatIf is passed through to the connector
        /// unchanged.
        /// </summary>
        public DataTable CallModelRolePermissionstoDataTable(string RoleID, string PermissionTypeID, bool WhatIf)
        {
            string mPermissionTypeID;
            if (PermissionTypeID.Length > 0)
            {
                mPermissionTypeID = PermissionTypeID;
            }
            else
            {
                mPermissionTypeID = DWCoreDefinition.NullObjectID;
            }

            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].CallModelRolePermissionstoDataTable(RoleID, mPermissionTypeID, m_sInternalUserID, WhatIf);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].CallModelRolePermissionstoDataTable(RoleID, mPermissionTypeID, m_sInternalUserID, WhatIf))
                        {
                            Compare(compTable, retTable);
                        }
                    }
                }
            }
            return retTable;
        }
        #endregion

        #region ReportRolePermission

        /// <summary>
        /// Report counterpart of the model overload: internal user ID in both user arguments.
        /// </summary>
        public DataTable CallReportPermissionstoDataTable(string ReportID, string PermissionTypeID)
		{
			string mPermissionTypeID;
			if ( PermissionTypeID.Length > 0 )
			{
				mPermissionTypeID = PermissionTypeID;
			}
			else
			{
				mPermissionTypeID = DWCoreDefinition.NullObjectID;
			}

			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retTable = m_arrConnectors[i].CallReportPermissionstoDataTable(ReportID,mPermissionTypeID,m_sInternalUserID,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
						using (compTable = m_arrConnectors[i].CallReportPermissionstoDataTable(ReportID,mPermissionTypeID,m_sInternalUserID,m_sInternalUserID))
						{
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}

		/// <summary>
		/// Same WhatIf choice as the model overload: the fourth argument is the internal user when
		/// WhatIf is true, the object otherwise.
		/// </summary>
		public DataTable CallReportPermissionstoDataTable(string ReportID, string PermissionTypeID, string AuthorizationObjectID, bool WhatIf)
		{
			string mPermissionTypeID;
			if ( PermissionTypeID.Length > 0 )
			{
				mPermissionTypeID = PermissionTypeID;
			}
			else
			{
				mPermissionTypeID = DWCoreDefinition.NullObjectID;
			}
			string iAuthObjectID = m_sInternalUserID;
			string authObj = AuthorizationObjectID.ToUpper();
			if ( !WhatIf)
            {
				iAuthObjectID = authObj;
			}

			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retTable = m_arrConnectors[i].CallReportPermissionstoDataTable(ReportID,mPermissionTypeID,authObj,iAuthObjectID);
					}
					else if ( m_bDatabaseCompare )
					{
						using (compTable = m_arrConnectors[i].CallReportPermissionstoDataTable(ReportID,mPermissionTypeID,authObj,iAuthObjectID))
						{
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}

		/// <summary>
		/// Empty permission type becomes NullObjectID; the internal user and WhatIf go to the
		/// connector as they are.
		/// </summary>
		public DataTable CallReportRolePermissionstoDataTable(string ReportID, string RoleID, string PermissionTypeID, bool WhatIf)
		{
			string mPermissionTypeID;
			if ( PermissionTypeID.Length > 0 )
			{
				mPermissionTypeID = PermissionTypeID;
			}
			else
			{
				mPermissionTypeID = DWCoreDefinition.NullObjectID;
			}

			DataTable retTable = null;
			DataTable compTable = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retTable = m_arrConnectors[i].CallReportRolePermissionstoDataTable(ReportID,RoleID,mPermissionTypeID,m_sInternalUserID,WhatIf);
					}
					else if ( m_bDatabaseCompare )
					{
						using (compTable = m_arrConnectors[i].CallReportRolePermissionstoDataTable(ReportID,RoleID,mPermissionTypeID,m_sInternalUserID,WhatIf))
						{
							Compare(compTable,retTable);
						}
					}
				}
			}
			return retTable;
		}
        #endregion

        #region CallModelRolestoDataTable
        /// <summary>
        /// Model roles seen by the internal user.
        /// </summary>
        public DataTable CallModelRolestoDataTable(string ModelID)
        {
            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].CallModelRolestoDataTable(ModelID, m_sInternalUserID);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].CallModelRolestoDataTable(ModelID, m_sInternalUserID))
                        {
                            Compare(compTable, retTable);
                        }
                    }
                }
            }
            return retTable;
        }

        /// <summary>
        /// Model roles for the given authorization object, sent in upper case.
        /// </summary>
        public DataTable CallModelRolestoDataTable(string ModelID, string AuthorizationObjectID)
        {
            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].CallModelRolestoDataTable(ModelID, AuthorizationObjectID.ToUpper());
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].CallModelRolestoDataTable(ModelID, AuthorizationObjectID.ToUpper()))
                        {
                            Compare(compTable, retTable);
                        }
                    }
                }
            }
            return retTable;
        }
        #endregion

        #region HasPermission
		/// <summary>
		/// Connector 0's answer decides; false when slot 0 is null.
		/// </summary>
		public bool CallHasPermission(string PermissionID)
		{
			bool retValue = false;
			bool otherResult = false;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallHasPermission(PermissionID,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallHasPermission(PermissionID,m_sInternalUserID);
					}
				}
			}
			return retValue;
		}

        /// <summary>
        /// Takes no user argument; false when slot 0 is null.
        /// </summary>
        public bool CallIsCOSAdminSet()
        {
            bool retValue = false;
            bool otherResult = false;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retValue = m_arrConnectors[i].CallIsCOSAdminSet();
                    }
                    else if (m_bDatabaseCompare)
                    {
                        otherResult = m_arrConnectors[i].CallIsCOSAdminSet();
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// SSO permission check for the internal user; false when slot 0 is null.
        /// </summary>
        public bool CallHasSsoPermission(string PermissionID)
		{
			bool retValue = false;
			bool otherResult = false;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallHasSsoPermission(PermissionID,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallHasSsoPermission(PermissionID,m_sInternalUserID);
					}
				}
			}
			return retValue;
        }
        #endregion

        #region HasModelPermission
        /// <summary>
        /// Model permission check for the internal user; false when slot 0 is null.
        /// </summary>
        public bool CallHasModelPermission(string ModelID, string PermissionID)
        {
            bool retValue = false;
            bool otherResult = false;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retValue = m_arrConnectors[i].CallHasModelPermission(ModelID, PermissionID, m_sInternalUserID);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        otherResult = m_arrConnectors[i].CallHasModelPermission(ModelID, PermissionID, m_sInternalUserID);
                    }
                }
            }
            return retValue;
        }
        #endregion

        #region HasReportPermission
        /// <summary>
        /// Report permission check for the internal user; false when slot 0 is null.
        /// </summary>
        public bool CallHasReportPermission(string ReportID, string PermissionID)
		{
			bool retValue = false;
			bool otherResult = false;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallHasReportPermission(ReportID,PermissionID,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallHasReportPermission(ReportID,PermissionID,m_sInternalUserID);
					}
				}
			}
			return retValue;
        }
        #endregion

        #region CallSelectHistory
        /// <summary>
        /// Returns -1 when slot 0 is null.
        /// </summary>
        public int CallSelectHistory(string TableName, DateTime Date)
        {
            int retValue = -1;
            int otherResult = -1;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retValue = m_arrConnectors[i].CallSelectHistory(TableName, Date, m_sInternalUserID);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        otherResult = m_arrConnectors[i].CallSelectHistory(TableName, Date, m_sInternalUserID);
                    }
                }
            }
            return retValue;
        }

		/// <summary>
		/// Runs on connector 0 only, even with comparison on, unlike ExecuteNoneQuery, which writes
		/// to every connector.
		/// </summary>
		public void CallDropHistory(string TableName, DateTime Date)
		{
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						m_arrConnectors[i].CallDropHistory(TableName,Date,m_sInternalUserID);
					}
				}
			}
        }

        #region CallDropScheduleActivities
        /// <summary>
        /// Connector 0 only, with the internal user ID.
        /// </summary>
        public void CallDropScheduleActivities(string reportingID)
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        m_arrConnectors[i].CallDropScheduleActivities(reportingID, m_sInternalUserID);
                    }
                }
            }
        }

        /// <summary>
        /// Overload with a limit; also connector 0 only.
        /// </summary>
        public void CallDropScheduleActivities(string scheduleID, int limit)
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        m_arrConnectors[i].CallDropScheduleActivities(scheduleID, limit, m_sInternalUserID);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region CallGetSetting
        /// <summary>
        /// Settings and variables are read for the official user. RegisterOfficialUser must
        /// therefore run first, or the default Guid is sent.
        /// </summary>
        public string CallGetModelSetting(string ModelID, string SettingID)
		{
			string retValue = string.Empty;
			string otherResult = string.Empty;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallGetModelSetting(ModelID,SettingID,m_OfficialUserID.ToString().ToUpper());
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallGetModelSetting(ModelID,SettingID,m_OfficialUserID.ToString().ToUpper());
						if ( otherResult != retValue )
						{
							// Fehler
						}
					}
				}
			}
			return retValue;
		}

		public string CallGetReportSetting(string ReportID, string SettingID)
		{
			string retValue = string.Empty;
			string otherResult = string.Empty;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallGetReportSetting(ReportID,SettingID,m_OfficialUserID.ToString().ToUpper());
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallGetReportSetting(ReportID,SettingID,m_OfficialUserID.ToString().ToUpper());
						if ( otherResult != retValue )
						{
							// Fehler
						}
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// The connector takes the data source ID before the model ID, the reverse of this method's
		/// parameters.
		/// </summary>
		public string CallGetProjectDataSourceSetting(string ModelID, string DataSourceID)
		{
			string retValue = string.Empty;
			string otherResult = string.Empty;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallGetProjectDataSourceSetting(DataSourceID,ModelID,m_OfficialUserID.ToString().ToUpper());
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallGetProjectDataSourceSetting(DataSourceID,ModelID,m_OfficialUserID.ToString().ToUpper());
						if ( otherResult != retValue )
						{
							// Fehler
						}
					}
                }
            }
            // An empty result becomes the string form of Guid.Empty, so callers always receive
            // Guid-shaped text.
            if (retValue.Length <= 0)
            {
                Guid empty = Guid.Empty;
                retValue = empty.ToString();
            }
			return retValue;
		}

		/// <summary>
		/// Project variable for the official user, read from connector 0.
		/// </summary>
		public string CallGetProjectVariable(string VariableID)
		{
			string retValue = string.Empty;
			string otherResult = string.Empty;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallGetProjectVariable(VariableID,m_OfficialUserID.ToString().ToUpper());
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallGetProjectVariable(VariableID,m_OfficialUserID.ToString().ToUpper());
						if ( otherResult != retValue )
						{
							// Fehler
						}
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Report variable for the official user, read from connector 0.
		/// </summary>
		public string CallGetReportVariable(string VariableID)
		{
			string retValue = string.Empty;
			string otherResult = string.Empty;
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
						retValue = m_arrConnectors[i].CallGetReportVariable(VariableID,m_OfficialUserID.ToString().ToUpper());
					}
					else if ( m_bDatabaseCompare )
					{
						otherResult = m_arrConnectors[i].CallGetReportVariable(VariableID,m_OfficialUserID.ToString().ToUpper());
						if ( otherResult != retValue )
						{
							// Fehler
						}
					}
				}
			}
			return retValue;
        }
        #endregion

        #region CallGetStringValue
        /// <summary>
        /// Shared string in the requested culture, looked up with the internal user ID.
        /// </summary>
        public string CallGetStringValue(string sharedStringID, string cultureInfo)
        {
            string retValue = string.Empty;
            string otherResult = string.Empty;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retValue = m_arrConnectors[i].CallGetStringValue(sharedStringID, cultureInfo, m_sInternalUserID);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        otherResult = m_arrConnectors[i].CallGetStringValue(sharedStringID, cultureInfo, m_sInternalUserID);
                        if (otherResult != retValue)
                        {
                            // Fehler
                        }
                    }
                }
            }
            return retValue;
        }
        #endregion

        #region Call Stored Procedures
        /// <summary>
        /// Runs the stored procedure with the override user if one is set, otherwise the internal
        /// user. Parameter is passed by ref, so later connectors see any changes made by earlier
        /// ones, and the caller sees the final state. With LazyLoad set, rows of certain object
        /// types get their XML definition filled in.
        /// </summary>
        public DataTable CallSPtoDataTable(string ObjectType, string SPName, ref SPParameter Parameter)
        {
            string userID = m_sInternalUserID;
            if (m_NextUserID != null)
            {
                userID = m_NextUserID;
                m_NextUserID = null;
            }

            DataTable retTable = null;
            DataTable compTable = null;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retTable = m_arrConnectors[i].CallSPtoDataTable(SPName, userID, ref Parameter);
                        if (Parameter.LazyLoad)
                        {
                            CorrectXMLDefinition(ObjectType, ref retTable);
                        }
                    }
                    else if (m_bDatabaseCompare)
                    {
                        using (compTable = m_arrConnectors[i].CallSPtoDataTable(SPName, userID, ref Parameter))
                        {
                            if (Parameter.LazyLoad)
                            {
                                CorrectXMLDefinition(ObjectType, ref compTable);
                            }
                            Compare(compTable, retTable);
                        }
                    }
                }
            }
            return retTable;
		}

		/// <summary>
		/// DataObject is passed by ref to each connector in turn. Returns null when slot 0 is null.
		/// </summary>
		public string CallSPtoString(string SPName, ref DataTable DataObject)
		{
			string retValue = null;
			string otherResult = null;
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
					if ( i == 0 )
					{
                        retValue = m_arrConnectors[i].CallSPtoString(SPName, ref DataObject, m_bCreateUniqueNames,m_sInternalUserID);
					}
					else if ( m_bDatabaseCompare )
					{
                        otherResult = m_arrConnectors[i].CallSPtoString(SPName, ref DataObject, m_bCreateUniqueNames,m_sInternalUserID);
						if ( otherResult != retValue )
						{
							// Fehler
						}
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Runs on every non-null connector with one user ID; an override applies to all of them
		/// and is consumed once. A missing-administrator-permission database error is turned into
		/// DWCoreDeleteAdminPermissionException; any other database error is rethrown, and
		/// connectors after the failing one are not called.
		/// </summary>
		public void CallVoidSP(string SPName, ref SPParameter Parameter)
		{
            string userID = m_sInternalUserID;
            if (m_NextUserID != null)
            {
                userID = m_NextUserID;
                m_NextUserID = null;
            }

            try
            {
                for (int i = 0; i < m_arrConnectors.Length; i++)
                {
                    if (m_arrConnectors[i] != null)
                    {
                        m_arrConnectors[i].CallVoidSP(SPName, userID, ref Parameter);
                    }
                }
            }
            catch (DWCoreDatabaseException ex)
            {
                if (ex.ErrorType == DWCoreDatabaseExceptionType.MissingAdministratorPermission)
                {
                    throw new DWCoreDeleteAdminPermissionException(ex);
                }
                else
                {
                    throw ex;
                }
            }
        }

		/// <summary>
		/// Writes to every non-null connector; does not use or consume the override user.
		/// </summary>
		public void CallVoidSP(string SPName, ref DataTable DataObject)
		{
			for (int i = 0; i < m_arrConnectors.Length; i++)
			{
				if ( m_arrConnectors[i] != null )
				{
                    m_arrConnectors[i].CallVoidSP(SPName, ref DataObject, m_bCreateUniqueNames,m_sInternalUserID);
				}
			}
		}
        #endregion

        #region Extended Properties
        /// <summary>
        /// Looks up the meta object by ObjectType; exactly one row is needed. Zero rows throw
        /// DWCoreNotSupportedArgumentException, and two or more return Guid.Empty without creating
        /// anything. Each connector then creates the property and protocols it, and the new ID is
        /// read back by name. A database error is protocolled with its message and rethrown.
        /// </summary>
        public Guid CreateExtendedProperty(string ObjectType, string ColumnName, string DataTypeName, string PropertyName, string Description)
        {
            Guid result = Guid.Empty;
			// 1. Schritt ObjektID bestimmen
			string spName = "swMetaObject"+DWCoreDefinition.DatabaseVersion.DbVersion;
            // Single quotes in ObjectType are doubled before it is embedded in the where text.
            string where = "@@LongName='" + (ObjectType == null ? null : ObjectType.Replace("'", "''")) + "'";
			SPParameter Parameter = new SPParameter();
			Parameter.Type = StoredProcedureType.SelectWhere;
			Parameter.WhereClause = where;
            // LazyLoad false keeps CorrectXMLDefinition out of both lookups; the same Parameter
            // object is reused for the second lookup with only its WhereClause changed.
            Parameter.LazyLoad = false;

            using (DataTable result1 = this.CallSPtoDataTable(ObjectType, spName, ref Parameter))
            {
                if (result1.Rows.Count == 1)
                {
                    Guid metaObjectID = DWConvertion.ToGuid(result1.Rows[0]["ID"]);

                    // Erzeuge die ExtendedPropety
                    for (int i = 0; i < m_arrConnectors.Length; i++)
                    {
                        if (m_arrConnectors[i] != null)
                        {
                            try
                            {
                                m_arrConnectors[i].CreateExtendedProperty(
                                    metaObjectID,
                                    ColumnName,
                                    DataTypeName,
                                    PropertyName,
                                    Description);

                                m_arrConnectors[i].ProtocolAdministrationAction(
                                    m_UserName,
                                    "+ Ext.Prop create " + ObjectType + "." + PropertyName,
                                    "MMC.Snapin",
                                    "Ok");

                                // ID anhand des Namens holen
                                spName = "swMetaObjExtProp" + DWCoreDefinition.DatabaseVersion.DbVersion;
                                where = "@@Name='" + (PropertyName == null ? null : PropertyName.Replace("'", "''")) + "' AND @@IDMetaObject='" + metaObjectID.ToString().ToUpper() + "'";
                                Parameter.WhereClause = where;
                                // This lookup goes through CallSPtoDataTable, so it always reads
                                // connector 0, whichever connector just created the property.
                                using (DataTable result2 = this.CallSPtoDataTable(ObjectType, spName, ref Parameter))
                                {
                                    if (result2.Rows.Count == 1)
                                    {
                                        result = DWConvertion.ToGuid(result2.Rows[0]["ID"]);
                                    }
                                }
                            }
                            catch (DWCoreDatabaseException ex)
                            {
                                m_arrConnectors[i].ProtocolAdministrationAction(
                                    m_UserName, 
                                    "+ Ext.Prop create " + ObjectType + "." + PropertyName,
                                    "MMC.Snapin",
                                    ex.Message);

                                throw ex;
                            }
                        }
                    }
                }
                else if (result1.Rows.Count == 0)
                {
                    throw new DWCoreNotSupportedArgumentException("ObjectID", ObjectType);
                }
            }
            return result;
        }

        /// <summary>
        /// Drops the property on each connector and protocols the result. The first database error
        /// is protocolled and rethrown, and later connectors are not reached.
        /// </summary>
        public void DropExtendedProperty(Guid ObjectExtPropID, string ObjectType, string PropertyName)
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    try
                    {
                        m_arrConnectors[i].DropExtendedProperty(ObjectExtPropID);
                        m_arrConnectors[i].ProtocolAdministrationAction(
                            m_UserName,
                            "+ Ext.Prop drop " + ObjectExtPropID.ToString() + "." + PropertyName,
                            "MMC.Snapin",
                            "Ok");
                    }
                    catch (DWCoreDatabaseException ex)
                    {
                        m_arrConnectors[i].ProtocolAdministrationAction(
                            m_UserName,
                            "+ Ext.Prop drop " + ObjectType + "." + PropertyName,
                            "MMC.Snapin",
                            ex.Message);

                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Counts, through connector 0, the links between a property name and an object type,
        /// comparing both in upper case. Quotes are doubled before formatting. Convert.ToInt32
        /// turns a null scalar into 0, so no connector gives false.
        /// </summary>
        public bool ExistExtendedProperty(string ObjectType, string PropertyName)
        {
            bool ret = false;

            string sql;
            sql = " SELECT count(*)"
                + " FROM  sExtProp #NOLOCKHINT#, sObjExtProp #NOLOCKHINT#, sObjType #NOLOCKHINT#"
                + " WHERE sExtProp.IDExtProp=sObjExtProp.IDExtProp "
                + " and sObjExtProp.IDObjType=sObjType.IDObjType and upper(sObjType.Name)=upper('{0}') and upper(sExtProp.Name)=upper('{1}')";
            sql = string.Format(sql,
                (ObjectType == null ? null : ObjectType.Replace("'", "''")),
                (PropertyName == null ? null : PropertyName.Replace("'", "''")));

            object result = this.ExecuteScalar(sql);
            int resultcount = Convert.ToInt32(result);

            ret = (resultcount > 0);

            return ret;
        }
        #endregion

        #region Protocol stuff
		/// <summary>
		/// Writes the entry on every connector; database exceptions are ignored for each connector
		/// separately, while other exception types still propagate.
		/// </summary>
		public void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status)
		{
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				if ( m_arrConnectors[i] != null )
				{
                    try
                    {
                        m_arrConnectors[i].ProtocolAdministrationAction(UserName, Action, Module, Status);
                    }
                    catch (DWCoreDatabaseException)
                    {
                        // ignore exceptions in respect to the protocoll
                    }
				}
			}
		}

        /// <summary>
        /// Same ignore-per-connector rule as ProtocolAdministrationAction.
        /// </summary>
        public void InsertAuditEntry(int type, int application, string process, string user, string message )
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    try
                    {
                        m_arrConnectors[i].InsertAuditEntry(type, application, process, user, message);
                    }
                    catch (DWCoreDatabaseException)
                    {
                        // ignore exceptions in respect to the protocoll
                    }
                }
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion

        #region Provider Methods

        /// <summary>
        /// Runs for the internal user on every connector; database exceptions are ignored for each
        /// connector.
        /// </summary>
        public void ChildNumberRangeReorganisation()
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    try
                    {
                        m_arrConnectors[i].ChildNumberRangeReorganisation(m_sInternalUserID);
                    }
                    catch (DWCoreDatabaseException)
                    {
                        // ignore exceptions in respect to the protocoll
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every connector with no exception handling, so the first failure stops the rest.
        /// </summary>
        public void DatabaseInterfaceAction(string sVersion, DatabaseInterfaceActionStyle action)
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    m_arrConnectors[i].DatabaseInterfaceAction(sVersion, action);
                }
            }
        }

        /// <summary>
        /// The out values start empty or false and are overwritten only by connector 0; when slot 0
        /// is null the defaults are returned.
        /// </summary>
        public void CallGetValidTechnicalName(String checkString, Guid objectTypeID, Guid objectID, Guid parentID, bool noAsciiCheck, out String techName, out String invalidChars, out bool isValidTechName)
        {
            techName = String.Empty;
            invalidChars = String.Empty;
            isValidTechName = false;

            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        m_arrConnectors[i].CallGetValidTechnicalName(checkString, objectTypeID, objectID, parentID, noAsciiCheck, out techName, out invalidChars, out isValidTechName);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        String otherTechName = String.Empty;
                        String otherInvalidChars = String.Empty;
                        Boolean otherIsValidTechName = false;
                        m_arrConnectors[i].CallGetValidTechnicalName(checkString, objectTypeID, objectID, parentID, noAsciiCheck, out otherTechName, out otherInvalidChars, out otherIsValidTechName);
                        if (otherTechName != techName || otherInvalidChars != invalidChars || (otherIsValidTechName != isValidTechName))
                        {
                            // Fehler
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when slot 0 is null.
        /// </summary>
        public int CallGetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, String Periods, String Scenario)
        {
            int retValue = -1;
            int otherResult = -1;
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        retValue = m_arrConnectors[i].CallGetNextBookingNumber(ApplicationBookingStoreID, year, bookingType, Periods, Scenario);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        otherResult = m_arrConnectors[i].CallGetNextBookingNumber(ApplicationBookingStoreID, year, bookingType, Periods, Scenario);
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Without comparison only connector 0 is written; with comparison every connector gets the
        /// same value.
        /// </summary>
        public void CallSetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, String Periods, String Scenario, int Value)
        {
            for (int i = 0; i < m_arrConnectors.Length; i++)
            {
                if (m_arrConnectors[i] != null)
                {
                    if (i == 0)
                    {
                        m_arrConnectors[i].CallSetNextBookingNumber(ApplicationBookingStoreID, year, bookingType, Periods, Scenario, Value);
                    }
                    else if (m_bDatabaseCompare)
                    {
                        m_arrConnectors[i].CallSetNextBookingNumber(ApplicationBookingStoreID, year, bookingType, Periods, Scenario, Value);
                    }
                }
            }
        }

        /// <summary>
        /// Comes from connector 0; null when there are no connectors.
        /// </summary>
        public IDatabaseLOB GetInitializedLOBObject()
        {
            IDatabaseLOB result = null;
            if (m_arrConnectors.Length > 0)
            {
                result = m_arrConnectors[0].GetInitializedLOBObject();
            }
            return result;
        }

        /// <summary>
        /// Gibt die Liste aller im Repository angemeldeten Windows-Gruppen zurück. 
        /// Schliesst die für COS spezifischen "internen Benutzer" ein
        /// </summary>
        /// <returns></returns>
        protected ArrayList GetRegisteredSSOWindowsGroups()
        {
            // Erzeuge ein Array der defininierten SSO-Usercontext
            // Lies die aktuellen SSO-Usercontexte aus dem COS Repository
            string spName = "coNTGroup";
            // The full name is the select-where prefix, the object name and the version; the short
            // name doubles as the object type for CallSPtoDataTable.
            string sql = Definition.SPCode(EnumSelectSPCode.SelectWhere) + spName + DWCoreDefinition.DatabaseVersion.DbVersion;
            SPParameter Parameter = new SPParameter();
            Parameter.Type = StoredProcedureType.SelectWhere;
            Parameter.WhereClause = string.Empty;
            Parameter.LazyLoad = false;

            ArrayList names = new ArrayList();

            using (DataTable dt = this.CallSPtoDataTable(spName, sql, ref Parameter))
            {
                string name;
                foreach (DataRow row in dt.Rows)
                {
                    // OriginalName is preferred; an empty value falls back to Name.
                    name = row["OriginalName"].ToString();
                    if (name.Length <= 0)
                        name = row["Name"].ToString();

                    names.Add(name);
                }
            }

            return names;
        }

        #endregion Provider Methods

        /// <summary>
        /// Default Guid until an internal or SSO user is registered.
        /// </summary>
        internal Guid InternalUserID
		{
            get { return m_InternalUserID; }
		}

        /// <summary>
        /// Default Guid until RegisterOfficialUser runs.
        /// </summary>
        internal Guid OfficialUserID
		{
			get { return m_OfficialUserID; }
		}

        internal string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Only an actual change is pushed to the connectors, and it is pushed to every one of
        /// them.
        /// </summary>
        internal string Culture
		{
			get { return m_Culture; }
			set 
			{ 
				if ( m_Culture != value )
				{
					m_Culture = value;
					if ( m_arrConnectors != null )
					{
						foreach(IDatabaseConnector connector in m_arrConnectors)
						{
							connector.Culture = value; 
						}
					}
				}
			}
		}
#region InfoContextMethoden
		/// <summary>
		/// Each connector's failure is swallowed independently, so the remaining connectors still
		/// run.
		/// </summary>
		internal void InsertCultureInfos()
		{
			for ( int i = 0;i < m_arrConnectors.Length;i++)
			{
				try
				{
					m_arrConnectors[i].InsertCultureInfos();	
				} 
				catch
				{
				}			
			}
		}
#endregion

        /// <summary>
        /// Stored in upper case and consumed by the next call that reads it; a null UserID throws.
        /// </summary>
        public void SetNextUserID(string UserID)
        {
            m_NextUserID = UserID.ToUpper();
        }

        #region CommandTimeout

        /// <summary>
        /// Applied to every non-null connector.
        /// </summary>
        internal void SetCommandTimeout(int commandTimeout)
        {
            for (int provider = 0; provider < m_arrConnectors.Length; provider++)
            {
                if (m_arrConnectors[provider] != null)
                {
                    m_arrConnectors[provider].SetCommandTimeout(commandTimeout);
                }
            }
        }

        /// <summary>
        /// Read from connector 0; 0 when there are no connectors.
        /// </summary>
        internal int GetCommandTimeout()
        {
            if ( m_arrConnectors.Length > 0 )
            {
                return m_arrConnectors[0].GetCommandTimeout();
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Without connectors this falls back to the local machine time, not the database time.
        /// </summary>
        public DateTime GetCurrentDBTime()
        {
            if (m_arrConnectors.Length > 0)
            {
                return m_arrConnectors[0].GetDBDate();
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Empty string when there are no connectors.
        /// </summary>
        public String GetDBDateConverter()
        {
            if (m_arrConnectors.Length > 0)
            {
                return m_arrConnectors[0].GetDBDateConverter();
            }
            return String.Empty;
        }

        public String GetDBDateFormat()
        {
            if (m_arrConnectors.Length > 0)
            {
                return m_arrConnectors[0].GetDBDateFormat();
            }
            return String.Empty;
        }

        /// <summary>
        /// Null until Init reaches one of the branches that builds it.
        /// </summary>
        internal ConnectionInformation ConnectionInformation
        {
            get { return m_ConInf; }
        }

		#region private implementation
        /// <summary>
        /// Tries interface versions for offsets 0 up to Minor - 1 and stops at the first one marked
        /// as generated, storing its name and offset. With Minor = 3, a missing offset 0 and a
        /// generated offset 1, the result is true with offset 1. If Minor is zero the loop never
        /// runs and true is returned.
        /// </summary>
        private bool CheckDBVersion()
        {
            bool DBOKFlag = true;

            for (int offset = 0; offset < DWCoreDefinition.DatabaseVersion.Minor; offset++)
            {
                string version = DWCoreDefinition.DatabaseVersion.OffsetInterfaceVersion(offset);
                string sql = "select Generated from sVersion #NOLOCKHINT# where Name='" + version + "'";

                object result = this.ExecuteScalar(sql);
                if (result != null)
                {
                    string resultString = result.ToString();
                    // "False" covers a bool column and "0" a numeric one; any other non-null value
                    // counts as generated.
                    if (resultString == "False" || resultString == "0")
                    {
                        DBOKFlag = false;
                    }
                    else
                    {
                        m_oldDBVersion = version;
                        m_diffDBVersion = offset;
                        return true;
                    }
                }
                else
                {
                    DBOKFlag = false;
                }
            }
            return DBOKFlag;
        }

        /// <summary>
        /// Returns 0 when the stored schema version equals the current one, 1 when it is newer, and
        /// -1 when it is older or missing. As a side effect it records the stored text in
        /// m_oldDBShemaVersion.
        /// </summary>
        private int CheckDBShemaVersion()
        {
            string sql = "select Version from sObjStore #NOLOCKHINT# where ( Name = 'Schema Version' )";

            object result = this.ExecuteScalar(sql);
            if (result != null)
            {
                string resultString = result.ToString();
                m_oldDBShemaVersion = resultString;

                AlnoLix.Global.DatabaseVersion dbVersion = new AlnoLix.Global.DatabaseVersion(m_oldDBShemaVersion);
                if (dbVersion == AlnoLix.Global.DWCoreDefinition.DatabaseVersion)
                {
                    return 0;
                }
                else if (dbVersion > AlnoLix.Global.DWCoreDefinition.DatabaseVersion)
                {
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Logs the assembly version, the provider information, each schema row and each interface
        /// version with its status. SQL Server connectors also log two collation descriptions. Any
        /// failure becomes DWCoreUnknownDatabaseStructureException, which InitialProvider swallows.
        /// </summary>
        private void ProtocollDBVersion(IDatabaseConnector Connector)
        {
            if (Connector != null)
            {
                try
                {
                    // GetType() is the runtime type, so the version is that of the assembly
                    // holding it.
                    String str = String.Format("COS Version : {0}", Assembly.GetAssembly(GetType()).GetName().Version.ToString());
                    LOG.WriteInfo(LogDWCore.Configuration, str);

                    // Info erzeugen mit DB Provider
                    str = String.Format("COS Database Provider : {0}", Connector.GetProviderInformation());
                    LOG.WriteInfo(LogDWCore.Configuration, str);

                    // Den Versionsinhalt auslesen.
                    string sql = "select Name,Version,Stamp from sObjStore #NOLOCKHINT#";
                    DataTable dt = Connector.RunSql(sql);
                    try
                    {
                        if (dt != null)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                string strName = row["Name"].ToString();
                                string strVersion = row["Version"].ToString();
                                string strDate = row["Stamp"].ToString();
                                String strLog = String.Format("COS Database Schema {0} : {1}   created {2} ", strName, strVersion, strDate);
                                LOG.WriteInfo(LogDWCore.Configuration, strLog);
                            }
                        }
                    }
                    finally
                    {
                        if (dt != null)
                            dt.Dispose();
                    }
                    // Welche Versionen werden unterstützt
                    sql = "select Name,Description,Generated from sVersion #NOLOCKHINT# order by Name";
                    DataTable dtv = Connector.RunSql(sql);
                    try
                    {
                        if (dtv != null)
                        {
                            foreach (DataRow row in dtv.Rows)
                            {
                                string strName = row["Name"].ToString();
                                string strDesc = row["Description"].ToString();
                                string strStatus = String.Empty;
                                bool active = DWConvertion.ToBoolean(row["Generated"]);
                                if (active)
                                    strStatus = "activated";
                                else
                                    strStatus = "not activated";
                                String strLog = String.Format("COS Supported Interfaces {0} - {1} - {2}", strName, strDesc, strStatus);
                                LOG.WriteInfo(LogDWCore.Configuration, strLog);
                            }
                        }
                    }
                    finally
                    {
                        if (dtv != null)
                            dtv.Dispose();
                    }

                    // Ist der Server nicht auf AS gesetzt, dann verwendet der Server nicht die angegebene Collation!
                    if (Connector.GetProviderType() == AlnoLix.Tools.Configuration.DatabaseProviderType.SqlServer2000)
                    {
                        // Looks up the description of the collation assigned to the user-defined
                        // type named in the query, through INFORMATION_SCHEMA.DOMAINS and
                        // fn_helpcollations.
                        sql = "select h.description ";
                        sql += "from INFORMATION_SCHEMA.DOMAINS as d, ::fn_helpcollations() as h ";
                        sql += "WHERE d.DOMAIN_NAME='dwname' collate database_default AND Upper(d.COLLATION_NAME)=Upper(h.name) collate database_default";

                        DataTable dtvs = Connector.RunSql(sql);
                        try
                        {
                            if (dtvs != null)
                            {
                                foreach (DataRow row in dtvs.Rows)
                                {
                                    string strName = row["description"].ToString();
                                    String strLog = String.Format("COS Database Info: {0}", strName);
                                    LOG.WriteInfo(LogDWCore.Configuration, strLog);
                                }
                            }
                        }
                        finally
                        {
                            if (dtvs != null)
                                dtvs.Dispose();
                        }

                        // Looks up the description of the server's default collation through
                        // SERVERPROPERTY.
                        sql = "select h.description ";
                        sql += "from (SELECT SERVERPROPERTY( 'Collation' ) AS Server_Default_Collation) as i, ::fn_helpcollations() as h ";
                        sql += "WHERE UPPER(CAST(i.Server_Default_Collation as varchar)) = Upper(h.name)";

                        DataTable dtvsn = Connector.RunSql(sql);
                        try
                        {
                            if (dtvsn != null)
                            {
                                foreach (DataRow row in dtvsn.Rows)
                                {
                                    string strName = row["description"].ToString();
                                    String strLog = String.Format("COS Server Info: {0}", strName);
                                    LOG.WriteInfo(LogDWCore.Configuration, strLog);
                                }
                            }
                        }
                        finally
                        {
                            if (dtvsn != null)
                                dtvsn.Dispose();
                        }
                    }
                }
                catch (Exception)
                {
                    DWCoreUnknownDatabaseStructureException ex = new DWCoreUnknownDatabaseStructureException();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Splits the provider text on spaces and returns the first token matching the version
        /// pattern. Oracle texts use the five-part pattern, other texts the pattern for tokens such
        /// as 10.50.1600. No match gives an empty string.
        /// </summary>
        private string GetServerVersion(string versionString)
        {
            string res = string.Empty;

            if (!AlnoLix.Tools.RegexDisposable.IsMatch(versionString, "Oracle"))
            {
                string[] subStr = versionString.Split(' ');
                foreach (string str in subStr)
                {
                    if (AlnoLix.Tools.RegexDisposable.IsMatch(str, "\\d.\\d\\d.\\d*"))
                    {
                        res = str;
                        break;
                    }
                }
            }
            else
            {
                string[] subStr = versionString.Split(' ');
                foreach (string str in subStr)
                {
                    if (AlnoLix.Tools.RegexDisposable.IsMatch(str, "\\d.\\d.\\d.\\d.\\d"))
                    {
                        res = str;
                        break;
                    }
                }
            }

            return res;
        }
        #endregion

        /// <summary>
        /// Setting this overrides the offset found by CheckDBVersion and changes the version
        /// RefreshObjectList asks for.
        /// </summary>
        public int DiffDBVersion
		{
			get { return m_diffDBVersion; }
			set { m_diffDBVersion = value; }
		}

		/// <summary>
		/// Also changed by RefreshObjectList according to the initialize type.
		/// </summary>
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set { m_ReadOnly = value; }
		}

#region interne Methoden

        /// <summary>
        /// Applies only to the object types Permission, SsoPermission and Setting, compared
        /// ignoring case. For each row it looks up XML by the row's ID, which may be a Guid column
        /// or text, and replaces XMLDefinition when XML is found. Any exception, such as a missing
        /// ID column, leaves the remaining rows unchanged.
        /// </summary>
        private void CorrectXMLDefinition(string ObjectType, ref DataTable result)
		{
            if (result != null)
            {
                string opType = ObjectType.ToUpper();
                if (String.Compare(ObjectType, "Permission", true) == 0
                    || String.Compare(ObjectType, "SsoPermission", true) == 0
                    || String.Compare(ObjectType, "Setting", true) == 0)
                {
                    if (result.Rows.Count > 0)
                    {
                        try
                        {
                            String iColumnName = "ID";
                            String xColumnName = "XMLDefinition";
                            Boolean isGuid = (result.Columns[iColumnName].DataType == typeof(Guid));
                            if (result.Columns.Contains(xColumnName))
                            {
                                for (int i = 0; i < result.Rows.Count; i++)
                                {
                                    Guid id;
                                    if (isGuid)
                                    {
                                        id = (Guid)result.Rows[i][iColumnName];
                                    }
                                    else
                                    {
                                        id = new Guid(result.Rows[i][iColumnName].ToString());
                                    }
                                    string xmlDef = XmlResource.Singleton.GetXml(id);

                                    if (xmlDef != null)
                                    {
                                        result.Rows[i][xColumnName] = xmlDef;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore 
                        }
                    }
                }
            }
		}

		#endregion 
	}
}
