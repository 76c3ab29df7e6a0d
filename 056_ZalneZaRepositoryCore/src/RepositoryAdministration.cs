/*
 * Provides the repository administration service on top of an existing repository access object.
 * It reuses that object's registration, connector, transaction manager and system user instead of
 * opening connections of its own. InitializeAdmin must succeed before the other calls. Public
 * operations check arguments, the caller's permission and the repository state before touching
 * data. SSO calls resolve a registered provider and convert between provider members and
 * SsoMemberInfo contracts, while history, user/group and checkout calls build SQL against the
 * repository tables and run it through the connector. Object changes go through checkout, delete
 * and checkin inside a transaction that is rolled back on any failure, and finished actions are
 * written to the protocol.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Repository.Core.Objects;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Repository.Metadata.Administration;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Deriving from RepositoryBase gives this class the checkout, checkin, delete, selection,
    /// permission and transaction helpers used below, all bound to the repository of the wrapped
    /// access object.
    /// </summary>
    internal class RepositoryAdministration : RepositoryBase, IRepositoryAdmin
    {
        /// <summary>
        /// One static logger is shared by all instances; the checkout administration code below
        /// logs its failures with event ids 3001 to 3005.
        /// </summary>
        private static readonly ILogger Logger = ZalneZa.Log.Logger.GetLogger(typeof(RepositoryAdministration));

        /// <summary>
        /// The concrete access object whose connector, transactions, system user and string lookup
        /// are reused. It is null when the constructor receives an IRepositoryAccess that is not a
        /// RepositoryAccess.
        /// </summary>
        private readonly RepositoryAccess _repositoryAccess;

        /// <summary>
        /// The same argument feeds the base class and the field, so both refer to one access
        /// object. Passing an implementation that is not a RepositoryAccess makes both casts yield
        /// null.
        /// </summary>
        public RepositoryAdministration(IRepositoryAccess repositoryAccess)
            : base(repositoryAccess as RepositoryBase)
        {
            _repositoryAccess = repositoryAccess as RepositoryAccess;
        }

        [LogMethodCall]
        public void InitializeAdmin(ObjectId serviceType, ObjectId serviceInstanceId, ObjectId repositoryId, UserAuthentication internalUserCredentials)
        {
            // Validation happens before the IsInitialized test, so a null or empty id or missing
            // credentials throw even when the admin is already set up.
            ArgumentValidator.IsNotNullOrEmpty("repositoryId", repositoryId);
            ArgumentValidator.IsNotNull("internalUserCredentials", internalUserCredentials);

            // A second call returns here without reconnecting or checking the credentials again.
            if (IsInitialized)
                return;

            // Note: Admin does not have its own connection pool but uses the one of repository access
            if (repositoryId != Registration.Id)
                throw new RepositoryException(GetType(), "Repository administration used to access wrong repository '{0}'.", repositoryId);
            // Uses the id, connector and transaction manager of the access object, so
            // administration work runs on the same connections and transaction bookkeeping as
            // normal repository access.
            InitializeConnection(_repositoryAccess.Registration.Id, _repositoryAccess.Connector, _repositoryAccess.Transactions, false);
            try
            {
                // The system user comes from the access object and is then checked against the
                // supplied internal credentials.
                SystemUser = _repositoryAccess.SystemUser.Clone();
                ValidateSystemUser(internalUserCredentials);
            }
            catch (Exception)
            {
                // Admin failed to initialize, destroy the object
                Destroy();
                // Any failure tears the half-built admin down through Destroy and rethrows the
                // original exception unchanged, leaving the object uninitialized.
                throw;
            }
        }

        public void DestroyAdmin()
        {
            // Public entry point for the same teardown that InitializeAdmin performs on failure.
            Destroy();
        }

        public List<DatabaseInterfaceInfo> GetDatabaseInterfaces()
        {
            // ToList hands the caller a new list, so adding or removing entries does not affect
            // DatabaseInterfaces.
            return DatabaseInterfaces.ToList();
        }

        public void EnableDisableDatabaseInterface(string rawVersion, bool enable)
        {
            // Guards run in this order: current user present, version text non-empty,
            // AdministerCOS permission, repository state. Only then is the connector asked to
            // switch the interface on or off.
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNullOrEmpty("rawVersion", rawVersion);

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);
            CheckState();
            Connector.DatabaseInterfaceAction(rawVersion, enable);
        }

        #region SSO

        public SsoLinkDefinition GetSsoLink()
        {
            // Returns the definition held by the current SSO link, whether or not it has been
            // saved or validated.
            return SsoLink.GetDefinition();
        }

        public void ValidateSsoLink(SsoLinkDefinition link)
        {
            // The two rule checks below sit outside the try block, so they surface with their own
            // messages instead of the generic "not valid" wrapper.
            ArgumentValidator.IsNotNull("link", link);

            // The repository link must be defined
            if (ObjectId.IsNullOrEmpty(link.RepositoryId))
                throw new SsoLinkException(GetType(), "SSO link must be defined as a link to an existing repository registration.");
            // The repository link must not point to the current repository
            if (link.RepositoryId == Registration.Id)
                throw new SsoLinkException(GetType(), "SSO link must not point to repository itself.");

            try
            {
                // Validate link by accessing the remote repository
                var ssoLink = new Core.Connection.SsoLink(_repositoryAccess, false);
                ssoLink.SetDefinition(link);
                // The second argument is passed to CheckSsoRepositoryMode unchanged. The following
                // GetSsoRepository call then contacts the remote repository so that connection
                // problems show up now.
                CheckSsoRepositoryMode(ssoLink, false);
                // Query remote repository to make sure we can connect
                ssoLink.GetSsoRepository("System", "SYSTEM_PASSWORD_PLACEHOLDER");
            }
            catch (Exception ex)
            {
                // Every failure inside the block, from mode checks to connection errors, is
                // rethrown as SsoLinkException with the original as inner exception.
                throw new SsoLinkException(GetType(), ex, "SSO link is not valid.");
            }
        }

        public void SetSsoLink(SsoLinkDefinition link)
        {
            // Unlike ValidateSsoLink, this requires the AdministerSSOLink permission. It also lets
            // a link with an empty repository id through when IsDefined is false, so an undefined
            // link can be stored.
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("link", link);

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerSSOLink);

            // The repository link must be defined
            if (link.IsDefined && ObjectId.IsNullOrEmpty(link.RepositoryId))
                throw new SsoLinkException(GetType(), "SSO link must be defined as a link to an existing repository registration.");
            // The repository link must not point to the current repository
            if (link.RepositoryId == Registration.Id)
                throw new SsoLinkException(GetType(), "SSO link must not point to repository itself.");

            try
            {
                // The definition is applied first and then persisted; no remote connection test is
                // made here.
                SsoLink.SetDefinition(link);
                SsoLink.Save();
            }
            catch (Exception ex)
            {
                // Failures from applying or saving the definition arrive wrapped in
                // SsoLinkException with the cause as inner exception.
                throw new SsoLinkException(GetType(), ex, "SSO link is not valid.");
            }
        }

        /// <summary>
        /// Registers a new SSO provider
        /// </summary>
        public SsoProviderDescriptor RegisterSsoProvider(ObjectId providerId)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

            // Runs outside any transaction, after the AdministerSSO permission and state checks.
            // The provider id must belong to a known definition before anything is registered.
            EnsureNotInTransaction();
            AssurePermission(RepositoryUserContext.UserDescriptor, SsoPermission.AdministerSSO);
            CheckState();

            SsoProviderDefinition providerDefinition = EnsureKnownProvider(providerId);

            // Adds the provider to the registered set and returns the live provider used for the
            // next step.
            SsoProvider provider = SsoProviders.Add(providerDefinition);

            var ts = new TransferSsoObjects(this);
            // Registers the authorization object types that belong to the new provider, so its
            // users and groups can later be represented as authorization objects.
            ts.RegisterAuthObjTypes(provider);

            // The caller receives the descriptor of the newly registered provider rather than the
            // provider itself.
            return provider.GetDescriptor();
        }

        /// <summary>
        /// Unregisters a SSO provider
        /// </summary>
        public void UnregisterSsoProvider(ObjectId providerId)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

            EnsureNotInTransaction();
            AssurePermission(RepositoryUserContext.UserDescriptor, SsoPermission.AdministerSSO);
            CheckState();

            // Throws if the id has no known definition or the provider is not registered, so
            // removal is only attempted for providers that exist.
            SsoProvider provider = EnsureProvider(providerId);

            SsoProviders.Remove(provider);
        }

        /// <summary>
        /// Gets the properties for a provider that needs to be known to save its configuration.
        /// </summary>
        /// <param name="providerId">SSO provider</param>
        /// <returns>List of settings</returns>
        public List<SsoSettingDescriptor> GetSsoConfigurationProperties(ObjectId providerId)
        {
            ArgumentValidator.IsNotNull("providerId", providerId);

            var ssoProvider = EnsureProvider(providerId);
            // Each tuple holds a property name and its .NET type. A property ("Server",
            // typeof(string)) becomes a descriptor with Name "Server", Type "System.String" and
            // the full name of the assembly defining that type.
            var properties = ssoProvider.Provider.GetConfigurationProperties();
            return properties.Select(p => new SsoSettingDescriptor()
            {
                Type = p.Item2.FullName,
                Assembly = p.Item2.Assembly.GetName().FullName,
                Name = p.Item1
            }).ToList();
        }

        /// <summary>
        /// Gets the configuration for the specified provider.
        /// </summary>
        /// <param name="providerId">SSO provider type</param>
        /// <returns>List of key/value pairs for the configuration</returns>
        public List<Tuple<string, string>> GetSsoConfiguration(ObjectId providerId)
        {
            ArgumentValidator.IsNotNull("providerId", providerId);

            var ssoProvider = EnsureProvider(providerId);
            // Returns the provider's own current key/value list unchanged.
            return ssoProvider.Provider.GetConfiguration();
        }

        /// <summary>
        /// Validates the configuration for the specified provider.
        /// </summary>
        /// <param name="providerId">SSO provider type</param>
        /// <param name="values">List of key/value pairs for the configuration</param>
        /// <returns>List of key/value pairs for the revalidated configuration</returns>
        public List<Tuple<string, string>> ValidateSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values)
        {
            ArgumentValidator.IsNotNull("providerId", providerId);
            ArgumentValidator.IsNotNull("values", values);

            var ssoProvider = EnsureProvider(providerId);
            // The provider checks the supplied values and returns its revalidated list; nothing is
            // persisted here.
            return ssoProvider.Provider.ValidateConfiguration(values);
        }

        /// <summary>
        /// Saves the configuration for the specified provider.
        /// </summary>
        /// <param name="providerId">SSO provider type</param>
        /// <param name="values">List of key/value pairs for the configuration</param>
        public void SaveSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values)
        {
            ArgumentValidator.IsNotNull("providerId", providerId);
            ArgumentValidator.IsNotNull("values", values);

            var ssoProvider = EnsureProvider(providerId);
            // Saving goes through the SsoProvider wrapper, not the inner Provider that validates
            // and reads the configuration.
            ssoProvider.SaveConfiguration(values);
        }

        /// <summary>
        /// Returns the logon user.
        /// </summary>
        public SsoMemberInfo GetSsoCurrentUser(ObjectId providerId)
        {
            ArgumentValidator.IsNotNull("providerId", providerId);

            var ssoProvider = EnsureProvider(providerId);

            // Only providers that report SupportsCurrentUser are asked; all others yield null at
            // once.
            if (ssoProvider.Provider.SupportsCurrentUser)
            {
                try
                {
                    // Passing null for all three arguments asks the provider to authenticate
                    // whoever is logged on. A null result or any exception falls through to the
                    // null return.
                    SsoAuthentication ssoAuth = ssoProvider.Provider.AuthenticateUser(null, null, null);
                    if (ssoAuth != null)
                        return Convert(ssoAuth.User);
                }
                catch
                {
                    // No logon user found
                }
            }
            // Null is the single outcome for "unsupported", "no authentication" and
            // "authentication failed".
            return null;
        }

        /// <summary>
        /// Validate if user or group belongs to provider
        /// </summary>
        public bool ValidateSsoMember(SsoMemberInfo member)
        {
            ArgumentValidator.IsNotNull("member", member);

            // The member's ProviderType picks the provider. The contract is converted to an
            // SsoUser or SsoGroup before the provider decides membership.
            var ssoProvider = EnsureProvider(member.ProviderType);
            return ssoProvider.Provider.ValidateMember(Convert(member));
        }

        /// <summary>
        /// The contexts the provider can search for at the provider, e.g trees in LDAP, machines in local OS, domains in network windows
        /// </summary>
        public List<string> GetSsoContexts(ObjectId providerId)
        {
            ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

            var ssoProvider = EnsureProvider(providerId);
            // Contexts are copied into a list; the provider defines what a context is.
            return ssoProvider.Provider.GetContexts().ToList();
        }

        /// <summary>
        /// Query the sso provider for all users in the context
        /// </summary>
        public List<SsoMemberInfo> GetSsoUsers(ObjectId providerId, string context)
        {
            ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

            var ssoProvider = EnsureProvider(providerId);
            // Select(Convert) uses the SsoMember overload, turning each provider member into a
            // contract that carries the provider type id and a user/group flag.
            return ssoProvider.Provider.GetUsers(context).Select(Convert).ToList();
        }

        /// <summary>
        /// Query the sso provider for all groups in the context.
        /// </summary>
        public List<SsoMemberInfo> GetSsoGroups(ObjectId providerId, string context)
        {
            ArgumentValidator.IsNotNullOrEmpty("providerId", providerId);

            var ssoProvider = EnsureProvider(providerId);
            return ssoProvider.Provider.GetGroups(context).Select(Convert).ToList();
        }

        /// <summary>
        /// Query the sso provider for all groups a user belongs to
        /// </summary>
        public List<SsoMemberInfo> GetSsoUserGroups(SsoMemberInfo user)
        {
            ArgumentValidator.IsNotNull("user", user);

            var ssoProvider = EnsureProvider(user.ProviderType);
            // The `as SsoUser` cast yields null when the contract's IsUser flag is false, so a
            // user contract is expected here. GetSsoGroupMembers likewise expects a group.
            return ssoProvider.Provider.GetUserGroups(Convert(user) as SsoUser).Select(Convert).ToList();
        }

        /// <summary>
        /// Query the sso provider for all members of a group
        /// </summary>
        public List<SsoMemberInfo> GetSsoGroupMembers(SsoMemberInfo group)
        {
            ArgumentValidator.IsNotNull("group", group);

            var ssoProvider = EnsureProvider(group.ProviderType);
            return ssoProvider.Provider.GetGroupMembers(Convert(group) as SsoGroup).Select(Convert).ToList();
        }

        /// <summary>
        /// Query the sso provider for all users or groups 
        /// </summary>
        public List<SsoMemberInfo> SearchSsoMembers(string context, SsoMemberInfo example, bool searchUsersAndGroups)
        {
            ArgumentValidator.IsNotNull("example", example);

            var ssoProvider = EnsureProvider(example.ProviderType);
            // The example contract is converted to a provider member and used as the search
            // template. The results are converted back, with users and groups both possible when
            // searchUsersAndGroups is set.
            return ssoProvider.Provider.SearchMembers(context, Convert(example), searchUsersAndGroups).Select(Convert).ToList();
        }

        /// <summary>
        /// Create the missing authorization objects for all the manual SSO users and groups.
        /// </summary>
        public List<ObjectNotification> TransferAuthenticationObjectsToAuthorizationObjects()
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            // Manual users and groups without an authorization object are transferred in one pass;
            // the returned notifications describe the objects that were changed.
            CheckState();

            var ts = new TransferSsoObjects(this);
            return ts.Transfer();
        }

        /// <summary>
        /// Create the authorization object for a specific manual SSO member.
        /// </summary>
        /// <param name="ssoMemberIdentifier">the identifier of a manual user or group</param>
        /// <param name="objectType">manual user or group</param>
        /// <returns>Saved object</returns>
        public List<ObjectNotification> TransferSsoMemberAuthenticationObjectToAuthorizationObject(string ssoMemberIdentifier, ObjectDescriptor objectType)
        {
            // Transfers a single manual member, identified by its identifier and its user or group
            // object type.
            CheckState();

            var ts = new TransferSsoObjects(this);
            return ts.Transfer(ssoMemberIdentifier, objectType);
        }

        /// <summary>
        /// Create and update all the existing authorization objects of type SSO with the data stored in the sso repository.
        /// </summary>
        public List<ObjectNotification> SynchronizeAuthorizationObjectsWithSso()
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            CheckState();

            var ts = new TransferSsoObjects(this);
            // Creates and updates SSO-typed authorization objects from the SSO repository data;
            // notifications come back the same way as for the transfers.
            return ts.Synchronize();
        }

        #endregion

        #region Object History

        public List<ObjectHistoryInfo> GetObjectHistory(ObjectDescriptor onlyForObjectType, bool withStatistic, DateTime beforeDate)
        {
            // Lists one row per object type whose table has a history table name for the current
            // database version and a subsystem. HISTORY is 'true' when UseHistory is '1', the
            // value EnableDisableHistory writes. The type name filter is added only when
            // onlyForObjectType is given, with quotes escaped.
            string sql =
                "select sObjType.Name OBJECTTYPE, (case sObjType.UseHistory when '1' then 'true' else 'false' end) HISTORY, sTable.NameH TABLENAME " +
                "from sTable #NOLOCKHINT# " +
                "join sObjTypeTable #NOLOCKHINT# on (sObjTypeTable.IDTable = sTable.IDTable) " +
                "join sObjType #NOLOCKHINT# on (sObjType.IDObjType = sObjTypeTable.IDObjType) " +
                "join sVerObjType #NOLOCKHINT# on (sVerObjType.IDObjType = sObjType.IDObjType) " +
                "join sVersion #NOLOCKHINT# on (sVersion.IDVersion = sVerObjType.IDVersion)" +
                "where (sTable.NameH is not NULL) " +
                  (onlyForObjectType != null ? "and (sObjType.Name='" + EscapeSqlLiteral(onlyForObjectType.MetadataType) + "')" : string.Empty) +
                "and (sVersion.Version='" + RepositoryDefinition.DatabaseVersion.DbVersion + "') " +
                "and (sObjType.IDSubsystem is not null)" +
                "order by OBJECTTYPE";

            CheckState();

            var result = new List<ObjectHistoryInfo>();
            // CheckState runs after the SQL text is built but before it is executed.
            DataTable objectHistoryTable = Connector.RunSql(sql);

            foreach (DataRow row in objectHistoryTable.Rows)
            {
                string tableName = row["TABLENAME"].ToString();
                // Counts stay at -1 when statistics are not requested, which tells callers apart
                // from a real count of zero.
                int countAll = -1;
                int countBeforeDate = -1;

                if (withStatistic)
                {
                    // The first count uses the current time as cutoff, giving all history rows.
                    // The second gives only rows before beforeDate; for example 120 and 30 mean 90
                    // rows are newer than the date.
                    countAll = Connector.SelectHistory(tableName, DateTime.Now);
                    countBeforeDate = Connector.SelectHistory(tableName, beforeDate);
                }
                // The type name serves as both parts of the descriptor, matching how descriptors
                // are built from names elsewhere in this class.
                result.Add(new ObjectHistoryInfo(new ObjectDescriptor(row["OBJECTTYPE"].ToString(), row["OBJECTTYPE"].ToString()),
                    DataConversion.ToBoolean(row["HISTORY"]), countAll, countBeforeDate));
            }
            return result;
        }
        /// <summary>
        /// Enables or disables the history collection for the given obect type.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="enable">if true, enables the collection, otherwise disables the collection</param>
        public void EnableDisableHistory(ObjectDescriptor objectType, bool enable)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectType", objectType);

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);
            CheckState();

            // Writes '1' or '0' into UseHistory for the named type, with quotes in the name
            // doubled. An unknown name updates no row and still gets a protocol entry.
            string sql = string.Format("UPDATE sObjType SET UseHistory='{0}' WHERE ( Name='{1}')", enable ? 1 : 0, EscapeSqlLiteral(objectType.MetadataType));
            Connector.RunSqlVoid(sql);

            // The verb is chosen before formatting, giving for example "Enable history for object
            // type 'X'." in the history protocol group.
            string protocolMessage = (enable ? "Enable" : "Disable") + " history for object type '{0}'.";
            ProtocolAction(ProtocolGroup.History, protocolMessage, objectType.MetadataType);
        }

        /// <summary>
        /// Deletes all history date of the given Object type before the given date in "RepositoryUserContext.UserDescriptor.Id" from the repository
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="beforeDate"></param>
        public void DropHistory(ObjectDescriptor objectType, DateTime beforeDate)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("objectType", objectType);

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);
            CheckState();

            // Finds the history table name through the object type to table link.
            string sql = string.Format("select t.NameH from sObjType o, sObjTypeTable ot, sTable t where o.Name = '{0}' and ot.IDObjType = o.IDObjType and t.IDTable = ot.IDTable", EscapeSqlLiteral(objectType.MetadataType));
            DataTable tableHistory = Connector.RunSql(sql);

            // Only exactly one matching table leads to deletion. Zero or several rows do nothing
            // silently, and nothing is written to the protocol.
            if (tableHistory.Rows.Count == 1)
            {
                string tableName = DataConversion.ToString(tableHistory.Rows[0][0]);
                // The connector deletes rows older than beforeDate and receives the current user's
                // id. The protocol then records the date in invariant culture, so the entry does
                // not depend on the server locale.
                Connector.DropHistory(tableName, beforeDate, RepositoryUserContext.UserDescriptor.Id);
                ProtocolAction(ProtocolGroup.History, "Delete history data for object type '{0}' before date '{1}'.", 
                    objectType.MetadataType, beforeDate.ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion

        #region User and Group Management

        /// <summary>
        /// Get user or group objects that are in the wrong SSO type.
        /// </summary>
        /// <returns>List of objects</returns>
        public List<ObsoleteUserOrGroupInfo> GetObsoleteUsersAndGroups()
        {
            try
            {
                // Three-part union. Groups (auth type Type=2) and users (Type=1) whose SSOType has
                // no entry in oCustomSSO, plus authorization objects whose type does not belong to
                // such an SSO type. The Basic manual user and group types are excluded through the
                // two format placeholders.
                const string sql =
                    "select IDNTGroup as ObjectID, g.Name as Name, g.Description, g.SID as Identifier, t.Name as SSOTypeName, t.IDAuthObjType as SSOTypeId, 'SsoCustomGroup' as ObjectTypeName\r\n" +
                    "                    from oNTGroup g #NOLOCKHINT#, cAuthObjType t #NOLOCKHINT#\r\n" +
                    "                        where g.SSOType not in (select distinct SSOType from oCustomSSO)\r\n" +
                    "                        and g.SSOType=t.SSOType\r\n" +
                    "                        and t.Type=2\r\n" +
                    "                    union\r\n" +
                    "                    select IDNTUser as ObjectID, u.Name as Name, u.Description, u.SID as Identifier, t.Name as SSOTypeName, t.IDAuthObjType as SSOTypeId, 'SsoCustomUser' as ObjectTypeName\r\n" +
                    "                    from oNTUser u #NOLOCKHINT#, cAuthObjType t #NOLOCKHINT#\r\n" +
                    "                        where u.SSOType not in (select distinct SSOType from oCustomSSO)\r\n" +
                    "                        and u.SSOType=t.SSOType\r\n" +
                    "                        and t.Type=1\r\n" +
                    "                        --and u.SID not in (select Identifier from cAuthObj)\r\n" +
                    "                    union\r\n" +
                    "                    select IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Name as SSOTypeName, t.IDAuthObjType as SSOTypeId, 'AuthorizationObject' as ObjectTypeName\r\n" +
                    "                    from cAuthObj ao #NOLOCKHINT#, cAuthObjType t #NOLOCKHINT#\r\n" +
                    "                        where ao.IDAuthObjType not in (\r\n" +
                    "                            select IDAuthObjType from cAuthObjType #NOLOCKHINT#\r\n" +
                    "                                where SSOType in (select distinct SSOType from oCustomSSO #NOLOCKHINT#)\r\n" +
                    "                        )\r\n" +
                    "                        and ao.IDAuthObjType <> '{0}' -- ManualUser\r\n" +
                    "                        and ao.IDAuthObjType <> '{1}' -- ManualGroup\r\n" +
                    "                        and t.IDAuthObjType=ao.IDAuthObjType\r\n" +
                    "                    order by Name";
                var objects = new List<ObsoleteUserOrGroupInfo>();
                // String.Format fills {0} and {1} with the Basic user and group type ids. The SQL
                // has no other braces, so formatting leaves the rest unchanged.
                foreach (DataRow row in Connector.RunSql(String.Format(sql, SsoProviderDefinitions.Basic.UserTypeId, SsoProviderDefinitions.Basic.GroupTypeId)).Rows)
                {
                    // ObjectTypeName is one of the literal names from the query (SsoCustomGroup,
                    // SsoCustomUser, AuthorizationObject) and becomes the descriptor that
                    // DeleteObsoleteUserOrGroup later acts on.
                    var typeName = DataConversion.ToString(row["ObjectTypeName"]);
                    var obj = new ObsoleteUserOrGroupInfo
                    {
                        Id = DataConversion.ToObjectId(row["ObjectID"]),
                        Identifier = DataConversion.ToString(row["Identifier"]),
                        Name = DataConversion.ToString(row["Name"]),
                        Description = DataConversion.ToString(row["Description"]),
                        ObjectType = new ObjectDescriptor(typeName, typeName),
                        SsoType = DataConversion.ToString(row["SSOTypeName"])
                    };
                    objects.Add(obj);
                }
                return objects;
            }
            catch (CommonException)
            {
                // Exceptions already of the common family pass through as they are; anything else
                // is wrapped in a RepositoryException with this message.
                throw;
            }
            catch (Exception ex)
            {
                throw new RepositoryException(GetType(), ex, "Error retrieving obsolete users/groups.");
            }
        }

        public List<ObjectNotification> DeleteObsoleteUserOrGroup(ObsoleteUserOrGroupInfo userOrGroup)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("userOrGroup", userOrGroup);

            // State, no open transaction and AdministerCOS are checked before anything changes, so
            // a failed guard leaves no transaction to roll back.
            CheckState();
            EnsureNotInTransaction();
            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);

            ObjectId transactionId = null;
            var notifications = new List<ObjectNotification>();

            try
            {
                var descriptors = new List<ObjectDescriptor>();
                descriptors.Add(userOrGroup.ObjectType);
                // The transaction covers only the entry's own object type, taken from ObjectType
                // as set by GetObsoleteUsersAndGroups.
                transactionId = Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor, descriptors.ToArray());

                // Checkout, delete and checkin run recursively in that fixed order; each adds one
                // notification, so the list always holds three entries in operation order when it
                // succeeds.
                List<OperationResult> checkoutResults = Checkout(userOrGroup.ObjectType, userOrGroup.Id, true);
                notifications.Add(CreateStateChangeNotification(checkoutResults, StatusChangeOperation.Delete, true));

                var deleteResults = Delete(userOrGroup.ObjectType, userOrGroup.Id, true);
                notifications.Add(CreateStateChangeNotification(deleteResults, StatusChangeOperation.Deleting, true));

                var checkinResults = Checkin(userOrGroup.ObjectType, userOrGroup.Id, true,
                    "Deletion of obsolete users and groups");
                notifications.Add(CreateStateChangeNotification(checkinResults, StatusChangeOperation.Checkin, true));

                // The protocol entry is written only after a successful commit, so a rolled-back
                // deletion leaves no protocol trace.
                Transactions.CommitTransaction(transactionId);

                ProtocolAction(ProtocolGroup.AuthenticationAuthorization, "Delete obsolete user/group '{0}' <{1}> of type {2}.",
                    userOrGroup.Name, userOrGroup.Id, userOrGroup.ObjectType);

                return notifications;
            }
            catch (CommonException)
            {
                // transactionId stays null until BeginTransaction returns, so a failure while
                // starting the transaction skips the rollback.
                if (transactionId != null)
                    Transactions.RollbackTransaction(transactionId);
                throw;
            }
            catch (Exception ex)
            {
                if (transactionId != null)
                    Transactions.RollbackTransaction(transactionId);
                throw new RepositoryException(GetType(), ex, "Error deleting obsolete user/group {0} ({1})", userOrGroup.Name, userOrGroup.Id);
            }
        }

        public List<AuthorizationObjectInfo> GetUserAndGroupAuthorizationObjects()
        {
            // Lists every authorization object except the System and internal defaults. The left
            // join keeps objects without a matching type. DirectRegistration is '1' when the
            // identifier appears as a SID in the user or group tables, or the object has one of
            // the two fixed type ids.
            var sql = string.Format("select ao.IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Type as ObjectType, t.SSOType, t.Name as SsoName,\r\n" +
                "                           case\r\n" +
                "                               when ao.Identifier in (select SID from oNTUser {0}) or ao.IDAuthObjType = 'CBDF3849-24F6-4162-A1CF-40820E174BFA'\r\n" +
                "                                   then '1'\r\n" +
                "                               when ao.Identifier in (select SID from oNTGroup {0}) or ao.IDAuthObjType = '57E2F1AA-9E96-46B4-9E11-C437711F1A98'\r\n" +
                "                                   then '1'\r\n" +
                "                               else '0'\r\n" +
                "                           end as DirectRegistration\r\n" +
                "                           from cAuthObj ao {0} left join cAuthObjType t {0} on t.IDAuthObjType=ao.IDAuthObjType\r\n" +
                "                           where ao.IDAuthObj != '{1}' and ao.IDAuthObj != '{2}'\r\n" +
                "                           order by Name", "#NOLOCKHINT#", DefaultAuthorizationObjectID.System,
                     DefaultAuthorizationObjectID.AleaInternal);
            var objects = new List<AuthorizationObjectInfo>();

            foreach (DataRow row in Connector.RunSql(sql).Rows)
            {
                var obj = new AuthorizationObjectInfo();
                obj.ObjectId = DataConversion.ToObjectId(row["ObjectID"]);
                obj.Name = row["Name"].ToString();
                obj.Description = row["Description"].ToString();
                obj.Identifier = row["Identifier"].ToString();
                obj.SsoTypeId = DataConversion.ToObjectId(row["SSOType"]);

                // SSO name, user flag and direct registration are read only when the row has an
                // SSO type. Rows from the left join without one keep the defaults of
                // AuthorizationObjectInfo for these fields.
                if (obj.SsoTypeId != null)
                {
                    obj.SsoTypeName = row["SsoName"].ToString();
                    // ObjectType is the auth type's Type column; 1 marks a user, matching the
                    // Type=1 user rows in the obsolete-objects query.
                    obj.IsUser = System.Convert.ToInt32(row["ObjectType"]) == 1;
                    obj.DirectRegistration = DataConversion.ToBoolean(row["DirectRegistration"]);
                }

                // A known provider definition replaces the database SSO name with its display
                // name.
                var def = SsoProviderDefinitions.Get(obj.SsoTypeId);
                if (def != null)
                    obj.SsoTypeName = def.Type.DisplayName;

                objects.Add(obj);
            }

            return objects;
        }

        public AuthorizationObjectInfo GetUserOrGroupAuthorizationObject(string userOrGroupName)
        {
            // Same columns and DirectRegistration rule as the list query, but with an inner join
            // and a filter on the escaped name. Objects without a type row are therefore not found
            // here.
            var sql = string.Format("select ao.IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Type as ObjectType, t.SSOType, t.Name as SsoName,\r\n" +
                "                           case\r\n" +
                "                               when ao.Identifier in (select SID from oNTUser {0}) or ao.IDAuthObjType = 'CBDF3849-24F6-4162-A1CF-40820E174BFA'\r\n" +
                "                                   then '1'\r\n" +
                "                               when ao.Identifier in (select SID from oNTGroup {0}) or ao.IDAuthObjType = '57E2F1AA-9E96-46B4-9E11-C437711F1A98'\r\n" +
                "                                   then '1'\r\n" +
                "                               else '0'\r\n" +
                "                           end as DirectRegistration\r\n" +
                "                           from cAuthObj ao {0}, cAuthObjType t {0}\r\n" +
                "                           where t.IDAuthObjType=ao.IDAuthObjType and ao.IDAuthObj != '{1}' and ao.IDAuthObj != '{2}' and ao.Name = '{3}'", "#NOLOCKHINT#",
                     DefaultAuthorizationObjectID.System, DefaultAuthorizationObjectID.AleaInternal, EscapeSqlLiteral(userOrGroupName));

            AuthorizationObjectInfo obj;
            using (var userOrGroup = Connector.RunSql(sql))
            {
                // Exactly one row is required; no match or several objects with the same name both
                // give null.
                if (userOrGroup.Rows.Count == 1)
                {
                    var row = userOrGroup.Rows[0];
                    obj = new AuthorizationObjectInfo
                    {
                        ObjectId = DataConversion.ToObjectId(row["ObjectID"]),
                        SsoTypeId = DataConversion.ToObjectId(row["SSOType"]),
                        SsoTypeName = row["SsoName"].ToString(),
                        IsUser = System.Convert.ToInt32(row["ObjectType"]) == 1,
                        Name = row["Name"].ToString(),
                        Description = row["Description"].ToString(),
                        Identifier = row["Identifier"].ToString(),
                        DirectRegistration = DataConversion.ToBoolean(row["DirectRegistration"])
                    };
                    // When the row has no SSO type, the Basic provider's type id is used to look
                    // up the display name.
                    var def = SsoProviderDefinitions.Get(obj.SsoTypeId ?? SsoProviderDefinitions.Basic.Type.Id);
                    if (def != null)
                        obj.SsoTypeName = def.Type.DisplayName;
                }
                else
                    obj = null;
            }

            return obj;
        }

        public List<ObjectNotification> DeleteUserOrGroupAuthorizationObject(AuthorizationObjectInfo userAuthorizationObject, UserSpecificObjects userObjects)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("userAuthorizationObject", userAuthorizationObject);

            CheckState();

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);

            EnsureNotInTransaction();
            ObjectId transactionId = null;
            var notifications = new List<ObjectNotification>();
            try
            {
                // The User flag takes precedence: with it set, only the authorization object
                // itself is deleted recursively, and the other flags are not consulted.
                if (userObjects.HasFlag(UserSpecificObjects.User))
                {
                    // The transaction is scoped to the authorization object type, the single type
                    // changed in this branch.
                    transactionId = Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor, ObjectDescriptors.AuthorizationObject.ObjectType);

                    List<OperationResult> checkoutResults = Checkout(ObjectDescriptors.AuthorizationObject.ObjectType, userAuthorizationObject.ObjectId, true);
                    notifications.Add(CreateStateChangeNotification(checkoutResults, StatusChangeOperation.Delete, true));

                    var deleteResults = Delete(ObjectDescriptors.AuthorizationObject.ObjectType, userAuthorizationObject.ObjectId, true);
                    notifications.Add(CreateStateChangeNotification(deleteResults, StatusChangeOperation.Deleting, true));

                    var checkinResults = Checkin(ObjectDescriptors.AuthorizationObject.ObjectType, userAuthorizationObject.ObjectId, true, "User/group authorization object deleted recursively by administrator");
                    notifications.Add(CreateStateChangeNotification(checkinResults, StatusChangeOperation.Checkin, true));

                    Transactions.CommitTransaction(transactionId);
                }
                else
                {
                    // Each set flag adds a pair of object type and filter. The filter compares
                    // that type's link property with the authorization object id as text. For
                    // example, ModelRolesOfUser | UserSpecificSettings yields two selections.
                    var delete = new List<Tuple<ObjectDescriptor, SelectionSettings>>();

                    if (userObjects.HasFlag(UserSpecificObjects.ObjectAccessRolesOfUser))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.AuthorizationObjectRepositoryRole.ObjectType, new SelectionSettings(ObjectDescriptors.AuthorizationObjectRepositoryRole.IDAuthorizationObjectProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.ModelRolesOfUser))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ModelRoleAuthorizationObject.ObjectType, new SelectionSettings(ObjectDescriptors.ModelRoleAuthorizationObject.IDAuthorizationObjectProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.PreferredModelRolesOfUser))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.PreferredModelRoleAuthorizationObject.ObjectType, new SelectionSettings(ObjectDescriptors.PreferredModelRoleAuthorizationObject.IDAuthorizationObjectProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificSettings))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ProjectOrModelUserSetting.ObjectType, new SelectionSettings(ObjectDescriptors.ProjectOrModelUserSetting.IDAuthorizationObjectProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificVariableValues))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ProjectVariableValue.ObjectType, new SelectionSettings(ObjectDescriptors.ProjectVariableValue.IDUserProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificDataSourcesOfQueries))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ProjectDataSourceSetting.ObjectType, new SelectionSettings(ObjectDescriptors.ProjectDataSourceSetting.IDRoleOrAuthorizationProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificDataSourcesOfEments))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ProjectContentConnectionSetting.ObjectType, new SelectionSettings(ObjectDescriptors.ProjectContentConnectionSetting.IDRoleOrAuthorizationProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificPermissionsOfObjects))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ReportingObjectUserPermission.ObjectType, new SelectionSettings(ObjectDescriptors.ReportingObjectUserPermission.IDAuthorizationObjectProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificSettingsOfWyxOutput))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ReportingObjectUserSetting.ObjectType, new SelectionSettings(ObjectDescriptors.ReportingObjectUserSetting.IDAuthorizationUserProperty, userAuthorizationObject.ObjectId.ToString())));

                    if (userObjects.HasFlag(UserSpecificObjects.UserSpecificVariableValuesOfWyxOutput))
                        delete.Add(new Tuple<ObjectDescriptor, SelectionSettings>
                            (ObjectDescriptors.ReportingReportVariableValue.ObjectType, new SelectionSettings(ObjectDescriptors.ReportingReportVariableValue.IDRoleOrAuthorizationProperty, userAuthorizationObject.ObjectId.ToString())));

                    // Select all the user specific objects for deleting
                    var ids = new List<Tuple<ObjectDescriptor, ObjectId>>();
                    // Selection runs before the transaction starts and reads only header entries,
                    // taking the id at IdProperty.Index from each row. A null result adds nothing.
                    foreach (var selector in delete)
                    {
                        var result = SelectObjects(selector.Item1,
                            selector.Item2, DataLoadingType.Header,
                            DataReturnType.Entries);
                        if (result != null)
                            ids.AddRange(result.Select(r => new Tuple<ObjectDescriptor, ObjectId>(selector.Item1,
                                    DataConversion.ToObjectId(r[ObjectDescriptors.IdProperty.Index]))));
                    }

                    // This transaction is opened without object types, unlike the one in the User
                    // branch. Every selected object then gets checkout, delete and checkin, adding
                    // three notifications per object.
                    transactionId = Transactions.BeginTransaction(RepositoryUserContext.UserDescriptor);
                    foreach (var objId in ids)
                    {
                        var checkout = Checkout(objId.Item1, objId.Item2, true);
                        notifications.Add(CreateStateChangeNotification(checkout, StatusChangeOperation.Delete, true));

                        var delete2 = Delete(objId.Item1, objId.Item2, true);
                        notifications.Add(CreateStateChangeNotification(delete2, StatusChangeOperation.Deleting, true));

                        var checkin = Checkin(objId.Item1, objId.Item2, true, "User/group specific setting deleted by administrator");
                        notifications.Add(CreateStateChangeNotification(checkin, StatusChangeOperation.Checkin, true));
                    }

                    // With no flags matched, the transaction is opened and committed empty, and
                    // the protocol entry below is still written.
                    Transactions.CommitTransaction(transactionId);
                }

                // Written for both branches after their commits succeed, so it marks a completed
                // deletion.
                ProtocolAction(ProtocolGroup.AuthenticationAuthorization, "Delete specific data for user/group '{0}' <{1}>", userAuthorizationObject.Name,
                userAuthorizationObject.ObjectId);
                return notifications;
            }
            catch (CommonException)
            {
                if (transactionId != null)
                    Transactions.RollbackTransaction(transactionId);
                throw;
            }
            catch (Exception ex)
            {
                if (transactionId != null)
                    Transactions.RollbackTransaction(transactionId);
                throw new RepositoryException(GetType(), ex, "Error deleting user/group {0} ({1}) and its data ({2})", userAuthorizationObject.Name, userAuthorizationObject.ObjectId, userObjects);
            }
        }

        #endregion

        #region Check-Out/Check-In Management

        public List<CheckedOutObjectInfo> GetCheckedOutObjects(bool sortByUser)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            var sb = new StringBuilder();
            // The first query maps each checkout to the authorization object of its user. The user
            // name must equal the object's identifier ignoring case, or the user id must equal the
            // object id.
            sb.AppendLine("select sCheckout.IDObject Id, sCheckout.IDUser as UserId, cAuthObj.Name UserName, sCheckout.IDObjType as TypeId, sObjType.Name TypeName");
            sb.AppendFormat("from sCheckout {0}, cAuthObjUser {0}, cAuthObj {0}, sObjType {0}, cUser {0} ", "#NOLOCKHINT#");
            sb.AppendLine(
                "where (sCheckout.IDUser=cAuthObjUser.IDUser) and   (cAuthObjUser.IDAuthObj=cAuthObj.IDAuthObj) and (cAuthObjUser.IDUser=cUser.IDUser) and (Upper(cUser.Name)=Upper(cAuthObj.Identifier) or cUser.IDUser=cAuthObj.IDAuthObj) ");

            sb.AppendLine("and (sCheckout.IDObjType=sObjType.IDObjType)");

            // Administrators see everything. Other users get a filter on their own authorization
            // object id and no union part.
            var isRepositoryAdmin = Connector.HasPermission(
                RepositoryPermission.AdministerCOS,
                RepositoryUserContext.UserDescriptor.Id);
            if (!isRepositoryAdmin)
            {
                sb.AppendFormat("and (cAuthObj.IDAuthObj='{0}')",
                                RepositoryUserContext.UserDescriptor.Id);
            }
            else
            {
                // The union adds checkouts by users that have no mapped authorization object,
                // naming them with the cUser name, so no checkout is hidden from an administrator.
                sb.AppendLine("union ");
                sb.AppendLine("select sCheckout.IDObject Id, sCheckout.IDUser UserId, cUser.Name UserName, sCheckout.IDObjType TypeId, sObjType.Name TypeName");
                sb.AppendFormat("from sCheckout {0}, sObjType {0}, cUser {0} ", "#NOLOCKHINT#");
                sb.AppendFormat("where (sCheckout.IDUser not in ( select distinct cAuthObjUser.IDUser from cAuthObjUser {0},cAuthObj {0},cUser {0} where (cAuthObjUser.IDAuthObj=cAuthObj.IDAuthObj) and   (cAuthObjUser.IDUser=cUser.IDUser) and (Upper(cUser.Name)=Upper(cAuthObj.Identifier) or cUser.IDUser=cAuthObj.IDAuthObj) )) and (sCheckout.IDUser =cUser.IDUser) and  (sCheckout.IDObjType=sObjType.IDObjType) ", "#NOLOCKHINT#");
            }

            // Both orders use the ids, not names, for example UserId then TypeId when sorting by
            // user.
            if (sortByUser)
            {
                sb.AppendLine(" order by UserId, TypeId");
            }
            else
            {
                sb.AppendLine(" order by TypeId, UserId");
            }

            var objects = new List<CheckedOutObjectInfo>();
            try
            {
                var rawObjects = Connector.RunSql(sb.ToString());
                foreach (DataRow raw in rawObjects.Rows)
                {
                    var typeName = DataConversion.ToString(raw["TypeName"]);
                    var info = new CheckedOutObjectInfo
                    {
                        Id = DataConversion.ToObjectId(raw["Id"]),
                        UserId = DataConversion.ToObjectId(raw["UserId"]),
                        UserName = DataConversion.ToString(raw["UserName"]),
                        ObjectTypeId = DataConversion.ToObjectId(raw["TypeId"]),
                        ObjectType = new ObjectDescriptor(typeName, typeName),
                        UserObject = false
                    };
                    // Until UpdateInternalData resolves a real name, the type name stands in as
                    // the display name.
                    info.Name = info.ObjectType.MetadataType;
                    objects.Add(info);
                }
            }
            catch (Exception ex)
            {
                // Query failures are logged with event id 3002 and rethrown; only the later
                // enrichment step swallows errors.
                Logger.Error(3002, ex, "Failed to retrieve checked out objects.");
                throw;
            }

            // An empty result skips enrichment and the cleanup that follows.
            if (objects.Count == 0)
                return objects;

            try
            {
                // If enrichment throws (ToDictionary inside it also throws when an id appears
                // twice), the catch below returns the list as first read, with type names as
                // names.
                objects = UpdateInternalData(RepositoryUserContext.UserDescriptor, objects);

                // After UpdateInternalData() the CheckedOutObjectInfo Status will show if there are objects that are already deleted.
                // Delete objects from schema, only for normal objects (Status = 0)
                foreach (var data in objects.Where(o => o.Status == 0).ToList())
                {
                    try
                    {
                        // Entries with Status 0 are removed from sCheckout and from the returned
                        // list. A failed delete is logged with event id 3001 and the entry stays.
                        Connector.RunSqlVoid(string.Format("delete from sCheckout where IDObject='{0}'", data.Id));
                        objects.Remove(data);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(3001, ex, "Failed to delete invalid checked out object with id {0}.", data.Id);
                    }
                }

            }
            catch (Exception)
            {
                // No data can be retrieved by object ids
                // Ignore checked out objects
            }

            return objects;
        }

        public List<OperationResult> CommitObjects(List<CheckedOutObjectInfo> objects)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            // Guards: current user present, a non-empty list, no open transaction and
            // AdministerCOS. Every object's type must then pass CheckState before any checkin
            // begins.
            ArgumentValidator.IsNotNullOrEmpty("objects", objects);
            EnsureNotInTransaction();
            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);

            foreach (var obj in objects)
                CheckState(obj.ObjectType);

            // Checkins are grouped per checkout owner, so each group runs under that owner's
            // identity and in its own transaction.
            Dictionary<UserDescriptor, List<CheckedOutObjectInfo>> checkedOutObjectsPerUser = SplitCheckedOutObjectsByUser(objects);
            var results = new List<OperationResult>();
            try
            {
                foreach (var kv in checkedOutObjectsPerUser)
                {
                    var user = kv.Key;
                    var checkedOutObjects = kv.Value;

                    // WithUser switches the user context for the group and restores it when the
                    // using block ends, also on exceptions.
                    using (RepositoryUserContext.WithUser(user))
                    {
                        var result = CheckinInternal(checkedOutObjects);
                        results.AddRange(result);
                    }
                }

                return results;
            }
            catch (Exception)
            {
                // After a failure with exactly one object that is not marked deleted (Status 1), a
                // forced undo, checkout, delete and checkin is tried. The original exception is
                // rethrown either way.
                if (objects.Count == 1)
                {
                    var checkedOutObject = objects.First();
                    bool isDeleted = IsDeleted(checkedOutObject);
                    if (!isDeleted)
                        ForceDeleteAfterCheckin(checkedOutObject);
                }
                throw;
            }
        }

        public List<OperationResult> RollbackObjects(List<CheckedOutObjectInfo> objects)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            // Unlike CommitObjects, an empty list is accepted and simply yields an empty result.
            // Failures propagate without a forced-delete fallback.
            ArgumentValidator.IsNotNull("objects", objects);
            EnsureNotInTransaction();
            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);

            foreach (var obj in objects)
                CheckState(obj.ObjectType);

            Dictionary<UserDescriptor, List<CheckedOutObjectInfo>> checkedOutObjectsPerUser = SplitCheckedOutObjectsByUser(objects);
            var results = new List<OperationResult>();
            foreach (var kv in checkedOutObjectsPerUser)
            {
                var user = kv.Key;
                var checkedOutObjects = kv.Value;

                using (RepositoryUserContext.WithUser(user))
                {
                    var result = UndoCheckoutInternal(checkedOutObjects);
                    results.AddRange(result);
                }
            }

            return results;
        }

        public void ReorganizeObjectNumbering()
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);
            CheckState();
            // Requires AdministerCOS and a valid state; the connector does the reorganisation and
            // receives the current user's id.
            Connector.ChildNumberRangeReorganisation(RepositoryUserContext.UserDescriptor.Id);
        }

        #endregion

        #region Designer Import/Export

        public byte[] ExportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);

            // At least one of the two ids must be set; either alone is enough.
            if (ObjectId.IsNullOrEmpty(aleaId) && ObjectId.IsNullOrEmpty(applicationBookingStoreId))
                throw new InvalidOperationException("Alea or store needs to be specified for designer export.");

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);

            // The replicator reads the current repository data for the given ids and serializes it
            // into the returned byte array.
            var replicator = new DesignerReplicator(this) { AleaId = aleaId, ApplicationBookingStoreId = applicationBookingStoreId };
            replicator.LoadTargetData();
            return replicator.Serialize();
        }

        public bool ImportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId,
            TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation,
            TransferOperation apmTransferOperation, TransferOperation absTransferOperation, byte[] data, bool alwaysUpdatePassword)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            ArgumentValidator.IsNotNull("data", data);

            if (ObjectId.IsNullOrEmpty(aleaId) && ObjectId.IsNullOrEmpty(applicationBookingStoreId))
                throw new InvalidOperationException("Alea or store needs to be specified for designer export.");

            AssurePermission(RepositoryUserContext.UserDescriptor, RepositoryPermission.AdministerCOS);

            // The source replicator is rebuilt from the bytes alone, and each area gets its own
            // transfer operation. LoadTargetData then reads this repository's current data before
            // TransferData compares and writes, and its result is returned.
            var replicator = new DesignerReplicator(this)
            {
                SourceDesignerReplicator = DesignerReplicator.Create(data), // Do not load target data!
                SsoTransferOperation = ssoTransferOperation,
                CosTransferOperation = cosTransferOperation,
                ApmTransferOperation = apmTransferOperation,
                AbsTransferOperation = absTransferOperation,
                AleaId = aleaId,
                ApplicationBookingStoreId = applicationBookingStoreId,
                AlwaysUpdatePassword = alwaysUpdatePassword
            };
            replicator.LoadTargetData();
            return replicator.TransferData();
        }


        #endregion

        #region Private

        /// <summary>
        /// Doubles every single quote so the value stays inside a quoted SQL literal, for example
        /// O'Brien becomes O''Brien. Null stays null, which string concatenation turns into an
        /// empty literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Stamps the notification with the current UTC time, the current user and this
        /// repository's id. The results and the operation kind come from the caller.
        /// </summary>
        private ObjectStateChangedNotification CreateStateChangeNotification(List<OperationResult> results, StatusChangeOperation statusChangeOperation, bool recursive = true)
        {
            return new ObjectStateChangedNotification(DateTime.UtcNow)
            {
                UserDescriptor = RepositoryUserContext.UserDescriptor,
                Results = results,
                Recursive = recursive,
                RepositoryId = Registration.Id,
                Status = statusChangeOperation
            };
        }

        #region Check-Out/Check-In Management

        /// <summary>
        /// A lookup descriptor is built from each entry's user name and user id. Grouping follows
        /// UserDescriptor equality, so three entries for owners A, A and B give two groups.
        /// </summary>
        private Dictionary<UserDescriptor, List<CheckedOutObjectInfo>> SplitCheckedOutObjectsByUser(
            List<CheckedOutObjectInfo> checkedOutObjects)
        {
            // Note: The ids of checkedOutObjects are not unique. The can appear more than once with different users!
            var splittedObjects = new Dictionary<UserDescriptor, List<CheckedOutObjectInfo>>();
            foreach (var checkedOutObject in checkedOutObjects)
            {
                // Only name and id are filled; the other two descriptor arguments are null because
                // grouping and WithUser need only these.
                var user = new UserDescriptor(checkedOutObject.UserName, checkedOutObject.UserId, null, null);
                List<CheckedOutObjectInfo> checkedOutObjectListPerUser;
                if (!splittedObjects.TryGetValue(user, out checkedOutObjectListPerUser))
                {
                    splittedObjects.Add(user, new List<CheckedOutObjectInfo> { checkedOutObject });
                }
                else
                {
                    checkedOutObjectListPerUser.Add(checkedOutObject);
                }
            }
            return splittedObjects;
        }

        /// <summary>
        /// Checks in one owner's objects in a single transaction. Recursive checkins can cover
        /// objects that appear later in the list, so those are skipped.
        /// </summary>
        private List<OperationResult> CheckinInternal(List<CheckedOutObjectInfo> objects)
        {
            _repositoryAccess.EnsureNotInTransaction();
            try
            {
                // The transaction is declared for all object types in the group before the first
                // checkin.
                BeginTransaction(objects.Select(d => d.ObjectType).ToArray());
                var result = new List<OperationResult>();
                var processedObjects = new List<ObjectId>();
                foreach (CheckedOutObjectInfo obj in objects)
                {
                    // Skips ids already handled. If parent P comes first and its recursive checkin
                    // reports child C, a later entry for C is not checked in again.
                    if (!processedObjects.Contains(obj.Id))
                    {
                        try
                        {
                            var res = Checkin(obj.ObjectType, obj.Id, true, "Forced Checkin");
                            result.AddRange(res);
                            processedObjects.Add(obj.Id);
                            // Both the requested id and every id in the results are recorded,
                            // which is what the skip test above depends on.
                            processedObjects.AddRange(res.Select(o => o.Id));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(3004, ex, "Failed to checkin checked out object. Checked out object id {0}", obj.Id);
                            throw;
                        }
                        // One protocol entry is written per object that is actually checked in,
                        // inside the open transaction, so it is written even if a later checkin
                        // fails and the transaction is rolled back.
                        ProtocolAction(ProtocolGroup.Administration, "Recursive checkin forced for object '{0}' <{1}> of type {2}. Object was checked out by user '{3}'.",
                            obj.Name, obj.Id, obj.ObjectType.MetadataType, obj.UserName);
                    }
                }
                CommitTransaction();
                return result;
            }
            catch (Exception)
            {
                // Any failure, including one already logged with id 3004, rolls back the whole
                // group before rethrowing. Objects of earlier groups stay checked in.
                RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Mirrors CheckinInternal with UndoCheckout: one transaction per owner, skipping ids
        /// covered by earlier recursive results, logging failures with id 3003.
        /// </summary>
        private List<OperationResult> UndoCheckoutInternal(List<CheckedOutObjectInfo> objects)
        {
            EnsureNotInTransaction();
            try
            {
                BeginTransaction(objects.Select(o => o.ObjectType).ToArray());
                var result = new List<OperationResult>();
                var processedObjects = new List<ObjectId>();
                foreach (CheckedOutObjectInfo obj in objects)
                {
                    if (!processedObjects.Contains(obj.Id))
                    {
                        try
                        {
                            var res = UndoCheckout(obj.ObjectType, obj.Id, true);
                            result.AddRange(res);
                            processedObjects.AddRange(res.Select(o => o.Id));
                            processedObjects.Add(obj.Id);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(3003, ex, "Failed to undo checkout checked out object. Checked out object id {0}", obj.Id);
                            throw;
                        }
                        ProtocolAction(ProtocolGroup.Administration, "Recursive undo checkout forced for object '{0}' <{1}> of type {2}. Object was checked out by user '{3}'.",
                            obj.Name, obj.Id, obj.ObjectType.MetadataType, obj.UserName);
                    }
                }
                CommitTransaction();
                return result;
            }
            catch (Exception)
            {
                RollbackTransaction();
                throw;
            }
        }

        private bool IsDeleted(CheckedOutObjectInfo data)
        {
            // Status 1 means deleted; UpdateInternalData sets Status from the stamp status
            // property.
            return data.Status == 1;
        }

        /// <summary>
        /// Discards the owner's checkout, takes a new checkout with the extra flag, deletes and
        /// checks in, all in one transaction. Any failure rolls back, is logged with id 3005 and is
        /// rethrown.
        /// </summary>
        private void ForceDeleteAfterCheckin(CheckedOutObjectInfo data)
        {
            EnsureNotInTransaction();

            try
            {
                BeginTransaction(new[] { data.ObjectType });
                UndoCheckout(data.ObjectType, data.Id, true);
                Checkout(data.ObjectType, data.Id, true, true);
                Delete(data.ObjectType, data.Id, true);
                Checkin(data.ObjectType, data.Id, true, "Forced Checkin");
                CommitTransaction();
                ProtocolAction(ProtocolGroup.Administration, "Delete forced for object '{0}' <{1}> of type {2}. Object was checked out by user {3}", data.Name, data.Id, data.ObjectType.MetadataType, data.UserName);
            }
            catch (Exception ex)
            {
                RollbackTransaction();
                Logger.Error(3005, ex, "Failed to force delete after checkin of checked out object. Checked out object id {0}", data.Id);
                throw;
            }
        }

        /// <summary>
        /// Enriches checkout entries with names, descriptions, parents and status from the object
        /// data. Entries whose object no longer exists are removed from the passed list. The
        /// returned list keeps only entries whose type is known and could be loaded.
        /// </summary>
        private List<CheckedOutObjectInfo> UpdateInternalData(UserDescriptor user,
            List<CheckedOutObjectInfo> objects)
        {
            var result = new List<CheckedOutObjectInfo>();

            // Maps id to entry for the parent search; ToDictionary throws if the same id occurs
            // twice.
            var idMap = objects.ToDictionary(o => o.Id);

            // This object type gets special handling. Its Content property index is looked up once
            // and stays null when the type is not registered.
            var specialOne = new ObjectDescriptor("ProjectSharedStringValue", "ProjectSharedStringValue");
            ObjectProperty contentProperty = ObjectTypes[specialOne] != null ? ObjectTypes[specialOne]["Content"] : null;

            // ToLookup builds its groups up front, so removing entries from objects inside the
            // loop does not disturb the iteration. Groups are keyed by descriptor and type id
            // together.
            foreach (var checkedOutObjectsByDescriptor in objects.ToLookup(obj => new Tuple<ObjectDescriptor, ObjectId>(obj.ObjectType, obj.ObjectTypeId)))
            {
                var checkedOutObjects = checkedOutObjectsByDescriptor.ToList();
                // Types unknown to ObjectTypes are skipped, so their entries are missing from the
                // result.
                if (checkedOutObjects.Any() && ObjectTypes.Contains(checkedOutObjectsByDescriptor.Key.Item1))
                {
                    var info = checkedOutObjectsByDescriptor.Key.Item1;
                    ObjectProperty localizableNameProp = ObjectTypes[info].LocalizableNameProperty;
                    ObjectProperty localizableDescriptionProp = ObjectTypes[info].LocalizableDescriptionProperty;
                    ObjectProperty nameProp = ObjectTypes[info].NameProperty;
                    ObjectProperty descriptionProp = ObjectTypes[info].DescriptionProperty;
                    ObjectProperty stampStatusProperty = ObjectTypes[info].StampStatusProperty;
                    var withId = checkedOutObjects.Select(o => o.Id).ToList();
                    List<ArrayList> values;
                    List<ArrayList> headers;
                    try
                    {
                        // Header loading is the default; the special type uses lazy blob loading
                        // so its content is not fetched eagerly.
                        DataLoadingType dataLoadingType = DataLoadingType.Header;
                        // Don't load translated value, will kill the repository
                        if (info == specialOne)
                        {
                            dataLoadingType = DataLoadingType.HeaderLazyLoadingBlob;
                        }

                        // The same ids are loaded twice, as raw values and as entries. The first
                        // column of each row holds the object id, which the match below relies on.
                        values = SelectObjects(info,
                            new SelectionSettings(withId),
                            dataLoadingType, DataReturnType.RawValues);

                        headers = SelectObjects(info,
                            new SelectionSettings(withId),
                            dataLoadingType, DataReturnType.Entries);
                    }
                    catch (Exception)
                    {
                        // No object found for one or more ids
                        // Should not occur
                        continue;
                    }

                    foreach (CheckedOutObjectInfo obj in checkedOutObjects)
                    {
                        // The raw row is preferred and the entry row is the fallback. No row under
                        // either means the object is gone.
                        ArrayList checkedOutObjValues = values.FirstOrDefault(v => (ObjectId)v[0] == obj.Id) ?? headers.FirstOrDefault(v => (ObjectId)v[0] == obj.Id);
                        if (checkedOutObjValues == null)
                        {
                            // Object has been deleted
                            objects.Remove(obj);
                        }
                        else
                        {
                            // Resolves a localized string id to text in the current culture. An
                            // empty id or any lookup error gives an empty string. For the special
                            // type the stored Content is used instead of a string lookup.
                            Func<object, ObjectDescriptor, ArrayList, string> resolve = (stringId, objType, vals) =>
                            {
                                try
                                {
                                    var id = stringId as ObjectId;
                                    if (!ObjectId.IsNullOrEmpty(id))
                                    {
                                        if (objType == specialOne && contentProperty != null)
                                        {
                                            // #BD-45254
                                            // must return the stored value because GetStringValue tries to create a translated value
                                            // we have guaranteed that ProjectSharedStringValue does not need any translations
                                            return vals[contentProperty.Index] as string;
                                        }
                                        return _repositoryAccess.GetStringValue(id, GetCurrentCulture());
                                    }
                                    return string.Empty;
                                }
                                catch (Exception)
                                {
                                    return string.Empty;
                                }
                            };
                            // Set new name and description, if any
                            obj.UserObject = false;
                            // A localizable name wins over a plain name. Either one marks the
                            // entry as a user object; without both, Name keeps the type name set
                            // earlier.
                            if (localizableNameProp != null)
                            {
                                obj.Name = resolve(checkedOutObjValues[localizableNameProp.Index], obj.ObjectType, checkedOutObjValues);
                                obj.UserObject = true;
                            }
                            else if (nameProp != null)
                            {
                                obj.Name = checkedOutObjValues[nameProp.Index] as string;
                                obj.UserObject = true;
                            }

                            if (localizableDescriptionProp != null)
                            {
                                obj.Description = resolve(checkedOutObjValues[localizableDescriptionProp.Index], obj.ObjectType, checkedOutObjValues);
                            }
                            else if (descriptionProp != null)
                            {
                                obj.Description = checkedOutObjValues[descriptionProp.Index] as string;
                            }

                            // The special type always shows its stored content as name and is
                            // never a user object, overriding the name logic above.
                            if (info == specialOne)
                            {
                                // obj type special case
                                obj.UserObject = false; // #BD-46059
                                obj.Name = checkedOutObjValues[contentProperty.Index] as string;
                            }

                            // Get parent, if any
                            var parentObj = SearchForParentObject(obj, checkedOutObjValues, idMap);
                            if (parentObj != null)
                                obj.Parent = parentObj.Id;

                            // Status is copied only when the type has a stamp status property;
                            // otherwise it keeps its earlier value.
                            if (stampStatusProperty != null)
                                obj.Status = (int)checkedOutObjValues[stampStatusProperty.Index];
                            result.Add(obj);
                        }
                    }
                }
            }

            return result;
        }

        private string GetCurrentCulture()
        {
            // The user context's culture wins; the thread culture is the fallback. Both yield an
            // IETF tag such as "en-US".
            if (UserContext.Culture != null)
                return UserContext.Culture.IetfLanguageTag;

            return Thread.CurrentThread.CurrentCulture.IetfLanguageTag;
        }

        private CheckedOutObjectInfo SearchForParentObject(CheckedOutObjectInfo obj, ArrayList data, IDictionary<ObjectId, CheckedOutObjectInfo> infos)
        {
            // Scans the row's values for ObjectIds that are not empty, not the object's own id and
            // belong to another checked-out entry, returning the first in column order or null. If
            // a row holds ids X, Self and P and only P is checked out, P is returned.
            return
                data.OfType<ObjectId>()
                    .Cast<ObjectId>()
                    .Where(id => id != ObjectId.Empty && id != obj.Id && infos.ContainsKey(id))
                    .Select(id => infos[id])
                    .FirstOrDefault();
        }

        #endregion

        #region SSO
        /// <summary>
        /// Fails with SsoProviderNotKnownException when no definition exists for the id. Used alone
        /// for registration, where the provider does not yet exist.
        /// </summary>
        private SsoProviderDefinition EnsureKnownProvider(ObjectId providerId)
        {
            SsoProviderDefinition providerDefinition = SsoProviderDefinitions.Get(providerId);
            if (providerDefinition == null)
                throw new SsoProviderNotKnownException(GetType(), providerId);

            return providerDefinition;
        }

        /// <summary>
        /// Two stages: the definition must be known, then an instance must be registered. This
        /// makes "unknown provider" and "known but not registered" distinct exceptions.
        /// </summary>
        private SsoProvider EnsureProvider(ObjectId providerId)
        {
            // Validate provider itself
            SsoProviderDefinition providerDefinition = EnsureKnownProvider(providerId);

            SsoProvider provider = SsoProviders[providerId];
            if (provider == null)
                throw new SsoProviderNotRegisteredException(GetType(), providerDefinition.Type);
            return provider;
        }

        /// <summary>
        /// Turns a provider member into its contract, recording the provider type id and whether
        /// the member is a user.
        /// </summary>
        private SsoMemberInfo Convert(SsoMember member)
        {
            return new SsoMemberInfo(member.Provider.Type.Id,
                                     member.Identifier,
                                     member.Name,
                                     member.Description,
                                     member.MemberType == SsoMemberType.User);
        }

        /// <summary>
        /// Rebuilds a provider member from a contract, choosing SsoUser or SsoGroup from IsUser and
        /// looking up the definition by ProviderType. The argument order differs from the
        /// contract's: name, description, then identifier.
        /// </summary>
        private SsoMember Convert(SsoMemberInfo member)
        {
            if (member.IsUser)
                return new SsoUser(SsoProviderDefinitions.Get(member.ProviderType), member.Name, member.Description,
                                   member.Identifier);
            return new SsoGroup(SsoProviderDefinitions.Get(member.ProviderType), member.Name, member.Description,
                                member.Identifier);
        }

        #endregion

        #endregion
    }
}
