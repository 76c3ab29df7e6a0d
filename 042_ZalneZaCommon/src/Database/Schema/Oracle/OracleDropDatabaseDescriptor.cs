using System.Runtime.Serialization;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;

namespace ZalneZa.Common.Database.Schema.Oracle
{
    /// <summary>
    /// Represents a descriptor for the drop database actions.
    /// </summary>
    [DataContract]
    public class OracleDropDatabaseDescriptor : DropDatabaseDescriptor, IOracleActionsDescriptor
    {
        #region Construction

        /// <summary>
        /// Starts from a fresh Oracle builder.
        /// </summary>
        public OracleDropDatabaseDescriptor()
            : base(ConnectionStrings.GetOracleConnectionStringBuilder())
        {
        }

        /// <summary>
        /// Copies the builder so the caller's instance remains independent.
        /// </summary>
        public OracleDropDatabaseDescriptor(IOracleConnectionStringBuilder connectionString)
            : base(connectionString.DeepCopy())
        {
        }

        #endregion

        /// <summary>
        /// Gets or set the name of the tablespace used in the database.
        /// </summary>
        [DataMember]
        public string Tablespace { get; set; }

        #region Private members
        
        /// <summary>
        /// Lazily created and cached per instance.
        /// </summary>
        internal override ConnectionStringProvider ConnectionStringProvider => _connectionStringProvider ?? (_connectionStringProvider = new OracleConnectionStringProvider(this));

        private OracleConnectionStringProvider _connectionStringProvider;
        /// <summary>
        /// Hides the base property with the Oracle-specific builder type; the cast yields null if
        /// the stored builder is not an Oracle one.
        /// </summary>
        public new IOracleConnectionStringBuilder ConnectionString { get { return base.ConnectionString as IOracleConnectionStringBuilder; } }

        #endregion

        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public new OracleDropDatabaseDescriptor DeepCopy()
        {
            return base.DeepCopy() as OracleDropDatabaseDescriptor;
        }
    }
}
