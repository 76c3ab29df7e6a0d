/*
 * Describes how to drop a PostgreSQL database: the inherited Actions and users plus the
 * DatabaseName to drop. Like the create descriptor, it stores a deep copy of its connection
 * builder. It also lazily creates a PostgreSqlConnectionStringProvider, which reads DatabaseName
 * when it builds the database-level connection string.
 */
using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;

namespace ZalneZa.Common.Database.Schema.PostgreSql
{
    /// <summary>
    /// Represents a descriptor for the drop database actions.
    /// </summary>
    [DataContract]
    public class PostgreSqlDropDatabaseDescriptor : DropDatabaseDescriptor, IPostgreSqlActionsDescriptor
    {
        #region Construction

        public PostgreSqlDropDatabaseDescriptor()
            : base(ConnectionStrings.GetPostgreConnectionStringBuilder())
        {
        }

        /// <summary>
        /// The builder is deep-copied, so a create descriptor and the drop descriptor it produces
        /// hold separate builders.
        /// </summary>
        public PostgreSqlDropDatabaseDescriptor(IPostgreConnectionStringBuilder connectionString)
            : base(connectionString.DeepCopy())
        {
        }

        #endregion

        /// <summary>
        /// Gets or set the name of the database.
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        #region Private members
        
        /// <summary>
        /// Cached provider that is not serialized, so each deep copy creates its own provider on
        /// first use.
        /// </summary>
        internal override ConnectionStringProvider ConnectionStringProvider => _connectionStringProvider ?? (_connectionStringProvider = new PostgreSqlConnectionStringProvider(this));
        private PostgreSqlConnectionStringProvider _connectionStringProvider;
        public new IPostgreConnectionStringBuilder ConnectionString { get { return base.ConnectionString as IPostgreConnectionStringBuilder; } }

        #endregion

        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public new PostgreSqlDropDatabaseDescriptor DeepCopy()
        {
            // The base method round-trips through a DataContractSerializer built for the runtime
            // type, so the cast yields this type.
            return base.DeepCopy() as PostgreSqlDropDatabaseDescriptor;
        }
    }
}
