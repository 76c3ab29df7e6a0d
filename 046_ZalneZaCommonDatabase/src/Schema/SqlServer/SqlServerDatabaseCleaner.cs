using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema.SqlServer
{
    /// <summary>
    /// Provides abilities to delete the Dorveren data analytics platform database.
    /// </summary>
    internal class SqlServerDatabaseCleaner : DatabaseCleaner<ISqlServerManager, SqlServerDropDatabaseDescriptor>
    {
        #region <Constructors>

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerDatabaseCleaner"/> class.
        /// </summary>
        /// <param name="descriptor">The drop database descriptor.</param>
        public SqlServerDatabaseCleaner(SqlServerDropDatabaseDescriptor descriptor)
            : base(descriptor)
        {
        }

        #endregion

        #region <Helpers>

        /// <summary>
        /// Boosts actual dropping process.
        /// </summary>
        protected override void ExecuteValidation()
        {
            // The manager is fetched before any flag is checked, so a caller without drop rights
            // fails here even when no action is requested.
            ISqlServerManager systemManager = GetSystemManager(); // if system manager cannot be created, it means that we don't have rights to use drop operations
            bool skip;

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropDatabase))
            {
                // The skip result is ignored here; this pass only raises errors for missing
                // entities when SkipNonExisting is false.
                ValidateDropDatabase(systemManager, out skip);
            }

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropSchemaUser))
            {
                ValidateDropSchemaUser(systemManager, out skip);
            }
        }

        /// <summary>
        /// Boosts actual dropping process.
        /// </summary>
        protected override void ExecuteActions()
        {
            // clear pooling first
            GetSystemManager().ClearAllPools();

            // Existence is checked again right before each drop, because state may have changed
            // since ExecuteValidation ran.
            bool skip;
            ISqlServerManager systemManager = GetSystemManager(); // if system manager cannot be created, it means that we don't have rights to use drop operations

            // The database is dropped before the login; the login may still own the database, and
            // the owner is reassigned only in the login step.
            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropDatabase))
            {
                ValidateDropDatabase(systemManager, out skip);
                if (!skip)
                {
                    ExecuteDropDatabase(systemManager);
                }
            }

            if (Descriptor.Actions.HasFlag(DropDatabaseAction.DropSchemaUser))
            {
                // The validator returns the schema user, so the login name comes from the same
                // check that decided whether to skip.
                BasicAuthentication user = ValidateDropSchemaUser(systemManager, out skip);
                if (!skip)
                {
                    ExecuteDropSchemaUser(systemManager, user);
                }
            }
        }

        /// <summary>
        /// Drops the schema user.
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        /// <param name="user">The user.</param>
        private void ExecuteDropSchemaUser(ISqlServerManager systemManager, BasicAuthentication user)
        {
            try
            {
                // set datapase owner if any
                if (!string.IsNullOrEmpty(Descriptor.DatabaseName) && systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
                {
                    // Ownership moves to the system user first, because a login that still owns a
                    // database cannot be dropped.
                    systemManager.SetDatabaseOwner(Descriptor.DatabaseName, Descriptor.SystemUser.UserIdentity);
                }

                systemManager.DropLogin(user.UserIdentity);
            }
            catch (DatabaseException ex)
            {
                // Server errors are wrapped with the login name so the caller can tell which step
                // failed.
                throw new Exceptions.DatabaseActionServerException(GetType(), ex, "Error dropping schema user '{0}'.", user.UserIdentity);
            }
        }

        /// <summary>
        /// Drops the database.
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        private void ExecuteDropDatabase(ISqlServerManager systemManager)
        {
            try
            {
                systemManager.DropDatabase(Descriptor.DatabaseName);
            }
            catch (DatabaseException ex)
            {
                throw new Exceptions.DatabaseActionServerException(GetType(), ex, "Error dropping database '{0}'.", Descriptor.DatabaseName);
            }
        }

        /// <summary>
        /// Validates the requested drop schema user action.
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        /// <param name="skip">
        /// when returns true, there is no point to continue this specific action, it can be skipped.
        /// This happens when dropping non-existing entities with SkipNonExisting setting set to true.</param>
        /// <returns>Schema user authentication.</returns>
        private BasicAuthentication ValidateDropSchemaUser(ISqlServerManager systemManager, out bool skip)
        {
            // Skip starts false, so a missing login is skipped only when SkipNonExisting is set;
            // otherwise ThrowUserMissing raises.
            skip = false;
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot drop schema user.");
            var schemaUser = DescriptorValidator.CheckIfBasicSchemaUser(Descriptor, "Cannot drop schema user.");

            // Only basic schema users reach this point, because CheckIfBasicSchemaUser runs first
            // and supplies the identity looked up here.
            if (!systemManager.DoesLoginExists(schemaUser.UserIdentity))
            {
                if (SkipNonExisting)
                {
                    skip = true;
                }
                else
                {
                    DescriptorValidator.ThrowUserMissing(schemaUser, "Cannot drop schema user.");
                }
            }

            return schemaUser;
        }

        /// <summary>
        /// Validates the requested drop database action
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        /// <param name="skip">
        /// when returns true, there is no point to continue this specific action, it can be skipped.
        /// This happens when dropping non-existing entities with SkipNonExisting setting set to true.</param>
        private void ValidateDropDatabase(ISqlServerManager systemManager, out bool skip)
        {
            skip = false;

            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot drop database.");

            // A missing database with SkipNonExisting set returns at once, so ThrowDatabaseMissing
            // is never reached.
            if (!systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
            {
                if (SkipNonExisting)
                {
                    skip = true;
                    return;
                }

                // Reached only when the database is missing and SkipNonExisting is false.
                DescriptorValidator.ThrowDatabaseMissing(Descriptor.DatabaseName, "Cannot drop database.");
            }
        }

        #endregion
    }
}
