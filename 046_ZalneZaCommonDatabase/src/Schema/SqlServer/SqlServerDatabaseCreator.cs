using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.SqlServer;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema.SqlServer
{
    /// <summary>
    /// Provides abilities to create the Dorveren data analytics platform database.
    /// </summary>
    internal class SqlServerDatabaseCreator : DatabaseCreator<ISqlServerManager, SqlServerCreateDatabaseDescriptor>
    {
        #region <Constructors>

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerDatabaseCreator"/> class.
        /// </summary>
        /// <param name="descriptor">The database creation descriptor.</param>
        public SqlServerDatabaseCreator(SqlServerCreateDatabaseDescriptor descriptor)
            : base(descriptor)
        {
        }

        #endregion

        #region <Helpers>

        /// <summary>
        /// Boosts actual creation process.
        /// </summary>
        protected override void ExecuteValidation()
        {
            // The owner step runs only when the login or the database was part of this run; a
            // schema-only run leaves ownership alone.
            var anyUserTasksDefined = false;
            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                // only validation should be performed at this stage as creating of schema user is at this stage not supported
                ValidateCreateSchemaUser(GetSystemManager());
                anyUserTasksDefined = true;
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                ValidateCreateEmptyDatabase(GetSystemManager());
                anyUserTasksDefined = true;
            }

            if (anyUserTasksDefined)
            {
                // An owner created in this run does not exist yet during validation, so its
                // existence check is skipped; the same applies to a database created in this run.
                var useSchemaUser = !Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser);
                var useSystemUser = !Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase);

                // The flags are named crosswise: useSchemaUser is passed as checkOwnerExists and
                // useSystemUser as checkDatabaseExists.
                ValidateSetDatabaseOwner(GetSystemManager(), useSchemaUser, useSystemUser);
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabaseSchema))
            {
                ValidateSchemaInitializer();
            }
        }

        /// <summary>
        /// Boosts actual creation process.
        /// </summary>
        protected override void ExecuteActions()
        {
            var anyUserTasksDefined = false;

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                // The login is created before the database so it exists when it is made owner;
                // each step registers its own rollback.
                ExecuteCreateSchemaUser();
                anyUserTasksDefined = true;
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                ExecuteCreateEmptyDatabase();
                anyUserTasksDefined = true;
            }

            if (anyUserTasksDefined)
            {
                // Runs after both creation steps, so the real pass can check owner and database
                // existence unconditionally.
                ExecuteSetDatabaseOwner();
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabaseSchema))
            {
                // Schema initialization runs last, after ownership is settled.
                ExecuteCreateDatabaseSchema();
            }
        }

        /// <summary>
        /// Creates the schema user.
        /// </summary>
        private void ExecuteCreateSchemaUser()
        {
            ISqlServerManager systemManager = GetSystemManager(); // if system manager cannot be used, it means that we don't have rights to create users
            // Validation is repeated so an existing login raises an error instead of being
            // replaced.
            BasicAuthentication schemaUsers = ValidateCreateSchemaUser(systemManager);
            var definition = new SqlServerLoginDefinition(schemaUsers.UserIdentity, schemaUsers.Password);
            try
            {
                // The rollback is registered only after creation succeeds, so a failed create
                // never queues a drop of something it did not create.
                systemManager.CreateLogin(definition);
                // register rollback action
                RegisterRollbackAction(() => systemManager.DropLogin(definition.LoginName));
            }
            catch (DatabaseException ex)
            {
                throw new Exceptions.DatabaseActionServerException(GetType(), ex, "Error creating schema user '{0}'.", schemaUsers.UserIdentity);
            }
        }

        /// <summary>
        /// Creates an empty database.
        /// </summary>
        private void ExecuteCreateEmptyDatabase()
        {
            ISqlServerManager systemManager = GetSystemManager(); // if system manager cannot be used, it means that we don't have rights to create database
            ValidateCreateEmptyDatabase(systemManager);

            var definition = new SqlServerDatabaseDefinition(Descriptor.DatabaseName);
            definition.Collation = Descriptor.DatabaseSettings.Collation;

            try
            {
                systemManager.CreateDatabase(definition);
                // register rollback action
                RegisterRollbackAction(() => systemManager.DropDatabase(definition.Database));
            }
            catch (DatabaseException ex)
            {
                throw new Exceptions.DatabaseActionServerException(GetType(), ex, "Error creating database '{0}'.", Descriptor.DatabaseName);
            }
        }

        /// <summary>
        /// Makes schema user the owner of the database.
        /// </summary>
        private void ExecuteSetDatabaseOwner()
        {
            ISqlServerManager systemManager = GetSystemManager(); // if system manager cannot be used, it means that we don't have rights to use database
            // Both checks are forced on here, because by this point the owner and database must
            // exist.
            DatabaseAuthentication owner = ValidateSetDatabaseOwner(systemManager, true, true);

            try
            {
                // The previous owner is read before the change so that rollback can restore it.
                var previousOwner = systemManager.GetDatabaseOwner(Descriptor.DatabaseName);
                systemManager.SetDatabaseOwner(Descriptor.DatabaseName, owner.UserIdentity);
                // register rollback action
                RegisterRollbackAction(() => systemManager.SetDatabaseOwner(Descriptor.DatabaseName, previousOwner));
            }
            catch (DatabaseException ex)
            {
                throw new Exceptions.DatabaseActionServerException(GetType(), ex, "Error changing owner of the database '{0}' to '{1}'.", Descriptor.DatabaseName, owner.UserIdentity);
            }
        }

        /// <summary>
        /// Validates requested create schema user action.
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        /// <returns>Instance of the schema user.</returns>
        private BasicAuthentication ValidateCreateSchemaUser(ISqlServerManager systemManager)
        {
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot create schema user.");
            var schemaUser = DescriptorValidator.CheckIfBasicSchemaUser(Descriptor, "Cannot create schema user.");

            if (systemManager.DoesLoginExists(schemaUser.UserIdentity))
            {
                DescriptorValidator.ThrowUserAlreadyExists(schemaUser, "Cannot create schema user.");
            }

            return schemaUser;
        }

        /// <summary>
        /// Validates requested create empty database action.
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        private void ValidateCreateEmptyDatabase(ISqlServerManager systemManager)
        {
            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot create database.");

            if (systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
            {
                DescriptorValidator.ThrowDatabaseAlreadyExists(Descriptor.DatabaseName, "Cannot create database.");
            }
        }

        /// <summary>
        /// Validates requested set database owner action
        /// </summary>
        /// <param name="systemManager">The system manager.</param>
        /// <param name="checkOwnerExists">When set to true, the method checks if the owner user exists.</param>
        /// <param name="checkDatabaseExists">When set to true, the method checks if the database exists.</param>
        /// <returns>
        /// Instance of the owner.
        /// </returns>
        /// <exception cref="ZalneZa.Common.Database.Exceptions.DatabaseException">
        /// Cannot set database owner.
        /// </exception>
        private DatabaseAuthentication ValidateSetDatabaseOwner(ISqlServerManager systemManager, bool checkOwnerExists, bool checkDatabaseExists)
        {
            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot set database owner.");
            // The schema user is the default owner; the system user is used only when no schema
            // user is defined.
            var owner = Descriptor.SchemaUser ?? Descriptor.SystemUser; // schema user is set as default owner of the database, if not, system user is used

            if (checkOwnerExists)
            {
                CheckUserExists(systemManager, owner, "Cannot set database owner.");
            }

            if (checkDatabaseExists && !systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
            {
                DescriptorValidator.ThrowDatabaseMissing(Descriptor.DatabaseName, "Cannot set database owner.");
            }

            return owner;
        }

        /// <summary>
        /// Validates the schema initializer.
        /// </summary>
        /// <exception cref="ZalneZa.Common.Database.Exceptions.DatabaseException">
        /// Cannot initialize database schema.
        /// </exception>
        protected override void ValidateSchemaInitializer()
        {
            if (SchemaInitializer == null)
            {
                DescriptorValidator.ThrowSchemaInitializerNotDefined();
            }

            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot initialize database schema.");
            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot initialize database schema.");
        }

        /// <summary>
        /// Checks if user exists and if not, throws an exception.
        /// </summary>
        /// <param name="systemManager">An instance of SqlServer.</param>
        /// <param name="user">User to check.</param>
        /// <param name="errorMessage">The error message.</param>
        private void CheckUserExists(ISqlServerManager systemManager, DatabaseAuthentication user, string errorMessage)
        {
            // A RunAsCurrentUser identity has no login to look up, so it is treated as existing.
            if (user.AuthenticationMode == AuthenticationMode.RunAsCurrentUser)
            {
                // always exists
                return;
            }

            if (!systemManager.DoesLoginExists(user.UserIdentity))
            {
                DescriptorValidator.ThrowUserMissing(user, errorMessage);
            }
        }

        #endregion
    }
}
