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
    /// Typed collection of modeling models; lookups by name scan the members already held, while
    /// GetOrSelect goes to the cache first and then to the repository.
    /// </summary>
    public class ModelingModels : DataCollectionPermissionsBase<ModelingModel>
    {
        /// <summary>
        /// Returns null for a null or empty id, and also when the factory yields no collection;
        /// otherwise a cached visible object wins over a fresh select.
        /// </summary>
        internal static ModelingModel GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingModel instance;
                // Only an object visible to the repository user of this registration counts as a
                // cache hit; a miss falls through to a select by id.
                if (repository.Cache.GetObjectIfVisible(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out instance, checkTypeConsistency))
                    return instance;

                // A parentless collection is built so that Init can restrict it to the single
                // requested id.
                var modelingModels = repository.Factory.CreateModelingModels(null, true);
                if (modelingModels != null)
                {
                    modelingModels.Init(id);
                    return modelingModels.GetOnlyOne();
                }
            }
            return null;
        }


        /// <summary>
        /// Only internal constructor.
        /// </summary>
        protected internal ModelingModels(DataObjectBase parent)
            : base(parent)
        {

        }


        /// <summary>
        /// Gets the instance of <see cref="ModelingModel" /> within current collection
        /// identified by specified name.
        /// </summary>
        ///
        /// <param name="memberName">
        ///     The name of requested member.
        /// </param>
        ///
        /// <returns>
        ///     The instance of <see cref="ModelingModel" /> that has matching name or <c>null</c>
        ///     when no such member exists and <see cref="Repository.IndexerThrowsException" />
        ///     is disabled.
        /// </returns>
        ///
        /// <exception cref="BI.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException">
        ///     The instance of <see cref="BI.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException" /> if no member matching
        ///     the specified name was found and <see cref="Repository.IndexerThrowsException" />
        ///     is enabled.
        /// </exception>
        public ModelingModel this[string memberName]
        {
            get
            {
                // The lookup is case-insensitive, so "Sales" and "SALES" resolve to the same
                // member.
                ModelingModel result = Name(memberName);
                // Without the repository switch, a missing name gives null rather than an
                // exception.
                if (result == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

                return result;
            }
        }


        /// <summary>
        /// Gets whether this collection contains a member with specified name.
        /// </summary>
        ///
        /// <param name="name">
        ///     The searched member name.
        /// </param>
        ///
        /// <returns>
        ///     <c>true</c> if collection contains a member; otherwise <c>false</c>.
        /// </returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }


        /// <summary>
        /// Tries to get the instance of <see cref="ModelingModel" /> within current collection identified by specified name.
        /// </summary>
        /// <param name="name"> The name of requested member. </param>
        /// <param name="item">
        ///     When method returns <c>true</c>, the <paramref name="item" /> contains
        ///     instance of <see cref="ModelingModel" /> that matches the criteria; otherwise
        ///     the value of <paramref name="item" /> is undefined.
        /// </param>
        /// <returns> <c>true</c> if collection has a member with specified name; otherwise <c>false</c>. </returns>
        public bool TryGet(string name, out ModelingModel item)
        {
            item = Name(name);
            return (item != null);
        }


        /// <summary>
        /// Just an alias to the collection's indexer.
        /// </summary>
        /// <param name="name">
        /// The name of member.
        /// </param>
        /// <returns> member with specified name. </returns>
        public ModelingModel TryGet(string name)
        {
            return Name(name);
        }


        /// <summary>
        /// Linear scan in enumeration order; the first case-insensitive match wins, so duplicate
        /// names differing only in case return whichever comes first.
        /// </summary>
        private ModelingModel Name(string membername)
        {
            // A null name never matches, even a member whose name is also null.
            if (membername == null)
                return null;

            foreach (ModelingModel item in this)
            {
                // Members with a null name are skipped so ToUpper is never called on null; both
                // sides use the current culture.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }
            return null;
        }


        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ModelingModel;
        }


        internal override ModelingModel CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read via ToString, so the raw value must have a string form that
            // ObjectId accepts.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ModelingModel member = Repository.Factory.CreateModelingModel(id);

            // The factory may return an instance that is already valid; its data is then left
            // untouched rather than overwritten from this row.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }


        /// <summary>
        /// Creates single instance of <see cref="ModelingModel" /> attached to this collection.
        /// The instance is automatically initialized with unique new identifier.
        /// </summary>
        ///
        /// <returns>
        /// The object of type <see cref="ModelingModel" />.
        /// </returns>
        ///
        /// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        ///     Occurs when collection is read-only.
        /// </exception>
        public ModelingModel Add()
        {
            // Every call produces a fresh identifier, so repeated calls never collide on id.
            return Add(ObjectId.NewId());
        }


        /// <summary>
        /// Creates single instance of <see cref="ModelingModel" /> attached to this collection.
        /// </summary>
        ///
        /// <param name="id">
        /// The ID of object that will be used as identifier for new object.
        /// </param>
        ///
        /// <returns>
        /// The object of type <see cref="ModelingModel" />.
        /// </returns>
        ///
        /// <exception cref="T:ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">
        ///     Occurs when collection is read-only.
        /// </exception>
        public ModelingModel Add(ObjectId id)
        {
            // Stays null when the factory returns nothing or an already valid instance, so callers
            // must handle a null result even on a writable collection.
            ModelingModel insertedMember = null;
            if (!IsReadOnly)
            {

                var member = Repository.Factory.CreateModelingModel(id);

                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The new model is tied to the owning object's id; ParentObject must be set,
                    // so this fails on a parentless collection.
                    member.IDProject = ParentObject.Id;
                    AddMemberToCollection(member, true);
                    insertedMember = member;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return insertedMember;
        }


        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored on read-only views and while a refresh is pending, because
            // the refresh will reload members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ModelingModel child = Repository.Factory.CreateModelingModel(id);

                if (child != null && !child.IsValid)
                {
                    child.InitObjectData(notification);
                    AddMemberToCollection(child, true);
                }
            }
        }


        /// <summary>
        /// Returns factory object that simplifies work with different views of this collection.
        /// </summary>
        ///
        /// <returns>
        /// The factory object owned and maintained by this collection instance.
        /// </returns>
        public ModelingModelsViewFactory ViewFactory
        {
            // A new factory is created on every access; it holds no state of its own beyond the
            // collection.
            get { return new ModelingModelsViewFactory(this); }
        }


        /// <summary>
        /// Creates a Bulk object for creation of multiple objects of specified input.
        /// </summary>
        ///
        /// <returns>
        /// The bulk object.
        /// </returns>
        public ModelingModelBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate, when the bulk runs, not when it
            // is created.
            return new ModelingModelBulk(1, () =>
            {
                return ParentObject.Id;
            });
        }


        /// <summary>
        /// Creates collection of new instances of objects in this collection. Created objects are in default
        /// condition without any modifications.
        /// </summary>
        ///
        /// <param name="bulk">
        /// The Bulk object that specified all required data.
        /// </param>
        public void AddMany(ModelingModelBulk bulk)
        {

            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = generalBulk.Execute(GetObjectType());

                // Only rows that belong to this collection become members; other rows created by
                // the bulk are not added here.
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Full);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }


        /// <summary>
        /// Returns bulk loading factory
        /// </summary>
        ///
        /// <param name="loadingType">
        ///     Kind of object loading, i.e. how much data will be loaded from the repository.
        /// </param>
        /// <param name="returnType">
        ///     Kind of returned data type.
        /// </param>
        ///
        /// <returns>
        ///     The instance of <see cref="IBulkGeneralLoad{ModelingModels}"/> with defined property.
        /// </returns>
        public IBulkGeneralLoad<ModelingModels> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full,
                                                               DataReturnType returnType = DataReturnType.NewCollection)
        {
            // General load and collection loading share one factory class and differ only in the
            // load type passed.
            return new ModelingModelsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Returns bulk loading factory
        /// </summary>
        ///
        /// <param name="loadingType">
        ///     Kind of object loading, i.e. how much data will be loaded from the repository.
        /// </param>
        /// <param name="returnType">
        ///     Kind of returned data type.
        /// </param>
        ///
        /// <returns>
        ///     The instance of <see cref="IBulkCollectionLoad"/> with defined property.
        /// </returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full,
                                                                  DataReturnType returnType = DataReturnType.NewCollection)
        {
            return new ModelingModelsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }


        /// <summary>
        /// This class provides different view of ModelingModel collections.
        /// </summary>
        public sealed class ModelingModelsViewFactory : CollectionViewFactory<ModelingModels, ModelingModel>
        {
            internal ModelingModelsViewFactory(ModelingModels collection)
                : base(collection)
            {

            }

            /// <summary>
            /// Creates a filtered view on this collection containing only those objects that matches specified filter.
            /// </summary>
            ///
            /// <param name="filter">
            /// The filter specification.
            /// </param>
            ///
            /// <returns>
            /// The filtered view of collection.
            /// </returns>
            public ModelingModels CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is a separate parentless collection, so changes to it never alter the
                // source collection's members.
                var collection = Collection.Repository.Factory.CreateModelingModels(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);
                    // The filter is stored in its string form and added to the selection settings
                    // copied from the source.
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    collection.IsReadOnly = true;
                }

                return collection;
            }
        }


        private sealed class ModelingModelsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ModelingModels>
        {
            private readonly ModelingModels _collection;


            internal ModelingModelsBulkLoadFactory(BulkLoadType bulkLoadType,
                                                  ModelingModels collection,
                                                  DataLoadingType loadingType,
                                                  DataReturnType returnType)
                : base(bulkLoadType,
                       collection.Repository,
                       ObjectDescriptors.ModelingModel,
                       collection.SelectionSettings,
                       loadingType,
                       returnType)
            {
                _collection = collection;
            }


            public override void Load()
            {
                // Load fills the owning collection itself.
                LoadBulkData(_collection.BulkLoadingCollectionAccess,
                             ObjectDescriptors.ModelingModel.PropertiesOwner,
                             false);
            }


            public ModelingModels LoadToCollection()
            {
                var collection = Repository.Factory.CreateModelingModels(null, true);

                // LoadToCollection fills a new parentless collection instead of the owning one.
                LoadBulkData(collection.BulkLoadingCollectionAccess,
                             ObjectDescriptors.ModelingModel.PropertiesOwner,
                             true);
                return collection;
            }
        }
    }
}
