/*
 * Describes how to create a PostgreSQL database: the inherited Actions and users plus the
 * DatabaseName to create. It holds its own deep copy of the connection builder. A
 * PostgreSqlConnectionStringProvider, created lazily, derives the system and database connection
 * strings from that copy. The base class's ToDropDatabaseDescriptor calls
 * InitializeDropDatabaseDescriptor here to obtain the matching drop descriptor.
 */
using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;

namespace ZalneZa.Common.Database.Schema.PostgreSql
{
    [DataContract]
    public class PostgreSqlCreateDatabaseDescriptor : CreateDatabaseDescriptor, IPostgreSqlActionsDescriptor
    {
        #region Construction

        public PostgreSqlCreateDatabaseDescriptor()
            : base(ConnectionStrings.GetPostgreConnectionStringBuilder())
        {
        }

        /// <summary>
        /// The builder is deep-copied, so later edits by the caller do not reach this descriptor.
        /// </summary>
        public PostgreSqlCreateDatabaseDescriptor(IPostgreConnectionStringBuilder connectionString)
            : base(connectionString.DeepCopy())
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or set the name of the database.
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Hides the base property so that callers get the PostgreSQL builder type without casting.
        /// </summary>
        public new IPostgreConnectionStringBuilder ConnectionString => base.ConnectionString as IPostgreConnectionStringBuilder;

        #endregion

        #region Methods

        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public new PostgreSqlCreateDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as PostgreSqlCreateDatabaseDescriptor;
        }

        /// <summary>
        /// Copies DatabaseName across. The drop descriptor's constructor deep-copies the builder
        /// again, so the create and drop descriptors do not share a builder.
        /// </summary>
        protected override DropDatabaseDescriptor InitializeDropDatabaseDescriptor()
        {
            return new PostgreSqlDropDatabaseDescriptor(ConnectionString)
            {
                DatabaseName = DatabaseName
            };
        }

        #endregion

        #region Private members

        /// <summary>
        /// The provider is created on first use and cached. The field is not a data member, so a
        /// copy made by DeepCopy builds its own provider, bound to the copy itself.
        /// </summary>
        internal override ConnectionStringProvider ConnectionStringProvider => _connectionStringProvider ?? (_connectionStringProvider = new PostgreSqlConnectionStringProvider(this));
        private PostgreSqlConnectionStringProvider _connectionStringProvider;

        #endregion
    }
}
