/*
 * Holds the booking accounting records belonging to one parent record. Members are obtained from
 * Repository.Factory by id and initialized only when the returned instance is not yet valid,
 * either from a data row, as a new object, or from an insert notification, and are then added to
 * the collection. Add stamps each new member with the parent's Id. A read-only collection throws
 * on Add and AddMany and ignores insert notifications, and CreateFilteredView always produces such
 * a read-only collection. The static GetOrSelect checks the cache before selecting a single
 * record, and the bulk helpers cover creating, inserting and loading many records.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ApplicationBookingAccountings
    /// </summary>
    public  class ApplicationBookingAccountings:DataCollectionBase<ApplicationBookingAccounting>
    {
        #region non factory creation

        /// <summary>
        /// Returns null when the id is null or empty, or when the factory returns no collection.
        /// Otherwise it tries the cache for the repository's registered user, and only on a cache
        /// miss does it run a one-record selection with a new collection.
        /// </summary>
        internal static ApplicationBookingAccounting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationBookingAccounting applicationBookingAccounting;

                UserDescriptor userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out applicationBookingAccounting, checkTypeConsistency))
                {
                    return applicationBookingAccounting;
                }

                ApplicationBookingAccountings collection = repository.Factory.CreateApplicationBookingAccountings(null, true);

                if (collection != null)
                {
                    collection.Init(id);

                    // The collection is initialized with the single id, so GetOnlyOne returns the
                    // one matching record.
                    return collection.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion


        protected internal ApplicationBookingAccountings(DataObjectBase parent): base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingAccounting;
        }

        internal override ApplicationBookingAccounting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the row's Id slot through ToString and parsed into a new
            // ObjectId.
            ObjectId objectId = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());

            ApplicationBookingAccounting applicationBookingAccounting = Repository.Factory.CreateApplicationBookingAccounting(objectId);

            // An instance that the factory returns already valid keeps its current data, and the
            // row passed in is not applied to it.
            if(applicationBookingAccounting != null && !applicationBookingAccounting.IsValid)
            {
                applicationBookingAccounting.InitObjectData(data,loadingType);
            }

            return applicationBookingAccounting;
        }

        /// <summary>Add new ApplicationBookingAccouting to collection</summary>
        public ApplicationBookingAccounting Add()
        {
            // Generates a new id and delegates to Add(ObjectId).
            return Add(ObjectId.NewId());
        }

        public ApplicationBookingAccounting Add(ObjectId id)
        {
            ApplicationBookingAccounting returnedMember = null;

            if(!IsReadOnly)
            {
                ApplicationBookingAccounting member = Repository.Factory.CreateApplicationBookingAccounting(id);

                // When the factory returns null or an already valid object, nothing is added and
                // null is returned.
                if(member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    // Set after InitNewObject through the property setter, so the parent id is
                    // validated and OnObjectParentChanged runs for the new member.
                    member.IDApplicationBookingData = ParentObject.Id;

                    AddMemberToCollection(member,true);

                    returnedMember = member;
                }
            }

            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return returnedMember;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored while the collection is read-only or a refresh has been
            // requested.
            if(!IsReadOnly && !IsRefreshRequested)
            {
               // The notification carries a raw row, and its Id slot is cast straight to ObjectId.
               ObjectId addedObjectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
 
               ApplicationBookingAccounting applicationBookingAccounting = Repository.Factory.CreateApplicationBookingAccounting(addedObjectId);
 
               if(applicationBookingAccounting != null && !applicationBookingAccounting.IsValid)
               {
                   applicationBookingAccounting.InitObjectData(notification);
                   AddMemberToCollection(applicationBookingAccounting,true);
               }
            }
        }


        public ApplicationBookingAccountingsViewFactory ViewFactory
        {
            get
            {
                // A new factory is created on each read, wrapping this collection.
                return new ApplicationBookingAccountingsViewFactory(this);
            }
        }

        public sealed class ApplicationBookingAccountingsViewFactory : CollectionViewFactory<ApplicationBookingAccountings,ApplicationBookingAccounting>
        {
            #region non factory creation

            internal ApplicationBookingAccountingsViewFactory(ApplicationBookingAccountings collection)
                : base(collection)
            {
            }

            #endregion

            public ApplicationBookingAccountings CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                ApplicationBookingAccountings collection = Collection.Repository.Factory.CreateApplicationBookingAccountings(null, true);

                if (collection != null)
                {
                    // The view starts from this collection's settings, gets the filter's string
                    // form appended to its custom filters, and is then made read-only.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;

                    return collection;
                }

                return null;
            }

        }


        /// <summary>
        /// Creates ApplicationBookingAccouting bulk for collection
        /// </summary>
        public ApplicationBookingAccountingBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id when the bulk invokes it, not when CreateBulk runs.
            return new ApplicationBookingAccountingBulk(1,()=>ParentObject.Id);
        }

        public void AddMany(ApplicationBookingAccountingBulk bulk)
        {
            if(!IsReadOnly)
            {
                List<ArrayList> bulkObject = Repository.BulkFactory.FromBulkCollection(bulk).Execute(GetObjectType());
                
                // Only rows accepted by BelongsToCollection become members, and each is fully
                // loaded.
                CreateMembers(bulkObject.Where(BelongsToCollection),DataLoadingType.Full);
            }

            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

		public IBulkGeneralLoad<ApplicationBookingAccountings> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.CreateCollection)
		{
			return new ApplicationBookingAccountingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}
		
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.CreateCollection)
		{
			return new ApplicationBookingAccountingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		private sealed class ApplicationBookingAccountingsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingAccountings>
		{
			private readonly ApplicationBookingAccountings _collection; 

            internal ApplicationBookingAccountingsBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingAccountings collection, DataLoadingType loadingType, DataReturnType returnType)
				:base(bulkLoadType,collection.Repository,ObjectDescriptors.ApplicationBookingAccounting,collection.SelectionSettings,loadingType,returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Loads straight into this collection through its bulk-loading access.
				LoadBulkData(_collection.BulkLoadingCollectionAccess,ObjectDescriptors.ApplicationBookingAccounting.PropertiesOwner);
			}

			public ApplicationBookingAccountings LoadToCollection()
			{
				ApplicationBookingAccountings collection = Repository.Factory.CreateApplicationBookingAccountings(null, true);
	            
				// Loads into a new collection from the factory, passing true as the extra third
				// argument, and returns that collection; this collection is left unchanged.
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingAccounting.PropertiesOwner, true);
	            
				return collection;
			}
		}
	}
}
