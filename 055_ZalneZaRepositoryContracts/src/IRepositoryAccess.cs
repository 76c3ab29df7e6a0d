/*
 * Declares the WCF service contract through which clients work with a repository of typed objects,
 * plus a small disposable factory interface for opening a connection to it. IRepositoryAccess adds
 * its own operations to those inherited from IRepositoryAdmin and IApplicationStateFullContract,
 * covering connection, authentication, selection and editing, check-in and check-out,
 * authorization, history, effective settings, booking, auditing, replication, transactions and
 * protocols. Many object operations take an ObjectDescriptorPacket for the object type together
 * with an ObjectId, and many return untyped ArrayList rows, which is why those operations register
 * ObjectId as a known type.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Service.Common;
using ZalneZa.Service.Common.Proxy;

#endregion

namespace ZalneZa.Repository.Contracts
{
	/// <summary>
	/// SessionMode.Allowed lets a binding keep a WCF session per client when it supports one but
	/// does not demand it, so operations that carry no identifier, such as Disconnect,
	/// CommitTransaction and RollbackTransaction, rely on whatever per-client state the binding and
	/// service instance keep.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Allowed)]
	public interface IRepositoryAccess : IRepositoryAdmin, IApplicationStateFullContract
	{   
		#region Connection Management

		/// <summary>
		/// Takes the same RepositoryConnectionDescriptor as
		/// IRepositoryAccessFactory.ConnectRepository and returns a UserAuthentication, the type
		/// that several authorization operations below take as their first argument.
		/// </summary>
		[OperationContract]
		UserAuthentication Connect(RepositoryConnectionDescriptor descriptor);

		/// <summary>
		/// Takes no arguments, so the caller cannot name the connection to end; it rests on state
		/// held for the calling client.
		/// </summary>
		[OperationContract]
		void Disconnect();

		#endregion

		#region Repository Management

		[OperationContract]
		RepositoryDatabaseDescriptor GetRepositoryDatabaseDescriptor();

		/// <summary>
		/// Besides the new descriptor, the update takes the same provider id and
		/// AuthenticationContext pair that Authenticate takes.
		/// </summary>
		[OperationContract]
		void UpdateRepositoryDatabaseDescriptor(RepositoryDatabaseDescriptor descriptor, ObjectId providerId, AuthenticationContext authentication);

		#endregion

		#region Authentication Provider Management

		[OperationContract]
		List<SsoProviderDescriptor> GetSsoProviders();

		#endregion

		#region Authentication

		/// <summary>
		/// Authenticate and AuthenticateTicket return the same AuthenticationResult type, the first
		/// from a provider and credentials, the second from a single ticket string.
		/// </summary>
		[OperationContract]
		AuthenticationResult Authenticate(ObjectId providerId, AuthenticationContext authentication, string applicationContext);

		[OperationContract]
		AuthenticationResult AuthenticateTicket(string ticketStr);

		/// <summary>
		/// Returns a bool instead of a fault-only void, so the caller must check the result to
		/// learn whether the change took effect.
		/// </summary>
		[OperationContract]
		bool ChangeUserPassword(string username, SecuredString oldPassword, SecuredString newPassword);

		#endregion

		#region Data Methods

		/// <summary>
		/// ServiceKnownType on ObjectId lets the data contract serializer accept ObjectId values
		/// held inside the untyped ArrayList; without it such an element would fail to serialize.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList SelectObject(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, DataLoadingType loadingType, DataReturnType returnType);

		/// <summary>
		/// Returns a List of ArrayList rows, where SelectObject returns a single ArrayList for one
		/// id.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> SelectObjects(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, DataLoadingType selectType, DataReturnType returnType);

		/// <summary>
		/// The paged variant adds OrderSettings, startRow and pageSize, drops the DataReturnType
		/// argument that SelectObjects takes, and returns a PagedSelectionResult rather than raw
		/// rows.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		PagedSelectionResult SelectObjectsPage(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, OrderSettings orderSettings, DataLoadingType selectType, int startRow, int pageSize);

		/// <summary>
		/// Takes neither a loading type nor a return type; the allPermissions flag is the only
		/// switch besides the selection settings.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList SelectVisibleObjects(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, bool allPermissions);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<RefreshResult> SelectObjectsForRefresh(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, DataReturnType returnType);

		/// <summary>
		/// Bulk loading is driven only by BulkLoadSettings, with no ObjectDescriptorPacket
		/// argument.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<BulkLoadTypedObjectData> SelectObjectsInBulk(BulkLoadSettings bulkLoadSettings);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList Update(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ArrayList properties, bool updateLazyProperties, bool createUniqueNames, bool parentChanged);

		/// <summary>
		/// Same parameters as Update plus a comment string.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList UpdateAtomically(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ArrayList properties, bool updateLazyProperties, bool createUniqueNames, bool parentChanged, string comment);

		/// <summary>
		/// Insert takes no ObjectId, unlike Update, and returns an ArrayList like Update does.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList Insert(ObjectDescriptorPacket objectTypePacket, ArrayList properties, bool createUniqueNames, bool immediateCheckin);

		/// <summary>
		/// Works on typed TypedObjectData lists in both directions instead of the ArrayList rows
		/// used by Insert.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<TypedObjectData> BulkInsert(ObjectDescriptorPacket resultObjectTypePacket, List<TypedObjectData> data, bool createUniqueNames, bool performCheckin, bool recursive, string comment);

		/// <summary>
		/// Delete, UnDelete, Checkin, Checkout and UndoCheckout share the packet, id and
		/// recursive-flag pattern, and each returns a List of OperationResult.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<OperationResult> Delete(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<OperationResult> UnDelete(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<OperationResult> Checkin(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive, string comment);

		/// <summary>
		/// Checkout takes a silent flag where Checkin takes a comment.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<OperationResult> Checkout(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive, bool silent);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<OperationResult> UndoCheckout(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive);

		#endregion

		#region Authorization

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> GetAuthorizationObjects(UserAuthentication userAuth, ObjectId authorizationObjectId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ObjectId> GetModelRoles(UserAuthentication userAuth, ObjectId modelId, ObjectId userOrGroupId);

		/// <summary>
		/// Unlike GetUserOrGroupPermissions, this takes no UserAuthentication; both share the
		/// permissionTypeId, entityId and whatIf arguments.
		/// </summary>
		[OperationContract]
		List<ObjectId> GetRolePermissions(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ObjectId permissionTypeId, ObjectId entityId, bool whatIf);

		[OperationContract]
		List<ObjectId> GetUserOrGroupPermissions(UserAuthentication userAuth, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ObjectId permissionTypeId, ObjectId entityId, bool whatIf);

		/// <summary>
		/// Returns one string for a list of authorization object ids, while the inherited overview
		/// below returns a list of strings for a single authorization object.
		/// </summary>
		[OperationContract]
		string GetEffectivePermissionsOverview(UserAuthentication userAuth, List<ObjectId> authorizationObjectIds, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string objectName);

		[OperationContract]
		List<string> GetInheritedPermissionsOverview(UserAuthentication userAuth, ObjectId authorizationObjectId, string authorizationObjectName, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string objectName);

		[OperationContract]
		List<ObjectId> GetRolePermissionMappings(RolePermissionMappingMode mode, ObjectId permissionType, ObjectId userId);

		#endregion

		#region History Methods

		/// <summary>
		/// The int version picks one historical state of the object; SelectHistoryIds returns rows
		/// for the object's history.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList SelectObjectHistory(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, int version);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> SelectHistoryIds(ObjectDescriptorPacket objectTypePacket, ObjectId objectId);

		#endregion

		#region Get State Methods

		[OperationContract]
		bool IsHistoryEnabled();

		[OperationContract]
		int GetNumberOfCheckedOutObjects();

		/// <summary>
		/// The plain and Overall counts are separate calls with no arguments, so any scoping
		/// between them is decided by the service.
		/// </summary>
		[OperationContract]
		int GetNumberOfCheckedOutObjectsOverall();

		#endregion

		#region Report Scheduling

		[OperationContract]
		bool HasReportingReports(ObjectId reportingId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList SelectReportingScheduleActivity(ObjectDescriptorPacket objectTypePacket, ObjectId id, bool firstActivity, DataLoadingType loadingType, DataReturnType returnType);

		/// <summary>
		/// The int limit is passed through alongside the reporting id that HasReportingReports also
		/// takes.
		/// </summary>
		[OperationContract]
		void DropScheduleActivities(ObjectId reportingId, int limit);

		#endregion

		#region Dependency

		/// <summary>
		/// Takes two packets, one for the source type and one for the dependent type, plus the
		/// source object's id.
		/// </summary>
		[OperationContract]
		List<ObjectId> GetDependentObjectIds(ObjectDescriptorPacket sourceObjectTypePacket, ObjectDescriptorPacket dependentObjectTypePacket, ObjectId objectId);

		#endregion

		#region Extended Properties

		[OperationContract]
		bool IsExtendedPropertyDefined(ObjectDescriptorPacket objectTypePacket, string propertyName);

		[OperationContract]
		string GetExtendedPropertyValue(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string propertyName);

		#endregion

		#region For Development Purposes

		[OperationContract]
		void SetObjectAsInitial(ObjectDescriptorPacket objectTypePacket, ObjectId objectId);

		[OperationContract]
		void SetObjectAsStatic(ObjectDescriptorPacket objectTypePacket, ObjectId objectId);

		#endregion

		#region Security Functions

		/// <summary>
		/// Returns nothing, so a rejected password can only reach the caller as a fault.
		/// </summary>
		[OperationContract]
		void ValidatePassword(SecuredString password, string userName, string userSecuritySettings, bool existingUser);

		#endregion

		#region SOA Fro Project Validation

		[OperationContract]
		CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId);

		#endregion

		#region Effective Model Setting

		/// <summary>
		/// AsyncOperation marks this operation for the asynchronous call handling provided by
		/// ZalneZa.Common. It is the only operation in the contract so marked.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		[AsyncOperation]
		List<TypedObjectData> GetEffectiveModelSettings(ObjectId modelId);

		/// <summary>
		/// The effective-setting operations come in pairs: a plural call keyed by model or project
		/// and a singular call keyed by the individual item's id.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		TypedObjectData GetEffectiveModelSetting(ObjectId modelId, ObjectId settingId);
		
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> GetEffectiveProjectDataSourceSettings(ObjectId projectId, ObjectId modelId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList GetEffectiveProjectDataSourceSetting(ObjectId dataSourceId, ObjectId modelId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> GetEffectiveProjectContentConnectionSettings(ObjectId projectId, ObjectId modelId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList GetEffectiveProjectContentConnectionSetting(ObjectId contentConnectionId, ObjectId modelId);

		/// <summary>
		/// The storage alias pair takes no modelId, unlike the data source and content connection
		/// pairs.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> GetEffectiveProjectStorageAliasSettings(ObjectId projectId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList GetEffectiveProjectStorageAliasSetting(ObjectId storageAliasId, ObjectId projectId);

		/// <summary>
		/// Project variable values are returned as TypedObjectData, while report variable values
		/// below come back as ArrayList rows.
		/// </summary>
		[OperationContract]
		List<TypedObjectData> GetEffectiveProjectVariableValues(ObjectId projectId, ObjectId reportingId);

		[OperationContract]
		TypedObjectData GetEffectiveProjectVariableValue(ObjectId variableId, ObjectId reportingId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> GetEffectiveReportVariableValues(ObjectId reportId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList GetEffectiveReportVariableValue(ObjectId variableId);

		#endregion

		#region Booking

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList SelectDistinctBookingDataIds(ObjectId bookingStoreId);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		ArrayList SelectDistinctBookingCategories();

		/// <summary>
		/// Journal numbers are keyed by journal type, year, period and scenario; the flag leaves
		/// simulation journals out of the maximum when set.
		/// </summary>
		[OperationContract]
		int SelectMaxJournalNumber(ObjectId journalType, int year, string period, string scenario, bool excludeSimulationJournals);

		[OperationContract]
		[ServiceKnownType(typeof(ObjectId))]
		List<ArrayList> SelectJournalCounters();

		[OperationContract]
		bool DeleteAllBookingDatas(ObjectId bookingStoreId);

		[OperationContract]
		void DeleteAllBookingNumbers(ObjectId bookingStoreId);

		[OperationContract]
		void ClearActivityLog(ObjectId bookingStoreId);

		/// <summary>
		/// GetNextBookingNumber and SetNextBookingNumber share the same key of store id, year,
		/// booking type, periods and scenario, with the setter adding the value to store.
		/// </summary>
		[OperationContract]
		int GetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario);

		[OperationContract]
		void SetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario, int value);

		/// <summary>
		/// The cancelling user's name and date are passed in by the caller.
		/// </summary>
		[OperationContract]
		void CancelBookingData(ObjectId applicationBookingDataId, string userName, DateTime cancelDate);

		#endregion

		#region Auditing

		/// <summary>
		/// Audit takes a batch of AuditInfo items, while AuditNonSoa records a single event given
		/// as an int with its project id and extra strings.
		/// </summary>
		[OperationContract]
		void Audit(List<AuditInfo> audits);

		[OperationContract]
		void AuditNonSoa(int auditEvent, ObjectId projectId, List<string> additionalData, bool isSso);

		#endregion

		#region Process

		/// <summary>
		/// A process can be found by name and version, by key, or as the latest version of a name,
		/// all within one project.
		/// </summary>
		[OperationContract]
		ObjectId GetProcess(ObjectId projectId, string processName, int processVersion);

		[OperationContract]
		ObjectId GetProcessByKey(ObjectId projectId, ObjectId processKey);

		[OperationContract]
		ObjectId GetLatestProcess(ObjectId projectId, string processName);

		#endregion

		#region Replication

		/// <summary>
		/// CopyData sends data straight to a target id, while ExportData and ImportData pass the
		/// same ReplicationDataStream type out and back in under a ReplicationConfiguration.
		/// </summary>
		[OperationContract]
		void CopyData(ReplicationConfiguration config, ObjectId target);

		[OperationContract]
		ReplicationDataStream ExportData(ReplicationConfiguration config);

		[OperationContract]
		void ImportData(ReplicationConfiguration config, ReplicationDataStream data);

		#endregion

		#region Transactions

		/// <summary>
		/// Returns an ObjectId for the transaction, but CommitTransaction and RollbackTransaction
		/// take no arguments, so the transaction they end is identified by state held for the
		/// caller.
		/// </summary>
		[OperationContract]
		ObjectId BeginTransaction(ObjectDescriptorPacket[] objectTypes);

		[OperationContract]
		void CommitTransaction();

		[OperationContract]
		void RollbackTransaction();

		#endregion

		#region Protocol Management

		[OperationContract]
		void ProtocolAction(ProtocolActionDescriptor protocolActionDescription);

		/// <summary>
		/// Takes an array of module names and returns an array of ProtocolInfo.
		/// </summary>
		[OperationContract]
		ProtocolInfo[] GetProtocols(string[] modules);

		#endregion
	}

    /// <summary>
    /// Carries no ServiceContract attribute, so it is a plain .NET interface and is not exposed as
    /// a service operation; callers should dispose it when done.
    /// </summary>
    public interface IRepositoryAccessFactory : IDisposable
    {
        RepositoryConnectionResult ConnectRepository(RepositoryConnectionDescriptor descriptor);
    }
}
