/*
 * Serves repository operations for audit, permissions, object history and extended properties,
 * reporting, effective settings, booking and processes. Most methods validate their arguments,
 * call CheckState and forward to Connector, or to the connector GetConnector picks for an object
 * type. Several selections go through SelectObjects with a one-property SelectionSettings, then
 * filter, sort or deduplicate the rows in memory. The audit flag is cached in _auditActive:
 * GetAuditActive fills it lazily, and SetAuditActive overwrites it after the driver has accepted
 * the change. Booking data and activity log entries are deleted one object at a time through
 * checkout, delete and checkin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using RepositoryPermission = ZalneZa.Repository.Metadata.Objects.PermissionID.RepositoryPermission;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// The repository operations of the contracts that the other pieces of this class leave out, each on the
    /// storage driver's call that stands for it.
    /// </summary>
    internal partial class RepositoryAccess
    {
        /// <summary>
        /// Switches auditing on or off for a user who proves it with its credentials again.
        /// </summary>
        internal void SetAuditActive(bool active, ObjectId providerId, AuthenticationContext authentication)
        {
            // The third argument to AuthenticateUser is null. The authenticated user then goes on
            // with both the permission check and protocolling on, so this path always requires
            // AdministerAudit and always writes a protocol entry.
            var result = AuthenticateUser(providerId, authentication, null);
            SetAuditActive(active, result.UserAuthentication.User, true, true);
        }

        /// <summary>
        /// Switches auditing on or off; with checkPermission the user must administer audit, with protocol the change is protocolled.
        /// </summary>
        internal void SetAuditActive(bool active, UserDescriptor user, bool checkPermission, bool protocol)
        {
            // The permission is checked before CheckState and before the driver is touched, so a
            // refused user changes nothing.
            if (checkPermission)
                AssurePermission(user, RepositoryPermission.AdministerAudit, "Administer Audit");
            CheckState();
            // The driver is switched first and the cache second. If the connector throws,
            // _auditActive keeps its previous value, and GetAuditActive keeps reporting the last
            // known state.
            Connector.SetAuditActive(active);
            _auditActive = active;
            // For example, active = true writes "Enable security auditing." to the
            // RepositorySetting group.
            if (protocol)
                ProtocolAction(ProtocolGroup.RepositorySetting, "{0} security auditing.", active ? "Enable" : "Disable");
        }

        /// <summary>
        /// Makes this repository audit as the repository a new sso link points to does.
        /// </summary>
        private void EnsureSsoLinkAuditConsistency(SsoLinkDefinition link, ObjectId providerId, AuthenticationContext authentication)
        {
            // A link that is not defined needs no audit alignment.
            if (!link.IsDefined)
                return;
            try
            {
                // Only SsoLinkAuditInconsistentException is caught here. Any other failure of the
                // validation reaches the caller unchanged.
                ValidateSsoLink(link);
            }
            catch (SsoLinkAuditInconsistentException)
            {
                // Audit is either on or off, so a mismatch is resolved by switching to the
                // opposite of the current local value. This goes through the authenticating
                // overload, so the caller's credentials must carry AdministerAudit.
                SetAuditActive(!GetAuditActive(), providerId, authentication);
            }
        }

        /// <summary>
        /// Whether auditing is on, read from the repository once.
        /// </summary>
        internal override bool GetAuditActive()
        {
            // _auditActive is a nullable flag, and null means it has not been read yet. Only the
            // first call reaches the connector. Later calls return the cached value until
            // SetAuditActive replaces it, so a change made directly in the database is not seen
            // here.
            if (_auditActive == null)
            {
                CheckState();
                _auditActive = Connector.GetAuditActive();
            }
            return _auditActive.Value;
        }

        #region Audit

        /// <summary>
        /// The list itself must not be null. Each entry is written on its own, and after the first
        /// read the audit flag comes from the cache, so the loop costs at most one connector read.
        /// </summary>
        public void Audit(List<AuditInfo> audits)
        {
            ArgumentValidator.IsNotNull("audits", audits);
            foreach (var audit in audits)
            {
                Audit(audit);
            }
        }

        /// <summary>
        /// Writes an audit entry while auditing is on; the message goes to the entry's first custom column.
        /// </summary>
        private void Audit(AuditInfo audit)
        {
            // With auditing off, entries are dropped silently rather than rejected.
            if (!GetAuditActive())
                return;

            // The machine name, the addresses in _addressesIp and the operating-system user name
            // come from this process, not from the entry. The time is taken in UTC, no project id
            // is given, and the message is the only element of the custom column list.
            Connector.InsertAuditEntry(Environment.MachineName, _addressesIp, audit.User, Environment.UserName, DateTime.UtcNow, audit.Application,
                audit.Process, (int)audit.AuditType, null, new List<string> { audit.Message });
        }

        /// <summary>
        /// Audits on behalf of the current repository user and application rather than from a
        /// prepared AuditInfo. isSso chooses whether the entry goes to SsoConnector or to
        /// Connector.
        /// </summary>
        public void AuditNonSoa(int auditEvent, ObjectId projectId, List<string> additionalData, bool isSso)
        {
            var connector = isSso ? SsoConnector : Connector;
            // The chosen connector is asked directly on every call, because the _auditActive cache
            // only describes Connector, not SsoConnector.
            if (!connector.GetAuditActive())
                return;

            // The user name comes from RepositoryUserContext, and the application id and audit
            // identifier come from ApplicationContext. A null additionalData is sent as an empty
            // list.
            connector.InsertAuditEntry(Environment.MachineName, _addressesIp, RepositoryUserContext.UserDescriptor.Name, Environment.UserName, DateTime.UtcNow,
                ApplicationContext.Descriptor.Id, ApplicationContext.AuditIdentifier, auditEvent, projectId, additionalData ?? new List<string>());
        }

        #endregion

        #region Permissions

        /// <summary>
        /// The permissions of a type a user or group (entity) has on an object, from the procedure of the
        /// object's permission source.
        /// </summary>
        public List<ObjectId> GetUserOrGroupPermissions(UserAuthentication userAuth, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, ObjectId permissionTypeId, ObjectId entityId, bool whatIf)
        {
            // objectId is only checked for null, not for empty, because repository-wide
            // permissions are asked for with an empty id.
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNull("objectId", objectId);
            ArgumentValidator.IsNotNullOrEmpty("permissionTypeId", permissionTypeId);
            ArgumentValidator.IsNotNullOrEmpty("entityId", entityId);

            var objectType = objectTypePacket.Unwrap();
            var permissionSource = GetPermissionSource(objectType);
            // A repository-level source is only valid for an empty objectId. For example, a
            // repository type with a non-empty id becomes Unknown and throws below, before
            // CheckState runs.
            if (permissionSource == PermissionSource.Repository && objectId != ObjectId.Empty)
                permissionSource = PermissionSource.Unknown;
            if (permissionSource == PermissionSource.Unknown)
                throw new RepositoryException(GetType(), "Unexpected permission source object type '{0}'.", objectType);

            CheckState();

            var userId = userAuth.User.Id;
            List<ObjectId> permissions = null;
            // The repository case uses neither objectId nor the calling user's id. The model,
            // report and dashboard cases pass both, together with the permission type and entity.
            switch (permissionSource)
            {
                case PermissionSource.Repository:
                    permissions = Connector.Permissions(permissionTypeId, entityId);
                    break;
                case PermissionSource.Model:
                    permissions = Connector.ModelPermissions(objectId, permissionTypeId, userId, entityId);
                    break;
                case PermissionSource.ReportingObject:
                    permissions = Connector.ReportPermissions(objectId, permissionTypeId, userId, entityId);
                    break;
                case PermissionSource.DashboardObject:
                    permissions = Connector.DashboardPermissions(objectId, permissionTypeId, userId, entityId);
                    break;
            }

            // The connector's list passes through FilterNoRightPermission and is copied into a new
            // list.
            return FilterNoRightPermission(permissions).ToList();
        }

        /// <summary>
        /// Builds an XML overview of effective permissions for the object's type. A null type
        /// packet or a null or empty objectId selects the repository-wide (Cos) overview.
        /// </summary>
        public string GetEffectivePermissionsOverview(UserAuthentication userAuth, List<ObjectId> authorizationObjectIds, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string objectName)
        {
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            CheckState();

            var list = new Permissions.PermissionEffectiveList(userAuth, this, GetCurrentCulture());
            // A null list of authorization objects means no filtering, not an empty result.
            if (authorizationObjectIds != null)
                list.FilterAuthorizationObjects(authorizationObjectIds);

            var objectType = objectTypePacket == null ? null : objectTypePacket.Unwrap();
            // The branches compare object descriptors by reference equality against
            // ObjectDescriptors. Any type not listed throws, including one that has a permission
            // source elsewhere.
            if (objectType == null || ObjectId.IsNullOrEmpty(objectId)) list.InitializeCosOverview();
            else if (objectType == ObjectDescriptors.Project) list.InitializeProjectOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.Alea) list.InitializeAleaOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.Reporting) list.InitializeReportCatalogOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.ApplicationBookingStore) list.InitializeConsolidationOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.VisualFramework) list.InitializeVisualFrameworkOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.ReportingFolder) list.InitializeReportFolderOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.ReportingReport) list.InitializeReportOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.DashboardCatalog) list.InitializeDashboardCatalogOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.ModelingModel) list.InitializeModelingModelOverview(objectId, objectName);
            else if (objectType == ObjectDescriptors.DataLinkModel) list.InitializeDataLinkModelOverview(objectId, objectName);
            else throw new RepositoryException(GetType(), "Unexpected permission source object type '{0}'.", objectType);

            return list.GetUserGroupPermissionMappingXml();
        }

        /// <summary>
        /// How an authorization object comes by its permissions on an object: its group and role mapping, its role
        /// permissions, the result and, for a total controller of the object, its repository role mapping.
        /// </summary>
        public List<string> GetInheritedPermissionsOverview(UserAuthentication userAuth, ObjectId authorizationObjectId, string authorizationObjectName, ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string objectName)
        {
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNullOrEmpty("authorizationObjectId", authorizationObjectId);
            CheckState();

            var derivation = new Permissions.PermissionDerivation(userAuth, this, GetCurrentCulture());
            var objectType = objectTypePacket == null ? null : objectTypePacket.Unwrap();
            // The dispatch follows the same order and fallback as GetEffectivePermissionsOverview:
            // no type or no object id yields the repository-wide derivation.
            if (objectType == null || ObjectId.IsNullOrEmpty(objectId)) derivation.InitializeCosOverview(authorizationObjectId, authorizationObjectName);
            else if (objectType == ObjectDescriptors.Project) derivation.InitializeProjectOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.Alea) derivation.InitializeAleaOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.Reporting) derivation.InitializeReportCatalogOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.ApplicationBookingStore) derivation.InitializeConsolidationOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.VisualFramework) derivation.InitializeVisualFrameworkOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.ReportingFolder) derivation.InitializeReportFolderOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.ReportingReport) derivation.InitializeReportOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.DashboardCatalog) derivation.InitializeDashboardCatalogOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.ModelingModel) derivation.InitializeModelingModelOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else if (objectType == ObjectDescriptors.DataLinkModel) derivation.InitializeDataLinkModelOverview(authorizationObjectId, authorizationObjectName, objectId, objectName);
            else throw new RepositoryException(GetType(), "Unexpected permission source object type '{0}'.", objectType);

            // The four XML strings come in a fixed order: group and role mapping, role permission
            // mapping, result, and supreme admin mapping. Callers read them by position.
            return new List<string>
            {
                derivation.GetUserGroupRoleMappingXml(),
                derivation.GetUserRolePermissionMappingXml(),
                derivation.GetPermissionResultXml(),
                derivation.GetUserGroupRoleMappingSupremeAdminXml()
            };
        }

        public List<ObjectId> GetRolePermissionMappings(RolePermissionMappingMode mode, ObjectId permissionType, ObjectId userId)
        {
            CheckState();
            // The mode enum is passed to the driver as its integer value.
            return Connector.GetRolePermissionMappings((int)mode, permissionType, userId);
        }

        #endregion

        #region Objects

        /// <summary>
        /// One version of an object from its history, or null.
        /// </summary>
        public ArrayList SelectObjectHistory(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, int version)
        {
            ArgumentValidator.IsNotNull("objectTypePacket", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);
            CheckState();

            var objectType = objectTypePacket.Unwrap();
            // The stored procedure name is derived from the select-history code and the object
            // type. The connector and the user id are also chosen per type.
            var spName = ObjectTypes.GenerateSpName(SelectSpCode.SelectHistory, objectType);
            var parameter = new SpParameter { Type = StoredProcedureType.SelectHistory, ObjectId = objectId, HistoryId = version };
            // HistoryId carries the requested version. The table callback decrypts the type's
            // protected properties through CodedCache before each row is converted by the type's
            // own Convert.
            var rows = GetConnector(objectType).CallSpToRows(spName, GetUserId(objectType, RepositoryUserContext.UserDescriptor), ref parameter,
                dt => CodedCache.DecryptProperties(objectType, dt), ObjectTypes[objectType].Convert);

            // Both a null row list and an empty one give null. Otherwise only the first row is
            // returned, even if more came back.
            return rows == null ? null : rows.FirstOrDefault();
        }

        public int GetNumberOfCheckedOutObjects()
        {
            // The two counts differ only in the second argument given to
            // GetCheckedOutObjectsInternal. Only the size of its result is used.
            return GetCheckedOutObjectsInternal(false, true).Count;
        }

        public int GetNumberOfCheckedOutObjectsOverall()
        {
            return GetCheckedOutObjectsInternal(false, false).Count;
        }

        /// <summary>
        /// The ids of the objects of a dependent type that refer to an object by one of the source type's dependencies.
        /// </summary>
        public List<ObjectId> GetDependentObjectIds(ObjectDescriptorPacket sourceObjectTypePacket, ObjectDescriptorPacket dependentObjectTypePacket, ObjectId objectId)
        {
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);
            var sourceType = sourceObjectTypePacket.Unwrap();
            var dependentType = dependentObjectTypePacket.Unwrap();

            var result = new List<ObjectId>();
            // Only dependencies whose child type is the dependent type are followed. Each one
            // selects the dependent objects whose child property equals the id's string form.
            foreach (var dependency in sourceType.Dependencies.Where(d => d.ChildObjectType == dependentType))
            {
                var rows = SelectObjects(dependentType, new SelectionSettings(dependency.ChildProperty, objectId.ToString()), DataLoadingType.Basic, DataReturnType.Row);
                // Ids already collected are skipped, so an object reached through two dependencies
                // appears once, in the order it was first found.
                result.AddRange(rows.Select(row => DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index])).Where(id => !result.Contains(id)));
            }
            return result;
        }

        public bool IsExtendedPropertyDefined(ObjectDescriptorPacket objectTypePacket, string propertyName)
        {
            ArgumentValidator.IsNotNullOrEmpty("propertyName", propertyName);
            CheckState();
            // The type is unwrapped twice: once to pick the connector and once for its DatabaseId.
            return GetConnector(objectTypePacket.Unwrap()).IsExtendedPropertyDefined(objectTypePacket.Unwrap().DatabaseId, propertyName);
        }

        /// <summary>
        /// The value of an extended property of an object, or null.
        /// </summary>
        public string GetExtendedPropertyValue(ObjectDescriptorPacket objectTypePacket, ObjectId objectId, string propertyName)
        {
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);
            ArgumentValidator.IsNotNullOrEmpty("propertyName", propertyName);
            CheckState();

            var objectType = objectTypePacket.Unwrap();
            var spName = ObjectTypes.GenerateSpName(SelectSpCode.SelectExtended, objectType);
            var parameter = new SpParameter(StoredProcedureType.GetExtendedProperties) { ObjectId = objectId, PropertyName = propertyName };
            var rows = GetConnector(objectType).SelectExtendedProperties(spName, GetUserId(objectType, RepositoryUserContext.UserDescriptor), ref parameter);

            string value = null;
            var row = rows == null ? null : rows.FirstOrDefault();
            // If the row has a column named like the property, that value is returned. Otherwise
            // the row's first value is used. For example, asking for "Color" from a row {"Value":
            // "red"} gives "red"; no rows give null.
            if (row != null && !row.TryGetValue(propertyName, out value))
                value = row.Values.FirstOrDefault();
            return value;
        }

        public void SetObjectAsInitial(ObjectDescriptorPacket objectTypePacket, ObjectId objectId)
        {
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);
            CheckState();
            var objectType = objectTypePacket.Unwrap();
            // Both state setters pass the id together with the type's DatabaseId to the type's
            // connector. They differ only in the driver call.
            GetConnector(objectType).SetObjectAsInitial(objectId, objectType.DatabaseId);
        }

        public void SetObjectAsStatic(ObjectDescriptorPacket objectTypePacket, ObjectId objectId)
        {
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);
            CheckState();
            var objectType = objectTypePacket.Unwrap();
            GetConnector(objectType).SetObjectAsStatic(objectId, objectType.DatabaseId);
        }

        public Common.Metadata.Administration.CompatibilityErrorType CheckProjectSoaCompliance(ObjectId projectId)
        {
            ArgumentValidator.IsNotNullOrEmpty("projectId", projectId);
            CheckState();
            // The driver's classification is returned as given, with no mapping here.
            return Connector.CheckProjectSoaCompliance(projectId);
        }

        #endregion

        #region Reporting

        public bool HasReportingReports(ObjectId reportingId)
        {
            ArgumentValidator.IsNotNullOrEmpty("reportingId", reportingId);

            // A report hangs below the catalog or below one of its folders, at any depth.
            var parents = new Queue<ObjectId>(new[] { reportingId });
            // Breadth-first walk: the catalog id is queried as a parent folder first, then every
            // folder found below it. For example, with catalog C, folder F below C and report R in
            // F, C finds no report, F is queued, and F finds R, so the result is true.
            while (parents.Count > 0)
            {
                var parent = parents.Dequeue().ToString();
                // The walk returns on the first level that holds any report, without visiting the
                // remaining folders.
                if (SelectObjects(ObjectDescriptors.ReportingReport, new SelectionSettings(ObjectDescriptors.ReportingReport.Properties.IDReportingParentFolder, parent),
                    DataLoadingType.Basic, DataReturnType.Row).Any())
                    return true;

                foreach (var folder in SelectObjects(ObjectDescriptors.ReportingFolder, new SelectionSettings(ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder, parent),
                    DataLoadingType.Basic, DataReturnType.Row))
                {
                    parents.Enqueue(DataConversion.ToObjectId(folder[ObjectProperties.IdProperty.Index]));
                }
            }
            return false;
        }

        /// <summary>
        /// The first or the latest run of a schedule, by execution time, or null.
        /// </summary>
        public ArrayList SelectReportingScheduleActivity(ObjectDescriptorPacket objectTypePacket, ObjectId id, bool firstActivity, DataLoadingType loadingType, DataReturnType returnType)
        {
            ArgumentValidator.IsNotNullOrEmpty("id", id);
            var activity = ObjectDescriptors.ReportingScheduleActivity;
            // A null type packet falls back to the activity descriptor itself. The rows are always
            // filtered by the schedule id.
            var rows = SelectObjects(objectTypePacket ?? activity, new SelectionSettings(activity.Properties.IDReportingSchedule, id.ToString()), loadingType, returnType);
            // Rows whose execution time is not a DateTime sort as DateTime.MinValue, that is, as
            // earliest. OrderBy is stable, so rows with equal times keep their selection order.
            var ordered = rows.OrderBy(row => row[activity.Properties.ExecutionTime.Index] as DateTime? ?? DateTime.MinValue);
            // No activities give null, whichever end is asked for.
            return firstActivity ? ordered.FirstOrDefault() : ordered.LastOrDefault();
        }

        public void DropScheduleActivities(ObjectId reportingId, int limit)
        {
            ArgumentValidator.IsNotNullOrEmpty("reportingId", reportingId);
            CheckState();
            // The driver gets the reporting id and the current user's id.
            Connector.DropScheduleActivities(reportingId, RepositoryUserContext.UserDescriptor.Id);
        }

        #endregion

        #region Settings and variables

        public List<TypedObjectData> GetEffectiveModelSettings(ObjectId modelId)
        {
            // Each plural method returns its helper's list. Each singular one passes the item's
            // own id where the plural passes the container, and takes the first result, or the
            // default when there is none.
            return GetModelSettingValues(modelId);
        }

        public TypedObjectData GetEffectiveModelSetting(ObjectId modelId, ObjectId settingId)
        {
            return GetModelSettingValues(modelId, settingId).FirstOrDefault();
        }

        public List<ArrayList> GetEffectiveProjectDataSourceSettings(ObjectId projectId, ObjectId modelId)
        {
            return GetDataSourceSettings(projectId, modelId);
        }

        public ArrayList GetEffectiveProjectDataSourceSetting(ObjectId dataSourceId, ObjectId modelId)
        {
            return GetDataSourceSettings(dataSourceId, modelId).FirstOrDefault();
        }

        public List<ArrayList> GetEffectiveProjectContentConnectionSettings(ObjectId projectId, ObjectId modelId)
        {
            return GetContentConnectionSettings(projectId, modelId);
        }

        public ArrayList GetEffectiveProjectContentConnectionSetting(ObjectId contentConnectionId, ObjectId modelId)
        {
            return GetContentConnectionSettings(contentConnectionId, modelId).FirstOrDefault();
        }

        public List<ArrayList> GetEffectiveProjectStorageAliasSettings(ObjectId projectId)
        {
            // The project id is given both as the item and as the project, which selects all
            // aliases of the project.
            return GetStorageAliasSettings(projectId, projectId);
        }

        public ArrayList GetEffectiveProjectStorageAliasSetting(ObjectId storageAliasId, ObjectId projectId)
        {
            return GetStorageAliasSettings(storageAliasId, projectId).FirstOrDefault();
        }

        public List<TypedObjectData> GetEffectiveProjectVariableValues(ObjectId projectId, ObjectId reportingId)
        {
            return GetProjectVariableValues(projectId, reportingId);
        }

        public TypedObjectData GetEffectiveProjectVariableValue(ObjectId variableId, ObjectId reportingId)
        {
            return GetProjectVariableValues(variableId, reportingId).FirstOrDefault();
        }

        public List<ArrayList> GetEffectiveReportVariableValues(ObjectId reportId)
        {
            return GetReportVariableValues(reportId);
        }

        public ArrayList GetEffectiveReportVariableValue(ObjectId variableId)
        {
            return GetReportVariableValues(variableId).FirstOrDefault();
        }

        #endregion

        #region Booking

        public ArrayList SelectDistinctBookingDataIds(ObjectId bookingStoreId)
        {
            ArgumentValidator.IsNotNullOrEmpty("bookingStoreId", bookingStoreId);
            // The booking store id is validated before the selection, so DeleteAllBookingDatas
            // inherits that check.
            var rows = SelectObjects(ObjectDescriptors.ApplicationBookingData, new SelectionSettings(ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingStore, bookingStoreId.ToString()),
                DataLoadingType.Basic, DataReturnType.Row);
            // Ids are deduplicated by Equals on the raw column values, keeping first-seen order.
            return new ArrayList(rows.Select(row => row[ObjectProperties.IdProperty.Index]).Distinct().ToList());
        }

        public ArrayList SelectDistinctBookingCategories()
        {
            // A SelectionSettings with no arguments is used, so categories are collected over all
            // booking data rather than one store.
            var rows = SelectObjects(ObjectDescriptors.ApplicationBookingData, new SelectionSettings(), DataLoadingType.Basic, DataReturnType.Row);
            var category = ObjectDescriptors.ApplicationBookingData.Properties.Category.Index;
            // Null categories are dropped before deduplication, so the result never contains null.
            return new ArrayList(rows.Select(row => row[category]).Where(value => value != null).Distinct().ToList());
        }

        /// <summary>
        /// The highest booking number of the journals of a type in a year, period and scenario; 0 without any.
        /// </summary>
        public int SelectMaxJournalNumber(ObjectId journalType, int year, string period, string scenario, bool excludeSimulationJournals)
        {
            var properties = ObjectDescriptors.ApplicationBookingData.Properties;
            // Only the booking type is filtered in the query. Year, period, scenario and
            // simulation are filtered in memory.
            var rows = SelectObjects(ObjectDescriptors.ApplicationBookingData, new SelectionSettings(properties.IDBookingType, journalType.ToString()), DataLoadingType.Basic, DataReturnType.Row);
            // Null and empty periods and scenarios count as equal. For example, period null
            // matches a row whose period is null or "". Simulation journals are left out only when
            // excludeSimulationJournals is set, and DefaultIfEmpty(0) makes an empty match give 0.
            return rows.Where(row => System.Convert.ToInt32(row[properties.Year.Index]) == year
                    && Equals(row[properties.Period.Index] as string ?? string.Empty, period ?? string.Empty)
                    && Equals(row[properties.Scenario.Index] as string ?? string.Empty, scenario ?? string.Empty)
                    && !(excludeSimulationJournals && DataConversion.ToBoolean(row[properties.Simulation.Index])))
                .Select(row => System.Convert.ToInt32(row[properties.BookingNumber.Index]))
                .DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// The booking number counters: booking store, year, booking type, periods, scenario and the last number.
        /// </summary>
        public List<ArrayList> SelectJournalCounters()
        {
            CheckState();
            // The column order of this statement is the order of the values in each returned
            // ArrayList.
            using (var table = Connector.RunSql("select IDApplicationBookingStore, Year, IDApplicationBookingType, Periods, Scenario, Value from aBookingNumber"))
            {
                // DBNull becomes null. ToList runs inside the using block, so every row is read
                // before the table is disposed.
                return table.Rows.Cast<DataRow>().Select(row => new ArrayList(row.ItemArray.Select(value => value is DBNull ? null : value).ToList())).ToList();
            }
        }

        /// <summary>
        /// Deletes the booking data of a booking store; false when it holds none.
        /// </summary>
        public bool DeleteAllBookingDatas(ObjectId bookingStoreId)
        {
            var ids = SelectDistinctBookingDataIds(bookingStoreId);
            // Each id is deleted through the checkout, delete and checkin cycle, one object at a
            // time.
            foreach (ObjectId id in ids)
            {
                DeleteCheckedOut(ObjectDescriptors.ApplicationBookingData, id);
            }
            // The result reports whether any booking data existed when the ids were selected.
            return ids.Count > 0;
        }

        public void DeleteAllBookingNumbers(ObjectId bookingStoreId)
        {
            ArgumentValidator.IsNotNullOrEmpty("bookingStoreId", bookingStoreId);
            CheckState();
            // Removes every counter row of the store, the same rows SelectJournalCounters lists.
            Connector.RunSqlVoid("delete from aBookingNumber where IDApplicationBookingStore = {0}", bookingStoreId.ToString());
        }

        public void ClearActivityLog(ObjectId bookingStoreId)
        {
            ArgumentValidator.IsNotNullOrEmpty("bookingStoreId", bookingStoreId);
            var log = ObjectDescriptors.ApplicationActivityLog;
            // The log entries of the store are selected once and then deleted one by one. An empty
            // selection deletes nothing.
            var rows = SelectObjects(log, new SelectionSettings(log.Properties.IDApplicationBookingStore, bookingStoreId.ToString()), DataLoadingType.Basic, DataReturnType.Row);
            foreach (var row in rows)
            {
                DeleteCheckedOut(log, DataConversion.ToObjectId(row[ObjectProperties.IdProperty.Index]));
            }
        }

        /// <summary>
        /// Deletes an object with what it holds, checked out for it and checked in again, as the repository wants a change made.
        /// </summary>
        private void DeleteCheckedOut(ObjectDescriptor objectType, ObjectId id)
        {
            // The order is fixed: the object is checked out before Delete and checked in after it,
            // with an empty comment.
            Checkout(objectType, id, true, false);
            Delete(objectType, id, true);
            Checkin(objectType, id, true, string.Empty);
        }

        public int GetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario)
        {
            CheckState();
            // The counter is keyed by store, year, booking type, periods and scenario. Reading and
            // writing it are left to the driver, and SetNextBookingNumber overwrites it.
            return Connector.GetNextBookingNumber(applicationBookingStoreId, year, bookingType, periods, scenario);
        }

        public void SetNextBookingNumber(ObjectId applicationBookingStoreId, int year, ObjectId bookingType, string periods, string scenario, int value)
        {
            CheckState();
            Connector.SetNextBookingNumber(applicationBookingStoreId, year, bookingType, periods, scenario, value);
        }

        public void CancelBookingData(ObjectId applicationBookingDataId, string userName, DateTime cancelDate)
        {
            ArgumentValidator.IsNotNullOrEmpty("applicationBookingDataId", applicationBookingDataId);
            CheckState();
            // The user name and cancel date are passed through as given, not taken from the user
            // context.
            Connector.CancelBookingData(applicationBookingDataId, userName, cancelDate);
        }

        #endregion

        #region Processes

        public ObjectId GetProcess(ObjectId projectId, string processName, int processVersion)
        {
            CheckState();
            // Lookup by name and version, with no key.
            return Connector.GetProcess(projectId, processName, processVersion, null);
        }

        public ObjectId GetProcessByKey(ObjectId projectId, ObjectId processKey)
        {
            CheckState();
            // Lookup by key: no name and the not-defined version id, so a single driver call
            // serves both kinds of lookup.
            return Connector.GetProcess(projectId, null, ConnectorConstants.NotDefinedProcessVersionId, processKey);
        }

        public ObjectId GetLatestProcess(ObjectId projectId, string processName)
        {
            CheckState();
            return Connector.GetLatestProcess(projectId, processName);
        }

        #endregion

        /// <summary>
        /// Makes the clients read the repository again: the sso providers are reloaded and every cached object is
        /// reported changed (an empty id stands for all).
        /// </summary>
        public void SynchronizeClients()
        {
            // The sso providers are invalidated before the object invalidation is sent.
            Service<IRepositoryWorkerNotificationHandler>().InvalidateSsoProviders();
            HandleObjectInvalidation(ObjectId.Empty);
        }
    }
}
