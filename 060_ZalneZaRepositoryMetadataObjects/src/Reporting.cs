/*
 * Models one reporting object that belongs to a project and owns thirteen kinds of child
 * collections. Each collection is built the first time its property is read and is held in a
 * private field. Cleanup, invalidation, unloading, notification routing, child adding and saving
 * act only on collections already held, while bulk loading goes through the properties and so
 * builds any collection it has data for. Lookups of folders, reports, book folders, books and
 * schedules try the object cache before running a filtered query. Per-user setting values are
 * written inside a transaction and then pushed into a per-session cache of effective settings that
 * later reads consult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.Exceptions;
using Selection = ZalneZa.Repository.Common.Metadata.Selection;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <inheritdoc />
    public class Reporting : DataObjectPermissionsBase
    {
        #region Constructors
        /// <summary>
        /// Default class constructor.
        /// </summary>
        protected internal Reporting()
            : base()
        {
        }
        #endregion
        #region Private fields

        /// <summary>
        /// Backing fields for the child collections. A null field means that collection has not
        /// been built yet, and every maintenance method below tests for null so it never builds a
        /// collection just to invalidate, unload or save it. Cleanup sets all of them back to null,
        /// so the next property read runs a fresh query.
        /// </summary>
        private ReportingSlices _collReportingSlices;
        private ReportingPreferredRoles _collReportingPreferredRoles;
        private ReportingRoles _collReportingRoles;
        private ReportingUserSettings _collReportingUserSettings;
        private ReportingUserPermissions _collReportingUserPermissions;
        private ReportingPOVLayouts _collReportingPOVLayouts;
        private ReportingPOVAreaBackgrounds _collReportingPOVAreaBackgrounds;
        private ReportingFolders _collReportingFolders;
        private ReportingBookFolders _collReportingBookFolders;
        private ReportingSchedules _collReportingSchedules;
        private ReportingJoinedUsers _collReportingJoinedUsers;
        private ReportingScripts _collReportingScripts;
        private ReportingAliass _collReportingAliass;
        #endregion

        #region Public properties
        /// <summary>
        /// Looks up the preferred role of the session's current metadata user. The value comes from
        /// SessionData.Get, keyed by this object's Id, with GetPreferredRole as the lambda that
        /// produces it.
        /// </summary>
        public ReportingRole PrefferedRole
        {
            get
            {
                return SessionData.Get(Id, () => GetPreferredRole(SessionData.Metadata.User));
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns the roles that the data layer reports for this model and the given user or
        /// group, as a read-only collection. A null argument returns null without calling the data
        /// layer.
        /// </summary>
        public ReportingRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            if (userOrGroup == null)
                return null;

            // The factory may return null. In that case the method returns null and the data layer
            // is not queried.
            var result = Repository.Factory.CreateReportingRoles(null, true);

            if (result != null)
            {
                // The role ids come straight from the data layer, called with the current
                // authentication, this model's Id and the user or group Id. The collection is then
                // initialised from that id list and not from a property filter.
                List<ObjectId> ids = Repository.Data.GetModelRoles(Authentication, this.Id, userOrGroup.Id);

                result.Init(ids);

                // The collection is marked read-only after it is filled, so callers cannot add to
                // or remove from this computed role set.
                result.IsReadOnly = true;
            }

            return result;
        }

        /// <summary>
        /// Finds the preferred-role record for this model and the given user and returns the role
        /// it points to. If there is no record, or the factory returns no collection, the result is
        /// null. The user must not be null, because its Id is read without a check.
        /// </summary>
        public ReportingRole GetPreferredRole(AuthorizationObject user)
        {
            ReportingPreferredRole preferedRole = null;

            ReportingPreferredRoles roles = Repository.Factory.CreateReportingPreferredRoles(null, true);

            if (roles != null)
            {
                // The filter matches two properties: the project-or-model id equal to this
                // object's Id, and the authorization object id equal to the user's Id. Both values
                // are passed as strings.
                roles.Init(
                    ObjectDescriptors.ReportingPreferredRole.Properties.IDProjectOrModel, Id.ToString(),
                    ObjectDescriptors.ReportingPreferredRole.Properties.IDAuthorizationObject, user.Id.ToString());

                preferedRole = roles.GetOnlyOne();
            }

            // The record itself is not returned, only its ReportingRole reference. A caller that
            // needs to change the preference has to work through the ReportingPreferredRoles
            // collection instead.
            return preferedRole != null ? preferedRole.ReportingRole : null;
        }

        /// <summary>
        /// Effective permissions for a user or group, computed by the base class for the
        /// report-catalog permission type. whatIf is passed through unchanged.
        /// </summary>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            return GetUserGroupPermissions(PermissionTypeID.ReportCatalogPermission, userOrGroup, whatIf);
        }

        /// <summary>
        /// Gets effective (Whatif) permissions for reporting.
        /// </summary>
        /// <param name="role">The role.</param>
        /// <param name="whatIf">if set to <c>true</c> [what if].</param>
        /// <returns>Effective permissions</returns>
        public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
        {
            // The lambda tells the base class whether the role belongs to this reporting object,
            // by comparing the role's Reporting Id with this Id. The role must not be null,
            // because the lambda dereferences it.
            return GetRolePermissions(PermissionTypeID.ReportCatalogPermission, role, () => role.Reporting.Id == Id, whatIf);
        }

        /// <summary>
        /// Returns the explicit permission records stored for this model and one user, as a
        /// read-only collection. A null user gives null, and so does a factory that returns no
        /// collection.
        /// </summary>
        public ReportingUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
                return null;

            var result = Repository.Factory.CreateReportingUserPermissions(null, true);

            if (result != null)
            {
                // The filter uses the same two keys as the preferred-role lookup: the model id and
                // the authorization object id, both as strings.
                result.Init(
                    ObjectDescriptors.ReportingUserPermission.Properties.IDProjectOrModel, Id.ToString(),
                    ObjectDescriptors.ReportingUserPermission.Properties.IDAuthorizationObject, user.Id.ToString());

                result.IsReadOnly = true;
            }

            return result;
        }

        /// <summary>
        /// A null permission returns false and does not query anything. Otherwise the call goes to
        /// the overload that takes an id.
        /// </summary>
        public bool GetInheritedPermission(Permission permission)
        {
            return permission == null ? false : GetInheritedPermission(permission.Id);
        }

        /// <summary>
        /// Checks only the report-catalog permission type, even though GetPermissionTypes also
        /// lists the object permission type.
        /// </summary>
        public bool GetInheritedPermission(ObjectId permissionId)
        {
            return HasObjectPermission(PermissionTypeID.ReportCatalogPermission, permissionId);
        }

        /// <summary>
        /// The inherited permissions listed here are the current ones of the report-catalog type,
        /// as computed by the base class.
        /// </summary>
        public override IEnumerable<ObjectId> InheritedPermissions
        {
            get
            {
                return GetCurrentPermissions(PermissionTypeID.ReportCatalogPermission);
            }
        }


        /// <summary>
        /// Passes this object's Name as the label for the overview text, which the base class
        /// builds for the given authorization objects.
        /// </summary>
        public string GetEffectivePermissionsOverview(List<AuthorizationObject> authorizationObjects)
        {
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        /// <summary>
        /// Same as the method above, but for one authorization object. The Name of this reporting
        /// object is used as the label.
        /// </summary>
        public List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        /// <summary>
        /// The two permission types that apply to this object. A new list is created on every call,
        /// so callers may change it freely.
        /// </summary>
        internal override IEnumerable<ObjectId> GetPermissionTypes()
        {
            return new List<ObjectId>() {
                PermissionTypeID.ObjectPermission,
                PermissionTypeID.ReportCatalogPermission
            };
        }

        /// <summary>
        /// Returns a folder by id only if it belongs to this reporting object, and null otherwise.
        /// The cache is tried first; a query runs only when the cache call returns false.
        /// </summary>
        public ReportingFolder SelectFolder(ObjectId folderId)
        {
            ReportingFolder folder;
            // The cache call returns whether the object was handled for the current user. When it
            // returns true, its answer is final: a folder that belongs to another reporting object
            // gives null, and no query follows.
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, folderId, out folder, true))
            {
                // Example: the cache holds folder F, whose Reporting has Id R2, while this object
                // has Id R1. The ids differ, so the method falls through and returns null.
                if (folder != null && folder.Reporting != null && folder.Reporting.Id == Id)
                    return folder;
            }
            else
            {
                // Slow ... but really need Reporting Id ...
                var folders = Repository.Factory.CreateReportingFolders(null, true);
                if (folders != null)
                {
                    // The query needs both the folder id and this reporting Id, so a folder of
                    // another reporting object is not matched. GetOnlyOne picks the single result.
                    folders.Init(ObjectType.Properties.Id, folderId.ToString(),
                        ObjectDescriptors.ReportingFolder.Properties.IDReporting, Id.ToString());
                    return folders.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Selects a folder which belongs to this reporting object. Just select 1st one matching input string regardless type
        /// </summary>
        /// <param name="folderName">Folder name to select search</param>
        /// <returns>Found folder or null</returns>
        public ReportingFolder SelectFolder(string folderName)
        {
            // A null or empty name returns null at once. Otherwise folders are matched by name and
            // by this reporting Id. The match is not restricted to top-level folders, unlike the
            // ReportingFolders property.
            if (!String.IsNullOrEmpty(folderName))
            {
                var folders = Repository.Factory.CreateReportingFolders(null, true);
                if (folders != null)
                {
                    folders.Init(ObjectDescriptors.ReportingFolder.Properties.Name, folderName,
                        ObjectDescriptors.ReportingFolder.Properties.IDReporting, Id.ToString());
                    return folders.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a report by id only if it belongs to this reporting object. The cache is tried
        /// first, as in SelectFolder.
        /// </summary>
        public ReportingReport SelectReport(ObjectId reportId)
        {
            ReportingReport report;
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, reportId, out report, true))
            {
                // Ownership of a cached report is checked through its parent folder's Reporting. A
                // report with no parent folder is rejected and gives null.
                if(report != null && report.ReportingParentFolder != null && report.ReportingParentFolder.Reporting.Id == Id)
                    return report;
            }
            else
            {
                // Slow ... but really need folder Id ...
                var reports = Repository.Factory.CreateReportingReports(null, true);
                
                if (reports != null)
                {
                    // When the report is not in the cache, the query matches the report id
                    // together with the UcParentIdProperty set to this reporting object's Id.
                    reports.Init(ObjectType.Properties.Id, reportId.ToString(),
                        ObjectProperties.UcParentIdProperty, Id.ToString());

                    return reports.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Selects a report which belongs to this reporting object. Just select 1st one matching input string regardless type
        /// </summary>
        public ReportingReport SelectReport(string reportName)
        {
            // A null or empty name returns null. Otherwise the query matches the report name and
            // the UcParentIdProperty set to this reporting object's Id.
            if (!String.IsNullOrEmpty(reportName))
            {
                var reports = Repository.Factory.CreateReportingReports(null, true);

                if (reports != null)
                {
                    reports.Init(ObjectDescriptors.ReportingReport.Properties.Name, reportName,
                        ObjectProperties.UcParentIdProperty, Id.ToString());

                    return reports.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Same pattern as SelectFolder, applied to book folders. A cache hit is accepted only when
        /// the book folder's Reporting Id equals this Id; on a cache miss, the query filters by id
        /// and reporting id.
        /// </summary>
        public ReportingBookFolder SelectBookFolder(ObjectId bookFolderId)
        {
            ReportingBookFolder bookFolder;
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, bookFolderId, out bookFolder, true))
            {
                if(bookFolder != null && bookFolder.Reporting != null && bookFolder.Reporting.Id == Id)
                    return bookFolder;
            }
            else
            {
                // Slow ... but really need Reporting Id ...
                var folders = Repository.Factory.CreateReportingBookFolders(null, true);
                
                if (folders != null)
                {
                    folders.Init(ObjectType.Properties.Id, bookFolderId.ToString(),
                        ObjectDescriptors.ReportingBookFolder.Properties.IDReporting, Id.ToString());

                    return folders.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Selects a folder which belongs to this reporting object. Just select 1st one matching input string regardless type
        /// </summary>
        /// <returns>Found book folder or null</returns>
        public ReportingBookFolder SelectBookFolder(string folderName)
        {
            // A null or empty name returns null. The query matches the book folder name and this
            // reporting Id, with no restriction to top-level book folders.
            if (!String.IsNullOrEmpty(folderName))
            {
                var folders = Repository.Factory.CreateReportingBookFolders(null, true);

                if (folders != null)
                {
                    folders.Init(ObjectDescriptors.ReportingBookFolder.Properties.Name, folderName,
                        ObjectDescriptors.ReportingBookFolder.Properties.IDReporting, Id.ToString());

                    return folders.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a book by id only if it belongs to this reporting object. A cached book is
        /// checked through its parent book folder's Reporting.
        /// </summary>
        public ReportingBook SelectBook(ObjectId bookId)
        {
            ReportingBook book;
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, bookId, out book, true))
            {
                // A cached book with no parent book folder is rejected, and the method returns
                // null without querying.
                if(book != null && book.ReportingParentBookFolder != null && book.ReportingParentBookFolder.Reporting.Id == Id)
                    return book;
            }
            else
            {
                // Slow ... but really need folder Id ...
                var books = Repository.Factory.CreateReportingBooks(null, true);
                
                if (books != null)
                {
                    // On a cache miss, the query matches the book id together with the
                    // UcParentIdProperty set to this reporting object's Id.
                    books.Init(ObjectType.Properties.Id, bookId.ToString(),
                        ObjectProperties.UcParentIdProperty, Id.ToString());

                    return books.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Selects a book which belongs to this reporting object. Just select 1st one matching input string regardless type
        /// </summary>
        public ReportingBook SelectBook(string bookName)
        {
            // A null or empty name returns null. Otherwise the query matches the book name and the
            // UcParentIdProperty set to this reporting object's Id.
            if (!String.IsNullOrEmpty(bookName))
            {
                var books = Repository.Factory.CreateReportingBooks(null, true);
                
                if (books != null)
                {
                    books.Init(ObjectDescriptors.ReportingBook.Properties.Name, bookName,
                        ObjectProperties.UcParentIdProperty, Id.ToString());

                    return books.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Same cache-then-query pattern as SelectFolder, for schedules. A cached schedule must
        /// have a Reporting whose Id equals this Id.
        /// </summary>
        public ReportingSchedule SelectSchedule(ObjectId scheduleId)
        {
            ReportingSchedule schedule;
            if (Repository.Cache.GetObjectIfVisible(CurrentUser, scheduleId, out schedule, true))
            {
                if (schedule != null && schedule.Reporting != null && schedule.Reporting.Id == Id)
                    return schedule;
            }
            else
            {
                // Slow ... but really need Reporting Id ...
                var schedules = Repository.Factory.CreateReportingSchedules(null, true);
                if (schedules != null)
                {
                    schedules.Init(ObjectType.Properties.Id, scheduleId.ToString(),
                        ObjectDescriptors.ReportingSchedule.Properties.IDReporting, Id.ToString());
                    return schedules.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Removes schedule activities for this reporting object through the data layer. Only
        /// RepositoryDatabaseException is caught and handed to Repository.Handle; any other
        /// exception reaches the caller.
        /// </summary>
        public void DeleteScheduleActivities()
        {
            try
            {
                Repository.Data.DropScheduleActivities(Id, -1);
            }
            catch (RepositoryDatabaseException ex)
            {
                // The database error is handed over together with this object's type and Id, so
                // the handler can report which object failed.
                Repository.Handle(ex, ObjectType, Id, true);
            }
        }

        public void AuditModelUsage()
        {
            // Records usage of this model against its owning Project. The Project property looks
            // the project up on each read.
            ApplicationUsageAudit.AuditModelUsage(Project, this);
        }

        /// <summary>
        /// Returns TRUE when there is at least one child report from this reporting object
        /// </summary>
        public bool HasReports()
        {
            // The answer comes from the data layer for this Id, not from the ReportingFolders
            // collection, so it does not build or load any collection.
            return Repository.Data.HasReportingReports(this.Id);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// True for the newly inserted dependant objects.
        /// </summary>
        internal override bool IsFirstTimeCheckinRecursive
        {
            // This always returns true for this type.
            get { return true; }
        }

        /// <summary>
        /// After insertion, a report-catalog initializer is created for this object and run. Only
        /// then does the base insertion handling execute. The initializer stays in the Initializer
        /// property until the first check-in.
        /// </summary>
        internal override void ExecuteOnInserted()
        {
            Initializer = new Objects.Initializer.ReportCatalogInitializer(this);
            Initializer.Initialize();

            base.ExecuteOnInserted();
        }

        /// <summary>
        /// On the first check-in after insertion, the initializer is released. Check-ins from any
        /// other status leave the Initializer property unchanged.
        /// </summary>
        internal override void ExecuteOnCheckedin(ObjectStatus oldStatus)
        {
            if (oldStatus == ObjectStatus.Inserted)
            {
                Initializer = null;
            }

            base.ExecuteOnCheckedin(oldStatus);
        }

        /// <summary>
        /// Set only by ExecuteOnInserted. It is non-null between that call and the check-in that
        /// follows insertion.
        /// </summary>
        internal Objects.Initializer.ReportCatalogInitializer Initializer { get; private set; }
        #endregion

        #region Overrides

        /// <summary>
        /// Reads the Name column directly, so it returns the same value as the Name property.
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Fixed capacity values that this type hands to the base class: 10 for the normal case and
        /// 1 for the lazy case.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 10;
            }
        }
        internal override int InitialLazyCapacity
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// When child is inserted make its name unique
        /// </summary>
        protected override bool MakeNameUnique
        {
            // This always returns true for this type.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Drops every child collection and invalidates the raw data. Any later read of a
        /// collection property builds a new collection through its factory lambda and runs its
        /// query again.
        /// </summary>
        internal override void Cleanup()
        {

            _collReportingSlices = null;

            _collReportingPreferredRoles = null;

            _collReportingRoles = null;

            _collReportingUserSettings = null;

            _collReportingUserPermissions = null;

            _collReportingPOVLayouts = null;

            _collReportingPOVAreaBackgrounds = null;

            _collReportingFolders = null;

            _collReportingBookFolders = null;

            _collReportingSchedules = null;

            _collReportingJoinedUsers = null;

            _collReportingScripts = null;

            _collReportingAliass = null;

            // The raw data is invalidated after the collections are released, so the object's own
            // property values are also reloaded on next use.
            RawData.Invalidate();
        }

        /// <summary>
        /// Passes the invalidation to each collection that has already been built. Collections
        /// never built are skipped, so this never causes a query.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {

            if (_collReportingSlices != null)
            {
                _collReportingSlices.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingPreferredRoles != null)
            {
                _collReportingPreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingRoles != null)
            {
                _collReportingRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingUserSettings != null)
            {
                _collReportingUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingUserPermissions != null)
            {
                _collReportingUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingPOVLayouts != null)
            {
                _collReportingPOVLayouts.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingPOVAreaBackgrounds != null)
            {
                _collReportingPOVAreaBackgrounds.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingFolders != null)
            {
                _collReportingFolders.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingBookFolders != null)
            {
                _collReportingBookFolders.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingSchedules != null)
            {
                _collReportingSchedules.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingJoinedUsers != null)
            {
                _collReportingJoinedUsers.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingScripts != null)
            {
                _collReportingScripts.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collReportingAliass != null)
            {
                _collReportingAliass.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Asks each built collection to unload its lazy properties, with the argument true.
        /// Collections never built are skipped.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {

            if (_collReportingSlices != null)
            {
                _collReportingSlices.UnloadLazyProperties(true);
            }

            if (_collReportingPreferredRoles != null)
            {
                _collReportingPreferredRoles.UnloadLazyProperties(true);
            }

            if (_collReportingRoles != null)
            {
                _collReportingRoles.UnloadLazyProperties(true);
            }

            if (_collReportingUserSettings != null)
            {
                _collReportingUserSettings.UnloadLazyProperties(true);
            }

            if (_collReportingUserPermissions != null)
            {
                _collReportingUserPermissions.UnloadLazyProperties(true);
            }

            if (_collReportingPOVLayouts != null)
            {
                _collReportingPOVLayouts.UnloadLazyProperties(true);
            }

            if (_collReportingPOVAreaBackgrounds != null)
            {
                _collReportingPOVAreaBackgrounds.UnloadLazyProperties(true);
            }

            if (_collReportingFolders != null)
            {
                _collReportingFolders.UnloadLazyProperties(true);
            }

            if (_collReportingBookFolders != null)
            {
                _collReportingBookFolders.UnloadLazyProperties(true);
            }

            if (_collReportingSchedules != null)
            {
                _collReportingSchedules.UnloadLazyProperties(true);
            }

            if (_collReportingJoinedUsers != null)
            {
                _collReportingJoinedUsers.UnloadLazyProperties(true);
            }

            if (_collReportingScripts != null)
            {
                _collReportingScripts.UnloadLazyProperties(true);
            }

            if (_collReportingAliass != null)
            {
                _collReportingAliass.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Sends an insert notification to the one built collection whose child type matches the
        /// notification's descriptor. If that collection has not been built, the notification is
        /// dropped, because the collection's first query will load the new child anyway.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The descriptor is unpacked from the notification packet once, then compared against
            // each child type in turn.
            var childDescriptor = notification.ObjectTypePacket.Unwrap();

            // Each branch returns after delivering, so at most one collection receives a given
            // notification.
            if (_collReportingSlices != null && childDescriptor.Equals(ObjectDescriptors.ReportingSlice))
            {
                _collReportingSlices.OnObjectAdded(notification);
                return;
            }

            if (_collReportingPreferredRoles != null && childDescriptor.Equals(ObjectDescriptors.ReportingPreferredRole))
            {
                _collReportingPreferredRoles.OnObjectAdded(notification);
                return;
            }

            if (_collReportingRoles != null && childDescriptor.Equals(ObjectDescriptors.ReportingRole))
            {
                _collReportingRoles.OnObjectAdded(notification);
                return;
            }

            if (_collReportingUserSettings != null && childDescriptor.Equals(ObjectDescriptors.ReportingUserSetting))
            {
                _collReportingUserSettings.OnObjectAdded(notification);
                return;
            }

            if (_collReportingUserPermissions != null && childDescriptor.Equals(ObjectDescriptors.ReportingUserPermission))
            {
                _collReportingUserPermissions.OnObjectAdded(notification);
                return;
            }

            if (_collReportingPOVLayouts != null && childDescriptor.Equals(ObjectDescriptors.ReportingPOVLayout))
            {
                _collReportingPOVLayouts.OnObjectAdded(notification);
                return;
            }

            if (_collReportingPOVAreaBackgrounds != null && childDescriptor.Equals(ObjectDescriptors.ReportingPOVAreaBackground))
            {
                _collReportingPOVAreaBackgrounds.OnObjectAdded(notification);
                return;
            }

            if (_collReportingFolders != null && childDescriptor.Equals(ObjectDescriptors.ReportingFolder))
            {
                _collReportingFolders.OnObjectAdded(notification);
                return;
            }

            if (_collReportingBookFolders != null && childDescriptor.Equals(ObjectDescriptors.ReportingBookFolder))
            {
                _collReportingBookFolders.OnObjectAdded(notification);
                return;
            }

            if (_collReportingSchedules != null && childDescriptor.Equals(ObjectDescriptors.ReportingSchedule))
            {
                _collReportingSchedules.OnObjectAdded(notification);
                return;
            }

            if (_collReportingJoinedUsers != null && childDescriptor.Equals(ObjectDescriptors.ReportingJoinedUser))
            {
                _collReportingJoinedUsers.OnObjectAdded(notification);
                return;
            }

            if (_collReportingScripts != null && childDescriptor.Equals(ObjectDescriptors.ReportingScript))
            {
                _collReportingScripts.OnObjectAdded(notification);
                return;
            }

            if (_collReportingAliass != null && childDescriptor.Equals(ObjectDescriptors.ReportingAlias))
            {
                _collReportingAliass.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// After a bulk insert of one child type, the matching built collection is invalidated
        /// non-recursively with private data kept, instead of receiving notifications one by one.
        /// Unbuilt collections are left alone.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {

            if (_collReportingSlices != null && childObjectType.Equals(ObjectDescriptors.ReportingSlice))
            {
                _collReportingSlices.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingPreferredRoles != null && childObjectType.Equals(ObjectDescriptors.ReportingPreferredRole))
            {
                _collReportingPreferredRoles.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingRoles != null && childObjectType.Equals(ObjectDescriptors.ReportingRole))
            {
                _collReportingRoles.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingUserSettings != null && childObjectType.Equals(ObjectDescriptors.ReportingUserSetting))
            {
                _collReportingUserSettings.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingUserPermissions != null && childObjectType.Equals(ObjectDescriptors.ReportingUserPermission))
            {
                _collReportingUserPermissions.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingPOVLayouts != null && childObjectType.Equals(ObjectDescriptors.ReportingPOVLayout))
            {
                _collReportingPOVLayouts.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingPOVAreaBackgrounds != null && childObjectType.Equals(ObjectDescriptors.ReportingPOVAreaBackground))
            {
                _collReportingPOVAreaBackgrounds.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingFolders != null && childObjectType.Equals(ObjectDescriptors.ReportingFolder))
            {
                _collReportingFolders.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingBookFolders != null && childObjectType.Equals(ObjectDescriptors.ReportingBookFolder))
            {
                _collReportingBookFolders.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingSchedules != null && childObjectType.Equals(ObjectDescriptors.ReportingSchedule))
            {
                _collReportingSchedules.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingJoinedUsers != null && childObjectType.Equals(ObjectDescriptors.ReportingJoinedUser))
            {
                _collReportingJoinedUsers.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingScripts != null && childObjectType.Equals(ObjectDescriptors.ReportingScript))
            {
                _collReportingScripts.Invalidate(false, true, InvalidationType.Normal);
                return;
            }

            if (_collReportingAliass != null && childObjectType.Equals(ObjectDescriptors.ReportingAlias))
            {
                _collReportingAliass.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        /// <summary>
        /// Adds a child object to the collection that matches its type. It returns false when the
        /// type is not one of the thirteen child types, or when that collection is not built and
        /// initializeCollection is false.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var type = dataObject.GetObjectType();

            if (type.Equals(ObjectDescriptors.ReportingSlice))
            {
                // The && stops early, so the property getter, which would build the collection and
                // query it, runs only when the field is already set or the caller allows it.
                // Example: with the field null and initializeCollection false, the result is false
                // and nothing is queried.
                return (_collReportingSlices != null || initializeCollection) && ReportingSlices.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingPreferredRole))
            {
                return (_collReportingPreferredRoles != null || initializeCollection) && ReportingPreferredRoles.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingRole))
            {
                return (_collReportingRoles != null || initializeCollection) && ReportingRoles.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingUserSetting))
            {
                return (_collReportingUserSettings != null || initializeCollection) && ReportingUserSettings.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingUserPermission))
            {
                return (_collReportingUserPermissions != null || initializeCollection) && ReportingUserPermissions.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingPOVLayout))
            {
                return (_collReportingPOVLayouts != null || initializeCollection) && ReportingPOVLayouts.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingPOVAreaBackground))
            {
                return (_collReportingPOVAreaBackgrounds != null || initializeCollection) && ReportingPOVAreaBackgrounds.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingFolder))
            {
                return (_collReportingFolders != null || initializeCollection) && ReportingFolders.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingBookFolder))
            {
                return (_collReportingBookFolders != null || initializeCollection) && ReportingBookFolders.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingSchedule))
            {
                return (_collReportingSchedules != null || initializeCollection) && ReportingSchedules.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingJoinedUser))
            {
                return (_collReportingJoinedUsers != null || initializeCollection) && ReportingJoinedUsers.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingScript))
            {
                return (_collReportingScripts != null || initializeCollection) && ReportingScripts.Add(dataObject);
            }

            if (type.Equals(ObjectDescriptors.ReportingAlias))
            {
                return (_collReportingAliass != null || initializeCollection) && ReportingAliass.Add(dataObject);
            }
            // Types that are not children of this object are not an error; the method just reports
            // that nothing was added.
            return false;
        }

        /// <summary>
        /// Saves this object and then its built child collections in a fixed order, stopping at the
        /// first failure. When the object is not valid, nothing is saved and the result is still
        /// true.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Only checked-out or new objects write their own data. An unchanged object
                    // goes straight on to its children.
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                // Slices are saved only when recursive is true and the collection has been built.
                if (recursive && _collReportingSlices != null)
                {
                    if (!_collReportingSlices.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                // Roles are saved whenever their collection has been built, even when recursive is
                // false. They are processed after slices and before preferred roles.
                if (_collReportingRoles != null)
                {
                    if (!_collReportingRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                // This collection and every one after it are saved only on recursive updates.
                if (recursive && _collReportingPreferredRoles != null)
                {
                    if (!_collReportingPreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingUserSettings != null)
                {
                    if (!_collReportingUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingUserPermissions != null)
                {
                    if (!_collReportingUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingPOVLayouts != null)
                {
                    if (!_collReportingPOVLayouts.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingPOVAreaBackgrounds != null)
                {
                    if (!_collReportingPOVAreaBackgrounds.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingFolders != null)
                {
                    if (!_collReportingFolders.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingBookFolders != null)
                {
                    if (!_collReportingBookFolders.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingSchedules != null)
                {
                    if (!_collReportingSchedules.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingJoinedUsers != null)
                {
                    if (!_collReportingJoinedUsers.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingScripts != null)
                {
                    if (!_collReportingScripts.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collReportingAliass != null)
                {
                    if (!_collReportingAliass.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }
            }
            // Reaching here means every update attempted succeeded, or the object was not valid
            // and nothing was attempted.
            return true;
        }

        /// <summary>
        /// A null parent is accepted. Otherwise the parent must be the project whose id is stored
        /// in this object's IDProject column, as read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The new parent id is read from raw data for the given user, so the IDProject setter
            // must store the value before calling this.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }

        /// <summary>
        /// For every child type present in the bulk data, that collection is loaded from the shared
        /// dictionary. The collection properties are used here, not the fields, so missing
        /// collections are built first.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(ReportingSlice.ObjectType))
            {
                ReportingSlices.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingPreferredRole.ObjectType))
            {
                ReportingPreferredRoles.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingRole.ObjectType))
            {
                ReportingRoles.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingUserSetting.ObjectType))
            {
                ReportingUserSettings.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingUserPermission.ObjectType))
            {
                ReportingUserPermissions.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingPOVLayout.ObjectType))
            {
                ReportingPOVLayouts.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingPOVAreaBackground.ObjectType))
            {
                ReportingPOVAreaBackgrounds.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingFolder.ObjectType))
            {
                ReportingFolders.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingBookFolder.ObjectType))
            {
                ReportingBookFolders.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingSchedule.ObjectType))
            {
                ReportingSchedules.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingJoinedUser.ObjectType))
            {
                ReportingJoinedUsers.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingScript.ObjectType))
            {
                ReportingScripts.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ReportingAlias.ObjectType))
            {
                ReportingAliass.LoadDataFromBulk(bulkData);
            }
        }

        /// <summary>
        /// A new history collection is built through the factory on every read and is not kept in a
        /// field.
        /// </summary>
        public ReportingHistories History
        {
            get
            {
                return Repository.Factory.CreateReportingHistories(Repository, this);
            }
        }



        /// <summary>
        /// Changing the project id validates and stores the value, then applies the parent change
        /// right away, so the object follows its new project.
        /// </summary>
        public ObjectId IDProject
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDProject);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                this.SetValue(ObjectType.Properties.IDProject, value);

                // This call must come after SetValue, because OnObjectParentChanged reads the
                // stored IDProject.
                OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Looks up the project on every read, from the stored IDProject, through
        /// Projects.GetOrSelect.
        /// </summary>
        public Project Project
        {
            get
            {
                return Projects.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProject), true);
            }
        }

        public string Name
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                this.SetValue(ObjectType.Properties.Name, value);
            }
        }

        public string Description
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                this.SetValue(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// The raw XML definition id. Only code inside this assembly can set it, and no validation
        /// runs when it does; the public path is the XMLDefinition property.
        /// </summary>
        public ObjectId XMLDefinitionID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.IDXMLDefinition, value);
            }
        }

        /// <summary>
        /// Resolves the XML definition object from its stored id on every read.
        /// </summary>
        public XMLType XMLDefinition
        {
            get
            {
                return XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "XMLDefinition");
                // A null value stores a null id, which clears the reference.
                ObjectId id = (value != null) ? value.Id : null;
                this.SetValue(ObjectType.Properties.IDXMLDefinition, id);
            }
        }

        /// <summary>
        /// Maps the stored type id to the enum, with Unknown when no type id is stored. Setting it
        /// stores the enum's id and then re-creates the instance for the new type.
        /// </summary>
        public EReportingType TypeEnum
        {
            get
            {
                var contentId = this.GetValue<ObjectId>(ObjectType.Properties.Type);
                return contentId != null ? ExtenderEReportingType.Convert(contentId) : EReportingType.Unknown;
            }
            set
            {
                this.SetValue(ObjectType.Properties.Type, value.Id());
                // RecreateInstance reads TypeID, so the new type must be stored first. The result
                // is kept in RecreatedInstance.
                RecreatedInstance = RecreateInstance();
            }
        }

        /// <summary>
        /// The raw type id. Setting it from inside the assembly does not trigger RecreateInstance,
        /// unlike the TypeEnum and Type setters.
        /// </summary>
        public ObjectId TypeID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.Type);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.Type, value);
            }
        }

        /// <summary>
        /// Unlike TypeEnum, this getter throws EmptyMemberPropertyException when no type id is
        /// stored, instead of falling back to a default.
        /// </summary>
        public ReportingType Type
        {
            get
            {
                var id = this.GetValue<ObjectId>(ObjectType.Properties.Type);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Type");
                }
                return ReportingTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.Type, value, "Type");
                this.SetValue(ObjectType.Properties.Type, value.Id);
                // After the type is stored, the instance is re-created for the new type, in the
                // same way as in the TypeEnum setter.
                RecreatedInstance = RecreateInstance();
            }
        }

        public int UpgradeVersion
        {
            get
            {
                return this.GetValue<int>(ObjectType.Properties.UpgradeVersion);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.UpgradeVersion, value, "UpgradeVersion");
                this.SetValue(ObjectType.Properties.UpgradeVersion, value);
            }
        }

        public ObjectId ProjectContentID
        {
            get
            {
                return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                this.SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        /// <summary>
        /// Resolves the project content object from its stored id on every read. Setting null
        /// clears the id.
        /// </summary>
        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                ObjectId id = (value != null) ? value.Id : null;
                this.SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored as an int column and cast to the enum both ways, so the enum's numeric
                // values must match the stored values.
                return (ProjectContentState)this.GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                this.SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                return this.GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }


        public string SettingXML
        {
            get
            {
                return this.GetValue<string>(ObjectType.Properties.SettingXML);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.SettingXML, value, "SettingXML");
                this.SetValue(ObjectType.Properties.SettingXML, value);
            }
        }


        internal override ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // A new setting object is built on every read from ProjectContent, which triggers
                // a lookup, together with the stored state and the protection flag.
                return new ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Holds the object returned by the most recent RecreateInstance call from the type
        /// setters. Only this class can set it.
        /// </summary>
        protected Reporting RecreatedInstance
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the object that should represent this record after its type changes. That is
        /// either this object, a new instance built by the factory for the current TypeID, or a
        /// replacement made earlier.
        /// </summary>
        protected Reporting RecreateInstance()
        {
            if (!IsValid)
            {
                // An object that is no longer valid but whose raw data is marked as recreated
                // hands back the replacement made earlier. Any other invalid object throws
                // InvalidMemberException.
                if(RawData.CheckStatus(RawDataStatus.Recreated, false))
                    return RecreatedInstance;

                throw new InvalidMemberException(GetType(), GetObjectType(), Id);
            }

            // No new instance is made when type-based re-creation is turned off or when running in
            // a service context; the current object is returned.
            if (!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService)
                return this;

            // The factory builds a new instance from this Id and the TypeID that the caller has
            // just stored.
            return RecreateInstance(() => Repository.Factory.CreateReporting(Id, TypeID));
        }
        #endregion


        /// <summary>
        /// The collection is built on first read. The lambda creates it only when Id is set; with a
        /// null Id it returns null.
        /// </summary>
        public ReportingSlices ReportingSlices
        {
            get
            {
                return EnsureInitialized(ref _collReportingSlices, () =>
                {
                    ReportingSlices col = null;
                    if (Id != null)
                    {
                        // Only slices of this reporting object that are not tied to a report are
                        // selected, which is why IDReportingReport is required to be null.
                        Selection.SelectionFilter filter = new Selection.SelectionFilter(ReportingSlice.ObjectType.Properties.IDReporting, Selection.CompareLogic.Equal, Id)
                            .And(new Selection.SelectionFilter(ReportingSlice.ObjectType.Properties.IDReportingReport, Selection.NullCompareLogic.IsNull));

                        col = Repository.Factory.CreateReportingSlices(this, false);
                        // The partial-load flag is copied from this object, so a partially loaded
                        // parent produces a partially loaded collection.
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(filter);
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// Filtered only by the model id, which is passed as an upper-case string. The same key is
        /// used for roles, user settings and user permissions below.
        /// </summary>
        public ReportingPreferredRoles ReportingPreferredRoles
        {
            get
            {
                return EnsureInitialized(ref _collReportingPreferredRoles, () =>
                {
                    ReportingPreferredRoles col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingPreferredRoles(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingPreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// All roles of this model, filtered on IDProjectOrModel with the upper-cased Id.
        /// </summary>
        public ReportingRoles ReportingRoles
        {
            get
            {
                return EnsureInitialized(ref _collReportingRoles, () =>
                {
                    ReportingRoles col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingRoles(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        public ReportingUserSettings ReportingUserSettings
        {
            get
            {
                return EnsureInitialized(ref _collReportingUserSettings, () =>
                {
                    ReportingUserSettings col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingUserSettings(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        public ReportingUserPermissions ReportingUserPermissions
        {
            get
            {
                return EnsureInitialized(ref _collReportingUserPermissions, () =>
                {
                    ReportingUserPermissions col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingUserPermissions(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// Filtered on IDReporting, with the upper-cased Id. POV area backgrounds, schedules,
        /// joined users, scripts and aliases use the same pattern.
        /// </summary>
        public ReportingPOVLayouts ReportingPOVLayouts
        {
            get
            {
                return EnsureInitialized(ref _collReportingPOVLayouts, () =>
                {
                    ReportingPOVLayouts col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingPOVLayouts(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingPOVLayout.ObjectType.Properties.IDReporting, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        public ReportingPOVAreaBackgrounds ReportingPOVAreaBackgrounds
        {
            get
            {
                return EnsureInitialized(ref _collReportingPOVAreaBackgrounds, () =>
                {
                    ReportingPOVAreaBackgrounds col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingPOVAreaBackgrounds(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingPOVAreaBackground.ObjectType.Properties.IDReporting, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// Only top-level folders are selected: those of this reporting object whose parent folder
        /// id is null. Nested folders are not in this collection.
        /// </summary>
        public ReportingFolders ReportingFolders
        {
            get
            {
                return EnsureInitialized(ref _collReportingFolders, () =>
                {
                    ReportingFolders col = null;
                    if (Id != null)
                    {
                        Selection.SelectionFilter filter = new Selection.SelectionFilter(ReportingFolder.ObjectType.Properties.IDReporting, Selection.CompareLogic.Equal, Id)
                            .And(new Selection.SelectionFilter(ReportingFolder.ObjectType.Properties.IDReportingParentFolder, Selection.NullCompareLogic.IsNull));

                        col = Repository.Factory.CreateReportingFolders(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(filter);
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// Only top-level book folders are selected: those of this reporting object whose parent
        /// book folder id is null.
        /// </summary>
        public ReportingBookFolders ReportingBookFolders
        {
            get
            {
                return EnsureInitialized(ref _collReportingBookFolders, () =>
                {
                    ReportingBookFolders col = null;
                    if (Id != null)
                    {
                        Selection.SelectionFilter filter = new Selection.SelectionFilter(ReportingBookFolder.ObjectType.Properties.IDReporting, Selection.CompareLogic.Equal, Id)
                            .And(new Selection.SelectionFilter(ReportingBookFolder.ObjectType.Properties.IDReportingParentBookFolder, Selection.NullCompareLogic.IsNull));

                        col = Repository.Factory.CreateReportingBookFolders(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(filter);
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// All schedules of this reporting object, filtered on IDReporting with the upper-cased Id.
        /// </summary>
        public ReportingSchedules ReportingSchedules
        {
            get
            {
                return EnsureInitialized(ref _collReportingSchedules, () =>
                {
                    ReportingSchedules col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingSchedules(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingSchedule.ObjectType.Properties.IDReporting, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        public ReportingJoinedUsers ReportingJoinedUsers
        {
            get
            {
                return EnsureInitialized(ref _collReportingJoinedUsers, () =>
                {
                    ReportingJoinedUsers col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingJoinedUsers(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingJoinedUser.ObjectType.Properties.IDReporting, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        public ReportingScripts ReportingScripts
        {
            get
            {
                return EnsureInitialized(ref _collReportingScripts, () =>
                {
                    ReportingScripts col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingScripts(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingScript.ObjectType.Properties.IDReporting, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// All aliases of this reporting object, filtered on IDReporting with the upper-cased Id.
        /// </summary>
        public ReportingAliass ReportingAliass
        {
            get
            {
                return EnsureInitialized(ref _collReportingAliass, () =>
                {
                    ReportingAliass col = null;
                    if (Id != null)
                    {
                        col = Repository.Factory.CreateReportingAliass(this, false);
                        col.IsPartiallyLoaded = IsPartiallyLoaded;
                        col.Init(ReportingAlias.ObjectType.Properties.IDReporting, Id.ToString().ToUpper());
                    }
                    return col;
                });
            }
        }

        /// <summary>
        /// Initialize default values to model class.
        /// </summary>
        /// <param name="data"></param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only these four columns receive defaults: an empty name, zero for the upgrade
            // version and content state, and false for content protection. All other columns keep
            // the values already in the list.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.UpgradeVersion.Index] = 0;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        #region User settings

        /// <summary>
        /// Stores a value for a setting for the current metadata user on this model, and returns
        /// the stored record. The result is null when the factory returns no collection, or when a
        /// record already exists and cannot be selected.
        /// </summary>
        public ReportingUserSetting CreateUserSettingValue(Setting setting, string value, bool checkin = false)
        {
            var userSettings = Repository.Factory.CreateReportingUserSettings(this, true);
            if (userSettings == null)
                return null;
            
            // A new record is always tried first. It is filled with the current user, the setting
            // and this model's Id, so that it takes part in the uniqueness check.
            var userSetting = userSettings.Add();

            userSetting.AuthorizationObject = Metadata.User;
            userSetting.Setting = setting;
            userSetting.IDProjectOrModel = Id;

            // The insert, and the update of the existing record if there is one, share one
            // transaction. It is committed only when no exception leaves the try and catch blocks.
            using (var transaction = Metadata.BeginTransaction())
            {
                try
                {
                    UpdateUserSettingValue(setting, userSetting, value, checkin);
                }
                catch (MemberAlreadyExistsException)
                {
                    // If the insert reports that the record already exists, the existing record
                    // for this model, setting and user is loaded and updated instead. The returned
                    // object is then that existing record.
                    userSetting = SelectUserSetting(setting);
                    if (userSetting != null)
                    {
                        UpdateUserSettingValue(setting, userSetting, value, checkin);
                    }
                }

                // Commit runs even when no existing record was found after the conflict; in that
                // case the method returns null.
                transaction.Commit();
            }

            return userSetting;
        }

        public void CalculateEffectiveSettingsValues()
        {
            // Fills the per-session cache of effective settings for this model from the data
            // layer.
            ReportingSettingFactory.Instance.GetCache(SessionData, this);
        }

        /// <summary>
        /// Returns the value that applies to the current user. A user setting or role setting found
        /// in the cache gives its own Value; otherwise the setting's DefaultValue is used. A null
        /// setting fails argument validation.
        /// </summary>
        public string GetEffectiveSettingValue(Setting setting)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("setting", setting, null);

            var effective = GetEffectiveSetting(setting);
            if (effective == null)
                return setting.DefaultValue;

            // A user-level value found in the cache is returned as is.
            if (effective is ReportingUserSetting)
                return (effective as ReportingUserSetting).Value;
            if (effective is ReportingRoleSetting)
                return (effective as ReportingRoleSetting).Value;
            // This branch is used when the cache has no override and GetEffectiveSetting returns
            // the setting itself.
            if (effective is Setting)
                return (effective as Setting).DefaultValue;

            return null;
        }

        /// <summary>
        /// Returns the cached override object for this setting: a ReportingUserSetting or a
        /// ReportingRoleSetting. When the cache gives null, the setting object itself is returned.
        /// </summary>
        public DataObjectBase GetEffectiveSetting(Setting setting)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("setting", setting, null);

            return ReportingSettingFactory.Instance.GetCachedUserObject(SessionData, this, setting.Id) ?? setting;
        }

        /// <summary>
        /// Loads the record that matches this model, the given setting and the current user. All
        /// three ids are compared as upper-case strings.
        /// </summary>
        private ReportingUserSetting SelectUserSetting(Setting setting)
        {
            var filter = new Selection.SelectionFilter(ReportingUserSetting.ObjectType.Properties.IDProjectOrModel, 
                Selection.CompareLogic.Equal, Id.ToString().ToUpper());
            // The return values of the And calls are not used; the conditions are added to the
            // same filter object.
            filter.And(ReportingUserSetting.ObjectType.Properties.IDSetting, 
                Selection.CompareLogic.Equal, setting.Id.ToString().ToUpper());
            filter.And(ReportingUserSetting.ObjectType.Properties.IDAuthorizationObject, 
                Selection.CompareLogic.Equal, Metadata.User.Id.ToString().ToUpper());

            var userSettings = Repository.Factory.CreateReportingUserSettings(this, false);
            userSettings.Init(filter);

            // GetOnlyOne gives the single match, which is expected because of the uniqueness that
            // raised the conflict in CreateUserSettingValue.
            return userSettings.GetOnlyOne();
        }

        private void UpdateUserSettingValue(Setting setting, ReportingUserSetting userSetting, string value, bool checkin)
        {
            // Records that already exist are checked out before they are changed. New records are
            // not checked out.
            if (!userSetting.IsNew)
                userSetting.Checkout(true);

            userSetting.Value = value;

            // checkin chooses between checking the record in at once and only updating it.
            if (checkin)
                userSetting.Checkin(true);
            else
                userSetting.Update(true);

            // After saving, the session cache entry for this setting is replaced with the user
            // record, so GetEffectiveSetting returns the new value without reloading the cache.
            ReportingSettingFactory.Instance.Replace(SessionData, this, setting.Id, 
                new ReportingSetting(setting.Id, userSetting));
        }

        /// <summary>
        /// Plugs this model's setting lookups into the generic per-session cache. It tells the
        /// cache how to load one effective setting or all of them, how to turn loaded data into
        /// objects, and which setting ids exist.
        /// </summary>
        class ReportingSettingFactory : UserObjectsFactory<ReportingSetting, DataObjectBase, Reporting>
        {
            /// <summary>
            /// One shared instance, used by every Reporting object. The parent Reporting and the
            /// SessionData are passed with every call.
            /// </summary>
            public static readonly ReportingSettingFactory Instance = new ReportingSettingFactory();

            protected override Contracts.DataContracts.TypedObjectData GetObject(Reporting parent, ObjectId objectId)
            {
                // Loads the effective value of one setting for this model from the data layer.
                return parent.Repository.Data.GetEffectiveModelSetting(parent.Id, objectId);
            }

            protected override List<Contracts.DataContracts.TypedObjectData> GetObjects(Reporting parent)
            {
                // Loads the effective values of all settings for this model in one data-layer
                // call.
                return parent.Repository.Data.GetEffectiveModelSettings(parent.Id);
            }

            /// <summary>
            /// Turns one loaded row into a cache entry. The row's descriptor decides whether a user
            /// setting or a role setting object is built, and the setting id is read from that
            /// type's IDSetting column. Any other descriptor gives null.
            /// </summary>
            protected override ReportingSetting CreateObject(Reporting parent, ObjectId userObjectId, TypedObjectData data)
            {
                var descriptor = data.ObjectTypePacket.Unwrap();
                if (descriptor == ObjectDescriptors.ReportingUserSetting)
                {
                    // The setting id comes from the data row itself, not from userObjectId, so the
                    // entry is keyed by the setting it overrides.
                    var settingId = (ObjectId)data.Data[ObjectDescriptors.ReportingUserSetting.Properties.IDSetting.Index];
                    var obj = parent.Repository.Factory.CreateReportingUserSetting(userObjectId).TryInitObjectData(data.Data);
                    return new ReportingSetting(settingId, obj);
                }
                if (descriptor == ObjectDescriptors.ReportingRoleSetting)
                {
                    var settingId = (ObjectId)data.Data[ObjectDescriptors.ReportingRoleSetting.Properties.IDSetting.Index];
                    var obj = parent.Repository.Factory.CreateReportingRoleSetting(userObjectId).TryInitObjectData(data.Data);
                    return new ReportingSetting(settingId, obj);
                }
                return null;
            }

            /// <summary>
            /// Makes an entry for a setting id that has no override object attached.
            /// </summary>
            protected override ReportingSetting CreateNullObject(Reporting parent, ObjectId id)
            {
                return new ReportingSetting(id, null);
            }

            protected override IEnumerable<ObjectId> 
                GetAvailableObjects(Reporting parent)
            {
                // Every setting defined in the repository counts as available for this model,
                // whatever its current value.
                return from s in parent.Repository.Settings
                       select s.Id;
            }

        }

        /// <summary>
        /// A cache entry that pairs a setting id with the object holding its effective value, which
        /// may be null.
        /// </summary>
        class ReportingSetting : Cache.IdProvider<DataObjectBase>
        {
            public ReportingSetting(ObjectId settingId, DataObjectBase dataObject)
                : base(settingId, dataObject)
            { }
        }
        #endregion

        #region Static fields
        /// <summary>
        /// The descriptor for this type. All property columns read and written in this class, and
        /// the type checks against child descriptors, go through it.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.Reporting ObjectType = ObjectDescriptors.Reporting;
        #endregion
    }
}
