using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Collections.Generic;
using System.Collections;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{ 
    /// <summary>
    /// Collection of <see cref="VisualFrameworkToolBar"/> objects.
    /// </summary>
    public class VisualFrameworkToolBars : DataCollectionBase<VisualFrameworkToolBar>
    {
        /// <summary>
        /// Same lookup order as for item types: a cached visible object first, then a single-id
        /// select. A null or empty id returns null.
        /// </summary>
        internal static VisualFrameworkToolBar GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFrameworkToolBar result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<VisualFrameworkToolBar>(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                VisualFrameworkToolBars coll = repository.Factory.CreateVisualFrameworkToolBars(null, true);
                if (coll != null)
                {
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
        protected internal VisualFrameworkToolBars(DataObjectBase parent) : base(parent)
        { 
        }
 
        #region indexed property accessor overrides
        
        /// <summary>
        /// Gets the member object that was added to the collection with the specified index.
        /// </summary>
        /// <param name="memberName">The key by which the item to get was added to the collection.</param>
        /// <returns>The item that was added to the collection with the specified index.</returns>
        public VisualFrameworkToolBar this[string memberName]
        {
            get
            {
                VisualFrameworkToolBar memberItem = Name(memberName);
                // When the indexer is not set to throw, a missing name gives null, as TryGet does.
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
        public bool TryGet(string name, out VisualFrameworkToolBar item)
        {
           item = Name(name);
           return item != null;
        }
        
        
        /// <summary>
        /// Gets the object that contains the specified value. If the object was not found null is 
        /// returned.
        /// </summary>
        /// <param name="name">The member value of the object to get.</param>
        public VisualFrameworkToolBar TryGet(string name)
        {
            return Name(name);
        }
        
        
        /// <summary>
        /// Matching ignores case because both sides are upper-cased. The first match wins, and null
        /// names never match.
        /// </summary>
        private VisualFrameworkToolBar Name(string membername)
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

        #region access to object descriptor
        /// <summary>
        /// Gets the object descriptor that identifies the type of the items of the collection.
        /// </summary>
        /// <returns>The object descriptor that identifies the type of the items of the collection.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFrameworkToolBar;
        }
        #endregion

        #region create new or use exisiting objects on selecting

        internal override VisualFrameworkToolBar CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            var item = Repository.Factory.CreateVisualFrameworkToolBar(id);
            
            // Init member object if it was not existing already.
            if (item != null && !item.IsValid)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }
        #endregion
        
        #region Add members

        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <returns>New member added.</returns>
        public VisualFrameworkToolBar Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new object to the collection.
        /// </summary>
        /// <remarks>If id is null a new id will be generated.</remarks>
        /// <param name="id">Id of the object to add.</param>
        /// <returns>New member added.</returns>
        public VisualFrameworkToolBar Add(ObjectId id)
        {
            VisualFrameworkToolBar newMemberItem = null;
            // Throws on a read-only collection. Returns null when the factory gives no fresh
            // object for the id.
            if (IsReadOnly == false)
            {
                var item = Repository.Factory.CreateVisualFrameworkToolBar(id);
                if (item != null && !item.IsValid)
                {
                   item.InitNewObject();
                    // The new toolbar is linked to the object that owns this collection, and this
                    // is done before it joins the members.
                    item.IDVisualFramework = ParentObject.Id;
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
            // Notifications are skipped for read-only views and during a pending refresh, and
            // objects that are already valid are not added again.
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                var objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
        
                var item = Repository.Factory.CreateVisualFrameworkToolBar(objectId);
                
                if (item != null && !item.IsValid)
                {
                    item.InitObjectData(notification);
                    AddMemberToCollection(item);
                }
            }
        }
        #endregion

        #region Bulk handling
        
        /// <summary>
        /// Creates the bulk container that is needed to add many items to the collection.
        /// </summary>
        public VisualFrameworkToolBarBulk CreateBulk()
        {
           // The parent id is read through a delegate when the bulk runs, not when it is created,
           // so it always reflects ParentObject at that time.
           return new VisualFrameworkToolBarBulk(1, () =>
               {
                 return ParentObject.Id;
               });
        }
        
        /// <summary>
        /// Adds many new items to the collection.
        /// </summary>
        /// <param name="bulk">Data.</param>
        public void AddMany(VisualFrameworkToolBarBulk bulk)
        {
            if (IsReadOnly == false)
            {
                // The bulk is sent in a single execution, and the rows returned for this object
                // type become members.
                var bulkData = Repository.BulkFactory.FromBulkCollection(bulk);
                
                List<ArrayList> memberData = bulkData.Execute(GetObjectType());
                // Only rows that belong to this collection, as BelongsToCollection decides, become
                // members; any other row is dropped.
                CreateMembers(memberData.Where(BelongsToCollection), DataLoadingType.All);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }
        #endregion
        
        
        #region common collection bulk load handling
    
        /// <summary>
        /// The same factory serves two modes: general loads that fill an existing collection or a
        /// new one, and loads of several collections together.
        /// </summary>
        private sealed class VisualFrameworkToolBarsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkToolBars>
        {
            private readonly VisualFrameworkToolBars _collection;
            
            internal VisualFrameworkToolBarsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkToolBars collection, DataLoadingType loadingType, DataReturnType returnType) 
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkToolBar, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
           
            public override void Load()
            {
                // Load fills this collection itself through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkToolBar.PropertiesOwner); 
            }

            public VisualFrameworkToolBars LoadToCollection()
            {
                // LoadToCollection fills a new collection from the factory and leaves the source
                // collection unchanged.
                VisualFrameworkToolBars result = Repository.Factory.CreateVisualFrameworkToolBars(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkToolBar.PropertiesOwner, true);
                return result;
            }
        }
            
            
        /// <summary>
        /// Creates a bulk container to load the collection with parameters.
        /// </summary>
        /// <param name="loadingType">Whether to load all objects or exact specified items.</param>
        /// <param name="returnType">Whether to return the loaded data.</param>
        public IBulkGeneralLoad<VisualFrameworkToolBars> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Members)
        {
            // The general load works from this collection's current selection settings.
            return new VisualFrameworkToolBarsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates a bulk load container to load multiple collections in one server roundrip.
        /// </summary>
        /// <param name="loadingType">Whether to load all objects or exact specified items.</param>
        /// <param name="returnType">Whether to return the loaded data.</param>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.Members)
        {
            // The loading mode lets several collections be combined into a single server round
            // trip.
            return new VisualFrameworkToolBarsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion
        

        /// <summary>
        /// Contains the factory methods required to create views of this collection.
        /// </summary>
        public sealed class VisualFrameworkToolBarsViewFactory : CollectionViewFactory<VisualFrameworkToolBars, VisualFrameworkToolBar>
        {
            internal VisualFrameworkToolBarsViewFactory(VisualFrameworkToolBars collection)
                : base(collection) { }
            
            /// <summary>
            /// Creates the filtered view.
            /// </summary>
            /// <param name="filter">The filter.</param>
            public VisualFrameworkToolBars CreateFilteredView(SelectionFilter filter)
            {
               ArgumentValidator.IsNotNull("filter", filter);
               var view = Collection.Repository.Factory.CreateVisualFrameworkToolBars(null, true);
               if (view != null)
               {
                  // The view starts from the source collection, then gets the filter text added
                  // and is made read-only, so adding members to it throws.
                  view.Init(Collection);
                  view.SelectionSettings.CustomFilters.Add(filter.ToString());
                  view.IsReadOnly = true;
               }
               return view;
            }
        }

        /// <summary>
        ///  Gets the factory that allows you to create a <see cref="VisualFrameworkToolBarsViewFactory"/>.
        /// </summary>
        public VisualFrameworkToolBarsViewFactory ViewFactory
        {
           get { return new VisualFrameworkToolBarsViewFactory(this); }
        }
    }
}
