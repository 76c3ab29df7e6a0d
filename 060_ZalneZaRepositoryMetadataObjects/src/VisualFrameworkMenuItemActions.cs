namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Linq;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    /// <summary>
    /// Collection of menu item actions, either children of one menu item or standalone results of a
    /// lookup or filter.
    /// </summary>
    public class VisualFrameworkMenuItemActions : DataCollectionBase<VisualFrameworkMenuItemAction>
    {
        #region Static methods

        /// <summary>
        /// Create a new objects for the specified identifier or select it from the server
        /// </summary>
        /// <param name="repository">Parent repository</param>
        /// <param name="id">Identifier</param>
        /// <param name="checkTypeConsistency">Check if we can retrieve the object as a derived object in case
        /// we have an concrete type instance</param>
        /// <returns>Returns an instance of the required object or null if the identifier is null or empty</returns>
        internal static VisualFrameworkMenuItemAction GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Null and empty identifiers return null without touching the cache or the store.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFrameworkMenuItemAction objOut;
                // Cache visibility is checked for the repository's registered user, so another
                // user's private changes are not returned.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // Check if the object already exists...
                if (repository.Cache.GetObjectIfVisible(user, id, out objOut, checkTypeConsistency))
                {
                    return objOut;
                }
                // On a cache miss a parentless, read-only collection loads just this Id;
                // GetOnlyOne returns its single member.
                VisualFrameworkMenuItemActions col = repository.Factory.CreateVisualFrameworkMenuItemActions(null, true);
                if (col != null)
                {
                    col.Init(id);
                    return col.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion Static methods

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        protected internal VisualFrameworkMenuItemActions(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Constructors

        #region Type implementation

        /// <summary>
        /// Gets object type on which inherits this collection
        /// </summary>
        /// <returns>Object type</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFrameworkMenuItemAction;
        }
        #endregion Type implementation

        #region Create members

        /// <summary>
        /// Create one member of the collection according to the specified data
        /// </summary>
        /// <param name="data">Collection data</param>
        /// <param name="loadingType">Type of loading (objects created are complete or partial and user has
        /// to specified if data is processed or not)</param>
        /// <returns>The data object instance</returns>
        internal override VisualFrameworkMenuItemAction CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id is read from the row's Id column as text, so any stored form convertible to a
            // string works.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            VisualFrameworkMenuItemAction obj = Repository.Factory.CreateVisualFrameworkMenuItemAction(id);

            // An object the factory already holds as valid is reused as is; only fresh instances
            // receive the row data.
            if ((obj != null) && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }

            return obj;
        }
        #endregion Create members

        #region Add members

        /// <summary>
        /// Add a new visual framework menu item action to the collection.
        /// It will add an default value as an identifier of this element (object identifier).
        /// </summary>
        /// <returns>The new visual framework menu item action instance created.</returns>
        public VisualFrameworkMenuItemAction Add()
        {
            // Each call gets a newly generated identifier.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add a new visual framework menu item action instance to the collection using the
        /// specified identifier.
        /// </summary>
        /// <param name="id">The element identifier.</param>
        /// <returns>The new visual framework menu item action instance created.</returns>
        public VisualFrameworkMenuItemAction Add(ObjectId id)
        {
            VisualFrameworkMenuItemAction objOut = null;

            if (!IsReadOnly)
            {
                VisualFrameworkMenuItemAction obj = Repository.Factory.CreateVisualFrameworkMenuItemAction(id);

                // If the factory returns an already valid object for this Id, nothing is added and
                // null is returned.
                if ((obj != null) && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // Only a collection under a menu item links the new action to it; a standalone
                    // collection leaves the reference empty.
                    if (ParentObject is VisualFrameworkMenuItem)
                    {
                        obj.VisualFrameworkMenuItem = (VisualFrameworkMenuItem)ParentObject;
                    }

                    AddMemberToCollection(obj);
                    objOut = obj;
                }
            }
            else
            {
                // Filtered views and lookup collections are read-only, so adding to them throws.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return objOut;
        }

        /// <summary>
        /// Handle event when a new object has been added
        /// </summary>
        /// <param name="notification">Notification associated to the event</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // User may choose to handle the object insertion or the refresh itself
            if ((!IsReadOnly) && (!IsRefreshRequested))
            {
                // The notification carries the full row, with the Id at the same index used by
                // CreateMember.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                VisualFrameworkMenuItemAction obj = Repository.Factory.CreateVisualFrameworkMenuItemAction(id);

                // Already-valid instances are skipped, which keeps repeated notifications for one
                // object from adding duplicates.
                if ((obj != null) && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    this.AddMemberToCollection(obj);
                }
            }
        }
        #endregion Add members

        #region View factory

        /// <summary>
        /// View factory
        /// </summary>
        public VisualFrameworkMenuItemActionsViewFactory ViewFactory
        {
            get
            {
                // A new factory is returned on each read; it holds only a reference to this
                // collection.
                return new VisualFrameworkMenuItemActionsViewFactory(this);
            }
        }

        /// <summary>
        /// Provides a type-safe method to create views
        /// </summary>
        public sealed class VisualFrameworkMenuItemActionsViewFactory : CollectionViewFactory<VisualFrameworkMenuItemActions, VisualFrameworkMenuItemAction>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="VisualFrameworkMenuItemActionsViewFactory"/> class.
            /// </summary>
            /// <param name="collection">Collection from where to create views</param>
            internal VisualFrameworkMenuItemActionsViewFactory(VisualFrameworkMenuItemActions collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create a filter view using the filter specified
            /// </summary>
            /// <param name="filter">The filter</param>
            /// <returns>The filtered view</returns>
            public VisualFrameworkMenuItemActions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws here before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);
                VisualFrameworkMenuItemActions viewOut = Collection.Repository.Factory.CreateVisualFrameworkMenuItemActions(null, true);
                if (viewOut != null)
                {
                    // The view is seeded from this collection and narrowed by the filter's string
                    // form, then frozen read-only.
                    viewOut.Init(Collection);
                    viewOut.SelectionSettings.CustomFilters.Add(filter.ToString());
                    viewOut.IsReadOnly = true;
                }

                return viewOut;
            }
        }
        #endregion View factory

        #region Bulk

        /// <summary>
        /// Ask the collection to create a bulk for insertions
        /// </summary>
        /// <returns>Returns an instance of bulk for insertions on this collection</returns>
        public VisualFrameworkMenuItemActionBulk CreateBulk()
        {
            // The parent Id is read lazily through the delegate, so it is taken when the bulk runs
            // rather than when it is created.
            return new VisualFrameworkMenuItemActionBulk(2, ()=>this.ParentObject.Id);
        }

        /// <summary>
        /// Ask for a read-only collection to be filled with items from the bulk parameter... 
        /// </summary>
        /// <param name="bulk">Visual framework menu item action bulk instance. The bulk parameter where
        /// items will be added should be ready to be executed before it is added through this method </param>
        public void AddMany(VisualFrameworkMenuItemActionBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                // The bulk is executed at once; its results are then filtered by collection
                // membership.
                var bulkResults = generalBulk.Execute(GetObjectType());

                // Only inserted rows that belong to this collection become members, so rows for
                // other parents are not added here.
                CreateMembers(bulkResults.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
        #endregion Bulk

        #region Bulk Load

        #region Special class to build bulk load instance
        /// <summary>
        /// Special bulk load class
        /// </summary>
        private sealed class VisualFrameworkMenuItemActionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkMenuItemActions>
        {
        #region Private members

            /// <summary>
            /// Save owner collection
            /// </summary>
            private readonly VisualFrameworkMenuItemActions _collection;
        #endregion Private members

        #region Constructor

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="bulkLoadType">Bulk load type to be instanciated</param>
            /// <param name="collection">The owner collection</param>
            /// <param name="loadingType">The loading type (each object loading type)</param>
            /// <param name="returnType">The return type (Raw arraylist, or objectbase instances)</param>
            internal VisualFrameworkMenuItemActionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkMenuItemActions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkMenuItemAction, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }
        #endregion Constructor

        #region Load collection

            /// <summary>
            /// Load in the collection data from the bulk load task
            /// </summary>
            public override void Load()
            {
                // Loads into this owner collection through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenuItemAction.PropertiesOwner);
            }

            /// <summary>
            /// Load in the specified collection data from the bulk load method
            /// </summary>
            /// <returns>The VisualFrameworkMenuItemActions collection.</returns>
            public VisualFrameworkMenuItemActions LoadToCollection()
            {
                // Builds a fresh read-only collection instead of filling the owner, so the owner's
                // loaded state is untouched.
                VisualFrameworkMenuItemActions collection = this.Repository.Factory.CreateVisualFrameworkMenuItemActions(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenuItemAction.PropertiesOwner, true);
                return collection;
            }
        #endregion Load collection
        }
        #endregion Special class to build bulk load instance

        /// <summary>
        /// Create a new bulk load task (need to be asynchronously triggered)
        /// </summary>
        /// <returns>The bulk load task</returns>
        public IBulkGeneralLoad<VisualFrameworkMenuItemActions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.ObjectHandled)
        {
            // General bulk loads may be returned as a new collection through LoadToCollection.
            return new VisualFrameworkMenuItemActionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Create a new bulk load task for collection load (need to be asynchronously triggered)
        /// </summary>
        /// <returns>The bulk load task</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Complete, DataReturnType returnType = DataReturnType.ObjectHandled)
        {
            // Collection-load bulks fill this collection itself when Load runs.
            return new VisualFrameworkMenuItemActionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion Bulk Load
    }
}
