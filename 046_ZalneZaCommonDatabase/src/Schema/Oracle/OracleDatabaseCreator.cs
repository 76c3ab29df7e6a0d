/*
 * Creates an Oracle tablespace, a schema user bound to it and the database schema, as selected by
 * CreateDatabaseAction flags, with a validation-only pass that mirrors the real one.
 * ExecuteActions creates the tablespace first and then the user. It then points the user's default
 * tablespace at Descriptor.Tablespace and finally runs the schema initializer inherited from the
 * base class. Each successful server step registers a rollback delegate with the base class that
 * undoes it: drop tablespace, drop user, or restore the previous default tablespace. Every Execute
 * helper re-validates against the server before acting and wraps DatabaseException in
 * DatabaseActionServerException.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.Oracle;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema.Oracle
{
    // Create process:
    // 1. Create the tablespace if needed and not existing.
    // 2. Create the schema user if needed and not existing.
    // 3. Change schema user's default tablespace if the tablespace or the schema user was created.
    // 4. Initialize database schema if needed.

    internal class OracleDatabaseCreator : DatabaseCreator<IOracleManager, OracleCreateDatabaseDescriptor>
    {
        public OracleDatabaseCreator(OracleCreateDatabaseDescriptor descriptor)
            : base(descriptor)
        {
        }

        protected override void ExecuteValidation()
        {
            // schemaUserDefined becomes true once a tablespace or a user will be created, and that
            // is what triggers the default-tablespace step.
            bool schemaUserDefined = false;

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                ValidateCreateEmptyDatabase(GetSystemManager());
                schemaUserDefined = true;
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                ValidateCreateSchemaUser(GetSystemManager());
                schemaUserDefined = true;
            }

            if (schemaUserDefined)
            {
                // In the dry run nothing has been created yet, so existence checks are switched
                // off for objects this run would create. Example: with only CreateSchemaUser set,
                // tablespaceDefined is true and schemaUserSpecified is false, so the tablespace
                // must already exist but the user's existence is not checked.
                bool tablespaceDefined = !Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase);
                bool schemaUserSpecified = !Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser);
                // Argument order matters: schemaUserSpecified feeds checkUserExists and
                // tablespaceDefined feeds checkTablespaceExists.
                ValidateSetDefaultTablespace(GetSystemManager(), schemaUserSpecified, tablespaceDefined);
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabaseSchema))
            {
                ValidateSchemaInitializer();
            }
        }

        protected override void ExecuteActions()
        {
            bool schemaUserDefined = false;

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabase))
            {
                // The tablespace is created before the user because the user definition names
                // Descriptor.Tablespace as its tablespace.
                ExecuteCreateEmptyDatabase();
                schemaUserDefined = true;
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateSchemaUser))
            {
                ExecuteCreateSchemaUser();
                schemaUserDefined = true;
            }

            if (schemaUserDefined)
            {
                // Runs after both creations, so it can require that the user and the tablespace
                // now exist.
                ExecuteSetDefaultTablespace();
            }

            if (Descriptor.Actions.HasFlag(CreateDatabaseAction.CreateDatabaseSchema))
            {
                ExecuteCreateDatabaseSchema();
            }
        }

        private void ExecuteCreateSchemaUser()
        {
            IOracleManager systemManager = GetSystemManager();
            BasicAuthentication user = ValidateCreateSchemaUser(systemManager);
            // CreateTablespace is false here; tablespace creation is handled separately by
            // ExecuteCreateEmptyDatabase.
            OracleUserDefinition definition = new OracleUserDefinition(user.UserIdentity, Descriptor.Tablespace)
            {
                Password = user.Password,
                SetDefaultPermissions = true,
                CreateTablespace = false
            };

            try
            {
                systemManager.CreateUser(definition);
                // The rollback is registered only after CreateUser succeeds, so a failed creation
                // leaves nothing from this step to undo.
                RegisterRollbackAction(() => systemManager.DropUser(definition.UserName, null));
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
            IOracleManager systemManager = GetSystemManager();
            ValidateCreateEmptyDatabase(systemManager);

            OracleTablespaceDefinition definition = new OracleTablespaceDefinition(Descriptor.Tablespace);
            definition.InitialTablespaceSize = Descriptor.TablespaceSettings.InitialTablespaceSize;
            definition.MaxTablespaceSize = Descriptor.TablespaceSettings.MaxTablespaceSize;

            try
            {
                systemManager.CreateTablespace(definition);
                // Same pattern as user creation: the drop is registered only once CreateTablespace
                // has returned without an exception.
                RegisterRollbackAction(() => systemManager.DropTablespace(definition.Tablespace));
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error creating tablespace '{0}'.",
                    Descriptor.Tablespace);
            }

        }

        private void ExecuteSetDefaultTablespace()
        {
            IOracleManager systemManager = GetSystemManager();
            // Both existence checks are on, because by this point the user and the tablespace must
            // exist, whether this run created them or they were there already.
            ValidateSetDefaultTablespace(systemManager, true, true);
            try
            {
                // The previous default is read before the change so that the registered rollback
                // can restore it.
                string previousTablespace = systemManager.GetDefaultTablespace(Descriptor.SchemaUser.UserIdentity);
                systemManager.SetDefaultTablespace(Descriptor.SchemaUser.UserIdentity, Descriptor.Tablespace);
                RegisterRollbackAction(() => systemManager.SetDefaultTablespace(Descriptor.SchemaUser.UserIdentity, previousTablespace));
            }
            catch (DatabaseException e)
            {
                throw new DatabaseActionServerException(
                    GetType(),
                    e,
                    "Error changing default tablespace to '{0}'.",
                    Descriptor.Tablespace);
            }
        }

        private BasicAuthentication ValidateCreateSchemaUser(IOracleManager systemManager)
        {
            // 1. Check if the schema user is defined.
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot create schema user.");

            // 2. Check if the schema user is supported by Oracle Database creation.
            BasicAuthentication user = DescriptorValidator.CheckIfBasicSchemaUser(Descriptor, "Cannot create schema user.");

            // 3. Check if the schema user already exists.
            if (systemManager.DoesUserExist(user.UserIdentity))
            {
                // An existing user is always an error for creation; unlike dropping, there is no
                // SkipNonExisting path.
                DescriptorValidator.ThrowUserAlreadyExists(user, "Cannot create schema user.");
            }

            return user;
        }

        private void ValidateCreateEmptyDatabase(IOracleManager systemManager)
        {
            // 1. Check if the name of the tablespace is defined.
            DescriptorValidator.CheckTablespaceDefined(Descriptor.Tablespace, "Cannot create tablespace.");

            // 2. Check if the tablespace already exists.
            if (systemManager.DoesTablespaceExist(Descriptor.Tablespace))
            {
                DescriptorValidator.ThrowTablespaceAlreadyExists(Descriptor.Tablespace, "Cannot create tablespace.");
            }
        }

        private void ValidateSetDefaultTablespace(IOracleManager systemManager, bool checkUserExists, bool checkTablespaceExists)
        {
            // 1. Check if the tablespace name is defined.
            DescriptorValidator.CheckTablespaceDefined(Descriptor.Tablespace, "Cannot set default tablespace.");
            
            // 2. Check if the schema user exists.
            if (checkUserExists)
            {
                // The tablespace name is checked first, then the user, then the tablespace's
                // presence on the server, each check only when its flag asks for it.
                CheckUserExists(systemManager, Descriptor.SchemaUser, "Cannot set default tablespace.");
            }

            // 3. Check if the tablespace exists.
            if (checkTablespaceExists && !systemManager.DoesTablespaceExist(Descriptor.Tablespace))
            {
                DescriptorValidator.ThrowTablespaceMissing(Descriptor.Tablespace, "Cannot set default tablespace.");
            }
        }

        /// <summary>
        /// A Windows-authenticated user is reported as unsupported for the provider before any
        /// server query; any other user must exist on the server.
        /// </summary>
        private void CheckUserExists(IOracleManager systemManager, DatabaseAuthentication user, string errorMessage)
        {
            if (user.AuthenticationMode == AuthenticationMode.Windows)
            {
                DescriptorValidator.ThrowWindowsAuthenticationNotSupported(Descriptor.Provider);
            }

            if (!systemManager.DoesUserExist(user.UserIdentity))
            {
                DescriptorValidator.ThrowUserMissing(user, errorMessage);
            }
        }

        protected override void ValidateSchemaInitializer()
        {
            // Only definitions are checked here; the initializer itself runs later through
            // ExecuteCreateDatabaseSchema.
            if (SchemaInitializer == null)
            {
                DescriptorValidator.ThrowSchemaInitializerNotDefined();
            }

            // Both a schema user and a tablespace name are required, but neither is looked up on
            // the server.
            DescriptorValidator.CheckSchemaUserDefined(Descriptor, "Cannot initialize database schema.");
            DescriptorValidator.CheckTablespaceDefined(Descriptor.Tablespace, "Cannot initialize database schema.");
        }
    }

}
