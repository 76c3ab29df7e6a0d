using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;




namespace ZalneZa.Common.Database.Schema.SqlServer
{
    /// <summary>
    /// Represents a descriptor holding information about target database for creation.
    /// </summary>
    [DataContract]
    public class SqlServerCreateDatabaseDescriptor : CreateDatabaseDescriptor, ISqlServerConnectionStringProvider
    {
        /// <summary>
        /// Created lazily on first use and cached, one provider per descriptor.
        /// </summary>
        private SqlServerConnectionStringProvider _connectionStringProvider;


        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerCreateDatabaseDescriptor"/> class.
        /// </summary>
        public SqlServerCreateDatabaseDescriptor()
            : base(ConnectionStrings.GetSqlConnectionStringBuilder(null))
        {
            // Settings are always present after construction, and the private setter keeps callers
            // from replacing them with null.
            DatabaseSettings = new DatabaseSettings();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerCreateDatabaseDescriptor"/> class.
        /// </summary>
        public SqlServerCreateDatabaseDescriptor(ISqlConnectionStringBuilder connectionString)
            : base(connectionString.DeepCopy())
        {
            // The builder passed in is copied, so later edits by the caller do not reach this
            // descriptor.
            DatabaseSettings = new DatabaseSettings();
        }


        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        [DataMember]
        public string DatabaseName { get; set; }


        /// <summary>
        /// Gets or sets the configuration for the database creation.
        /// </summary>
        /// <value>The configuration.</value>
        [DataMember]
        public DatabaseSettings DatabaseSettings { get; private set; }


        /// <summary>
        /// Gets the connection string for the source database.
        /// </summary>
        /// <value>The connection string</value>
        public new ISqlConnectionStringBuilder ConnectionString
        {
            get
            {
                // Gives null if the base builder is not a SQL builder.
                return base.ConnectionString as ISqlConnectionStringBuilder;
            }
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public new SqlServerCreateDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as SqlServerCreateDatabaseDescriptor;
        }


        /// <summary>
        /// Initializes the drop database descriptor.
        /// </summary>
        /// <returns>The drop database descriptor for created database.</returns>
        protected override DropDatabaseDescriptor InitializeDropDatabaseDescriptor()
        {
            // The drop descriptor targets the same server and database name, so the database
            // created here can be dropped later; its constructor copies the connection string.
            return new SqlServerDropDatabaseDescriptor(ConnectionString) { DatabaseName = DatabaseName };
        }


        internal override ConnectionStringProvider ConnectionStringProvider
        {
            get
            {
                // Not thread-safe: two threads racing on first access may each build a provider,
                // and either one may be kept.
                return _connectionStringProvider ?? (_connectionStringProvider = new SqlServerConnectionStringProvider(this));
            }
        }
    }
}
