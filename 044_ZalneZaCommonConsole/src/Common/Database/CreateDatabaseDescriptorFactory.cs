using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common.Database
{
    /// <summary>
    /// The create database descriptor factory.
    /// </summary>
    public class CreateDatabaseDescriptorFactory : DatabaseActionsDescriptorFactory<CreateDatabaseDescriptor>
    {
        /// <summary>
        /// The _default database name.
        /// </summary>
        private readonly string _defaultDatabaseName;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateDatabaseDescriptorFactory"/> class.
        /// </summary>
        /// <param name="arguments">
        /// The job arguments.
        /// </param>
        /// <param name="defaultDatabaseName">
        /// The default database name.
        /// </param>
        public CreateDatabaseDescriptorFactory(IArgumentProvider arguments, string defaultDatabaseName = null)
            : base(arguments)
        {
            // Null is allowed here. It is passed to SetString as the fallback when the database
            // name argument is absent.
            _defaultDatabaseName = defaultDatabaseName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateDatabaseDescriptorFactory"/> class.
        /// </summary>
        /// <param name="arguments">
        /// The job Arguments.
        /// </param>
        /// <param name="providerTypeProvider">
        /// The provider type provider.
        /// </param>
        /// <param name="defaultDatabaseName">
        /// The default database name.
        /// </param>
        public CreateDatabaseDescriptorFactory(IArgumentProvider arguments, IDbProviderProvider providerTypeProvider, string defaultDatabaseName = null)
            : base(arguments, providerTypeProvider)
        {
            _defaultDatabaseName = defaultDatabaseName;
        }

        /// <summary>
        /// Gets the create mode argument.
        /// </summary>
        public virtual ArgId CreateMode
        {
            get
            {
                return DbCreateModeArg.ID;
            }
        }

        /// <summary>
        /// Creates the Sql Server descriptor
        /// </summary>
        /// <returns>
        /// An implementation of <see cref="CreateDatabaseDescriptor"/>
        /// </returns>
        protected sealed override CreateDatabaseDescriptor CreateSqlServerDescriptor()
        {
            // The provider-specific subtype is required: the SqlServer override below casts the
            // descriptor to this type and would throw on any other.
            return new SqlServerCreateDatabaseDescriptor();
        }

        /// <summary>
        /// Creates the Oracle descriptor
        /// </summary>
        /// <returns>
        /// An implementation of <see cref="CreateDatabaseDescriptor"/>
        /// </returns>
        protected sealed override CreateDatabaseDescriptor CreateOracleDescriptor()
        {
            return new OracleCreateDatabaseDescriptor();
        }

        /// <summary>
        /// Creates the PostgreSql descriptor
        /// </summary>
        /// <returns>
        /// An implementation of <see cref="CreateDatabaseDescriptor"/>
        /// </returns>
        protected sealed override CreateDatabaseDescriptor CreatePostgreSqlDescriptor()
        {
            return new PostgreSqlCreateDatabaseDescriptor();
        }

        /// <summary>
        /// The sql server.
        /// </summary>
        /// <param name="descriptor">
        /// The descr.
        /// </param>
        protected sealed override void SqlServer(CreateDatabaseDescriptor descriptor)
        {
            // The base call runs first, so it has already set up the descriptor before the name
            // and collation are filled in. The actions task needs that setup, for example the
            // system user and connection settings.
            base.SqlServer(descriptor);
            var descr = (SqlServerCreateDatabaseDescriptor)descriptor;
            this.SetDatabaseName(descr);
            this.SetCollation(descr);
            // This is the derived-class hook. It runs after the name and collation are set and
            // before the actions are computed, so it can change values that the existence checks
            // read.
            this.SqlServer(descr);
            // The actions are computed last because they depend on the final database name and
            // schema user.
            var actionsTask = new SetActionsTask(this, descr);
            actionsTask.Execute();
        }

        /// <summary>
        /// The sql server.
        /// </summary>
        /// <param name="descriptor">
        /// The descr.
        /// </param>
        protected virtual void SqlServer(SqlServerCreateDatabaseDescriptor descriptor)
        {
        }

        /// <summary>
        /// The oracle.
        /// </summary>
        /// <param name="descriptor">
        /// The descr.
        /// </param>
        protected sealed override void Oracle(CreateDatabaseDescriptor descriptor)
        {
            base.Oracle(descriptor);
            var descr = (OracleCreateDatabaseDescriptor)descriptor;
            // Oracle has no collation step. The database name argument is written to the
            // tablespace instead.
            this.SetDatabaseName(descr);
            this.Oracle(descr);
            var actionsTask = new SetActionsTask(this, descr);
            // The Oracle check looks for the tablespace that SetDatabaseName filled in.
            actionsTask.Execute();
        }

        /// <summary>
        /// The oracle.
        /// </summary>
        /// <param name="descriptor">
        /// The descr.
        /// </param>
        protected virtual void Oracle(OracleCreateDatabaseDescriptor descriptor)
        {
        }

        /// <summary>
        /// The postgre sql.
        /// </summary>
        /// <param name="descriptor">
        /// The descr.
        /// </param>
        protected sealed override void PostgreSql(CreateDatabaseDescriptor descriptor)
        {
            base.PostgreSql(descriptor);
            var descr = (PostgreSqlCreateDatabaseDescriptor)descriptor;
            this.SetDatabaseName(descr);
            this.PostgreSql(descr);
            var actionsTask = new SetActionsTask(this, descr);
            actionsTask.Execute();
        }

        /// <summary>
        /// The postgre sql.
        /// </summary>
        /// <param name="descriptor">
        /// The descr.
        /// </param>
        protected virtual void PostgreSql(PostgreSqlCreateDatabaseDescriptor descriptor)
        {
        }

        /// <summary>
        /// The set database name.
        /// </summary>
        /// <param name="descr">
        /// The descriptor.
        /// </param>
        private void SetDatabaseName(SqlServerCreateDatabaseDescriptor descr)
        {
            // Falls back to the default name given to the constructor, which may be null, when the
            // argument is not present.
            this.SetString(this.DatabaseName, value => descr.DatabaseName = value, this._defaultDatabaseName);
        }

        /// <summary>
        /// The set database name.
        /// </summary>
        /// <param name="descr">
        /// The descriptor.
        /// </param>
        private void SetDatabaseName(OracleCreateDatabaseDescriptor descr)
        {
            // On Oracle the database name argument selects the tablespace. DatabaseName is not set
            // here.
            this.SetString(this.DatabaseName, value => descr.Tablespace = value, this._defaultDatabaseName);
        }

        /// <summary>
        /// The set database name.
        /// </summary>
        /// <param name="descr">
        /// The descriptor.
        /// </param>
        private void SetDatabaseName(PostgreSqlCreateDatabaseDescriptor descr)
        {
            this.SetString(this.DatabaseName, value => descr.DatabaseName = value, this._defaultDatabaseName);
        }

        /// <summary>
        /// The set collation.
        /// </summary>
        /// <param name="descr">
        /// The descriptor.
        /// </param>
        private void SetCollation(SqlServerCreateDatabaseDescriptor descr)
        {
            // The collation is stored on DatabaseSettings after converting the enum with Convert.
            this.SetEnumItem<SqlServerCollation>(this.Collation, value => descr.DatabaseSettings.Collation = value.Convert());
        }

        /// <summary>
        /// The set actions task.
        /// </summary>
        private sealed class SetActionsTask : DbProviderTask
        {
            private readonly IDatabaseManager _manager;

            private readonly CreateDatabaseDescriptor _descriptor;

            private readonly DbCreateMode _mode;

            /// <summary>
            /// Initializes a new instance of the <see cref="SetActionsTask"/> class.
            /// </summary>
            /// <param name="parent">
            /// The parent.
            /// </param>
            /// <param name="descriptor">
            /// The descriptor.
            /// </param>
            public SetActionsTask(CreateDatabaseDescriptorFactory parent, CreateDatabaseDescriptor descriptor)
                : base(KnownDbProviderProviders.Create(descriptor.Provider))
            {
                // The manager and mode below can only be resolved when a system user identity is
                // present. Without one the mode is None, the manager stays null, and every
                // provider method returns without setting Actions.
                ArgumentValidator.IsNotNull("parent", parent);
                ArgumentValidator.IsNotNull("descriptor", descriptor);
                this._descriptor = descriptor;
                if (descriptor.SystemUser != null && !string.IsNullOrEmpty(descriptor.SystemUser.UserIdentity))
                {
                    var factory = DatabaseAccessFactory.GetByProviderType(descriptor.Provider);
                    var connectionString = descriptor.GetSystemConnectionStringBuilder().GetFull();
                    this._manager = factory.GetDatabaseManager(connectionString);
                    // If the create mode argument is absent, Default is used. If it is present,
                    // its flags are combined through AsFlags.
                    this._mode = parent.Arguments.IsPresent(parent.CreateMode) ? ((EnumArgument<DbCreateMode>)parent.Arguments.GetArgument(parent.CreateMode)).AsFlags : DbCreateModeArgument.Default;
                }
                else
                {
                    this._mode = DbCreateMode.None;
                }
            }

            /// <summary>
            /// Sets the Sql Server actions
            /// </summary>
            protected override void SqlServer()
            {
                // This guard must stay ahead of the cast. When the mode is None, _manager was
                // never assigned.
                if (this._mode == DbCreateMode.None)
                {
                    return;
                }

                var manager = (ISqlServerManager)this._manager;
                var descr = (SqlServerCreateDatabaseDescriptor)this._descriptor;
                var databaseExists = manager.DoesDatabaseExist(descr.DatabaseName);
                // A missing schema user, or one using Windows authentication, is treated as
                // existing, so UseOrCreateUser alone never creates it. Only SqlServer
                // authentication triggers a login lookup.
                var userExists = descr.SchemaUser == null || descr.SchemaUser.AuthenticationMode == AuthenticationMode.Windows;
                if (descr.SchemaUser != null && descr.SchemaUser.AuthenticationMode == AuthenticationMode.Basic)
                {
                    userExists = manager.DoesLoginExists(descr.SchemaUser.UserIdentity);
                }

                descr.Actions = GetCreateActions(this._mode, databaseExists, userExists);
            }

            /// <summary>
            /// Sets the Oracle actions
            /// </summary>
            protected override void Oracle()
            {
                if (this._mode == DbCreateMode.None)
                {
                    return;
                }

                var manager = (IOracleManager)this._manager;
                var descr = (OracleCreateDatabaseDescriptor)this._descriptor;
                // On Oracle, "database exists" means the tablespace exists.
                var databaseExists = manager.DoesTablespaceExist(descr.Tablespace);
                var userExists = descr.SchemaUser == null || descr.SchemaUser.AuthenticationMode == AuthenticationMode.Windows;
                // The check compares against AuthenticationMode.Basic on Oracle as well. That
                // is the only mode that leads to a user lookup.
                if (descr.SchemaUser != null && descr.SchemaUser.AuthenticationMode == AuthenticationMode.Basic)
                {
                    userExists = manager.DoesUserExist(descr.SchemaUser.UserIdentity);
                }

                descr.Actions = GetCreateActions(this._mode, databaseExists, userExists);
            }

            /// <summary>
            /// Sets the PostgreSql actions
            /// </summary>
            protected override void PostgreSql()
            {
                if (this._mode == DbCreateMode.None)
                {
                    return;
                }

                var manager = (IPostgreSqlManager)this._manager;
                var descr = (PostgreSqlCreateDatabaseDescriptor)this._descriptor;
                var databaseExists = manager.DoesDatabaseExist(descr.DatabaseName);
                var userExists = descr.SchemaUser == null || descr.SchemaUser.AuthenticationMode == AuthenticationMode.Windows;
                // For PostgreSQL the schema user maps to a role, so the lookup is done by role
                // name.
                if (this._descriptor.SchemaUser != null && descr.SchemaUser.AuthenticationMode == AuthenticationMode.Basic)
                {
                    userExists = manager.DoesRoleExists(descr.SchemaUser.UserIdentity);
                }

                descr.Actions = GetCreateActions(this._mode, databaseExists, userExists);
            }

            /// <summary>
            /// The get create action.
            /// </summary>
            /// <param name="mode">
            /// The mode.
            /// </param>
            /// <param name="databaseExists">
            /// The database exists.
            /// </param>
            /// <param name="userExists">
            /// The user exists.
            /// </param>
            /// <returns>
            /// The <see cref="CreateDatabaseAction"/>.
            /// </returns>
            private static CreateDatabaseAction GetCreateActions(DbCreateMode mode, bool databaseExists, bool userExists)
            {
                var action = CreateDatabaseAction.None;
                // CreateNew and DropAndCreate always request creation, whether or not the database
                // exists. UseOrCreate requests it only when the database is missing.
                if (mode.HasAnyFlag(DbCreateMode.CreateNewDatabase, DbCreateMode.DropAndCreateDatabase))
                {
                    action |= CreateDatabaseAction.CreateDatabase;
                }

                if (!databaseExists && mode.HasAnyFlag(DbCreateMode.UseOrCreateDatabase))
                {
                    action |= CreateDatabaseAction.CreateDatabase;
                }

                // Schema creation is requested for either schema flag. No existence check is made
                // for schemas.
                if (mode.HasAnyFlag(DbCreateMode.CreateNewSchema, DbCreateMode.UseOrCreateSchema))
                {
                    action |= CreateDatabaseAction.CreateDatabaseSchema;
                }

                if (mode.HasAnyFlag(DbCreateMode.CreateNewUser, DbCreateMode.DropAndCreateUser))
                {
                    action |= CreateDatabaseAction.CreateSchemaUser;
                }

                // Example: UseOrCreateUser with a login that already exists adds nothing. With
                // CreateNewUser the same login still gets CreateUser.
                if (!userExists && mode.HasFlag(DbCreateMode.UseOrCreateUser))
                {
                    action |= CreateDatabaseAction.CreateSchemaUser;
                }

                // A mode with none of these flags gives None, meaning nothing needs to be created.
                return action;
            }
        }
    }
}
