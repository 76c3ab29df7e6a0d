using System.Runtime.Serialization;
using System.IO;
using System.Diagnostics;

using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema.Internal;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Represents a descriptor for database actions. This is a base class for
    /// <see cref="CreateDatabaseDescriptor"/> and <see cref="DropDatabaseDescriptor"/>.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    [KnownType(typeof(CreateDatabaseDescriptor))]
    [KnownType(typeof(DropDatabaseDescriptor))]
    public abstract class DatabaseActionsDescriptor
    {
        /// <summary>
        /// Holds the connection string packet used by the XML serialization.
        /// The XML serialization cannot serialize interface - we are using
        /// an external class to preserve the connection string builder.
        /// </summary>
        [DataMember]
        private ConnectionStringPacket _packet;

        /// <summary>
        /// Each concrete descriptor supplies its provider-specific strategy for building connection
        /// strings.
        /// </summary>
        internal abstract ConnectionStringProvider ConnectionStringProvider { get; }

        protected DatabaseActionsDescriptor(IConnectionStringBuilder connectionString)
        {
            // A null connection string is rejected because Provider, DebuggerDisplay and
            // serialization all dereference it.
            ArgumentValidator.IsNotNull(nameof(connectionString), connectionString);
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Gets or sets the system user used for the database creation - system
        /// scripts are executed using this user.
        /// </summary>
        [DataMember]
        public DatabaseAuthentication SystemUser { get; set; }

        /// <summary>
        /// Gets or sets the schema user used for the database creation - properties
        /// scripts are executed using this user.
        /// </summary>
        [DataMember]
        public DatabaseAuthentication SchemaUser { get; set; }

        /// <summary>
        /// Gets the provider used for the actions.
        /// </summary>
        public ProviderType Provider => ConnectionString.ProviderType;

        /// <summary>
        /// Gets the initial connection string. It is then resolved
        /// using the helper methods of this class for an means of specific
        /// actions.
        /// </summary>
        public IConnectionStringBuilder ConnectionString { get; private set; }

        /// <summary>
        /// Reads ConnectionString.DataSource.Host, so the debugger view assumes DataSource is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => string.Format(
            "Provider = {0}, Host = '{1}', SystemUser = '{2}'{3}, SchemaUser = '{4}'{5}",
            Provider,
            ConnectionString.DataSource.Host,
            SystemUser != null ? SystemUser.UserIdentity : "<null>",
            SystemUser != null ? $" ({SystemUser.AuthenticationMode})" : string.Empty,
            SchemaUser != null ? SchemaUser.UserIdentity : "<null>",
            SchemaUser != null ? $" ({SchemaUser.AuthenticationMode})" : string.Empty
            );

        /// <summary>
        /// Returns a <see cref="IConnectionStringBuilder"/> modifying the initial
        /// specified connection string in this instance to be used on the system level.
        /// For example, for PostgreSql database, the system database is "postgres".
        /// </summary>
        public IConnectionStringBuilder GetSystemConnectionStringBuilder()
        {
            // The result comes from the provider and, in the providers shown, is a copy, so
            // changing it leaves this descriptor untouched.
            return ConnectionStringProvider.GetSystemConnectionString();
        }

        /// <summary>
        /// Returns a <see cref="IConnectionStringBuilder"/> modifying the initial
        /// specified connection string in this instance to be used to connect
        /// to the database scheme level.
        /// For example, for PostgreSql database, the database scheme is the database name.
        /// </summary>
        public IConnectionStringBuilder GetDatabaseConnectionStringBuilder()
        {
            return ConnectionStringProvider.GetDatabaseConnectionString();
        }

        /// <summary>
        /// Makes a deep copy of this instance.
        /// </summary>
        public DatabaseActionsDescriptor DeepCopy()
        {
            // The serializer is built for the runtime type so subclass data members are written
            // and read back.
            var serializer = new DataContractSerializer(GetType());

            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, this);
                stream.Flush();
                // The stream must be rewound after writing, otherwise ReadObject starts at the end
                // and finds no data.
                stream.Position = 0;
                return serializer.ReadObject(stream) as DatabaseActionsDescriptor;
            }
        }

        #region Serialization

        /// <summary>
        /// The interface-typed builder is packed into a serializable packet just before writing, so
        /// _packet always reflects the current connection string.
        /// </summary>
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            _packet = ConnectionString.Pack();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Restores the builder from the packet; the constructor does not run during
            // DataContract deserialization, so this is the only place ConnectionString is set.
            ConnectionString = _packet.Unpack();
        }

        #endregion
    }
}
