using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of consolidations under one parent; name lookups ignore case.
    /// </summary>
    public class ProjectConsolidations : DataCollectionBase<ProjectConsolidation>
    {
        #region constructor

        /// -------------------------------------------------------------------
        /// <summary>
        /// Return a ProjectConsolidation object from an ID within the scope of the repository and given registration.
        /// If the object was already loaded in the cache, no new object is created and request to repository.
        /// </summary>
        /// <param name="repository">Repository used</param>
        /// <param name="id">ID of the object to get or create in the cache</param>
        /// <param name="checkTypeConsistency">Check if the type of object found matches the requested ID</param>
        /// <returns>Object of type ProjectConsolidation or null if ID does not correspond to this type</returns>
        /// -------------------------------------------------------------------
        internal static ProjectConsolidation GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            // Null or empty IDs give null without touching the cache or the store.
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ProjectConsolidation item;
                ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object the current user can see is returned without a store request.
                if (repository.Cache.GetObjectIfVisible<ProjectConsolidation>(user, id, out item, checkTypeConsistency))
                    return item;
                else
                {
                    // WARNING: We should not rise an exception in case of the item does not exist
                    ProjectConsolidations objects = repository.Factory.CreateProjectConsolidations(null, true);
                    if (objects != null)
                    {
                        // Not in cache: a one-item selection by ID is loaded; a missing object
                        // yields null rather than an exception.
                        objects.Init(id);
                        return objects.GetOnlyOne();
                    }
                }
            }
            return null;
        }

        /// ----------------------------------------
        /// <summary>
        /// Initializes a new instance of the ProjectConsolidations class to use the specified Repository as its target directory.
        /// </summary>
        /// <param name="parent"></param>
        /// ----------------------------------------
        protected internal ProjectConsolidations(DataObjectBase parent) : base(parent) { }

        #endregion constructor

        #region IndexerByName

        /// ---------------------------------
        /// <summary>
        /// Gets a ProjectConsolidation by his Name.
        /// </summary>
        /// ---------------------------------
        public ProjectConsolidation this[string memberName]
        {
            get
            {
                ProjectConsolidation member = Name(memberName);
                // Whether a missing name throws or gives null depends on the repository's
                // IndexerThrowsException setting.
                if (member == null && Repository.IndexerThrowsException)
                    throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return member;
            }
        }

        /// ---------------------------------
        /// <summary>
        /// Checks if the collection contains an object with the specified name.
        /// </summary>
        /// <param name="name">Name of the object to find.</param>
        /// <returns>true if the element is contained in the collection, otherwise false.</returns>
        /// ---------------------------------
        public bool ContainsName(string name) { return (Name(name) != null); }

        /// ---------------------------------
        /// <summary>
        /// Gets the item associated with the specified unique key.
        /// </summary>
        /// <param name="name">The name of the value to get.</param>
        /// <param name="item">When this method returns, contains the Object that has the specified name, if the key is found; otherwise, null. This parameter is passed uninitialized.</param>
        /// <returns>true if the table contains an element with the specified key; otherwise, false.</returns>
        /// ---------------------------------
        public bool TryGet(string name, out ProjectConsolidation item)
        {
            item = Name(name);
            return (item != null);
        }

        /// ---------------------------------
        /// <summary>
        /// Gets the item associated with the specified unique key.
        /// </summary>
        /// <param name="name">The name of the value to get.</param>
        /// <returns>The <see cref="ProjectConsolidation" /> object of the collection associated with the specified unique key; otherwise, null.</returns>
        /// ---------------------------------
        public ProjectConsolidation TryGet(string name)
        {
            return Name(name);
        }

        /// ---------------------------------
        /// <summary>
        /// Internal method for retrieving an item by name
        /// </summary>
        /// <param name="membername">name</param>
        /// <returns>ProjectConsolidation</returns>
        /// ---------------------------------
        private ProjectConsolidation Name(string membername)
        {
            // A null name never matches, even an item whose name is null.
            if (membername == null) return null;
            foreach (ProjectConsolidation member in this)
            {
                // Compares upper-cased names with the current culture, so "abc" finds "ABC"; the
                // first match in enumeration order wins when names repeat.
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) return member;
            }
            return null;
        }

        #endregion IndexerByName

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectConsolidation;
        }

        #region add / create

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Creates a new object of the specified type (but does not add it to this collection!).
        /// </summary>
        /// <param name="data">Any object's properties</param>
        /// <param name="loadingType">Type of data loading</param>
        /// <returns>Newly created object</returns>
        /// -----------------------------------------------------------------------------
        internal override ProjectConsolidation CreateMember(System.Collections.ArrayList data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType loadingType)
        {
            // The ID slot is read through ToString, so any stored form of the ID is accepted.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
            ProjectConsolidation newObject = Repository.Factory.CreateProjectConsolidation(id);
            // An object that is already valid is returned as is, so data from another load does
            // not overwrite it.
            if (newObject != null && !newObject.IsValid)
                newObject.InitObjectData(data, loadingType);
            return newObject;
        }

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Creates and adds a new ProjectConsolidation.
        /// </summary>
        /// <returns>Newly created ProjectConsolidation</returns>
        /// -----------------------------------------------------------------------------
        public ProjectConsolidation Add() { return Add(ZalneZa.Common.ObjectId.NewId()); }

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Creates and adds a new ProjectConsolidation.
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>Newly created ProjectConsolidation</returns>
        /// -----------------------------------------------------------------------------
        public ProjectConsolidation Add(ZalneZa.Common.ObjectId id)
        {
            ProjectConsolidation newObject = null;
            // Read-only collections, such as filtered views, throw instead of adding.
            if (!IsReadOnly)
            {
                ProjectConsolidation relatedObject = Repository.Factory.CreateProjectConsolidation(id);
                // If the factory gives back an already valid object for this ID, nothing is added
                // and null is returned.
                if (relatedObject != null && !relatedObject.IsValid)
                {
                    relatedObject.InitNewObject();
                    {
                        // The parent must be set before the object joins the collection, so it
                        // belongs to this collection's booking store.
                        relatedObject.IDApplicationBookingStore = ParentObject.Id;
                    }
                    AddMemberToCollection(relatedObject);
                    newObject = relatedObject;
                }
            }
            else throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            return newObject;
        }

        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Skipped when read-only or when a refresh is pending, since the refresh will bring
            // the new object anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ZalneZa.Common.ObjectId relatedObjectId = (ZalneZa.Common.ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
                ProjectConsolidation relatedObject = Repository.Factory.CreateProjectConsolidation(relatedObjectId);
                if (relatedObject != null && !relatedObject.IsValid)
                {
                    relatedObject.InitObjectData(notification);
                    AddMemberToCollection(relatedObject);
                }
            }
        }

        #endregion add / create

        #region view handling

        public ProjectConsolidationsViewFactory ViewFactory
        {
            get
            {
                // A new factory is made on each read; it holds only a reference to this
                // collection.
                return new ProjectConsolidationsViewFactory(this);
            }
        }

        /// -------------------------------------------------------------------
        /// <summary>
        /// View factory for ProjectConsolidations
        /// </summary>
        /// -------------------------------------------------------------------
        public sealed class ProjectConsolidationsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ProjectConsolidations, ProjectConsolidation>
        {
            internal ProjectConsolidationsViewFactory(ProjectConsolidations collection) : base(collection) { }

            public ProjectConsolidations CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
                // A null filter throws here rather than producing an unfiltered view.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                ProjectConsolidations newProjectConsolidations = Collection.Repository.Factory.CreateProjectConsolidations(null, true);
                if (newProjectConsolidations != null)
                {
                    newProjectConsolidations.Init(Collection);
                    // The filter is stored as text in the selection settings of the view.
                    newProjectConsolidations.SelectionSettings.CustomFilters.Add(filter.ToString());

                    // Views are read-only, so Add and AddMany on them throw.
                    newProjectConsolidations.IsReadOnly = true;
                }
                return newProjectConsolidations;
            }
        }

        #endregion view handling

        #region create bulk

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Create bulk object.
        /// </summary>
        /// <returns>ProjectConsolidationBulk object</returns>
        public ProjectConsolidationBulk CreateBulk()
        {
            // The parent ID is taken through a delegate, so it is read when the bulk needs it, not
            // when the bulk is made.
            return new ProjectConsolidationBulk(6,() => { return ParentObject.Id; });
        }
        #endregion create bulk

        #region AddMany

        /// -----------------
        /// <summary>
        /// Adds many elements to the collection.
        /// </summary>
        /// <param name="bulk">Bulk that contains objects to add.</param>
        /// -----------------
        public void AddMany(ProjectConsolidationBulk bulk)
        {
            if (!IsReadOnly)
            {
                Bulk.GeneralBulk bulkGeneral = Repository.BulkFactory.FromBulkCollection(bulk);
                System.Collections.Generic.List<System.Collections.ArrayList> ListOfData = bulkGeneral.Execute(GetObjectType());
                // Only rows that belong to this collection become members; other rows created by
                // the bulk are left out of it.
                CreateMembers(ListOfData.Where(BelongsToCollection), Common.Metadata.Selection.DataLoadingType.FullLoad);
            }
            else
            {
                throw new ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        #endregion AddMany

        #region bulkLoad

        public Bulk.IBulkGeneralLoad<ProjectConsolidations> CreateBulkLoad(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.FullLoad, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.Exception)
        {
            return new ProjectConsolidationsBulkLoadFactory(Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        public Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.FullLoad, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.Exception)
        {
            return new ProjectConsolidationsBulkLoadFactory(Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class ProjectConsolidationsBulkLoadFactory : Bulk.BulkLoadFactory, Bulk.IBulkGeneralLoad<ProjectConsolidations>
        {
            private readonly ProjectConsolidations _collection;

            internal ProjectConsolidationsBulkLoadFactory(Bulk.BulkLoadType bulkLoadType, ProjectConsolidations collection, Common.Metadata.Selection.DataLoadingType loadingType, Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.ProjectConsolidation, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            #region Public members

            public override void Load()
            {
                // Loads into this collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ProjectConsolidation.PropertiesOwner, false);
            }

            public ProjectConsolidations LoadToCollection()
            {
                // Loads into a fresh collection instead of this one and returns it.
                ProjectConsolidations firstCollectionLoaded = Repository.Factory.CreateProjectConsolidations(null, true);
                LoadBulkData(firstCollectionLoaded.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ProjectConsolidation.PropertiesOwner, true);
                return firstCollectionLoaded;
            }

            #endregion Public members
        }

        #endregion bulkLoad
    }
}
