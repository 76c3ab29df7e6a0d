/*
 * Manages the ProjectStorageAlias objects under a parent, with name lookup, creation of new
 * members, and entry points for bulk insert and bulk load. Members come from the repository
 * factory by id and are initialised only when the factory returns an object that is not yet valid;
 * an object that is already valid is passed back as it is. GetOrSelect checks the cache for a
 * visible object before falling back to a one-item collection initialised with the id. A read-only
 * collection rejects Add and AddMany with CollectionIsReadOnlyException.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectStorageAliass : Metadata.Objects.DataCollectionBase<ProjectStorageAlias>
    {
        /// <summary>
        /// Returns null for a null or empty id, or when neither the cache nor the selection yields
        /// an object. The cache lookup uses the repository user registered for this repository's
        /// registration id.
        /// </summary>
        internal static ProjectStorageAlias GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if(!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ProjectStorageAlias dataObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if(repository.Cache.GetObjectIfVisible<ProjectStorageAlias>(user, id, out dataObject, checkTypeConsistency))
                    return dataObject;

                // On a cache miss, a fresh collection with no parent is initialised with just this
                // id, and GetOnlyOne picks the single result; if the factory gives back null, the
                // method returns null.
                ProjectStorageAliass collection = repository.Factory.CreateProjectStorageAliass(null, true);
                if(collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ProjectStorageAliass(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Looks a member up by name, ignoring case. A miss returns null unless the repository is
        /// set to throw, in which case the exception carries the collection type, the object type
        /// and the name.
        /// </summary>
        public ProjectStorageAlias this[string memberName]
        {
            get
            {
                ProjectStorageAlias dataObject = Name(memberName);
                if(dataObject == null && Repository.IndexerThrowsException)
                    throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

                return dataObject;
            }
        }

        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        public bool TryGet(string name, out ProjectStorageAlias item)
        {
            item = Name(name);
            return item != null;
        }

        public ProjectStorageAlias TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Serves the indexer, ContainsName and both TryGet overloads. A null name returns null;
        /// otherwise both names are upper-cased with the current culture and compared, so "Main"
        /// matches "MAIN". Members that are null or have a null Name are skipped, and when names
        /// repeat, the first match in enumeration order wins.
        /// </summary>
        private ProjectStorageAlias Name(string membername)
        {
            if(membername == null) return null;
            return this.AsEnumerable().Where(item => item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper())).FirstOrDefault();
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return Common.Metadata.ObjectDescriptors.ProjectStorageAlias;
        }

        internal override ProjectStorageAlias CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read at the IdProperty index and turned into an ObjectId from its
            // string form.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
            ProjectStorageAlias dataObject = Repository.Factory.CreateProjectStorageAlias(id);

            // The row fills only an object that the factory returns as not yet valid; a valid
            // object is returned unchanged, and a null from the factory comes back as null.
            if(dataObject != null && !dataObject.IsValid)
            {
                dataObject.InitObjectData(data, loadingType);
            }
            return dataObject;
        }

        /// <summary>
        /// Creates and add a new ProjectStorageAlias object to this collection.
        /// </summary>
        public ProjectStorageAlias Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Creates and add a new ProjectStorageAlias object to this collection.
        /// </summary>
        /// <param name="id">An ObjectId value.</param>
        public ProjectStorageAlias Add(ZalneZa.Common.ObjectId id)
        {
            ProjectStorageAlias dataObject = null;

            if(!IsReadOnly)
            {
                ProjectStorageAlias newObject = Repository.Factory.CreateProjectStorageAlias(id);
                // If the factory returns null or an already valid object, nothing is added and Add
                // returns null instead of throwing.
                if(newObject != null && !newObject.IsValid)
                {
                    newObject.InitNewObject();
                    // Links the new member to this collection's parent before it is added, so
                    // ParentObject must be set.
                    newObject.IDProject = this.ParentObject.Id;
                    AddMemberToCollection(newObject, true);
                    dataObject = newObject;
                }
            }
            else
            {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return dataObject;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored on read-only collections and while a refresh is pending.
            // The id is cast from the notification data at the IdProperty index, and only an
            // object that is not yet valid is initialised and added.
            if(!IsReadOnly && !IsRefreshRequested)
            {
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[Common.Metadata.ObjectProperties.IdProperty.Index];
                ProjectStorageAlias dataObject = Repository.Factory.CreateProjectStorageAlias(id);
                if(dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitObjectData(notification);
                    AddMemberToCollection(dataObject, true);
                }
            }
        }

        /// <summary>
        /// The ProjectStorageAliass view factory.
        /// </summary>
        public ProjectStorageAliassViewFactory ViewFactory
        {
            // Returns a new factory on each read.
            get { return new ProjectStorageAliassViewFactory(this); }
        }

        /// <summary>
        /// Creates a bulk for the collection.
        /// </summary>
        public ProjectStorageAliasBulk CreateBulk()
        {
            // Uses parent index 1 and a lambda that reads ParentObject.Id only when it is invoked,
            // so the parent id is taken at that moment, not when the bulk is created.
            return new ProjectStorageAliasBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Bulk add a collection of ProjectStorageAliasBulkData.
        /// </summary>
        public void AddMany(ProjectStorageAliasBulk bulk)
        {
            if(!IsReadOnly)
            {
                GeneralBulk bulkProcess = Repository.BulkFactory.FromBulkCollection(bulk);
                System.Collections.Generic.List<System.Collections.ArrayList> nameDataList = bulkProcess.Execute(GetObjectType());
                // Rows returned by Execute are filtered with BelongsToCollection, and only those
                // become members, with on-demand data loading.
                CreateMembers(nameDataList.Where(nameData => BelongsToCollection(nameData)), DataLoadingType.OnDemand);
            }
            else
            {
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates a bulk load.
        /// </summary>
        /// <param name="loadingType">The member data loading.</param>
        /// <param name="returnType">The bulk return type.</param>
        /// <returns>An object capable of add data to load and execute the bulk.</returns>
        public IBulkGeneralLoad<ProjectStorageAliass> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.OnDemand, DataReturnType returnType = DataReturnType.AllocateOnly)
        {
            // Builds the general-purpose load factory from this collection's SelectionSettings and
            // the given loading and return types.
            return new ProjectStorageAliassBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk load.
        /// </summary>
        /// <param name="loadingType">The member data loading.</param>
        /// <param name="returnType">The bulk return type.</param>
        /// <returns>An object capable of add data to load and execute the bulk.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.OnDemand, DataReturnType returnType = DataReturnType.AllocateOnly)
        {
            // Builds the same factory type in loading mode, for loading into this collection.
            return new ProjectStorageAliassBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        public sealed class ProjectStorageAliassViewFactory : View.CollectionViewFactory<ProjectStorageAliass, ProjectStorageAlias>
        {
            internal ProjectStorageAliassViewFactory(ProjectStorageAliass collection) : base(collection)
            {
            }

            public ProjectStorageAliass CreateFilteredView(Common.Metadata.Selection.SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                var view = Collection.Repository.Factory.CreateProjectStorageAliass(null, true);
                if(view != null)
                {
                    view.Init(Collection);
                    // The view starts from this collection through Init, then adds the filter's
                    // string form as a custom filter and is marked read-only, so Add and AddMany
                    // on it throw.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }
        }

        private sealed class ProjectStorageAliassBulkLoadFactory : Bulk.BulkLoadFactory, IBulkGeneralLoad<ProjectStorageAliass>
        {
            private readonly ProjectStorageAliass _collection;

            internal ProjectStorageAliassBulkLoadFactory(Bulk.BulkLoadType bulkLoadType, ProjectStorageAliass collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.ProjectStorageAlias, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into this collection through BulkLoadingCollectionAccess; the final
                // argument is false here, while LoadToCollection passes true.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ProjectStorageAlias.PropertiesOwner, false);
            }


            public ProjectStorageAliass LoadToCollection()
            {
                // Builds a fresh collection with no parent, loads into it instead of this one, and
                // returns it.
                var loadedBulkData = Repository.Factory.CreateProjectStorageAliass(null, true);
                LoadBulkData(loadedBulkData.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ProjectStorageAlias.PropertiesOwner, true);
                return loadedBulkData;
            }
        }
    }
}
