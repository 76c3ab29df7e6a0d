using System;
using System.Linq;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Administration
{
    /// <summary>
    /// Provides methods for updating, querying and repair the database schema for a repository.
    /// </summary>
    internal class RepositoryDatabaseSchemaManager : IDatabaseSchemaManager
    {
        /// <summary>
        /// Stores the repository registrations for the Repository
        /// </summary>
        private readonly RepositoryRegistrations _registrations;

        /// <summary>
        /// Stores a callback object capable of obtaining credentials for updating repository schema
        /// </summary>
        private readonly IDatabaseSchemaManagerCallback _callback;


        /// <summary>
        /// Initializes a new instance of the RepositoryDatabaseSchemaManager class.
        /// </summary>
        /// <param name="registrations">The registrations.</param>
        /// <param name="callback">The callback.</param>
        public RepositoryDatabaseSchemaManager(RepositoryRegistrations registrations, IDatabaseSchemaManagerCallback callback)
        {
            _registrations = registrations;
            _callback = callback;
        }

        #region IRepositoryDatabaseSchemaManager Members

        /// <summary>
        /// Creates the schema sql.
        /// </summary>
        /// <param name="descriptor">The create database descriptor.</param>
        public void CreateSchema(CreateDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            // Creating the schema goes straight to the registrations collection and needs no
            // existing registration for the tenant.
            _registrations.CreateRepositorySchema(descriptor);
        }

        /// <summary>
        /// Updates the database schema for the tenant.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        public void UpdateSchema(Tenant tenant)
        {
            //  Check preconditions
            ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);

            // Updating needs an existing registration, unlike CreateSchema.
            IRepositoryRegistrationEx registration = FindOrThrow(tenant);

            string adminUsername, adminPassword;
            // Administrator credentials come from the callback on each update and are never stored
            // by this class.
            _callback.OnUpdatingSchema(tenant, out adminUsername, out adminPassword);

            // Only the user name is checked; an empty password is passed through.
            if (string.IsNullOrEmpty(adminUsername))
                throw new ZalneZa.Common.Security.SecurityException(GetType(), 81,
                    "Administrator credentials are required to update the repository schema.");

            try
            {
                // A DatabaseSchemaUpdateException of type FailsRemotely is swallowed and the
                // update counts as done; any other type is rethrown.
                registration.UpdateRepositorySchema(adminUsername, adminPassword);
            }
            catch (DatabaseSchemaUpdateException databaseSchemaUpdateException)
            {
                //  If the remote Repository record was updated, proceed as normal
                if (databaseSchemaUpdateException.ErrorType != SchemaUpdateErrorType.FailsRemotely)
                    throw;
            }
        }

        /// <summary>
        /// Returns the database connection string segments for the database connection associated with the specified tenant.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <returns>The database connection segment (NULL if not found)</returns>
        public IConnectionStringBuilder GetConnection(Tenant tenant)
        {
            ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);

            IRepositoryRegistrationEx registration = Find(tenant);

            // A missing registration gives null here rather than an exception.
            return registration == null ? null : registration.ToBuilder();
        }


        /// <summary>
        /// Creates the database connection string. (Determined by the implementation)
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <param name="connection">The database connection.</param>
        public void CreateConnection(Tenant tenant, IConnectionStringBuilder connection)
        {
            // The registration name and description are built from the tenant, so a tenant "Acme"
            // gets the name "Repository_Acme".
            _registrations.Add(tenant, String.Format("Repository_{0}", tenant), String.Format("Repository database for tenant {0}", tenant), connection);
        }

        /// <summary>
        /// Drops the database connection, deleting its registration content, but not deleting the schema or content in the underlying database.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        public void DropConnection(Tenant tenant)
        {
            // There is no argument check here; an unknown tenant is a no-op, so dropping twice
            // does no harm.
            IRepositoryRegistrationEx registration = Find(tenant);

            if(registration == null)
            {
                return;
            }

            registration.Remove();
        }

        /// <summary>
        /// Tests that a schema structure is ready to accept a Repository object
        /// </summary>
        /// <param name="connection">The connection string defining the schema to test.</param>
        /// <param name="checkSchemaStructure">if set to <c>true</c> [check schema structure].</param>
        /// <returns>
        /// True if the structure is correct; otherwise false
        /// </returns>
        public bool TestConnection(IConnectionStringBuilder connection, bool checkSchemaStructure)
        {
            // An unreachable connection gives false without reaching the schema check.
            if(!_registrations.TryConnection(connection))
            {
                return false;
            }

            if(checkSchemaStructure)
            {
                //  Create a schema access object
                IRepositorySchemaAccess repoSchemaAccessService = _registrations.Manager.Service<IRepositorySchemaAccess>();

                RepositorySchemaStatusDescriptor infoSchemaStatusDescriptor = repoSchemaAccessService.GetSchemaStatus(connection);

                // A schema counts as ready when any version is reported; it is not compared with
                // GetExpectedSchemaVersion.
                return(infoSchemaStatusDescriptor.Version != null);
            }
            return(true);
        }

        /// <summary>
        /// Updates the database connection.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <param name="databaseConnection">The database connection.</param>
        public void UpdateConnection(Tenant tenant, IConnectionStringBuilder databaseConnection)
        {
            //  Check preconditions
            ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);
            ArgumentValidator.IsNotNull("databaseConnection", databaseConnection);

            IRepositoryRegistrationEx registration = FindOrThrow(tenant);

            // The update is persisted only by the Save call that follows.
            registration.Update(databaseConnection);
            registration.Save();
        }

        /// <summary>
        /// Removes the Repository schema from the underlying database (deleting ALL Repository content in the database).
        /// </summary>
        /// <param name="descriptor">The drop database descriptor.</param>
        public void DropSchema(DropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            _registrations.DropRepositorySchema(descriptor);
        }

        /// <summary>
        /// Gets the database schema version number for the specified tenant.
        /// </summary>
        /// <value>The database schema version number.</value>
        /// <returns>NULL if the schema information was not available</returns>
        public Version GetSchemaVersion(Tenant tenant)
        {
            //  Check preconditions
            ArgumentValidator.IsNotNullOrEmpty("tenant", tenant);

            IRepositoryRegistrationEx registrationEx = Find(tenant);

            if(registrationEx == null)
            {
                // Both a missing registration and a missing status descriptor give null.
                return null;
            }

            RepositorySchemaStatusDescriptor descriptor = registrationEx.GetDatabaseSchemaStatusEx();

            return(descriptor==null?null:descriptor.Version);
        }

        /// <summary>
        /// Gets the expected database schema version number for the running player.
        /// </summary>
        /// <value>The expected database schema version number.</value>
        public Version GetExpectedSchemaVersion()
        {
            return _registrations.Manager.DatabaseVersion.SchemaVersion;
        }

        #endregion IRepositoryDatabaseSchemaManager Members

        #region Private methods

        /// <summary>
        /// Looks up the most recent repository registration for the tenant.
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <returns>The repository registration.</returns>
        private IRepositoryRegistrationEx FindOrThrow(Tenant tenant)
        {
            IRepositoryRegistrationEx registration = Find(tenant);

            if (registration == null)
                throw new RepositoryRegistrationNotFound(GetType(), tenant);

            return registration;
        }

        /// <summary>
        /// Finds the specified registration by tenant and database name
        /// </summary>
        /// <param name="tenant">The tenant.</param>
        /// <returns>
        /// The repository registration or NULL if not found
        /// </returns>
        private IRepositoryRegistrationEx Find(Tenant tenant)
        {
            // When several registrations share a tenant, the first in the collection's order is
            // taken.
            System.Collections.Generic.List<IRepositoryRegistrationEx> registrations = ((System.Collections.Generic.IEnumerable<IRepositoryRegistrationEx>)_registrations).Where(r => r.Tenant == tenant).ToList();

            return registrations.FirstOrDefault();
        }

        #endregion Private methods
    }
}
