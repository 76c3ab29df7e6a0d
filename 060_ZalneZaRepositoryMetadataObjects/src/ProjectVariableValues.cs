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
    /// Represents a collection of <see cref="ProjectVariableValue"/> objects.
    /// </summary>
    public class ProjectVariableValues : DataCollectionBase<ProjectVariableValue>
    {
        #region Internals

        /// <summary>
        /// Returns the value with this id, or null for a null or empty id. Cached objects visible
        /// to the current registration's user come first; otherwise a detached collection selects
        /// the single row.
        /// </summary>
        internal static ProjectVariableValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // find in cache
                ProjectVariableValue data;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out data, checkTypeConsistency))
                {
                    return data;
                }

                // create collection and let self-initialize
                var items = repository.Factory.CreateProjectVariableValues(null, true);
                if (items != null)
                {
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
        protected internal ProjectVariableValues(DataObjectBase parent)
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
            return ObjectDescriptors.ProjectVariableValue;
        }

        /// <summary>
        /// Builds a member from a raw row keyed by the id at ObjectProperties.IdProperty.Index; an
        /// instance that is already valid keeps its data.
        /// </summary>
        internal override ProjectVariableValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // create item in collection
            ObjectId dataId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ProjectVariableValue newItem = Repository.Factory.CreateProjectVariableValue(dataId);
            if ((newItem != null) && (!newItem.IsValid))
            {
                newItem.InitObjectData(data, loadingType);
            }

            return newItem;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds new instance of <see cref="ProjectVariableValue"/> object to this collection
        /// </summary>
        /// <returns>Added object</returns>
        public ProjectVariableValue Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds new instance of <see cref="ProjectVariableValue"/> object to this collection
        /// </summary>
        /// <param name="id">Id for new object.</param>
        /// <returns>Added object</returns>
        public ProjectVariableValue Add(ObjectId id)
        {
            ProjectVariableValue item = null;

            // Read-only collections throw; a null return means only that the factory gave no fresh
            // instance.
            if (!IsReadOnly)
            {
                // create item in collection
                ProjectVariableValue collItem = Repository.Factory.CreateProjectVariableValue(id);
                if ((collItem != null) && (!collItem.IsValid))
                {
                    // initialize collection item
                    collItem.InitNewObject();

                    // The variable link is set only under a ProjectVariable parent; elsewhere the
                    // new value has no such link.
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
        /// Ignored for read-only views and when a refresh is already pending.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if ((!IsReadOnly) && (!IsRefreshRequested))
            {
                // get object id and load new instance
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ProjectVariableValue newObj = Repository.Factory.CreateProjectVariableValue(id);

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
        public ProjectVariableValuesViewFactory ViewFactory
        {
            get { return new ProjectVariableValuesViewFactory(this); }
        }

        #endregion


        #region Bulk Create/Add many

        #region Create Bulk

        /// <summary>
        /// Creates new bulk of <see cref="ProjectVariableValue"/> objects.
        /// </summary>
        /// <returns>Bulk object</returns>
        /// <remarks>It creates new bulk without link to collection.</remarks>
        public ProjectVariableValueBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate when the bulk runs.
            return new ProjectVariableValueBulk(2, () => ParentObject.Id);
        }

        #endregion


        #region Add Many

        /// <summary>
        /// Adds bulk of <see cref="ProjectVariableValue"/>'s object into collection.
        /// </summary>
        /// <param name="bulk">Bulk of data to be added.</param>
        public void AddMany(ProjectVariableValueBulk bulk)
        {
            if (this.IsReadOnly)
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            // Rows rejected by BelongsToCollection are still inserted in the repository but do not
            // become members of this collection.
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
        public IBulkGeneralLoad<ProjectVariableValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DataOnly, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ProjectVariableValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// This method creates bulk loading task object for loading data into this collection
        /// </summary>
        /// <param name="loadingType">Specifies the type of objects querying</param>
        /// <param name="returnType">Specifies the type of data returned after executing bulk load task</param>
        /// <returns>Bulk load task object.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DataOnly, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ProjectVariableValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        private sealed class ProjectVariableValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectVariableValues>
        {
            private readonly ProjectVariableValues _collection;

            internal ProjectVariableValuesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectVariableValues collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectVariableValue, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVariableValue.PropertiesOwner);
            }

            public ProjectVariableValues LoadToCollection()
            {
                var collection = Repository.Factory.CreateProjectVariableValues(null, true);
                // Loads into a new detached collection with referenced objects reloaded, leaving
                // this collection unchanged.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVariableValue.PropertiesOwner, true);
                return collection;
            }
        }


        #endregion


        #region ProjectVariableValuesViewFactory class

        /// <summary>
        /// Represents view factory for creating views and filtered views of <see cref="ProjectVariableValues"/> collection.
        /// </summary>
        [DesignScript]
        public sealed class ProjectVariableValuesViewFactory : CollectionViewFactory<ProjectVariableValues, ProjectVariableValue>
        {
            #region Constructors

            internal ProjectVariableValuesViewFactory(ProjectVariableValues collection)
                : base(collection)
            {
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Creates new view of the collection holding ProjectVariableValues data filtered according to specified filter.
            /// </summary>
            /// <param name="filter">Filter for ProjectVariableValues collection.</param>
            /// <returns>New ProjectVariableValues collection as a view of the ProjectVariableValues collection.</returns>
            public ProjectVariableValues CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var items = Collection.Repository.Factory.CreateProjectVariableValues(null, true);
                if (items != null)
                {
                    // The result is a read-only copy of the source with the filter appended to its
                    // custom filters.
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
