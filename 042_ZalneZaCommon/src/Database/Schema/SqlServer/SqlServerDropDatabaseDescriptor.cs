using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;




namespace ZalneZa.Common.Database.Schema.SqlServer
{
    /// <summary>
    /// Represents a descriptor holding information about target database for drop.
    /// </summary>
    [DataContract]
    public class SqlServerDropDatabaseDescriptor : DropDatabaseDescriptor, ISqlServerConnectionStringProvider
    {
        /// <summary>
        /// Created lazily on first use and kept for the life of this descriptor.
        /// </summary>
        private SqlServerConnectionStringProvider _connectionStringProvider;


        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerDropDatabaseDescriptor"/> class.
        /// </summary>
        public SqlServerDropDatabaseDescriptor()
            : base(ConnectionStrings.GetSqlConnectionStringBuilder(null))
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerDropDatabaseDescriptor"/> class.
        /// </summary>
        public SqlServerDropDatabaseDescriptor(ISqlConnectionStringBuilder connectionString)
            : base(connectionString.DeepCopy())
        {
        }


        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        [DataMember]
        public string DatabaseName { get; set; }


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
        public new SqlServerDropDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as SqlServerDropDatabaseDescriptor;
        }


        internal override ConnectionStringProvider ConnectionStringProvider
        {
            get
            {
                // Passes this descriptor so the provider reads DatabaseName and the users from it.
                return _connectionStringProvider ?? (_connectionStringProvider = new SqlServerConnectionStringProvider(this));
            }
        }
    }
}
