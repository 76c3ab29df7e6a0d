using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ModelReplicationItemType">ModelReplicationItemTypes</see>.
    /// </summary>
    /// <remarks>When a <see cref="ModelReplicationItemTypes">ModelReplicationItemTypes</see> collection is found in the <see cref="CacheManager"/>, 
    /// the cached instance of this object is returned instead of a new instance.</remarks>
    public class ModelReplicationItemTypes : DataCollectionBase<ModelReplicationItemType>
    {
        /// <summary>
        /// Resolves one item type by id, trying the cache first and then a selection of that one
        /// id. It returns null for a null or empty id, or when the factory yields no collection.
        /// </summary>
        internal static ModelReplicationItemType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelReplicationItemType cachedObject;
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object is used only if it is visible to the repository user of this
                // registration.
                if (repository.Cache.GetObjectIfVisible<ModelReplicationItemType>(repositoryUser, id, out cachedObject, checkTypeConsistency))
                    return  cachedObject;

                var otherCachedObject = repository.Factory.CreateModelReplicationItemTypes();
                if (otherCachedObject != null)
                {
                    otherCachedObject.Init(id);
                    // The collection is narrowed to this id, so GetOnlyOne yields that type or
                    // nothing.
                    return otherCachedObject.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Initialize a new <see cref="ModelReplicationItemTypes"/>.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        protected internal ModelReplicationItemTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Public Methods and Operators

        /// <summary>
        /// Gets the <see cref="ModelReplicationItemType"/> with the specified name.
        /// </summary>
        /// <param name="memberName">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        /// <value>
        /// The <see cref="ModelReplicationItemType"/>.
        /// </value>
        public ModelReplicationItemType this[string memberName]
        {
            get
            {
                // When nothing matches, this throws only if Repository.IndexerThrowsException is
                // set; otherwise it returns null.
                var member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);

                return member;
            }
        }

        /// <summary>
        /// Check the current Collection to see if it contains an object with the specified Name.
        /// </summary>
        /// <param name="name">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        /// <returns><c>true</c> if there's an object with the specified name, otherwise <c>false</c></returns>
        public bool ContainsName(string name)
        {
            // Uses the same case-insensitive match as the indexer, but never throws.
            return Name(name) != null;
        }

        /// <summary>
        /// Try to retrieve an <see cref="ModelReplicationItemType"/> by its name.
        /// </summary>
        /// <param name="name">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        /// <param name="item">Retrieved <see cref="ModelReplicationItemType"/></param>
        /// <returns><c>true</c> if there's an object with the specified name, otherwise <c>false</c></returns>
        public bool TryGet(string name, out ModelReplicationItemType item)
        {
            // item is null whenever the method returns false.
            item = Name(name);
            return (item != null);
        }

        ///<summary>
        /// Try to retrieve an <see cref="ModelReplicationItemType"/> by its name.
        ///</summary>
        /// <param name="name">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        ///<returns></returns>
        public ModelReplicationItemType TryGet(string name)
        {
            return Name(name);
        }

        #endregion

        /// <summary>
        /// Linear, case-insensitive name search where the first match wins. For example, "Cube"
        /// matches "CUBE". A null name returns null, and members with a null Name are skipped.
        /// </summary>
        private ModelReplicationItemType Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (var dataObjectBase in this)
            {
                var member = dataObjectBase;
                // ToUpper uses the current culture, so matching can depend on the thread culture.
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            }

            return null;

        }


        #region Enumerated Indexers

        /// <summary>
        /// Gets the <see cref="ModelReplicationItemType"/> with the specified enumerated item.
        /// </summary>
        /// <param name="enumKey">The enumerated item key. (EModelReplicationItemType)</param>
        /// <value>
        /// The <see cref="ModelReplicationItemType"/>.
        /// </value>
        public ModelReplicationItemType this[EModelReplicationItemType enumKey]
        {
            // Routes through the indexer that takes the type of enumKey.Id(), so it has that
            // indexer's behaviour for a missing member.
            get { return this[enumKey.Id()]; }
        }

        #endregion Enumerated Indexers

        #region Internal Methods

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelReplicationItemType.ObjectType; }
        }

        /// <summary>
        /// Builds a member from one raw data row. An instance that is already valid is returned
        /// without reloading.
        /// </summary>
        internal override ModelReplicationItemType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var memberId = new ObjectId(data[IdProperty.Index].ToString());

            var modelReplicationItemType = Repository.Factory.CreateModelReplicationItemType(memberId);

            if (modelReplicationItemType != null && !modelReplicationItemType.IsValid)
                modelReplicationItemType.InitObjectData(data, loadingType);

            return modelReplicationItemType;
         }

        /// <summary>
        /// Adds a type from an insert notification unless the collection is read-only or waiting
        /// for a refresh.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var memberId = (ObjectId)notification.Data[IdProperty.Index];

                var modelReplicationItemType = Repository.Factory.CreateModelReplicationItemType(memberId);

                // An already valid instance is skipped, so the same object is not added twice.
                if (modelReplicationItemType != null && !modelReplicationItemType.IsValid)
                {
                    modelReplicationItemType.InitObjectData(notification);
                    AddMemberToCollection(modelReplicationItemType, true);
                }
            }
        }
        #endregion Internal Methods

        #region Internal Properties

        /// <summary>
        /// Opts this collection out of the standard refresh handling in the base class.
        /// </summary>
        internal override bool IsStandardRefresh
        {
            get { return false; }
        }

        #endregion Internal Properties

        #region Public Properties

        #region Factory

        /// <summary> 
        /// Add a new <see cref="ModelReplicationItemType"/> to the current collection. 
        /// </summary> 
        /// <returns>The <see cref="ModelReplicationItemType"/> that is created.</returns> 
        /// <exception cref="CollectionIsReadOnlyException">Adding a new <see cref="ModelReplicationItemType"/> is not allowed when the <see cref="ModelReplicationItemTypes"/> collection is readonly.</exception> 
        public ModelReplicationItemType Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary> 
        /// Add a new <see cref="ModelReplicationItemType"/> to the current collection. 
        /// </summary> 
        /// <param name="id">The identifier.</param> 
        /// <returns>The <see cref="ModelReplicationItemType"/> that is created.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Adding a new <see cref="ModelReplicationItemType"/> is not allowed when the <see cref="ModelReplicationItemTypes"/> collection is readonly.</exception>
        public ModelReplicationItemType Add(ObjectId id)
        {
            ModelReplicationItemType item = null;

            // Checked before the factory is called, so nothing is created for a read-only
            // collection.
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);

            var newItem = Repository.Factory.CreateModelReplicationItemType(id);

            // Add returns null when the factory gives null or an object that is already valid.
            if (newItem != null && !newItem.IsValid)
            {
                newItem.InitNewObject();

                // No parent id is assigned, since item types have no required parent.
                AddMemberToCollection(newItem, true);
                item = newItem;
            }

            return item;
        }

        #endregion Factory

        #region ViewFactory

        /// <summary>
        /// Gets the view factory.
        /// </summary>
        public ModelReplicationItemTypesViewFactory ViewFactory
        {
            get { return new ModelReplicationItemTypesViewFactory(this); }
        }

        /// <summary>
        /// The factory for creating List Views on this DataCollection.
        /// </summary>
        public sealed class ModelReplicationItemTypesViewFactory : CollectionViewFactory<ModelReplicationItemTypes, ModelReplicationItemType>
        {
            internal ModelReplicationItemTypesViewFactory(ModelReplicationItemTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new readonly view on the collection based on the specified filter.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>The filtered list of <see cref="ModelReplicationItemTypes"/>.</returns>
            public ModelReplicationItemTypes CreateFilteredView(SelectionFilter filter)
            {
                // Throws for a null filter.
                ArgumentValidator.IsNotNull("filter", filter);

                var newList = Collection.Repository.Factory.CreateModelReplicationItemTypes();
                if (newList != null)
                {
                    // The filter is added before the view is marked read-only. Adding to the view
                    // afterwards throws.
                    newList.Init(Collection);
                    newList.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newList.IsReadOnly = true;
                }

                return newList;
            }
        }

        #endregion ViewFactory

        #endregion Public Properties
    }
}
