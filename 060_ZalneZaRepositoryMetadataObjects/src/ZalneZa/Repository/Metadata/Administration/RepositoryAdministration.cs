/*
 * Administration facade over one repository. Most operations go through the Data property, which
 * wraps the IRepositoryAdmin proxy. When no proxy was given, Data throws
 * RepositoryClosedException. Outside a service context, each read of Data also stores this
 * repository's registration id as the current repository on RepositoryLibraryUserContext. SSO
 * collections, roles and permissions are read straight from the Repository, and replication work
 * is handed to Replication together with Metadata. Authorization transfer and synchronization
 * calls pass each notification returned by the proxy to Repository.OnRepositoryObjectChanged. The
 * database interface list, SsoLink and History are each created on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Administration.Objects;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Common.Threading;

namespace ZalneZa.Repository.Metadata.Administration
{
    /// <summary>
    /// Through ITypedServiceProvider, Service&lt;T&gt; hands out extra administration services only
    /// under certain conditions.
    /// </summary>
    internal class RepositoryAdministration : IRepositoryAdministration, ITypedServiceProvider
    {
        /// <summary>
        /// Written to only when reading protocols fails.
        /// </summary>
        private static readonly ILogger Logger = ZalneZa.Log.Logger.GetLogger(typeof(RepositoryAdministration));
        /// <summary>
        /// May be null; Data checks for that on every access.
        /// </summary>
        private readonly IRepositoryAdmin _adminProxy;
        /// <summary>
        /// The same lock object is passed when SsoLink and History are lazily created.
        /// </summary>
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Filled on the first read of DatabaseInterfaces and reused for the life of this instance.
        /// That first fill does not take _syncRoot.
        /// </summary>
        private List<DatabaseInterface> _databaseInterfaces;
        private MetadataHistory _history;
        private SsoLink _ssoLink;

        public RepositoryAdministration(RepositoryMetadata metadata, IRepositoryAdmin proxy)
        {
            // The "as" cast leaves Repository null when the metadata's repository is not the
            // concrete Repository type.
            Repository = metadata.Repository as Repository;
            Metadata = metadata;
            _adminProxy = proxy;
        }

        public IRepositoryMetadata Metadata
        {
            get;
            private set;
        }

        public IDatabaseInterface CurrentDatabaseInterface
        {
            get
            {
                // First throws InvalidOperationException when no interface is flagged current. The
                // cast cannot fail, because the list holds only DatabaseInterface instances.
                return DatabaseInterfaces.First(di => ((DatabaseInterface)di).IsCurrent);
            }
        }

        public IEnumerable<IDatabaseInterface> DatabaseInterfaces
        {
            get
            {
                if (_databaseInterfaces == null)
                {
                    _databaseInterfaces = new List<DatabaseInterface>();

                    // Reading Data here can throw RepositoryClosedException, and in that case no
                    // list is cached.
                    foreach (DatabaseInterfaceInfo info in this.Data.GetDatabaseInterfaces())
                    {
                        _databaseInterfaces.Add(new DatabaseInterface(this, info));
                    }
                }

                return _databaseInterfaces;
            }
        }

        public ISsoLink SsoLink
        {
            get
            {
                // ThreadHelper.EnsureInitialized receives the field, a factory and _syncRoot.
                return ThreadHelper.EnsureInitialized(ref _ssoLink, () => new SsoLink(this), _syncRoot);
            }
        }

        public ISsoProvidersEx SsoProviders
        {
            get
            {
                // Null when the repository's provider collection does not implement
                // ISsoProvidersEx.
                return Repository.SsoProviders as ISsoProvidersEx;
            }
        }

        public IMetadataHistory History
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _history, () => new MetadataHistory(this), _syncRoot);
            }
        }

        public SsoManualGroups ManualGroups
        {
            get
            {
                return Repository.ManualGroups;
            }
        }

        public SsoManualUsers ManualUsers
        {
            get
            {
                return Repository.ManualUsers;
            }
        }

        public SsoCustomGroups CustomGroups
        {
            get
            {
                return Repository.CustomGroups;
            }
        }

        public SsoCustomUsers CustomUsers
        {
            get
            {
                return Repository.CustomUsers;
            }
        }

        public SsoRoles SsoRoles
        {
            get
            {
                return Repository.SsoRoles;
            }
        }

        public SsoPropertyDefinitionSets SsoPropertyDefinitionSets
        {
            get
            {
                return Repository.SsoPropertyDefinitionSets;
            }
        }

        public RepositoryRoles RepositoryRoles
        {
            get
            {
                return Repository.RepositoryRoles;
            }
        }

        public SsoPermissions SsoPermissions
        {
            get
            {
                return Repository.SsoPermissions;
            }
        }

        public SsoSetting SsoSettings
        {
            get
            {
                return Repository.SsoSettings;
            }
        }

        public void TransferAuthenticationObjectsToAuthorizationObjects()
        {
            // Notifications are raised one at a time, in the order the proxy returned them, each
            // with false as the second argument.
            var notifications = Data.TransferAuthenticationObjectsToAuthorizationObjects();

            foreach (ObjectNotification notification in notifications)
            {
                this.Repository.OnRepositoryObjectChanged(notification, false);
            }            
        }

        public void TransferSsoMemberAuthenticationObjectToAuthorizationObject(string ssoMemberIdentifier, ObjectDescriptor objectType)
        {
            var notifications = Data.TransferSsoMemberAuthenticationObjectToAuthorizationObject(ssoMemberIdentifier, objectType);

            foreach (ObjectNotification notification in notifications)
            {
                this.Repository.OnRepositoryObjectChanged(notification, false);
            }
        }

        public void SynchronizeAuthorizationObjectsWithSso()
        {
            var notifications = Data.SynchronizeAuthorizationObjectsWithSso();

            foreach (ObjectNotification notification in notifications)
            {
                this.Repository.OnRepositoryObjectChanged(notification, false);
            }
        }

        public void ReorganizeObjectNumbering()
        {
            // The permission check comes before the proxy call. This method and GetProtocols are
            // the only ones in this class that check permissions.
            Repository.CheckPermission(GetType(), PermissionID.RepositoryPermission.AdministerCOS);
            Data.ReorganizeObjectNumbering();
        }

        public bool ChangePassword(SsoManualUser manualUser, string newPassword, IPasswordCallback callback)
        {
            // Delegates using only the user's name, with null as the second argument.
            return Repository.ChangePassword(manualUser.Name, null, newPassword, callback);
        }

        public void ProtocolAction(string group, string description)
        {
            var info = new ProtocolActionDescriptor
            {
                Group = group,
                Module = Assembly.GetCallingAssembly().GetName().Name,
                Description = description,
                ObjectTypePacket = null
            };

            Repository.Data.ProtocolAction(info);
        }

        public void ProtocolAction(string actionGroup, string format, params object[] values)
        {
            // String.Format throws FormatException on malformed placeholders. The text is parsed
            // as a format even when no values are given, so a literal brace must be written
            // doubled.
            ProtocolAction(actionGroup, String.Format(format, values));
        }

        internal void ProtocolObjectAction(ObjectDescriptor objectDescriptor, string group, string description)
        {
            var info = new ProtocolActionDescriptor
            {
                Group = group,
                Module = Assembly.GetCallingAssembly().GetName().Name,
                Description = description,
                ObjectTypePacket = objectDescriptor,
            };

            Repository.Data.ProtocolAction(info);
        }

        internal void ProtocolObjectAction(DataObjectBase dataObject, string group, string format, params object[] values)
        {
            // Only the object's type descriptor is recorded, and the text is formatted before it
            // is passed on.
            ProtocolObjectAction(dataObject.ObjectTypeDescriptor, group, String.Format(format, values));
        }

        public ProtocolData[] GetProtocols(string[] modules)
        {
            // Both administration permissions are checked before the protocol store is read.
            Repository.CheckPermissions(GetType(), new ObjectId[]
                                                  {
                                                      PermissionID.RepositoryPermission.AdministerCOS,
                                                      PermissionID.SsoPermission.AdministerSSO,
                                                  });
            try
            {
                var infos = Repository.Data.GetProtocols(modules);

                // Each returned record is wrapped in a ProtocolData, keeping the order of the
                // store.
                return infos.Select(p => new ProtocolData(p)).ToArray();
            }
            catch (Exception e)
            {
                // The failure is logged with event id 3010, and the bare throw then rethrows with
                // its original stack trace.
                Logger.Error(3010, e, "Failed to retrieve protocols from database. See inner exception for more details.");
                throw;
            }
        }

        public void ValidatePassword(string userName, string password, UserSecuritySettings settings = null)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("userName", userName);
            ArgumentValidator.IsNotNull("password", password);

            // Settings are serialized only when supplied, otherwise null is sent. This overload
            // passes false as the last flag, where the manual-user overload passes true.
            Repository.Data.ValidatePassword(
                new SecuredString(password),
                userName,
                settings != null ? settings.Serialize() : null,
                false);
        }
        
        /// <summary>
        /// Validates the password against the security settings of the given manual user.
        /// </summary>
        public void ValidatePassword(SsoManualUser manualUser, string password)
        {
            // Arguments are not validated here, so a null manualUser fails with
            // NullReferenceException when Name is read.
            Repository.Data.ValidatePassword(new SecuredString(password), manualUser.Name, manualUser.UserSecurity, true);
        }

        public List<ObsoleteUserOrGroup> GetObsoleteUsersAndGroups()
        {
            List<ObsoleteUserOrGroupInfo> data = Data.GetObsoleteUsersAndGroups();

            // A null answer from the proxy gives the caller null, not an empty list. The same
            // holds for the two lookups below.
            if ( data != null )
            {
                return
                    data.Select(d => new ObsoleteUserOrGroup( this, d)).ToList();
            }

            return null;
        }

        public List<UserOrGroupAuthorizationObject> GetUserAndGroupAuthorizationObjects()
        {
            var data = Data.GetUserAndGroupAuthorizationObjects();

             if ( data != null )
            {
                return
                    data.Select(d => new UserOrGroupAuthorizationObject(this, d)).ToList();
            }

            return null;
        }

        public UserOrGroupAuthorizationObject GetUserOrGroupAuthorizationObject(string userOrGroupName)
        {
            var data = Data.GetUserOrGroupAuthorizationObject( userOrGroupName );

            if ( data != null )
            {
                return new UserOrGroupAuthorizationObject( this, data );
            }

            return null;
        }
        public ICheckedOutObjects GetCheckedOutObjects(bool sortByUser)
        {
            var data = Data.GetCheckedOutObjects(sortByUser);

            // Shares InitCheckedOutObjects with the project variant, so both return null when the
            // proxy returns null.
            return InitCheckedOutObjects(data);
        }

        public ICheckedOutObjects GetProjectCheckedOutObjects(ObjectId projectId)
        {
            var data = Data.GetProjectCheckedOutObjects(projectId);

            return InitCheckedOutObjects(data);
        }

        public T Service<T>() where T : class
        {
            // Each qualifying call builds a new instance. Any other T, or an unmet realm or
            // service condition, returns null.
            if (typeof(T) == typeof(ITotalControlAccess) && ApplicationContext.Descriptor.Realm == ApplicationRealm.Administration)
            {
                return new TotalControlAccess(Metadata) as T;
            }
            // Synchronization also requires a service context, on top of the Administration realm.
            if (typeof(T) == typeof(IRepositorySynchronization) && RepositoryLibraryUserContext.IsService && ApplicationContext.Descriptor.Realm == ApplicationRealm.Administration)
            {
                return new RepositorySynchronization(Repository) as T;
            }

            return null;
        }

        public Stream ExportRepository(string comment = null)
        {
            return Replication.ExportRepository(Metadata, comment);
        }

        public Stream ExportSso(string comment)
        {
            return Replication.ExportSso(Metadata, comment);
        }

        public void ImportRepository(Stream replicationData, bool replaceContent, bool replaceSsoDrivers, bool keepUserSettings)
        {
            // The stream is checked for the repository area before any import starts. ImportSso
            // checks the single sign-on area in the same way.
            Replication.CheckReplicationContent(replicationData, ReplicationArea.Repository);
            Replication.ImportRepository(Metadata, replicationData, replaceContent, replaceSsoDrivers, keepUserSettings);
        }

        public void ImportSso(Stream replicationData, bool replaceContent, bool replaceSsoDrivers)
        {
            Replication.CheckReplicationContent(replicationData, ReplicationArea.SingleSignOn);
            Replication.ImportSso(Metadata, replicationData, replaceContent, replaceSsoDrivers);
        }

        public void CopyRepository(IRepositoryMetadata targetRepository, bool keepUserSettings)
        {
            Replication.CopyRepository(Metadata, targetRepository, keepUserSettings);
        }

        public void CopySso(IRepositoryMetadata targetRepository)
        {
            Replication.CopySso(Metadata, targetRepository);
        }

        public void ExportDataForDesigner(Alea alea, ApplicationBookingStore store, string exportFilepath)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("exportFilepath", exportFilepath);

            // At least one target is required. When both are given, both ids are sent.
            if (alea == null && store == null)
            {
                throw new InvalidOperationException("Alea or store needs to be specified for designer export.");
            }

            var exportData = Data.ExportDataForDesigner(alea != null ? alea.Id : null, store != null ? store.Id : null);

            // WriteAllBytes creates the file or overwrites an existing one.
            File.WriteAllBytes(exportFilepath, exportData);
        }

        public bool ImportDataForDesigner(Alea alea, ApplicationBookingStore store, TransferOperation ssoTransferOperation,
            TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation, string importFile, bool alwaysUpdatePassword)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("importFile", importFile);

            if (alea == null && store == null)
            {
                throw new InvalidOperationException("Alea or store needs to be specified for designer export.");
            }

            // The whole file is read into memory before anything is sent to the proxy.
            var importData = File.ReadAllBytes(importFile);

            return Data.ImportDataForDesigner(alea != null ? alea.Id : null, store != null ? store.Id : null,
                ssoTransferOperation, cosTransferOperation, apmTransferOperation, absTransferOperation, importData,
                alwaysUpdatePassword);

        }

        public bool ImportDataForDesignerCopyAll(Alea alea, ApplicationBookingStore store, string importFile, bool alwaysUpdatePassword)
        {
            // Uses Copy for all four transfer areas; the ReplaceAll variant uses Replace for all
            // four.
            return ImportDataForDesigner(alea, store, TransferOperation.Copy, TransferOperation.Copy, TransferOperation.Copy, TransferOperation.Copy, importFile, alwaysUpdatePassword);
        }

        public bool ImportDataForDesignerReplaceAll(Alea alea, ApplicationBookingStore store, string importFile, bool alwaysUpdatePassword)
        {
            return ImportDataForDesigner(alea, store, TransferOperation.Replace, TransferOperation.Replace, TransferOperation.Replace, TransferOperation.Replace, importFile, alwaysUpdatePassword);
        }

        public Repository Repository
        {
            get;
            private set;
        }

        public IRepositoryAdmin Data
        {
            get
            {
                // A missing proxy means the repository is closed.
                if (_adminProxy == null)
                {
                    throw new RepositoryClosedException(GetType());
                }

                // Outside a service context, the current repository id is set again on every
                // access, so proxy calls run against this repository.
                if (!RepositoryLibraryUserContext.IsService)
                {
                    RepositoryLibraryUserContext.CurrentRepository = Repository.Registration.Id;
                }

                return _adminProxy;
            }
        }

        #region Private methods

        /// <summary>
        /// Builds the checked-out set and links parents. For example, if B's parent is A and both
        /// are in the data, B.Parent becomes A. If A is absent, B gets no parent link.
        /// </summary>
        private CheckedOutObjects InitCheckedOutObjects(IEnumerable<CheckedOutObjectInfo> data)
        {
            if (data != null)
            {
                var objects = new CheckedOutObjects(this);
                // ToDictionary throws ArgumentException if two records share an Id.
                var coObjects = data.Select(d => new CheckedOutObject(d, null, objects)).ToDictionary(d => d.Id);

                foreach (CheckedOutObject coObject in coObjects.Values)
                {
                    objects.Add(coObject);

                    if (!ObjectId.IsNullOrEmpty(coObject.Info.Parent) && coObjects.ContainsKey(coObject.Info.Parent))
                    {
                        coObject.Parent = coObjects[coObject.Info.Parent];
                    }
                }

                return objects;
            }

            // Null input gives null, not an empty collection.
            return null;
        }

        #endregion

        #region Nested types

        #region RepositorySynchronization

        /// <summary>
        /// Created only by Service&lt;T&gt;, and only in a service context within the
        /// Administration realm.
        /// </summary>
        private class RepositorySynchronization : IRepositorySynchronization
        {
            private readonly Repository _repository;

            public RepositorySynchronization(Repository repository)
            {
                _repository = repository;
            }

            public void Synchronize()
            {
                // Goes through AdminData rather than this class's Data property.
                _repository.AdminData.SynchronizeClients();
            }
        }

        #endregion

        #endregion
   }
}
