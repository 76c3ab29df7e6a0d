/*
 * Manages a collection of DashboardCatalogRoleSetting members that belong to a parent object.
 * GetOrSelect resolves one member by id, trying the repository cache first and then loading a
 * one-id collection. Add creates new members stamped with the parent's id as IDRole, and
 * OnObjectAdded takes in members reported by insert notifications. The nested view factory builds
 * read-only filtered copies, and the bulk methods store or load many rows at once. Every path gets
 * members from the repository factory and initializes them only when the returned instance is not
 * yet valid. Collections created with a null parent act as one-off loaders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


using DescriptorClasses = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Exceptions;

using ObjectIdCommon = ZalneZa.Common.ObjectId;

using ZalneZa.Common.Exceptions;







namespace ZalneZa.Repository.Metadata.Objects
{
    public class DashboardCatalogRoleSettings : DataCollectionBase<DashboardCatalogRoleSetting>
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
        internal static DashboardCatalogRoleSetting GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null at once, without touching the cache or loading
            // anything.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DashboardCatalogRoleSetting setting;
                // The cache lookup runs for the user that RepositoryLibraryUserContext gives for
                // this repository's registration id, not for CurrentUser. When the lookup fails,
                // the code falls through to a load.
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out setting, checkTypeConsistency))
                    return setting;

                // A collection with no parent is built only to load this single id. If the factory
                // returns null, the method ends with null.
                DashboardCatalogRoleSettings collection = repository.Factory.CreateDashboardCatalogRoleSettings(null, true);
                if (collection != null)
                {
                    // Initialize the collection with one Id only.
                    collection.Init(id);
                    // GetOnlyOne is called on the one-id collection, and its result is returned
                    // unchanged.
                    return collection.GetOnlyOne();
                }
            }
            // Reached for a null or empty id and when the factory returns no collection.
            return null;
        }

        /// <summary>
        /// Creates a new instance of the collection.
        /// </summary>
        /// <param name="parent"></param>
        protected internal DashboardCatalogRoleSettings(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion





        #region Member access methods







        #endregion

        #region Member creation methods

        /// <summary>
        /// This descriptor is passed to the read-only exceptions and to the bulk execution in
        /// AddMany.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardCatalogRoleSetting;
        }

        internal override DashboardCatalogRoleSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from the row's IdProperty column and rebuilt from its string form, so
            // the raw value is converted rather than cast.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DashboardCatalogRoleSetting dashboardCatalogRoleSetting = Repository.Factory.CreateDashboardCatalogRoleSetting(id);
            // The row data is applied only to an instance that is not yet valid. An already valid
            // instance is returned as it is, and a null from the factory is passed through.
            if (dashboardCatalogRoleSetting != null && !dashboardCatalogRoleSetting.IsValid)
                dashboardCatalogRoleSetting.InitObjectData(data, loadingType);
            return dashboardCatalogRoleSetting;
        }

        #endregion

        #region Add contract implementation
        /// <summary>
        /// Generates a fresh id with ObjectId.NewId and delegates to the id overload.
        /// </summary>
        public DashboardCatalogRoleSetting Add()
        {
            return Add(ObjectId.NewId());
        }

        public DashboardCatalogRoleSetting Add(ZalneZa.Common.ObjectId id)
        {
            DashboardCatalogRoleSetting newDataObject = null;

            // A read-only collection, such as a filtered view, throws
            // CollectionIsReadOnlyException instead of returning null.
            if (!IsReadOnly)
            {
                DashboardCatalogRoleSetting dataObject = Repository.Factory.CreateDashboardCatalogRoleSetting(id);
                // When the factory returns null or an already valid object for this id, nothing is
                // added and Add returns null.
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitNewObject();
                    // The IDRole setter validates and stores the value, then calls
                    // OnObjectParentChanged, which links the new member to its parent. Reading
                    // ParentObject.Id needs a non-null ParentObject, so this line cannot succeed
                    // on the parentless collections used by GetOrSelect.
                    dataObject.IDRole = ParentObject.Id;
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
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored on read-only views and while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Unlike CreateMember, this casts the id directly, so the notification data must
                // already hold an ObjectId at that index or the cast throws InvalidCastException.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                DashboardCatalogRoleSetting dataObject = Repository.Factory.CreateDashboardCatalogRoleSetting(id);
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
        public DashboardCatalogRoleSettingsViewFactory ViewFactory
        {
            // Each read creates a new factory wrapper around this collection.
            get { return new DashboardCatalogRoleSettingsViewFactory(this); }
        }

        #endregion

        #region CollectionViewFactory implementation

        /// <summary>
        /// This collection can be used as a static view factory for its members.
        /// </summary>
        /// 
        public sealed class DashboardCatalogRoleSettingsViewFactory : CollectionViewFactory<DashboardCatalogRoleSettings, DashboardCatalogRoleSetting>
        {

            #region Constructors
            /// <summary>
            /// Creates a new instance of the specific collection view factory.
            /// </summary>
            /// <param name="collection"></param>
            internal DashboardCatalogRoleSettingsViewFactory(DashboardCatalogRoleSettings collection)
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
            public DashboardCatalogRoleSettings CreateFilteredView(Common.Metadata.Selection.SelectionFilter filter)
            {
                // The filter is validated before any view is created, because filter.ToString() is
                // used below.
                ArgumentValidator.IsNotNull("filter", filter);

                DashboardCatalogRoleSettings view = Collection.Repository.Factory.CreateDashboardCatalogRoleSettings(null, true);
                if (view != null)
                {
                    // The view is initialized from the source collection and then gets the
                    // filter's string form as a custom filter. Marking it read-only makes Add and
                    // AddMany throw and makes OnObjectAdded ignore notifications.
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
        public DashboardCatalogRoleSettingBulk CreateBulk()
        {
            // The delegate reads ParentObject.Id only when it is invoked, so the parent id comes
            // from that later moment, not from when the bulk is created.
            return new DashboardCatalogRoleSettingBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Stores the bulk and adds the created members to the collection.
        /// </summary>
        /// <param name="bulk">
        /// The bulk.
        /// </param>
        public void AddMany(DashboardCatalogRoleSettingBulk bulk)
        {
            if (IsReadOnly)
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            // The bulk is turned into a general bulk and executed for this object type, which
            // yields raw rows. Only rows that pass BelongsToCollection become members; the other
            // rows are left out of this collection.
            GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
            List<ArrayList> data = generalBulk.Execute(GetObjectType());
            CreateMembers(data.Where(BelongsToCollection), default(DataLoadingType));
        }

        /// <summary>
        /// Both bulk entry points build the same factory class. They differ only in the
        /// BulkLoadType they pass, General here and ForLoading below.
        /// </summary>
        public IBulkGeneralLoad<DashboardCatalogRoleSettings> CreateBulkLoad(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new DashboardCatalogRoleSettingsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = default(DataLoadingType), DataReturnType returnType = DataReturnType.Data)
        {
            return new DashboardCatalogRoleSettingsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class DashboardCatalogRoleSettingsBulkLoadFactory :
             BulkLoadFactory,
             Metadata.Objects.Bulk.IBulkGeneralLoad<DashboardCatalogRoleSettings>
        {
            private readonly DashboardCatalogRoleSettings _collection;

            #region Constructors
            internal DashboardCatalogRoleSettingsBulkLoadFactory(
                Metadata.Objects.Bulk.BulkLoadType bulkLoadType,
                DashboardCatalogRoleSettings collection, DataLoadingType loadingType,
                DataReturnType returnType)
                : base(bulkLoadType, collection.Repository,
                        Common.Metadata.ObjectDescriptors.DashboardCatalogRoleSetting, collection.SelectionSettings,
                        loadingType, returnType)
            {
                _collection = collection;
            }
            #endregion

            public override void Load()
            {
                // Load fills this collection through its BulkLoadingCollectionAccess with the flag
                // false, while LoadToCollection passes true for a new collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DashboardCatalogRoleSetting.PropertiesOwner, false);
            }

            public DashboardCatalogRoleSettings LoadToCollection()
            {
                // The target is a new parentless collection, separate from _collection, although
                // the selection settings handed to the base constructor came from _collection.
                DashboardCatalogRoleSettings collection = Repository.Factory.CreateDashboardCatalogRoleSettings(null, true);
                LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DashboardCatalogRoleSetting.PropertiesOwner, true);
                return collection;
            }
        }
        #endregion

        #endregion
    }
}
