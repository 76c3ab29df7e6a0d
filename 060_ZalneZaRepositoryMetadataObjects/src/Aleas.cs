/*
 * Holds the Alea members under one parent object, adds case-insensitive lookup by name, and
 * provides the paths for creating and loading members. GetOrSelect uses a cache hit for the
 * repository user when there is one, and otherwise builds a new collection initialised with the
 * id. Add, AddMany and insert notifications create members through the repository factory and
 * attach them with AddMemberToCollection; each is refused or ignored while the collection is
 * read-only. The nested view factory produces read-only filtered copies, and the nested bulk load
 * factory fills this collection or a new one using its selection settings.
 */
using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection with Alea business objects.
    /// </summary>
    public class Aleas : DataCollectionPermissionsBase<Alea>
    {
        //Static Methods
        internal static Alea GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the query, and the method returns null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                Alea returnObject;
                var repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cached object is returned only when GetObjectIfVisible succeeds for the user
                // registered with this repository; otherwise a collection query follows.
                if (repository.Cache.GetObjectIfVisible(repositoryUser, id, out returnObject, checkTypeConsistency))
                {
                    return returnObject;
                }

                var collectionBase = repository.Factory.CreateAleas(null, true);
                if (collectionBase != null)
                {
                    collectionBase.Init(id);
                    // The new collection is initialised with the id, and its one member is
                    // returned through GetOnlyOne; a null factory result leads to the final return
                    // of null.
                    return collectionBase.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Constructor that stores the parent business object.
        /// </summary>
        /// <param name="parent">The parent business object.</param>
        protected internal Aleas(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Find member(s)

        /// <summary>
        /// Finds collection member with name as a key.
        /// </summary>
        /// <param name="memberName">Name of the collection member.</param>
        public Alea this[string memberName]
        {
            get
            {
                // Name lookup scans the members, so the indexer's cost grows with the size of the
                // collection.
                Alea returnObject = Name(memberName);

                // A missing name throws only when Repository.IndexerThrowsException is set;
                // otherwise the indexer returns null, just like TryGet.
                if (returnObject == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }

                return returnObject;
            }
        }

        /// <summary>
        /// Finds collection member with name as a property value.
        /// </summary>
        /// <param name="name">Name of the collection member.</param>        
        public bool ContainsName(string name)
        {
            // ContainsName, both TryGet overloads and the indexer all share the same
            // case-insensitive scan in Name.
            return (Name(name) != null);
        }

        /// <summary>
        /// Finds collection member with name as a property value.
        /// </summary>
        /// <param name="name">Name of the collection member.</param>
        /// <param name="item">Retrieved item if it exists.</param>
        public bool TryGet(string name, out Alea item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Finds collection member with name as a property value.
        /// </summary>
        /// <param name="name">Name of the collection member.</param>
        public Alea TryGet(string name)
        {
            return Name(name);
        }

        private Alea Name(string membername)
        {
            // A null name returns null at once, so ToUpper is never called on it.
            if (membername == null) { return null; }
            foreach (Alea member in this)
            {
                // Both sides are upper-cased before comparing, so searching for "alea one" matches
                // a member named "Alea One". Members that are null or have a null Name are
                // skipped, and the first match in enumeration order wins, so later members with
                // the same name are never returned.
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Gets the object type of the collection members.
        /// </summary>
        /// <returns>Object type descriptor.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.Alea;
        }

        internal override Alea CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the column at ObjectProperties.IdProperty.Index and parsed from
            // its string form.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            Alea memberObject = Repository.Factory.CreateAlea(id);

            // Row data is applied only to an object that is not yet valid; an already valid object
            // from the factory is returned unchanged.
            if (memberObject != null && !memberObject.IsValid)
            {
                memberObject.InitObjectData(data, loadingType);
            }

            return memberObject;
        }

        /// <summary>
        /// Creates a new object based on raw ObjectId.
        /// </summary>
        /// <returns>A new object.</returns>
        public Alea Add()
        {
            // Generates a fresh id with ObjectId.NewId, so callers need not supply a unique one.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new object based on raw ObjectId. Raw ObjectId has to be unique between objects of same type.
        /// </summary>
        /// <param name="id">Unique ID for the new object.</param>
        /// <returns>A new object.</returns>
        public Alea Add(ObjectId id)
        {
            Alea returnObject = null;
            if (IsReadOnly == false)
            {
                Alea newObject = Repository.Factory.CreateAlea(id);
                // A null factory result, or an object that is already valid, makes Add return null
                // without adding anything.
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitNewObject();
                    // IDProject is set to the parent's id, which links the new Alea to the object
                    // that owns this collection.
                    newObject.IDProject = ParentObject.Id;

                    AddMemberToCollection(newObject, true);

                    returnObject = newObject;
                }
            }
            else
            {
                // Read-only collections, such as filtered views, reject additions with this
                // exception.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return returnObject;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored while the collection is read-only or a refresh has
            // been requested.
            if (IsReadOnly == false && !IsRefreshRequested)
            {
                // The id arrives already typed, so it is cast to ObjectId instead of being parsed
                // as CreateMember does.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                Alea newObject = Repository.Factory.CreateAlea(id);
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitObjectData(notification);
                    AddMemberToCollection(newObject, true);
                }
            }
        }

        public AleasViewFactory ViewFactory
        {
            // Each read builds a new view factory over this collection.
            get { return new AleasViewFactory(this); }
        }

        #region Factory methods for bulk adding of objects from Aleas

        public AleaBulk CreateBulk()
        {
            // The lambda defers reading ParentObject.Id until the bulk calls it.
            return new AleaBulk(1, () => ParentObject.Id);
        }

        public void AddMany(AleaBulk bulk)
        {
            if (IsReadOnly == false)
            {
                GeneralBulk internalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = internalBulk.Execute(GetObjectType());
                // Only rows that BelongsToCollection accepts are turned into members; other rows
                // from the bulk result are left out of this collection.
                CreateMembers(result.Where(BelongsToCollection).ToList(), DataLoadingType.Regular);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion

        #region Bulk for loading collection

        public IBulkGeneralLoad<Aleas> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Regular, DataReturnType returnType = DataReturnType.Empty)
        {
            // General and ForLoading bulk loads differ only in the BulkLoadType passed; both read
            // this collection's SelectionSettings.
            return new AleasBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Regular, DataReturnType returnType = DataReturnType.Empty)
        {
            return new AleasBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        public sealed class AleasViewFactory : CollectionViewFactory<Aleas, Alea>
        {
            internal AleasViewFactory(Aleas collection)
                : base(collection)
            {
            }

            public Aleas CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var filteredCollection = Collection.Repository.Factory.CreateAleas(null, true);

                if (filteredCollection != null)
                {
                    // The view copies its starting point from the source collection, appends the
                    // filter's string form to its custom filters, and is made read-only so it
                    // cannot be added to.
                    filteredCollection.Init(Collection);
                    filteredCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    filteredCollection.IsReadOnly = true;
                }

                return filteredCollection;
            }
        }

        private sealed class AleasBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<Aleas>
        {
            private readonly Aleas _collection;

            internal AleasBulkLoadFactory(BulkLoadType bulkLoadType, Aleas collection, DataLoadingType loadingType, DataReturnType returnType)

                : base(bulkLoadType, collection.Repository, ObjectDescriptors.Alea, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills the collection this factory was built for, whereas LoadToCollection
                // creates and fills a new one; the two also pass a different final flag to
                // LoadBulkData.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, (ObjectDescriptors.Alea).PropertiesOwner, false);
            }

            public Aleas LoadToCollection()
            {
                Aleas collection = Repository.Factory.CreateAleas(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, (ObjectDescriptors.Alea).PropertiesOwner, true);
                return collection;
            }
        }

        #endregion
    }
}
