using System.Collections;
using System.Collections.Generic;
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
    /// Collection of shared string values that belong to one ProjectSharedString, with at most one
    /// value looked up per project language.
    /// </summary>
    public class ProjectSharedStringValues : DataCollectionBase<ProjectSharedStringValue>
    {
        /// <summary>
        /// Gets item by its culture.
        /// </summary>
        /// <param name="culture">ProjectLanguage culture.</param>
        /// <returns>ProjectSharedStringValue object or null.</returns>
        public ProjectSharedStringValue TryGet(string culture)
        {
            // An empty or null culture is rejected here rather than treated as "not found", so
            // callers get an exception instead of null.
            ArgumentValidator.IsNotNullOrEmpty("culture", culture);

            // The culture can only be resolved through the parent's project languages; without a
            // ProjectSharedString parent the lookup returns null.
            var parent = ParentObject as ProjectSharedString;

            if (parent == null)
                return null;

            // Culture comparison is ordinal and case-sensitive, so "en-US" and "en-us" are
            // different languages here.
            var language = parent.Project.ProjectLanguages.FirstOrDefault(lang => lang.Culture == culture);

            if (language == null)
                return null;

            return TryGet(language);
        }

        /// <summary>
        /// Retrievs the object identified by the given ID from this collection. By default, an exception is thrown if no item is found.
        /// Behavior can be customized through the <see cref="DataCollectionBase{T}.IndexerThrowsException"/> property.
        /// </summary>
        /// <param name="culture">ProjectLanguage culture.</param>
        public ProjectSharedStringValue this[string culture]
        {
            get
            {
                // Both null paths of TryGet (no parent, unknown culture, no value for the
                // language) end up in the same not-found handling below.
                ProjectSharedStringValue member = TryGet(culture);

                if (member == null)
                {
                    // Whether a miss throws or returns null depends on the repository setting, so
                    // callers of the indexer must handle both outcomes.
                    if (Repository.IndexerThrowsException)
                        throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), ProjectSharedStringValue.ObjectType, culture);
                    else
                        return null;
                }
                return member;
            }
        }

        /// <summary>
        /// Retrievs the object identified by the given ID from this collection. By default, an exception is thrown if no item is found.
        /// Behavior can be customized through the <see cref="DataCollectionBase{T}.IndexerThrowsException"/> property.
        /// </summary>
        /// <param name="language">ProjectLanguages language.</param>
        public ProjectSharedStringValue this[ProjectLanguage language]
        {
            get
            {
                ProjectSharedStringValue member = TryGet(language);

                // Unlike the culture indexer, a null language is rejected by TryGet before this
                // check, so the exception here only covers a missing value.
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), GetObjectType(), language.Culture);

                return member;
            }
        }

        /// <summary>
        /// Tries to retrieve a ProjectSharedStringValue object from the collection based on a given unique LanguageId value.
        /// Return null if object is not found.
        /// </summary>
        /// <param name="language">ProjectLanguage object.</param>
        /// <returns>ProjectSharedStringValue object if found; otherwise null.</returns>
        public ProjectSharedStringValue TryGet(ProjectLanguage language)
        {
            ArgumentValidator.IsNotNull("language", language);

            // Matching is by language ID; if two values share a language, the first one in
            // collection order wins.
            return this.FirstOrDefault(value => value.ProjectLanguageID == language.Id);
        }

        /// <summary>
        /// Gets ProjectSharedStringValue member either from a cache or from server.
        /// </summary>
        /// <returns>ProjectSharedStringValue object or null.</returns>
        internal static ProjectSharedStringValue GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the server and yields null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectSharedStringValue foundMember;

                var currentUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is consulted per user, so an object cached but hidden from the current
                // user falls through to a server select.
                if (repository.Cache.GetObjectIfVisible(currentUser, id, out foundMember, checkTypeConsistency))
                    return foundMember;

                var collection = repository.Factory.CreateProjectSharedStringValues(null, true);

                if (collection != null)
                {
                     // The new collection is restricted to the single id before GetOnlyOne runs
                     // the select.
                     collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ProjectSharedStringValues(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ProjectSharedStringValue;
        }

        /// <summary>
        /// Creates a member based on the received data.
        /// </summary>
        /// <param name="data">Data received from the database server.</param>
        /// <param name="loadingType">Data loading type.</param>
        /// <returns>ProjectSharedStringValue member.</returns>
        internal override ProjectSharedStringValue CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read as text and parsed, so the raw data must hold a value whose
            // string form is a valid ObjectId.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            var member = this.Repository.Factory.CreateProjectSharedStringValue(id);

            // The factory may hand back an instance that is already valid, for example one shared
            // through the cache; its data is then left untouched.
            if (member != null && !member.IsValid)
                member.InitObjectData(data, loadingType);

            return member;
        }

        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <returns>A new object.</returns>
        public ProjectSharedStringValue Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <param name="id">Object id.</param>
        /// <returns>A new object.</returns>
        public ProjectSharedStringValue Add(ObjectId id)
        {
            // Stays null when the factory returns an instance that is already valid, so callers
            // must expect null for an id that is already loaded.
            ProjectSharedStringValue member = null;

            if (!IsReadOnly)
            {
                member = this.Repository.Factory.CreateProjectSharedStringValue(id);

                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // The owning shared string is set from the parent before the member is added,
                    // so a new value always points at this collection's parent.
                    member.IDProjectSharedString = ParentObject.Id;
                    AddMemberToCollection(member, true);
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());

            return member;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Server inserts are ignored for read-only views and while a refresh is pending, since
            // the refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Unlike CreateMember, the notification already carries the id as an ObjectId, so
                // it is cast instead of parsed.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = this.Repository.Factory.CreateProjectSharedStringValue(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>
        /// Gets object responsible for creating filtered collections.
        /// </summary>
        public ProjectSharedStringValuesViewFactory ViewFactory
        {
            // A new factory is created on every access; it holds no state of its own apart from
            // this collection.
            get { return new ProjectSharedStringValuesViewFactory(this); }
        }

        /// <summary>
        /// Creates bulk object for subsequent multiple adding of object to collection.
        /// </summary>
        /// <returns>ProjectSharedStringValueBulk object.</returns>
        public ProjectSharedStringValueBulk CreateBulk()
        {
            // The parent id is supplied lazily, so it is read when the bulk runs rather than when
            // it is created.
            return new ProjectSharedStringValueBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds objects to collection in bulk.
        /// </summary>
        /// <param name="bulk">Bulk object.</param>
        public void AddMany(ProjectSharedStringValueBulk bulk)
        {
            if (!IsReadOnly)
            {
                var innerBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> createdData = innerBulk.Execute(GetObjectType());
                // The bulk may return rows for other parents; only the rows that belong here
                // become members, and they are always fully loaded.
                CreateMembers(createdData.Where(BelongsToCollection), DataLoadingType.FullLoading);
            }
            else
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
        }

        /// <summary>
        /// Creates bulk load object for preloading objects with related members.
        /// </summary>
        /// <param name="loadingType">Loading type.</param>
        /// <param name="returnType">Data return type.</param>
        /// <returns>Bulk load objects factory.</returns>
        /// <remarks>
        /// Bulk load object is either Bulk Load (returns collection) or Bulk Load Set (does not return collection).
        /// Interacting with bulk load objects is fully compatible with interacting with collections i.e. all view factory methods are available.
        /// </remarks>
        public IBulkGeneralLoad<ProjectSharedStringValues> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.FullLoading, DataReturnType returnType = DataReturnType.FlatData)
        {
            return new ProjectSharedStringValuesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates bulk load object for use in Load methods of collections.
        /// </summary>
        /// <param name="loadingType">Loading type.</param>
        /// <param name="returnType">Data return type.</param>
        /// <returns>Bulk load objects factory.</returns>
        /// <remarks>Bulk load object is either Bulk Load (returns collection) or Bulk Load Set (does not return collection).</remarks>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.FullLoading, DataReturnType returnType = DataReturnType.FlatData)
        {
            return new ProjectSharedStringValuesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Represents factory object responsible for creating collections of ProjectSharedStringValue objects.
        /// </summary>
        public sealed class ProjectSharedStringValuesViewFactory : CollectionViewFactory<ProjectSharedStringValues, ProjectSharedStringValue>
        {
            internal ProjectSharedStringValuesViewFactory(ProjectSharedStringValues collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates collection of objects defined by this filter.
            /// </summary>
            /// <param name="filter">SelectionFilter.</param>
            /// <returns>Collection ProjectSharedStringValues.</returns>
            /// <remarks>Method does not retrieve data from database.</remarks>
            public ProjectSharedStringValues CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateProjectSharedStringValues(null, true);

                if (collection != null)
                {
                    collection.Init(Collection);
                    // The filtered view inherits this collection's selection and adds the filter
                    // text to it; it is read-only so Add cannot be used on a partial view.
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }
                return collection;
            }
        }

        private sealed class ProjectSharedStringValuesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectSharedStringValues>
        {
            private readonly ProjectSharedStringValues _collection;

            internal ProjectSharedStringValuesBulkLoadFactory(BulkLoadType bulkLoadType, ProjectSharedStringValues collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ProjectSharedStringValue, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Executes load query without returning collection. Upon completion of this method collection can be accessed in view factory.
            /// </summary>
            public override void Load()
            {
                // Load fills the source collection's bulk access without returning it;
                // LoadToCollection below fills a fresh collection instead.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectSharedStringValue.PropertiesOwner, false);
            }

            /// <summary>
            /// Executes load query filling collection this bulk load object was created from and returning this collection.
            /// </summary>
            /// <returns>ProjectSharedStringValues collection.</returns>
            public ProjectSharedStringValues LoadToCollection()
            {
                ProjectSharedStringValues collection = this.Repository.Factory.CreateProjectSharedStringValues(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ProjectSharedStringValue.PropertiesOwner, true);
                return collection;
            }
        }
    }
}
