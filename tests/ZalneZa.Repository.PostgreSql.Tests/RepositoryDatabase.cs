/*
 * Creates one fresh repository database per fixture instance and drops it again. The constructor
 * first opens a process-wide application context, then picks a random database name. It has the
 * driver's schema administration create both the database and its schema, connecting through the
 * "postgres" database. Dispose drops the database through a manager connected to the "suite"
 * database, and only then releases the context. The application context is reference-counted under
 * a lock, so fixtures alive at the same time share one context, and the last fixture to go closes
 * it.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Utils;
using ZalneZa.Log;
using ZalneZa.Log.Administration;
using ZalneZa.Repository.Connector;

namespace ZalneZa.Repository.PostgreSql.Tests
{
    /// <summary>
    /// A repository made by the driver's schema administration in a fresh database of the local
    /// PostgreSQL (role, password and database "suite"), and dropped afterwards.
    /// </summary>
    public sealed class RepositoryDatabase : IDisposable
    {
        /// <summary>
        /// The driver as the repository engine loads it: by assembly and class name.
        /// </summary>
        public static readonly AssemblyLoader Driver = new AssemblyLoader("ZalneZa.Repository.PostgreSql", true, null);

        /// <summary>
        /// Sync guards _contexts, the number of live fixtures; the context is created on the first
        /// open and closed on the last close.
        /// </summary>
        private static readonly object Sync = new object();
        private static int _contexts;

        public RepositoryDatabase()
        {
            OpenContext();
            // "zzrepo" plus the first 20 hex digits of a hyphen-free GUID gives a 26-character
            // name that differs for each fixture.
            Name = "zzrepo" + Guid.NewGuid().ToString("N").Substring(0, 20);
            // The target database does not exist yet, so the descriptor connects through the
            // "postgres" database.
            var descriptor = new PostgreSqlCreateDatabaseDescriptor(Builder("postgres")) { DatabaseName = Name, SystemUser = new BasicAuthentication("suite", "suite"), SchemaUser = new BasicAuthentication("suite", "suite") };
            // Both actions are requested: the database itself and then the repository schema
            // inside it.
            descriptor.SetActions(CreateDatabaseAction.CreateDatabase, CreateDatabaseAction.CreateDatabaseSchema);
            using (var admin = CreateSchemaAdministration())
            {
                admin.CreateRepository(descriptor);
            }
        }

        public string Name { get; private set; }

        public string ConnectionString
        {
            // Rebuilt on every read from Builder, always with the fixture's own database name.
            get { return Builder(Name).GetFull(); }
        }

        public static IPostgreConnectionStringBuilder Builder(string database)
        {
            var builder = ConnectionStrings.GetPostgreConnectionStringBuilder();
            builder.DataSource.Host = "localhost";
            builder.DataSource.Port = 5432;
            builder.Database = database;
            builder.UserId = "suite";
            builder.Password = "suite";
            // With pooling off, closed connectors leave no idle session on the repository
            // database; PostgreSQL refuses to drop a database while sessions are connected to it.
            builder.Pooling = false;
            return builder;
        }

        public static IPostgreSqlManager SystemManager
        {
            // Connects to the "suite" database rather than the repository, because a database
            // cannot be dropped from a session connected to it.
            get { return (IPostgreSqlManager)DatabaseAccessFactory.GetByProviderType(ProviderType.PostgreSql).GetDatabaseManager(Builder("suite").GetFull()); }
        }

        public static RepositorySchemaAdministrationBase CreateSchemaAdministration()
        {
            return Driver.CreateObjectByClassName<RepositorySchemaAdministrationBase>("ZalneZa.Repository.PostgreSql.PostgreSqlRepositorySchemaAdministration", false, true);
        }

        public IDatabaseConnector CreateConnector()
        {
            // Init runs before the connector is returned, so callers get a connected connector and
            // must dispose it themselves.
            var connector = Driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.PostgreSql.PostgreSqlConnector", false, true, ConnectionString, false, null);
            connector.Init();
            return connector;
        }

        public void Dispose()
        {
            // The database is dropped while the context is still open; the context is closed
            // afterwards.
            SystemManager.DropDatabase(Name, null);
            CloseContext();
        }

        /// <summary>
        /// The schema administration writes to the application's log: a console tool's context
        /// with a log under the temporary folder, shared by the fixtures alive at one time.
        /// </summary>
        private static void OpenContext()
        {
            lock (Sync)
            {
                // The post-increment means that only the change from 0 to 1 constructs a
                // TestContext. The instance is not kept here; the last CloseContext calls
                // ApplicationContext.Close.
                if (_contexts++ == 0)
                    new TestContext();
            }
        }

        private static void CloseContext()
        {
            lock (Sync)
            {
                // The pre-decrement means that only the change from 1 to 0 closes the context.
                if (--_contexts == 0)
                    ApplicationContext.Close();
            }
        }

        private sealed class TestContext : ApplicationContext
        {
            public TestContext()
                : base(Applications.Get(ApplicationRealm.Repository, ApplicationType.Console),
                       new FileLogClient { LogFileFolder = System.IO.Path.GetTempPath(), Level = LogLevel.Error })
            {
            }

            protected override string RegistryRootPath
            {
                get { return null; }
            }

            protected override IApplicationInfo CreateApplicationInfo()
            {
                // Reports the version of the test assembly itself.
                return new HostInfo();
            }

            // The tool's root is the tests' folder (under the test runner the entry assembly is the runner's).
            protected override string ApplicationPath
            {
                get { return System.IO.Path.GetDirectoryName(typeof(TestContext).Assembly.Location); }
            }
        }

        private sealed class HostInfo : ApplicationInfo
        {
            protected override Version GetVersion()
            {
                return typeof(HostInfo).Assembly.GetName().Version;
            }
        }
    }
}
