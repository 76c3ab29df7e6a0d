/*
 * Opens a database connection for a registered repository, authenticates a system user on it, and
 * then serves reads, writes, check-in/check-out and transactions through stored procedures named
 * per object type. Start-up runs through InitializeInternal. InitializeConnection loads the
 * registration, builds the connector and the transaction manager, and verifies the schema.
 * InitializeSsoConnection can then resolve a linked sso repository, and finally the system user is
 * authenticated, which sets SystemUser and so makes IsInitialized true. Object types and
 * permissions that belong to sso are routed to the sso repository's connector, which falls back to
 * this instance when no link exists; reads decrypt and convert rows through CodedCache and
 * ObjectTypes, and writes encrypt first. Destroy rolls back transactions and releases the sso
 * link, connector, providers and system session; it runs on several failure paths as well as on
 * dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using RepositoryMode = ZalneZa.Repository.Common.Metadata.Administration.RepositoryMode;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Core.Authentication;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Repository.Core.Objects;
using ZalneZa.Repository.Core.Sso;
using SsoProviders = ZalneZa.Repository.Core.Sso.SsoProviders;
using SsoSettings = ZalneZa.Repository.Core.Authentication.SsoSettings;
using SsoProvider = ZalneZa.Repository.Core.Sso.SsoProvider;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;
using ZalneZa.Repository.Resources;
using ZalneZa.Log;
using Object=System.Object;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// The base of the real implementation of the repository access API.
    /// </summary>
    [ObjectFaultExceptionTransformer]
    [ValueFaultExceptionTransformer]
    [Logged]
    [RepositoryRemotingAspect]
    abstract class RepositoryBase : EasyDispose, IRepositoryInitializer, ITypedServiceProvider
    {
        /// <summary>
        /// One logger shared by all instances. It carries the record-count debug lines, the
        /// ticket-expiry info line and the transaction preclaim warnings.
        /// </summary>
        static readonly ILogger Log = Logger.GetLogger(typeof(RepositoryBase));

        /// <summary>
        /// Adapter returned by Service&lt;IRepositoryWorkerNotificationHandler&gt;. Both
        /// notifications rebuild the whole provider set of the owning repository, whichever
        /// provider changed and whatever the change type.
        /// </summary>
        class RepositoryNotificationHandler : IRepositoryWorkerNotificationHandler
        {
            /// <summary>
            /// Back reference to the owner; a single handler is created lazily by the
            /// NotificationHandler property.
            /// </summary>
            RepositoryBase _repositoryBase;

            public RepositoryNotificationHandler(RepositoryBase repositoryBase)
            {
                _repositoryBase = repositoryBase;
            }

            /// <summary>
            /// This is called when an sso provider has been added, changed or deleted
            /// </summary>
            /// <param name="providerId"><see cref="ObjectId"/>Id of the changed sso provider.</param>
            /// <param name="changeType">The type of change.</param>
            public void SsoProviderChanged(ObjectId providerId, SsoProviderChangeType changeType)
            {
                // This is called each time when an authorization definition is changed via admin
                _repositoryBase.ResetSsoManager();
            }

            /// <summary>
            /// Invalidates the current sso providers.
            /// </summary>
            public void InvalidateSsoProviders()
            {
                // Same full rebuild as SsoProviderChanged; there is no finer-grained invalidation.
                _repositoryBase.ResetSsoManager();
            }
        }

        /// <summary>
        /// Prepares a new instance of class <see cref="RepositoryBase"/> for run-time.
        /// </summary>
        /// <param name="registrationProvider">Specifies the registration manager to be used.</param>
        /// <param name="replicationProvider">provides the current replication status.</param>
        protected RepositoryBase(IRepositoryRegistrationProvider registrationProvider, IReplicationProvider replicationProvider)
        {
            // Only the registration provider is mandatory; the replication provider is stored
            // unchecked and may be null.
            ArgumentValidator.IsNotNull("registrationProvider", registrationProvider);

            _registrationProvider = registrationProvider;
            _replicationProvider = replicationProvider;

            // Both helpers are bound to this instance before any connection exists. Connector
            // stays null until InitializeConnection runs, so CheckState throws if repository calls
            // are made before then.
            this.CodedCache = new EncryptedPropertyCache(this);
            this.ObjectTypes = new ObjectTypes(this);
        }

        /// <summary>
        /// Copy constructor that shares the registration, sso link, sso repository and connector
        /// with other. SystemUser, Transactions, Schema and SsoProviders are not copied, so the
        /// copy reports IsInitialized as false and has no transaction manager of its own.
        /// </summary>
        protected RepositoryBase(RepositoryBase other) 
            : this(other._registrationProvider, other._replicationProvider)
        {
            this.Registration = other.Registration;

            this.SsoLink = other.SsoLink;
            // Reads other.SsoRepository rather than other._ssoRepository. When other has no link,
            // the copy's sso repository is therefore the source instance itself, not the copy.
            this._ssoRepository = other.SsoRepository;
            this.Connector = other.Connector;
        }

        /// <summary>
        /// Supplied by the derived class; read at the start of AuthenticateSystemUser.
        /// </summary>
        internal abstract bool GetAuditActive();

        #region IRepository Members

        /// <summary>
        /// Gets the connector to the current repository.
        /// </summary>
        public IDatabaseConnector Connector { get; private set; }

        /// <summary>
        /// Gets the connector to the sso repository.
        /// </summary>
        public IDatabaseConnector SsoConnector
        {
            // Goes through SsoRepository, which falls back to this instance, so without a link
            // this is the same connector as Connector.
            get { return this.SsoRepository.Connector; }
        }

        /// <summary>
        /// Gets the current database transaction within this repository connection.
        /// </summary>
        public DbTransaction Transactions { get; private set; }

        /// <summary>
        /// Gets the administration of the current registration.
        /// </summary>
        /// <value>The current administration.</value>
        public RepositoryRegistrationAdminInfo Registration{ get; private set;}

        /// <summary>
        /// Gets the admin information about the current registration.
        /// </summary>
        public ObjectTypes ObjectTypes{ get; private set;}

        /// <summary>
        /// Indicates if the current repository connection is active.
        /// </summary>
        public bool IsConnected
        {
            // False before InitializeConnection and after Destroy, because both leave Connector
            // null.
            get { return this.Connector != null && this.Connector.IsConnected; }
        }

        /// <summary>
        /// Gets repository schema information.
        /// </summary>
        public SchemaVerificationResult Schema { get; private set; }

        /// <summary>
        /// Gets the current repository version.
        /// </summary>
        /// <value>The current repository version.</value>
        public string DbVersion
        {
            get
            {
                // _databaseSchemaDifference is set from the schema check's DiffDbVersion in
                // InitializeConnection and reset to 0 by Destroy. A non-zero value makes the
                // reported version an offset of the compiled definition instead of the definition
                // itself.
                if (_databaseSchemaDifference != 0)
                {
                    return RepositoryDefinition.DatabaseVersion.OffsetDbVersion(_databaseSchemaDifference);
                }
                else
                {
                    return RepositoryDefinition.DatabaseVersion.DbVersion;
                }
            }
        }

        /// <summary>
        /// Returns the current database interface version.
        /// </summary>
        /// <value>The current database interface version.</value>
        public DatabaseInterfaceInfo CurrentDatabaseInterface
        {
            get
            {
                // Triggers the lazy load of sVersion (and its CheckState) on first use. First
                // throws InvalidOperationException when no loaded row has a name equal to the
                // compiled interface version.
                return DatabaseInterfaces.First(di=>(di.Name==RepositoryDefinition.DatabaseVersion.InterfaceVersion));
            }
        }

        /// <summary>
        /// Returns all supported database interface versions.
        /// </summary>
        /// <value>All supported database interface version.</value>
        public IEnumerable<DatabaseInterfaceInfo> DatabaseInterfaces
        {
            // Loaded once per instance and then cached. Destroy does not clear this list, so later
            // sVersion changes are not seen by the same instance.
            get { return _databaseInterfaces ?? (_databaseInterfaces = LoadDatabaseInterfaces()); }
        }

        /// <summary>
        /// Retrieves the sso providers.
        /// </summary>
        public SsoProviders SsoProviders { get; private set; }

        #endregion

        /// <summary>
        /// Exposes the constructor-supplied provider; Destroy calls DisconnectRepository on the sso
        /// repository's provider through this property.
        /// </summary>
        internal IRepositoryRegistrationProvider RegistrationProvider { get { return _registrationProvider; } }
        internal IReplicationProvider ReplicationProvider { get { return _replicationProvider; } }

        /// <summary>
        /// Ticket expiry is judged against the sso database clock, not the local machine clock, so
        /// tickets behave the same on every server that shares that sso database.
        /// </summary>
        internal DateTime CurrentSsoDatabaseTime
        {
            get { return SsoRepository.Connector.DbDate; }
        }

        internal SsoSettings SsoSettings
        {
            // "Database" is the default, thus we do not need to account for session changes.
            get { return SsoSettings.Get(SsoRepository, null); }
        }

        /// <summary>
        /// Gets the sso repository (the repository of the master sso system).
        /// </summary>
        /// <value>The sso repository, or this repository if no sso link is defined.</value>
        protected RepositoryBase SsoRepository
        {
            // _ssoRepository is null until InitializeSsoConnection or the copy constructor sets
            // it, and Destroy may null it again. This property then falls back to this instance,
            // so it never returns null.
            get { return _ssoRepository ?? this; }
        }

        /// <summary>
        /// Within this class it is assigned only by AuthenticateSystemUser after a valid
        /// authentication. Its non-null state is what IsInitialized reports.
        /// </summary>
        protected internal UserAuthentication SystemUser { get; protected set; }

        /// <summary>
        /// When true and the sso link is defined, Destroy leaves the linked sso repository
        /// connected instead of disconnecting it.
        /// </summary>
        internal bool SkipSsoDestroy { get; set; }

        /// <summary>
        /// Created with forUpdate in InitializeSsoConnection and cleared by ResetSsoLink; Destroy
        /// reads IsDefined on it.
        /// </summary>
        protected SsoLink SsoLink { get; set;}

        /// <summary>
        /// Invoked by HandleObjectInvalidation with the changed object's id; a null callback means
        /// invalidations are ignored.
        /// </summary>
        public Action<ObjectId> ObjectChangedCallback { get; set; }

        protected EncryptedPropertyCache CodedCache { get; private set; }

        /// <summary>
        /// Guard run before database work. A dropped connection is re-established through ReConnect
        /// and only throws if that fails; a missing connector or object-type list throws at once.
        /// </summary>
        protected internal void CheckState()
        {
            if (Connector == null) throw new RepositoryException(GetType(), Strings_Exceptions.Exp_Library_NoConnection);
            if (!Connector.IsConnected && !Connector.ReConnect()) throw new RepositoryException(GetType(), Strings_Exceptions.Exp_Library_CannotReconnect);
            if (this.ObjectTypes == null) throw new RepositoryException(GetType(), Strings_Exceptions.Exp_Library_NoObjectList);
        }

        /// <summary>
        /// Authenticates the system account through the Basic provider against this repository and
        /// stores the result in SystemUser. Any exception, including a result that is not valid,
        /// tears the whole instance down through Destroy before it is rethrown, so a failed
        /// Validate or InitializeInternal leaves the repository unconnected.
        /// </summary>
        UserAuthentication AuthenticateSystemUser(string systemUser, string plainPassword)
        {
            UserAuthentication currentUser;

            try
            {
                bool auditActive = this.GetAuditActive();

                ObjectId[] authorizationObjectIds;
                // isSystemUser: true makes DoAuthenticateUser skip the SsoProviders lookup and use
                // a Basic helper bound to this instance rather than to the sso repository.
                var ticket = DoAuthenticateUser(new AuthenticationCredentials(AuthenticationSystems.Basic.Id, new AuthenticationContext(systemUser, plainPassword), isSystemUser: true,applicationContext:null), out authorizationObjectIds);
                
                // Registration creates or updates the user records before validity is checked, so
                // they exist even when the check below fails.
                currentUser = RegisterUser(ticket, authorizationObjectIds);

                if (!currentUser.IsValid)
                {
                    throw new AuthenticationException(GetType(), "Authentication for system user in repository '{0}' has failed.", Registration.Name);
                }

                this.SystemUser = currentUser;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                // Destroy runs before the rethrow so callers never see a half-initialized
                // connection; the exception then propagates unchanged.
                this.Destroy();
                throw;
            }

            return currentUser;
        }

        /// <summary>
        /// Interactive login. The provider is looked up by id, the user is registered, and the
        /// user's authorization object is loaded as raw data. It is returned inside a
        /// UserAuthenticatedNotification together with the user and the ticket's password lifetime.
        /// </summary>
        protected AuthenticationResult AuthenticateUser(ObjectId providerId, AuthenticationContext context, string applicationContext)
        {
            if (SsoRepository == null)
            {
                throw new AuthenticationException(GetType(), "Sso not initialized");
            }

            ObjectId[] authorizationObjectIds;
            // isSystemUser is false here, so the provider must exist in SsoProviders or
            // DoAuthenticateUser throws.
            var ticket = DoAuthenticateUser(new AuthenticationCredentials(providerId, context, false, applicationContext),out authorizationObjectIds);
            var user = RegisterUser(ticket, authorizationObjectIds);

            // AuthObjId comes from the descriptor built in RegisterUser. The object is read as
            // database version and raw data, the shape CreateUserAuthenticatedNotification
            // expects.
            var authObject = this.SelectObject(ObjectDescriptors.AuthorizationObject, user.User.AuthObjId, DataLoadingType.DatabaseVersion, DataReturnType.RawData);

            // At this point the user is already registered, but the login still fails.
            if (authObject == null)
            {
                throw new AuthenticationException(GetType(), "Authorization object doesn't exist.");
            }

            var userAuthenticatedNotifiction = CreateUserAuthenticatedNotification(authObject);
            
            return new AuthenticationResult(user, new List<ObjectNotification>() { userAuthenticatedNotifiction }, ticket.PasswordLifeTime);
        }

        /// <summary>
        /// Chooses a provider and a helper, logs in, and returns the ticket together with the
        /// authorization object ids the helper collected. The system user always gets a Basic
        /// provider and helper on this instance. Other users get the provider registered under
        /// ProviderId, with a Basic helper if its definition is Basic and a custom helper
        /// otherwise, both bound to the sso repository.
        /// </summary>
        AuthenticationTicket DoAuthenticateUser(AuthenticationCredentials credentials, out ObjectId[] authorizationObjectIds)
        {
            ArgumentValidator.IsNotNull("credentials", credentials);

            SsoProvider provider;
            AuthenticationHelper helper;
            if (credentials.IsSystemUser)
            {
                // the system ssoProvider is always the BasicSsoProvider (it does not exist in the repository)
                provider = new BasicSsoProvider();
                helper = new BasicProviderAuthenticationHelper(this);
            }
            else
            {
                // The indexer result is null-checked below, so an unknown id ends in an
                // AuthenticationException.
                provider = SsoProviders[credentials.ProviderId];
                if (provider == null)
                {
                    throw new AuthenticationException(GetType(), "Authentication provider {0} is not available.", credentials.ProviderId);
                }
                if (provider.Definition == SsoProviderDefinitions.Basic)
                {
                    helper = new BasicProviderAuthenticationHelper(SsoRepository);
                }
                else
                {
                    helper = new CustomProviderAuthenticationHelper(SsoRepository);
                }
            }
            // Assigned before Login so the credentials carry the resolved provider into the
            // helper.
            credentials.Provider = provider;

            var ticket = helper.Login(credentials);
            // Read straight after Login, before the null-ticket check, so it reflects whatever the
            // helper collected even for a failed login; it reaches the caller only when a ticket
            // is returned.
            authorizationObjectIds = helper.AuthorizationObjectIds;

            if (ticket == null)
            {
                throw new AuthenticationException(GetType(), "Authentication of user '{0}' to repository '{1}' has failed.", credentials.UserName, Registration.Name);
            }
            return ticket;
        }

        /// <summary>
        /// Two checks. The descriptor must equal the stored SystemUser's descriptor, and the
        /// serialized ticket must deserialize and pass ValidateUser as a system user. Any failure
        /// in the second step is wrapped into the same SecurityException with the original as inner
        /// exception.
        /// </summary>
        protected void ValidateSystemUser(UserAuthentication credentials)
        {
            if (SystemUser.User != credentials.User)
                throw new SecurityException(GetType(), 2004, "System credentials for repository '{0}'({1}) are invalid.", Registration.Name, Registration.Id);

            try
            {
                var ticket = TicketFormatter.Deserialize(credentials.Ticket);
                ValidateUser(ticket, isSystemUser: true);
            }
            catch (Exception exception)
            {
                throw new SecurityException(GetType(), 2004, exception, "System credentials for repository '{0}'({1}) are invalid.", Registration.Name, Registration.Id);
            }
        }

        /// <summary>
        /// Validates the user.
        /// </summary>
        /// <param name="ticket">The user's ticket.</param>
        /// <param name="isSystemUser">true if the ticket belongs to System account.</param>
        /// <returns>
        /// UserAuthentication info about the user.
        /// </returns>
        internal UserAuthentication ValidateUser(AuthenticationTicket ticket, bool isSystemUser = false)
        {
            if (SsoRepository == null)
            {
                throw new AuthenticationException(GetType(), "Sso not initialized");
            }

            // Expiry is checked first, against sso database time, so an expired ticket never
            // reaches re-authentication.
            ValidateTicket(ticket);

            UserAuthentication user;
            // The ticket's sso id is compared with the sso database's SSOGuid. In both branches
            // the ticket is sent back through DoAuthenticateUser, which yields a fresh ticket, and
            // the user is registered again from it.
            var ticketSsoId = ObjectId.Parse(ticket.SsoID);
            // GetSsoId creates the settings record on first use, so this call can write to the sso
            // database.
            var repositorySsoId = GetSsoId(SsoConnector);
            if (!ticketSsoId.Equals(repositorySsoId))
            {
                ObjectId[] authorizationObjectIds;
                ticket = DoAuthenticateUser(new AuthenticationCredentials(ticket,isSystemUser), out authorizationObjectIds);
                user = RegisterUser(ticket, authorizationObjectIds);
            }
            else
            {
                ObjectId[] authorizationObjectIds;
                ticket = DoAuthenticateUser(new AuthenticationCredentials(ticket, isSystemUser ), out authorizationObjectIds);
                user = RegisterUser(ticket, authorizationObjectIds);
            }
            return user;
        }

        /// <summary>
        /// Registers the sso identity and then the repository user through UserRegisterer on this
        /// instance. It combines the registerer's internal, internal sso and official ids into a
        /// UserDescriptor. The ticket is serialized into the result, so later calls can hand it
        /// back to TicketFormatter.Deserialize in ValidateSystemUser.
        /// </summary>
        private UserAuthentication RegisterUser(AuthenticationTicket ticket, IEnumerable<ObjectId> authorizationObjectIds)
        {
            var registerer = new UserRegisterer(this);
            registerer.RegisterSso(ticket.Identifier, authorizationObjectIds);
            registerer.Register(ticket, Registration.Name);

            // The three ids are read only after both RegisterSso and Register have run on the same
            // registerer.
            var userId = new UserDescriptor(ticket.Name, registerer.InternalUserId, registerer.InternalSsoUserId, registerer.OfficialUserId);
            var user = new UserAuthentication(userId, ticket.ShortName, ticket.SsoProviderType, TicketFormatter.Serialize(ticket));
            return user;
        }

        void ValidateTicket(AuthenticationTicket ticket)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            var currentDateTime = CurrentSsoDatabaseTime;
            // A result of 0 or more counts as expired, so a ticket that expires exactly at the
            // current database time is rejected. For example, expiry 10:00:00 against database
            // time 10:00:00 gives 0 and throws TicketExpiredException.
            if (DateTime.Compare(currentDateTime, ticket.ExpirationDateTime) >= 0)
            {
                Log.Info(2300, "Login user ticket expires: <{0}>. Current DB time: <{1}>", ticket.ExpirationDateTime.ToLongTimeString(), currentDateTime.ToLongTimeString());
                throw new TicketExpiredException(GetType());
            }
        }

        ObjectId GetSsoId(IDatabaseConnector connector)
        {
            // A null scalar means oSetting has no row yet; that case creates the record and
            // queries once more.
            var value = connector.RunSqlScalar("select SSOGuid from oSetting #NOLOCKHINT#");
            if (value == null)
            {
                // The record is written through SsoConnector, whatever connector was passed in;
                // the only caller passes SsoConnector, so the read and the write hit the same
                // database.
                InitialSsoSettingRecord();
                value = connector.RunSqlScalar("select SSOGuid from oSetting #NOLOCKHINT#");
            }
            var id = ObjectId.Parse(value.ToString());
            return id;
        }

        /// <summary>
        /// Seeds the sso settings. One new id is used for both the oSettingO and the oSetting row,
        /// and a second new id becomes SSOGuid. The name is machine name and database name joined
        /// by a colon, for example "HOST" and "Repo" giving "HOST:Repo".
        /// </summary>
        void InitialSsoSettingRecord()
        {
            string settingId = ObjectId.NewId().ToString();
            string repository = System.Environment.MachineName + ":" + SsoConnector.DbName;
            string ssoGuid = ObjectId.NewId().ToString();
            // 24*60 evaluates to 1440 and is written as the TicketTimeout column value.
            long ticketTimeout = 24*60;

            // The oSettingO row is inserted before the oSetting row that reuses the same
            // IDSetting.
            string sqlSetting = string.Format("INSERT INTO oSettingO (IDSetting) VALUES ('{0}')", settingId);
            SsoConnector.RunSqlVoid(sqlSetting);

            sqlSetting = string.Format("INSERT INTO oSetting (IDSetting,Name,SSOGuid,TicketTimeout) VALUES ('{0}','{1}','{2}',{3})",
                                       settingId, repository.Replace("'", "''"), ssoGuid, ticketTimeout);
            SsoConnector.RunSqlVoid(sqlSetting);
        }

        /// <summary>
        /// Builds the login notification from the authorization object's raw row. The timestamp is
        /// taken from that row through ObjectTypes, the creation time is UtcNow, and UserDescriptor
        /// is left null.
        /// </summary>
        private UserAuthenticatedNotification CreateUserAuthenticatedNotification(ArrayList authObjectRawData)
        {
            var timestamp = this.ObjectTypes.GetCurrentStampTime(ObjectDescriptors.AuthorizationObject, authObjectRawData);
            var authenticatedNotifcation =
                new UserAuthenticatedNotification(DateTime.UtcNow)
                {
                    AuthorizationObject = authObjectRawData,
                    UserDescriptor = null,
                    DatabaseTimeStamp = timestamp,
                    RepositoryId = this.Registration.Id
                };
            return authenticatedNotifcation;
        }

        #region Protocol Actions

        internal void ProtocolAction(ProtocolGroup groupType, string formatDescription, params object[] args)
        {
            // Uses this repository's own connector, even for actions on sso data.
            ProtocolAction(this.Connector, groupType, formatDescription, args);
        }

        /// <summary>
        /// Writes an administration protocol entry as the user of the current
        /// RepositoryUserContext. The repository name recorded is the assembly name of the concrete
        /// type, not Registration.Name. The description is run through string.Format, so its
        /// placeholders must match args.
        /// </summary>
        internal void ProtocolAction(IDatabaseConnector connector, ProtocolGroup groupType, string formatDescription, params object[] args)
        {
            ObjectId user = RepositoryUserContext.UserDescriptor.Id;
            var repositoryName = this.GetType().Assembly.GetName().Name;
            var message = string.Format(formatDescription, args);

            connector.ProtocolAdministrationAction(user, groupType.Caption(), repositoryName, message);
        }

        /// <summary>
        /// Clears the sso link definition. If no link is loaded, one is created for update. An
        /// empty SsoLinkDefinition is saved only when a definition exists, and SsoLink is always
        /// cleared. _ssoRepository is not touched here.
        /// </summary>
        internal void ResetSsoLink()
        {
            // create default SupremeAdministratorUserId/Name
            var ssoLink = this.SsoLink ?? new SsoLink(this, forUpdate: true);
            // reset sso link definition (this will reset all the above)
            if (ssoLink.IsDefined)
            {
                ssoLink.SetDefinition(new SsoLinkDefinition());
                ssoLink.Save();
            }

            this.SsoLink = null;
        }
        #endregion

        #region Repository Access

        /// <summary>
        /// Sso object types go to the sso repository's connector and all other types to this
        /// repository's connector. Without a link both are the same connector.
        /// </summary>
        protected IDatabaseConnector GetConnector(ObjectDescriptor objectType)
        {
            if (!ObjectTypes.IsSsoObject(objectType) || SsoRepository == null)
            {
                return Connector;
            }
            return SsoRepository.Connector;
        }

        /// <summary>
        /// Sso object types are keyed by the user's sso id and all other types by the repository
        /// user id, mirroring the connector choice in GetConnector.
        /// </summary>
        protected ObjectId GetUserId(ObjectDescriptor objectType, UserDescriptor user)
        {
            if (!ObjectTypes.IsSsoObject(objectType))
            {
                return user.Id;
            }
            return user.SsoId;
        }

        // throws out-of-memory or timeout exceptions
        internal List<ArrayList> SelectObjects(ObjectDescriptor objectType, string whereClause, DataLoadingType loadingType, DataReturnType returnType)
        {
            // Builds the SelectVersion procedure name for the type, runs it with the where clause,
            // decrypts and converts each row, then post-processes XML properties. The connector
            // result may be null, in which case null is returned and 0 is logged.
            ArgumentValidator.IsNotNull("objectType", objectType);

            List<ArrayList> allData = null;

            CheckState();

            var spName = this.ObjectTypes.GenerateSpName(SelectSpCode.SelectVersion, objectType, null);
            SpParameter parameter = new SpParameter(StoredProcedureType.ListVersion, false, whereClause);
            parameter.LoadingType = loadingType;
            parameter.ReturnType = returnType;
            // Deleted is set to false for this listing.
            parameter.Deleted = false;
            // Each DataTable passes through the CodedCache decryption callback, and each row
            // through the type-specific converter from ObjectTypes.
            allData = GetConnector(objectType).CallSpToRows(spName, null, ref parameter,
                dt => CodedCache.DecryptProperties(objectType, dt), ObjectTypes[objectType].Convert);

            if (allData != null)
            {
                PostprocessObjects(objectType, allData, loadingType);
            }

            Log.Debug(2801, "{0} records loaded for object type {1} from DB using '{2}'", allData != null ? allData.Count : 0, objectType, whereClause);

            return allData;
        }

        // This method is called from the web-services. It returns the version based data 
        // for a page.
        internal PagedSelectionResult SelectObjectsPage(ObjectDescriptor objectType, string whereClause, DataLoadingType loadingType, string orderClause,
                                                       int startRow, int pageSize)
        { 
            // Paged variant of SelectObjects. It uses the SelectVersionPage procedure and adds the
            // user id, order clause, start row and page size. The total matching count comes back
            // through the ref parameter.
            ArgumentValidator.IsNotNull("objectType", objectType);

            List<ArrayList> allData = null;

            CheckState();

            var spName = this.ObjectTypes.GenerateSpName(SelectSpCode.SelectVersionPage, objectType, null);
            SpParameter parameter = new SpParameter(StoredProcedureType.ListVersionPage, false, whereClause);
            parameter.LoadingType = loadingType;
            parameter.Deleted = false;
            // The user id comes from the current context and follows the sso/non-sso split of
            // GetUserId, matching the connector chosen below.
            parameter.UserId = GetUserId(objectType, RepositoryUserContext.UserDescriptor);
            parameter.OrderDefinition = orderClause;
            parameter.StartRow = startRow;
            parameter.PageSize = pageSize;

            allData = GetConnector(objectType).SelectObjectsPage(spName, null, ref parameter,
                dt => CodedCache.DecryptProperties(objectType, dt), ObjectTypes[objectType].Convert);

            if (allData != null)
            {
                PostprocessObjects(objectType, allData, loadingType);
            }

            Log.Debug(2801, "{0} records loaded for object type {1} from DB using '{2}'", allData != null ? allData.Count : 0, objectType, whereClause);

            // ObjectTotalCount is read from the same parameter object the connector received by
            // ref, so it holds the count the paging call reported, not the length of this page.
            var result = new PagedSelectionResult
            {
                Data = allData,
                TotalObjectCount = parameter.ObjectTotalCount
            };

            return result;
        }

        private List<DatabaseInterfaceInfo> LoadDatabaseInterfaces()
        {
            // Runs the CheckState guard before querying sVersion through this repository's
            // connector.
            CheckState();
            var result = new List<DatabaseInterfaceInfo>();

            // Rows are ordered by the Version column, so the cached list and the choice made by
            // First follow that order.
            var dt = Connector.RunSql("select IDVersion, Name, Version, Generated from sVersion #NOLOCKHINT# order by Version");

            foreach (DataRow row in dt.Rows)
            {
                string name = row["Name"].ToString();
                // System.Version parsing needs at least major.minor and throws on anything else,
                // so one malformed Name fails the whole load.
                var version = new Version(name);

                result.Add(
                    new DatabaseInterfaceInfo(
                        row["IDVersion"].ToObjectId(),
                        row["Name"].ToString(),
                        GetDatabaseInterfaceDescription(version),
                        row["Version"].ToString(),
                        new Version(version.Major, version.Minor, 0, 0),
                        row["Generated"].ToBoolean(),
                        name==RepositoryDefinition.DatabaseVersion.InterfaceVersion
                    )
                );
            }
            return result;
        }

        /*
         * Each time a new minor version of the software is released and the database interface is changed
         * you have to declare a minor version and the database interface at this point.
         * The name of the interface is derived by the following implementation.
         * 
         * Case db=6 : return string.Format(Strings_Server.DbInterface_Description, version, "10.1 - 10.1.1");
         * 
         * Please use this pattern to declare your description, when a new interface is declared.
         * 
         */
        private string GetDatabaseInterfaceDescription(Version version)
        {
            // Only Minor is switched on; Major is ignored, so 2.6 and 3.6 get the same release
            // label.
            switch (version.Minor)
            {
                case 0: return string.Format(Strings_Server.DbInterface_Description, version, "5.0 - 5.0.1");
                case 1: return string.Format(Strings_Server.DbInterface_Description, version, "5.0.2 - 5.0.3");
                case 2: return string.Format(Strings_Server.DbInterface_Description, version, "5.1");
                case 3: return string.Format(Strings_Server.DbInterface_Description, version, "5.1.1 - 5.1.4");
                case 4: return string.Format(Strings_Server.DbInterface_Description, version, "5.2 - 5.2.3");
                case 5: return string.Format(Strings_Server.DbInterface_Description, version, "10.0 - 10.0.2");
                case 6: return string.Format(Strings_Server.DbInterface_Description, version, "10.1 - 10.1.1");
                case 7: return string.Format(Strings_Server.DbInterface_Description, version, "10.1.2 - 10.1.3");
                case 8: return string.Format(Strings_Server.DbInterface_Description, version, "10.1.4");
                case 9: return string.Format(Strings_Server.DbInterface_Description, version, "10.1.5 - 10.1.7");
                case 10: return string.Format(Strings_Server.DbInterface_Description, version, "10.3");
                case 11: return string.Format(Strings_Server.DbInterface_Description, version, "10.3.1 - 10.3.2");
                case 12: return string.Format(Strings_Server.DbInterface_Description, version, "10.4");
                case 13: return string.Format(Strings_Server.DbInterface_Description, version, "10.4.1");
                case 14: return string.Format(Strings_Server.DbInterface_Description, version, "10.5");
                case 15: return string.Format(Strings_Server.DbInterface_Description, version, "10.6");
                case 16: return string.Format(Strings_Server.DbInterface_Description, version, "10.7");
                case 17: return string.Format(Strings_Server.DbInterface_Description, version, "11.0");
            }
            // Minor versions outside 0 to 17 get a null description.
            return null;
        }

        /// <summary>
        /// Iterator method: the connector call runs only when the result is enumerated, and the
        /// AddRange in RemoveUserFromSupremeAdministrators enumerates it at once. Its rows are laid
        /// out as id, type id, timestamp, an order different from MakeWriteCallSpToDataTable.
        /// </summary>
        private IEnumerable<OperationResult> DropUserAssigningsOfSupremeAdministratorRole(IDatabaseConnector connector, ObjectId userId)
        {
            foreach(var data in connector.DropUserAssigningsOfSupremeAdministratorRole(userId))
            {
                var id=(ObjectId) data[0];
                var packet=ObjectDescriptorId.Parse(data[1].ToString());
                var timeStamp=(DateTime) data[2];

                yield return new OperationResult() { Id = id, ObjectTypePacket = packet, DatabaseTimeStamp = timeStamp };
            }
        }

        /// <summary>
        /// Rejects an sso link whose target is in Soa or Both mode, optionally destroying this
        /// instance first. With a registration id on the link, the connection comes from that
        /// registration; otherwise it comes from the link's own definition. A null or undefined
        /// link passes without any check.
        /// </summary>
        protected void CheckSsoRepositoryMode(SsoLink ssoLink, bool destroy)
        {
            if (ssoLink != null && ssoLink.IsDefined)
            {
                // define overwrite of sso link settings
                var ssoOverwriteConnection = ssoLink.GetDefinition();
                ConnectionStringPacket ssoConnection;
                if (!ObjectId.IsNullOrEmpty(ssoLink.RegistrationId))
                {
                    var registration = this.RegistrationProvider.GetRegistration(ssoLink.RegistrationId);
                    ssoConnection = registration.Connection;
                }
                else
                {
                    ssoConnection = ssoOverwriteConnection.Connection;
                }

                var connectionDescriptor = ssoConnection.Unpack();
                // test id soa connection
                RepositoryMode repositoryMode = CompatibilityHelper.GetRepositoryMode(connectionDescriptor);

                // Any other mode passes; only Both and Soa are rejected.
                if (repositoryMode == RepositoryMode.Both || repositoryMode == RepositoryMode.Soa)
                {
                    if (destroy)
                        Destroy();
                    throw new SsoLinkToSoaRepositoryException(GetType());
                }
            }
        }

        #endregion
        #region Misc

        /// <summary>
        /// Null gives an empty string; otherwise only the count is reported, for example 3 ids
        /// giving "3 object(s) modified by recursive operation".
        /// </summary>
        protected static string ProtocolResult(List<ObjectId> result)
        {
            if (result == null)
            {
                return string.Empty;
            }
            return string.Format("{0} object(s) modified by recursive operation", result.Count);
        }

        /// <summary>
        /// Throws NotEnoughPermissionsException carrying the description and permission id when
        /// HasPermission is false.
        /// </summary>
        protected internal void AssurePermission(UserDescriptor user, ObjectId permission, string permissionDescription)
        {
            if (!HasPermission(user, permission))
                throw new NotEnoughPermissionsException(GetType(), permissionDescription, permission);
        }

        protected bool HasPermission(UserDescriptor user, ObjectId  permission)
        {
            // These three sso permissions are checked on the sso connector against the user's sso
            // id. All other permissions are checked on this repository against the repository user
            // id.
            if (permission == PermissionID.SsoPermission.AdministerSSO
                || permission == PermissionID.SsoPermission.EditPassword
                || permission == PermissionID.SsoPermission.LogOnAs)
                return SsoConnector.HasSsoPermission(permission, user.SsoId);

            return Connector.HasPermission(permission, user.Id);
        }

        protected override void DestroyManagedResources()
        {
            // Disposal always goes through Destroy, so disposal and explicit Destroy release the
            // same resources.
            Destroy();
            base.DestroyManagedResources();
        }

        private void DropOldAuditEntries()
        {
            // Runs only when the UTC day of the month is 1 or 15, so most initializations skip it.
            if (DateTime.UtcNow.Date.Day == 1 || DateTime.UtcNow.Date.Day == 15)
            {
                try
                {
                    // The connector is given a span of 180 days.
                    Connector.DropAuditEntries(TimeSpan.FromDays(180));
                }
                catch (Exception exception)
                {
                    // Failures are logged and swallowed, so audit cleanup never blocks
                    // initialization.
                    ApplicationContext.Log.Error(GetType(), exception, "Failed to drop audit entries.");
                }
            }
        }
        #endregion

        #region IRepositoryInitializer

        protected UserAuthentication Initialize(RepositoryConnectionDescriptor descriptor)
        {
            // Database updates are never allowed on this path. IgnoreSsoLink from the descriptor
            // decides whether sso initialization is skipped.
            var systemCredentials = InitializeInternal(descriptor.RegistrationId, descriptor.SystemUser.Value, descriptor.SystemPasswordEncrypted, false, descriptor.IgnoreSsoLink);

            // The system session is keyed by registration id, and that id is stored so Destroy can
            // close the same session.
            RepositoryUserContext.CreateSystemSession(descriptor.RegistrationId, systemCredentials.User);
            _systemSession = descriptor.RegistrationId;

            DropOldAuditEntries();

            return systemCredentials;
        }

        public UserAuthentication Validate(RepositoryConnectionDescriptor descriptor)
        {
            // Checks the descriptor's own validation rules before anything else.
            ArgumentValidator.IsNotNull("descriptor", descriptor);
            ZalneZa.Common.Validation.Validation.Validate(descriptor);

            // Requires a prior successful initialization; Validate never connects by itself.
            if (!IsInitialized)
            {
                throw new RepositoryException(GetType(), "Repository access is not initialized.");
            }

            // AuthenticateSystemUser stores its result in SystemUser and calls Destroy before
            // throwing on failure, so a rejected Validate also disconnects the repository.
            var systemCredentials = AuthenticateSystemUser(descriptor.SystemUser.Value, Cryptography.Decrypt(descriptor.SystemPasswordEncrypted));
            if (systemCredentials == null || !systemCredentials.IsValid)
            {
                throw new AuthenticationException(GetType(), "Authentication for system user in repository '{0}' has failed.", Registration.Name);
            }

            // The descriptor comparison inside ValidateSystemUser is made against the SystemUser
            // that AuthenticateSystemUser just stored; the ticket revalidation is the step that
            // can still reject.
            ValidateSystemUser(systemCredentials);

            return systemCredentials;
        }

        public UserAuthentication InitializeInternal(ObjectId repositoryId, string systemUser, string encryptedPassword, bool allowDatabaseUpdate, bool skipSsoInitialization)
        {
            // Both the repository id and the system user name must be non-empty; the encrypted
            // password is not checked here.
            ArgumentValidator.IsNotNullOrEmpty("repositoryId", repositoryId);
            ArgumentValidator.IsNotNullOrEmpty("systemUser", systemUser);

            // Destroy does not clear SystemUser, so an instance that was once initialized keeps
            // reporting IsInitialized and cannot be initialized again.
            if (IsInitialized)
            {
                throw new RepositoryException(GetType(), "Repository access is already initialized.");
            }

            // The connection comes first, so the sso link and providers are built on a connected
            // instance with its Registration already set.
            InitializeConnection(repositoryId, null, allowDatabaseUpdate);
            // When sso initialization is skipped, _ssoRepository stays null and SsoRepository
            // resolves to this instance, so sso objects and permissions use this database.
            if (!skipSsoInitialization)
            {
                InitializeSsoConnection(systemUser, encryptedPassword);
            }

            // The password is decrypted only here, right before authentication; the helpers never
            // see the encrypted form.
            var systemCredentials = AuthenticateSystemUser(systemUser, Cryptography.Decrypt(encryptedPassword));

            return systemCredentials;
        }

        protected void InitializeConnection(ObjectId repositoryId, DbTransaction transactions, bool allowDatabaseUpdate)
        {
            // Throws RepositoryRegistrationNotFound for an unknown id before any connection is
            // attempted.
            RepositoryRegistrationAdminInfo regInfo = _registrationProvider.GetRegistration(repositoryId);
            if (regInfo == null)
            {
                throw new RepositoryRegistrationNotFound(GetType(), repositoryId);
            }
            ZalneZa.Common.Validation.Validation.Validate(regInfo);

            // Checks that the registration's database provider is available before a connector is
            // built for it.
            CommonDatabase.VerifyIsAvailable(regInfo.Connection.Provider);

            // Reuses a caller-supplied transaction manager, otherwise creates one owned by this
            // instance.
            this.Transactions = transactions ?? new DbTransaction(this);

            // DbVersion passed to InitConnectorObjects reflects the difference held at this point,
            // which is 0 on a fresh or destroyed instance, because _databaseSchemaDifference is
            // updated only by the schema check below.
            Connector = Loader.GetConnector(regInfo.Connection, this.Transactions);

            // load object type access
            Connector.InitConnectorObjects(DbVersion);

            // Only a manager created here is initialized; a caller-supplied one is not initialized
            // again.
            if (transactions == null)
            {
                Transactions.Init();
            }

            try
            {
                var verifier = new SchemaVerificator(Connector);

                // allowDatabaseUpdate is passed through to the version check; Initialize always
                // passes false.
                Schema = verifier.CheckRepositoryVersion(allowDatabaseUpdate);
                verifier.ProtocolDbVersion();
                // Stored after the check, so later DbVersion reads are offset by the reported
                // difference.
                _databaseSchemaDifference = Schema.DiffDbVersion;
            }
            catch (Exception)
            {
                // A failed schema check closes the new connector and rolls back transactions;
                // Registration is still null at this point, so Destroy has no registration to
                // clear.
                Destroy();
                throw;
            }

            // initialize the repository providers
            Registration = regInfo;
            // Providers are first built on this instance; InitializeSsoConnection replaces them
            // when a distinct sso repository is found.
            this.SsoProviders = new SsoProviders(this);
        }

        private void InitializeSsoConnection(string systemUser, string encryptedPassword)
        {
            // Guards against a second sso setup on the same instance.
            if (this._ssoRepository != null)
            {
                throw new RepositoryException(GetType(), "SSO access is already initialized.");
            }

            SsoLink = new SsoLink(this, forUpdate: true);

            // If GetSsoRepository returns null, SsoRepository falls back to this instance and
            // nothing further changes.
            this._ssoRepository = SsoLink.GetSsoRepository(systemUser, encryptedPassword);

            // Uses the property, so both a null result and this instance skip the mode check and
            // the provider rebuild.
            if (SsoRepository != this)
            {
                // destroy: true makes a Soa or Both target tear down this instance before
                // SsoLinkToSoaRepositoryException is thrown.
                CheckSsoRepositoryMode(SsoLink, destroy: true);

                // The old providers built on this instance are disposed before the ones bound to
                // the sso repository replace them.
                if (this.SsoProviders != null)
                    this.SsoProviders.Dispose();
                this.SsoProviders = new SsoProviders(SsoRepository);
            }
        }

        /// <summary>
        /// Disposes the connection and cached data to repository. Repository will be in unconnected state.
        /// </summary>
        public void Destroy()
        {
            // Rolled back first, while the connector is still open. Transactions is never cleared,
            // so each later Destroy call rolls back again; the other steps are guarded by null
            // checks and skip what is already released.
            if (this.Transactions != null)
            {
                this.Transactions.RollbackAllTransactions();
            }

            // Different connectors mean a distinct linked sso repository; without a link
            // SsoRepository is this instance and the step is skipped.
            if (SsoRepository != null && SsoRepository.Connector != Connector)
            {
                // The linked repository stays connected only when SkipSsoDestroy is set and the
                // link is defined; in every other case it is disconnected and forgotten.
                if (!SkipSsoDestroy || !SsoLink.IsDefined)
                {
                    // Disconnects through the sso repository's own registration provider, using
                    // that repository's registration id.
                    SsoRepository.RegistrationProvider.DisconnectRepository(SsoRepository.Registration.Id);
                    this._ssoRepository = null;
                }
            }

            if (Connector != null)
            {
                Connector.Close();
                Connector = null;
            }

            if (this.SsoProviders != null)
            {
                this.SsoProviders.Dispose();
                this.SsoProviders = null;
            }

            if (_systemSession != null)
            {
                RepositoryUserContext.CloseSystemSession(_systemSession);
                _systemSession = null;
            }

            Registration = null;
            _databaseSchemaDifference = 0;
            // Registration and the schema difference are cleared, but IsDestroyed, once set, is
            // never reset by this class.
            IsDestroyed = true;
        }

        // Called when a provider is added deleted changed in the sso repository.
        private void ResetSsoManager()
        {
            // Old providers are disposed before the rebuild so their resources are released first.
            if (this.SsoProviders != null)
            {
                this.SsoProviders.Dispose();
                this.SsoProviders = null;
            }
            // The providers are rebuilt against the sso repository, which is this instance when
            // no sso link is defined.
            this.SsoProviders = new SsoProviders(SsoRepository);
        }

        public bool IsInitialized
        {
            // Tied to SystemUser rather than to the connection, so IsConnected and IsInitialized
            // can disagree after Destroy.
            get { return this.SystemUser != null; }
        }

        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// Matches the exact requested type. Replication connections and SQL executors are created
        /// new on each call, while ObjectTypes and the lazily created notification handler are
        /// shared instances. Any other type goes to TypedServiceProvider.ThrowServiceNotSupported;
        /// the method is virtual, so derived repositories can add services.
        /// </summary>
        public virtual T Service<T>() where T : class
        {
            if (typeof(T) == typeof(IReplicationConnect))
            {
                return Connector.CreateReplicationConnection() as T;
            }
            if (typeof(T) == typeof(IObjectTypeAccessor))
            {
                return ObjectTypes as T;
            }
            if (typeof(T) == typeof(IRepositoryWorkerNotificationHandler))
            {
                return NotificationHandler as T;
            }
            if (typeof(T) == typeof(ISqlQueryExecutor))
            {
                return new SqlQueryExecutor(this) as T;
            }
            return TypedServiceProvider.ThrowServiceNotSupported<T>(GetType());
        }

        #endregion

        #region RepositoryAccess Members

        public ArrayList SelectObject(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, DataLoadingType loadingType, DataReturnType returnType)
        {
            // The validator label is "objectTypeId", while the argument it checks is
            // objectTypePacket.
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            // Runs the general selection with a single-id filter and returns only the first row,
            // or null when nothing matches.
            var list = SelectObjects(objectTypePacket, new SelectionSettings(objectId), loadingType, returnType);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        public List<ArrayList> SelectObjects(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, DataLoadingType loadingType, DataReturnType returnType)
        {
            var objectType = objectTypePacket.Unwrap();

            // QueryBuilder may split one selection into several where clauses; each becomes its
            // own stored-procedure call, and the results are appended in clause order. For
            // example, three clauses mean three calls and one combined list.
            var whereClauses = QueryBuilder.BuildWhereClause(settings);

            var result = SelectObjects(objectType, whereClauses[0], loadingType, returnType);
            if (whereClauses.Count > 1)
            {
                for (int i = 1; i < whereClauses.Count; i++)
                {
                    result.AddRange(SelectObjects(objectType, whereClauses[i], loadingType, returnType));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a page of rows that satisfy the selection conditions.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="orderSettings"></param>
        /// <param name="selectType"></param>
        /// <param name="startRow">The first row of this page.</param>
        /// <param name="pageSize">The number of rows for this page.</param>
        /// <param name="objectTypePacket"></param>
        /// <returns>One page of selected objects and the number of rows in total which fits to the selection conditions.</returns>
        public PagedSelectionResult SelectObjectsPage(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, OrderSettings orderSettings,
                                                    DataLoadingType selectType, int startRow, int pageSize)
        {
            var objectType = objectTypePacket.Unwrap();

            // Paging cannot be spread over several queries, so a selection that splits into more
            // than one where clause is rejected.
            var whereClauses = QueryBuilder.BuildWhereClause(settings);

            if (whereClauses.Count > 1)
                throw new SelectionClauseTooLongException(GetType());

            // build order by statement
            string orderClause = QueryBuilder.BuildOrderClause(orderSettings);

            // Only the first and only clause is used, together with the order clause built from
            // orderSettings.
            return SelectObjectsPage(objectType, whereClauses[0], selectType, orderClause, startRow, pageSize);
        }

        public ArrayList Update(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ArrayList properties, bool updateLazyProperties,
            bool createUniqueNames, bool parentChanged = false)
        {
            // Needs a user in the current RepositoryUserContext, because the stored procedure is
            // called with that user's id.
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);
            ArgumentValidator.IsTrue("properties", properties != null && properties.Count > 0);

            var objectType = objectTypePacket.Unwrap();

            CheckState();

            // The preclaim check runs only when warnings are enabled, and a type missing from the
            // preclaim list is only logged, never rejected.
            if (Log.IsWarningEnabled() && Transactions.InTransactionAndNotInPreClaimObjectList(RepositoryUserContext.TransactionId, objectType))
            {
                // we could fail here. However, we don't want to break backward-compatibility with 'old' customizations.
                Log.Warning("Update: Object type '{0}' is not in transaction preclaim list", objectType);
            }

            // The Id property inside properties must match the objectId argument; a mismatch
            // throws before any table is built.
            var paramId = properties[ObjectProperties.IdProperty.Index].ToObjectId();
            if (paramId != objectId)
                throw new RepositoryException(GetType(), Strings_Controls.ParameterWrongID, paramId, objectId);

            ArrayList result;
            DataTable data = null;
            try
            {
                // The row is converted into a DataTable and checked for text and XML properties
                // before encryption, so the checks see plain values.
                data = ObjectTypes.CreateTable(objectType, properties);
                ObjectTypes.CheckTextProperties(objectId, objectType, data);
                ObjectTypes.CheckPropertiesXml(objectType, data);
                // Encryption runs in place on the table, with false here where Insert passes true.
                CodedCache.EncryptProperties(objectType, data, false);

                var spName = this.ObjectTypes.GenerateSpName(ActionSpCode.Update, objectType);
                var userId = GetUserId(objectType, RepositoryUserContext.UserDescriptor);
                // data is passed by ref, so the connector may replace the table; the finally block
                // disposes whichever table data then holds.
                result = GetConnector(objectType).CallUpdateSp(spName, ref data, createUniqueNames, updateLazyProperties, userId, ObjectTypes[objectType].Convert);
            }
            finally
            {
                if (data != null) data.Dispose();
            }

            return result;
        }


        /// <summary>
        /// Runs Checkout, Update and Checkin inside one TransactionScope. The scope is completed
        /// only when all three succeed and the timestamp is patched; an exception leaves the scope
        /// without Complete.
        /// </summary>
        public ArrayList UpdateAtomically(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ArrayList properties, bool updateLazyProperties,
            bool createUniqueNames, bool parentChanged, string comment)
        {
            int stampIdx;
            ArrayList result, updateArray;

            using (var t = new TransactionScope(this))
            {
                ObjectId id = objectId;

                Checkout(objectTypePacket, id, false, false);
                updateArray = Update(objectTypePacket, id, properties, updateLazyProperties, createUniqueNames, parentChanged);
                var operations = Checkin(objectTypePacket, id, false, comment);

                // Assing the correct timestamp from NO-TX to result
                var t1 = objectTypePacket.Unwrap();
                // Index of the type's stamp-time property inside the row that Update returned.
                stampIdx = ObjectTypes[t1].StampTimeProperty.Index;

                var ts = updateArray;
                int st = stampIdx;
                var tv = operations;

                // Copies the check-in's database timestamp for this id into the updated row. For
                // example, if Checkin reports this id at time T, updateArray[stampIdx] becomes T.
                // First throws if Checkin returns no entry with this id, and the scope then ends
                // uncompleted.
                ts[st] = tv.First(r => r.Id == id).DatabaseTimeStamp;

                t.Complete();

                result = updateArray;
            }

            return result;
        }

        public ArrayList Insert(ObjectDescriptorPacket objectTypePacket, ArrayList properties, bool createUniqueNames, bool immediateCheckin = false)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsTrue("properties", properties != null && properties.Count > 0);

            var objectType = objectTypePacket.Unwrap();

            CheckState();

            if (Log.IsWarningEnabled() && Transactions.InTransactionAndNotInPreClaimObjectList(RepositoryUserContext.TransactionId, objectType))
            {
                // we could fail here. However, we don't want to break backward-compatibility with 'old' customizations.
                Log.Warning("Insert: Object type '{0}' is not in transaction preclaim list", objectType);
            }

            // A null or empty Id is replaced with a new id, written into the caller's own
            // properties list.
            if (properties[ObjectProperties.IdProperty.Index] == null || (properties[ObjectProperties.IdProperty.Index]).ToString().Length == 0)
                properties[ObjectProperties.IdProperty.Index] = ObjectId.NewId();

            // The id is re-read from the list, so it is either the caller's value or the one just
            // generated.
            var objectId = new ObjectId(properties[ObjectProperties.IdProperty.Index].ToString());

            ArrayList result;
            DataTable data = null;
            try
            {
                // Notify the DB that the referenced users password is set
                if (objectType == ObjectDescriptors.SsoManualUser)
                    properties[ObjectDescriptors.SsoManualUser.Properties.PasswordDate.Index] = this.Connector.DbDate;

                data = ObjectTypes.CreateTable(objectType, properties);
                ObjectTypes.CheckTextProperties(objectId, objectType, data);
                ObjectTypes.CheckPropertiesXml(objectType, data);
                // Encryption follows the text and XML checks, as in Update, but with true as its
                // last argument.
                CodedCache.EncryptProperties(objectType, data, true);

                var spName = this.ObjectTypes.GenerateSpName(ActionSpCode.Insert, objectType);
                var userId = GetUserId(objectType, RepositoryUserContext.UserDescriptor);

                // immediateCheckin is handed to the insert procedure; the returned row reflects
                // the inserted object.
                result = GetConnector(objectType).CallInsertSp(spName, ref data, createUniqueNames, userId, immediateCheckin, ObjectTypes[objectType].Convert);
            }
            finally
            {
                if (data != null) data.Dispose();
            }

            return result;

        }

        public List<OperationResult> Delete(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            // recursive goes into the parameter, so the procedure decides how far the delete
            // spreads; every affected object appears in the result.
            var parameter = new SpParameter(StoredProcedureType.DeleteRecursive, recursive, objectId);

            var result = MakeWriteCallSpToDataTable(ActionSpCode.Delete, RepositoryUserContext.UserDescriptor, objectTypePacket.Unwrap(), parameter);

            return result;
        }

        public List<OperationResult> UnDelete(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            // Mirrors Delete with the UndeleteRecursive parameter type and the UnDelete procedure
            // code.
            var parameter = new SpParameter(StoredProcedureType.UndeleteRecursive, recursive, objectId);

            var result = MakeWriteCallSpToDataTable(ActionSpCode.UnDelete, RepositoryUserContext.UserDescriptor, objectTypePacket.Unwrap(), parameter);

            return result;
        }

        public List<OperationResult> Checkin(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive = false, string comment = "")
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            // The comment travels on the parameter; the default is an empty string, not null.
            var parameter = new SpParameter(StoredProcedureType.Checkin, recursive, objectId)
            {
                Comment = comment
            };
            var result = MakeWriteCallSpToDataTable(ActionSpCode.Checkin, RepositoryUserContext.UserDescriptor, objectTypePacket.Unwrap(), parameter);

            return result;
        }

        public List<OperationResult> Checkout(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive = false, bool silent = false)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            // Silent is set only on the parameter; this method does nothing else with it.
            var parameter = new SpParameter(StoredProcedureType.Checkout, recursive, objectId)
            {
                Silent = silent
            };

            var result = MakeWriteCallSpToDataTable(ActionSpCode.Checkout, RepositoryUserContext.UserDescriptor, objectTypePacket.Unwrap(), parameter);

            return result;
        }

        public List<OperationResult> UndoCheckout(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive)
        {
            ArgumentValidator.IsNotNull("userId", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            // Like the other write calls, it returns one OperationResult per row the procedure
            // reports.
            var parameter = new SpParameter(StoredProcedureType.UndoCheckout, recursive, objectId);

            var result = MakeWriteCallSpToDataTable(ActionSpCode.UndoCheckout, RepositoryUserContext.UserDescriptor, objectTypePacket.Unwrap(), parameter);

            return result;
        }

        public bool IsObjectStatic(ObjectId objectId)
        {
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            CheckState();

            // The id's string form is placed into the SQL text.
            var sql = string.Format("select IDObject from sObjStatic {0} where (IDObject = '{1}')", "#NOLOCKHINT#", objectId);
            var result = Connector.RunSqlScalar(sql);
            // True only for a non-null scalar with a non-empty string form, that is, when
            // sObjStatic holds a row for the id.
            return result != null && result.ToString().Length > 0;
        }

        public ObjectId BeginTransaction(params ObjectDescriptorPacket[] objectDescriptors)
        {
            // we cannot call EnsureNotInTransaction here because we still need it within the service method.

            CheckState();
            // The unwrapped descriptors form the preclaim list that the write methods compare
            // against when logging warnings.
            var t1 = objectDescriptors.Unwrap().ToArray();

            // Returns the new transaction id for the current user.
            return Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor, t1);

        }

        public void CommitTransaction()
        {
            CheckState();
            // Commits the transaction whose id is held in the current RepositoryUserContext, not
            // one passed in.
            Transactions.CommitTransaction(RepositoryUserContext.TransactionId);
        }

        public void RollbackTransaction()
        {
            CheckState();
            // Rolls back the transaction held in the current RepositoryUserContext.
            Transactions.RollbackTransaction(RepositoryUserContext.TransactionId);
        }

        public string GetInfrastructureVersion()
        {
            return ZalneZa.Service.Common.Infrastructure.Version.ToString();
        }

        public string GetContractVersion()
        {
            return "1.0"; // Version defined by the infrastructure team.
        }

        public string GetImplementationVersion()
        {
            // Reports the assembly version of the concrete derived type.
            return this.GetType().Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// No session state is kept here; OpenSession, KeepAlive and CloseSession do nothing.
        /// </summary>
        public void OpenSession()
        {
        }

        public void KeepAlive()
        {
        }

        public void CloseSession()
        {
        }

        public void EnsureNotInTransaction()
        {
            // Any non-empty transaction id in the context counts as an outer transaction.
            if (!ObjectId.IsNullOrEmpty(RepositoryUserContext.TransactionId))
            {
                // we are in an outer transaction
                throw new WrongUserTransactionException(GetType(), "Outer transaction is not allowed for this call.");
            }
        }

        public bool IsInTransaction()
        {
            return !ObjectId.IsNullOrEmpty(RepositoryUserContext.TransactionId);
        }

        public bool HasSsoLink()
        {
            // first determine whether sso is on this repository or not
            return SsoConnector.RepositoryId != this.Connector.RepositoryId;
        }

        public void HandleObjectInvalidation(ObjectId id)
        {
            // Copied to a local so a callback cleared between the null check and the call cannot
            // cause a NullReferenceException.
            var callback = ObjectChangedCallback;
            if (callback != null)
            {
                callback(id);
            }
        }
        #endregion

        public List<OperationResult> RemoveUserFromSupremeAdministrators(UserAuthentication userAuthentication)
        {
            var result = new List<OperationResult>();
            // Removes the role assignments from this repository using the repository user id.
            result.AddRange(DropUserAssigningsOfSupremeAdministratorRole(this.Connector, userAuthentication.User.Id));
            // The sso repository is processed as well, using the sso id, only when it has a
            // separate connector.
            if (SsoConnector != this.Connector)
            {
                result.AddRange(DropUserAssigningsOfSupremeAdministratorRole(SsoConnector, userAuthentication.User.SsoId));
            }
            return result;
        }

        public void TransferSsoObjects(UserDescriptor withUser)
        {
            // The transfer runs under withUser for the duration of the using block.
            using (RepositoryUserContext.WithUser(withUser))
            {
                var transferer = new TransferSsoObjects(this);
                transferer.Transfer();
            }
        }

        /// <summary>
        /// Added to the compiled version by DbVersion; set by InitializeConnection and reset to 0
        /// by Destroy.
        /// </summary>
        private int _databaseSchemaDifference;

        /// <summary>
        /// Filled on first access to DatabaseInterfaces and kept for the life of the instance.
        /// </summary>
        private List<DatabaseInterfaceInfo> _databaseInterfaces;

        /// <summary>
        /// Registration id of the system session opened by Initialize; non-null means Destroy must
        /// close it.
        /// </summary>
        private ObjectId _systemSession;
        private readonly IRepositoryRegistrationProvider _registrationProvider;
        private readonly IReplicationProvider _replicationProvider;
        /// <summary>
        /// Null means this instance is its own sso repository.
        /// </summary>
        private RepositoryBase _ssoRepository;
        private RepositoryNotificationHandler _notificationHandler;

        private RepositoryNotificationHandler NotificationHandler
        {
            // Created on first request, so every caller of
            // Service<IRepositoryWorkerNotificationHandler> gets the same handler.
            get { return _notificationHandler ?? (_notificationHandler = new RepositoryNotificationHandler(this)); }
        }

        /// <summary>
        /// Shared path for delete, undelete, check-in, check-out and undo-checkout. It runs
        /// CheckState, the preclaim warning, and the action procedure on the connector chosen by
        /// type, and maps each row to an OperationResult. No rows gives an empty list, not null.
        /// </summary>
        private List<OperationResult> MakeWriteCallSpToDataTable(ActionSpCode procCode, UserDescriptor user, ObjectDescriptor objectType, SpParameter parameter)
        {
            ArgumentValidator.IsNotNull("parameter", parameter);

            CheckState();

            if (Log.IsWarningEnabled() && Transactions.InTransactionAndNotInPreClaimObjectList(RepositoryUserContext.TransactionId, objectType))
            {
                Log.Warning("MakeWriteCallSpToDataTable: Object type '{0}' is not in transaction preclaim list", objectType);
            }

            var spName = this.ObjectTypes.GenerateSpName(procCode, objectType);
            var userId = GetUserId(objectType, user);
            // No decryption callback is passed; rows are shaped by
            // ObjectTypes.ConvertWriteSpCallResult instead of the type converter.
            var rows = GetConnector(objectType).CallSpToRows(spName, userId, ref parameter, null, ObjectTypes.ConvertWriteSpCallResult);

            var results = new List<OperationResult>();
            if (rows != null)
            {
                foreach (ArrayList row in rows)
                {
                    // Rows are laid out as id, timestamp, type id, unlike the role-removal rows
                    // where the type id comes second.
                    var id = (ObjectId) row[0];
                    var packet = ObjectDescriptorId.Parse(row[2].ToString());
                    var timeStamp = (DateTime) row[1];

                    results.Add(new OperationResult() { Id = id, ObjectTypePacket = packet, DatabaseTimeStamp = timeStamp });
                }
            }
            return results;
        }

        private void PostprocessObjects(ObjectDescriptor objectType, IEnumerable<ArrayList> objects, DataLoadingType selectType)
        {
            // Rows loaded with DataFactory keep their stored XML untouched.
            if (selectType == DataLoadingType.DataFactory)
            {
                return;
            }
            // Map XML strings from the resource file based on some item specific string ID.
            // Unfortunately this has to be generated on the server, since we do not have a dynamic
            // mapping mechanism in the communication layer.

            int index = -1;

            if (objectType == ObjectDescriptors.Permission)
                index = ObjectDescriptors.Permission.Properties.XMLDefinition.Index;
            if (objectType == ObjectDescriptors.SsoPermission)
                index = ObjectDescriptors.SsoPermission.Properties.XMLDefinition.Index;
            if (objectType == ObjectDescriptors.Setting)
                index = ObjectDescriptors.Setting.Properties.XMLDefinition.Index;

            // Only Permission, SsoPermission and Setting set an index; rows of other types are
            // returned unchanged.
            if (index >= 0)
            {
                foreach (ArrayList properties in objects)
                {
                    ObjectId objectId = properties[ObjectProperties.IdProperty.Index].ToObjectId();
                    // The XMLDefinition value is overwritten in place with resource XML looked up
                    // by the object's id.
                    properties[index] = XmlResource.GetXml(objectId);
                }
            }
        }
    }
}
