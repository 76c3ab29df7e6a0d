/*
 * Forwards each public repository access call shown here to a remote service through the base
 * proxy's ExecuteMethod, ExecuteVoidMethod and ExecuteMethodAsync wrappers, and adds connection
 * handling around them. When a proxy instance is set up, OnInitialize connects with the connection
 * descriptor and keeps the returned system user; OnCleanup disconnects and drops it again. The
 * OnServiceException override marks a locally held transaction as timed out when the remote side
 * reports a transaction timeout, and runs Reconnect for a not-connected error. Reconnect puts
 * threads in line on a write lock, so one thread reconnects and invalidates the cached repository
 * through OnRefresh while threads queued behind it skip their own attempt.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Application;
using ZalneZa.Service.Common.Proxy;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Proxy {
	/// <summary>
	/// Defines the proxy object for a service implementing 'RepositoryAccess' interface.
	/// </summary>
	/// <seealso cref="ZalneZa.Repository.Metadata.Proxy.RepositoryProxyBase{T}" />
	/// <seealso cref="ZalneZa.Repository.Contracts.IRepositoryAccessAsync" />
	/// <seealso cref="ZalneZa.Repository.Contracts.IRepositoryAccess" />
	/// <seealso cref="ZalneZa.Repository.Contracts.IRepositoryAdminAsync" />
	/// <seealso cref="ZalneZa.Repository.Contracts.IRepositoryAdmin" />
	/// <seealso cref="ZalneZa.Service.Common.IApplicationStateFullContract" />
	/// <seealso cref="ZalneZa.Service.Common.IApplicationContract" />
	internal class RepositoryAccessProxy : RepositoryProxyBase<IRepositoryAccessAsync>,
		IRepositoryAccessAsync {
		/// <summary>
		/// Gets or sets the Repository instance.
		/// </summary>
		/// <value>
		/// The Repository instance.
		/// </value>
		internal Repository Repository { get; set; }

		/// <summary>
		/// Gets the system user account.
		/// </summary>
		/// <value>
		/// The system user account information.
		/// </value>
		internal UserAuthentication SystemUser { get; private set; }

		/// <summary>
		/// Taken only in write mode, and only inside Reconnect, so at most one thread at a time
		/// decides whether to reconnect. Its WaitingWriteCount tells the holder how many other
		/// threads are queued behind it with the same connection failure.
		/// </summary>
		private readonly ReaderWriterLockSlim _reconnectLock = new ReaderWriterLockSlim();
        /// <summary>
        /// True means the next thread entering Reconnect must attempt the connection itself. False
        /// means a reconnect has just succeeded and threads still queued on the lock should return
        /// without connecting again. It is read and written only while the write lock is held.
        /// </summary>
        private bool _firstReconnect = true;

        /// <summary>
        /// Handles the exception thrown when service call fails.
        /// </summary>
        /// <param name="e">The exception object.</param>
        /// <returns>
        /// true if the exception should be handled; otherwise false.
        /// </returns>
        protected override bool OnServiceException(Exception e) {
			// The as-cast yields null for every other exception type, so the timeout block below
			// is skipped and only the checks after it apply.
			TransactionTimeoutException transactionTimeoutException = e as TransactionTimeoutException;
			if (transactionTimeoutException != null) {
				// The transaction is looked up per repository, using the repository id carried by
				// the exception, so a timeout reported for one repository does not touch
				// transactions held against another.
				Transaction transaction = RepositoryLibraryUserContext.GetRepositoryTransaction(transactionTimeoutException.RepositoryId);
				// All three conditions must hold: a stale timeout for an earlier, already finished
				// transaction has a different id or an inactive transaction, and leaves the
				// current one untouched.
				if (transaction != null && transaction.IsActive &&
					transaction.TransactionId == transactionTimeoutException.TransactionId) {
					// the transaction has timed out remotely - mark it as disabled to uncommit the local changes
					transaction.Timeout = true;
				}
			}
            // Checked after the timeout handling, so a timeout exception is still passed on here;
            // only a not-connected error leads to a reconnect, and everything else goes to the
            // base handler.
            if (e is RepositoryNotConnectedException) {
                // Reconnect returns true only when the connection attempt itself threw; after a
                // successful reconnect, or when another thread already reconnected, it returns
                // false.
                return this.Reconnect();
            }
            // Every exception other than a not-connected error, a transaction timeout included,
            // gets the base class's default handling.
            return base.OnServiceException(e);
        }

        /// <summary>
        /// Performs additional initialization after proxy instance is created.
        /// </summary>
        /// <param name="proxy">The proxy object.</param>
        protected override void OnInitialize(IRepositoryAccessAsync proxy) {
			// Logs the registration id before connecting, so a failed connect can be matched to
			// the repository it was meant for.
			ApplicationContext.Log.Info(this.GetType(), "Connecting repository '{0}'...", this.ConnectionDescriptor.RegistrationId);
			// SystemUser is assigned here and cleared only in OnCleanup; the public Connect method
			// below returns its result to the caller without storing it in this property.
			SystemUser = proxy.Connect(this.ConnectionDescriptor);
        }

        /// <summary>
        /// Performs additional cleanup before proxy instance is terminated.
        /// </summary>
        /// <param name="proxy">The proxy object.</param>
        protected override void OnCleanup(IRepositoryAccessAsync proxy) {
            // Disconnects before SystemUser is cleared, so the remote session is closed while the
            // proxy still holds the account it was opened with.
            proxy.Disconnect();
            // After cleanup SystemUser stays null until OnInitialize runs again for a new proxy
            // instance.
            SystemUser = null;
        }

        /// <summary>
        /// Handles the situation when the proxy instance is reconnected.
        /// </summary>
        protected override void OnRefresh() {
            // Repository is set from outside and can still be null, for example before a
            // Repository has been attached; in that case nothing is invalidated.
            if (this.Repository != null) {
                ApplicationContext.Log.Info(this.GetType(), "Refreshing repository '{0}' due to lost connection with repository worker.", this.ConnectionDescriptor.RegistrationId);
                // Everything cached from the old connection is dropped, so later reads fetch fresh
                // data from the reconnected worker instead of relying on state that may have
                // changed while the link was lost.
                this.Repository.InvalidateAll();
            }
        }

        /// <summary>
        /// Reconnects the proxy object to the registered and active remote service instance.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if reconnection succeeded; otherwise, <c>false</c>.
        /// </returns>
        private Boolean Reconnect() {
            // Takes the write lock for the whole decision, the connect and the refresh, so two
            // threads failing together cannot both reconnect and both invalidate the repository.
            using (this._reconnectLock.WriteLock()) {
                // A false flag means a thread ahead in the queue has already reconnected while
                // this thread was waiting for the lock.
                if (!this._firstReconnect) {
                    // The last queued thread resets the flag. Example: threads A, B and C fail
                    // together; A enters while two wait, reconnects and sets the flag to false
                    // because two are waiting; B enters with one still waiting and keeps it false;
                    // C enters with none waiting and sets it back to true, so a later failure
                    // starts a fresh reconnect.
                    this._firstReconnect = this._reconnectLock.WaitingWriteCount == 0;
                    return false;
                }
                // Connect goes through the same ExecuteMethod wrapper as every other forwarded
                // call, using the descriptor this proxy was created with.
                try {
                    // try to reconnect
                    this.Connect(this.ConnectionDescriptor);
                }
                catch (Exception) {
                    // reconnection failed
                    this._firstReconnect = true;
                    // The flag stays true on failure, so the next thread that gets the lock tries
                    // to connect itself rather than assuming the link is back.
                    return true;
                }
                // reconnection succeeded
                this.OnRefresh();
                // The refresh has already run at this point; the flag is set the same way as for
                // skipping threads, so threads already queued skip the attempt and the flag is
                // true again once nobody waits.
                this._firstReconnect = this._reconnectLock.WaitingWriteCount == 0;
                // False is returned after a successful reconnect as well as after a skipped one;
                // only a thrown connect gives true.
                return false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryAccessProxy" /> class.
        /// </summary>
        /// <param name="factory">The service factory.</param>
        /// <param name="manager">The proxy manager.</param>
        /// <param name="descriptor">The connect descriptor.</param>
        public RepositoryAccessProxy(
		   IServiceFactory factory,
		   RepositoryManager manager,
		   RepositoryConnectionDescriptor descriptor)
			: base(factory, "RepositoryAccess", manager, descriptor) {
		}

		/// <summary>
		/// Returns the remote result to the caller only; Reconnect calls this method and discards
		/// the returned account.
		/// </summary>
		public UserAuthentication Connect(RepositoryConnectionDescriptor descriptor) {
			// The lambda captures the descriptor, and the base wrapper supplies the proxy instance
			// the call runs against.
			return ExecuteMethod(proxy => proxy.Connect(descriptor));
		}

		/// <summary>
		/// The public disconnect goes through the wrapper, while OnCleanup calls Disconnect
		/// directly on the proxy it is given.
		/// </summary>
		public void Disconnect() {
			ExecuteVoidMethod(proxy => proxy.Disconnect());
		}

		/// <summary>
		/// Parameterless reads such as this one pass nothing but the call itself to the remote
		/// service.
		/// </summary>
		public RepositoryDatabaseDescriptor GetRepositoryDatabaseDescriptor() {
			return ExecuteMethod(proxy => proxy.GetRepositoryDatabaseDescriptor());
		}

		/// <summary>
		/// The provider id and authentication context travel with the update, so the remote side
		/// receives the credentials along with the new descriptor.
		/// </summary>
		public void UpdateRepositoryDatabaseDescriptor(RepositoryDatabaseDescriptor descriptor, ObjectId providerId, AuthenticationContext authentication) {
			ExecuteVoidMethod(proxy => proxy.UpdateRepositoryDatabaseDescriptor(descriptor, providerId, authentication));
		}

		public List<SsoProviderDescriptor> GetSsoProviders() {
			return ExecuteMethod(proxy => proxy.GetSsoProviders());
		}

		/// <summary>
		/// The provider id, the authentication context and the application context string are
		/// passed through unchanged; the result comes back from the remote call.
		/// </summary>
		public AuthenticationResult Authenticate(ObjectId providerId, AuthenticationContext authentication, String applicationContext) {
			return ExecuteMethod(proxy => proxy.Authenticate(providerId, authentication, applicationContext));
		}

		/// <summary>
		/// The ticket string is sent as given; nothing is checked or changed on this side.
		/// </summary>
		public AuthenticationResult AuthenticateTicket(String ticketStr) {
			return ExecuteMethod(proxy => proxy.AuthenticateTicket(ticketStr));
		}

		/// <summary>
		/// Both passwords are handed on as SecuredString values, the same type the caller supplied;
		/// no plain string is made here.
		/// </summary>
		public Boolean ChangeUserPassword(String username, SecuredString oldPassword, SecuredString newPassword) {
			return ExecuteMethod(proxy => proxy.ChangeUserPassword(username, oldPassword, newPassword));
		}

		/// <summary>
		/// The DataLoadingType parameter is written with its Common.Metadata.Selection prefix so
		/// that name resolves to that namespace.
		/// </summary>
		public ArrayList SelectObject(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, Common.Metadata.Selection.DataLoadingType loadingType, DataReturnType returnType) {
			return ExecuteMethod(proxy => proxy.SelectObject(objectTypePacket, objectId, loadingType, returnType));
		}

		public List<ArrayList> SelectObjects(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, Common.Metadata.Selection.DataLoadingType selectType, DataReturnType returnType) {
			return ExecuteMethod(proxy => proxy.SelectObjects(objectTypePacket, settings, selectType, returnType));
		}

		/// <summary>
		/// startRow and pageSize are passed through unchecked, so any range rule on them lies with
		/// the remote implementation.
		/// </summary>
		public PagedSelectionResult SelectObjectsPage(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, OrderSettings orderSettings, Common.Metadata.Selection.DataLoadingType selectType, int startRow, int pageSize) {
			return ExecuteMethod(proxy => proxy.SelectObjectsPage(objectTypePacket, settings, orderSettings, selectType, startRow, pageSize));
		}

		public ArrayList SelectVisibleObjects(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, bool allPermissions) {
			return ExecuteMethod(proxy => proxy.SelectVisibleObjects(objectTypePacket, settings, allPermissions));
		}

		public List<RefreshResult> SelectObjectsForRefresh(ObjectDescriptorPacket objectTypePacket, SelectionSettings settings, DataReturnType returnType) {
			return ExecuteMethod(proxy => proxy.SelectObjectsForRefresh(objectTypePacket, settings, returnType));
		}

		/// <summary>
		/// Bulk loading takes all its criteria in one settings object and returns one entry per
		/// typed object group from the remote call.
		/// </summary>
		public List<BulkLoadTypedObjectData> SelectObjectsInBulk(BulkLoadSettings bulkLoadSettings) {
			return ExecuteMethod(proxy => proxy.SelectObjectsInBulk(bulkLoadSettings));
		}

		/// <summary>
		/// The three flags are forwarded in the same order as the parameter list; swapping two
		/// arguments of the same bool type would compile without error.
		/// </summary>
		public ArrayList Update(ObjectDescriptorPacket objectTypePacket, ObjectId objectId,
			   ArrayList properties,
			   bool updateLazyProperties, bool createUniqueNames, bool parentChanged) {
			return ExecuteMethod(proxy => proxy.Update(objectTypePacket, objectId, properties, updateLazyProperties, createUniqueNames, parentChanged));
		}

		/// <summary>
		/// Differs from Update only by the extra comment string, which is passed last.
		/// </summary>
		public ArrayList UpdateAtomically(ObjectDescriptorPacket objectTypePacket, ObjectId objectId,
			   ArrayList properties,
			   bool updateLazyProperties, bool createUniqueNames, bool parentChanged, String comment) {
			return ExecuteMethod(proxy => proxy.UpdateAtomically(objectTypePacket, objectId, properties, updateLazyProperties, createUniqueNames, parentChanged, comment));
		}

		/// <summary>
		/// No object id is passed on insert; the returned list is whatever the remote call produces
		/// for the new object.
		/// </summary>
		public ArrayList Insert(ObjectDescriptorPacket objectTypePacket,
			   ArrayList properties,
			   bool createUniqueNames, bool immediateCheckin) {
			return ExecuteMethod(proxy => proxy.Insert(objectTypePacket, properties, createUniqueNames, immediateCheckin));
		}

		/// <summary>
		/// The result type packet describes the returned objects; the recursive and checkin flags
		/// go through unchanged.
		/// </summary>
		public List<TypedObjectData> BulkInsert(ObjectDescriptorPacket resultObjectTypePacket,
			   List<TypedObjectData> data,
			   bool createUniqueNames, bool performCheckin, bool recursive, String comment) {
			return ExecuteMethod(proxy => proxy.BulkInsert(resultObjectTypePacket, data, createUniqueNames, performCheckin, recursive, comment));
		}

		/// <summary>
		/// Delete, UnDelete, Checkin, Checkout and UndoCheckout all return a list of per-object
		/// results, so a recursive call can report several outcomes.
		/// </summary>
		public List<OperationResult> Delete(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive) {
			return ExecuteMethod(proxy => proxy.Delete(objectTypePacket, objectId, recursive));
		}

		public List<OperationResult> UnDelete(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive) {
			return ExecuteMethod(proxy => proxy.UnDelete(objectTypePacket, objectId, recursive));
		}

		/// <summary>
		/// The comment string is the last argument here, after the recursive flag.
		/// </summary>
		public List<OperationResult> Checkin(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive, String comment) {
			return ExecuteMethod(proxy => proxy.Checkin(objectTypePacket, objectId, recursive, comment));
		}

		/// <summary>
		/// The silent flag is forwarded like the recursive one; this method keeps no state of its
		/// own about checked-out objects.
		/// </summary>
		public List<OperationResult> Checkout(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive, bool silent) {
			return ExecuteMethod(proxy => proxy.Checkout(objectTypePacket, objectId, recursive, silent));
		}

		public List<OperationResult> UndoCheckout(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, bool recursive) {
			return ExecuteMethod(proxy => proxy.UndoCheckout(objectTypePacket, objectId, recursive));
		}

		/// <summary>
		/// Takes the user account explicitly instead of using SystemUser, so callers choose whose
		/// authorization objects are read.
		/// </summary>
		public List<ArrayList> GetAuthorizationObjects(UserAuthentication userAuth, ObjectId authorizationObjectId) {
			return ExecuteMethod(proxy => proxy.GetAuthorizationObjects(userAuth, authorizationObjectId));
		}

		public List<ObjectId> GetModelRoles(UserAuthentication userAuth, ObjectId modelId, ObjectId userOrGroupId) {
			return ExecuteMethod(proxy => proxy.GetModelRoles(userAuth, modelId, userOrGroupId));
		}

		/// <summary>
		/// whatIf is forwarded unchanged, like every other argument.
		/// </summary>
		public List<ObjectId> GetRolePermissions(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ObjectId permissionTypeId, ObjectId entityId, bool whatIf) {
			return ExecuteMethod(proxy => proxy.GetRolePermissions(objectTypePacket, objectId, permissionTypeId, entityId, whatIf));
		}

		public List<ObjectId> GetUserOrGroupPermissions(UserAuthentication userAuth, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ObjectId permissionTypeId, ObjectId entityId, bool whatIf) {
			return ExecuteMethod(proxy => proxy.GetUserOrGroupPermissions(userAuth, objectTypePacket, objectId, permissionTypeId, entityId, whatIf));
		}

		public String GetEffectivePermissionsOverview(UserAuthentication userAuth, List<ObjectId> authorizationObjectIds, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, String objectName) {
			return ExecuteMethod(proxy => proxy.GetEffectivePermissionsOverview(userAuth, authorizationObjectIds, objectTypePacket, objectId, objectName));
		}

		public List<String> GetInheritedPermissionsOverview(UserAuthentication userAuth, ObjectId authorizationObjectId, string authorizationObjectName, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string objectName) {
			return ExecuteMethod(proxy => proxy.GetInheritedPermissionsOverview(userAuth, authorizationObjectId, authorizationObjectName, objectTypePacket, objectId, objectName));
		}

		public List<ObjectId> GetRolePermissionMappings(RolePermissionMappingMode mode, ObjectId permissionType, ObjectId userId) {
			return ExecuteMethod(proxy => proxy.GetRolePermissionMappings(mode, permissionType, userId));
		}

		/// <summary>
		/// The version number is forwarded as given; this method does not check it against the list
		/// from SelectHistoryIds.
		/// </summary>
		public ArrayList SelectObjectHistory(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, int version) {
			return ExecuteMethod(proxy => proxy.SelectObjectHistory(objectTypePacket, objectId, version));
		}

		public List<ArrayList> SelectHistoryIds(ObjectDescriptorPacket objectTypePacket, ObjectId objectId) {
			return ExecuteMethod(proxy => proxy.SelectHistoryIds(objectTypePacket, objectId));
		}

		public bool IsHistoryEnabled() {
			return ExecuteMethod(proxy => proxy.IsHistoryEnabled());
		}

		/// <summary>
		/// Two separate counts are fetched with separate remote calls; this proxy combines and
		/// caches neither.
		/// </summary>
		public Int32 GetNumberOfCheckedOutObjects() {
			return ExecuteMethod(proxy => proxy.GetNumberOfCheckedOutObjects());
		}

		public Int32 GetNumberOfCheckedOutObjectsOverall() {
			return ExecuteMethod(proxy => proxy.GetNumberOfCheckedOutObjectsOverall());
		}

		public Boolean HasReportingReports(ObjectId reportingId) {
			return ExecuteMethod(proxy => proxy.HasReportingReports(reportingId));
		}

		public ArrayList SelectReportingScheduleActivity(ObjectDescriptorPacket objectTypePacket, ObjectId id, bool firstActivity, Common.Metadata.Selection.DataLoadingType loadingType, DataReturnType returnType) {
			return ExecuteMethod(proxy => proxy.SelectReportingScheduleActivity(objectTypePacket, id, firstActivity, loadingType, returnType));
		}

		/// <summary>
		/// The limit is passed as given; zero or negative values are not checked here.
		/// </summary>
		public void DropScheduleActivities(ObjectId reportingId, int limit) {
			ExecuteVoidMethod(proxy => proxy.DropScheduleActivities(reportingId, limit));
		}

		public List<ObjectId> GetDependentObjectIds(ObjectDescriptorPacket sourceObjectTypePacket, ObjectDescriptorPacket dependentObjectTypePacket, ObjectId objectId) {
			return ExecuteMethod(proxy => proxy.GetDependentObjectIds(sourceObjectTypePacket, dependentObjectTypePacket, objectId));
		}

		public Boolean IsExtendedPropertyDefined(ObjectDescriptorPacket objectTypePacket, String propertyName) {
			return ExecuteMethod(proxy => proxy.IsExtendedPropertyDefined(objectTypePacket, propertyName));
		}

		public String GetExtendedPropertyValue(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, String propertyName) {
			return ExecuteMethod(proxy => proxy.GetExtendedPropertyValue(objectTypePacket, objectId, propertyName));
		}

		public void SetObjectAsInitial(ObjectDescriptorPacket objectTypePacket, ObjectId objectId) {
			ExecuteVoidMethod(proxy => proxy.SetObjectAsInitial(objectTypePacket, objectId));
		}

		public void SetObjectAsStatic(ObjectDescriptorPacket objectTypePacket, ObjectId objectId) {
			ExecuteVoidMethod(proxy => proxy.SetObjectAsStatic(objectTypePacket, objectId));
		}

		public void ValidatePassword(SecuredString password, String userName, String userSecuritySettings, Boolean existingUser) {
			ExecuteVoidMethod(proxy => proxy.ValidatePassword(password, userName, userSecuritySettings, existingUser));
		}

		/// <summary>
		/// Written with an explicit this. but goes through the same ExecuteMethod wrapper as the
		/// other calls.
		/// </summary>
		public CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId) {
			return this.ExecuteMethod(proxy => proxy.CheckProjectSoaCompliance(projectId));
		}

		public List<TypedObjectData> GetEffectiveModelSettings(ObjectId modelId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveModelSettings(modelId));
		}

		/// <summary>
		/// The only asynchronous forward shown: the Task from ExecuteMethodAsync is returned
		/// without being awaited, so any exception reaches the caller when it awaits the task.
		/// </summary>
		public Task<List<TypedObjectData>> GetEffectiveModelSettingsAsync(ObjectId modelId) {
			return ExecuteMethodAsync(proxy => proxy.GetEffectiveModelSettingsAsync(modelId));
		}

		public TypedObjectData GetEffectiveModelSetting(ObjectId modelId, ObjectId settingId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveModelSetting(modelId, settingId));
		}

		public List<ArrayList> GetEffectiveProjectDataSourceSettings(ObjectId projectId, ObjectId modelId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectDataSourceSettings(projectId, modelId));
		}

		public ArrayList GetEffectiveProjectDataSourceSetting(ObjectId dataSourceId, ObjectId modelId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectDataSourceSetting(dataSourceId, modelId));
		}

		public List<ArrayList> GetEffectiveProjectContentConnectionSettings(ObjectId projectId, ObjectId modelId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectContentConnectionSettings(projectId, modelId));
		}

		public ArrayList GetEffectiveProjectContentConnectionSetting(ObjectId contentConnectionId, ObjectId modelId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectContentConnectionSetting(contentConnectionId, modelId));
		}

		public List<ArrayList> GetEffectiveProjectStorageAliasSettings(ObjectId projectId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectStorageAliasSettings(projectId));
		}

		public ArrayList GetEffectiveProjectStorageAliasSetting(ObjectId storageAliasId, ObjectId projectId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectStorageAliasSetting(storageAliasId, projectId));
		}

		public List<TypedObjectData> GetEffectiveProjectVariableValues(ObjectId projectId, ObjectId reportingId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectVariableValues(projectId, reportingId));
		}

		public TypedObjectData GetEffectiveProjectVariableValue(ObjectId variableId, ObjectId reportingId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveProjectVariableValue(variableId, reportingId));
		}

		public List<ArrayList> GetEffectiveReportVariableValues(ObjectId reportId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveReportVariableValues(reportId));
		}

		public ArrayList GetEffectiveReportVariableValue(ObjectId variableId) {
			return ExecuteMethod(proxy => proxy.GetEffectiveReportVariableValue(variableId));
		}

		public ArrayList SelectDistinctBookingDataIds(ObjectId bookingStoreId) {
			return ExecuteMethod(proxy => proxy.SelectDistinctBookingDataIds(bookingStoreId));
		}

		public ArrayList SelectDistinctBookingCategories() {
			return ExecuteMethod(proxy => proxy.SelectDistinctBookingCategories());
		}

		/// <summary>
		/// Year, period, scenario and the simulation flag are passed straight through as the filter
		/// for the remote lookup.
		/// </summary>
		public Int32 SelectMaxJournalNumber(ObjectId journalType, Int32 year, String period, String scenario, Boolean excludeSimulationJournals) {
			return ExecuteMethod(proxy => proxy.SelectMaxJournalNumber(journalType, year, period, scenario, excludeSimulationJournals));
		}

		public List<ArrayList> SelectJournalCounters() {
			return ExecuteMethod(proxy => proxy.SelectJournalCounters());
		}

		public Boolean DeleteAllBookingDatas(ObjectId bookingStoreId) {
			return ExecuteMethod(proxy => proxy.DeleteAllBookingDatas(bookingStoreId));
		}

		public void DeleteAllBookingNumbers(ObjectId bookingStoreId) {
			ExecuteVoidMethod(proxy => proxy.DeleteAllBookingNumbers(bookingStoreId));
		}

		public void ClearActivityLog(ObjectId bookingStoreId) {
			ExecuteVoidMethod(proxy => proxy.ClearActivityLog(bookingStoreId));
		}

		/// <summary>
		/// Reads the next number with the same five-part key that SetNextBookingNumber takes, in
		/// the same argument order.
		/// </summary>
		public Int32 GetNextBookingNumber(ObjectId applicationBookingStoreId, Int32 year, ObjectId bookingType, String periods, String scenario) {
			return ExecuteMethod(proxy => proxy.GetNextBookingNumber(applicationBookingStoreId, year, bookingType, periods, scenario));
		}

		/// <summary>
		/// The value is the last argument, after the full key; this proxy keeps no local counter.
		/// </summary>
		public void SetNextBookingNumber(ObjectId applicationBookingStoreId, Int32 year, ObjectId bookingType, String periods, String scenario, Int32 value) {
			ExecuteVoidMethod(proxy => proxy.SetNextBookingNumber(applicationBookingStoreId, year, bookingType, periods, scenario, value));
		}

		/// <summary>
		/// The cancel date is forwarded as given; no time zone conversion happens here.
		/// </summary>
		public void CancelBookingData(ObjectId applicationBookingDataId, String userName, DateTime cancelDate) {
			ExecuteVoidMethod(proxy => proxy.CancelBookingData(applicationBookingDataId, userName, cancelDate));
		}

		/// <summary>
		/// The whole audit list goes in one remote call.
		/// </summary>
		public void Audit(List<AuditInfo> audits) {
			ExecuteVoidMethod(proxy => proxy.Audit(audits));
		}

		public void AuditNonSoa(Int32 auditEvent, ObjectId projectId, List<String> additionalData, Boolean isSso) {
			ExecuteVoidMethod(proxy => proxy.AuditNonSoa(auditEvent, projectId, additionalData, isSso));
		}

		public ObjectId GetProcess(ObjectId projectId, String processName, Int32 processVersion) {
			return ExecuteMethod(proxy => proxy.GetProcess(projectId, processName, processVersion));
		}

		public ObjectId GetProcessByKey(ObjectId projectId, ObjectId processKey) {
			return ExecuteMethod(proxy => proxy.GetProcessByKey(projectId, processKey));
		}

		public ObjectId GetLatestProcess(ObjectId projectId, String processName) {
			return ExecuteMethod(proxy => proxy.GetLatestProcess(projectId, processName));
		}

		/// <summary>
		/// CopyData moves data to a target id in one call, while ExportData and ImportData split
		/// the same move into a stream that the caller carries between them.
		/// </summary>
		public void CopyData(ReplicationConfiguration config, ObjectId target) {
			ExecuteVoidMethod(proxy => proxy.CopyData(config, target));
		}

		/// <summary>
		/// Returns the stream from the remote service; ImportData takes this type back together
		/// with a configuration.
		/// </summary>
		public ReplicationDataStream ExportData(ReplicationConfiguration config) {
			return ExecuteMethod(proxy => proxy.ExportData(config));
		}

		public void ImportData(ReplicationConfiguration config, ReplicationDataStream data) {
			ExecuteVoidMethod(proxy => proxy.ImportData(config, data));
		}

		/// <summary>
		/// BeginTransaction returns an id, while CommitTransaction and RollbackTransaction carry no
		/// transaction id in their calls.
		/// </summary>
		public ObjectId BeginTransaction(ObjectDescriptorPacket[] objectTypes) {
			return ExecuteMethod(proxy => proxy.BeginTransaction(objectTypes));
		}

		/// <summary>
		/// No transaction argument is sent; the call is forwarded as it is.
		/// </summary>
		public void CommitTransaction() {
			ExecuteVoidMethod(proxy => proxy.CommitTransaction());
		}

		/// <summary>
		/// Forwarded with no arguments, like CommitTransaction.
		/// </summary>
		public void RollbackTransaction() {
			ExecuteVoidMethod(proxy => proxy.RollbackTransaction());
		}

		public void ProtocolAction(ProtocolActionDescriptor protocolActionDescription) {
			ExecuteVoidMethod(proxy => proxy.ProtocolAction(protocolActionDescription));
		}

		/// <summary>
		/// The module names array is forwarded as given, and the result array comes straight from
		/// the remote call.
		/// </summary>
		public ProtocolInfo[] GetProtocols(String[] modules) {
			return ExecuteMethod(proxy => proxy.GetProtocols(modules));
		}

		public List<DatabaseInterfaceInfo> GetDatabaseInterfaces() {
			return ExecuteMethod(proxy => proxy.GetDatabaseInterfaces());
		}

		/// <summary>
		/// The version string and the enable flag are forwarded unchanged.
		/// </summary>
		public void EnableDisableDatabaseInterface(string rawVersion, bool enable) {
			ExecuteVoidMethod(proxy => proxy.EnableDisableDatabaseInterface(rawVersion, enable));
		}

		public SsoLinkDefinition GetSsoLink() {
			return ExecuteMethod(proxy => proxy.GetSsoLink());
		}

		public void ValidateSsoLink(SsoLinkDefinition link) {
			ExecuteVoidMethod(proxy => proxy.ValidateSsoLink(link));
		}

		public void SetSsoLink(SsoLinkDefinition link, ObjectId providerId, AuthenticationContext authentication) {
			ExecuteVoidMethod(proxy => proxy.SetSsoLink(link, providerId, authentication));
		}

		public SsoProviderDescriptor RegisterSsoProvider(ObjectId providerId) {
			return ExecuteMethod(proxy => proxy.RegisterSsoProvider(providerId));
		}

		public void UnregisterSsoProvider(ObjectId providerId) {
			ExecuteVoidMethod(proxy => proxy.UnregisterSsoProvider(providerId));
		}

		public List<SsoSettingDescriptor> GetSsoConfigurationProperties(ObjectId providerId) {
			return ExecuteMethod(proxy => proxy.GetSsoConfigurationProperties(providerId));
		}

		/// <summary>
		/// SSO configuration is exchanged as string key and value pairs; GetSsoConfiguration,
		/// ValidateSsoConfiguration and SaveSsoConfiguration share this shape.
		/// </summary>
		public List<Tuple<string, string>> GetSsoConfiguration(ObjectId providerId) {
			return ExecuteMethod(proxy => proxy.GetSsoConfiguration(providerId));
		}

		/// <summary>
		/// Returns a list of the same pair type as its input, produced by the remote validation.
		/// </summary>
		public List<Tuple<string, string>> ValidateSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values) {
			return ExecuteMethod(proxy => proxy.ValidateSsoConfiguration(providerId, values));
		}

		/// <summary>
		/// Saves the pairs as given; validation is a separate call that this method does not make
		/// first.
		/// </summary>
		public void SaveSsoConfiguration(ObjectId providerId, List<Tuple<string, string>> values) {
			ExecuteVoidMethod(proxy => proxy.SaveSsoConfiguration(providerId, values));
		}

		public SsoMemberInfo GetSsoCurrentUser(ObjectId providerId) {
			return ExecuteMethod(proxy => proxy.GetSsoCurrentUser(providerId));
		}

		public Boolean ValidateSsoMember(SsoMemberInfo member) {
			return ExecuteMethod(proxy => proxy.ValidateSsoMember(member));
		}

		public List<String> GetSsoContexts(ObjectId providerId) {
			return ExecuteMethod(proxy => proxy.GetSsoContexts(providerId));
		}

		public List<SsoMemberInfo> GetSsoUsers(ObjectId providerId, String context) {
			return ExecuteMethod(proxy => proxy.GetSsoUsers(providerId, context));
		}

		public List<SsoMemberInfo> GetSsoGroups(ObjectId providerId, String context) {
			return ExecuteMethod(proxy => proxy.GetSsoGroups(providerId, context));
		}

		public List<SsoMemberInfo> GetSsoUserGroups(SsoMemberInfo user) {
			return ExecuteMethod(proxy => proxy.GetSsoUserGroups(user));
		}

		public List<SsoMemberInfo> GetSsoGroupMembers(SsoMemberInfo group) {
			return ExecuteMethod(proxy => proxy.GetSsoGroupMembers(group));
		}

		/// <summary>
		/// The limit and the users-and-groups flag are passed through unchanged.
		/// </summary>
		public List<SsoMemberInfo> SearchSsoMembers(String context, SsoMemberInfo example, Boolean searchUsersAndGroups, Int32 limit) {
			return ExecuteMethod(proxy => proxy.SearchSsoMembers(context, example, searchUsersAndGroups, limit));
		}

		/// <summary>
		/// These transfer and synchronize calls return the notifications produced on the remote
		/// side, one list per call.
		/// </summary>
		public List<ObjectNotification> TransferAuthenticationObjectsToAuthorizationObjects() {
			return ExecuteMethod(proxy => proxy.TransferAuthenticationObjectsToAuthorizationObjects());
		}

		public List<ObjectNotification> TransferSsoMemberAuthenticationObjectToAuthorizationObject(String ssoMemberIdentifier, ObjectDescriptorPacket objectTypePacket) {
			return ExecuteMethod(proxy => proxy.TransferSsoMemberAuthenticationObjectToAuthorizationObject(ssoMemberIdentifier, objectTypePacket));
		}

		public List<ObjectNotification> SynchronizeAuthorizationObjectsWithSso() {
			return ExecuteMethod(proxy => proxy.SynchronizeAuthorizationObjectsWithSso());
		}

		/// <summary>
		/// beforeDate is forwarded as given; DropHistory takes the same type packet and cutoff
		/// date.
		/// </summary>
		public List<ObjectHistoryInfo> GetObjectHistory(ObjectDescriptorPacket objectTypePacket, Boolean withStatistic, DateTime beforeDate) {
			return ExecuteMethod(proxy => proxy.GetObjectHistory(objectTypePacket, withStatistic, beforeDate));
		}

		public void EnableDisableHistory(ObjectDescriptorPacket objectTypePacket, Boolean enable) {
			ExecuteVoidMethod(proxy => proxy.EnableDisableHistory(objectTypePacket, enable));
		}

		public void DropHistory(ObjectDescriptorPacket objectTypePacket, DateTime beforeDate) {
			ExecuteVoidMethod(proxy => proxy.DropHistory(objectTypePacket, beforeDate));
		}

		public List<ObsoleteUserOrGroupInfo> GetObsoleteUsersAndGroups() {
			return ExecuteMethod(proxy => proxy.GetObsoleteUsersAndGroups());
		}

		public List<ObjectNotification> DeleteObsoleteUserOrGroup(ObsoleteUserOrGroupInfo userOrGroup) {
			return ExecuteMethod(proxy => proxy.DeleteObsoleteUserOrGroup(userOrGroup));
		}

		public List<AuthorizationObjectInfo> GetUserAndGroupAuthorizationObjects() {
			return ExecuteMethod(proxy => proxy.GetUserAndGroupAuthorizationObjects());
		}

		public AuthorizationObjectInfo GetUserOrGroupAuthorizationObject(String userOrGroupName) {
			return ExecuteMethod(proxy => proxy.GetUserOrGroupAuthorizationObject(userOrGroupName));
		}

		public List<ObjectNotification> DeleteUserOrGroupAuthorizationObject(AuthorizationObjectInfo userAuthorizationObject, UserSpecificObjects userObjects) {
			return ExecuteMethod(proxy => proxy.DeleteUserOrGroupAuthorizationObject(userAuthorizationObject, userObjects));
		}

		public List<CheckedOutObjectInfo> GetCheckedOutObjects(Boolean sortByUser) {
			return ExecuteMethod(proxy => proxy.GetCheckedOutObjects(sortByUser));
		}

		public List<CheckedOutObjectInfo> GetProjectCheckedOutObjects(ObjectId projectId) {
			return ExecuteMethod(proxy => proxy.GetProjectCheckedOutObjects(projectId));
		}

		/// <summary>
		/// CommitObjects and RollbackObjects take entries of the type that GetCheckedOutObjects
		/// returns and report one result list per call.
		/// </summary>
		public List<OperationResult> CommitObjects(List<CheckedOutObjectInfo> objects) {
			return ExecuteMethod(proxy => proxy.CommitObjects(objects));
		}

		public List<OperationResult> RollbackObjects(List<CheckedOutObjectInfo> objects) {
			return ExecuteMethod(proxy => proxy.RollbackObjects(objects));
		}

		public void ReorganizeObjectNumbering() {
			ExecuteVoidMethod(proxy => proxy.ReorganizeObjectNumbering());
		}

		/// <summary>
		/// Returns raw bytes from the remote service; ImportDataForDesigner takes a byte array of
		/// the same type along with the same two ids.
		/// </summary>
		public Byte[] ExportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId) {
			return ExecuteMethod(proxy => proxy.ExportDataForDesigner(aleaId, applicationBookingStoreId));
		}

		/// <summary>
		/// Four TransferOperation values plus the payload and a password flag are forwarded
		/// positionally; all four operations share one type, so their order must match the
		/// contract.
		/// </summary>
		public Boolean ImportDataForDesigner(ObjectId aleaId, ObjectId applicationBookingStoreId, TransferOperation ssoTransferOperation, TransferOperation cosTransferOperation, TransferOperation apmTransferOperation, TransferOperation absTransferOperation, Byte[] data, Boolean alwaysUpdatePassword) {
			return ExecuteMethod(proxy => proxy.ImportDataForDesigner(aleaId, applicationBookingStoreId, ssoTransferOperation, cosTransferOperation, apmTransferOperation, absTransferOperation, data, alwaysUpdatePassword));
		}

        /// <summary>
        /// Forwarded like every other void call, through ExecuteVoidMethod.
        /// </summary>
        public void SynchronizeClients() {
            ExecuteVoidMethod(proxy => proxy.SynchronizeClients());
        }
	}
}
