using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class to define the behavior of a ModelingHierarchyDefinitionTypes collection
    /// </summary>
    public class ModelingHierarchyDefinitionTypes : DataCollectionBase<ModelingHierarchyDefinitionType>
    {

        #region ModelingHierarchyDefinitionTypes static methods

        /// <summary>
        /// Helper method to get the object with the passed id from the cache. If it is not available in the cache, it will be selected from database.
        /// </summary>
        /// <param name="repository">The repositories instance.</param>
        /// <param name="id">The id of the object instance.</param>
        /// <param name="checkTypeConsistency">True, to treat exceptions when the type of the stored object is not type compatible.</param>
        /// <returns>The specified object instance.</returns>
        /// <exception cref="TypeCheckMissmatchException">The specified object instance is not type consistent with the method type.</exception>
        internal static ModelingHierarchyDefinitionType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingHierarchyDefinitionType objectFromCache;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first, and visibility is checked for the repository user;
                // only on a miss is a one-id collection built to select from the database.
                if (repository.Cache.GetObjectIfVisible(user, id, out objectFromCache, checkTypeConsistency))
                {
                    return objectFromCache;
                }

                var collection = repository.Factory.CreateModelingHierarchyDefinitionTypes(null, true);
                if (!ReferenceEquals(collection, null))
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

        #region Construction

        /// <summary>
        /// Constructor to create a new <see cref="ModelingHierarchyDefinitionTypes"/> collection.
        /// </summary>
        /// <param name="parent">The parent <see cref="DataObjectBase"/> instance.</param>
        protected internal ModelingHierarchyDefinitionTypes(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Indexers

        /// <summary>
        /// Index operator to get a <see cref="ModelingHierarchyDefinitionType"/> object via <paramref name="memberName"/>.
        /// </summary> 
        /// <param name="memberName">The name of the <see cref="ModelingHierarchyDefinitionType"/> object.</param>
        public new ModelingHierarchyDefinitionType this[string memberName]
        {
            get
            {
                var item = Name(memberName);
                // A missing name returns null unless the repository is set to throw from indexers.
                if (ReferenceEquals(item, null) && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }
                return item;
            }
        }

        /// <summary>
        /// Checks if <see cref="ModelingHierarchyDefinitionType"/> with name <paramref name="name"/> exists.
        /// </summary>
        /// <param name="name">The name of the <see cref="ModelingHierarchyDefinitionType"/>.</param>
        public bool ContainsName(string name)
        {
            return !ReferenceEquals(Name(name), null);
        }

        /// <summary>
        /// Tries to get <see cref="ModelingHierarchyDefinitionType"/> with the unique name <paramref name="name"/> from the collection.
        /// </summary>
        /// <param name="name">The name of the <see cref="ModelingHierarchyDefinitionType"/>.</param>
        /// <param name="item">The item of the <see cref="ModelingHierarchyDefinitionType"/>.</param>
        public bool TryGet(string name, out ModelingHierarchyDefinitionType item)
        {
            item = Name(name);
            return !ReferenceEquals(item, null);
        }

        /// <summary>
        /// Tries to get <see cref="ModelingHierarchyDefinitionType"/> with the unique name <paramref name="name"/> from the collection.
        /// </summary>
        /// <param name="name">The name of the <see cref="ModelingHierarchyDefinitionType"/>.</param>
        public new ModelingHierarchyDefinitionType TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Helper method to get the specified <see cref="ModelingHierarchyDefinitionType"/>.
        /// </summary>
        /// <param name="membername">The name of the <see cref="ModelingHierarchyDefinitionType"/>.</param>
        private ModelingHierarchyDefinitionType Name(string membername)
        {
            if (ReferenceEquals(membername, null))
                return null;

            foreach (var item in this)
            {
                // Names are compared by upper-casing both sides, so the match ignores case; the
                // scan is linear and returns the first match, so a duplicate name beyond it is
                // never returned.
                if (item != null && !ReferenceEquals(item.Name, null) && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Index operator to get a <see cref="ModelingHierarchyDefinitionType"/> object via <paramref name="enumKey"/>.
        /// </summary>
        /// <param name="enumKey">EEnum value for getting a <see cref="ModelingHierarchyDefinitionType"/> object.</param>
        public ModelingHierarchyDefinitionType this[EModelingHierarchyDefinitionType enumKey]
        {
            // The enum is turned into its object id and looked up by id, not by name.
            get { return base[enumKey.Id()]; }
        }

        #endregion
        #region Abstract base class implementation

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get
            {
                return ModelingHierarchyDefinitionType.ObjectType;
            }
        }

        internal override ModelingHierarchyDefinitionType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // Each row's id is read from the data array to get the object from the factory; data
            // is loaded only into an object not already valid, so an existing instance keeps its
            // current state.
            var id = new ObjectId(data[IdProperty.Index].ToString());
            ModelingHierarchyDefinitionType newObject = this.Repository.Factory.CreateModelingHierarchyDefinitionType(id);
            if (!ReferenceEquals(newObject, null) && !newObject.IsValid)
            {
                newObject.InitObjectData(data, loadingType);
            }
            return newObject;
        }

        internal override bool IsStandardRefresh
        {
            get { return false; }
        }

        #endregion

        #region Collection Methods

        /// <summary>
        /// Creates a new <see cref="ModelingHierarchyDefinitionType"/> that is bound to this <see cref="ModelingHierarchyDefinitionType"/> collection.
        /// </summary>
        /// <returns>The new created object.</returns>
        public ModelingHierarchyDefinitionType Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="ModelingHierarchyDefinitionType"/> instance that is bound to this
        /// <see cref="ModelingHierarchyDefinitionType"/> collection.
        /// </summary>
        /// <param name="id">The object id to use.</param>
        /// <returns>The new created object.</returns>
        /// <exception cref="Exception">In case the creation of the object was not possible or the creation of the new object is type incompatible.</exception>
        public ModelingHierarchyDefinitionType Add(ObjectId id)
        {
            ModelingHierarchyDefinitionType newObject = null;
            // A read-only collection, such as a filtered view, throws instead of adding; a null
            // result means the factory returned nothing or an already-valid object for that id.
            if (!IsReadOnly)
            {
                var createdObject = this.Repository.Factory.CreateModelingHierarchyDefinitionType(id);
                if (!ReferenceEquals(createdObject, null) && !createdObject.IsValid)
                {
                    createdObject.InitNewObject();
                    AddMemberToCollection(createdObject, true);
                    newObject = createdObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return newObject;
        }

        /// <summary>
        /// Gets called if a bound instance of the object is added by another client.
        /// </summary>
        /// <param name="notification">The notification that indicates that a new instance is created.</param>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while read-only or while a refresh is pending, since the
            // refresh will reload the members.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[IdProperty.Index];
                var newObject = this.Repository.Factory.CreateModelingHierarchyDefinitionType(id);
                if (!ReferenceEquals(newObject, null) && !newObject.IsValid)
                {
                    newObject.InitObjectData(notification);
                    AddMemberToCollection(newObject, true);
                }
            }
        }
        #endregion

        #region Views

        /// <summary>
        /// Property to access the views for the <see cref="ModelingHierarchyDefinitionType"/> collection.
        /// </summary>
        public ModelingHierarchyDefinitionTypesViewFactory ViewFactory
        {
            get { return new ModelingHierarchyDefinitionTypesViewFactory(this); }
        }

        /// <summary>
        /// Nested sealed class to define the view factory for the collection <see cref="ModelingHierarchyDefinitionTypes"/>.
        /// </summary>
        public sealed class ModelingHierarchyDefinitionTypesViewFactory : CollectionViewFactory<ModelingHierarchyDefinitionTypes, ModelingHierarchyDefinitionType>
        {
            #region Construction
            /// <summary>
            /// Constructor that initializes a instance of the factory class. 
            /// </summary>
            /// <param name="collection">The collection which initialize an instance of this class.</param>
            internal ModelingHierarchyDefinitionTypesViewFactory(ModelingHierarchyDefinitionTypes collection)
                : base(collection)
            {
            }

            #endregion

            #region Methods
            /// <summary>
            /// Method creates a view for Collection ModelingHierarchyDefinitionTypes
            /// </summary>
            /// <param name="filter"><see cref="ZalneZa.Repository.Common.SelectionFilter"/> <see cref="ModelingHierarchyDefinitionTypes"/>.</param>
            /// <returns>The view for the collection <see cref="ModelingHierarchyDefinitionTypes"/></returns>
            /// <exception cref="ArgumentNullException">parameter filter is null.</exception>
            /// <exception cref="Exception">In case the creation of the <see cref="ModelingHierarchyDefinitionTypes"/> was not possible or the creation
            /// of the new object <see cref="ModelingHierarchyDefinitionTypes"/> is type incompatible.</exception>
            public ModelingHierarchyDefinitionTypes CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                // The view is a new read-only copy that keeps the source's selection and adds the
                // filter text; the source collection is left as it is.
                ModelingHierarchyDefinitionTypes collection = Collection.Repository.Factory.CreateModelingHierarchyDefinitionTypes(null, true);
                if (collection != null)
                {
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }
                return collection;
            }
            #endregion
        }

        #endregion

    }
}
