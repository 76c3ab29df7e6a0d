using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;

namespace ZalneZa.Common.Database.Schema.Oracle
{
    /// <summary>
    /// Represents a descriptor for the create database actions. We use a concept
    /// of a database scheme where the database user corresponds to the schema the
    /// user has rights for.
    /// </summary>
    [DataContract]
    public class OracleCreateDatabaseDescriptor : CreateDatabaseDescriptor, IOracleActionsDescriptor
    {
        #region Construction

        /// <summary>
        /// Starts from a fresh Oracle builder with default tablespace settings.
        /// </summary>
        public OracleCreateDatabaseDescriptor()
            : base(ConnectionStrings.GetOracleConnectionStringBuilder())
        {
            TablespaceSettings = new TablespaceSettings();
        }

        /// <summary>
        /// The builder is deep-copied so later changes to the caller's builder do not affect this
        /// descriptor.
        /// </summary>
        public OracleCreateDatabaseDescriptor(IOracleConnectionStringBuilder connectionString)
            : base(connectionString.DeepCopy())
        {
            TablespaceSettings = new TablespaceSettings();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or set the name of the tablespace used in the database.
        /// </summary>
        [DataMember]
        public string Tablespace { get; set; }

        /// <summary>
        /// Private setter; the DataContract serializer still restores it from data.
        /// </summary>
        [DataMember]
        public TablespaceSettings TablespaceSettings { get; private set; }

        public new IOracleConnectionStringBuilder ConnectionString => base.ConnectionString as IOracleConnectionStringBuilder;

        #endregion

        #region Methods
        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public new OracleCreateDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as OracleCreateDatabaseDescriptor;
        }

        protected override DropDatabaseDescriptor InitializeDropDatabaseDescriptor()
        {
            // Tablespace settings are not carried over to the drop descriptor; only the name is.
            return new OracleDropDatabaseDescriptor(ConnectionString)
            {
                Tablespace = Tablespace
            };
        }
        #endregion

        #region Private members
        
        /// <summary>
        /// Created lazily on first use and cached for the lifetime of this instance.
        /// </summary>
        internal override ConnectionStringProvider ConnectionStringProvider => _connectionStringProvider ?? (_connectionStringProvider = new OracleConnectionStringProvider(this));

        private OracleConnectionStringProvider _connectionStringProvider;
        #endregion
    }
}
