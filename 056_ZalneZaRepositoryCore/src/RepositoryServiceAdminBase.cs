/*
 * Manages repository registrations and the databases behind them: adding, updating and removing
 * registrations, creating, dropping and upgrading repository schemas, and switching repositories
 * between Classic and Soa modes. The public operations check arguments and tenant rights, probe
 * the target database through connectors and helper classes, then hand storage to the abstract Do*
 * and Handle* hooks that derived classes implement. Mode changes run only when the application is
 * a daemon, and they are tied to the order of registration changes so that a registration left
 * behind returns to Classic. WithRepositoryAccess opens a repository through a throw-away
 * registration wrapped in the nested RegistrationProvider. UpdateSchemaAuthenticationValidator
 * checks a manual user's password and permission with direct SQL before a schema update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Service.Common.Proxy;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using RepositoryMode = ZalneZa.Repository.Common.Metadata.Administration.RepositoryMode;
using CompatibilityErrorType = ZalneZa.Repository.Common.Metadata.Administration.CompatibilityErrorType;
using RepositoryPermission = ZalneZa.Repository.Metadata.Objects.PermissionID.RepositoryPermission;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Represents a repository service administration class.
    /// </summary>
    public abstract class RepositoryServiceAdminBase : IRepositoryServiceAdmin, IRepositoryRegistrationProvider
    {
        /// <summary>
        /// Holds the reference to the tenant proxy client.
        /// </summary>
        private readonly ITenantProvider _tenantProvider;

        /// <summary>
        /// Gets the repository schema version.
        /// </summary>
        /// <value>The schema version.</value>
        public static Version RepositorySchemaVersion
        {
            // Static, so it is shared by all instances; it reads
            // RepositoryDefinition.DatabaseVersion on every access instead of caching the value.
            get { return RepositoryDefinition.DatabaseVersion.SchemaVersion; }
        }

        /// <summary>
        /// When overriden in derived class, gets the registration.
        /// </summary>
        /// <param name="id">Repository registration id.</param>
        /// <returns>Repository registration.</returns>
        public abstract RepositoryRegistrationAdminInfo GetRegistration(ObjectId id);

        /// <summary>
        /// When overriden in derived class, adds repository registration for the given admin info.
        /// </summary>
        /// <param name="descriptor">Current user descriptor.</param>
        /// <param name="adminInfo">Repository registration admin info.</param>
        /// <param name="internalSchemaId">Internal registration schema id - supplied for not internal registration</param>
        /// <returns>The added registration ID.</returns>
        protected abstract ObjectId DoAddRegistration(
            UserDescriptor descriptor,
            RepositoryRegistrationAdminInfo adminInfo,
            ObjectId internalSchemaId);

        /// <summary>
        /// When overriden in derived class, updates repository registration for the given admin info.
        /// </summary>
        /// <param name="descriptor">Current user descriptor.</param>
        /// <param name="adminInfo">Repository registration admin info.</param>
        /// <param name="oldInternalSchemaId">Old schema unique name.</param>
        /// <param name="newInternalSchemaId">New schema unique name.</param>
        protected abstract void DoUpdateRegistration(
            UserDescriptor descriptor,
            RepositoryRegistrationAdminInfo adminInfo,
            ObjectId oldInternalSchemaId,
            ObjectId newInternalSchemaId);

        /// <summary>
        /// When overriden in derived class, removes repository registration for the given id.
        /// </summary>
        /// <param name="descriptor">Current user descriptor.</param>
        /// <param name="registrationId">Repository registration id.</param>
        /// <returns>True if succeed.</returns>
        protected abstract bool DoRemoveRegistration(UserDescriptor descriptor, ObjectId registrationId);

        /// <summary>
        /// When overriden in derived class, handles a possible database change.
        /// </summary>
        /// <param name="registrationId">Repository registration id.</param>
        protected abstract void HandleRegistrationDatabaseChange(ObjectId registrationId);

        /// <summary>
        /// When overriden in derived class, handles the registration removed event.
        /// </summary>
        /// <param name="registrationId">Repository registration id.</param>
        protected abstract void HandleRegistrationRemoved(ObjectId registrationId);

        /// <summary>
        /// When overriden in derived class, gets the registration repository connection.
        /// </summary>
        /// <param name="connectionDescriptor">Repository connection descriptor.</param>
        /// <returns>Repository connection result.</returns>
        protected abstract RepositoryConnectionResult CreateRepositoryConnection(
            RepositoryConnectionDescriptor connectionDescriptor);

        /// <summary>
        /// When overriden in derived class, closes the registration repository connection.
        /// </summary>
        /// <param name="registrationId">Repository registration id.</param>
        protected abstract void CloseRepositoryConnection(ObjectId registrationId);

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryServiceAdminBase"/> class.
        /// </summary>
        /// <param name="tenantProvider">Tenant provider.</param>
        protected RepositoryServiceAdminBase(ITenantProvider tenantProvider)
        {
            _tenantProvider = tenantProvider;

            // The provider is required because every system-tenant check in this class reads
            // _tenantProvider.SystemTenant.
            if (tenantProvider == null)
            {
                throw new ArgumentNullException("tenantProvider");
            }
        }

        /// <summary>
        /// Adds the repository registration for the given info.
        /// </summary>
        /// <param name="descriptor">Current user descriptor.</param>
        /// <param name="adminInfo">Instance of <see cref="RepositoryRegistrationAdminInfo"/> with data for repository registration.</param>
        /// <returns>Instance of <see cref="RepositoryRegistrationAdminInfo"/> with registration data.</returns>
        public RepositoryRegistrationAdminInfo AddRegistration(UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo)
        {
            // new registration
            var repositoryId = GetRepositoryId(adminInfo.Connection);

            // existing stays true only when the connection already reaches a repository that
            // GetRepositoryId can verify; that method returns null on any failure, so an
            // unreachable server and an empty database are handled the same way.
            var existing = true;
            var isSchemaCurrent = false;

            // When no repository is found, a fresh id is generated and isSchemaCurrent stays
            // false, so neither the SOA check nor the switch to Soa below runs.
            if (repositoryId == null)
            {
                repositoryId = ObjectId.NewId();
                existing = false;
            }
            else
            {
                // Only an existing repository is probed. IsSchemaCurrent gives false on any error
                // or when the schema is Older, so an outdated database is registered without SOA
                // handling.
                isSchemaCurrent = IsSchemaCurrent(adminInfo.Connection.Unpack());
            }

            // In a daemon, a current schema must pass CheckSoaMode before anything is stored; an
            // Unknown mode or an incompatible database throws here, and DoAddRegistration is never
            // called.
            if (ApplicationContext.Descriptor.Type == ApplicationType.Daemon)
            {
                if (isSchemaCurrent)
                {
                    CheckSoaMode(adminInfo);
                }
            }

            if (existing)
            {
                // Providers are read from the repository itself. If reading fails, the list holds
                // only the Basic provider.
                var providers = TryExtractAuthenticationProviders(adminInfo.Connection);
                adminInfo.AuthenticationSystems = providers;
            }

            // The unique name always mirrors the internal repository id, whether it was read from
            // the database or freshly generated for a new one.
            adminInfo.UniqueName = repositoryId.ToString();
            
            // get registration new id
            var registrationId = DoAddRegistration(descriptor, adminInfo, repositoryId);
            // The id returned by the derived store becomes the registration id on the returned
            // info, while repositoryId was passed as the internal schema id.
            adminInfo.Id = registrationId;

            if (ApplicationContext.Descriptor.Type == ApplicationType.Daemon)
            {
                if (isSchemaCurrent)
                {
                    try
                    {
                        // Switching to Soa happens only after the store succeeded, and any failure
                        // is swallowed, so the registration stays added even when the mode cannot
                        // be changed.
                        SetRepositoryMode(adminInfo, RepositoryMode.Soa);
                    }
                    catch (Exception)
                    {
                        // don't care
                    }
                }
            }

            // The same adminInfo instance passed in is returned, now carrying Id, UniqueName and
            // possibly AuthenticationSystems.
            return adminInfo;
        }

        /// <summary>
        /// Updates the repository registration for the given info.
        /// </summary>
        /// <param name="descriptor">Current user descriptor.</param>
        /// <param name="adminInfo">The updated registration.</param>
        /// <param name="arguments">The repository save arguments.</param>
        /// <returns>Updated registration.</returns>
        public RepositoryRegistrationAdminInfo UpdateRegistration(UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo, RepositoryRegistrationSaveArguments arguments)
        {
            // existing holds the stored state and is compared with the incoming info to detect a
            // connection string change; existing.Connection is read below, so the registration is
            // expected to exist.
            var existing = GetRegistration(adminInfo.Id);
            // The virtual GetRepositoryId(ObjectId) returns null in this class, so here the old id
            // falls back to the id read through the incoming connection.
            var oldInternalId = GetRepositoryId(adminInfo.Id) ?? GetRepositoryId(adminInfo.Connection);

            // cs is the unpacked builder for the new connection and is used only by the
            // connectivity probe below.
            var cs = adminInfo.Connection.Unpack();
            // newInternalId is null when the new connection does not reach a verifiable
            // repository.
            var newInternalId = GetRepositoryId(adminInfo.Connection);

            // Connection string changed
            if (existing.Connection.ConnectionString != adminInfo.Connection.ConnectionString)
            {
                // arguments is optional; when it is null, both the connectivity probe and the
                // same-repository check are skipped.
                if (arguments != null)
                {
                    // Check only once when we want to switch server
                    if (newInternalId == null)
                    {
                        try
                        {
                            // The probe runs only when no repository was found, and the true flag
                            // makes a failed connection surface as an exception that the catch
                            // turns into a configuration error.
                            cs.TryConnection(true);
                        }
                        catch (System.Exception ex)
                        {
                            // For SQL Server builders, a second probe without the initial catalog
                            // separates the two failures: if the server accepts the logon, only
                            // the database is missing; otherwise the logon itself failed.
                            if (cs is ISqlConnectionStringBuilder)
                            {
                                //user makes a mistake - switched conn string to point other catalog
                                //in that case TryConnection(true) falls into exception
                                if (ConnectionStrings.GetConnectionStringBuilder(ProviderType.SqlServer, (cs as ISqlConnectionStringBuilder).GetWithoutInitialCatalog()).TryConnection(false))
                                {
                                    // The original exception is kept as the inner exception in
                                    // both messages.
                                    throw new RepositoryRegistrationConfigurationException(GetType(), ex, "Log on to server successful but the database does not exist.");
                                }
                            }
                            throw new RepositoryRegistrationConfigurationException(GetType(), ex, "Log on to database server failed.");
                        }
                    }

                    // Moving a registration to another repository is refused unless arguments
                    // allow it. A null or empty old id passes. Example: old id A, new id B,
                    // AllowDifferentRepository false: the update throws. A null new id also
                    // differs from A and throws.
                    if (!arguments.AllowDifferentRepository && !ObjectId.IsNullOrEmpty(oldInternalId) && newInternalId != oldInternalId)
                    {
                        throw new RepositoryRegistrationConfigurationException(
                            GetType(),
                            "Unable to update connection string of repository registration '{0}' for tenant '{1}' because the new connection string points to different repository schema.",
                            adminInfo.Name, adminInfo.Tenant);
                    }
                }

                // connection string changed and new repository is the same as the old one

                if (oldInternalId == newInternalId && newInternalId != null)
                {
                    // this is simple update so leave the rest to DoUpdateRegistration()
                    DoUpdateRegistration(descriptor, adminInfo, newInternalId, newInternalId);

                    // UpdateMode puts the old registration back to Classic and the new one into
                    // Soa, but only in a daemon; in other applications it does nothing.
                    UpdateMode(existing, adminInfo);

                    // Returns early, so AuthenticationSystems is not refreshed when only
                    // connection details of the same repository changed.
                    return adminInfo;
                }

                // This branch runs when the new connection reaches no verifiable repository; a new
                // internal id is generated for it.
                if (newInternalId == null)
                {
                    // connection string changed and new repository is different then the old one
                    // new repository not exists so create one in DoUpdateRegistration()
                    newInternalId = ObjectId.NewId();

                    // A known old id means the registration used to point at another database, so
                    // the derived class is told before the stored record changes.
                    if (oldInternalId != null)
                    {
                        // database has changed somewhere
                        HandleRegistrationDatabaseChange(adminInfo.Id);
                    }

                    adminInfo.UniqueName = newInternalId.ToString();
                    // The old id is passed next to the new one so the derived store can relate the
                    // registration to its previous schema.
                    DoUpdateRegistration(descriptor, adminInfo, oldInternalId, newInternalId);

                    UpdateMode(existing, adminInfo);

                    return adminInfo;
                }

                // connection string changed and newRepository is different then the old one
                // and newRepository exists

                if (oldInternalId != null)
                {
                    // database has changed somewhere
                    HandleRegistrationDatabaseChange(adminInfo.Id);
                }

                // Here the mode update runs before DoUpdateRegistration, so a failed SOA check
                // throws before the new connection is stored, though
                // HandleRegistrationDatabaseChange has already run.
                UpdateMode(existing, adminInfo);

                adminInfo.UniqueName = newInternalId.ToString();
                // Providers are read again because the registration now points at a different
                // existing repository.
                adminInfo.AuthenticationSystems = TryExtractAuthenticationProviders(adminInfo.Connection);
                DoUpdateRegistration(descriptor, adminInfo, oldInternalId, newInternalId);
            }
            else
            {
                // connection string did not change
                if (newInternalId == null)
                {
                    // in this scenario the repository not exists so create one in DoUpdateRegistration()
                    newInternalId = ObjectId.NewId();
                }

                // When the connection string is unchanged, old and new ids are the same, including
                // a freshly generated one, and no mode change or provider refresh takes place.
                DoUpdateRegistration(descriptor, adminInfo, newInternalId, newInternalId);
            }

            return adminInfo;
        }

        /// <summary>
        /// Remove the repository registration with the given id.
        /// </summary>
        /// <param name="descriptor">Current user descriptor.</param>
        /// <param name="registrationId">Repository registration id.</param>
        /// <returns>True if succeed.</returns>
        public bool RemoveRegistration(UserDescriptor descriptor, ObjectId registrationId)
        {
            // The registration is read before removal so its connection can still be used to
            // return the repository to Classic mode afterwards.
            var adminInfo = GetRegistration(registrationId);
            if (adminInfo == null)
            {
                // An unknown id gives false without calling the derived store.
                return false;
            }

            if (DoRemoveRegistration(descriptor, registrationId))
            {
                // The removed event is raised only when the derived store reports success.
                HandleRegistrationRemoved(registrationId);

                // Unlike AddRegistration, this mode change is neither restricted to daemons nor
                // guarded, so a failure here propagates even though the registration is already
                // removed.
                SetRepositoryMode(adminInfo, RepositoryMode.Classic);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Updates the repository database schema with new required entries.
        /// </summary>
        /// <param name="id">The id of the repository registration.</param>
        public void UpdateRepositorySchema(ObjectId id)
        {
            // Both the null check and GetRegistrationOrThrow run before any database work, so an
            // unknown id fails with RepositoryRegistrationNotFound.
            ArgumentValidator.IsNotNull("id", id);

            var registration = GetRegistrationOrThrow(id);

            // The schema is read before updating so its version can be reported if the update
            // fails.
            var verificationResult = RepositoryHelper.GetSchema(registration.Connection);

            try
            {
                RepositoryHelper.Update(registration, verificationResult);
            }
            catch (DatabaseSchemaUpdateException)
            {
                // Exceptions that are already DatabaseSchemaUpdateException pass through
                // unchanged, which keeps their own error type and versions.
                throw;
            }
            catch (System.Exception ex)
            {
                // Any other failure is wrapped as UpdateFailed and carries the version found in
                // the database together with the version this code expects.
                throw new DatabaseSchemaUpdateException(
                    GetType(),
                    ex,
                    SchemaUpdateErrorType.UpdateFailed,
                    verificationResult.SchemaVersion,
                    RepositoryDefinition.DatabaseVersion);
            }

            // Providers and repository id are read again after the update, because the update may
            // have changed either of them.
            var providers = TryExtractAuthenticationProviders(registration.Id);
            var repositoryId = GetRepositoryId(registration.Connection);

            // EmptyIfNull treats a stored null list as empty, and the comparison ignores order, so
            // a stored [Basic, X] matches a read [X, Basic] and nothing is saved.
            if (registration.UniqueName != repositoryId.ToString() ||
                !registration.AuthenticationSystems.EmptyIfNull().SequenceEqualNoOrder(providers))
            {
                registration.UniqueName = repositoryId.ToString();
                registration.AuthenticationSystems = providers;
                // The save passes a null user descriptor and the same id as both old and new
                // internal id, since the registration still points at the same database.
                DoUpdateRegistration(null, registration, repositoryId, repositoryId);
            }
        }

        /// <summary>
        /// Updates the repository database schema with new required entries.
        /// </summary>
        /// <param name="id">The id of the repository registration.</param>
        /// <param name="authentication">The user authentication.</param>
        public void UpdateRepositorySchemaWithSimpleAuthentication(ObjectId id, AuthenticationContext authentication)
        {
            // The user is validated against the repository's own user tables first, because
            // UpdateRepositorySchema performs no user or tenant checks itself.
            ValidateUserAuthentication(id, authentication);

            UpdateRepositorySchema(id);
        }

        /// <summary>
        /// Creates the repository schema.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="createDescriptor">The create descriptor.</param>
        public void CreateRepositorySchemaEx(
            UserDescriptor descriptor,
            CreateDatabaseDescriptor createDescriptor)
        {
            ArgumentValidator.IsNotNull("createDescriptor", createDescriptor);

            // Only callers in the system tenant may create a schema; the descriptor argument is
            // not consulted for this check.
            if (UserContext.Tenant != _tenantProvider.SystemTenant)
            {
                throw new ZalneZa.Common.Security.SecurityException(
                    GetType(),
                    SecurityCode.UserUnauthorized,
                    "Only system user can create repository schema.");
            }

            try
            {
                // The admin object is chosen by provider type and disposed after the call, also
                // when creation fails.
                using (IRepositorySchemaAdministration admin =
                                RepositoryHelper.CreateRepositorySchemaAdmin(createDescriptor.Provider))
                {
                    admin.CreateRepository(createDescriptor);
                }
            }
            catch (CreateRepositorySchemaException)
            {
                // Exceptions that are already CreateRepositorySchemaException are rethrown as they
                // are, and anything else is wrapped, so callers see a single exception type.
                throw;
            }
            catch (System.Exception ex)
            {
                throw new CreateRepositorySchemaException(
                    GetType(),
                    ex,
                    "Failed to create repository schema. See inner exception for more details.");
            }
        }

        /// <summary>
        /// Creates the repository schema.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="id">The id of the repository registration.</param>
        /// <param name="createDescriptor">The create descriptor.</param>
        public void CreateRepositorySchema(
            UserDescriptor descriptor,
            ObjectId id,
            CreateDatabaseDescriptor createDescriptor)
        {
            ArgumentValidator.IsNotNull("id", id);
            ArgumentValidator.IsNotNull("createDescriptor", createDescriptor);

            // The registration is loaded only to check its tenant; the schema itself is built
            // entirely from createDescriptor.
            var registration = GetRegistrationOrThrow(id);
            // The system tenant may administer any tenant's registration, and any other caller
            // only its own tenant's.
            VerifyCanAdministerRegistration(registration.Tenant, descriptor);

            try
            {
                using (IRepositorySchemaAdministration admin =
                                RepositoryHelper.CreateRepositorySchemaAdmin(createDescriptor.Provider))
                {
                    admin.CreateRepository(createDescriptor);
                }
            }
            catch (CreateRepositorySchemaException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new CreateRepositorySchemaException(
                    GetType(),
                    ex,
                    "Failed to create repository schema. See inner exception for more details.");
            }
        }

        /// <summary>
        /// Deletes the repository schema.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="id">The id of the repository registration.</param>
        /// <param name="dropDescriptor">The drop descriptor.</param>
        public void DeleteRepositorySchema(
            UserDescriptor descriptor,
            ObjectId id,
            DropDatabaseDescriptor dropDescriptor)
        {
            ArgumentValidator.IsNotNull("id", id);
            ArgumentValidator.IsNotNull("createDescriptor", dropDescriptor);

            var registration = GetRegistrationOrThrow(id);

            VerifyCanAdministerRegistration(registration.Tenant, descriptor);

            // DropRepositorySchema also requires the system tenant, so a tenant that passed the
            // check above is still refused there unless it is the system tenant.
            DropRepositorySchema(descriptor, dropDescriptor);
        }

        /// <summary>
        /// Drops the repository schema.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="dropDescriptor">The drop descriptor.</param>
        public void DropRepositorySchema(UserDescriptor descriptor, DropDatabaseDescriptor dropDescriptor)
        {
            // Dropping is restricted to the system tenant, in the same way as
            // CreateRepositorySchemaEx.
            if (UserContext.Tenant != _tenantProvider.SystemTenant)
            {
                throw new ZalneZa.Common.Security.SecurityException(
                    GetType(),
                    SecurityCode.UserUnauthorized,
                    "Only system user can drop repository schema.");
            }

            try
            {
                using (IRepositorySchemaAdministration admin =
                                RepositoryHelper.CreateRepositorySchemaAdmin(dropDescriptor.Provider))
                {
                    // The database to drop is identified by dropDescriptor alone, not by any
                    // registration.
                    admin.DeleteRepository(dropDescriptor);
                }
            }
            catch (DeleteRepositorySchemaException)
            {
                // Exceptions that are already DeleteRepositorySchemaException are rethrown, and
                // anything else is wrapped with the original as the inner exception.
                throw;
            }
            catch (System.Exception ex)
            {
                throw new DeleteRepositorySchemaException(
                    GetType(),
                    ex,
                    "Failed to delete repository schema. See inner exception for more details.");
            }
        }

        /// <summary>
        /// Gets the database schema status.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="id">The id of the repository registration.</param>
        /// <returns>A <see cref="RepositorySchemaStatusDescriptor"/> with schema status data.</returns>
        public RepositorySchemaStatusDescriptor GetDatabaseSchemaStatus(UserDescriptor descriptor, ObjectId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            // The registration must exist and the caller must be allowed to administer its tenant
            // before any status is read.
            var registration = GetRegistrationOrThrow(id);
            VerifyCanAdministerRegistration(registration.Tenant, descriptor);

            return RepositoryHelper.GetRepositoryStatus(registration);
        }

        /// <summary>
        /// Gets the database schema status from the specified connection string.
        /// </summary>
        /// <param name="connection">The connection string packet.</param>
        /// <returns>A <see cref="RepositorySchemaStatusDescriptor"/> with schema status data.</returns>
        public RepositorySchemaStatusDescriptor GetDatabaseSchemaStatusFromConnection(ConnectionStringPacket connection)
        {
            ArgumentValidator.IsNotNull("connection", connection);

            // No registration or tenant check applies here; the status is read straight from the
            // given connection.
            return RepositoryHelper.GetRepositoryStatus(connection);
        }

        /// <summary>
        /// Gets the installed SSO providers.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <returns>A list of <see cref="AuthenticationSystem"/></returns>
        public List<AuthenticationSystem> GetInstalledSsoProviders(UserDescriptor descriptor)
        {
            // Returns the Type of every definition in SsoProviderDefinitions.All, in that order.
            return SsoProviderDefinitions.All.Select(d => d.Type).ToList();
        }

        /// <summary>
        /// Applies the user management link between target repository and current repository.
        /// </summary>
        /// <param name="repositoryId">The target repository id.</param>
        public void ApplyUserManagementLink(ObjectId repositoryId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Resets the user management link between the target repository and the current repository.
        /// </summary>
        /// <param name="repositoryId">The target repository id.</param>
        /// <param name="providerId">The authentication provider.</param>
        /// <param name="userName">User name.</param>
        /// <param name="password">User password.</param>
        public void ResetUserManagementLink(ObjectId repositoryId, ObjectId providerId, string userName, SecuredString password)
        {
            // repositoryId is used as a registration id here, so an unknown id throws
            // RepositoryRegistrationNotFound.
            var adminInfo = GetRegistrationOrThrow(repositoryId);

            // ignoreSsoLink is true so the connection succeeds even while the SSO link is the
            // thing being reset.
            WithRepositoryAccess(adminInfo.Connection, true, (regId, access) =>
            {
                var repositoryAccess = (RepositoryAccess)access;

                // The given credentials are checked against the chosen provider inside the
                // repository itself.
                var authentication = access.Authenticate(providerId, new AuthenticationContext(userName, password.Value), null);

                // The rest runs as the authenticated user, so the permission check and the later
                // changes apply to that identity.
                using (RepositoryUserContext.WithUser(authentication.UserAuthentication.User))
                {
                    // Without AdministerSSOLink permission the reset stops here, before any link
                    // data changes.
                    repositoryAccess.AssurePermission(authentication.UserAuthentication.User, RepositoryPermission.AdministerSSOLink, "Administer SSO Link");

                    // The link is reset first, and only then are the SSO objects transferred on
                    // the same access.
                    repositoryAccess.ResetSsoLink();

                    var transferObjects = new TransferSsoObjects((RepositoryAccess)access);
                    transferObjects.Transfer();
                }
            });
        }

        /// <summary>
        /// Updates repository descriptor.
        /// </summary>
        /// <param name="descriptor">Instance of <see cref="RepositoryDescriptor"/>.</param>
        public virtual void UpdateRepositoryDescriptor(RepositoryDescriptor descriptor)
        {
        }

        /// <summary>
        /// Try connection with connection string packet
        /// </summary>
        /// <param name="connection">Connection string packet</param>
        /// <returns>True - success / False - failure</returns>
        public bool TryConnection(ConnectionStringPacket connection)
        {
            // A null packet counts as a failed connection instead of throwing.
            if (connection == null)
                return false;

            // The false flag makes the probe report failure as a return value; the same flag is
            // used inside the if condition in UpdateRegistration.
            return connection.Unpack().TryConnection(false);
        }

        /// <summary>
        /// Gets current repository operation mode.
        /// </summary>
        /// <param name="connection">Repository connection string packet.</param>
        /// <returns>Instance of <see cref="RepositoryMode"/>.</returns>
        public RepositoryMode GetRepositoryMode(ConnectionStringPacket connection)
        {
            ArgumentValidator.IsNotNull("connection", connection);

            // Reads the mode straight from the database; no registration is involved.
            return CompatibilityHelper.GetRepositoryMode(connection.Unpack());
        }

        /// <summary>
        /// Sets current repository operation mode.
        /// </summary>
        /// <param name="connection">Repository connection string packet.</param>
        /// <param name="mode">Instance of <see cref="RepositoryMode"/>.</param>
        /// <returns>True if mode was changed otherwise false.</returns>
        public bool SetRepositoryMode(ConnectionStringPacket connection, RepositoryMode mode)
        {
            ArgumentValidator.IsNotNull("connection", connection);

            // Unlike the protected SetRepositoryMode overloads, this one returns whether the mode
            // actually changed.
            return CompatibilityHelper.SetRepositoryMode(connection.Unpack(), mode);
        }

        /// <summary>
        /// Returns the compatibility error.
        /// </summary>
        /// <param name="connection">Repository connection string packet.</param>
        /// <returns>Instance of <see cref="CompatibilityErrorType"/>.</returns>
        public CompatibilityErrorType GetCompatibilityError(ConnectionStringPacket connection)
        {
            ArgumentValidator.IsNotNull("connection", connection);

            // Returns None when the database is SOA compatible; CheckSoaCompatibility throws for
            // any other value.
            return CompatibilityHelper.CheckSoaCompatibility(connection.Unpack());
        }

        public string GetInfrastructureVersion()
        {
            return ZalneZa.Service.Common.Infrastructure.Version.ToString();
        }

        public string GetContractVersion()
        {
            // The contract version is a fixed string and does not depend on any assembly.
            return "1.0";
        }

        public string GetImplementationVersion()
        {
            // Reports the assembly version of the concrete derived type, not of this base class's
            // assembly.
            return GetType().Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Session calls do nothing, because the only instance state is the tenant provider.
        /// </summary>
        public void OpenSession()
        {
            // nothing to do
        }

        public void CloseSession()
        {
            // nothing to do
        }

        public void KeepAlive()
        {
            // nothing to do
        }

        public void WarmUpTransmissionWindow()
        {
            // nothing to do.
        }

        #region IRepositoryRegistrationProvider Members

        /// <summary>
        /// Explicit interface members forward to the public and abstract members, so
        /// RegistrationProvider can fall back to this object.
        /// </summary>
        RepositoryRegistrationAdminInfo IRepositoryRegistrationProvider.GetRegistration(ObjectId repositoryId)
        {
            return GetRegistration(repositoryId);
        }

        RepositoryConnectionResult IRepositoryRegistrationProvider.ConnectRepository(RepositoryConnectionDescriptor connectionDescriptor)
        {
            ArgumentValidator.IsNotNull("connectionDescriptor", connectionDescriptor);

            // The descriptor is validated before the derived class opens any connection.
            Validation.Validate(connectionDescriptor);

            return CreateRepositoryConnection(connectionDescriptor);
        }

        void IRepositoryRegistrationProvider.DisconnectRepository(ObjectId registrationId)
        {
            ArgumentValidator.IsNotNull("registrationId", registrationId);

            // Closing is delegated entirely to the derived class.
            CloseRepositoryConnection(registrationId);
        }
        #endregion // IRepositoryRegistrationProvider Members

        /// <summary>
        /// Tries to extract the authentication providers from database given by the connection string.
        /// </summary>
        /// <param name="connection">Database connection string.</param>
        /// <returns>List of extracted authentication providers.</returns>
        public List<ObjectId> TryExtractAuthenticationProviders(ConnectionStringPacket connection)
        {
            // Basic is the fallback result whenever the repository cannot be opened or read.
            var providers = new List<ObjectId>
                            {
                                SsoProviderDefinitions.Basic.Type.Id
                            };

            try
            {
                // ignoreSsoLink is false here, so connecting through an SSO link that fails also
                // ends in the fallback.
                WithRepositoryAccess(connection, false, (regId, access) =>
                {
                    // The fallback list is replaced as a whole, so Basic is included only if the
                    // repository reports it.
                    providers = access.GetSsoProviders().Select(p => p.Type.Id).ToList();
                });
            }
            catch (Exception)
            {

            }

            // Never null: either the repository's list or the single Basic entry.
            return providers;
        }

        /// <summary>
        /// Tries to extract the authentication providers from database given by the registration id.
        /// </summary>
        /// <param name="registrationId">Repository registration id.</param>
        /// <returns>List of extracted authentication providers.</returns>
        public List<ObjectId> TryExtractAuthenticationProviders(ObjectId registrationId)
        {
            try
            {
                var registration = GetRegistration(registrationId);
                // An unknown id gives a null registration, and reading its Connection throws,
                // which the catch below turns into the Basic fallback.
                return TryExtractAuthenticationProviders(registration.Connection);
            }
            catch (Exception)
            {

            }

            // A new list is built on each call, so callers may change it freely.
            return new List<ObjectId>
                    {
                        SsoProviderDefinitions.Basic.Type.Id
                    };
        }

        #region Protected methods

        /// <summary>
        /// Gets the registration or throw an <see cref="ZalneZa.Repository.Common.Exceptions.RepositoryRegistrationNotFound"/> exception.
        /// </summary>
        /// <param name="id">The repository registration id.</param>
        /// <returns>Registration.</returns>
        /// <exception cref="ZalneZa.Repository.Common.Exceptions.RepositoryRegistrationNotFound">Thrown when registration not found.</exception>
        protected RepositoryRegistrationAdminInfo GetRegistrationOrThrow(ObjectId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            var registration = GetRegistration(id);
            if (registration == null)
            {
                // Derived classes signal "not found" by returning null from GetRegistration; this
                // turns that into an exception.
                throw new RepositoryRegistrationNotFound(GetType(), id);
            }

            return registration;
        }

        /// <summary>
        /// Throws SecurityException naming the current user and the target tenant when
        /// CanAdministerRegistration is false.
        /// </summary>
        protected void VerifyCanAdministerRegistration(Tenant tenant, UserDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("tenant", tenant);

            if (!CanAdministerRegistration(tenant, descriptor))
            {
                throw new ZalneZa.Common.Security.SecurityException(GetType(), SecurityCode.UserUnauthorized,
                                                                    "User: '{0}' is not allowed to administer repository registrations for Tenant: '{1}'.",
                                                                    UserContext.User, tenant);
            }
        }

        /// <summary>
        /// Same pattern as above, but with the stricter own-tenant rule of CanRequestRegistrations.
        /// </summary>
        protected void VerifyCanRequestRegistrations(Tenant tenant)
        {
            ArgumentValidator.IsNotNull("tenant", tenant);

            if (!CanRequestRegistrations(tenant))
            {
                throw new ZalneZa.Common.Security.SecurityException(GetType(), SecurityCode.UserUnauthorized,
                                                                    "User: '{0}' is not allowed to request repository registrations for Tenant: '{1}'.",
                                                                    UserContext.User, tenant);
            }
        }

        protected bool CanAdministerRegistration(Tenant tenant, UserDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("tenant", tenant);

            // The system tenant may administer registrations of every tenant.
            if (UserContext.Tenant == _tenantProvider.SystemTenant)
            {
                return true;
            }

            // Any other caller may administer only its own tenant; the descriptor plays no part in
            // the decision.
            return UserContext.Tenant == tenant;
        }

        protected bool CanRequestRegistrations(Tenant tenant)
        {
            ArgumentValidator.IsNotNull("tenant", tenant);

            // Unlike CanAdministerRegistration there is no system-tenant bypass, so even the
            // system tenant may request only its own registrations.
            return UserContext.Tenant == tenant;
        }

        /// <summary>
        /// Returns null in this class, which makes UpdateRegistration take the old id from the new
        /// connection; derived classes can override to return the stored id.
        /// </summary>
        protected virtual ObjectId GetRepositoryId(ObjectId repositoryRegistrationId)
        {
            return null;
        }

        /// <summary>
        /// Gets the repository id from the repository.
        /// </summary>
        /// <param name="connection">Repository connection string packet.</param>
        private ObjectId GetRepositoryId(ConnectionStringPacket connection)
        {
            try
            {
                // The connector is disposed before the id is returned.
                using (var connector = Loader.GetConnector(connection, null))
                {
                    // Verification runs before RepositoryId is read, so a database that fails
                    // verification gives null instead of an id.
                    connector.VerifyRepository();
                    return connector.RepositoryId;
                }
            }
            catch (Exception)
            {

            }

            // Any failure, from connecting to verifying, ends here, so callers treat null as "no
            // repository at this connection".
            return null;
        }

        /// <summary>
        /// The boolean result of the helper is discarded, so callers cannot tell whether the mode
        /// actually changed.
        /// </summary>
        protected void SetRepositoryMode(RepositoryRegistrationAdminInfo adminInfo, RepositoryMode mode)
        {
            var connectionBuilder = adminInfo.ToBuilder();
            CompatibilityHelper.SetRepositoryMode(connectionBuilder, mode);
        }

        protected void SetRepositoryMode(ObjectId registrationId, RepositoryMode mode)
        {
            var registration = GetRegistration(registrationId);
            // An unknown registration is ignored silently.
            if (registration != null)
            {
                SetRepositoryMode(registration, mode);
            }
        }

        /// <summary>
        /// Used by AddRegistration to decide whether the repository gets SOA handling.
        /// </summary>
        private bool IsSchemaCurrent(IConnectionStringBuilder connectionString)
        {
            try
            {
                using (var connector = Loader.GetConnector(connectionString, null))
                {
                    var verificator = new SchemaVerificator(connector);
                    var result = verificator.CheckRepositoryVersion(true);

                    // Both the current and a newer schema count as current; only Older gives
                    // false.
                    return result.SchemaStatus != SchemaVerificationResult.SchemaVersionStatus.Older;
                }
            }
            catch (Exception)
            {
                // Errors give false, which keeps AddRegistration away from mode changes on a
                // database it cannot read.
                return false;
            }
        }

        private void CheckSoaMode(RepositoryRegistrationAdminInfo adminInfo)
        {
            var mode = CompatibilityHelper.GetRepositoryMode(adminInfo.ToBuilder());

            // An Unknown mode makes the registration invalid outright.
            if (mode == RepositoryMode.Unknown)
            {
                throw new RepositoryRegistrationInvalidException(GetType());
            }
            else if (mode != RepositoryMode.SsoOnly)
            {
                // SsoOnly repositories skip the compatibility check; Classic and Soa are checked,
                // with connectMode false because this is a registration change.
                CheckSoaCompatibility(adminInfo, false);
            }
        }

        /// <summary>
        /// Runs only on connection-string changes in UpdateRegistration, and only in a daemon.
        /// </summary>
        private void UpdateMode(RepositoryRegistrationAdminInfo existing, RepositoryRegistrationAdminInfo adminInfo)
        {
            if (ApplicationContext.Descriptor.Type == ApplicationType.Daemon)
            {
                // The old registration's database returns to Classic before the new one is
                // checked, so a failed check leaves the old database already in Classic.
                SetRepositoryMode(existing, RepositoryMode.Classic);

                CheckSoaMode(adminInfo);
                // Soa is set only after CheckSoaMode passed for the new database.
                SetRepositoryMode(adminInfo, RepositoryMode.Soa);
            }
        }

        protected void CheckSoaCompatibility(ObjectId registrationId)
        {
            var registration = GetRegistration(registrationId);
            if (registration != null)
            {
                // connectMode is true here, unlike the registration-time check, and it is passed
                // on to the exception.
                CheckSoaCompatibility(registration, true);
            }
        }

        /// <summary>
        /// Virtual so derived classes can change how compatibility is enforced.
        /// </summary>
        protected virtual void CheckSoaCompatibility(RepositoryRegistrationAdminInfo adminInfo, bool connectMode)
        {
            var error = CompatibilityHelper.CheckSoaCompatibility(adminInfo.ToBuilder());

            if (error != CompatibilityErrorType.None)
            {
                // The error type's name becomes the exception's message text.
                throw new RepositoryRegistrationNotSoaCompliantException(GetType(), connectMode,
                                                                         error.ToString());
            }
        }

        protected void WithRepositoryAccess(
            ConnectionStringPacket packet,
            bool ignoreSsoLink,
            Action<ObjectId, IRepositoryAccess> action)
        {
            // The temporary registration exists only in memory, under the system tenant with a new
            // random id, so it cannot clash with stored registrations.
            var tempRegistration = new RepositoryRegistrationAdminInfo
                                    {
                                        Tenant = _tenantProvider.SystemTenant,
                                        Name = "Temporary",
                                        Id = ObjectId.NewId(),
                                        Connection = packet,
                                        UniqueName = "Temporary",
                                        IsMaster = false,
                                    };

            // RegistrationProvider answers lookups for the temporary id itself and forwards every
            // other id to this object.
            var registrationProvider = new RegistrationProvider(tempRegistration, this);

            // SkipSsoDestroy is set, and the access is disposed after the action, also when the
            // action throws.
            using (var repositoryAccess = new RepositoryAccess(registrationProvider, null) {SkipSsoDestroy = true})
            {
                // IgnoreSsoLink from the caller decides whether the connection proceeds despite
                // the SSO link.
                repositoryAccess.Connect(new RepositoryConnectionDescriptor(tempRegistration.Id, "System", "SYSTEM_PASSWORD_PLACEHOLDER") { IgnoreSsoLink = ignoreSsoLink });
                // The action receives the temporary registration id, which has meaning only during
                // this call.
                action(tempRegistration.Id, repositoryAccess);
            }
        }

        /// <summary>
        /// Validates the user authentication.
        /// </summary>
        /// <param name="id">The id of the repository registration.</param>
        /// <param name="authentication">The user authentication.</param>
        private void ValidateUserAuthentication(ObjectId id, AuthenticationContext authentication)
        {
            // Throws RepositoryRegistrationNotFound for an unknown id before any connection is
            // opened.
            var registration = GetRegistrationOrThrow(id);
            var connectionString = registration.ToBuilder();

            // The connector lives only as long as validation, so every call opens a new
            // connection.
            using (var connector = Loader.GetConnector(registration.Connection, null))
            {
                var validator = new UpdateSchemaAuthenticationValidator(connector);
                validator.ValidateUser(authentication);
            }
        }

        /// <summary>
        /// Checks a manual user's name, password and AdministerCOS permission against the
        /// repository's own tables, without going through repository access.
        /// </summary>
        private class UpdateSchemaAuthenticationValidator
        {
            /// <summary>
            /// The connector is owned and disposed by the caller; this class only runs queries on
            /// it.
            /// </summary>
            private IDatabaseConnector _connector;

            /// <summary>
            /// Initializes a new instance of the <see cref="UpdateSchemaAuthenticationValidator"/> class.
            /// </summary>
            /// <param name="connector">The database connector.</param>
            /// <exception cref="System.ArgumentNullException">When connector is null.</exception>
            public UpdateSchemaAuthenticationValidator(IDatabaseConnector connector)
            {
                if (connector == null)
                {
                    throw new ArgumentNullException("connector");
                }

                _connector = connector;
            }

            /// <summary>
            /// Order: global case-sensitivity setting, user row, disabled flag, per-user override,
            /// password compare, permission count; the first failing step throws.
            /// </summary>
            public void ValidateUser(AuthenticationContext authentication)
            {
                var user = authentication.UserName.Value;
                var password = authentication.Password.Value;
                // The global setting is the default; a per-user security setting can override it
                // below.
                bool caseSensitivePassword = IsPasswordCaseSensitive();

                ObjectId id;
                string dbPassword = string.Empty;
                bool disabled;
                string culture = string.Empty;

                // Names are matched case-insensitively and only rows with StampStatus 0 are
                // considered; quotes in the name are doubled before the name is inserted into the
                // SQL text.
                using (var reader = _connector.RunSql(
                    string.Format(
                        @"SELECT IDManualUser, Password, AccountDisabled, Culture FROM oManualUser #NOLOCKHINT# WHERE UPPER(Name) = UPPER('{0}') and StampStatus = 0",
                        EscapeSqlLiteral(user))))
                {
                    // An unknown user gets the same wrong username or password message as a bad
                    // password, so callers cannot tell the two apart.
                    if (reader.Rows.Count == 0)
                    {
                        throw new AuthenticationException(GetType(),
                                                                Strings_Exceptions.Exp_WrongUsernamePasswordException);
                    }

                    // Only the first matching row is used if several users match.
                    DataRow row = reader.Rows[0];

                    id = DataConversion.ToObjectId(row[0]);
                    dbPassword = DataConversion.ToString(row[1]);
                    disabled = DataConversion.ToBoolean(row[2]);
                    culture = DataConversion.ToString(row[3]);
                }

                var userSecurity = GetUserSecurity(user);

                // The disabled check runs before the password check, so a disabled account is
                // reported as disabled whatever password was given.
                if (disabled)
                {
                    throw new AccountDisabledException(GetType());
                }

                var security = UserSecuritySettings.Deserialize(userSecurity);
                // A null UseCaseSensitivePassword keeps the global setting, and any value replaces
                // it.
                if (security.UseCaseSensitivePassword != null)
                    caseSensitivePassword = security.UseCaseSensitivePassword.Value;

                // The typed password is encoded with the stored culture and the chosen case rule
                // so it can be compared with the stored value.
                var encoded = Cryptography.CodePassword(user, password, caseSensitivePassword, culture);

                // The comparison ignores case when passwords are not case sensitive; for example
                // "ABC" equals "abc" then.
                if (!string.Equals(encoded, dbPassword, caseSensitivePassword ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new AuthenticationException(GetType(),
                                                            Strings_Exceptions.Exp_WrongUsernamePasswordException);
                }

                // Counts distinct roles that grant AdministerCOS and link to the user through
                // authorization objects; the user id comes from the row read above.
                var count = _connector.RunSqlScalar(
                   string.Format(
                       @" SELECT count(distinct cRoleAuthObj.IDRole) 
                          FROM cRoleAuthObj #NOLOCKHINT#
                            join cRolePerm #NOLOCKHINT# on (cRoleAuthObj.IDRole = cRolePerm.IDRole) 
                            join cAuthObjUser #NOLOCKHINT# on (cAuthObjUser.IDAuthObj = cRoleAuthObj.IDAuthObj)
                            join oAuthObjUser #NOLOCKHINT# on (oAuthObjUser.IDUser = cAuthObjUser.IDUser)
                          where
                            oAuthObjUser.IDCombAuthObj = '{0}' and
                            cRolePerm.IDPerm = '{1}'",
                       id,
                       RepositoryPermission.AdministerCOS));

                // Zero roles means the user lacks the permission, even when the password was
                // correct.
                if (Convert.ToInt32(count) == 0)
                {
                    throw new NotEnoughPermissionsException(
                        GetType(),
                        "Administer Repository",
                        RepositoryPermission.AdministerCOS);
                }
            }

            private string GetUserSecurity(string user)
            {
                var dbVersion = GetCurrentSchemaVersion();
                if (dbVersion < new DatabaseVersion(1, 5, 7, 1))
                {
                    return string.Empty;
                }

                // Uses the same name matching and StampStatus filter as ValidateUser, so both
                // queries find the same user.
                var result = _connector.RunSqlScalar(
                    string.Format("SELECT UserSecurity FROM oManualUser #NOLOCKHINT# WHERE UPPER(Name) = UPPER('{0}') and StampStatus = 0", EscapeSqlLiteral(user)));

                return DataConversion.ToString(result);
            }

            private static string EscapeSqlLiteral(string value)
            {
                // Doubles single quotes, for example O'Neil becomes O''Neil; null stays null.
                return value == null ? null : value.Replace("'", "''");
            }

            private bool IsPasswordCaseSensitive()
            {
                var result = _connector.RunSqlScalar(
                    "SELECT PwdCS FROM oSetting #NOLOCKHINT#");

                // No setting row means passwords are treated as case sensitive.
                if (result != null)
                {
                    if (result is string)
                    {
                        // A string value counts as true only when it is exactly "1"; "0", "true"
                        // or " 1" all give false.
                        return result.ToString() == "1";
                    }
                    else
                    {
                        // Non-string values, such as a bit column, go through Convert.ToBoolean.
                        return Convert.ToBoolean(result);
                    }

                }

                return true;
            }

            private DatabaseVersion GetCurrentSchemaVersion()
            {
                // The version is read from the stored 'Schema Version' entry, not from the code's
                // expected version.
                var result = _connector.RunSqlScalar("SELECT Version FROM sObjStore #NOLOCKHINT# WHERE Name = 'Schema Version'");
                return new DatabaseVersion(DataConversion.ToString(result));
            }
        }


        /// <summary>
        /// RegistrationProvider
        /// </summary>
        private class RegistrationProvider : IRepositoryRegistrationProvider
        {
            /// <summary>
            /// The temporary registration that this provider answers for itself.
            /// </summary>
            private readonly RepositoryRegistrationAdminInfo _adminInfo;
            /// <summary>
            /// The real provider that handles every id other than the temporary one.
            /// </summary>
            private readonly IRepositoryRegistrationProvider _parent;

            public RegistrationProvider(RepositoryRegistrationAdminInfo adminInfo, IRepositoryRegistrationProvider parent)
            {
                _adminInfo = adminInfo;
                _parent = parent;
            }

            public RepositoryRegistrationAdminInfo GetRegistration(ObjectId repositoryId)
            {
                // A lookup for the temporary id returns the in-memory registration and never
                // reaches the derived store.
                if (_adminInfo.Id == repositoryId)
                {
                    return _adminInfo;
                }

                return _parent.GetRegistration(repositoryId);
            }

            public RepositoryConnectionResult ConnectRepository(RepositoryConnectionDescriptor connectionDescriptor)
            {
                // Opening another connection through the temporary registration is refused; any
                // other registration is connected through the parent.
                if (connectionDescriptor.RegistrationId == _adminInfo.Id)
                {
                    throw new NotSupportedException();
                }

                return _parent.ConnectRepository(connectionDescriptor);
            }

            public void DisconnectRepository(ObjectId registrationId)
            {
                // Disconnects are always forwarded, including for the temporary id.
                _parent.DisconnectRepository(registrationId);
            }
        }
        #endregion
    }
}
