/*
 * Manages a collection of DashboardCatalogRole members that belong to a parent object. It resolves
 * single roles by id, trying the cache first and then loading a one-id collection. It finds
 * members by name without regard to case, using a linear scan shared by the indexer, ContainsName
 * and both TryGet overloads. New members are linked to the parent only when that parent is a
 * DashboardCatalog. The collection also takes in roles from insert notifications, builds read-only
 * filtered views, and stores or loads roles in bulk. Members are initialized only when the factory
 * returns an instance that is not yet valid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;


using ZalneZa.Common.Exceptions;
using DescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ObjectIdCommon = ZalneZa.Common.ObjectId;
using ZalneZa.Repository.Common.Metadata.Selection;
using System.Collections;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DashboardCatalogRoles : DataCollectionBase<DashboardCatalogRole>
    {
        #region Collection contract implementation

        #region Constructors


        /// <summary>
        /// Creates or selects an instance of the collection according to passed parameters.
        /// </summary>
        /// <param name="repository">
        /// The instance of the repository.
        /// </param>
        /// <param name="id">
        /// The object id.
        /// </param>
        /// <param name="checkTypeConsistency">
        /// Flag that indicates whether the class consistency has to be checked.
        /// </param>
        /// <returns></returns>
        internal static DashboardCatalogRole GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without any cache lookup or load.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DashboardCatalogRole role;
                // The cache lookup runs for the user mapped to this repository's registration id.
                // If the lookup fails, a load follows.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out role, checkTypeConsistency))
                    return role;

                // A parentless collection serves only to load this one id. If the factory returns
                // null, the method ends with null.
                DashboardCatalogRoles collection = repository.Factory.CreateDashboardCatalogRoles(null, true);
                if (collection != null)
                {
                    // Initialize the collection with one Id only.
                    collection.Init(id);
                    // The result of GetOnlyOne on the one-id collection is returned unchanged.
                    return collection.GetOnlyOne();
                }
            }
            // Reached for an empty id and when no collection could be created.
            return null;
        }

        /// <summary>
        /// Creates a new instance of the collection.
        /// </summary>
        /// <param name="parent"></param>
        protected internal DashboardCatalogRoles(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Operators

        /// <summary>
        /// A name miss returns null, unless the repository's IndexerThrowsException is set, in
        /// which case it throws MemberDoesNotExistOrIsNotAccessibleException with the requested
        /// name.
        /// </summary>
        public DashboardCatalogRole this[string memberName]
        {
            get
            {
                DashboardCatalogRole role = Name(memberName);
                if (role == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return role;
            }
        }

        #endregion

        #region Member access methods

        /// <summary>
        /// Determines whether the collection contains a member with the specified name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// True if contains; otherwise, false.
        /// </returns>
        public bool ContainsName(string name)
        {
            // Uses the same name scan as the indexer, so a null name always gives false.
            return Name(name) != null;
        }


        /// <summary>
        /// When no member matches, item is null and the method returns false. A null name also
        /// returns false.
        /// </summary>
        public bool TryGet(string name, out DashboardCatalogRole item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Like the indexer, but never throws; a miss returns null.
        /// </summary>
        public DashboardCatalogRole TryGet(string name)
        {
            return Name(name);
        }
        /// <summary>
        /// Scans members in enumeration order, upper-casing both sides, so "admin" matches a member
        /// named "Admin" and the first match wins if names differ only by case. A null name returns
        /// null, and null members or members with a null Name are skipped. ToUpper with no
        /// arguments uses the current culture, so results can depend on culture settings.
        /// </summary>
        private DashboardCatalogRole Name(string membername)
        {
            if (membername == null)
                return null;
            foreach (DashboardCatalogRole item in this)
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;

            return null;
        }
        #endregion

        #region Member creation methods

        /// <summary>
        /// This descriptor feeds the read-only exceptions, the indexer's not-found exception and
        /// the bulk execution in AddMany.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardCatalogRole;
        }

        internal override DashboardCatalogRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The row's id value is rebuilt from its string form instead of being cast.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DashboardCatalogRole dashboardCatalogRole = Repository.Factory.CreateDashboardCatalogRole(id);
            // Only an instance that is not yet valid receives the row data. A valid instance or a
            // null from the factory is returned as it is.
            if (dashboardCatalogRole != null && !dashboardCatalogRole.IsValid)
                dashboardCatalogRole.InitObjectData(data, loadingType);
            return dashboardCatalogRole;
        }

        #endregion

        #region Add contract implementation
        /// <summary>
        /// Generates a fresh id with ObjectId.NewId and delegates to the id overload.
        /// </summary>
        public DashboardCatalogRole Add()
        {
            return Add(ObjectId.NewId());
        }

        public DashboardCatalogRole Add(ZalneZa.Common.ObjectId id)
        {
            DashboardCatalogRole newDataObject = null;

            // Read-only collections throw CollectionIsReadOnlyException rather than returning
            // null.
            if (!IsReadOnly)
            {
                DashboardCatalogRole dataObject = Repository.Factory.CreateDashboardCatalogRole(id);
                // When the factory returns null or an already valid object for the id, Add returns
                // null and the collection is unchanged.
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitNewObject();
                    // The catalog link is set only when the parent is a DashboardCatalog. Any
                    // other parent, or none, leaves DashboardCatalog unassigned, and a null parent
                    // does not throw because the is-check fails.
                    if (ParentObject is DashboardCatalog)
                        dataObject.DashboardCatalog = (DashboardCatalog)ParentObject;
                    AddMemberToCollection(dataObject, true);
                    newDataObject = dataObject;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return newDataObject;
        }
        #endregion

        #region Object-added notification handling
        /// <summary>
        /// Inserted roles are adopted only by writable collections that have no pending refresh.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id is cast directly, so the notification data must already hold an ObjectId
                // at that index or the cast throws.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                DashboardCatalogRole dataObject = Repository.Factory.CreateDashboardCatalogRole(id);
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitObjectData(notification);
                    AddMemberToCollection(dataObject, true);
                }
            }
        }
        #endregion

        #region View factory

        /// <summary>
        /// Gets a view factory for this collection.
        /// </summary>
        public DashboardCatalogRolesViewFactory ViewFactory
        {
            // Each read creates a new factory wrapper around this collection.
            get { return new DashboardCatalogRolesViewFactory(this); }
        }

        #endregion

        #region CollectionViewFactory implementation

        /// <summary>
        /// This collection can be used as a static view factory for its members.
        /// </summary>
        /// 
        public sealed class DashboardCatalogRolesViewFactory : CollectionViewFactory<DashboardCatalogRoles, DashboardCatalogRole>
        {

            #region Constructors
            /// <summary>
            /// Creates a new instance of the specific collection view factory.
            /// </summary>
            /// <param name="collection"></param>
            internal DashboardCatalogRolesViewFactory(DashboardCatalogRoles collection)
                : base(collection)
            {
            }
            #endregion

            #region View creation methods (in one will following create methods can be implemented - depends of specific situation)


            /// <summary>
            /// Creates the filtered view.
            /// </summary>
            /// <param name="filter">
            /// The filter.
            /// </param>
            /// <returns>
            /// Format: &lt;member name="RETURNS"&gt;The created read-only view.&lt;/member&gt;.
            /// </returns>
            public DashboardCatalogRoles CreateFilteredView(Common.Metadata.Selection.SelectionFilter filter)
            {
                // The filter is checked before a view is built, since filter.ToString() is used
                // below.
                ArgumentValidator.IsNotNull("filter", filter);

                DashboardCatalogRoles view = Collection.Repository.Factory.CreateDashboardCatalogRoles(null, true);
                if (view != null)
                {
                    // The view copies the source collection, adds the filter's string form to its
                    // custom filters, and is marked read-only so Add, AddMany and notifications
                    // leave it unchanged.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }
                return view;
            }

            #endregion
        }
        #endregion

        #region Bulk methods

        /// <summary>
        /// Creates a bulk of new members belonging to the parent object.
        /// </summary>
        public DashboardCatalogRoleBulk CreateBulk()
        {
            // ParentObject.Id is read only when the delegate is invoked, not when the bulk is
            // created.
            return new DashboardCatalogRoleBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Stores the bulk and adds the created members to the collection.
        /// </summary>
        /// <param name="bulk">
        /// The bulk.
        /// </param>
        public void AddMany(DashboardCatalogRoleBulk bulk)
        {
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            // The executed bulk returns raw rows, and only rows that pass BelongsToCollection are
            // turned into members of this collection.
            GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
            List<ArrayList> data = generalBulk.Execute(GetObjectType());
            CreateMembers(data.Where(BelongsToCollection), default(DataLoadingType));
        }

        /// <summary>
        /// Both bulk entry points use the same factory class and differ only in the BulkLoadType
        /// passed, General here and ForLoading below.
        /// </summary>
        public IBulkGeneralLoad<DashboardCatalogRoles> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new DashboardCatalogRolesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new DashboardCatalogRolesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class DashboardCatalogRolesBulkLoadFactory :
             BulkLoadFactory,
             Metadata.Objects.Bulk.IBulkGeneralLoad<DashboardCatalogRoles>
        {
            private readonly DashboardCatalogRoles _collection;

            #region Constructors
            internal DashboardCatalogRolesBulkLoadFactory(
                Metadata.Objects.Bulk.BulkLoadType bulkLoadType,
                DashboardCatalogRoles collection, DataLoadingType loadingType,
                DataReturnType returnType)
                : base(bulkLoadType, collection.Repository,
                        Common.Metadata.ObjectDescriptors.DashboardCatalogRole, collection.SelectionSettings,
                        loadingType, returnType)
            {
                _collection = collection;
            }
            #endregion

            public override void Load()
            {
                // Load writes into this collection through its BulkLoadingCollectionAccess with
                // the flag false.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DashboardCatalogRole.PropertiesOwner, false);
            }

            public DashboardCatalogRoles LoadToCollection()
            {
                // LoadToCollection fills a new parentless collection with the flag true and
                // returns it, leaving _collection unchanged.
                DashboardCatalogRoles collection = Repository.Factory.CreateDashboardCatalogRoles(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DashboardCatalogRole.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion
    }
}
