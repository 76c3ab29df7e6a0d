/*
 * Represents one reporting report in the repository. Scalar and reference values live in RawData
 * and are read and written through GetValue and SetValue against the ObjectType descriptor
 * properties. Ten child collections are created lazily and filtered on this report's upper-case
 * Id. Invalidation, notifications, bulk loads and updates are forwarded only to collections that
 * already exist; bulk loads and AddChildObject with initializeCollection set may create them.
 * Permission questions go to base helpers under the single ObjectPermission type. A private
 * factory caches effective variable values per session. Changing the report type can swap in a
 * recreated instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects {
/// <summary>
/// Extends the dynamic business object ReportingReport.
/// </summary>
public class ReportingReport : DataObjectPermissionsBase
{
    /// <summary>
    /// An object describing the business object ReportingReport.
    /// </summary>
    public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReport ObjectType = ObjectDescriptors.ReportingReport;

    #region Variables

    /// <summary>
    /// These ten fields back the lazily created child collections, and null means the collection
    /// has not been built yet. The public properties near the end of the class fill them on first
    /// access. Cleanup resets them to null, and the invalidation, notification and update paths
    /// test each one for null first, so those paths never force a collection into existence.
    /// </summary>
    private ReportingSlices _collReportingSlices;
    private ReportingReportVariables _collReportingReportVariables;
    private ReportingReportPrints _collReportingReportPrints;
    private ReportingReportScripts _collReportingReportScripts;
    private ReportingReportRolePermissions _collReportingReportRolePermissions;
    private ReportingReportUserPermissions _collReportingReportUserPermissions;
    private ReportingReportRoleSettings _collReportingReportRoleSettings;
    private ReportingReportUserSettings _collReportingReportUserSettings;
    private ReportingBookReportActions _collReportingBookReportActions;
    private ReportingBookReports _collReportingBookReports;
    #endregion

    #region Functions

        /// <summary>
        /// Gets the effective permissions for the reporting report object and given user or group.
        /// </summary>
        /// <param name="userOrGroup">
        /// The authorization object user or group to get the effective permissions.
        /// </param>
        /// <param name="whatIf">
        /// <b>true</b> to calculate the effective permissions as if system is in the "What if..." mode;
        /// <b>false</b> otherwise.
        /// </param>
        /// <returns>
        /// Permissions - The permissions for the effective user or group in the scope of the specified reporting report object.
        /// </returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            // Delegates to the base permission helper with the ObjectPermission type. whatIf is
            // passed through unchanged, so the same call covers both real and "What if..."
            // evaluation.
            return GetUserGroupPermissions(PermissionTypeID.ObjectPermission, userOrGroup, whatIf);
        }
        /// <summary>
        /// Gets the effective permissions for the reporting report object and given reporting role.
        /// </summary>
        /// <param name="role">
        /// The role to get the effective permissions.
        /// </param>
        /// <param name="whatIf">
        /// <b>true</b> to calculate the effective permissions as if system is in the "What if..." mode;
        /// <b>false</b> otherwise.
        /// </param>
        /// <returns>
        /// Permissions - The permissions for the specified reporting role in the scope of the specified reporting report object.
        /// </returns>
        public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
        {
            // The lambda is handed to the base helper and not run here, so the parent folder is
            // only looked up if the helper calls it. It is true when the role and the report's
            // parent folder belong to the same Reporting, compared by Id.
            return GetRolePermissions(PermissionTypeID.ObjectPermission, role, () => role.Reporting.Id == ReportingParentFolder.Reporting.Id, whatIf);
        }
    /// <summary>
    /// Gets the ReportingReportUserPermissions object for specified user. Does not fill existing
    /// permissions into the ReportingReportUserPermissions. Sets the object read-only.
    /// </summary>
    /// <param name="user">
    /// The user to determine permissions to.
    /// </param>
    public ReportingReportUserPermissions GetUserPermissions(AuthorizationObject user)
    {
        // A null user gives a null result instead of an exception, so callers must handle null.
        if (user == null)
            return null;
        // The factory is called with no parent object. Its result is tested for null before use,
        // and null is passed back to the caller.
        ReportingReportUserPermissions permissions = Repository.Factory.CreateReportingReportUserPermissions(null, true);
        if (permissions != null)
        {
            // The query is narrowed to rows whose IDFolderReport is this report and whose
            // IDAuthorizationObject is the user. Both ids are written upper-case, the same string
            // form the child collection properties use in their Init filters.
            permissions.Init(Common.Metadata.ObjectDescriptors.ReportingReportUserPermission.Properties.IDFolderReport,
                             Id.ToString().ToUpper(), Common.Metadata.ObjectDescriptors.ReportingReportUserPermission.Properties.IDAuthorizationObject,
                             user.Id.ToString().ToUpper());
            // The collection is marked read-only only after Init has run, so the view can be
            // queried but not edited through this object.
            permissions.IsReadOnly = true;
        }
        return permissions;
    }

    /// <summary>
    /// Gets a value indicating whether the specified permission was inherited.
    /// </summary>
    /// <param name="permission">
    /// The permission to determine inheritance for.
    /// </param>
    /// <returns>
    /// True if the specified permission is inherited; False otherwise.
    /// </returns>
    public bool GetInheritedPermission(Permission permission)
    {
        // A null permission counts as not inherited and returns false.
        if (permission == null)
            return false;
        return GetInheritedPermission(permission.Id);
    }

    /// <summary>
    /// Gets a value indicating whether the specified permission was inherited.
    /// </summary>
    /// <param name="permissionId">
    /// The unique identifier of the permission to determine inheritance for.
    /// </param>
    /// <returns>
    /// True if the specified permission is inherited; False otherwise.
    /// </returns>
    public bool GetInheritedPermission(ObjectId permissionId)
    {
        // Inheritance is answered by the base HasObjectPermission check for the given id under
        // ObjectPermission, the only permission type this class reports.
        return HasObjectPermission(PermissionTypeID.ObjectPermission, permissionId);
    }

    /// <summary>
    /// Gets current list of permissions of current object.
    /// </summary>
    public override IEnumerable<ObjectId> InheritedPermissions
    {
        get
        {
            // Recomputed from the base on every read for ObjectPermission, so the sequence is not
            // cached here.
            return GetCurrentPermissions(PermissionTypeID.ObjectPermission);
        }
    }
    /// <summary>
    /// Gets all effective permissions for ReportingReport and its parent folders.
    /// </summary>
    /// <param name="authorizationObjects">The user/group to get permissions for.</param>
    /// <returns>
    /// Returns a string representing an overview of permissions for this Reporting report.
    /// </returns>
    public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
    {
        // The report's current Name is passed as the label for the overview text. A rename changes
        // later overviews.
        return GetEffectivePermissionsOverview(authorizationObjects, Name);
    }
    /// <summary>
    /// Gets all permissions for ReportingReport and its parent folders.
    /// </summary>
    /// <param name="authorizationObject">The user/group to get permissions for.</param>
    /// <returns>
    /// Returns a list representing detailed overview of permissions for this Reporting report.
    /// </returns>
    public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
    {
        // Like the overload above, it labels the detailed overview with the current Name.
        return GetInheritedPermissionsOverview(authorizationObject, Name);
    }

    /// <summary>
    /// Reports expose exactly one permission type, the same ObjectPermission id used by every
    /// permission method in this class.
    /// </summary>
    internal override IEnumerable<ObjectId> GetPermissionTypes()
    {
        return new List<ObjectId> { PermissionTypeID.ObjectPermission };
    }

    /// <summary>
    /// Gets IDs of all Reporting reports, which depend on the given Reporting report.
    /// </summary>
    /// <returns>All dependent report IDs</returns>
    public IEnumerable<ObjectId> GetDependentReportIDs()
    {
        // Both the source and the target descriptor are ReportingReport, so only report-to-report
        // dependencies are returned.
        return Repository.Data.GetDependentObjectIds(ObjectType, ObjectType, Id);
    }
    /// <summary>
    /// Gets all Reporting report objects, which depends on the given Reporting report.
    /// </summary>
    /// <returns>All dependent Reporting reports.</returns>
    public IEnumerable<ReportingReport> GetDependentReports(bool onlyLoaded)
    {
        // This is an iterator method, so the dependency query runs at the first MoveNext, not when
        // the method is called.
        IEnumerable<ObjectId> ids = Repository.Data.GetDependentObjectIds(ObjectType, ObjectType, Id);
        // With onlyLoaded, objects come only from the cache. An id that is not cached or not
        // visible to the current user is skipped, so the result can be shorter than the id list.
        if (onlyLoaded)
        {
            // The current user is read once and reused for every cache lookup in the loop.
            UserDescriptor user = CurrentUser;

            foreach (ObjectId id in ids)
            {
                ReportingReport obj;
                // Both tests are needed: a lookup can succeed while still producing a null object,
                // and such entries are skipped.
                if (Repository.Cache.GetObjectIfVisible(user, id, out obj) && obj != null)
                    yield return obj;
            }
        }
        else
        {
            // Without onlyLoaded, the reports are loaded through a fresh parentless collection
            // initialized with the dependent ids.
            ReportingReports reports = Repository.Factory.CreateReportingReports(null, true);

            // If the factory yields no collection, the sequence simply ends empty instead of
            // throwing.
            if (reports == null)
                yield break;

            // Init takes the whole id set, so the dependents are loaded together through this one
            // collection.
            reports.Init(ids);

            foreach (ReportingReport report in reports)
                yield return report;
        }
    }/// <summary>
    /// Gets all books IDs, which depends on the given Reporting report, including books that
    /// have been fully deleted.
    /// </summary>
    /// <returns>All dependent books</returns>
    public IEnumerable<ObjectId> GetDependentBookIDs()
    {
        // The target descriptor is ReportingBook. Whether fully deleted books are included is
        // decided by the data layer call.
        return Repository.Data.GetDependentObjectIds(ObjectType, ObjectDescriptors.ReportingBook, Id);
    }

    /// <summary>
    /// Gets all schedule item IDs, which depends on the given Reporting report, including schedule items
    /// that have been fully deleted.
    /// </summary>
    /// <returns>All dependent schedule items</returns>
    public IEnumerable<ObjectId> GetDependentScheduleIDs()
    {
        // This mirrors the book query above but asks for ReportingSchedule dependents.
        return Repository.Data.GetDependentObjectIds(ObjectType, ObjectDescriptors.ReportingSchedule, Id);
    }

    /// <summary>
    /// Gets the value of extended property.
    /// </summary>
    /// <param name="propertyName">Extended property name.</param>
    /// <returns>Property value.</returns>
    public string GetExtendedPropertyValue(string propertyName)
    {
        // A null or empty name fails validation before the data layer is queried.
        ArgumentValidator.IsNotNullOrEmpty("propertyName", propertyName);

        return Repository.Data.GetExtendedPropertyValue(ObjectType, Id, propertyName);
    }

    /// <summary>
    /// Recreates Reporting report.
    /// </summary>
    protected ReportingReport Recreate()
    {
        // Recreation is refused with a RepositoryException when running as a service, so callers
        // in that mode get an exception and not a new instance.
        if (RepositoryLibraryUserContext.IsService)
            throw new RepositoryException(GetType(), "Recreate Reporting report is not supported in SOA.");

        // The cache entry for this Id is removed before the factory builds a new object with the
        // same Id and the current ReportingReportTypeID.
        Repository.Cache.RemoveObject(Id);
        ReportingReport newObj = Repository.Factory.CreateReportingReport(Id, this.ReportingReportTypeID);

        // The backup is taken from this instance before its data is invalidated below, so the new
        // object gets the full current state. Reversing these steps would copy invalidated data.
        newObj.RawData.RestoreFromBackup(this.RawData.CreateBackup());
        // Listeners receive a ReplaceObject change while this instance's data is still intact.
        this.RaiseCollectionChanges(CollectionChangeType.ReplaceObject);
        // The old instance's raw data is invalidated last, after its state has been copied and the
        // change announced.
        this.RawData.Invalidate();
        return newObj;
    }
    #region Variable value

    /// <summary>
    /// Pairs a variable id with the value object stored for it. The value object may be null, as
    /// CreateNullObject shows.
    /// </summary>
    private class VariableValue : IdProvider<ReportingReportVariableVar>
    {
        public VariableValue(ObjectId variableId, ReportingReportVariableVar dataObject)
            : base(variableId, dataObject)
        {
        }
    }

    /// <summary>
    /// Supplies the per-session cache of effective variable values for a report. The overrides say
    /// which variable ids exist, how to fetch one row or all rows, and how to turn a row into a
    /// VariableValue.
    /// </summary>
    private class VariableValueFactory : SimpleUserObjectsFactory<VariableValue, ReportingReportVariableVar, ReportingReport>
    {
        /// <summary>
        /// A single shared instance is used for all reports. The private constructor below prevents
        /// others.
        /// </summary>
        public static readonly VariableValueFactory Instance = new VariableValueFactory();

        private VariableValueFactory()
            : base(ObjectDescriptors.ReportingReportVariableVar)
        {
        }

        /// <summary>
        /// The wrapper is keyed by the variable id read from the row's IDReportingReportVariable
        /// slot, not by userObjectId. userObjectId is only used to create the value object.
        /// </summary>
        protected override VariableValue CreateObject(ReportingReport parent, ObjectId userObjectId, TypedObjectData data)
        {
            var variableId = (ObjectId)data.Data[ObjectDescriptors.ReportingReportVariableVar.Properties.IDReportingReportVariable.Index];
            // The value object is created under userObjectId and then filled from the row with the
            // default loading type.
            var variableValue = parent.Repository.Factory.CreateReportingReportVariableVar(userObjectId).TryInitObjectData(data.Data, DataLoadingType.Default);
            return new VariableValue(variableId, variableValue);
        }

        /// <summary>
        /// An id without a row is represented by a wrapper holding null, not by a missing entry.
        /// </summary>
        protected override VariableValue CreateNullObject(ReportingReport parent, ObjectId id)
        {
            return new VariableValue(id, null);
        }

        protected override IEnumerable<ObjectId> GetAvailableObjects(ReportingReport parent)
        {
            // Available ids are the report's variable ids. Reading them forces the
            // ReportingReportVariables collection to be created if it is not loaded yet.
            return parent.ReportingReportVariables.Select(v => v.Id);
        }

        protected override ArrayList GetObjectData(ReportingReport parent, ObjectId objectId)
        {
            // Fetches the effective value row for one variable id.
            return parent.Repository.Data.GetEffectiveReportVariableValue(objectId);
        }

        protected override List<ArrayList> GetObjectsData(ReportingReport parent)
        {
            // Fetches the effective value rows for every variable of this report in one call,
            // keyed by the report Id.
            return parent.Repository.Data.GetEffectiveReportVariableValues(parent.Id);
        }
    }

    /// <summary>
    /// Calculates effective user variables values for the specified report and session.
    /// </summary>
    /// <remarks>
    /// This method caches all report variables values combined for current up-to-date values of their owner objects; therefore
    /// it is necessary to call this method again once you would like to refresh the values.
    /// </remarks>
    public void CalculateEffectiveVariablesValues()
    {
        // The returned cache is discarded. The call is made only to fill the session cache that
        // GetEffectiveVariableValue and ReplaceUserVariableValue then use.
        VariableValueFactory.Instance.GetCache(SessionData, this);
    }

    /// <summary>
    /// Gets the effective variable value for a specified variable.
    /// </summary>
    /// <param name="variable">The variable object.</param>
    internal ReportingReportVariableVar GetEffectiveVariableValue(ReportingReportVariable variable)
    {
        // A null variable fails here before any cache access.
        ArgumentValidator.IsNotNull("variable", variable);
        // Read from the session cache by variable Id. A variable with no stored value can give a
        // null value object.
        return VariableValueFactory.Instance.GetCachedUserObject(SessionData, this, variable.Id);
    }

    /// <summary>
    /// Overwrites the cached value for one variable in the current session. The value itself is not
    /// validated, so null is stored as given.
    /// </summary>
    internal void ReplaceUserVariableValue(ReportingReportVariable variable, ReportingReportVariableVar value)
    {
        ArgumentValidator.IsNotNull("variable", variable);
        VariableValueFactory.Instance.Replace(SessionData, this, variable.Id, new VariableValue(variable.Id, value));
    }

    #endregion
    #endregion

    #region Constructor

    /// <summary>
    /// Creates a new instance of ReportingReport object.
    /// </summary>
    protected internal ReportingReport()
    {
    }
    #endregion

    #region Properties

        /// <summary>
        /// Returns the same stored Name value as the Name property.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.Name);
                return result;
            }
        }
            /// <summary>
            /// Returns the object descriptor associated with the ReportingReport object instance.
            /// </summary>
            /// <returns>An object descriptor object containing meta data information of the ReportingReport object.</returns>
            public override ObjectDescriptor GetObjectType()
            {
                return ObjectType;
            }
    #endregion

    #region Optimizing

    /// <summary>
    /// Gets the optimal initial collection capacity.
    /// </summary>
    internal override int InitialCapacity
    {
        // Fixed sizing hint the base uses for collection capacity. Together with the lazy hint
        // below, it only affects allocation sizes.
        get { return 23; }
    }

    /// <summary>
    /// Gets the optimal initial lazy collection capacity.
    /// </summary>
    internal override int InitialLazyCapacity
    {
        get { return 7; }
    }

    /// <summary>
    /// Gets a value indicating whether to check global unique name of object when is being created.
    /// </summary>
    protected override bool MakeNameUnique
    {
        get { return true; }
    }
    #endregion

    #region Children management

    #region Cleanup

    /// <summary>
    /// Releasing the ten collection references makes the next property access rebuild each
    /// collection from scratch. The raw data is then invalidated as well.
    /// </summary>
    internal override void Cleanup()
    {
        _collReportingSlices = null;
        _collReportingReportVariables = null;
        _collReportingReportPrints = null;
        _collReportingReportScripts = null;
        _collReportingReportRolePermissions = null;
        _collReportingReportUserPermissions = null;
        _collReportingReportRoleSettings = null;
        _collReportingReportUserSettings = null;
        _collReportingBookReportActions = null;
        _collReportingBookReports = null;

        RawData.Invalidate();
    }

    /// <summary>
    /// Each loaded collection gets the same recursive, keepPrivateData and invalidationType
    /// arguments. Collections that were never built have nothing cached and are skipped.
    /// </summary>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
        if (_collReportingSlices != null)
            _collReportingSlices.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportVariables != null)
            _collReportingReportVariables.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportPrints != null)
            _collReportingReportPrints.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportScripts != null)
            _collReportingReportScripts.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportRolePermissions != null)
            _collReportingReportRolePermissions.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportUserPermissions != null)
            _collReportingReportUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportRoleSettings != null)
            _collReportingReportRoleSettings.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingReportUserSettings != null)
            _collReportingReportUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingBookReportActions != null)
            _collReportingBookReportActions.Invalidate(recursive, keepPrivateData, invalidationType);
        if (_collReportingBookReports != null)
            _collReportingBookReports.Invalidate(recursive, keepPrivateData, invalidationType);

    }
    #endregion

    #region Notifications

    /// <summary>
    /// Frees unchanged lazy loaded properties when changes have been aborted.
    /// </summary>
    protected override void FreeChildUnchangedLazyProperties()
    {
        // Every loaded collection is asked to unload its lazy properties with true. Collections
        // that were never built are skipped.
        if (_collReportingSlices != null)
            _collReportingSlices.UnloadLazyProperties(true);
        if (_collReportingReportVariables != null)
            _collReportingReportVariables.UnloadLazyProperties(true);
        if (_collReportingReportPrints != null)
            _collReportingReportPrints.UnloadLazyProperties(true);
        if (_collReportingReportScripts != null)
            _collReportingReportScripts.UnloadLazyProperties(true);
        if (_collReportingReportRolePermissions != null)
            _collReportingReportRolePermissions.UnloadLazyProperties(true);
        if (_collReportingReportUserPermissions != null)
            _collReportingReportUserPermissions.UnloadLazyProperties(true);
        if (_collReportingReportRoleSettings != null)
            _collReportingReportRoleSettings.UnloadLazyProperties(true);
        if (_collReportingReportUserSettings != null)
            _collReportingReportUserSettings.UnloadLazyProperties(true);
        if (_collReportingBookReportActions != null)
            _collReportingBookReportActions.UnloadLazyProperties(true);
        if (_collReportingBookReports != null)
            _collReportingBookReports.UnloadLazyProperties(true);
    }
    /// <summary>
    /// Occurs when a new child has been added to the repository.
    /// </summary>
    /// <param name="notification">The notification.</param>
    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
        // The descriptor is unwrapped once, and the first matching branch forwards the
        // notification and returns. If the matching collection is not loaded, no branch fires and
        // the notification is ignored. For example, a ReportingSlice insert while
        // _collReportingSlices is null falls through every branch, because no other branch tests
        // that descriptor.
        ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

        if ((this._collReportingSlices != null) && (objectType.Equals(ObjectDescriptors.ReportingSlice)))
        {
            this._collReportingSlices.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportVariables != null) && (objectType.Equals(ObjectDescriptors.ReportingReportVariable)))
        {
            this._collReportingReportVariables.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportPrints != null) && (objectType.Equals(ObjectDescriptors.ReportingReportPrint)))
        {
            this._collReportingReportPrints.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportScripts != null) && (objectType.Equals(ObjectDescriptors.ReportingReportScript)))
        {
            this._collReportingReportScripts.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportRolePermissions != null) && (objectType.Equals(ObjectDescriptors.ReportingReportRolePermission)))
        {
            this._collReportingReportRolePermissions.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportUserPermissions != null) && (objectType.Equals(ObjectDescriptors.ReportingReportUserPermission)))
        {
            this._collReportingReportUserPermissions.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportRoleSettings != null) && (objectType.Equals(ObjectDescriptors.ReportingReportRoleSetting)))
        {
            this._collReportingReportRoleSettings.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingReportUserSettings != null) && (objectType.Equals(ObjectDescriptors.ReportingReportUserSetting)))
        {
            this._collReportingReportUserSettings.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingBookReportActions != null) && (objectType.Equals(ObjectDescriptors.ReportingBookReportAction)))
        {
            this._collReportingBookReportActions.OnObjectAdded(notification);
            return;
        }
        else if ((this._collReportingBookReports != null) && (objectType.Equals(ObjectDescriptors.ReportingBookReport)))
        {
            this._collReportingBookReports.OnObjectAdded(notification);
            return;
        }
    }
    /// <summary>
    /// A bulk insert reports only the child type, with no per-object data. The loaded collection of
    /// that type is therefore invalidated with false and true instead of being updated item by
    /// item.
    /// </summary>
    internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
    {
        if ((this._collReportingSlices != null) && (childObjectType.Equals(ObjectDescriptors.ReportingSlice)))
        {
            this._collReportingSlices.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportVariables != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportVariable)))
        {
            this._collReportingReportVariables.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportPrints != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportPrint)))
        {
            this._collReportingReportPrints.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportScripts != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportScript)))
        {
            this._collReportingReportScripts.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportRolePermissions != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportRolePermission)))
        {
            this._collReportingReportRolePermissions.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportUserPermissions != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportUserPermission)))
        {
            this._collReportingReportUserPermissions.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportRoleSettings != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportRoleSetting)))
        {
            this._collReportingReportRoleSettings.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingReportUserSettings != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportUserSetting)))
        {
            this._collReportingReportUserSettings.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingBookReportActions != null) && (childObjectType.Equals(ObjectDescriptors.ReportingBookReportAction)))
        {
            this._collReportingBookReportActions.Invalidate(false, true);
            return;
        }
        else if ((this._collReportingBookReports != null) && (childObjectType.Equals(ObjectDescriptors.ReportingBookReport)))
        {
            this._collReportingBookReports.Invalidate(false, true);
            return;
        }
    }
    #endregion

    #region Dynamic

    /// <summary>
    /// Adds the specified data object to the collection of dependent objects.
    /// </summary>
    /// <param name="dataObject">The object to be added.</param>
    /// <param name="initializeCollection">Gets a value indicating whether the collection should be initialized.</param>
    /// <returns>True when the object has been added; False otherwise.</returns>
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
        // For each type, the object is added only if its collection is already loaded or
        // initializeCollection is true. Reading the property creates the collection, but the ||
        // short-circuit keeps that from happening otherwise. For example, a ReportingSlice with
        // _collReportingSlices null and initializeCollection false returns false without creating
        // anything. Unmatched types return false.
        ObjectDescriptor type = dataObject.GetObjectType();

        if (type.Equals(ObjectDescriptors.ReportingSlice))
            return (_collReportingSlices != null || initializeCollection) && ReportingSlices.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportVariable))
            return (_collReportingReportVariables != null || initializeCollection) && ReportingReportVariables.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportPrint))
            return (_collReportingReportPrints != null || initializeCollection) && ReportingReportPrints.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportScript))
            return (_collReportingReportScripts != null || initializeCollection) && ReportingReportScripts.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportRolePermission))
            return (_collReportingReportRolePermissions != null || initializeCollection) && ReportingReportRolePermissions.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportUserPermission))
            return (_collReportingReportUserPermissions != null || initializeCollection) && ReportingReportUserPermissions.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportRoleSetting))
            return (_collReportingReportRoleSettings != null || initializeCollection) && ReportingReportRoleSettings.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingReportUserSetting))
            return (_collReportingReportUserSettings != null || initializeCollection) && ReportingReportUserSettings.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingBookReportAction))
            return (_collReportingBookReportActions != null || initializeCollection) && ReportingBookReportActions.Add(dataObject);
        if (type.Equals(ObjectDescriptors.ReportingBookReport))
            return (_collReportingBookReports != null || initializeCollection) && ReportingBookReports.Add(dataObject);
        return false;
    }
    #endregion

    #region Persistence

    /// <summary>
    /// Stores the business object state into the repository's storage.
    /// </summary>
    /// <param name="recursive">
    /// Gets value indicating whether the dependent data objects in collections should be
    /// considered too.
    /// </param>
    /// <param name="throwException">
    /// Gets a value indicating whether the exception should be thrown when checkin fails.
    /// </param>
    /// <param name="immediateCheckin">
    /// Gets a value indicating whether the object state has to be checked in after update is performed.
    /// </param>
    internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
    {
        // An invalid object does nothing and reports success through the final return true.
        if (IsValid)
        {
            // Own data is written only for checked-out or new objects. A failure returns false
            // before any child collection is touched.
            if (IsCheckedout || IsNew)
            {
                if (!UpdateData(throwException, immediateCheckin))
                    return false;
            }

            // Children are saved in a fixed order, and the first collection that fails stops the
            // rest.
            if (recursive && (_collReportingSlices != null) && !_collReportingSlices.UpdateChilds(recursive, throwException, immediateCheckin))
                return false;
            if (recursive && (_collReportingReportVariables != null) && !_collReportingReportVariables.UpdateChilds(recursive, throwException, immediateCheckin))
                return false;
            // Prints are updated whenever loaded, even when recursive is false. The same holds for
            // the four permission and setting collections below. Slices, variables, scripts, book
            // report actions and book reports are updated only when recursive is true.
            if (          (_collReportingReportPrints != null) && !_collReportingReportPrints.UpdateChilds(recursive, throwException, immediateCheckin))
                return false;
            if (recursive && (_collReportingReportScripts != null) && !_collReportingReportScripts.UpdateChilds(recursive, throwException, immediateCheckin))
                return false;
            // The || chain is evaluated left to right with short-circuiting, so the save order and
            // stop-at-first-failure rule stay the same as in the separate ifs above.
            if ((         (_collReportingReportRolePermissions != null) && !_collReportingReportRolePermissions.UpdateChilds(recursive, throwException, immediateCheckin))
            || (         (_collReportingReportUserPermissions != null) && !_collReportingReportUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
            || (         (_collReportingReportRoleSettings != null) && !_collReportingReportRoleSettings.UpdateChilds(recursive, throwException, immediateCheckin))
            || (         (_collReportingReportUserSettings != null) && !_collReportingReportUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
            || (recursive && (_collReportingBookReportActions != null) && !_collReportingBookReportActions.UpdateChilds(recursive, throwException, immediateCheckin))
            || (recursive && (_collReportingBookReports != null) && !_collReportingBookReports.UpdateChilds(recursive, throwException, immediateCheckin)))
                return false;
        }
        // Returned both after a full successful save and when the object is invalid.
        return true;
    }
    #endregion

    #region Parent

    /// <summary>
    /// Determines whether the specified parent object can be parent of this object.
    /// </summary>
    /// <param name="user">
    /// The user instance.
    /// </param>
    /// <param name="parentObject">
    /// The parent object instance to be checked.
    /// </param>
    /// <returns>
    /// True if the specified parent object can be parent of this object; False otherwise.
    /// </returns>
    internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
    {
        // A null parent is treated as matching.
        if (parentObject == null)
            return true;

        // The stored parent folder id is read for the given user and compared with the candidate's
        // Id.
        if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingParentFolder))
           return true;

        return false;
    }

    /// <summary>
    /// Invoked when object's parent has changed.
    /// </summary>
    /// <param name="user">
    /// The user instance.
    /// </param>
    internal override void OnObjectParentChanged(UserDescriptor user)
    {
        // The parent folder id is read back from RawData for the user and passed to the base.
        // Callers must store the new id before calling this.
        this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingParentFolder));
    }

    #endregion

    #region Bulk

    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
    {
        // Only types present in the dictionary are loaded. Unlike the null-guarded paths above,
        // these calls go through the properties, so a missing collection is created before it
        // receives the bulk data.
        if (bulkData.ContainsKey(ReportingSlice.ObjectType))
            ReportingSlices.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportVariable.ObjectType))
            ReportingReportVariables.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportPrint.ObjectType))
            ReportingReportPrints.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportScript.ObjectType))
            ReportingReportScripts.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportRolePermission.ObjectType))
            ReportingReportRolePermissions.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportUserPermission.ObjectType))
            ReportingReportUserPermissions.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportRoleSetting.ObjectType))
            ReportingReportRoleSettings.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingReportUserSetting.ObjectType))
            ReportingReportUserSettings.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingBookReportAction.ObjectType))
            ReportingBookReportActions.LoadDataFromBulk(bulkData);
        if (bulkData.ContainsKey(ReportingBookReport.ObjectType))
            ReportingBookReports.LoadDataFromBulk(bulkData);
    }
    #endregion

    #region Children

    /// <summary>
    /// Gets a list of history entries for this Reporting report.
    /// </summary>
    public ReportingReportHistories History
    {
        get
        {
            // Each read builds a new history collection through the factory. Hold the result to
            // reuse it.
            return Repository.Factory.CreateReportingReportHistories(Repository, this);
        }
    }
    #endregion
    #endregion

    #region Dynamic properties

        /// <summary>
        /// Property accessor
        /// </summary>
        public ObjectId IDReportingParentFolder
        {
            get
            {
                // Reads the stored parent folder id as an ObjectId.
                ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDReportingParentFolder);
                return result;
            }
            set
            {
                // The value is validated before it is stored. Storing precedes
                // OnObjectParentChanged because that method reads the id back from RawData.
                ValidatePropertyValue(ObjectType.Properties.IDReportingParentFolder, value, "IDReportingParentFolder");
                this.SetValue<ObjectId>(ObjectType.Properties.IDReportingParentFolder, value);
                this.OnObjectParentChanged(CurrentUser);
            }
        }
        public ReportingFolder ReportingParentFolder
        {
            get
            {
                // The folder is resolved from the stored id through GetOrSelect on each read. The
                // property has no empty-id check of its own.
                ReportingFolder result = ReportingFolders.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDReportingParentFolder));
                return result;
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public EReportingReportType ReportingReportTypeEnum
        {
            get
            {
                ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDReportingReportType);
                // A null stored id maps to Unknown. Any other id is converted through the enum
                // extender.
                return id == null ? EReportingReportType.Unknown : ExtenderEReportingReportType.Convert(id);
            }
            set
            {
                // The new type id is stored first, then RecreateInstance runs and its result is
                // kept in RecreatedInstance. Recreation therefore sees the new type.
                this.SetValue<ObjectId>(ObjectType.Properties.IDReportingReportType, ExtenderEReportingReportType.Id(value));
                this.RecreatedInstance = RecreateInstance();
            }
        }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ReportingReportTypeID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDReportingReportType);
                    return result;
                }
                internal set
                {
                    // The internal setter stores the type id without validation and without
                    // recreating the instance, unlike the two public type setters.
                    this.SetValue<ObjectId>(ObjectType.Properties.IDReportingReportType, value);
                }
            }
            public ReportingReportType ReportingReportType
            {
                get
                {
                    ObjectId propertyValue = this.GetValue<ObjectId>(ObjectType.Properties.IDReportingReportType);
                    // An empty type id throws EmptyMemberPropertyException, making the type a
                    // required reference. The optional references below pass the stored id
                    // straight to GetOrSelect instead.
                    if (ObjectId.IsNullOrEmpty(propertyValue))
                        throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ReportingReportType");
                    ReportingReportType result = ReportingReportTypes.GetOrSelect(this.Repository, propertyValue);
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDReportingReportType, value, "ReportingReportType");
                    // value.Id is read directly, with no null-to-null mapping as in the optional
                    // setters. The instance is then recreated as in ReportingReportTypeEnum.
                    this.SetValue<ObjectId>(ObjectType.Properties.IDReportingReportType, value.Id);
                    this.RecreatedInstance = RecreateInstance();
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ProjectLanguageDefaultID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguageDefault);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectLanguageDefault, value);
                }
            }
            public ProjectLanguage ProjectLanguageDefault
            {
                get
                {
                    ObjectId propertyValue = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectLanguageDefault);
                    // The default language is required like the type. An empty id throws instead
                    // of resolving to null.
                    if (ObjectId.IsNullOrEmpty(propertyValue))
                        throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "ProjectLanguageDefault");
                    ProjectLanguage result = ProjectLanguages.GetOrSelect(this.Repository, propertyValue);
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDProjectLanguageDefault, value, "ProjectLanguageDefault");
                    // Stores the language id only. Unlike the type setters, no instance recreation
                    // follows.
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectLanguageDefault, value.Id);
                }
            }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string Name
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.Name);
                return result;
            }
            set
            {
                // The name is validated against its descriptor property before it is stored.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue<string>(ObjectType.Properties.Name, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string Description
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.Description);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue<string>(ObjectType.Properties.Description, value);
            }
        }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ProjectNameSharedStringID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, value);
                }
            }
            public ProjectSharedString ProjectNameSharedString
            {
                get
                {
                    // An optional reference resolved from the stored id through GetOrSelect on
                    // each read.
                    ProjectSharedString result = ProjectSharedStrings.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDProjectNameSharedString, value, "ProjectNameSharedString");
                    // A null value stores a null id, which clears the reference. The same pattern
                    // is used by every optional reference setter that follows.
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectNameSharedString, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ProjectSharedMediaID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedMedia);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedMedia, value);
                }
            }
            public ProjectSharedMedia ProjectSharedMedia
            {
                get
                {
                    ProjectSharedMedia result = ProjectSharedMedias.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedMedia));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedMedia, value, "ProjectSharedMedia");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedMedia, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ReportingPOVAreaBackgroundID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground, value);
                }
            }
            public ReportingPOVAreaBackground ReportingPOVAreaBackground
            {
                get
                {
                    ReportingPOVAreaBackground result = ReportingPOVAreaBackgrounds.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDReportingPOVAreaBackground, value, "ReportingPOVAreaBackground");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDReportingPOVAreaBackground, newValue);
                }
            }
        /// <summary>
        /// Property accessor
        /// </summary>
        public byte[] ReportStream
        {
            get
            {
                byte[] result = this.GetValue<byte[]>(ObjectType.Properties.ReportStream);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ReportStream, value, "ReportStream");
                this.SetValue<byte[]>(ObjectType.Properties.ReportStream, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public double ChildOrder
        {
            get
            {
                double result = this.GetValue<double>(ObjectType.Properties.ChildOrder);
                return result;
            }
            set
            {
                // The typed overload validates the double value before storing it.
                this.ValidatePropertyValue<double>(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                this.SetValue<double>(ObjectType.Properties.ChildOrder, value);
            }
        }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId XMLReportDefinitionID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDXMLReportDefinition);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLReportDefinition, value);
                }
            }
            public XMLType XMLReportDefinition
            {
                get
                {
                    XMLType result = XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLReportDefinition));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDXMLReportDefinition, value, "XMLReportDefinition");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLReportDefinition, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId XMLObjectDefinitionID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition, value);
                }
            }
            public XMLType XMLObjectDefinition
            {
                get
                {
                    XMLType result = XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDXMLObjectDefinition, value, "XMLObjectDefinition");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLObjectDefinition, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId LinkedReportID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDLinkedReport);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDLinkedReport, value);
                }
            }
            public ReportingReport LinkedReport
            {
                get
                {
                    ReportingReport result = ReportingReports.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDLinkedReport));
                    return result;
                }
                set
                {
                    // The linked report is another ReportingReport resolved through the same
                    // ReportingReports lookup. A null value clears the link.
                    ValidateObjectPropertyValue(ObjectType.Properties.IDLinkedReport, value, "LinkedReport");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDLinkedReport, newValue);
                }
            }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string OldName
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.OldName);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.OldName, value, "OldName");
                this.SetValue<string>(ObjectType.Properties.OldName, value);
            }
        }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ReportTemplateID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDReportTemplate);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDReportTemplate, value);
                }
            }
            public ReportingReport ReportTemplate
            {
                get
                {
                    ReportingReport result = ReportingReports.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDReportTemplate));
                    return result;
                }
                set
                {
                    // The template is also a ReportingReport and follows the same
                    // optional-reference pattern as LinkedReport.
                    ValidateObjectPropertyValue(ObjectType.Properties.IDReportTemplate, value, "ReportTemplate");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDReportTemplate, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId XMLContextDefinitionID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDXMLContextDefinition);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLContextDefinition, value);
                }
            }
            public XMLType XMLContextDefinition
            {
                get
                {
                    XMLType result = XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLContextDefinition));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDXMLContextDefinition, value, "XMLContextDefinition");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLContextDefinition, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId XMLTemplateDefinitionID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateDefinition);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateDefinition, value);
                }
            }
            public XMLType XMLTemplateDefinition
            {
                get
                {
                    XMLType result = XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateDefinition));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDXMLTemplateDefinition, value, "XMLTemplateDefinition");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateDefinition, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId XMLTemplateContextDefID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateContextDef);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateContextDef, value);
                }
            }
            public XMLType XMLTemplateContextDef
            {
                get
                {
                    XMLType result = XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateContextDef));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDXMLTemplateContextDef, value, "XMLTemplateContextDef");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDXMLTemplateContextDef, newValue);
                }
            }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ProjectContentID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
                }
            }
            public ProjectContent ProjectContent
            {
                get
                {
                    ProjectContent result = ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, newValue);
                }
            }
        /// <summary>
        /// Property accessor
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is stored as an int and cast to the enum. A C# cast does not check
                // that the int is a defined member, so any stored number passes through.
                ProjectContentState result = (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState);
                return result;
            }
            set
            {
                // The int form is validated and stored, the counterpart of the cast in the getter.
                this.ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                this.SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }
            /// <summary>
            /// Property accessor
            /// </summary>
            public ObjectId ProjectDescSharedStringID
            {
                get
                {
                    ObjectId result = this.GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString);
                    return result;
                }
                internal set
                {
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString, value);
                }
            }
            public ProjectSharedString ProjectDescSharedString
            {
                get
                {
                    ProjectSharedString result = ProjectSharedStrings.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString));
                    return result;
                }
                set
                {
                    ValidateObjectPropertyValue(ObjectType.Properties.IDProjectDescSharedString, value, "ProjectDescSharedString");
                    ObjectId newValue = (value != null) ? value.Id : null;
                    this.SetValue<ObjectId>(ObjectType.Properties.IDProjectDescSharedString, newValue);
                }
            }
        /// <summary>
        /// Property accessor
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                bool result = this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
                return result;
            }
            set
            {
                this.ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public byte[] FileStream
        {
            get
            {
                byte[] result = this.GetValue<byte[]>(ObjectType.Properties.FileStream);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.FileStream, value, "FileStream");
                this.SetValue<byte[]>(ObjectType.Properties.FileStream, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string XMLReport
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.XMLReport);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLReport, value, "XMLReport");
                this.SetValue<string>(ObjectType.Properties.XMLReport, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string XMLObjectRef
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.XMLObjectRef);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLObjectRef, value, "XMLObjectRef");
                this.SetValue<string>(ObjectType.Properties.XMLObjectRef, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public byte[] KeyStream
        {
            get
            {
                byte[] result = this.GetValue<byte[]>(ObjectType.Properties.KeyStream);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.KeyStream, value, "KeyStream");
                this.SetValue<byte[]>(ObjectType.Properties.KeyStream, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string XMLContext
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.XMLContext);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLContext, value, "XMLContext");
                this.SetValue<string>(ObjectType.Properties.XMLContext, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string XMLTemplate
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.XMLTemplate);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLTemplate, value, "XMLTemplate");
                this.SetValue<string>(ObjectType.Properties.XMLTemplate, value);
            }
        }
        /// <summary>
        /// Property accessor
        /// </summary>
        public string XMLTemplateContext
        {
            get
            {
                string result = this.GetValue<string>(ObjectType.Properties.XMLTemplateContext);
                return result;
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XMLTemplateContext, value, "XMLTemplateContext");
                this.SetValue<string>(ObjectType.Properties.XMLTemplateContext, value);
            }
        }
            /// <summary>
            /// Gets the object representing the content settings.
            /// </summary>
            internal override ContentObjectSetting ContentSetting
            {
            get
            {
                // Built anew on each read from ProjectContent, which resolves the content object,
                // together with the stored state and protection flag.
                return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
            }
    #endregion

    #region Recreating instance

    /// <summary>
    /// Gets the recreated instance.
    /// </summary>
    protected ReportingReport RecreatedInstance { get; private set; }

    /// <summary>
    /// Recreates the instance of ReportingReport when the type determinant property has changed.
    /// </summary>
    /// <returns>ReportingReport type instance.</returns>
    protected ReportingReport RecreateInstance()
    {
        // An invalid instance can still answer if its raw data has the Recreated status. It then
        // returns the instance stored earlier, and otherwise it throws InvalidMemberException.
        if (!this.IsValid)
        {
            if (this.RawData.CheckStatus(RawDataStatus.Recreated, false))
                return this.RecreatedInstance;
            throw new InvalidMemberException(this.GetType(), GetObjectType(), this.Id);
        }

        // When type-based recreation is off, or the code runs as a service, the current instance
        // is returned unchanged. The type setters then store this in RecreatedInstance.
        if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
            return this;

        // The generic base helper receives a factory that builds a report with the same Id and the
        // type id the setter just stored.
        return RecreateInstance<ReportingReport>(() => this.Repository.Factory.CreateReportingReport(this.Id, this.ReportingReportTypeID));
    }
    #endregion

    #region Children properties

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingSlices ReportingSlices
        {
        get
        {
            // EnsureInitialized fills the field through the lambda when needed. The lambda returns
            // null for an object with no Id.
            return EnsureInitialized(ref _collReportingSlices, () =>
                   {
                       ReportingSlices data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingSlices(this, false);
                           // The new collection inherits the parent's partial-load flag before
                           // Init, so it loads in the same mode as the report.
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           // The filter matches children whose IDReportingReport equals this
                           // report's upper-case Id.
                           data.Init(ReportingSlice.ObjectType.Properties.IDReportingReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportVariables ReportingReportVariables
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportVariables, () =>
                   {
                       ReportingReportVariables data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportVariables(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingReportVariable.ObjectType.Properties.IDReportingReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportPrints ReportingReportPrints
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportPrints, () =>
                   {
                       ReportingReportPrints data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportPrints(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingReportPrint.ObjectType.Properties.IDReportingReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportScripts ReportingReportScripts
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportScripts, () =>
                   {
                       ReportingReportScripts data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportScripts(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingReportScript.ObjectType.Properties.IDReportingReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportRolePermissions ReportingReportRolePermissions
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportRolePermissions, () =>
                   {
                       ReportingReportRolePermissions data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportRolePermissions(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           // The permission and setting collections filter on IDFolderReport
                           // instead of IDReportingReport. The other collections use
                           // IDReportingReport.
                           data.Init(ReportingReportRolePermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportUserPermissions ReportingReportUserPermissions
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportUserPermissions, () =>
                   {
                       ReportingReportUserPermissions data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportUserPermissions(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingReportUserPermission.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportRoleSettings ReportingReportRoleSettings
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportRoleSettings, () =>
                   {
                       ReportingReportRoleSettings data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportRoleSettings(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingReportRoleSetting.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingReportUserSettings ReportingReportUserSettings
        {
        get
        {
            return EnsureInitialized(ref _collReportingReportUserSettings, () =>
                   {
                       ReportingReportUserSettings data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingReportUserSettings(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingReportUserSetting.ObjectType.Properties.IDFolderReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingBookReportActions ReportingBookReportActions
        {
        get
        {
            return EnsureInitialized(ref _collReportingBookReportActions, () =>
                   {
                       ReportingBookReportActions data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingBookReportActions(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingBookReportAction.ObjectType.Properties.IDReportingReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }

        /// <summary>
        /// Property accessor
        /// </summary>

        public ReportingBookReports ReportingBookReports
        {
        get
        {
            return EnsureInitialized(ref _collReportingBookReports, () =>
                   {
                       ReportingBookReports data = null;

                       if (this.Id != null)
                       {
                           data = Repository.Factory.CreateReportingBookReports(this, false);
                           data.IsPartiallyLoaded = this.IsPartiallyLoaded;
                           data.Init(ReportingBookReport.ObjectType.Properties.IDReportingReport, Id.ToString().ToUpper());
                       }

                       return data;
                   });
        }
        }
    #endregion

    #region Initialization

    internal override void InitializeDefaultValues(ArrayList data)
    {
        // Only these three slots get defaults: 0.0 as a double, 0 as an int and false. All other
        // slots of a new object keep whatever the caller's list already holds.
        data[ObjectType.Properties.ChildOrder.Index] = 0.0;
        data[ObjectType.Properties.ProjectContentState.Index] = 0;
        data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
    }
    #endregion
}
}
