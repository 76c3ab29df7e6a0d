/*
 * Holds ReportingPOVLayoutMedia rows, either as the children of one layout or as a standalone
 * selection. GetOrSelect looks a single row up in the repository cache first and falls back to a
 * one-row selection. Members come from loaded data rows, from Add, from insert notifications, or
 * from bulk inserts and loads. Add and AddMany throw on a read-only collection. OnObjectAdded
 * silently skips a read-only collection and one with a refresh pending. Filtered views are
 * read-only copies of a collection with an extra custom filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ZalneZa.Service.Common;
namespace ZalneZa.Repository.Metadata.Objects {
    public class ReportingPOVLayoutMedias : DataCollectionBase<ReportingPOVLayoutMedia> {
    
        internal static ReportingPOVLayoutMedia GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the store.
            if(!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                ReportingPOVLayoutMedia result;
                // The cache is checked for the repository user registered for this repository, so
                // the row must be visible to that user to be returned from it.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ReportingPOVLayoutMedia>(user, id, out result, checkTypeConsistency))
                    return result;
                // On a cache miss, a parentless collection is initialised with just this id, and
                // its single member is returned.
                ReportingPOVLayoutMedias newCollection = repository.Factory.CreateReportingPOVLayoutMedias(null, true);
                if (newCollection != null)
                {
                    newCollection.Init(id);
                    return newCollection.GetOnlyOne();
                }

            }
            return null;
        }
    
        protected internal ReportingPOVLayoutMedias(DataObjectBase parent) : base(parent) {
        }
    
        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingPOVLayoutMedia;
        }
    
        internal override ReportingPOVLayoutMedia CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id slot of the row is converted to a string and parsed into an ObjectId.
            ZalneZa.Common.ObjectId id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var newObject = Repository.Factory.CreateReportingPOVLayoutMedia(id);
            // Row data is applied only when the factory hands back an object that is not yet
            // valid; a null result is returned as it is.
            if (newObject != null && !newObject.IsValid)
            {
                newObject.InitObjectData(data, loadingType);
            }
            return newObject;
        }
    
        public ReportingPOVLayoutMedia Add()
        {
            // Creates the member under a freshly generated id.
            return Add(ZalneZa.Common.ObjectId.NewId());
        }
        public ReportingPOVLayoutMedia Add(ZalneZa.Common.ObjectId id)
        {
            ReportingPOVLayoutMedia result = null;
    
            if(!IsReadOnly)
            {
                // When the factory returns null or an already valid object, nothing is added and
                // the method returns null.
                var newMember = Repository.Factory.CreateReportingPOVLayoutMedia(id);
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();
                    			                // When this collection belongs to a layout, the new
                    			                // row's parent link is set through the
                    			                // ReportingPOVLayout setter, which also stores its
                    			                // ID and runs the parent bookkeeping.
                    			                if(ParentObject is ReportingPOVLayout)
                			{
                				newMember.ReportingPOVLayout = (ReportingPOVLayout) ParentObject;
                			}
                			                    AddMemberToCollection(newMember, true);
                    result = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }
    
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // A notification for a read-only collection, or one with a pending refresh, is dropped
            // without error, unlike Add, which throws.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The notification's Id slot is cast straight to ObjectId, whereas CreateMember
                // parses it from a string.
                ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var newObject = Repository.Factory.CreateReportingPOVLayoutMedia(id);
                if (newObject != null && !newObject.IsValid)
                {
                    newObject.InitObjectData(notification);
                    AddMemberToCollection(newObject, true);
                }
            }
        }
    
        		public sealed class ReportingPOVLayoutMediasViewFactory : CollectionViewFactory<ReportingPOVLayoutMedias, ReportingPOVLayoutMedia>
        		{
        			internal ReportingPOVLayoutMediasViewFactory(ReportingPOVLayoutMedias collection) : base(collection){}
        			
        		
        			/// <summary>
        			/// Builds a read-only copy of the source collection with the filter's string
        			/// form added to its custom filters; a null filter is rejected by
        			/// ArgumentValidator.
        			/// </summary>
        			public ReportingPOVLayoutMedias CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
        			{
        				ArgumentValidator.IsNotNull("filter", filter);
        				ReportingPOVLayoutMedias result = Collection.Repository.Factory.CreateReportingPOVLayoutMedias(null, true);
        				if (result != null) 
        				{
        					result.Init(Collection);
        					result.SelectionSettings.CustomFilters.Add(filter.ToString());
        					result.IsReadOnly = true;
        				}
        				return result;
        			}
        		
        		}
    
        public ReportingPOVLayoutMediasViewFactory ViewFactory
        {
            // A new view factory is made on every read; it keeps only a reference to this
            // collection.
            get { return new ReportingPOVLayoutMedias.ReportingPOVLayoutMediasViewFactory(this); }
        }
    
        public ReportingPOVLayoutMediaBulk CreateBulk()
        {
            // The lambda defers reading ParentObject.Id until the bulk calls it, so the parent's
            // Id is read at that later point rather than when the bulk is created.
            return new ReportingPOVLayoutMediaBulk(2, () => ParentObject.Id);
        }
    
        public void AddMany(ReportingPOVLayoutMediaBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> resultData = generalBulk.Execute(GetObjectType());
                // Only result rows that BelongsToCollection accepts become members; a read-only
                // collection throws before the bulk runs.
                CreateMembers(resultData.Where(data => BelongsToCollection(data)), DataLoadingType.Default);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }
    
        private sealed class ReportingPOVLayoutMediasBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingPOVLayoutMedias>
        {
            private readonly ReportingPOVLayoutMedias _collection;
            internal ReportingPOVLayoutMediasBulkLoadFactory(BulkLoadType bulkLoadType, ReportingPOVLayoutMedias collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingPOVLayoutMedia, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
    
            public override void Load()
            {
                // Load fills the existing collection through its bulk-loading access, passing
                // false as the last flag.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOVLayoutMedia.PropertiesOwner, false);
            }
            public ReportingPOVLayoutMedias LoadToCollection()
            {
                // LoadToCollection instead fills a fresh parentless collection, passing true, and
                // returns it; the source collection supplies only the selection settings given to
                // the base.
                var newCollection  = this.Repository.Factory.CreateReportingPOVLayoutMedias(null, true);

                LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingPOVLayoutMedia.PropertiesOwner, true);
                return newCollection;

            }
        }
    
        public IBulkGeneralLoad<ReportingPOVLayoutMedias> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.Collection)
        {
            // General bulk load; CreateBulkForCollectionLoading below differs only in passing
            // BulkLoadType.ForLoading.
            return new ReportingPOVLayoutMediasBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.Collection)
        {
            return new ReportingPOVLayoutMediasBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
    
    }
}
