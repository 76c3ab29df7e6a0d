using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the strongly typed collection of ProjectUserPermission.
    /// </summary>
    public class ProjectUserPermissions : DataCollectionBase<ProjectUserPermission>
    {
        /// <summary>
        /// Gets the cached ProjectUserPermission object or loads it from the database.
        /// </summary>
        /// <param name="repository">The repository to get or select from.</param>
        /// <param name="id">The ID of the object to retrive.</param>
        /// <param name="checkTypeConsistency">A value to perform check if the requested type is same as in cache.</param>
        /// <returns>The cached or loaded object ProjectUserPermission, or null if the requested object isn't found.</returns>
        internal static ProjectUserPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty ID never reaches the cache or the database; the method falls through
            // and returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectUserPermission projectUserPermission;

                // Cache visibility is checked for the repository user registered for this
                // repository, so an object cached but not visible to that user is not returned
                // from the cache.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out projectUserPermission, checkTypeConsistency))
                {
                    return projectUserPermission;
                }

                // A collection with no parent is used only as a one-off selection scope for this
                // single ID.
                var members = repository.Factory.CreateProjectUserPermissions(null, true);

                if (members != null)
                {
                    members.Init(id);
                    // GetOnlyOne resolves the selection for the single ID set by Init; a missing
                    // row yields the null described in the summary.
                    return members.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the collection for the specified parent object.
        /// </summary>
        /// <param name="parent">The parent object of the collection.</param>
        protected internal ProjectUserPermissions(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets the object type of this collection.
        /// </summary>
        /// <returns>The object type of ProjectUserPermission.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectUserPermission;
        }

        /// <summary>
        /// Creates collection member.
        /// </summary>
        /// <param name="data">The row data from database.</param>
        /// <param name="loadingType">Selection loading type: Full/Partial.</param>
        /// <returns>Collection member.</returns>
        internal override ProjectUserPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The ID column is read through its string form, so any value whose ToString parses as
            // an ObjectId is accepted.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateProjectUserPermission(id);

            // The factory may hand back an instance that is already valid; its data is then kept
            // and the row is not applied again.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        /// Adds new ProjectUserPermission into collection.
        /// </summary>
        /// <returns>The new instance of ProjectUserPermission, if the operation was successful; otherwise, null.</returns>
        public ProjectUserPermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds new ProjectUserPermission into collection.
        /// </summary>
        /// <param name="id">ID of new ProjectUserPermission.</param>
        /// <returns>The new instance of ProjectUserPermission, if the operation was successful; otherwise, null.</returns>
        public ProjectUserPermission Add(ObjectId id)
        {
            ProjectUserPermission member = null;

            // A read-only collection, such as a filtered view, throws instead of returning null;
            // null is returned only when the factory gives no fresh instance.
            if (!IsReadOnly)
            {
                var newObject = Repository.Factory.CreateProjectUserPermission(id);

                if (newObject != null && !newObject.IsValid)
                {
                    // InitNewObject must run before any property is set, so the Project assignment
                    // below lands on initialized data.
                    newObject.InitNewObject();

                    // The project is only assigned when the parent is a Project; under any other
                    // parent the new member is added with no project set.
                    if (ParentObject is Project)
                    {
                        newObject.Project = (Project) ParentObject;
                    }

                    // Add object to collection
                    AddMemberToCollection(newObject, true);

                    member = newObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Initializes properties of new ProjectUserPermission.
        /// </summary>
        /// <param name="notification">Notification contains data for new ProjectUserPermission and its children.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored by read-only views and by collections already
            // waiting for a refresh, since the refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId) notification.Data[ObjectProperties.IdProperty.Index];

                var newObject = Repository.Factory.CreateProjectUserPermission(id);

                // An already valid instance means the object is known here, so it is not added a
                // second time.
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitObjectData(notification);

                    // Add object to collection
                    AddMemberToCollection(newObject, true);
                }
            }
        }

        /// <summary>
        /// Creates a filtered instance of current collection
        /// </summary>
        public ProjectUserPermissionsViewFactory ViewFactory
        {
            get
            {
                return new ProjectUserPermissionsViewFactory(this);
            }
        }

        /// <summary>
        /// Creates bulk containing ProjectUserPermission objects.
        /// </summary>
        /// <returns>Bulk of new ProjectUserPermission objects.</returns>
        public ProjectUserPermissionBulk CreateBulk()
        {
            // The bulk reads the parent ID through a delegate, so the ID is taken when the bulk
            // runs, not when it is created.
            return new ProjectUserPermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Inserts many ProjectUserPermission objects from bulk into current collection.
        /// </summary>
        /// <param name="bulk">Insert bulk.</param>
        public void AddMany(ProjectUserPermissionBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var data = generalBulk.Execute(GetObjectType());

                // The bulk result may hold rows for other parents; only rows that belong to this
                // collection become members.
                CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Full);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Create load specification bulk delegate containing ProjectUserPermission objects.
        /// </summary>
        /// <param name="loadingType">Specify Full or Partial loading.</param>
        /// <param name="returnType">Specify general function: actions or messages.</param>
        /// <returns>Load bulk delegate.</returns>
        public IBulkGeneralLoad<ProjectUserPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Actions)
        {
            // General loads can return their data in a new collection through LoadToCollection,
            // while ForLoading fills this collection.
            return new ProjectUserPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Create load specification bulk delegate containing ProjectUserPermission objects.
        /// </summary>
        /// <param name="loadingType">Specify Full or Partial loading.</param>
        /// <param name="returnType">Specify general function: actions or messages.</param>
        /// <returns>Load bulk delegate.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Actions)
        {
            return new ProjectUserPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #region BulkLoadFactory
        private sealed class ProjectUserPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectUserPermissions>
        {
            private readonly ProjectUserPermissions _collection;

            internal ProjectUserPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ProjectUserPermissions collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectUserPermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load data.
            /// </summary>
            public override void Load()
            {
                // Load writes straight into the owning collection through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectUserPermission.PropertiesOwner);
            }

            /// <summary>
            /// Returns the loaded ProjectUserPermission objects.
            /// </summary>
            /// <returns>Collection filled with data from database.</returns>
            public ProjectUserPermissions LoadToCollection()
            {
                // LoadToCollection fills a new parentless collection and leaves the collection the
                // factory was made from untouched.
                var collection = Repository.Factory.CreateProjectUserPermissions(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectUserPermission.PropertiesOwner, true);

                return collection;
            }
        }
        #endregion

        ///<summary>Creates filtered collection from the parent collection</summary>
        /// <remarks>Note: filter cannot be changed nor disposed when used for creating view.
        /// If any changes to SelectionSettings or Filter are needed, filtered collection needs to be created for these settings directly.</remarks>
        /// <returns>Returns the newly created filtered collection containing ProjectUserPermission objects.</returns>
        public sealed class ProjectUserPermissionsViewFactory : CollectionViewFactory<ProjectUserPermissions, ProjectUserPermission>
        {
            internal ProjectUserPermissionsViewFactory(ProjectUserPermissions collection) : base(collection) { }

            /// <summary>Creates the collection containing all ProjectUserPermission objects filtered by specified filter.</summary>
            /// <returns>Returns the collection containing filtered ProjectUserPermission objects.</returns>
            public ProjectUserPermissions CreateFilteredView(Common.Metadata.Selection.SelectionFilter filter)
            {
                // A null filter throws here, before any collection is created.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var newCollection = Collection.Repository.Factory.CreateProjectUserPermissions(null, true);

                if (newCollection != null)
                {
                    // for performance load all properties with lazy load support
                    newCollection.Init(Collection);

                    // The filter is stored in its string form at this point, so later changes to
                    // the filter object never reach the view.
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is made read-only, so Add and AddMany on it throw and insert
                    // notifications are ignored.
                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }
    }
}
