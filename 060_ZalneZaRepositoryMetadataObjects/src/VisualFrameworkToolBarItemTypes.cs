using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Collections;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{ 
    /// <summary>
    /// Collection of <see cref="VisualFrameworkToolBarItemType"/> objects.
    /// </summary>
    public class VisualFrameworkToolBarItemTypes : DataCollectionBase<VisualFrameworkToolBarItemType>
    {
        /// <summary>
        /// The cache is checked first; the repository is only queried when the object is not
        /// already visible to the current user.
        /// </summary>
        internal static VisualFrameworkToolBarItemType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the repository.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFrameworkToolBarItemType result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<VisualFrameworkToolBarItemType>(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                VisualFrameworkToolBarItemTypes coll = repository.Factory.CreateVisualFrameworkToolBarItemTypes(null, true);
                if (coll != null)
                {
                    // The temporary collection is restricted to this single id, so GetOnlyOne
                    // returns that object or nothing.
                    coll.Init(id);
                    return coll.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        protected internal VisualFrameworkToolBarItemTypes(DataObjectBase parent) : base(parent)
        { 
        }
 
        #region indexed property accessor overrides
        
        /// <summary>
        /// Gets the member object that was added to the collection with the specified index.
        /// </summary>
        /// <param name="memberName">The key by which the item to get was added to the collection.</param>
        /// <returns>The item that was added to the collection with the specified index.</returns>
        public VisualFrameworkToolBarItemType this[string memberName]
        {
            get
            {
                VisualFrameworkToolBarItemType memberItem = Name(memberName);
                // A missing name returns null unless the repository is set to make indexers throw.
                if (memberItem == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return memberItem;
            }
        }
        
        
        /// <summary>
        /// Determines whether the collection contains an object that contains the specified value.
        /// </summary>
        /// <param name="name">The member value of the object you are searching for.</param>
        /// <returns>True if the object was found; otherwise false.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }
        
        /// <summary>
        /// Gets the object that contains the specified value.
        /// </summary>
        /// <param name="name">The member value of the object to get.</param>
        /// <param name="item">When this method returns the member with the specified
        /// value if it is found in the collection; otherwise null.</param>
        /// <returns>True if the member was found; otherwise false.</returns>
        public bool TryGet(string name, out VisualFrameworkToolBarItemType item)
        {
           item = Name(name);
           return item != null;
        }
        
        
        /// <summary>
        /// Gets the object that contains the specified value. If the object was not found null is 
        /// returned.
        /// </summary>
        /// <param name="name">The member value of the object to get.</param>
        public VisualFrameworkToolBarItemType TryGet(string name)
        {
            return Name(name);
        }
        
        
        /// <summary>
        /// The search is linear and ignores case by comparing upper-cased strings. When several
        /// items share a name, the first one found wins. A null name, or an item whose Name is
        /// null, never matches.
        /// </summary>
        private VisualFrameworkToolBarItemType Name(string membername)
        {
            if (membername == null)
                return null;
        
            foreach (var item in this)
            {
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// The enum key is turned into a name with Id() and passed to the string indexer, so it
        /// follows the same missing-member rule.
        /// </summary>
        public VisualFrameworkToolBarItemType this[EVisualFrameworkToolBarItemType enumKey]
        {
            get { return this[enumKey.Id()]; }
        }
        
        #region access to object descriptor
        /// <summary>
        /// Gets the object descriptor that identifies the type of the items of the collection.
        /// </summary>
        /// <returns>The object descriptor that identifies the type of the items of the collection.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFrameworkToolBarItemType;
        }
        #endregion

        #region create new or use exisiting objects on selecting

        internal override VisualFrameworkToolBarItemType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the text of the Id slot in the loaded row.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            var item = Repository.Factory.CreateVisualFrameworkToolBarItemType(id);
            
            // Init member object if it was not existing already.
            if (item != null && !item.IsValid)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }
        #endregion
        
        /// <summary>
        /// A false value here means this collection does not use the standard refresh.
        /// </summary>
        internal override bool IsStandardRefresh
        {
            get { return false; }
        }
        
        #region Add members

        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <returns>New member added.</returns>
        public VisualFrameworkToolBarItemType Add()
        {
            // Each call creates a fresh id, so repeated calls add separate members.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <remarks>If id is null a new id will be generated.</remarks>
        /// <param name="id">Id of the object to add.</param>
        /// <returns>New member added.</returns>
        public VisualFrameworkToolBarItemType Add(ObjectId id)
        {
            VisualFrameworkToolBarItemType newMemberItem = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (IsReadOnly == false)
            {
                var item = Repository.Factory.CreateVisualFrameworkToolBarItemType(id);
                // If the factory returns null or an object that is already valid for this id,
                // nothing is added and the method returns null.
                if (item != null && !item.IsValid)
                {
                   item.InitNewObject();
                    AddMemberToCollection(item);
                   newMemberItem = item;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return newMemberItem;
        }

        /// <summary>
        /// Called when a object is added on the server. Creates a new member.
        /// </summary>
        /// <param name="notification">New member notification.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Server inserts are ignored in read-only views and while a refresh is pending; the
            // refresh is expected to bring the member in.
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                var objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        
                var item = Repository.Factory.CreateVisualFrameworkToolBarItemType(objectId);
                
                // An object that is already valid is not added a second time, so a repeated
                // notification does not create a duplicate.
                if (item != null && !item.IsValid)
                {
                    item.InitObjectData(notification);
                    AddMemberToCollection(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// Contains the factory methods required to create views of this collection.
        /// </summary>
        public sealed class VisualFrameworkToolBarItemTypesViewFactory : CollectionViewFactory<VisualFrameworkToolBarItemTypes, VisualFrameworkToolBarItemType>
        {
            internal VisualFrameworkToolBarItemTypesViewFactory(VisualFrameworkToolBarItemTypes collection)
                : base(collection) { }
            
            /// <summary>
            /// Creates the filtered view.
            /// </summary>
            /// <param name="filter">The filter.</param>
            public VisualFrameworkToolBarItemTypes CreateFilteredView(SelectionFilter filter)
            {
               // The filter is stored as its string form in the custom filters, so it must not be
               // null.
               ArgumentValidator.IsNotNull("filter", filter);
               var view = Collection.Repository.Factory.CreateVisualFrameworkToolBarItemTypes(null, true);
               if (view != null)
               {
                  // The view copies its setup from the source collection and then adds the filter.
                  // It is marked read-only, so Add on the view throws.
                  view.Init(Collection);
                  view.SelectionSettings.CustomFilters.Add(filter.ToString());
                  view.IsReadOnly = true;
               }
               return view;
            }
        }

        /// <summary>
        ///  Gets the factory that allows you to create a <see cref="VisualFrameworkToolBarItemTypesViewFactory"/>.
        /// </summary>
        public VisualFrameworkToolBarItemTypesViewFactory ViewFactory
        {
           // A new factory is created on every access. It holds only a reference to this
           // collection.
           get { return new VisualFrameworkToolBarItemTypesViewFactory(this); }
        }
    }
}
