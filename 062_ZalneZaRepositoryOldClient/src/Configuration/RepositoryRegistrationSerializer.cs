using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Writes and reads a registration as a CommonObjectStore element: its name, description, tenant,
    /// authentication systems, applications and database connection (the connection string encrypted); the full
    /// form, kept in configuration files, adds its id and state.
    /// </summary>
    internal class RepositoryRegistrationSerializer
    {
        private const int Version = 4;
        private readonly RepositoryRegistrationAdminInfo _info;

        public RepositoryRegistrationSerializer(RepositoryRegistrationAdminInfo info)
        {
            _info = info;
        }

        /// <summary>
        /// alone: the builder's root element is the registration (an export); else a child element is written.
        /// Answers the version written.
        /// </summary>
        public int Save(XmlBuilder builder, bool alone, bool full)
        {
            if (!alone)
            {
                builder.BeginElement("CommonObjectStore");
                builder.AddAttribute("Version", Version);
            }
            if (full)
            {
                builder.AddElement("Id", _info.Id);
                builder.AddElement("State", _info.State);
            }
            builder.AddElement("Name", _info.Name);
            builder.AddElement("Description", _info.Description);
            builder.AddElement("Tenant", _info.Tenant == null ? null : _info.Tenant.Name);
            AddIds(builder, "AuthenticationSystems", _info.AuthenticationSystems);
            AddIds(builder, "Applications", _info.Applications);
            var connection = _info.Connection ?? ConnectionStringPacket.Empty;
            builder.BeginElement("Database");
            builder.AddElement("Provider", connection.Provider);
            builder.AddElement("DataSourceType", connection.DataSourceType);
            // The type and the connection string as the repository tools' Database element names them.
            builder.AddElement("Type", connection.Provider == ProviderType.Oracle ? "Oracle9i" : "SqlServer2000");
            builder.AddSecuredElement("ConnectionStringEncrypted", connection.ConnectionString);
            builder.EndElement();
            if (!alone)
                builder.EndElement();
            return Version;
        }

        /// <summary>
        /// Reads the registration at the loader's current element into the info given to the constructor.
        /// </summary>
        public RepositoryRegistrationAdminInfo Load(XmlLoader loader, out int version)
        {
            int readVersion;
            version = loader.ReadAttribute("Version", out readVersion) ? readVersion : loader.CustomVersion;
            loader.ReadElement<ObjectId>("Id", value => _info.Id = ObjectId.IsNullOrEmpty(value) ? null : value);
            loader.ReadElement<RepositoryRegistrationState>("State", value => _info.State = value);
            loader.ReadElement<string>("Name", value => _info.Name = value);
            loader.ReadElement<string>("Description", value => _info.Description = value ?? string.Empty);
            loader.ReadElement<string>("Tenant", value => _info.Tenant = string.IsNullOrEmpty(value) ? null : Tenant.Create(value));
            _info.AuthenticationSystems = ReadIds(loader, "AuthenticationSystems");
            _info.Applications = ReadIds(loader, "Applications");
            if (loader.SelectElement("Database"))
            {
                ProviderType provider = ProviderType.SqlServer;
                DataSourceType dataSourceType = DataSourceType.Ado;
                string connectionString = null;
                // An element the repository tools wrote has their type alone (their Oracle types or SQL Server).
                loader.ReadElement<string>("Type", value => provider = value != null && value.StartsWith("Oracle") ? ProviderType.Oracle : provider);
                loader.ReadElement("Provider", value => provider = value, provider);
                loader.ReadElement("DataSourceType", value => dataSourceType = value, dataSourceType);
                loader.ReadSecuredElement<string>("ConnectionStringEncrypted", value => connectionString = value);
                loader.UnselectElement();
                _info.Connection = new ConnectionStringPacket(provider, dataSourceType, connectionString);
            }
            return _info;
        }

        private static void AddIds(XmlBuilder builder, string name, IEnumerable<ObjectId> ids)
        {
            builder.BeginElement(name);
            foreach (var id in ids ?? new ObjectId[0])
                builder.AddElement("Id", id);
            builder.EndElement();
        }

        private static List<ObjectId> ReadIds(XmlLoader loader, string name)
        {
            var ids = new List<ObjectId>();
            if (loader.SelectElement(name))
            {
                loader.ForEachChildElement(() => loader.ReadElement<ObjectId>(value => ids.Add(value)));
                loader.UnselectElement();
            }
            return ids;
        }
    }
}
