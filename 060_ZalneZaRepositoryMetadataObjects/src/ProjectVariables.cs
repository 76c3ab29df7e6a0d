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
    /// Represents a collection of <see cref="ProjectVariable"/> objects.
    /// </summary>
    public class ProjectVariables : DataCollectionBase<ProjectVariable>
    {
        #region Internals

        /// <summary>
        /// Returns the variable with this id, or null when the id is null or empty. The cache is
        /// tried first, limited to objects the current registration's user can see; otherwise a
        /// detached collection selects the one matching row.
        /// </summary>
        internal static ProjectVariable GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // find in cache
                ProjectVariable data;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // With checkTypeConsistency set, a cached object of another type is not returned
                // as a variable.
                if (repository.Cache.GetObjectIfVisible(user, id, out data, checkTypeConsistency))
                {
                    return data;
                }

                // create collection and let self-initialize
                var items = repository.Factory.CreateProjectVariables(null, true);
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
        protected internal ProjectVariables(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Indexes and search functions

        /// <summary>
        /// Gets object in collection.
        /// </summary>
        public ProjectVariable this[string memberName]
        {
            get
            {
                ProjectVariable obj = Name(memberName);
                // A name that is missing throws only when the repository is set to make indexers
                // throw; otherwise the indexer returns null just like TryGet.
                if ((obj == null) && (Repository.IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }
                return obj;
            }
        }

        /// <summary>
        /// Determines whether object exists and is visible in collection.
        /// </summary>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Gets the object in collection.
        /// </summary>
        public bool TryGet(string name, out ProjectVariable item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the object in collection.
        /// </summary>
        public ProjectVariable TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Linear scan that compares names without regard to case by upper-casing both sides, and
        /// returns the first match. A null name, or items whose name is null, never match. Two
        /// variables whose names differ only by case are not told apart: the earlier one wins.
        /// </summary>
        private ProjectVariable Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (ProjectVariable item in this)
            {
                // ToUpper uses the current culture, so whether two names count as equal can depend
                // on the thread culture.
                if ((item != null) && (item.Name != null) && (item.Name.ToUpper().Equals(membername.ToUpper())))
                {
                    return item;
                }
            }
            return null;
        }

        #endregion


        #region Overriden methods

        /// <summary>
        /// Gets object type of the objects contained in this collection.
        /// </summary>
        /// <returns></returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectVariable;
        }

        /// <summary>
        /// Builds a member from one raw row whose id sits at ObjectProperties.IdProperty.Index; an
        /// instance the factory returns already valid keeps its existing data.
        /// </summary>
        internal override ProjectVariable CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // create item in collection
            ObjectId dataId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ProjectVariable newItem = Repository.Factory.CreateProjectVariable(dataId);
            if ((newItem != null) && (!newItem.IsValid))
            {
                newItem.InitObjectData(data, loadingType);
            }

            return newItem;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds new instance of <see cref="ProjectVariable"/> object to this collection
        /// </summary>
        /// <returns>Added object</returns>
        public ProjectVariable Add()
        {
            // A fresh id is generated, so every call adds a new variable.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds new instance of <see cref="ProjectVariable"/> object to this collection
        /// </summary>
        /// <param name="id">Id for new object.</param>
        /// <returns>Added object</returns>
        public ProjectVariable Add(ObjectId id)
        {
            ProjectVariable item = null;

            // A read-only collection throws; a null return only means the factory gave no fresh
            // instance.
            if (!IsReadOnly)
            {
                // create item in collection
                ProjectVariable collItem = Repository.Factory.CreateProjectVariable(id);
                if ((collItem != null) && (!collItem.IsValid))
                {
                    // initialize collection item
                    collItem.InitNewObject();

                    // Each new variable is tied to the project that owns this collection by
                    // copying the parent's id.
                    collItem.IDProject = ParentObject.Id;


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

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notified inserts are skipped for read-only views and for collections that already
            // have a refresh pending.
            if ((!IsReadOnly) && (!IsRefreshRequested))
            {
                // get object id and load new instance
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ProjectVariable newObj = Repository.Factory.CreateProjectVariable(id);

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
        public ProjectVariablesViewFactory ViewFactory
        {
            get { return new ProjectVariablesViewFactory(this); }
        }

        #endregion


        #region Bulk Create/Add many

        #region Create Bulk

        /// <summary>
        /// Creates new bulk of <see cref="ProjectVariable"/> objects.
        /// </summary>
        /// <returns>Bulk object</returns>
        /// <remarks>It creates new bulk without link to collection.</remarks>
        public ProjectVariableBulk CreateBulk()
        {
            // The parent id is supplied lazily through the delegate, so it is read when the bulk
            // uses it.
            return new ProjectVariableBulk(3, () => ParentObject.Id);
        }

        #endregion


        #region Add Many

        /// <summary>
        /// Adds bulk of <see cref="ProjectVariable"/>'s object into collection.
        /// </summary>
        /// <param name="bulk">Bulk of data to be added.</param>
        public void AddMany(ProjectVariableBulk bulk)
        {
            if (this.IsReadOnly)
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            // Only result rows accepted by BelongsToCollection become members. Rows that fail it
            // are inserted in the repository but not listed in this collection.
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
        public IBulkGeneralLoad<ProjectVariables> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.DataOnly, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ProjectVariablesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// This method creates bulk loading task object for loading data into this collection
        /// </summary>
        /// <param name="loadingType">Specifies the type of objects querying</param>
        /// <param name="returnType">Specifies the type of data returned after executing bulk load task</param>
        /// <returns>Bulk load task object.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.DataOnly, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ProjectVariablesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        private sealed class ProjectVariablesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectVariables>
        {
            private readonly ProjectVariables _collection;

            internal ProjectVariablesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectVariables collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectVariable, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into this collection using its own selection settings.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVariable.PropertiesOwner);
            }

            public ProjectVariables LoadToCollection()
            {
                var collection = Repository.Factory.CreateProjectVariables(null, true);
                // Fills a new detached collection and reloads referenced objects; this collection
                // is left unchanged.
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectVariable.PropertiesOwner, true);
                return collection;
            }
        }


        #endregion


        #region ProjectVariablesViewFactory class

        /// <summary>
        /// Represents view factory for creating views and filtered views of <see cref="ProjectVariables"/> collection.
        /// </summary>
        [DesignScript]
        public sealed class ProjectVariablesViewFactory : CollectionViewFactory<ProjectVariables, ProjectVariable>
        {
            #region Constructors

            internal ProjectVariablesViewFactory(ProjectVariables collection)
                : base(collection)
            {
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Creates new view of the collection holding ProjectVariables data filtered according to specified filter.
            /// </summary>
            /// <param name="filter">Filter for ProjectVariables collection.</param>
            /// <returns>New ProjectVariables collection as a view of the ProjectVariables collection.</returns>
            public ProjectVariables CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                var items = Collection.Repository.Factory.CreateProjectVariables(null, true);
                if (items != null)
                {
                    // The view copies the source collection, adds the filter's string form as a
                    // custom filter and is then read-only.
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
