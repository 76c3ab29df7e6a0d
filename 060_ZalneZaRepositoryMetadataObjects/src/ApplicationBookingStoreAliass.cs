/*
 * Exposes the aliases of a booking store as a repository-backed collection. Members are built
 * through the repository factory, either from loaded property rows or from insert notifications,
 * and an object is only initialized when it is not yet valid. Unlike the module collection, it
 * offers no name lookup. A new member is linked to the parent only when that parent is an
 * ApplicationBookingStore. Nested factories give read-only filtered views and bulk loaders that
 * share the collection's selection settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationBookingStoreAliass : DataCollectionBase<ApplicationBookingStoreAlias>
    {
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it returns the cached object when it is
        /// visible to the current repository user. Failing that, it initializes a fresh unparented
        /// collection with the id and returns its single member.
        /// </summary>
        internal static ApplicationBookingStoreAlias GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id) == false)
            {
                ApplicationBookingStoreAlias candidate;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// Cache visibility is judged for the user tied to the repository's registration
				// id, with type consistency checked unless the caller turns it off.
				if (repository.Cache.GetObjectIfVisible(user, id, out candidate, checkTypeConsistency))
					return candidate;
                
                var target = repository.Factory.CreateApplicationBookingStoreAliass(null, true);
                if (target != null)
                {
                    target.Init(id);
                    return target.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ApplicationBookingStoreAliass(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingStoreAlias;
        }

        /// <summary>
        /// The id comes from the row's Id column as text. An object the factory returns already
        /// valid is passed back without applying the row.
        /// </summary>
        internal override ApplicationBookingStoreAlias CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var target = Repository.Factory.CreateApplicationBookingStoreAlias(id);
            if (target != null && target.IsValid == false)										  
				target.InitObjectData(data, loadingType);
            return target;
        }

        public ApplicationBookingStoreAlias Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. A null or already-valid
        /// factory result yields null, and nothing is added.
        /// </summary>
        public ApplicationBookingStoreAlias Add(ObjectId id)
        {
            ApplicationBookingStoreAlias result = null;
            if (IsReadOnly == false)
            {
                var target = Repository.Factory.CreateApplicationBookingStoreAlias(id);
                if (target != null && target.IsValid == false)
                {
                    target.InitNewObject();
                                        // Under any other parent type, ApplicationBookingStore
                                        // stays unset on the new alias.
                                        if (ParentObject is ApplicationBookingStore)
                        target.ApplicationBookingStore = (ApplicationBookingStore)ParentObject;
                    AddMemberToCollection(target);
                    result = target;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return result;
        }

        /// <summary>
        /// Reacts to an insert notification by adding the new object, unless the collection is
        /// read-only or a refresh is pending.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (IsReadOnly == false &&
                IsRefreshRequested == false) // if IsRefreshRequested - new inserted objects are reloaded - no need to instantiate the object here twice
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var target = Repository.Factory.CreateApplicationBookingStoreAlias(id);
				if (target != null && target.IsValid == false)
				{
					target.InitObjectData(notification);
					AddMemberToCollection(target);
				}
			}
        }
        
        public ApplicationBookingStoreAliassViewFactory ViewFactory
        {
            // A new view factory is returned on every access.
            get { return new ApplicationBookingStoreAliassViewFactory(this); }
        }

        public ApplicationBookingStoreAliasBulk CreateBulk()
        {
            // ParentObject.Id is read lazily, each time the bulk calls the lambda.
            return new ApplicationBookingStoreAliasBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Executes the bulk through the repository's bulk factory, then keeps only rows that pass
        /// BelongsToCollection, so rows for another parent are not added here. Read-only
        /// collections throw before execution.
        /// </summary>
        public void AddMany(ApplicationBookingStoreAliasBulk bulk)
        {
            if (IsReadOnly == false)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> memberData = generalBulk.Execute(GetObjectType());
                CreateMembers(memberData.Where(data => BelongsToCollection(data)), DataLoadingType.All);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        /// Both bulk-load creators pass this collection and differ only in BulkLoadType: General
        /// here, ForLoading in the next method.
        /// </summary>
        public IBulkGeneralLoad<ApplicationBookingStoreAliass> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.NoData)
        {
            return new ApplicationBookingStoreAliassBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.NoData)
        {
            return new ApplicationBookingStoreAliassBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        public sealed class ApplicationBookingStoreAliassViewFactory : View.CollectionViewFactory<ApplicationBookingStoreAliass, ApplicationBookingStoreAlias>
        {
            internal ApplicationBookingStoreAliassViewFactory(ApplicationBookingStoreAliass collection) : base(collection) { }

            /// <summary>
            /// Rejects a null filter. The view is initialized from the source collection, gets the
            /// filter's string form as an extra custom filter, and is marked read-only.
            /// </summary>
            public ApplicationBookingStoreAliass CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                ApplicationBookingStoreAliass view = Collection.Repository.Factory.CreateApplicationBookingStoreAliass(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }
        }

        private sealed class ApplicationBookingStoreAliassBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStoreAliass>
        {
            private readonly ApplicationBookingStoreAliass _collection;

            internal ApplicationBookingStoreAliassBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStoreAliass collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStoreAlias, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the collection that created the loader.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreAlias.PropertiesOwner);
            }

            public ApplicationBookingStoreAliass LoadToCollection()
            {
                // Loads into a newly created unparented collection, passing true as the extra
                // LoadBulkData argument.
                ApplicationBookingStoreAliass target = Repository.Factory.CreateApplicationBookingStoreAliass(null, true);
                LoadBulkData(target.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStoreAlias.PropertiesOwner, true);
                return target;
            }
        }
    }
}
