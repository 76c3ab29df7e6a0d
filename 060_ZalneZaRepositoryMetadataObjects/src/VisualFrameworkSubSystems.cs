/*
 * Holds a collection of subsystem objects and the entry points that fill it. Single objects are
 * found by id through the visibility-checked cache, falling back to a one-id query. Members are
 * found by name through a case-insensitive linear scan. New members are wired to the parent
 * collection's owner, either a visual framework or another subsystem. Rows from queries, insert
 * notifications and bulk operations all become members through factory instances, and an instance
 * that is already valid is never re-initialised. Filtered views and bulk loads work on new
 * standalone collections built through the factory with a null parent.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Concurrent;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Metadata.Generated;
using PostSharp.Patterns.Recording;

namespace ZalneZa.Repository.Metadata.Objects
{
    [Recordable]
    [CollectionDataContract()]
    public class VisualFrameworkSubSystems: DataCollectionBase<VisualFrameworkSubSystem>
    {
        /// <summary> Gets the VisualFrameworkSubSystem that matches the given id. </summary>
        internal static VisualFrameworkSubSystem GetOrSelect(Repository repository, ObjectId id, Boolean checkTypeConsistency = true)
        {
           // A null or empty id returns null before the cache is consulted.
           if (ObjectId.IsNullOrEmpty(id))
           {
               return null;
           }

           VisualFrameworkSubSystem obj;

           // Visibility is checked for the repository user registered under this repository's
           // registration id. On a cache miss, a standalone collection is initialised with just
           // this id.
           var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

           if (repository.Cache.GetObjectIfVisible<VisualFrameworkSubSystem>(user, id, out obj, checkTypeConsistency))
           {
               return obj;
           }
           
           var tmp = repository.Factory.CreateVisualFrameworkSubSystems(null, true);

           if (tmp != null)
           { 
               //get it and add to the collection
               tmp.Init(id);

               // The object comes from the one-id collection built above and is not added to any
               // caller's collection.
               return tmp.GetOnlyOne(); 
           }

           return null;
        }

        /// <summary> Constructor. </summary>
        protected internal VisualFrameworkSubSystems(DataObjectBase parent): base(parent) {}

        #region INDEXER AND NAME SELECTORS

        /// <summary> Gets the [VisualFrameworkSubSystem] that matches the given name</summary>
        public VisualFrameworkSubSystem this[string memberName]
        {
            // A missing name throws only when the repository's IndexerThrowsException setting is
            // on; otherwise the indexer returns null. ContainsName and both TryGet overloads use
            // the same lookup and never throw.
            get { var tmp = Name(memberName); if (tmp == null && Repository.IndexerThrowsException) { throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName); } return tmp; }
        }

        /// <summary> Determines whether the collection contains VisualFrameworkSubSystem with the given name</summary>
        public Boolean ContainsName(String name)
        {
            return Name(name) != null;
        }

        /// <summary> Tries to get [VisualFrameworkSubSystem] that matches the given name.</summary>
        public Boolean TryGet(string name, out VisualFrameworkSubSystem item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary> Tries to get VisualFrameworkSubSystem that matches the given name.</summary>
        public VisualFrameworkSubSystem TryGet(string name)
        {
            return Name(name);
        }

        /// <summary> Gets the [VisualFrameworkSubSystem] that matches the given name</summary>
        private VisualFrameworkSubSystem Name(String membername)
        {
            // A null name finds nothing. Otherwise both sides are upper-cased and compared, so
            // "Main" matches a member named "MAIN". Members with a null Name are skipped, and with
            // duplicate names the first one enumerated wins.
            if (membername == null)
                return null;
            foreach (VisualFrameworkSubSystem obj in this)
            {
                if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return obj;
                }
            }
            return null;
        }

        #endregion

        /// <summary> Gets the object type. </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.VisualFrameworkSubSystem;
        }

        internal override VisualFrameworkSubSystem CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The member id is rebuilt from the text of the row's id slot, and the factory
            // supplies the instance for that id.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateVisualFrameworkSubSystem(id);

                
            // The row data is applied only to an instance that is not yet valid; an already-valid
            // instance is returned as it is.
            if (obj != null && !obj.IsValid)    
            { 
                 obj.InitObjectData(data, loadingType);
            }
                  
            return obj;
        }
	 
	    #region ADD

        /// <summary> Adds a new VisualFrameworkSubSystem to the collection with an auto-generated id.</summary>
        public VisualFrameworkSubSystem Add()
        {
            // The overload with no arguments passes a fresh id from ObjectId.NewId.
            return Add(ObjectId.NewId());
        }

        /// <summary> Adds a new VisualFrameworkSubSystem to the collection.</summary>
        public VisualFrameworkSubSystem Add(ObjectId id)
        { 
            VisualFrameworkSubSystem result = null;

            // A read-only collection throws. A writable one can still return null when the factory
            // gives back null or an already-valid instance, and in that case nothing is added.
            if (!IsReadOnly)
            { 
                var obj = Repository.Factory.CreateVisualFrameworkSubSystem(id);

                if (obj != null && !obj.IsValid)
                { 
                    obj.InitNewObject();  
                    // When the owner is itself a subsystem, the new member copies the owner's
                    // IDVisualFramework and takes the owner's id as IDParentSubSystem. Otherwise
                    // the owner's id becomes IDVisualFramework and IDParentSubSystem is not set.
                    // Each setter also triggers OnObjectParentChanged.
                    if (obj.GetType() == this.ParentObject.GetType())
                        obj.IDVisualFramework = ((VisualFrameworkSubSystem) this.ParentObject).IDVisualFramework;
                    else
                        obj.IDVisualFramework = this.ParentObject.Id;
                    if (obj.GetType() == this.ParentObject.GetType())
                        obj.IDParentSubSystem = this.ParentObject.Id;

                    this.AddMemberToCollection(obj, true);
                    result = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());            
            }

            return result;
        }

       
        /// <summary>Handles object added</summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while the collection is read-only or a refresh is
            // requested. The id is cast directly from the id slot of the notification data.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var obj = Repository.Factory.CreateVisualFrameworkSubSystem(id);

                if (obj != null && !obj.IsValid)
                { 
                     obj.InitObjectData(notification);

                     this.AddMemberToCollection(obj, true);
                }
            }
        }

        #endregion



        #region VIEW FACTORY

        /// <summary> Gets the VisualFrameworkSubSystem view factory for the current collection.</summary>
        public VisualFrameworkSubSystemsViewFactory ViewFactory { get { return new VisualFrameworkSubSystemsViewFactory(this); } }

        /// <summary> Provides support for creating views from existing collections. </summary>
        public sealed class VisualFrameworkSubSystemsViewFactory: CollectionViewFactory<VisualFrameworkSubSystems, VisualFrameworkSubSystem>
        {
            internal VisualFrameworkSubSystemsViewFactory(VisualFrameworkSubSystems collection): base(collection) {}

            /// <summary> Creates a filtered read only view on the current collection. </summary>
            public VisualFrameworkSubSystems CreateFilteredView(SelectionFilter filter)
            {
                // The filter is required. The view is a new standalone collection initialised from
                // the source, with the filter's string form added to its custom filters. It is
                // marked read-only, so Add and AddMany on it throw.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                var result = Collection.Repository.Factory.CreateVisualFrameworkSubSystems(null, true);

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

        #region MULTIED ADD

        /// <summary> Creates VisualFrameworkSubSystem bulk.</summary>
        public VisualFrameworkSubSystemBulk CreateBulk()
        {
           // The bulk returned here is not tied to this collection; it is filled by the caller and
           // passed back to AddMany.
           return new VisualFrameworkSubSystemBulk(-1, null);
        }

        /// <summary> Creates new objects from the given VisualFrameworkSubSystem bulk object.</summary>
        public void AddMany(VisualFrameworkSubSystemBulk bulk)
        {   
            if (!IsReadOnly)
            {
                // The bulk is turned into a general bulk and executed for this object type. Only
                // result rows that pass BelongsToCollection become members, loaded ForBrowsing.
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var result = generalBulk.Execute(this.GetObjectType());

                CreateMembers(result.Where(r => BelongsToCollection(r)), DataLoadingType.ForBrowsing);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());            
            }
        }

        #endregion

        #region BULK LOAD

        /// <summary>
        /// Creates general bulk load object that eventually when executed,
        /// it will load this VisualFrameworkSubSystem collection.
        /// </summary>
        public IBulkGeneralLoad<VisualFrameworkSubSystems> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.ForBrowsing,
                                                                             DataReturnType returnType = DataReturnType.PartialLoad)
        {
            // Both creators build the same factory with the caller's loading and return types;
            // they differ only in the BulkLoadType passed, General here and ForLoading below.
            return new VisualFrameworkSubSystemsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates collection bulk load object that eventually when executed,
        /// it will returns a bulk object for loading the current collection.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.ForBrowsing,
                                                                     DataReturnType returnType = DataReturnType.PartialLoad)
        {
            return new VisualFrameworkSubSystemsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// The factory captures the source collection and its selection settings at construction.
        /// Load fills that same collection through its bulk-loading access. LoadToCollection fills
        /// a new standalone collection with the same selection and returns it. The two calls pass
        /// opposite final flags to LoadBulkData.
        /// </summary>
        private sealed class VisualFrameworkSubSystemsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkSubSystems>
        {
            private readonly VisualFrameworkSubSystems _collection;

            internal VisualFrameworkSubSystemsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkSubSystems collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkSubSystem, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkSubSystem.PropertiesOwner, false);
            }

            public VisualFrameworkSubSystems LoadToCollection()
            {     
                var result = this.Repository.Factory.CreateVisualFrameworkSubSystems(null, true);
                
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkSubSystem.PropertiesOwner, true);

                return result;
            }
        }
        
        #endregion
    }
}
