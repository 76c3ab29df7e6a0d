using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Replication
{
    /// <summary>
    /// The replication provider the repository engine hands its exports, imports and copies to. The objects
    /// move through ObjectReplication on the repositories' replication connections and travel in the
    /// container of CommonReplication; a repository other than the one at hand is connected through the
    /// service factory, as its system user.
    /// </summary>
    public class ReplicationProvider : IReplicationProvider
    {
        // The system user the engine connects a repository by its registration with (RepositoryServiceAdminBase).
        private const string SystemUser = "System";
        private const string SystemPasswordEncrypted = "SYSTEM_PASSWORD_PLACEHOLDER";

        private readonly IRepositoryServiceFactory _services;

        public ReplicationProvider(IRepositoryServiceFactory services)
        {
            ArgumentValidator.IsNotNull("services", services);
            _services = services;
        }

        public IRepositoryAccess CopyData(IRepositoryAccess repositoryAccess, ReplicationConfiguration config, ObjectId targetRegistrationId)
        {
            ArgumentValidator.IsNotNullOrEmpty("targetRegistrationId", targetRegistrationId);

            using (var data = ExportData(repositoryAccess, config))
            {
                var target = Connect(targetRegistrationId);
                ImportData(target, config, data);
                return target;
            }
        }

        /// <summary>
        /// Exports the objects the configuration lists, or without a list the administration of the repository
        /// (sso providers, users, groups, roles and projects); the whole repository (area All or Repository)
        /// takes its audit along.
        /// </summary>
        public Stream ExportData(IRepositoryAccess repositoryAccess, ReplicationConfiguration config, string[] customData = null)
        {
            ArgumentValidator.IsNotNull("repositoryAccess", repositoryAccess);
            ArgumentValidator.IsNotNull("config", config);

            var information = new ReplicationDescriptor
            {
                RepositoryId = config.RepositoryId,
                ContentType = config.Area,
                Comment = config.Comment,
                AuditSetting = config.AuditSetting,
                CommandTimeout = config.CommandTimeout,
                HasSsoLink = config.HasSsoLink,
                ApplicationVersion = GetType().Assembly.GetName().Version
            };

            var data = new MemoryStream();
            var audit = new MemoryStream();
            using (var replication = new ObjectReplication { ConnectionOwner = true, SourceConnection = GetConnection(repositoryAccess) })
            {
                replication.StartExport(data, audit);
                foreach (var item in config.ExportedObjects ?? AdministrationObjects(replication))
                {
                    if (replication.SaveObject(item.MetadataType, item.Id))
                        information.Objects.Add(item);
                }
                if (customData != null)
                    replication.SaveObjects(customData);
                if (config.Area == ReplicationArea.All || config.Area == ReplicationArea.Repository)
                    replication.SaveAudit();
                information.DatabaseSchemaVersion = replication.DatabaseSchemaVersion;
            }

            var result = new MemoryStream();
            data.Position = 0;
            audit.Position = 0;
            CommonReplication.WriteReplicationData(result, information, data, audit);
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Imports an export below the configuration's parent; with AllObjects an object that stands in the
        /// repository already is refused, else it is kept. A stream that is no export is refused.
        /// </summary>
        public void ImportData(IRepositoryAccess repositoryAccess, ReplicationConfiguration config, Stream data, Action<string, object> customDataHandler = null)
        {
            ArgumentValidator.IsNotNull("repositoryAccess", repositoryAccess);
            ArgumentValidator.IsNotNull("config", config);
            ArgumentValidator.IsNotNull("data", data);

            using (var reader = CommonReplication.GetReplicationDataReader(data))
            using (var replication = new ObjectReplication { ConnectionOwner = true, TargetConnection = GetConnection(repositoryAccess) })
            {
                reader.IsStreamOwner = false;
                if (customDataHandler != null)
                    replication.OnProcessExternalData += (sender, e) => customDataHandler(e.ObjectType, e.Data);

                var parentType = config.ParentTypePacket == null ? string.Empty : config.ParentTypePacket.Unwrap().MetadataType;
                replication.Import(config.ParentId ?? ObjectId.Empty, parentType, reader.GetReplicationData(), config.GenerateNewIds, config.NewObjectName,
                    config.AllObjects ? ObjectReplication.ImportRule.AllObjects : ObjectReplication.ImportRule.UnknownObjects);

                var audit = reader.GetAuditData();
                if (audit.Length > 0)
                    replication.ImportAudit(audit);
            }
        }

        /// <summary>
        /// Writes the authentication systems the repository holds into its registration.
        /// </summary>
        public void SynchronizeAuthenticationSystems(ObjectId repositoryId)
        {
            ArgumentValidator.IsNotNullOrEmpty("repositoryId", repositoryId);

            var administration = _services.GetRepositoryServiceAdministration();
            var registration = administration.GetRegistration(repositoryId);
            registration.AuthenticationSystems = Connect(repositoryId).GetSsoProviders().Select(provider => provider.Type.Id).ToList();
            administration.UpdateRegistration(null, registration, new RepositoryRegistrationSaveArguments());
        }

        private IRepositoryAccess Connect(ObjectId registrationId)
        {
            return _services.ConnectRepository(new RepositoryConnectionDescriptor(registrationId, SystemUser, SystemPasswordEncrypted)).Access;
        }

        /// <summary>
        /// A replication connection of its own to the repository's database, which the engine serves.
        /// </summary>
        private static IReplicationConnect GetConnection(IRepositoryAccess repositoryAccess)
        {
            var services = repositoryAccess as ITypedServiceProvider;
            var connection = services == null ? null : services.Service<IReplicationConnect>();
            if (connection == null)
                throw new ArgumentException("The repository access serves no replication connection.", "repositoryAccess");
            return connection;
        }

        private static IEnumerable<ReplicationObjectInfo> AdministrationObjects(ObjectReplication replication)
        {
            return replication.GetSsoProviders()
                .Concat(replication.GetAuthorizationObjects())
                .Concat(replication.GetManualUsers())
                .Concat(replication.GetManualGroups())
                .Concat(replication.GetCustomUsers())
                .Concat(replication.GetCustomGroups())
                .Concat(replication.GetSsoRoles())
                .Concat(replication.GetRepositoryRoles())
                .Concat(replication.GetProjects())
                .Select(item => new ReplicationObjectInfo(item.Item1, string.Empty, item.Item2))
                .ToList();
        }
    }
}
