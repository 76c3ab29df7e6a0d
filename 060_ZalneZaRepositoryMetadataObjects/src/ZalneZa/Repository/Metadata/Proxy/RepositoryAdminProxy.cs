/*
 * Exposes the repository administration service to local callers through a client-side proxy. Each
 * public member wraps the matching remote call in a lambda and hands it to the base class's
 * ExecuteMethod or ExecuteVoidMethod, which supplies the open channel. When the base opens a
 * channel, OnProxyOpened registers an admin session on the server with InitializeAdmin. When the
 * channel closes, OnProxyClosing ends that session with DestroyAdmin. The _initialized flag links
 * these two hooks, and Repository supplies the reconnect used when the session cannot be
 * registered at first.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Services;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Proxy
{
    /// <summary>
    /// Passes the contract name "RepositoryAdministration" and the repository and system-user
    /// identity to the base. Every IRepositoryAdmin member here is a one-line forward to the remote
    /// service.
    /// </summary>
    internal class RepositoryAdminProxy : RepositoryProxyBase<IRepositoryAdmin>, IRepositoryAdmin
    {
        /// <summary>
        /// Set when a channel opens and cleared after DestroyAdmin has been sent, so each close
        /// sends at most one DestroyAdmin per open.
        /// </summary>
        bool _initialized = false;
        /// <summary>
        /// Read only in OnProxyOpened's recovery path. It must be assigned before a channel opens
        /// if that path can run, because Reconnect is called on it directly.
        /// </summary>
        internal Repository Repository { get; set; }
        /// <summary>
        /// Gives admin calls a fixed ten-minute (600 s) receive and send window. Slow operations
        /// such as history drops, renumbering or designer import/export can then finish before the
        /// channel times out.
        /// </summary>
        protected override System.ServiceModel.Channels.Binding CreateBinding(EndpointSecurityMode securityMode)
        {
            var binding = base.CreateBinding(securityMode);
            // Overwrites whatever timeouts the base binding chose, so this value is used
            // regardless of base settings.
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            return binding;
        }
        protected override void OnProxyOpened(IRepositoryAdmin proxy)
        {

            // The flag is raised before the remote call. If InitializeAdmin then throws,
            // OnProxyClosing will still send DestroyAdmin for this channel.
            _initialized = true;
            try
            {
                // The realm id fills the serviceType parameter. The service instance id is null
                // when no factory is present.
                proxy.InitializeAdmin(ApplicationContext.Descriptor.Realm.Id, Factory == null ? null : Factory.ServiceInstanceId, RepositoryId, SystemUser);
            }
            catch (RepositoryActivationException)
            {
                // On an activation failure, the repository reconnects and registration is tried
                // exactly once more. A second exception of any kind propagates out of the open,
                // and base.OnProxyOpened is not reached.
                Repository.Reconnect();
                proxy.InitializeAdmin(ApplicationContext.Descriptor.Realm.Id, Factory == null ? null : Factory.ServiceInstanceId, RepositoryId, SystemUser);
            }
            // The base hook runs only after the server-side admin session exists, so anything the
            // base does on open can already use it.
            base.OnProxyOpened(proxy);
        }
        protected override void OnProxyClosing(IRepositoryAdmin proxy)
        {
            // DestroyAdmin is skipped when no open hook ran for this channel. Clearing the flag
            // afterwards prevents a second DestroyAdmin on a repeated close.
            if (_initialized)
            {
                proxy.DestroyAdmin();
                _initialized = false;
            }
            // The admin session is ended before the base closing logic runs, while the channel is
            // still usable.
            base.OnProxyClosing(proxy);
        }


        public RepositoryAdminProxy(IServiceFactory factory, ObjectId repositoryId, UserAuthentication systemUser)
            : base(factory, "RepositoryAdministration", repositoryId, systemUser)
        {
        }

        /// <summary>
        /// Forwards through the base's execution helper without consulting or changing
        /// _initialized. This is separate from the automatic registration in OnProxyOpened.
        /// </summary>
        public void InitializeAdmin(ObjectId serviceType, ObjectId serviceInstanceId, ObjectId repositoryId, UserAuthentication internalUserCredentials)
        {
            ExecuteVoidMethod(proxy => proxy.InitializeAdmin(serviceType, serviceInstanceId, repositoryId, internalUserCredentials));
        }

        /// <summary>
        /// Unlike the closing hook, this forward leaves _initialized set, so a later close still
        /// sends its own DestroyAdmin.
        /// </summary>
        public void DestroyAdmin()
        {
            ExecuteVoidMethod(proxy => proxy.DestroyAdmin());
        }

        #region Database Interfaces

        public List<DatabaseInterfaceInfo> GetDatabaseInterfaces()
        {
            return ExecuteMethod(proxy => proxy.GetDatabaseInterfaces());
        }

        /// <summary>
        /// rawVersion is passed to the server unchanged as the key of the interface to toggle.
        /// </summary>
        public void EnableDisableDatabaseInterface(string rawVersion, bool enable)
        {
            ExecuteVoidMethod(proxy => proxy.EnableDisableDatabaseInterface(rawVersion, enable));
        }

        #endregion

        #region SSO Management

        public SsoLinkDefinition GetSsoLink()
        {
            return ExecuteMethod(proxy => proxy.GetSsoLink());
        }

        public void ValidateSsoLink(SsoLinkDefinition link)
        {
            ExecuteVoidMethod(proxy => proxy.ValidateSsoLink(link));
        }

        public void SetSsoLink(SsoLinkDefinition link)
        {
            ExecuteVoidMethod(proxy => proxy.SetSsoLink(link));
        }

        public SsoProviderDescriptor RegisterSsoProvider(ObjectId providerId)
        {
            return ExecuteMethod(proxy => proxy.RegisterSsoProvider(providerId));
        }

        public void UnregisterSsoProvider(ObjectId providerId)
        {
            ExecuteVoidMethod(proxy => proxy.UnregisterSsoProvider(providerId));
        }

        public List<SsoSettingDescriptor> GetSsoConfigurationProperties(ObjectId providerId)
        {
            return ExecuteMethod(proxy => proxy.GetSsoConfigurationProperties(providerId));
        }

        public List<Tuple<string, string>> GetSsoConfiguration(ObjectId providerId)
        {
            return ExecuteMethod(proxy => proxy.GetSsoConfiguration(providerId));

        }

        /// <summary>
        /// Returns whatever list of name/value pairs the service produces for the supplied values.
        /// No local checking is done.
        /// </summary>
        public List<Tuple<string, string>> ValidateSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values)
        {
            return ExecuteMethod(proxy => proxy.ValidateSsoConfiguration(providerId, values));
        }

        public void SaveSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values)
        {
            ExecuteVoidMethod(proxy => proxy.SaveSsoConfiguration(providerId, values));
        }

        public SsoMemberInfo GetSsoCurrentUser(ObjectId providerId)
        {
            return ExecuteMethod(proxy => proxy.GetSsoCurrentUser(providerId));
        }

        public bool ValidateSsoMember(SsoMemberInfo member)
        {
            return ExecuteMethod(proxy => proxy.ValidateSsoMember(member));
        }

        public List<string> GetSsoContexts(ObjectId providerId)
        {
            return ExecuteMethod(proxy => proxy.GetSsoContexts(providerId));
        }

        public List<SsoMemberInfo> GetSsoUsers(ObjectId providerId, string context)
        {
            return ExecuteMethod(proxy => proxy.GetSsoUsers(providerId, context));
        }

        public List<SsoMemberInfo> GetSsoGroups(ObjectId providerId, string context)
        {
            return ExecuteMethod(proxy => proxy.GetSsoGroups(providerId, context));
        }

        public List<SsoMemberInfo> GetSsoUserGroups(SsoMemberInfo user)
        {
            return ExecuteMethod(proxy => proxy.GetSsoUserGroups(user));
        }

        public List<SsoMemberInfo> GetSsoGroupMembers(SsoMemberInfo group)
        {
            return ExecuteMethod(proxy => proxy.GetSsoGroupMembers(group));
        }

        public List<SsoMemberInfo> SearchSsoMembers(string context, SsoMemberInfo example, bool searchUsersAndGroups)
        {
            return ExecuteMethod(proxy => proxy.SearchSsoMembers(context, example, searchUsersAndGroups));
        }

        public List<ObjectNotification> TransferAuthenticationObjectsToAuthorizationObjects()
        {
            return ExecuteMethod(proxy => proxy.TransferAuthenticationObjectsToAuthorizationObjects());
        }

        /// <summary>
        /// The member identifier and target object type are sent as given. The server's
        /// notifications are returned to the caller.
        /// </summary>
        public List<ObjectNotification> TransferSsoMemberAuthenticationObjectToAuthorizationObject(string ssoMemberIdentifier, ObjectDescriptor objectType)
        {
            return ExecuteMethod(proxy => proxy.TransferSsoMemberAuthenticationObjectToAuthorizationObject(ssoMemberIdentifier, objectType));
        }

        public List<ObjectNotification> SynchronizeAuthorizationObjectsWithSso()
        {
            return ExecuteMethod(proxy => proxy.SynchronizeAuthorizationObjectsWithSso());
        }
        #endregion

        #region Object History

        /// <summary>
        /// The caller's beforeDate and type filter are sent unchanged; any filtering happens on the
        /// server.
        /// </summary>
        public List<ObjectHistoryInfo> GetObjectHistory(ObjectDescriptor onlyForObjectType, bool withStatistic, DateTime beforeDate)
        {
            return ExecuteMethod(proxy => proxy.GetObjectHistory(onlyForObjectType, withStatistic, beforeDate));
        }

        public void EnableDisableHistory(ObjectDescriptor objectType, bool enable)
        {
            ExecuteVoidMethod(proxy => proxy.EnableDisableHistory(objectType, enable));
        }

        /// <summary>
        /// The removal scope is decided entirely by the server from objectType and beforeDate.
        /// </summary>
        public void DropHistory(ObjectDescriptor objectType, DateTime beforeDate)
        {
            ExecuteVoidMethod(proxy => proxy.DropHistory(objectType, beforeDate));
        }

        #endregion

        #region Obsolete Users/Groups
        public List<ObsoleteUserOrGroupInfo> GetObsoleteUsersAndGroups()
        {
            return ExecuteMethod(proxy => proxy.GetObsoleteUsersAndGroups());
        }

        public List<ObjectNotification> DeleteObsoleteUserOrGroup(ObsoleteUserOrGroupInfo userOrGroup)
        {
            return ExecuteMethod(proxy => proxy.DeleteObsoleteUserOrGroup(userOrGroup));
        }
        #endregion

        #region Authorization Management

        public List<AuthorizationObjectInfo> GetUserAndGroupAuthorizationObjects()
        {
            return ExecuteMethod(proxy => proxy.GetUserAndGroupAuthorizationObjects());
        }

        public AuthorizationObjectInfo GetUserOrGroupAuthorizationObject(string userOrGroupName)
        {
            return ExecuteMethod(proxy => proxy.GetUserOrGroupAuthorizationObject(userOrGroupName));
        }

        public List<ObjectNotification> DeleteUserOrGroupAuthorizationObject(AuthorizationObjectInfo userAuthorizationObject, UserSpecificObjects userObjects)
        {
            return ExecuteMethod(proxy => proxy.DeleteUserOrGroupAuthorizationObject(userAuthorizationObject, userObjects));
        }

        #endregion


        #region object versioning and checkin/out

        public List<CheckedOutObjectInfo> GetCheckedOutObjects(bool sortByUser)
        {
            return ExecuteMethod(proxy => proxy.GetCheckedOutObjects(sortByUser));
        }

        /// <summary>
        /// Takes the same CheckedOutObjectInfo entries that GetCheckedOutObjects returns and gets
        /// back the server's OperationResult list.
        /// </summary>
        public List<OperationResult> CommitObjects(List<CheckedOutObjectInfo> objects)
        {
            return ExecuteMethod(proxy => proxy.CommitObjects(objects));
        }

        public List<OperationResult> RollbackObjects(List<CheckedOutObjectInfo> objects)
        {
            return ExecuteMethod(proxy => proxy.RollbackObjects(objects));
        }

        #endregion

        #region Administration operations

        public void ReorganizeObjectNumbering()
        {
            ExecuteVoidMethod(proxy => proxy.ReorganizeObjectNumbering());
        }
        #endregion


        #region Designer

        /// <summary>
        /// Returns the server's export as a raw byte array. ImportDataForDesigner takes such a byte
        /// array as its data argument.
        /// </summary>
        public byte[] ExportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId)
        {
            return ExecuteMethod(proxy => proxy.ExportDataForDesigner(aleaId, applicationBookingStoreId));
        }

        /// <summary>
        /// The four TransferOperation values and the password flag are passed through unchanged.
        /// The boolean result is whatever the server reports.
        /// </summary>
        public bool ImportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId, TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation, byte[] data, bool alwaysUpdatePassword)
        {
            return ExecuteMethod(proxy => proxy.ImportDataForDesigner(aleaId, applicationBookingStoreId, ssoTransferOperation, cosTransferOperation, apmTransferOperation, absTransferOperation, data, alwaysUpdatePassword));
        }

        #endregion
    }
}
