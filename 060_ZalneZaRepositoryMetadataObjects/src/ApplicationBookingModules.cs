/*
 * Exposes a parent object's booking modules as a repository-backed collection, with
 * case-insensitive name lookup and methods that add one member or many. Members are built through
 * the repository factory, either from loaded property rows or from insert notifications. Rows are
 * only initialized when the factory returns an object that is not yet valid. Nested factories
 * create read-only filtered views and bulk loaders that share the collection's selection settings.
 * Writes are guarded by IsReadOnly, so a filtered view rejects Add and AddMany.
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
    public class ApplicationBookingModules : DataCollectionBase<ApplicationBookingModule>
    {
        protected internal ApplicationBookingModules(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Resolves a member through Name. On no match it returns null, unless the repository's
        /// IndexerThrowsException flag is set, in which case it throws instead.
        /// </summary>
        public ApplicationBookingModule this[string memberName]
        {
            get
            {
                ApplicationBookingModule value = Name(memberName);

                if (value == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

                return value;
            }
        }

        /// <summary>
        /// True when Name finds a match, so the same case-insensitive rule applies.
        /// </summary>
        public bool ContainsName(System.String name)
        {
            return (Name(name) != null);
        }

        public bool TryGet(System.String name, out ApplicationBookingModule item)
        {
            item = Name(name);
            return item != null;
        }

        public ApplicationBookingModule TryGet(System.String name)
        {
            return Name(name);
        }

        /// <summary>
        /// Scans the loaded members in order and returns the first whose Name matches after both
        /// sides are upper-cased. A null argument returns null at once, and members with a null
        /// name are skipped. Duplicate names resolve to whichever comes first.
        /// </summary>
        private ApplicationBookingModule Name(System.String membername)
        {
            if (membername == null)
                return null;

             foreach (ApplicationBookingModule item in this)
             {
                 // For example, a lookup of "checkout" matches a member named "Checkout", because
                 // both become "CHECKOUT".
                 if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                     return item;
             }

            return null;
        }
 
        /// <summary>
        /// Returns null for a null or empty id. Otherwise it returns the object from the cache if
        /// it is visible to the current repository user. Failing that, it builds a fresh unparented
        /// collection initialized with that id and returns its single member.
        /// </summary>
        internal static ApplicationBookingModule GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id) == false)
            {
                ApplicationBookingModule candidate;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				// The registration id selects the user context, so cache visibility is checked per
				// user.
				if (repository.Cache.GetObjectIfVisible(user, id, out candidate, checkTypeConsistency))
					return candidate;
                
                // A null factory result falls through to the final return null.
                var target = repository.Factory.CreateApplicationBookingModules(null, true);
                if (target != null)
                {
                    target.Init(id);
                    return target.GetOnlyOne();
                }
            }
            return null;
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingModule;
        }

        /// <summary>
        /// Builds a member from one property row, reading the id from the row's Id column as text.
        /// If the factory returns an object that is already valid, the row is ignored and that
        /// object is returned unchanged.
        /// </summary>
        internal override ApplicationBookingModule CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var target = Repository.Factory.CreateApplicationBookingModule(id);
            if (target != null && target.IsValid == false)										  
				target.InitObjectData(data, loadingType);
            return target;
        }

        public ApplicationBookingModule Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. If the factory returns
        /// null or an already-valid object, nothing is added and null is returned.
        /// </summary>
        public ApplicationBookingModule Add(ObjectId id)
        {
            ApplicationBookingModule result = null;
            if (IsReadOnly == false)
            {
                var target = Repository.Factory.CreateApplicationBookingModule(id);
                if (target != null && target.IsValid == false)
                {
                    target.InitNewObject();
                    // Links the new module to the parent by copying the parent's id into
                    // IDProject.
                    target.IDProject = ParentObject.Id;
                    AddMemberToCollection(target);
                    result = target;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return result;
        }

        /// <summary>
        /// Adds a member for an object inserted elsewhere, but only when the collection is writable
        /// and no refresh is pending. The id is read from the notification's Id column.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (IsReadOnly == false &&
                IsRefreshRequested == false) // if IsRefreshRequested - new inserted objects are reloaded - no need to instantiate the object here twice
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var target = Repository.Factory.CreateApplicationBookingModule(id);
				if (target != null && target.IsValid == false)
				{
					target.InitObjectData(notification);
					AddMemberToCollection(target);
				}
			}
        }
        
        public ApplicationBookingModulesViewFactory ViewFactory
        {
            // Each access creates a new view factory bound to this collection.
            get { return new ApplicationBookingModulesViewFactory(this); }
        }

        public ApplicationBookingModuleBulk CreateBulk()
        {
            // The lambda reads ParentObject.Id only when the bulk invokes it, not when the bulk is
            // created.
            return new ApplicationBookingModuleBulk(3, () => ParentObject.Id);
        }

        /// <summary>
        /// Runs the bulk through the repository. Only the returned rows for which
        /// BelongsToCollection holds become members, and they are loaded with all data. The
        /// read-only check happens before anything executes.
        /// </summary>
        public void AddMany(ApplicationBookingModuleBulk bulk)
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
        /// Differs from CreateBulkForCollectionLoading only in passing BulkLoadType.General rather
        /// than ForLoading.
        /// </summary>
        public IBulkGeneralLoad<ApplicationBookingModules> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.NoData)
        {
            return new ApplicationBookingModulesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.All, DataReturnType returnType = DataReturnType.NoData)
        {
            return new ApplicationBookingModulesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        public sealed class ApplicationBookingModulesViewFactory : View.CollectionViewFactory<ApplicationBookingModules, ApplicationBookingModule>
        {
            internal ApplicationBookingModulesViewFactory(ApplicationBookingModules collection) : base(collection) { }

            /// <summary>
            /// A null filter is rejected by ArgumentValidator. The view starts from the source
            /// collection, appends the filter's string form to its custom filters, and is marked
            /// read-only, so Add, AddMany and insert notifications do nothing to it or throw.
            /// </summary>
            public ApplicationBookingModules CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                ApplicationBookingModules view = Collection.Repository.Factory.CreateApplicationBookingModules(null, true);
                if (view != null)
                {
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }
        }

        /// <summary>
        /// Bulk loader built from the collection's repository and selection settings, using the
        /// booking-module descriptor.
        /// </summary>
        private sealed class ApplicationBookingModulesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingModules>
        {
            private readonly ApplicationBookingModules _collection;

            internal ApplicationBookingModulesBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingModules collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingModule, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Load fills the collection that created this loader.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingModule.PropertiesOwner);
            }

            public ApplicationBookingModules LoadToCollection()
            {
                // LoadToCollection fills a new unparented collection instead and passes true as
                // the extra LoadBulkData argument.
                ApplicationBookingModules target = Repository.Factory.CreateApplicationBookingModules(null, true);
                LoadBulkData(target.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingModule.PropertiesOwner, true);
                return target;
            }
        }
    }
}
