/*
 * Provides the collection type for ModelingList objects. It offers a static id lookup that tries
 * the cache before querying, name-based lookups, member creation from loaded rows, adding new
 * lists under the collection's parent object, and filtered read-only views. Both new and loaded
 * members come from Repository.Factory.CreateModelingList and are initialized only when the
 * returned object is not yet valid. An instance that is already valid therefore keeps its data.
 * Name lookups scan the members in order and compare names without regard to case.
 */
#pragma warning disable 219, 162
using System;
using System.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingLists : DataCollectionBase<ModelingList>
    {
        /// <summary>
        /// Returns null for a null or empty id. Otherwise the cache is checked for an object
        /// visible to the repository's current user, with the type check controlled by
        /// checkTypeConsistency. On a miss, a new collection is built with a null parent,
        /// initialized with the id, and asked for its only member. A null collection from the
        /// factory also yields null.
        /// </summary>
        internal static ModelingList GetOrSelect(Repository repository, ObjectId id, 
                                                 bool 
                                                 checkTypeConsistency 
                                                 = true
                                                 )
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelingList result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible<ModelingList>(user, id, out result, checkTypeConsistency: 
                    checkTypeConsistency 
                    ))
                {
                    return result;
                }

                var collection = repository.Factory.CreateModelingLists(null, true);

                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }
        #region Constructor(s)

        protected internal ModelingLists(DataObjectBase parent) : base(parent)
        {
        }

        public sealed class ModelingListsViewFactory :
            ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ModelingLists, ModelingList>
        {
            internal ModelingListsViewFactory(ModelingLists collection) : base(collection)
            {
            }

            /// <summary>
            /// Throws when filter is null. The view is a new collection initialized from this one,
            /// with the filter's string form added as a custom selection filter. It is marked
            /// read-only, so Add on it throws CollectionIsReadOnlyException.
            /// </summary>
            public ModelingLists CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull(nameof(filter), filter);

                var result = Collection.Repository.Factory.CreateModelingLists(null, true);

                if (result != null)
                {
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }

                return result;
            }
        }

        #endregion

        #region Add/Remove/Indexers/Helpers



        /// <summary>
        /// Returns null for an unknown or null name, unless Repository.IndexerThrowsException is
        /// set, in which case MemberDoesNotExistOrIsNotAccessibleException is thrown.
        /// </summary>
        public ModelingList this[string memberName]
        {
            get
            {
                var member = Name(memberName);

                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }

                return member;
            }
        }

        
        /// <summary>
        /// Checks if an item with the specified name exists in this collection.
        /// </summary>
        /// <param name="name">The name of the item to check for.</param>
        /// <returns>Returns <b>true</b>, if the object with the specified name
        /// exists in this collectino.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }
    

        /// <summary>
        /// Attempts to find an item in this collection by its name.
        /// </summary>
        /// <param name="name">The name of the item to search form.</param>
        /// <param name="item">The object instance with the specified name or
        /// <b>null</b>, if the item does not exist.</param>
        /// <returns><b>true</b>, if an item with the specified name exists in
        /// this collection; otherwise <b>false</b>.</returns>
        public bool TryGet(string name, out ModelingList item)
        {
            item = Name(name);

            return item != null;
        }

        /// <summary>
        /// Attempts to find an item in this collection by its name.
        /// </summary>
        /// <param name="name">The name of the item to search form.</param>
        /// <returns>The instance with the specified name or <b>null</b>, if the
        /// item could not be found.</returns>
        public ModelingList TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Compares upper-cased names, so "Colors" matches "COLORS". The first match in enumeration
        /// order wins. Null items and null names are skipped, and a null search name returns null
        /// without scanning.
        /// </summary>
        private ModelingList Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }

            foreach (var item in this)
            {
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }
            return null;
        }
    

        #endregion

        #region Helpers

        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelingList.ObjectType; }
        }

        /// <summary>
        /// The key is built from the row value at IdProperty's index via ToString. The row data is
        /// applied only when the factory's object is not yet valid.
        /// </summary>
        internal override ModelingList CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var key = new ObjectId(data[ModelingList.IdProperty.Index].ToString());
            var result = Repository.Factory.CreateModelingList(key);

            if (result != null && !result.IsValid)
            {
                result.InitObjectData(data, loadingType);
            }

            return result;
        }        
        #endregion

        #region Add

        /// <summary>
        /// Delegates to Add(ObjectId) with a freshly generated id.
        /// </summary>
        public ModelingList Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws when the collection is read-only. Returns null without adding when the factory
        /// gives null or an object that is already valid. Setting IDModelingModel to the parent's
        /// id runs the new object's parent-change handling before the object is added.
        /// </summary>
        public ModelingList Add(ObjectId id)
        {
            ModelingList result = null;
            
            if (!this.IsReadOnly)
            {
                var obj = this.Repository.Factory.CreateModelingList(id);

                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    obj.IDModelingModel = ParentObject.Id;
                    AddMemberToCollection(obj, true);
                    result = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }

            return result;
        }

        internal void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Ignored when the collection is read-only or a refresh is pending. The id is taken
            // from the notification data at IdProperty's index, and an object that is already
            // valid is not added again.
            if (!this.IsReadOnly && !IsRefreshRequested)
            {
                var objectId = (ObjectId)notification.Data[ModelingList.IdProperty.Index];
                var obj = this.Repository.Factory.CreateModelingList(objectId);

                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    this.AddMemberToCollection(obj, true);
                }
            }
        }
        #endregion

        #region Views

        /// <summary>
        /// Returns a new view factory bound to this collection on each read.
        /// </summary>
        public ModelingLists.ModelingListsViewFactory ViewFactory 
        { 
            get 
            { 
                return new ModelingListsViewFactory(this); 
            }
        }
        #endregion
    }
}
