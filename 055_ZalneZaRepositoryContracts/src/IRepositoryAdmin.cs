#region Using

using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Service.Common;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// IRepositoryAdmin service contract (service administration methods).
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IRepositoryAdmin : IApplicationContract, IApplicationStateFullContract
    {
        /// <summary>
        /// Gets database interfaces.
        /// </summary>
        /// <returns>Database interface list.</returns>
        [OperationContract]
        List<DatabaseInterfaceInfo> GetDatabaseInterfaces();

        /// <summary>
        /// Enables or disables database interface.
        /// </summary>
        /// <param name="rawVersion">The raw version (internal).</param>
        /// <param name="enable">if set to <c>true</c> then enables, else disables.</param>
        [OperationContract]
        void EnableDisableDatabaseInterface(string rawVersion, bool enable);

        /// <summary>
        /// Gets SSO link.
        /// </summary>
        /// <returns>The SSO link.</returns>
        [OperationContract]
        SsoLinkDefinition GetSsoLink();

        /// <summary>
        /// Validates the SSO link.
        /// </summary>
        /// <param name="link">The SSO link.</param>
        [OperationContract]
        void ValidateSsoLink(SsoLinkDefinition link);

        /// <summary>
        /// Sets the SSO link.
        /// </summary>
        /// <param name="link">The SSO link.</param>
        /// <param name="providerId">The provider id.</param>
        /// <param name="authentication">The authentication context.</param>
        [OperationContract]
        void SetSsoLink(SsoLinkDefinition link, ObjectId providerId, AuthenticationContext authentication);

        /// <summary>
        /// Registers the SSO provider.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <returns>The SSO provider descriptor.</returns>
        [OperationContract]
        SsoProviderDescriptor RegisterSsoProvider(ObjectId providerId);

        /// <summary>
        /// Unregisters the SSO provider.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        [OperationContract]
        void UnregisterSsoProvider(ObjectId providerId);

        /// <summary>
        /// Gets the SSO configuration properties.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <returns>The SSO settings.</returns>
        [OperationContract]
        List<SsoSettingDescriptor> GetSsoConfigurationProperties(ObjectId providerId);

        /// <summary>
        /// Gets the SSO configuration.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <returns>The pairs of property key-property value.</returns>
        [OperationContract]
        List<Tuple<string, string>> GetSsoConfiguration(ObjectId providerId);

        /// <summary>
        /// Validates the SSO configuration.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <param name="values">The pairs of property key-property value to validate.</param>
        /// <returns>The pairs of property key-validation state of the property.</returns>
        [OperationContract]
        List<Tuple<string, string>> ValidateSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values);

        /// <summary>
        /// Saves the SSO configuration.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <param name="values">The pairs of property key-property value.</param>
        [OperationContract]
        void SaveSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values);

        /// <summary>
        /// Gets the current SSO User.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <returns>The SSO member informatiom.</returns>
        [OperationContract]
        SsoMemberInfo GetSsoCurrentUser(ObjectId providerId);

        /// <summary>
        /// Validates the SSO member.
        /// </summary>
        /// <param name="member">The SSO member.</param>
        /// <returns>True if SSO member exists, otherwise false.</returns>
        [OperationContract]
        bool ValidateSsoMember(SsoMemberInfo member);

        /// <summary>
        /// Gets the SSO Contexts.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <returns>All available contexts of the specified SSO provider.</returns>
        [OperationContract]
        List<string> GetSsoContexts(ObjectId providerId);

        /// <summary>
        /// Gets the SSO users.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <param name="context">The context.</param>
        /// <returns>All available SSO users of the specified SSO provider.</returns>
        /// <remarks>Maximum for users (depends of SSO provider): 500</remarks>
        [OperationContract]
        List<SsoMemberInfo> GetSsoUsers(ObjectId providerId, string context);

        /// <summary>
        /// Gets the SSO groups.
        /// </summary>
        /// <param name="providerId">The provider id.</param>
        /// <param name="context">The context.</param>
        /// <returns>All available SSO groups of the specified SSO provider.</returns>
        /// <remarks>Maximum for groups (depends of SSO provider): 500</remarks>
        [OperationContract]
        List<SsoMemberInfo> GetSsoGroups(ObjectId providerId, string context);

        /// <summary>
        /// Gets SSO user groups.
        /// </summary>
        /// <param name="user">The SSO user.</param>
        /// <returns>All SSO groups based on the passed user.</returns>
        [OperationContract]
        List<SsoMemberInfo> GetSsoUserGroups(SsoMemberInfo user);

        /// <summary>
        /// Gets the SSO group members.
        /// </summary>
        /// <param name="group">The SSO group.</param>
        /// <returns>All SSO user (direct members only) based on the passed group.</returns>
        [OperationContract]
        List<SsoMemberInfo> GetSsoGroupMembers(SsoMemberInfo group);

        /// <summary>
        /// Searches the SSO members.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="example">The query example.</param>
        /// <param name="searchUsersAndGroups">if set to <c>true</c>, then search SSO users and SSO groups, otherwise only groups.</param>
        /// <param name="limit">The limit, max 500 members (users or groups or users and groups).</param>
        /// <returns>A list of SSO users and groups.</returns>
        [OperationContract]
        List<SsoMemberInfo> SearchSsoMembers(string context, SsoMemberInfo example, bool searchUsersAndGroups, int limit);

        /// <summary>
        /// Transfers tha authentication objects to authorization objects.
        /// </summary>
        /// <returns>
        /// The change notifications for the NotificationService.
        /// </returns>
        [OperationContract]
        List<ObjectNotification> TransferAuthenticationObjectsToAuthorizationObjects();

        /// <summary>
        /// Transfers an authentication object to an authorization object.
        /// </summary>
        /// <param name="ssoMemberIdentifier">The SSO Member Identifier (Context\Name).</param>
        /// <param name="objectTypePacket">The object type packet.</param>
        /// <returns>The change notifications for the NotificationService.</returns>
        [OperationContract]
        List<ObjectNotification> TransferSsoMemberAuthenticationObjectToAuthorizationObject(string ssoMemberIdentifier, ObjectDescriptorPacket objectTypePacket);

        /// <summary>
        /// Synchronizes the authorization objects with the SSO.
        /// </summary>
        /// <returns>The change notifications for the NotificationService.</returns>
        [OperationContract]
        List<ObjectNotification> SynchronizeAuthorizationObjectsWithSso();

        /// <summary>
        /// Returns the history information about the packaging of objects of the specified object type.
        /// </summary>
        /// <param name="objectTypePacket">The object type packet.</param>
        /// <param name="withStatistic">if set to <c>true</c> then the object count is determined.</param>
        /// <param name="beforeDate">The date time instance.</param>
        /// <returns>
        /// The history information about the packaging of objects.
        /// </returns>
        [OperationContract]
        List<ObjectHistoryInfo> GetObjectHistory(ObjectDescriptorPacket objectTypePacket, bool withStatistic, DateTime beforeDate);

        /// <summary>
        /// Enables or disables the history for the object type.
        /// </summary>
        /// <param name="objectTypePacket">The object type packet.</param>
        /// <param name="enable">if set to <c>true</c> then enables, otherwise disables the history of the specified object type.</param>
        [OperationContract]
        void EnableDisableHistory(ObjectDescriptorPacket objectTypePacket, bool enable);

        /// <summary>
        /// Removes the history for the object type.
        /// </summary>
        /// <param name="objectTypePacket">The object type packet.</param>
        /// <param name="beforeDate">Only objects created before passed date time.</param>
        [OperationContract]
        void DropHistory(ObjectDescriptorPacket objectTypePacket, DateTime beforeDate);

        /// <summary>
        /// Gets the obsolete users and groups.
        /// </summary>
        /// <returns>
        /// The obsolete users and groups.
        /// </returns>
        [OperationContract]
        List<ObsoleteUserOrGroupInfo> GetObsoleteUsersAndGroups();

        /// <summary>
        /// Deletes the obsolete user or group.
        /// </summary>
        /// <param name="userOrGroup">The user or group.</param>
        /// <returns>
        /// The change notifications for the NotificationService.
        /// </returns>
        [OperationContract]
        List<ObjectNotification> DeleteObsoleteUserOrGroup(ObsoleteUserOrGroupInfo userOrGroup);

        /// <summary>
        /// Gets the authorization objects for the users and groups.
        /// </summary>
        /// <returns>
        /// The users and groups authorization objects and its lead specific objects.
        /// </returns>
        [OperationContract]
        List<AuthorizationObjectInfo> GetUserAndGroupAuthorizationObjects();

        /// <summary>
        /// Gets the authorization object for the user or group.
        /// </summary>
        /// <param name="userOrGroupName">The user or group name.</param>
        /// <returns>The user or group authorization object.</returns>
        [OperationContract]
        AuthorizationObjectInfo GetUserOrGroupAuthorizationObject(string userOrGroupName);

        /// <summary>
        /// Delete specified user or group managed with authorization object.
        /// </summary>
        /// <param name="userAuthorizationObject">The user or group authorization object.</param>
        /// <param name="userObjects">The user additional objects to be deleted.</param>
        /// <returns>
        /// The change notifications for the NotificationService.
        /// </returns>
        [OperationContract]
        List<ObjectNotification> DeleteUserOrGroupAuthorizationObject(AuthorizationObjectInfo userAuthorizationObject, UserSpecificObjects userObjects);

        /// <summary>
        /// Returns all checked-out objects (Retain, Check-in).
        /// </summary>
        /// <param name="sortByUser">if set to <c>true</c> then sorted by user.</param>
        /// <returns>
        /// All checked-out objects (Retain, Check-in).
        /// </returns>
        [OperationContract]
        List<CheckedOutObjectInfo> GetCheckedOutObjects(bool sortByUser);

        /// <summary>
        /// Returns the checked-out objects (Retain, Check-in) which are assigned to the specified project.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <returns>The checked-out objects (Retain, Check-in).</returns>
        [OperationContract]
        List<CheckedOutObjectInfo> GetProjectCheckedOutObjects(ObjectId projectId);

        /// <summary>
        /// Commits all objects in the Check-in operation mode.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>The Check-in operation result.</returns>
        [OperationContract]
        List<OperationResult> CommitObjects(List<CheckedOutObjectInfo> objects);

        /// <summary>
        /// Rollbacks all objects in the Check-in operation mode.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns>The Check-in rollback result.</returns>
        [OperationContract]
        List<OperationResult> RollbackObjects(List<CheckedOutObjectInfo> objects);

        /// <summary>
        /// Reorganizes the object numbering.
        /// </summary>
        [OperationContract]
        void ReorganizeObjectNumbering();

        /// <summary>
        /// Exports additional date for the designer.
        /// </summary>
        /// <param name="aleaId">The ALEA id.</param>
        /// <param name="applicationBookingStoreId">The application booking store id (Object Id).</param>
        /// <returns>The data export of the ALEA definition.</returns>
        [OperationContract]
        byte[] ExportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId);

        /// <summary>
        /// Imports additional date for the designer.
        /// </summary>
        /// <param name="aleaId">The ALEA id.</param>
        /// <param name="applicationBookingStoreId">The application booking store id (Object Id).</param>
        /// <param name="ssoTransferOperation">The SSO transfer operation.</param>
        /// <param name="cosTransferOperation">The COS transfer operation.</param>
        /// <param name="apmTransferOperation">The APM transfer operation.</param>
        /// <param name="absTransferOperation">The ABS transfer operation.</param>
        /// <param name="data">The data.</param>
        /// <param name="alwaysUpdatePassword">If set to true overwrite the passwords of existing ABS accounts with the passwords provided by the data; otherwise do not overwrite existing passwords of existing ABS accounts.</param>
        /// <returns>The state if client notification is required.</returns>
        [OperationContract]
        bool ImportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId, TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation, byte[] data, bool alwaysUpdatePassword);

        /// <summary>
        /// Synchronizes the clients.
        /// </summary>
        [OperationContract]
        void SynchronizeClients();
    }
}
