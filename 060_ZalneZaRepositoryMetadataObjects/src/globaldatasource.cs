/*
 * Keeps a shared data source connection as a repository object with four stored string properties:
 * Name, Description, SourceType and ConnectionString. ConnectionString holds XML that the typed
 * properties Provider, Host, Port, Database, Username and Password parse into a
 * ConnectionStringContract, kept in CustomData slot 0 and filled on first read. Each typed setter
 * edits that contract and writes the whole XML back to ConnectionString, and OnDataChanged and
 * OnRefreshed drop the slot so the next read parses the stored XML again. The object takes no
 * children: AddChildObject returns false and several child and collection overrides do nothing.
 * GlobalDataSourceHistories creates history entries for a data source through the repository
 * factory.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Content;
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.PostgreSql;
    using ZalneZa.Common.Security;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common.Xml;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a global (shared) data source connection.
    /// </summary>
    public class GlobalDataSource : DataObjectBase
    {
        /// <summary>
        /// See <see cref="ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.GlobalDataSource"/> for more information.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.GlobalDataSource ObjectType = ObjectDescriptors.GlobalDataSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZalneZa.Repository.Metadata.Objects.GlobalDataSource"/>. This constructor is not available to the
        /// the end-users.
        /// </summary>
        protected internal GlobalDataSource()
        {
        }
        #region Metadata - Custom
        /// <summary>
        /// Gets the identification name of the object.
        /// </summary>
        public override string IdentificationName
        {
            // Reads the same stored Name value as the Name property, so setting Name also changes
            // the identification text, with nothing else to keep in step.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }
        #endregion Metadata - Custom

        #region Public members

        /// <summary>
        /// Gets the object type (metadata specification) of this data source.
        /// </summary>
        /// <returns>The object type.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        #endregion Public members

        #region Internal/Protected members

        internal override int InitialCapacity
        {
            get
            {
                return 4; // Name, Description, SourceType, ConnectionString
            }
        }

        internal override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns true, which opts global data sources into the base class's unique-name handling
        /// for Name.
        /// </summary>
        protected override bool MakeNameUnique
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only the raw property data is invalidated, because this object keeps no child
        /// collections of its own to release.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Does nothing: the object keeps no collection field, and History calls the factory on
        /// every read, so no cached collection exists to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Returns false for every object passed in, so a global data source never takes a child,
        /// whatever initializeCollection says.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Updates the all changed properties.
        /// </summary>
        /// <param name="recursive">An option to update all child objects and their dependencies.</param>
        /// <param name="throwException">An option to throw an exception when there is a conflict on save.</param>
        /// <param name="immediateCheckin">An option to checkin immediately.</param>
        /// <returns></returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // If the object is valid and checked out (or new) then update the DB.
            if (IsValid)
            {
                // Only a checked-out or new object is written. A valid object that is neither has
                // nothing pending and counts as success without touching the database.
                if (IsCheckedout || IsNew)
                {
                    // throwException and immediateCheckin are handed straight to UpdateData, and a
                    // false result from it is the only way this method returns false. No children
                    // are updated, since this type accepts none.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            // An invalid object and a valid object with nothing to write both report success here.
            return true;
        }

        /// <summary>
        /// A global data source has no parent, so it matches only a null candidate. For example,
        /// IsMyParent(user, null) gives true, and any non-null object gives false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion Internal/Protected members

        /// <summary>
        /// Gets a collection of history changes for this data source.
        /// </summary>
        public GlobalDataSourceHistories History
        {
            // The factory is called on every read and the result is not kept on this object, so
            // hold on to the returned collection rather than reading History in a loop.
            get { return Repository.Factory.CreateGlobalDataSourceHistories(this.Repository, this); }
        }

        /// <summary>
        /// Gets or sets the name of this connection.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the description of this connection.
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of this connection.
        /// </summary>
        public string SourceType
        {
            get { return GetValue<string>(ObjectType.Properties.SourceType); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.SourceType, value, "SourceType");
                SetValue<string>(ObjectType.Properties.SourceType, value);
            }
        }

        /// <summary>
        /// Gets or sets the connection string of this data source.
        /// </summary>
        public string ConnectionString
        {
            get { return GetValue<string>(ObjectType.Properties.ConnectionString); }

            set
            {
                // Assigning this directly does not update the contract parsed into CustomData.
                // That cached value is dropped only in OnDataChanged and OnRefreshed, after which
                // the next typed read parses the new XML.
                ValidatePropertyValue(ObjectType.Properties.ConnectionString, value, "ConnectionString");
                SetValue<string>(ObjectType.Properties.ConnectionString, value);
            }
        }

        /// <summary>
        /// Initializes with default values.
        /// </summary>
        /// <param name="data">Data array.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name and SourceType start as empty strings. Description and ConnectionString keep
            // whatever the array already holds, and a null or whitespace ConnectionString later
            // parses to a contract that holds only default values.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.SourceType.Index] = string.Empty;
        }

        /// <summary>
        /// Slot numbers in CustomData. ConnectionString is the only slot, matching CustomDataSize
        /// of 1.
        /// </summary>
        private enum CustomDataType
        {
            ConnectionString = 0
        }

        #region Database connection

        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        public ProviderType Provider
        {
            // Reads the contract cached in CustomData slot 0. When the slot is empty,
            // DecipherConnectionString parses ConnectionString to supply it, so repeated reads do
            // not parse the XML again.
            get { return CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString()).Provider; }
            // Changes one field on the cached contract and then writes the whole XML back. The
            // other connection fields therefore keep their current values.
            set { SaveConnectionString(cs => cs.Provider = value); }
        }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        public string Host
        {
            get { return CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString()).Host; }
            set { SaveConnectionString(cs => cs.Host = value); }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        public int Port
        {
            // An empty or whitespace ConnectionString leaves this at 0, and ToBuilder treats 0 or
            // less as "no port" and leaves the builder's own port unchanged.
            get { return CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString()).Port; }
            set { SaveConnectionString(cs => cs.Port = value); }
        }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        public string Database
        {
            get { return CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString()).Database; }
            set { SaveConnectionString(cs => cs.Database = value); }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        public string Username
        {
            get { return CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString()).Username; }
            set { SaveConnectionString(cs => cs.Username = value); }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            // Returns the decrypted text, because Load decrypts the stored Password element while
            // it parses the XML.
            get { return CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString()).Password; }
            set { SaveConnectionString(cs => cs.Password = value); }
        }

        /// <summary>
        /// Gets the database connection string builder.
        /// </summary>
        public IConnectionStringBuilder GetConnectionStringBuilder()
        {
            // Uses DataSourceType.BpModel as the builder type when the caller does not give one.
            return GetConnectionStringBuilder(DataSourceType.BpModel);
        }

        /// <summary>
        /// Gets the database connection string builder.
        /// </summary>
        public IConnectionStringBuilder GetConnectionStringBuilder(DataSourceType type)
        {
            var cs = CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString());

            // The builder gets copies of the contract's strings and numbers, so editing it changes
            // nothing here until it is passed to SetConnectionStringBuilder.
            return cs.ToBuilder(type);
        }

        /// <summary>
        /// Sets the connection string as defined by the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void SetConnectionStringBuilder(IConnectionStringBuilder builder)
        {
            ArgumentValidator.IsNotNull("builder", builder);

            // Update throws ArgumentOutOfRangeException for any provider other than SqlServer,
            // PostgreSql or Oracle. This happens after the common fields are already copied into
            // the cached contract and before ConnectionString is written.
            SaveConnectionString(xml => xml.Update(builder));
        }

        /// <summary>
        /// One slot, indexed by CustomDataType.ConnectionString.
        /// </summary>
        protected internal override int CustomDataSize
        {
            get { return 1; }
        }

        protected override void OnDataChanged(OperationCallType callType)
        {
            base.OnDataChanged(callType);

            // Sync calls clear every slot and other calls clear only the connection string slot.
            // Because CustomDataSize is 1, both branches currently drop the same cached contract.
            if (callType == OperationCallType.Sync)
            {
                CustomData.ClearAll();
            }
            else
            {
                CustomData.ClearData((int)CustomDataType.ConnectionString);
            }
        }

        protected override void OnRefreshed()
        {
            base.OnRefreshed();

            // After a refresh the stored XML may differ, so the parsed contract is dropped and the
            // next typed property read parses it again.
            CustomData.ClearData((int)CustomDataType.ConnectionString);
        }

        private ConnectionStringContract DecipherConnectionString()
        {
            return new ConnectionStringContract(ConnectionString);
        }

        private void SaveConnectionString(Action<ConnectionStringContract> setValue)
        {
            // This is the same cached instance the getters return, so changing it in place also
            // updates the cache before the XML is saved.
            var cs = CustomData.GetData<ConnectionStringContract>((int)CustomDataType.ConnectionString, () => DecipherConnectionString());
            setValue(cs);
            // Save serializes every field, not only the changed one. For example, setting Host to
            // "db01" writes all sixteen elements with the new Host and the other values as they
            // were.
            ConnectionString = cs.Save();
        }

        /// <summary>
        /// In-memory form of the ConnectionString XML. Six fields can be read through the outer
        /// properties, and the ten provider-specific settings are private, reached only through
        /// Load, Save, Update and ToBuilder.
        /// </summary>
        private class ConnectionStringContract
        {
            public ConnectionStringContract(string xml)
            {
                Load(xml);
            }

            public void Update(IConnectionStringBuilder builder)
            {
                Provider = builder.ProviderType;
                Host = builder.DataSource.ToString();
                // The port is nullable in the builder, and a null or non-positive value fails this
                // test, so the contract keeps its previous Port instead of being reset to 0.
                if (builder.DataSource.Port > 0)
                {
                    Port = builder.DataSource.Port.Value;
                }
                Username = builder.UserId;
                Password = builder.Password;
                Enlist = builder.Enlist;
                ConnectTimeout = builder.ConnectTimeout;
                ConnectionLifetime = builder.ConnectionLifetime;

                // Only the branch for the new provider is written. Fields used by other providers
                // keep their old values and are still saved; for example, switching to Oracle
                // leaves the earlier Database in place.
                switch (Provider)
                {
                    case ProviderType.SqlServer:
                        Database = ((ISqlConnectionStringBuilder)builder).InitialCatalog;
                        IntegratedSecurity = ((ISqlConnectionStringBuilder)builder).IntegratedSecurity;
                        Encrypt = ((ISqlConnectionStringBuilder)builder).Encrypt;
                        ConnectionReset = ((ISqlConnectionStringBuilder)builder).ConnectionReset;
                        PersistSecurityInfo = ((ISqlConnectionStringBuilder)builder).PersistSecurityInfo;
                        IsClusterEnabled = ((ISqlConnectionStringBuilder)builder).IsClusterEnabled;
                        break;

                    case ProviderType.PostgreSql:
                        Database = ((IPostgreConnectionStringBuilder)builder).Database;
                        IntegratedSecurity = ((IPostgreConnectionStringBuilder)builder).IntegratedSecurity;
                        CommandTimeout = ((IPostgreConnectionStringBuilder)builder).CommandTimeout;
                        SslMode = ((IPostgreConnectionStringBuilder)builder).SslMode;
                        break;

                    // The Oracle branch copies only PersistSecurityInfo, so Database is neither
                    // taken from an Oracle builder here nor given to one in ToBuilder.
                    case ProviderType.Oracle:
                        PersistSecurityInfo = ((IOracleConnectionStringBuilder)builder).PersistSecurityInfo;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            public IConnectionStringBuilder ToBuilder(DataSourceType type)
            {
                // The provider value picks which concrete builder is created for the requested
                // data source type. The casts in the switch below rely on that builder matching
                // Provider.
                var builder = Provider.ToBuilder(type);

                // Host is parsed into the builder's data source first, and the port is applied
                // after it so a positive stored Port replaces any port taken from Host.
                builder.DataSource.Update(Host);
                if (Port > 0)
                {
                    builder.DataSource.Port = Port;
                }

                builder.UserId = Username;
                builder.Password = Password;
                builder.Enlist = Enlist;
                builder.ConnectTimeout = ConnectTimeout;
                builder.ConnectionLifetime = ConnectionLifetime;

                // Provider-specific values are applied through the same three cases as Update, so
                // the two methods copy the same fields in both directions.
                switch (Provider)
                {
                    case ProviderType.SqlServer:
                        ((ISqlConnectionStringBuilder)builder).InitialCatalog = Database;
                        ((ISqlConnectionStringBuilder)builder).IntegratedSecurity = IntegratedSecurity;
                        ((ISqlConnectionStringBuilder)builder).Encrypt = Encrypt;
                        ((ISqlConnectionStringBuilder)builder).ConnectionReset = ConnectionReset;
                        ((ISqlConnectionStringBuilder)builder).PersistSecurityInfo = PersistSecurityInfo;
                        ((ISqlConnectionStringBuilder)builder).IsClusterEnabled = IsClusterEnabled;
                        break;

                    case ProviderType.PostgreSql:
                        ((IPostgreConnectionStringBuilder)builder).Database = Database;
                        ((IPostgreConnectionStringBuilder)builder).IntegratedSecurity = IntegratedSecurity;
                        ((IPostgreConnectionStringBuilder)builder).CommandTimeout = CommandTimeout;
                        ((IPostgreConnectionStringBuilder)builder).SslMode = SslMode;
                        break;

                    case ProviderType.Oracle:
                        ((IOracleConnectionStringBuilder)builder).PersistSecurityInfo = PersistSecurityInfo;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return builder;
            }

            private void Load(string xml)
            {
                // Null, empty or whitespace XML leaves every field at its default: null strings,
                // zero numbers, false flags and the default enum values.
                if (string.IsNullOrWhiteSpace(xml))
                {
                    return;
                }

                // NOTE: The caller is responsible for try/catch the OperationCanceledException that may happen while
                // loading the XML.
                var loader = new XmlLoader(xml);

                loader.ReadElement<ProviderType>("Provider", value => Provider = value);
                loader.ReadElement<string>("Host", value => Host = value);
                loader.ReadElement<int>("Port", value => Port = value);
                loader.ReadElement<string>("Database", value => Database = value);
                // Username and Password are the only elements that are encrypted in the stored
                // XML. They are decrypted here and encrypted again in Save.
                loader.ReadElement<string>("Username", value => Username = Cryptography.Decrypt(value));
                loader.ReadElement<string>("Password", value => Password = Cryptography.Decrypt(value));
                loader.ReadElement<bool>("IntegratedSecurity", value => IntegratedSecurity = value);
                loader.ReadElement<bool>("Enlist", value => Enlist = value);
                loader.ReadElement<int>("ConnectionLifetime", value => ConnectionLifetime = value);
                loader.ReadElement<int>("ConnectTimeout", value => ConnectTimeout = value);
                // SslMode is kept as an integer in the XML and cast back to PostgreSqlSslMode,
                // matching the (int) cast in Save.
                loader.ReadElement<int>("SslMode", value => SslMode = (PostgreSqlSslMode)value);
                loader.ReadElement<int>("CommandTimeout", value => CommandTimeout = value);
                loader.ReadElement<bool>("IsClusterEnabled", value => IsClusterEnabled = value);
                loader.ReadElement<bool>("PersistSecurityInfo", value => PersistSecurityInfo = value);
                loader.ReadElement<bool>("ConnectionReset", value => ConnectionReset = value);
                loader.ReadElement<bool>("Encrypt", value => Encrypt = value);
            }

            public string Save()
            {
                // NOTE: The caller is responsible for try/catch the OperationCanceledException that may happen while
                // building the XML.
                var builder = new XmlBuilder("ConnectionString", 1);

                // Every element is written each time, including the settings that do not apply to
                // the current Provider, so Load always finds the full set.
                builder.AddElement<ProviderType>("Provider", Provider);
                builder.AddElement<string>("Host", Host);
                builder.AddElement<int>("Port", Port);
                builder.AddElement<string>("Database", Database);
                // A null Username or Password is encrypted as an empty string rather than left
                // out, so a null value does not come back as null after a save and load.
                builder.AddElement<string>("Username", Cryptography.Encrypt(Username ?? string.Empty));
                builder.AddElement<string>("Password", Cryptography.Encrypt(Password ?? string.Empty));
                builder.AddElement<bool>("IntegratedSecurity", IntegratedSecurity);
                builder.AddElement<bool>("Enlist", Enlist);
                builder.AddElement<int>("ConnectionLifetime", ConnectionLifetime);
                builder.AddElement<int>("ConnectTimeout", ConnectTimeout);
                builder.AddElement<int>("SslMode", (int)SslMode);
                builder.AddElement<int>("CommandTimeout", CommandTimeout);
                builder.AddElement<bool>("IsClusterEnabled", IsClusterEnabled);
                builder.AddElement<bool>("PersistSecurityInfo", PersistSecurityInfo);
                builder.AddElement<bool>("ConnectionReset", ConnectionReset);
                builder.AddElement<bool>("Encrypt", Encrypt);

                return builder.Result;
            }

            public ProviderType Provider { get; set; }

            public string Host { get; set; }

            public int Port { get; set; }

            public string Database { get; set; }

            public string Username { get; set; }

            public string Password { get; set; }

            private bool IntegratedSecurity { get; set; }

            private bool Enlist { get; set; }

            private int ConnectionLifetime { get; set; }

            private int ConnectTimeout { get; set; }

            private PostgreSqlSslMode SslMode { get; set; }

            private int CommandTimeout { get; set; }

            private bool IsClusterEnabled { get; set; }

            private bool PersistSecurityInfo { get; set; }

            private bool ConnectionReset { get; set; }

            private bool Encrypt { get; set; }
        }
        #endregion
    }

    #region Collection
    /// <summary>
    /// Represents the collection of global data source history objects. This
    /// object should never be created directly.
    /// </summary>
    public class GlobalDataSourceHistories : HistoryCollectionBase<GlobalDataSourceHistory>
    {
        #region DataCollectionBase members

        /// <summary>
        /// Each history entry is created by the factory with this collection's Repository and
        /// Parent, which ties it to the data source that owns the collection.
        /// </summary>
        protected override GlobalDataSourceHistory CreateHistory()
        {
            return Repository.Factory.CreateGlobalDataSourceHistory(this.Repository, this.Parent);
        }
        #endregion DataCollectionBase members
    }
    #endregion
}
