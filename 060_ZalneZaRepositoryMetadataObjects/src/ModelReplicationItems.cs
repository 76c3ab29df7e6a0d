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
    /// Represents a collection of <see cref="ModelReplicationItem">ModelReplicationItems</see>.
    /// </summary>
    /// <remarks>When a <see cref="ModelReplicationItems">ModelReplicationItems</see> collection is found in the <see cref="CacheManager"/>, 
    /// the cached instance of this object is returned instead of a new instance.</remarks>
    public class ModelReplicationItems : DataCollectionBase<ModelReplicationItem>
    {
        /// <summary>
        /// Resolves one item by id, trying the cache first and then a selection scoped to that
        /// single id. It returns null for a null or empty id, or when the factory yields no
        /// collection.
        /// </summary>
        internal static ModelReplicationItem GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelReplicationItem cachedObject;
                UserDescriptor repositoryUser = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // A cached object is used only if it is visible to the repository user of this
                // registration.
                if (repository.Cache.GetObjectIfVisible<ModelReplicationItem>(repositoryUser, id, out cachedObject, checkTypeConsistency))
                    return  cachedObject;

                var otherCachedObject = repository.Factory.CreateModelReplicationItems();
                if (otherCachedObject != null)
                {
                    otherCachedObject.Init(id);
                    // The collection is narrowed to this id, so GetOnlyOne yields that item or
                    // nothing.
                    return otherCachedObject.GetOnlyOne();
                }
            }

            return null;
        }

        /// <summary>
        /// Initialize a new <see cref="ModelReplicationItems"/>.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        protected internal ModelReplicationItems(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Public Methods and Operators

        /// <summary>
        /// Gets the <see cref="ModelReplicationItem"/> with the specified name.
        /// </summary>
        /// <param name="memberName">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        /// <value>
        /// The <see cref="ModelReplicationItem"/>.
        /// </value>
        public ModelReplicationItem this[string memberName]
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
        /// Try to retrieve an <see cref="ModelReplicationItem"/> by its name.
        /// </summary>
        /// <param name="name">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        /// <param name="item">Retrieved <see cref="ModelReplicationItem"/></param>
        /// <returns><c>true</c> if there's an object with the specified name, otherwise <c>false</c></returns>
        public bool TryGet(string name, out ModelReplicationItem item)
        {
            // item is null whenever the method returns false.
            item = Name(name);
            return (item != null);
        }

        ///<summary>
        /// Try to retrieve an <see cref="ModelReplicationItem"/> by its name.
        ///</summary>
        /// <param name="name">Name of the <see cref="Core.IMetaDataObject"/>.</param>
        ///<returns></returns>
        public ModelReplicationItem TryGet(string name)
        {
            return Name(name);
        }

        #endregion

        /// <summary>
        /// Linear, case-insensitive name search where the first match wins. For example, "sales"
        /// finds a member named "SALES". A null name returns null, and members with a null Name are
        /// skipped.
        /// </summary>
        private ModelReplicationItem Name(string membername)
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

        #endregion Enumerated Indexers

        #region Internal Methods

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelReplicationItem.ObjectType; }
        }

        /// <summary>
        /// Builds a member from one raw data row. An instance that is already valid is returned
        /// without reloading.
        /// </summary>
        internal override ModelReplicationItem CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var memberId = new ObjectId(data[IdProperty.Index].ToString());

            var modelReplicationItem = Repository.Factory.CreateModelReplicationItem(memberId);

            if (modelReplicationItem != null && !modelReplicationItem.IsValid)
                modelReplicationItem.InitObjectData(data, loadingType);

            return modelReplicationItem;
         }

        /// <summary>
        /// Adds an item from an insert notification unless the collection is read-only or waiting
        /// for a refresh.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var memberId = (ObjectId)notification.Data[IdProperty.Index];

                var modelReplicationItem = Repository.Factory.CreateModelReplicationItem(memberId);

                // An already valid instance is skipped, so the same object is not added twice.
                if (modelReplicationItem != null && !modelReplicationItem.IsValid)
                {
                    modelReplicationItem.InitObjectData(notification);
                    AddMemberToCollection(modelReplicationItem, true);
                }
            }
        }


        #endregion Internal Methods

        #region Public Properties

        #region Factory

        /// <summary> 
        /// Add a new <see cref="ModelReplicationItem"/> to the current collection. 
        /// </summary> 
        /// <returns>The <see cref="ModelReplicationItem"/> that is created.</returns> 
        /// <exception cref="CollectionIsReadOnlyException">Adding a new <see cref="ModelReplicationItem"/> is not allowed when the <see cref="ModelReplicationItems"/> collection is readonly.</exception> 
        public ModelReplicationItem Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary> 
        /// Add a new <see cref="ModelReplicationItem"/> to the current collection. 
        /// </summary> 
        /// <param name="id">The identifier.</param> 
        /// <returns>The <see cref="ModelReplicationItem"/> that is created.</returns>
        /// <exception cref="CollectionIsReadOnlyException">Adding a new <see cref="ModelReplicationItem"/> is not allowed when the <see cref="ModelReplicationItems"/> collection is readonly.</exception>
        public ModelReplicationItem Add(ObjectId id)
        {
            ModelReplicationItem item = null;

            // Checked before the factory is called, so nothing is created for a read-only
            // collection.
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);

            var newItem = Repository.Factory.CreateModelReplicationItem(id);

            // Add returns null when the factory gives null or an object that is already valid.
            if (newItem != null && !newItem.IsValid)
            {
                newItem.InitNewObject();

                // set required parent so the object is correctly initalized in the collection.
                newItem.IDModelReplication = ParentObject.Id;

                // The parent replication id is set before the item is added, so membership checks
                // see the right owner.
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
        public ModelReplicationItemsViewFactory ViewFactory
        {
            get { return new ModelReplicationItemsViewFactory(this); }
        }

        /// <summary>
        /// The factory for creating List Views on this DataCollection.
        /// </summary>
        public sealed class ModelReplicationItemsViewFactory : CollectionViewFactory<ModelReplicationItems, ModelReplicationItem>
        {
            internal ModelReplicationItemsViewFactory(ModelReplicationItems collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Creates a new readonly view on the collection based on the specified filter.
            /// </summary>
            /// <param name="filter">The filter.</param>
            /// <returns>The filtered list of <see cref="ModelReplicationItems"/>.</returns>
            public ModelReplicationItems CreateFilteredView(SelectionFilter filter)
            {
                // Throws for a null filter.
                ArgumentValidator.IsNotNull("filter", filter);

                var newList = Collection.Repository.Factory.CreateModelReplicationItems();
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
