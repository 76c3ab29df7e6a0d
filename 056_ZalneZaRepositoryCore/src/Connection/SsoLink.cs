using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Core.Connection
{
    /// <summary>
    /// The link of a repository to the repository that holds its sign-on data (users, groups, sso settings),
    /// stored in the repository's sSsoLink table: a registration id, or (in the older form) a database type
    /// and a two-way coded connection string. Without a link the repository holds its sign-on data itself.
    /// </summary>
    internal class SsoLink
    {
        private readonly RepositoryBase _repository;
        private SsoLinkDefinition _definition;

        /// <summary>
        /// Reads the stored link; with forUpdate the link is read again by Save's caller before it changes it.
        /// </summary>
        public SsoLink(RepositoryBase repository, bool forUpdate)
        {
            _repository = repository;
            _definition = Load();
        }

        public bool IsDefined
        {
            get { return _definition.IsDefined; }
        }

        public ObjectId RegistrationId
        {
            get { return _definition.RepositoryId; }
        }

        public SsoLinkDefinition GetDefinition()
        {
            return _definition;
        }

        public void SetDefinition(SsoLinkDefinition definition)
        {
            ArgumentValidator.IsNotNull("definition", definition);
            _definition = definition;
        }

        /// <summary>
        /// Replaces the stored link by this one; an undefined link leaves the table empty.
        /// </summary>
        public void Save()
        {
            var connector = _repository.Connector;
            connector.RunSqlVoid("delete from sSsoLink");
            if (!_definition.IsDefined)
                return;

            string connectionString = null;
            string providerTypeId = null;
            if (_definition.Connection != null && ObjectId.IsNullOrEmpty(_definition.RepositoryId))
            {
                connectionString = Cryptography.CodeTwoWay(_definition.Connection.ConnectionString);
                providerTypeId = GetProviderTypeId(_definition.Connection.Provider.ToString()).ToString();
            }
            connector.RunSqlVoid("insert into sSsoLink (IDSsoLink,IDDBType,Connectionstring,IDRepository) values ({0}, {1}, {2}, {3})",
                ObjectId.NewId().ToString(), providerTypeId, connectionString,
                ObjectId.IsNullOrEmpty(_definition.RepositoryId) ? null : _definition.RepositoryId.ToString());
        }

        /// <summary>
        /// The repository that holds the sign-on data: this one without a link, else the linked one, connected
        /// with the system user (its own link is not followed).
        /// </summary>
        public RepositoryBase GetSsoRepository(string systemUser, string encryptedPassword)
        {
            if (!_definition.IsDefined || ObjectId.IsNullOrEmpty(_definition.RepositoryId) || _definition.RepositoryId == _repository.Registration.Id)
                return _repository;

            var descriptor = new RepositoryConnectionDescriptor(_definition.RepositoryId, systemUser, encryptedPassword) { IgnoreSsoLink = true };
            return (RepositoryBase)_repository.RegistrationProvider.ConnectRepository(descriptor).Access;
        }

        /// <summary>
        /// The database type id of a provider type name (SqlServer, Oracle, PostgreSql).
        /// </summary>
        public static ObjectId GetProviderTypeId(string providerType)
        {
            ProviderType provider;
            Enum.TryParse(providerType, true, out provider);
            switch (provider)
            {
                case ProviderType.Oracle:
                    return BusinessDatabaseProviderID.ORACLE9;
                case ProviderType.PostgreSql:
                    return BusinessDatabaseProviderID.PostgreSQL;
                default:
                    return BusinessDatabaseProviderID.Yukon;
            }
        }

        private SsoLinkDefinition Load()
        {
            using (var table = _repository.Connector.RunSql("select IDRepository, IDDBType, Connectionstring from sSsoLink"))
            {
                if (table.Rows.Count == 0)
                    return new SsoLinkDefinition();

                var row = table.Rows[0];
                var definition = new SsoLinkDefinition(DataConversion.ToObjectId(row[0]));
                var connectionString = row[2] as string;
                if (!string.IsNullOrEmpty(connectionString))
                {
                    var typeId = DataConversion.ToObjectId(row[1]);
                    var provider = typeId == BusinessDatabaseProviderID.ORACLE9 || typeId == BusinessDatabaseProviderID.ORACLE8 ? ProviderType.Oracle
                        : typeId == BusinessDatabaseProviderID.PostgreSQL ? ProviderType.PostgreSql : ProviderType.SqlServer;
                    definition.Connection = new ConnectionStringPacket(provider, DataSourceType.Ado, Cryptography.DecodeTwoWay(connectionString));
                    definition.IsDefined = true;
                }
                return definition;
            }
        }
    }
}
