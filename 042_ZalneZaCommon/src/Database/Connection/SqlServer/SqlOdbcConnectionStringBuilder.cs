/*
 * Builds SQL Server connection strings of the Odbc data source type, parsing and emitting text
 * through an OdbcConnectionStringBuilder. Its nested SqlOdbcProperties table knows only ODBC
 * keywords. Driver stands for Provider, so CoerceOutput writes the driver name there. Pooling,
 * lifetime, timeout and related settings are Unsupported. One static table is shared by every
 * instance.
 */
using System.Data.Common;
using System.Data.Odbc;
using ZalneZa.Common.Database.Connection.Internal;

namespace ZalneZa.Common.Database.Connection.SqlServer
{
    internal class SqlOdbcConnectionStringBuilder : SqlConnectionStringBuilderBase
    {
        private static readonly ISqlServerConnectionProperties ConnectionProperties = new SqlOdbcProperties();

        public SqlOdbcConnectionStringBuilder(SqlConnectionStringBuilderBase other)
            : base(other)
        {
        }

        public SqlOdbcConnectionStringBuilder()
        {
        }

        protected internal override IConnectionProperties Properties
        {
            get { return ConnectionProperties; }
        }

        public override DataSourceType DataSourceType { get { return DataSourceType.Odbc; } }

        protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
        {
            // A null or empty string yields an empty builder instead of being passed to the
            // constructor.
            if (string.IsNullOrEmpty(connectionString))
            {
                return new OdbcConnectionStringBuilder();
            }
            return new OdbcConnectionStringBuilder(connectionString);
        }

        /// <summary>
        /// Fills the same ISqlServerConnectionProperties members as SqlConnectionProperties but
        /// with ODBC keyword names, so the base class code works unchanged for ODBC.
        /// </summary>
        internal class SqlOdbcProperties : ConnectionPropertiesBase, ISqlServerConnectionProperties
        {
            public SqlOdbcProperties()
            {
                Provider = Prop("Driver");
                // The object cast makes "localhost" the value passed ahead of the keywords; unlike
                // the ADO table, "Data Source" and "Network Address" are not accepted here.
                DataSource = Prop((object)"localhost", "Server", "Address", "Addr");
                UserId = Prop("UID");
                Password = Prop("PWD");
                InitialCatalog = Prop("Database");
                // Only Trusted_Connection maps to integrated security here; CoerceOutput writes it
                // as bool true for ODBC rather than "sspi".
                IntegratedSecurity = Prop("Trusted_Connection");
                Encrypt = Prop("Encrypt");
                // These two are supported, so IsClusterEnabled can report true for ODBC when
                // UseNativeProvider is set and both keys hold values.
                MultiSubnetFailover = Prop(false, "MultiSubnetFailover");
                ApplicationIntent = Prop(System.Data.SqlClient.ApplicationIntent.ReadWrite, "ApplicationIntent");

                // These settings have no ODBC keyword in this table, so they are marked
                // Unsupported.
                ConnectionLifetime = Unsupported;
                Enlist = Unsupported;
                MaxPoolSize = Unsupported;
                MinPoolSize = Unsupported;
                ConnectionReset = Unsupported;
                PersistSecurityInfo = Unsupported;
                Pooling = Unsupported;
                ConnectTimeout = Unsupported;
            }

            public ConnectionProperty Provider { get; private set; }
            public ConnectionProperty UserId { get; private set; }
            public ConnectionProperty ConnectionLifetime { get; private set; }
            public ConnectionProperty ConnectTimeout { get; private set; }
            public ConnectionProperty DataSource { get; private set; }
            public ConnectionProperty Enlist { get; private set; }
            public ConnectionProperty MaxPoolSize { get; private set; }
            public ConnectionProperty MinPoolSize { get; private set; }
            public ConnectionProperty Password { get; private set; }
            public ConnectionProperty PersistSecurityInfo { get; private set; }
            public ConnectionProperty Pooling { get; private set; }
            public ConnectionProperty InitialCatalog { get; private set; }
            public ConnectionProperty Encrypt { get; private set; }
            public ConnectionProperty ConnectionReset { get; private set; }
            public ConnectionProperty IntegratedSecurity { get; private set; }
            public ConnectionProperty MultiSubnetFailover { get; private set; }
            public ConnectionProperty ApplicationIntent { get; private set; }
        }
    }
}
