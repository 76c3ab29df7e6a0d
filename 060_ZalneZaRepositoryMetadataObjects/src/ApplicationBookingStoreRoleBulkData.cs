/*
 * Defines the collection and item types for Application Booking Store Role rows, the middle level
 * of a bulk tree. The store's data object holds one collection of roles, and each role holds three
 * collections of its own. Role items keep scalar fields in the inherited Data array, at ordinal
 * slots from the ApplicationBookingStoreRole descriptor. They lazily create their child
 * collections with parent index 1 and a delegate returning the role's Id. PrepareChildData passes
 * the list it receives to whichever of those collections exist.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of Application Booking Store Role bulk objects.
    /// </summary>
    public sealed class ApplicationBookingStoreRoleBulk : BulkCollection
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Adding BulkData

        /// <summary>
        /// Adding a new BulkData.
        /// </summary>
        public ApplicationBookingStoreRoleBulkData AddData()
        {
            // The new role gets the collection's parent index and parent Id delegate, the same
            // pair every other role added here receives.
            var data = new ApplicationBookingStoreRoleBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }

        #endregion
    }

    /// <summary>
    /// Metadata object Application Booking Store Role bulk data.
    /// </summary>
    public sealed class ApplicationBookingStoreRoleBulkData : BulkDataBase
    {
        #region Fields

        /// <summary>
        /// Each of these stays null until its matching property is first read. PrepareChildData
        /// relies on that to skip unused child types.
        /// </summary>
        private ApplicationBookingStoreRoleAuthorizationObjectBulk _bulkApplicationBookingStoreRoleAuthorizationObject;
        private ApplicationBookingStoreRoleSettingBulk _bulkApplicationBookingStoreRoleSetting;
        private ApplicationBookingStoreRolePermissionBulk _bulkApplicationBookingStoreRolePermission;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Accessors

        /// <summary>
        /// ID Application Booking Store.
        /// </summary>
        public ObjectId ApplicationBookingStoreID
        {
            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]);
        }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.Name.OrdinalIndex] = value;
            get => (string)Data[ApplicationBookingStoreRole.ObjectType.Properties.Name.OrdinalIndex];
        }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.Description.OrdinalIndex] = value;
            get => (string)Data[ApplicationBookingStoreRole.ObjectType.Properties.Description.OrdinalIndex];
        }

        /// <summary>
        /// Child Order.
        /// </summary>
        public double? ChildOrder
        {

            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.ChildOrder.OrdinalIndex] = value;
            // Unboxes to double?, so a null slot reads as null. The slot must hold a boxed double
            // or null, because a boxed int would throw InvalidCastException.
            get => (double?)Data[ApplicationBookingStoreRole.ObjectType.Properties.ChildOrder.OrdinalIndex];
        }

        /// <summary>
        /// ID Project Content
        /// </summary>
        public ObjectId ProjectContentID
        {
            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStoreRole.ObjectType.Properties.IDProjectContent.OrdinalIndex]);
        }

        /// <summary>
        /// Project Content State.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as its int value. The getter unboxes that int and casts it back,
            // so a null slot throws NullReferenceException, and any int comes back as an enum
            // value even if no member has that value.
            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value;
            get => (ProjectContentState)(int)Data[ApplicationBookingStoreRole.ObjectType.Properties.ProjectContentState.OrdinalIndex];
        }

        /// <summary>
        /// Is Project Content Protected.
        /// </summary>
        public bool IsProjectContentProtected
        {
            set => Data[ApplicationBookingStoreRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value;
            // Unboxing to bool throws NullReferenceException on a null slot, so a value must be in
            // place before this is read.
            get => (bool)Data[ApplicationBookingStoreRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex];
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Metadata object type.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStoreRole;

        /// <summary>
        /// Initializes default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // These are literal slots, not OrdinalIndex lookups. Slot 2 starts as an empty string,
            // slot 6 as a boxed int 0 and slot 7 as a boxed false. A boxed int can be unboxed as
            // int but not as double?, so the type of each literal matters.
            Data[2] = string.Empty;
            Data[6] = 0;
            Data[7] = false;
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// Forwards the list in a fixed order, first authorization objects, then settings, then
        /// permissions, and only to collections already created.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Checks the field, not the property, so this never creates an empty collection.
            if (_bulkApplicationBookingStoreRoleAuthorizationObject != null)
                _bulkApplicationBookingStoreRoleAuthorizationObject.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingStoreRoleSetting != null)
                _bulkApplicationBookingStoreRoleSetting.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingStoreRolePermission != null)
                _bulkApplicationBookingStoreRolePermission.PrepareBulkExecution(dataList);
        }

        #endregion

        #region ApplicationBookingStoreRoleAuthorizationObjectBulk
        
        /// <summary>
        /// The first read creates the collection with parent index 1 and () =&gt; Id. The delegate
        /// reads this role's Id each time it is invoked, so an Id assigned after creation is still
        /// the one returned.
        /// </summary>
        public ApplicationBookingStoreRoleAuthorizationObjectBulk ApplicationBookingStoreRoleAuthorizationObjectBulk =>
            _bulkApplicationBookingStoreRoleAuthorizationObject ?? (_bulkApplicationBookingStoreRoleAuthorizationObject =
                new ApplicationBookingStoreRoleAuthorizationObjectBulk(1,
                                         () => Id)
                );

        #endregion

        #region ApplicationBookingStoreRoleSettingBulk

        /// <summary>
        /// Collection of ApplicationBookingStoreRoleSetting child objects.
        /// </summary>
        public ApplicationBookingStoreRoleSettingBulk ApplicationBookingStoreRoleSettingBulk =>
            _bulkApplicationBookingStoreRoleSetting ?? (_bulkApplicationBookingStoreRoleSetting =
                new ApplicationBookingStoreRoleSettingBulk(1,
                                                 () => Id)
                );

        #endregion

        #region ApplicationBookingStoreRolePermissionBulk
        
        /// <summary>
        /// Permission items add a further level: each ApplicationBookingStoreRolePermissionBulkData
        /// holds its own collection of registered role permissions.
        /// </summary>
        public ApplicationBookingStoreRolePermissionBulk ApplicationBookingStoreRolePermissionBulk =>
            _bulkApplicationBookingStoreRolePermission ?? (_bulkApplicationBookingStoreRolePermission =
                new ApplicationBookingStoreRolePermissionBulk(1,
                                         () => Id)
                );
        #endregion
    }
}
