using System;
using System.Collections;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using System.Linq;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ProjectVariableRoleValue"/> objects.
    /// </summary>
    public class ProjectVariableRoleValues : DataCollectionBase<ProjectVariableRoleValue>
    {
        #region Internals

        /// <summary>
        /// Returns the object with this id, or null when the id is null or empty. The repository
        /// cache is tried first and only objects visible to the current registration's user are
        /// returned from it; otherwise a detached collection is built and asked to select the
        /// single matching row.
        /// </summary>
        internal static ProjectVariableRoleValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // find in cache
                ProjectVariableRoleValue data;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // When checkTypeConsistency is true the cached object must also match the expected
                // type, so an id that belongs to another object type does not come back typed as a
                // role value.
                if (repository.Cache.GetObjectIfVisible(user, id, out data, checkTypeConsistency))
                {
                    return data;
                }

                // create collection and let self-initialize
                var items = repository.Factory.CreateProjectVariableRoleValues(null, true);
                if (items != null)
                {
                    // Init with an id makes the collection select by that id, so GetOnlyOne sees
                    // at most the one matching row.
                    items.Init(id);
                    return items.GetOnlyOne();
                }
            }
            return null;
        }

        #endregion

        #region Constructors


        /// <summary>
        /// Creates new instance of collection
        /// </summary>
        /// <param name="parent">Parent object (the owner of collection)</param>
        protected internal ProjectVariableRoleValues(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Gets object type of the objects contained in this collection.
        /// </summary>
        /// <returns></returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectVariableRoleValue;
        }

        /// <summary>
        /// Builds a member from one raw data row; the row must hold the id at
        /// ObjectProperties.IdProperty.Index, and its string form is parsed into an ObjectId.
        /// </summary>
        internal override ProjectVariableRoleValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // create item in collection
            ObjectId dataId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ProjectVariableRoleValue newItem = Repository.Factory.CreateProjectVariableRoleValue(dataId);
            // The factory may hand back an instance that is already valid, for example one taken
            // from the cache, and its data is then kept rather than overwritten by this row.
            if ((newItem != null) && (!newItem.IsValid))
            {
                newItem.InitObjectData(data, loadingType);
            }

            return newItem;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds new instance of <see cref="ProjectVariableRoleValue"/> object to this collection
        /// </summary>
        /// <returns>Added object</returns>
        public ProjectVariableRoleValue Add()
        {
            // Uses a freshly generated id, so each call adds a distinct new object.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds new instance of <see cref="ProjectVariableRoleValue"/> object to this collection
        /// </summary>
        /// <param name="id">Id for new object.</param>
        /// <returns>Added object</returns>
        public ProjectVariableRoleValue Add(ObjectId id)
        {
            ProjectVariableRoleValue item = null;

            // A read-only collection, such as a filtered view, throws instead of returning null,
            // so a null result means only that the factory gave no fresh, not-yet-valid instance.
            if (!IsReadOnly)
            {
                // create item in collection
                ProjectVariableRoleValue collItem = Repository.Factory.CreateProjectVariableRoleValue(id);
                if ((collItem != null) && (!collItem.IsValid))
                {
                    // initialize collection item
                    collItem.InitNewObject();

                    // The link to the variable is set only when the owner is a ProjectVariable;
                    // under any other parent the new value is added without that link.
                    if (ParentObject is ProjectVariable)
                    {
                        collItem.ProjectVariable = (ProjectVariable)ParentObject;
                    }


                    // add new object to collection
                    AddMemberToCollection(collItem);
                    item = collItem;
                }

            }
            else
            {
                // cannot add new object because collection is readonly
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return item;
        }

        /// <summary>
        /// Handles inserts reported by notification. Views and collections waiting for a refresh
        /// ignore them, since a read-only view must not grow and a pending refresh reloads the data
        /// anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if ((!IsReadOnly) && (!IsRefreshRequested))
            {
                // get object id and load new instance
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ProjectVariableRoleValue newObj = Repository.Factory.CreateProjectVariableRoleValue(id);

                if ((newObj != null) && (!newObj.IsValid))
                {
                    // initialize collection item
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj);
                }
            }
        }

        #endregion


        #region Methods for creating views

        /// <summary>
        /// Gets a view factory for creating views and filtered views of this collection.
        /// </summary>
        /// <returns>View factory for this collection.</returns>
        public ProjectVariableRoleValuesViewFactory ViewFactory
        {
            // Every read builds a new factory bound to this collection, so holding on to one
            // instance carries no extra state.
            get { return new ProjectVariableRoleValuesViewFactory(this); }
        }

        #endregion


        #region Bulk Create/Add many

        #region Create Bulk

        /// <summary>
        /// Creates new bulk of <see cref="ProjectVariableRoleValue"/> objects.
        /// </summary>
        /// <returns>Bulk object</returns>
        /// <remarks>It creates new bulk without link to collection.</remarks>
        public ProjectVariableRoleValueBulk CreateBulk()
        {
            // The bulk takes the parent id through a delegate, so the id is read when the bulk
            // needs it, not when the bulk is created.
            return new ProjectVariableRoleValueBulk(1, () => ParentObject.Id);
        }

        #endregion


        #region Add Many

        /// <summary>
        /// Adds bulk of <see cref="ProjectVariableRoleValue"/>'s object into collection.
        /// </summary>
        /// <param name="bulk">Bulk of data to be added.</param>
        public void AddMany(ProjectVariableRoleValueBulk bulk)
        {
            if (this.IsReadOnly)
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            // Execution returns one raw row per created object. Only rows that BelongsToCollection
            // accepts become members here; the rest are still created in the repository but not
            // shown in this collection.
            GeneralBulk genBulk = Repository.BulkFactory.FromBulkCollection(bulk);

            // execute bulk
            List<ArrayList> bulkResult = genBulk.Execute(GetObjectType());

            CreateMembers(bulkResult.Where(BelongsToCollection), DataLoadingType.DataOnly);
        }

        #endregion
        #endregion


        #region Bulk Load

        /// <summary>
        /// This method creates bulk load task object for querying data of collection
        /// </summary>
        /// <param name="loadingType">Specifies the type of objects querying</param>
        /// <param name="returnType">Specifies the type of data returned after executing bulk load task</param>
        /// <returns>Bulk load task object.</returns>
        public IBulkGeneralLoad<ProjectVariableRoleValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DataOnly, DataReturnType returnType = DataReturnType.Collection)
        {
            // General loads can also return their results in a new collection through
            // LoadToCollection, while the ForLoading variant fills this collection.
            return new ProjectVariableRoleValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// This method creates bulk loading task object for loading data into this collection
        /// </summary>
        /// <param name="loadingType">Specifies the type of objects querying</param>
        /// <param name="returnType">Specifies the type of data returned after executing bulk load task</param>
        /// <returns>Bulk load task object.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DataOnly, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ProjectVariableRoleValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        private sealed class ProjectVariableRoleValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectVariableRoleValues>
        {
            private readonly ProjectVariableRoleValues _collection;

            internal ProjectVariableRoleValuesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectVariableRoleValues collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectVariableRoleValue, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Fills the owning collection in place, using that collection's own selection
                // settings.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVariableRoleValue.PropertiesOwner);
            }

            public ProjectVariableRoleValues LoadToCollection()
            {
                var collection = Repository.Factory.CreateProjectVariableRoleValues(null, true);
                // Loads into a separate detached collection and reloads referenced objects, so
                // this collection itself stays as it was.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVariableRoleValue.PropertiesOwner, true);
                return collection;
            }
        }


        #endregion


        #region ProjectVariableRoleValuesViewFactory class

        /// <summary>
        /// Represents view factory for creating views and filtered views of <see cref="ProjectVariableRoleValues"/> collection.
        /// </summary>
        [DesignScript]
        public sealed class ProjectVariableRoleValuesViewFactory : CollectionViewFactory<ProjectVariableRoleValues, ProjectVariableRoleValue>
        {
            #region Constructors

            internal ProjectVariableRoleValuesViewFactory(ProjectVariableRoleValues collection)
                : base(collection)
            {
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Creates new view of the collection holding ProjectVariableRoleValues data filtered according to specified filter.
            /// </summary>
            /// <param name="filter">Filter for ProjectVariableRoleValues collection.</param>
            /// <returns>New ProjectVariableRoleValues collection as a view of the ProjectVariableRoleValues collection.</returns>
            public ProjectVariableRoleValues CreateFilteredView(SelectionFilter filter)
            {
                // Throws for a null filter before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var items = Collection.Repository.Factory.CreateProjectVariableRoleValues(null, true);
                if (items != null)
                {
                    // The view starts from the source collection and adds the filter as one more
                    // custom filter, ANDed or otherwise combined by the selection logic; it is
                    // then made read-only, so Add and AddMany on it throw.
                    items.Init(Collection);
                    items.SelectionSettings.CustomFilters.Add(filter.ToString());
                    items.IsReadOnly = true;
                }

                return items;
            }

            #endregion
        }

        #endregion
    }
}
