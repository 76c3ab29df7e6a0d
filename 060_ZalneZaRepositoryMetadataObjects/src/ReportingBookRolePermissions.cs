/*
 * Holds a collection of ReportingBookRolePermission objects built by the repository factory from
 * ids. Data from a raw row or an insert notification goes only into an instance that is not yet
 * valid, so an already loaded instance keeps its values. GetOrSelect tries the cache first and
 * falls back to a single-id selection through a collection made by the factory. Add and AddMany
 * throw when the collection is read-only, OnObjectAdded then ignores the insert, and filtered
 * views are marked read-only when created. Nested factories build filtered views and bulk loads
 * from this collection's selection settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{    
    /// <summary>
    /// This class represents a collection of ReportingBookRolePermissions subtypes.
    /// </summary>
    public class ReportingBookRolePermissions : DataCollectionBase<ReportingBookRolePermission>
    {
        #region Internal Methods
        
        /// <summary>
        /// A null or empty id returns null. Otherwise a cache hit visible to the repository user is
        /// returned at once. On a miss, a parentless collection is initialized for that single id
        /// and GetOnlyOne supplies the result; null comes back if the factory gives no collection.
        /// checkTypeConsistency only affects the cache lookup.
        /// </summary>
        internal static ReportingBookRolePermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if(ObjectId.IsNullOrEmpty(id) == false)
            {
                ReportingBookRolePermission obj;

                // The user comes from the repository's registration id, so cache visibility is
                // judged for that user.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if(repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                    return obj;

                ReportingBookRolePermissions its = repository.Factory.CreateReportingBookRolePermissions(null, true);
                if (its != null)
                {
                    its.Init(id);
                    return its.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Constructors

        /// <summary>
        ///  Constructor is protected as it can not be created outside the object
        /// </summary>
        protected internal ReportingBookRolePermissions(DataObjectBase parent) : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingBookRolePermission;
        }

        internal override ReportingBookRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is built from the text of the row's id slot, so that slot may hold any value
            // whose ToString gives an id.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            ReportingBookRolePermission obj = this.Repository.Factory.CreateReportingBookRolePermission(id);

            // Data is applied only to an object that is not yet valid. An already valid instance
            // is returned unchanged, and null is returned if the factory gives none.
            if (obj!= null && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }


        #endregion

        #region Collection-ADD/DELETE Methods


        #region Add

        /// <summary>
        /// Creates new ReportingBookRolePermission and adds to collection with a random new id.
        /// </summary>
        /// <returns>Newly created object</returns>
        public ReportingBookRolePermission Add()
        {
            // A fresh id is generated and the overload below does the work, so both share its
            // read-only check and initialization.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates new ReportingBookRolePermission with given id and adds to collection
        /// </summary>
        /// <param name="id">The unique identifier for new ReportingBookRolePermission</param>        
        /// <returns>Newly created object</returns>
        public ReportingBookRolePermission Add(ObjectId id)
        {
            ReportingBookRolePermission createdObject = null;

            if (!IsReadOnly)
            {
                ReportingBookRolePermission newObject = this.Repository.Factory.CreateReportingBookRolePermission(id);

                // If the factory returns null or an instance that is already valid, nothing is
                // added and null is returned.
                if (newObject != null && !newObject.IsValid)
                {
                    // Initialization runs first, so the parent assignment below writes into
                    // initialized data and its setter re-applies the parent link. For other parent
                    // types the book stays unset.
                    newObject.InitNewObject();

                    // Initialize special properties.
                    if (ParentObject is ReportingBook)
                        newObject.ReportingBook = (ReportingBook)ParentObject;

                    AddMemberToCollection(newObject, true);
                    createdObject = newObject;
                }
            }
            else
            {
                // Adding to a read-only collection, such as a filtered view, throws instead of
                // returning null.
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }

            return createdObject;
        }

        #endregion
        
        #endregion

        
        /// <summary>
        /// Inserts are ignored while read-only or while a refresh is pending. Otherwise the id slot
        /// is cast straight to ObjectId, unlike CreateMember which parses text, and an instance
        /// that is not yet valid is filled from the notification and added.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if(!IsReadOnly && !IsRefreshRequested )
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                ReportingBookRolePermission newObj = this.Repository.Factory.CreateReportingBookRolePermission(id);
                
                if (newObj != null && !newObj.IsValid)
                {
                    newObj.InitObjectData(notification);
                    AddMemberToCollection(newObj, true);
                }
            }
        }

        #region Data-Retrieval Methods

        /// <summary>
        /// Gets View Factory which creates specialize instances of this collection. These views can be used for several Views of a collection.
        /// </summary>
        public ReportingBookRolePermissions.ReportingBookRolePermissionsViewFactory ViewFactory
        {
            // Each read wraps this collection in a new factory object.
            get { return new ReportingBookRolePermissions.ReportingBookRolePermissionsViewFactory(this); }
        }

        #endregion

        #region Bulk-Operations Methods

        /// <summary>
        /// Initializes a new bulk operation for this collection.
        /// </summary>
        /// <returns></returns>
        public ReportingBookRolePermissionBulk CreateBulk()
        {
            // Every row gets this collection's parent id, as the parent's own bulk gives it. AddMany
            // is what applies the bulk to a collection.
            return new ReportingBookRolePermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Bulk inserts all elements passed as parameter.
        /// </summary>
        /// <returns></returns>
        public void AddMany(ReportingBookRolePermissionBulk bulk)
        {
            // The bulk is converted to a general bulk and executed. Only returned rows that pass
            // BelongsToCollection become members, so rows for other parents are not added here.
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> data = generalBulk.Execute(GetObjectType());

                // Filter all elements which doesn't belong to this collection.
                IEnumerable<ArrayList> filteredData = data.Where(BelongsToCollection);
                
                CreateMembers(filteredData, DataLoadingType.Full);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.GetObjectType());
            }
        }

        #endregion

        public sealed class ReportingBookRolePermissionsViewFactory : CollectionViewFactory<ReportingBookRolePermissions, ReportingBookRolePermission>   
        {
            internal ReportingBookRolePermissionsViewFactory(ReportingBookRolePermissions collection) : base(collection)
            {
                
            }

            /// <summary>
            /// Creates a new instance of the collection from a specific filter. This object cannot be modified.
            /// </summary>
            /// <param name="filter">Filter which respresents the new collection.</param>
            /// <returns>New read-only collection</returns>
            public ReportingBookRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter);

                ReportingBookRolePermissions newObject = Collection.Repository.Factory.CreateReportingBookRolePermissions(null, true);

                if (newObject != null)
                {
                    // The view is initialized from the source collection, then gets the filter
                    // text appended to its custom filters and is marked read-only. A null from the
                    // factory is returned as is.
                    newObject.Init(Collection);                    
                    newObject.SelectionSettings.CustomFilters.Add(filter.ToString());
                    newObject.IsReadOnly = true;
                }
                return newObject;
            }
        }

        #region Load-Related Methods

        public IBulkGeneralLoad<ReportingBookRolePermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, 
            DataReturnType returnType = DataReturnType.Collection)
        {
            // General and ForLoading differ only in the BulkLoadType passed; both use this
            // collection's selection settings.
            return new ReportingBookRolePermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full,
            DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingBookRolePermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Keeps the source collection so that Load fills it in place, while LoadToCollection fills
        /// a new parentless collection and returns it.
        /// </summary>
        private sealed class ReportingBookRolePermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingBookRolePermissions>, IBulkGeneralLoad
        {
            private readonly ReportingBookRolePermissions _collection;
            internal ReportingBookRolePermissionsBulkLoadFactory(BulkLoadType bulkLoadType, ReportingBookRolePermissions collection,
                DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingBookRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into this collection's bulk-loading access with the final flag false.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookRolePermission.PropertiesOwner, false);
            }

            public ReportingBookRolePermissions LoadToCollection()
            {
                ReportingBookRolePermissions newCollection = this.Repository.Factory.
                    CreateReportingBookRolePermissions(null, true);
            
                // The same load with the final flag true, aimed at the new collection rather than
                // the source.
                LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingBookRolePermission.PropertiesOwner, true);
                return newCollection;
            }
        }

        #endregion
    }
}
