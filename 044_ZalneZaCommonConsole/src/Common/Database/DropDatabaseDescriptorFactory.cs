using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;

namespace ZalneZa.Common.Console.Common.Database
{
    /// <summary>
    /// The drop counterpart of <see cref="CreateDatabaseDescriptorFactory"/>: fills a drop descriptor from the job's
    /// database arguments; the drop mode argument chooses the actions (database, schema user, or both).
    /// </summary>
    public class DropDatabaseDescriptorFactory : DatabaseActionsDescriptorFactory<DropDatabaseDescriptor>
    {
        private readonly string _defaultDatabaseName;

        public DropDatabaseDescriptorFactory(IArgumentProvider arguments, string defaultDatabaseName = null)
            : base(arguments)
        {
            _defaultDatabaseName = defaultDatabaseName;
        }

        public DropDatabaseDescriptorFactory(IArgumentProvider arguments, IDbProviderProvider providerTypeProvider, string defaultDatabaseName = null)
            : base(arguments, providerTypeProvider)
        {
            _defaultDatabaseName = defaultDatabaseName;
        }

        public virtual ArgId DropMode
        {
            get
            {
                return DbDropModeArg.ID;
            }
        }

        protected sealed override DropDatabaseDescriptor CreateSqlServerDescriptor()
        {
            return new SqlServerDropDatabaseDescriptor();
        }

        protected sealed override DropDatabaseDescriptor CreateOracleDescriptor()
        {
            return new OracleDropDatabaseDescriptor();
        }

        protected sealed override DropDatabaseDescriptor CreatePostgreSqlDescriptor()
        {
            return new PostgreSqlDropDatabaseDescriptor();
        }

        protected sealed override void SqlServer(DropDatabaseDescriptor descriptor)
        {
            base.SqlServer(descriptor);
            var descr = (SqlServerDropDatabaseDescriptor)descriptor;
            SetString(DatabaseName, value => descr.DatabaseName = value, _defaultDatabaseName);
            SetActions(descr, DropDatabaseAction.DropDatabase);
            SqlServer(descr);
        }

        protected virtual void SqlServer(SqlServerDropDatabaseDescriptor descriptor)
        {
        }

        protected sealed override void Oracle(DropDatabaseDescriptor descriptor)
        {
            base.Oracle(descriptor);
            var descr = (OracleDropDatabaseDescriptor)descriptor;
            // On Oracle the database name argument selects the tablespace.
            SetString(DatabaseName, value => descr.Tablespace = value, _defaultDatabaseName);
            SetActions(descr, DropDatabaseAction.DropTablespace);
            Oracle(descr);
        }

        protected virtual void Oracle(OracleDropDatabaseDescriptor descriptor)
        {
        }

        protected sealed override void PostgreSql(DropDatabaseDescriptor descriptor)
        {
            base.PostgreSql(descriptor);
            var descr = (PostgreSqlDropDatabaseDescriptor)descriptor;
            SetString(DatabaseName, value => descr.DatabaseName = value, _defaultDatabaseName);
            SetActions(descr, DropDatabaseAction.DropDatabase);
            PostgreSql(descr);
        }

        protected virtual void PostgreSql(PostgreSqlDropDatabaseDescriptor descriptor)
        {
        }

        private void SetActions(DropDatabaseDescriptor descriptor, DropDatabaseAction dropDatabase)
        {
            var mode = Arguments.IsPresent(DropMode) ? ((EnumArgument<DbDropMode>)Arguments.GetArgument(DropMode)).AsFlags : DbDropModeArgument.Default;
            var actions = DropDatabaseAction.None;
            if ((mode & DbDropMode.DropDatabase) != 0)
            {
                actions |= dropDatabase;
            }
            if ((mode & DbDropMode.DropUser) != 0)
            {
                actions |= DropDatabaseAction.DropSchemaUser;
            }
            descriptor.Actions = actions;
        }
    }
}
