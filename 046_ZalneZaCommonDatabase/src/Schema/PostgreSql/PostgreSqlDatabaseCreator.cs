/*
 * Creates a PostgreSQL login role, a database owned by it and the database schema, as selected by
 * CreateDatabaseAction flags, with a validation-only pass that mirrors the real one.
 * ExecuteActions creates the role before the database so that ownership can be assigned
 * afterwards. ExecuteSetDatabaseOwner then hands the database to the schema user, or to the system
 * user when no schema user is given. Each successful server step registers a rollback delegate
 * with the base class: drop role, drop database, or restore the previous owner. Each Execute
 * helper re-validates against the server first and wraps DatabaseException in
 * DatabaseActionServerException.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.PostgreSql;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema.PostgreSql
{
    internal class PostgreSqlDatabaseCreator : DatabaseCreator<IPostgreSqlManager, PostgreSqlCreateDatabaseDescriptor>
    {
        public PostgreSqlDatabaseCreator(PostgreSqlCreateDatabaseDescriptor descriptor)
            : base(descriptor)
        {
        }

        protected override void ExecuteValidation()
        {
            // ownerDefined turns true once a role or a database will be created, and that is what
            // triggers the owner step.
            bool ownerDefined = false;

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                ValidateCreateSchemaUser(GetSystemManager());
                ownerDefined = true;
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                ValidateCreateEmptyDatabase(GetSystemManager());
                ownerDefined = true;
            }

            if (ownerDefined)
            {
                // Objects this run would create cannot be checked for existence in the dry run.
                // Example: with only CreateDatabase set, databaseDefined is false and
                // ownerSpecified is true, so the owner must already exist while the database check
                // is skipped.
                bool databaseDefined = !Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase);
                bool ownerSpecified = !Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser);
                ValidateSetDatabaseOwner(GetSystemManager(), ownerSpecified, databaseDefined);
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabaseSchema))
            {
                ValidateSchemaInitializer();
            }
        }

        protected override void ExecuteActions()
        {
            bool ownerDefined = false;

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                // The role is created first so that it exists when the new database is assigned to
                // it.
                ExecuteCreateSchemaUser();
                ownerDefined = true;
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                ExecuteCreateEmptyDatabase();
                ownerDefined = true;
            }

            if (ownerDefined)
            {
                ExecuteSetDatabaseOwner();
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabaseSchema))
            {
                ExecuteCreateDatabaseSchema();
            }
        }

        private void ExecuteCreateSchemaUser()
        {
            IPostgreSqlManager systemManager = GetSystemManager();
            BasicAuthentication user = ValidateCreateSchemaUser(systemManager);
            PostgreSqlLoginRoleDefinition definition = new PostgreSqlLoginRoleDefinition(user.UserIdentity) { Password = user.Password };

            try
            {
                systemManager.CreateRole(definition);
                // Registered only after CreateRole succeeds; the rollback drops the role by the
                // definition's name.
                RegisterRollbackAction(() => systemManager.DropRole(definition.RoleName));
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error creating schema user '{0}'.",
                    user.UserIdentity);
            }
        }

        private void ExecuteCreateEmptyDatabase()
        {
            IPostgreSqlManager systemManager = GetSystemManager();
            ValidateCreateEmptyDatabase(systemManager);

            PostgreSqlDatabaseDefinition definition = new PostgreSqlDatabaseDefinition(Descriptor.DatabaseName);

            try
            {
                systemManager.CreateDatabase(definition);
                // The rollback for the new database is likewise registered only once
                // CreateDatabase returns without an exception.
                RegisterRollbackAction(() => systemManager.DropDatabase(definition.Database, null));
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error creating database '{0}'.",
                    Descriptor.DatabaseName);
            }
        }

        private void ExecuteSetDatabaseOwner()
        {
            IPostgreSqlManager systemManager = GetSystemManager();
            // Both checks are on, because by this point the owner and the database must exist,
            // whether created here or already present.
            DatabaseAuthentication owner = ValidateSetDatabaseOwner(systemManager, true, true);
            try
            {
                // The current owner is captured before the change so that the rollback can hand
                // the database back.
                string previousOwner = systemManager.GetDatabaseOwner(Descriptor.DatabaseName);
                systemManager.SetDatabaseOwner(Descriptor.DatabaseName, owner.UserIdentity);
                RegisterRollbackAction(() => systemManager.SetDatabaseOwner(Descriptor.DatabaseName, previousOwner));
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error changing owner of the database '{0}' to '{1}'.",
                    Descriptor.DatabaseName,
                    owner.UserIdentity);
            }
        }

        private BasicAuthentication ValidateCreateSchemaUser(IPostgreSqlManager systemManager)
        {
            // 1. Check if the schema user is defined.
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot create schema user.");

            // 2. Check if the schema user is supported by PostgreSQL creation.
            BasicAuthentication user = DescriptorValidator.CheckIfBasicSchemaUser(Descriptor, "Cannot create schema user.");

            // 3. Check if the schema user already exists.
            if (systemManager.DoesRoleExists(user.UserIdentity))
            {
                // Creation treats an existing role as an error; there is no skip path as in the
                // cleaner.
                DescriptorValidator.ThrowUserAlreadyExists(Descriptor.SchemaUser, "Cannot create schema user.");
            }

            return user;
        }

        private void ValidateCreateEmptyDatabase(IPostgreSqlManager systemManager)
        {
            // 1. Check if the name of the database is defined.
            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot create database.");

            // 2. Check if the database already exists.
            if (systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
            {
                DescriptorValidator.ThrowDatabaseAlreadyExists(Descriptor.DatabaseName, "Cannot create database.");
            }
        }

        private DatabaseAuthentication ValidateSetDatabaseOwner(IPostgreSqlManager systemManager, bool checkOwnerExists, bool checkDatabaseExists)
        {
            // 1. Determine the owner.
            DatabaseAuthentication owner = Descriptor.SchemaUser ?? Descriptor.SystemUser;

            // 2. Check if the database name is defined.
            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot set database owner.");

            // 3. Check if the owner exists.
            if (checkOwnerExists)
            {
                // Example: with no SchemaUser and a Windows-authenticated SystemUser, this step
                // passes without a server query because CheckUserExists returns early for Windows
                // mode.
                CheckUserExists(systemManager, owner, "Cannot set database owner.");
            }

            // 4. Check if the database exists.
            if (checkDatabaseExists && !systemManager.DoesDatabaseExist(Descriptor.DatabaseName))
            {
                DescriptorValidator.ThrowDatabaseMissing(Descriptor.DatabaseName, "Cannot set database owner.");
            }

            // The returned owner supplies the role name that ExecuteSetDatabaseOwner assigns.
            return owner;
        }

        protected override void ValidateSchemaInitializer()
        {
            // Only definitions are checked; the initializer runs later in
            // ExecuteCreateDatabaseSchema, and nothing is looked up on the server.
            if (SchemaInitializer == null)
            {
                DescriptorValidator.ThrowSchemaInitializerNotDefined();
            }

            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot initialize database schema.");

            DescriptorValidator.CheckDatabaseDefined(Descriptor.DatabaseName, "Cannot initialize database schema.");
        }

        /// <summary>
        /// Unlike the Oracle creator, this accepts Windows-authenticated users and skips their
        /// existence check; any other user must exist as a role.
        /// </summary>
        private void CheckUserExists(IPostgreSqlManager systemManager, DatabaseAuthentication user, string errorMessage)
        {
            if (user.AuthenticationMode == AuthenticationMode.Windows)
            {
                return;
            }

            if (!systemManager.DoesRoleExists(user.UserIdentity))
            {
                DescriptorValidator.ThrowUserMissing(user, errorMessage);
            }
        }
    }
}
