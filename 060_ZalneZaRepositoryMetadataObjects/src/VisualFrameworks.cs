using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para>Collection of Visual Frameworks. Derived from <see cref="DataCollectionPermissionsBase{T}">DataCollectionPermissionsBase</see>.</para>
    /// <para>Contains list of <see cref="VisualFramework">Visual Framework</see>.</para>
    /// </summary>
    public class VisualFrameworks : DataCollectionPermissionsBase<VisualFramework>
    {
        /// <summary>
        /// Function checks RepositoryObjectsCache instance for stored instance of VisualFramework class.
        /// If there is no instance cached, function will create write call to repository service and returns new instance of VisualFramework class.
        /// </summary>
        /// <param name="repository">instance of repository for which object should be selected</param>
        /// <param name="id">object ID</param>
        /// <param name="checkTypeConsistency">Determins wheather to check object type consistency when selecting an object by id</param>
        /// <returns>VisualFramework object or null if the object doesn't exists in repository</returns>
        internal static VisualFramework GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id short-circuits to null without touching the cache or the
            // repository service.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFramework NewObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first and only objects visible to the current repository user
                // are returned from it; checkTypeConsistency is passed through so a cached object
                // of another type can be rejected.
                if (repository.Cache.GetObjectIfVisible(user, id, out NewObject, checkTypeConsistency))
                {
                    return NewObject;
                }
                else
                {
                    // On a cache miss a standalone collection without a parent is created and
                    // initialised for this single id, so the result comes from a one-object
                    // selection.
                    VisualFrameworks CollObjects = repository.Factory.CreateVisualFrameworks(null, true);
                    if (CollObjects != null)
                    {
                        CollObjects.Init(id);
                        // GetOnlyOne yields the single selected member; if the id does not exist
                        // in the repository the method ends with null.
                        return CollObjects.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected internal VisualFrameworks(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Indexer function that iterates the current collection and returns first VisualFramework object with matching name, the search is case insensitive.
        /// </summary>
        /// <param name="memberName">The name of the specified VisualFramework object</param>
        /// <returns>Returns VisualFramework object, if the object doesn't exist – null value is returned</returns>
        public VisualFramework this[string memberName]
        {
            get
            {
                VisualFramework NewObject = Name(memberName);

                // Whether a missing or inaccessible name throws or returns null depends on the
                // repository-wide IndexerThrowsException setting, so callers must handle both.
                if (NewObject == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }

                return NewObject;
            }
        }

        /// <summary>
        /// Returns boolean value indicating whether collection contains object with specified name.
        /// </summary>
        /// <param name="name">The name of the searched object</param>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Function searches collection for specified object and if object is found, function returns true and specified object is set to output parameter 'item'.
        /// If function not sucessfull, function returns false and output parameter 'item' is null
        /// </summary>
        /// <param name="name">The name of the specified VisualFramework object</param>
        /// <param name="item">If method is successfull, output parameter 'item' contains specified VisualFramework object, if not 'item' is set to null</param>
        public bool TryGet(string name, out VisualFramework item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Function searches collection for specified object and if object is not found, function returns null
        /// </summary>
        /// <param name="name">The name of the specified VisualFramework object</param>
        public VisualFramework TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Finds a VisualFramework in the collection.
        /// </summary>
        /// <param name="membername">Name of the VisualFramework to find</param>
        /// <returns>Returns an instance of the found VisualFramework or null if the VisualFramework isn't found.</returns>
        private VisualFramework Name(string membername)
        {
            // A null name never matches, even a member whose Name is also null.
            if (membername == null)
            {
                return null;
            }

            foreach (VisualFramework s in this)
            {
                // The comparison upper-cases both sides, so "Main" and "MAIN" match; members with
                // a null Name are skipped. When several names match, the first in enumeration
                // order wins.
                if (s != null && s.Name != null && s.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return s;
                }
            }

            return null;
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFramework;
        }

        /// <summary>
        /// Builds a member from a raw property row; the id is read from the row position given by
        /// IdProperty.Index.
        /// </summary>
        internal override VisualFramework CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId objId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            VisualFramework visualFramework = Repository.Factory.CreateVisualFramework(objId);

            // The factory may return an instance that is already valid, for example a cached one,
            // and its data is then left as it is rather than overwritten by the row.
            if (visualFramework != null && !visualFramework.IsValid)
            {
                visualFramework.InitObjectData(data, loadingType);
            }

            return visualFramework;
        }

        /// <summary>
        /// Function used to create a new VisualFramework.
        /// </summary>
        /// <returns>Newly added VisualFramework, VisualFramework that was returned in CollectionReadOnly exception in case of a read only collection</returns>
        public VisualFramework Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Function used to insert a new VisualFramework.
        /// </summary>
        /// <param name="id">Id for the new VisualFramework</param>
        /// <returns>Newly added VisualFramework, VisualFramework that was returned in CollectionReadOnly exception in case of a read only collection</returns>
        public VisualFramework Add(ObjectId id)
        {
            VisualFramework res = null;
            // A read-only collection, such as a filtered view, throws instead of returning null,
            // while a writable collection can still return null when the factory gives no object
            // or an already valid one.
            if (!IsReadOnly)
            {
                VisualFramework NewObject = Repository.Factory.CreateVisualFramework(id);
                if (NewObject != null && !NewObject.IsValid)
                {
                    NewObject.InitNewObject();
                    // The parent object's id is stored as the project id, so this collection must
                    // have a parent object, which the parentless collection built in GetOrSelect
                    // does not.
                    NewObject.IDProject = ParentObject.Id;

                    AddMemberToCollection(NewObject, true);
                    res = NewObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return res;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts reported by notification are ignored while a refresh is pending, because the
            // reload will bring them in anyway, and are also ignored by read-only views.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                VisualFramework visualFramework = Repository.Factory.CreateVisualFramework(objId);
                // Skipping already valid instances keeps an object that is already loaded from
                // being initialised and added a second time.
                if (visualFramework != null && !visualFramework.IsValid)
                {
                    visualFramework.InitObjectData(notification);
                    AddMemberToCollection(visualFramework, true);
                }
            }
        }

        /// <summary>
        /// Returns the factory object for views.
        /// The returned factory is used to create read - only filtered collection views based on this STL. 
        /// </summary>
        public VisualFrameworksViewFactory ViewFactory { get { return new VisualFrameworksViewFactory(this); } }

        /// <summary>
        /// Factory class for creating VisualFramework collection views.
        /// </summary>
        public sealed class VisualFrameworksViewFactory : CollectionViewFactory<VisualFrameworks, VisualFramework>
        {
            /// <summary>
            /// Internal constructor.
            /// </summary>
            internal VisualFrameworksViewFactory(VisualFrameworks collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new filtered collection view based on the STL with a specified filter.
            /// </summary>
            public VisualFrameworks CreateFilteredView(SelectionFilter filter)
            {
                // The filter text is added to the view's custom filters, so a null filter has to
                // be rejected here.
                ArgumentValidator.IsNotNull("filter", filter);

                VisualFrameworks view = Collection.Repository.Factory.CreateVisualFrameworks(null, true);
                if (view != null)
                {
                    // The view is initialised from the source collection and then made read-only,
                    // so Add and AddMany on it throw CollectionIsReadOnlyException.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        /// <summary>
        /// Creates VisualFrameworkBulk instance which then should be used in method AddMany for creating many VisualFramework objects.
        /// </summary>
        public VisualFrameworkBulk CreateBulk()
        {
            // The parent id is passed as a delegate, so it is read when the bulk needs it, not
            // when the bulk is created.
            return new VisualFrameworkBulk(1, () => this.ParentObject.Id);
        }

        /// <summary>
        /// Adds many VisualFramework objects to repository and collection.
        /// </summary>
        /// <param name="bulk">VisualFrameworkBulk containig VisualFramework object parameters</param>
        public void AddMany(VisualFrameworkBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk bulkCollection = Repository.BulkFactory.FromBulkCollection(bulk);
                // Execute returns raw rows for every object the bulk created; only the rows that
                // pass BelongsToCollection become members of this collection.
                System.Collections.Generic.List<ArrayList> newObj = bulkCollection.Execute(GetObjectType());
                CreateMembers(newObj.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates general bulk load instance
        /// </summary>
        /// <param name="loadingType">Loading type to use when loading objects.</param>
        /// <param name="returnType">Return type determines what collection the load is initialized to.</param>
        public IBulkGeneralLoad<VisualFrameworks> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Always, DataReturnType returnType = DataReturnType.AsEntireCollection)
        {
            return new VisualFrameworksBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load for loading collection instance,
        /// which then should be used when calling method LoadCollection
        /// </summary>
        /// <param name="loadingType">Loading type to use when loading objects.</param>
        /// <param name="returnType">Return type determines what collection the load is initialized to.</param>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Always, DataReturnType returnType = DataReturnType.AsEntireCollection)
        {
            return new VisualFrameworksBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class VisualFrameworksBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworks>
        {
            private readonly VisualFrameworks _collection;

            internal VisualFrameworksBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworks collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFramework, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load the specified objects
            /// </summary>
            public override void Load()
            {
                // Load fills this collection in place, while LoadToCollection below fills a fresh
                // parentless collection and leaves this one unchanged; the boolean argument
                // differs between the two.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFramework.PropertiesOwner, false);
            }

            /// <summary>
            /// Returns the loaded objects as VisualFramework
            /// </summary>
            public VisualFrameworks LoadToCollection()
            {
                var collectionAccess = Repository.Factory.CreateVisualFrameworks(null, true);
                LoadBulkData(collectionAccess.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFramework.PropertiesOwner, true);

                return collectionAccess;
            }
        }
    }
}
