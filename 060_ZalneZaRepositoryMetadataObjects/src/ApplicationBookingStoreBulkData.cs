/*
 * Holds one Application Booking Store row for bulk execution, together with the child collections
 * that hang under it. The scalar properties read and write slots of the inherited Data array, and
 * each slot is picked by the ordinal index of a property in the ApplicationBookingStore
 * descriptor. Twelve child collections are created lazily on first access. Each one gets a first
 * constructor argument and a delegate that reads this object's Id when invoked. PrepareChildData
 * forwards the list it receives to every collection created so far. Children added after that call
 * are not part of that pass.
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
    /// Metadata object Application Booking Store bulk data.
    /// </summary>
    public sealed class ApplicationBookingStoreBulkData : BulkDataBase
    {
        #region Fields

        /// <summary>
        /// Each child collection stays null until its property is first read. PrepareChildData
        /// skips the null ones, so a child type that is never touched adds nothing to a bulk run.
        /// </summary>
        private ApplicationBookingStoreUserSettingBulk _bulkApplicationBookingStoreUserSetting;
        private ApplicationReportBulk _bulkApplicationReport;
        private ApplicationParticipationBulk _bulkApplicationParticipation;
        private ApplicationActivityLogBulk _bulkApplicationActivityLog;
        private ProjectConsolidationBulk _bulkProjectConsolidation;
        private ApplicationBookingStoreAliasBulk _bulkApplicationBookingStoreAlias;
        private ApplicationBookingLockBulk _bulkApplicationBookingLock;
        private ApplicationBookingDataBulk _bulkApplicationBookingData;
        private ApplicationBookingStoreRoleBulk _bulkApplicationBookingStoreRole;
        private ApplicationBookingStorePreferredRoleBulk _bulkApplicationBookingStorePreferredRole;
        private ApplicationBookingStoreUserPermissionBulk _bulkApplicationBookingStoreUserPermission;
        private ApplicationAttachmentBulk _bulkApplicationAttachment;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ApplicationBookingStoreBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            // The setter stores the string as given, null included. The getter is a plain cast, so
            // a null slot reads back as null and a non-string value throws InvalidCastException.
            set => Data[ApplicationBookingStore.ObjectType.Properties.Name.OrdinalIndex] = value;
            get => (string)Data[ApplicationBookingStore.ObjectType.Properties.Name.OrdinalIndex];
        }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            set => Data[ApplicationBookingStore.ObjectType.Properties.Description.OrdinalIndex] = value;
            get => (string)Data[ApplicationBookingStore.ObjectType.Properties.Description.OrdinalIndex];
        }

        /// <summary>
        /// ID Project.
        /// </summary>
        public ObjectId IDProject
        {
            set => Data[ApplicationBookingStore.ObjectType.Properties.IDProject.OrdinalIndex] = value;
            // The setter stores the ObjectId directly. Reads go through DataConversion.ToObjectId
            // rather than a cast, so the slot's content is converted on the way out.
            get => DataConversion.ToObjectId(Data[ApplicationBookingStore.ObjectType.Properties.IDProject.OrdinalIndex]);
        }

        /// <summary>
        /// ID Project Shared String.
        /// </summary>
        public ObjectId ProjectSharedStringID
        {
            // The property is named ProjectSharedStringID but reads and writes the descriptor's
            // IDProjectSharedString slot.
            set => Data[ApplicationBookingStore.ObjectType.Properties.IDProjectSharedString.OrdinalIndex] = value;
            get => DataConversion.ToObjectId(Data[ApplicationBookingStore.ObjectType.Properties.IDProjectSharedString.OrdinalIndex]);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Metadata object type.
        /// </summary>
        internal override ObjectDescriptor ObjectType => ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingStore;

        /// <summary>
        /// Initializes default values.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // Slot 1 starts as an empty string and no other slot is set here. The index is a
            // literal, not an OrdinalIndex lookup like the accessors use.
            Data[1] = string.Empty;
        }

        #endregion

        #region Child Properties

        /// <summary>
        /// Hands the shared list to each child collection that exists, in the order the fields are
        /// declared. Collections whose property was never read are skipped rather than created
        /// here.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Each check reads the field, not the property, so preparing children never creates an
            // empty collection as a side effect.
            if (_bulkApplicationBookingStoreUserSetting != null)
                _bulkApplicationBookingStoreUserSetting.PrepareBulkExecution(dataList);
            if (_bulkApplicationReport != null)
                _bulkApplicationReport.PrepareBulkExecution(dataList);
            if (_bulkApplicationParticipation != null)
                _bulkApplicationParticipation.PrepareBulkExecution(dataList);
            if (_bulkApplicationActivityLog != null)
                _bulkApplicationActivityLog.PrepareBulkExecution(dataList);
            if (_bulkProjectConsolidation != null)
                _bulkProjectConsolidation.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingStoreAlias != null)
                _bulkApplicationBookingStoreAlias.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingLock != null)
                _bulkApplicationBookingLock.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingData != null)
                _bulkApplicationBookingData.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingStoreRole != null)
                _bulkApplicationBookingStoreRole.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingStorePreferredRole != null)
                _bulkApplicationBookingStorePreferredRole.PrepareBulkExecution(dataList);
            if (_bulkApplicationBookingStoreUserPermission != null)
                _bulkApplicationBookingStoreUserPermission.PrepareBulkExecution(dataList);
            if (_bulkApplicationAttachment != null)
                _bulkApplicationAttachment.PrepareBulkExecution(dataList);
        }

        #endregion

        #region ApplicationBookingStoreUserSettingBulk

        /// <summary>
        /// Collection of ApplicationBookingStoreUserSetting child objects.
        /// </summary>
        public ApplicationBookingStoreUserSettingBulk ApplicationBookingStoreUserSettingBulk => 
            _bulkApplicationBookingStoreUserSetting ?? (_bulkApplicationBookingStoreUserSetting =
                new ApplicationBookingStoreUserSettingBulk(1,
                                                 () => Id)
                );

        #endregion

        #region ApplicationReportBulk
        
        /// <summary>
        /// Same lazy pattern as the user-setting collection. The first read stores a new collection
        /// in the field, later reads return that same instance, and only from then on does
        /// PrepareChildData reach it.
        /// </summary>
        public ApplicationReportBulk ApplicationReportBulk =>
            _bulkApplicationReport ?? (_bulkApplicationReport =
                new ApplicationReportBulk(1,
                                         () => Id)
                );
        #endregion

        #region ApplicationParticipationBulk
        
        public ApplicationParticipationBulk ApplicationParticipationBulk =>
            _bulkApplicationParticipation ?? (_bulkApplicationParticipation =
                new ApplicationParticipationBulk(1,
                                         () => Id)
                );
        #endregion

        #region ApplicationActivityLogBulk

        /// <summary>
        /// Passes 15 as the first constructor argument, where most sibling collections pass 1.
        /// </summary>
        public ApplicationActivityLogBulk ApplicationActivityLogBulk =>
            _bulkApplicationActivityLog ?? (_bulkApplicationActivityLog =
                new ApplicationActivityLogBulk(15,
                                         () => Id)
                );
        #endregion

        #region ProjectConsolidationBulk
        
        /// <summary>
        /// Passes 6 as the first argument. As with every child here, the () =&gt; Id delegate reads
        /// this object's Id each time it is invoked, so an Id assigned after the collection is
        /// created is still the one returned.
        /// </summary>
        public ProjectConsolidationBulk ProjectConsolidationBulk =>
            _bulkProjectConsolidation ?? (_bulkProjectConsolidation =
                new ProjectConsolidationBulk(6,
                                         () => Id)
                );
        #endregion

        #region ApplicationBookingStoreAliasBulk

        public ApplicationBookingStoreAliasBulk ApplicationBookingStoreAliasBulk =>
            _bulkApplicationBookingStoreAlias ?? (_bulkApplicationBookingStoreAlias =
                new ApplicationBookingStoreAliasBulk(1,
                                         () => Id)
                );
        #endregion

        #region ApplicationBookingLockBulk

        public ApplicationBookingLockBulk ApplicationBookingLockBulk =>
            _bulkApplicationBookingLock ?? (_bulkApplicationBookingLock =
                new ApplicationBookingLockBulk(1,
                                         () => Id)
                );
        #endregion

        #region ApplicationBookingDataBulk

        public ApplicationBookingDataBulk ApplicationBookingDataBulk => 
            _bulkApplicationBookingData ?? (_bulkApplicationBookingData =
                new ApplicationBookingDataBulk(1,
                                         () => Id)
                );
        #endregion

        #region ApplicationBookingStoreRoleBulk
        
        /// <summary>
        /// Role items carry three child collections of their own, which their own PrepareChildData
        /// forwards to.
        /// </summary>
        public ApplicationBookingStoreRoleBulk ApplicationBookingStoreRoleBulk =>
            _bulkApplicationBookingStoreRole ?? (_bulkApplicationBookingStoreRole =
                new ApplicationBookingStoreRoleBulk(1,
                                         () => Id)
                );
        
        #endregion

        #region ApplicationBookingStorePreferredRoleBulk
        
        public ApplicationBookingStorePreferredRoleBulk ApplicationBookingStorePreferredRoleBulk =>
            _bulkApplicationBookingStorePreferredRole ?? (_bulkApplicationBookingStorePreferredRole =
                new ApplicationBookingStorePreferredRoleBulk(1,
                                         () => Id)
                );
        #endregion

        #region ApplicationBookingStoreUserPermissionBulk

        public ApplicationBookingStoreUserPermissionBulk ApplicationBookingStoreUserPermissionBulk =>
            _bulkApplicationBookingStoreUserPermission ?? (_bulkApplicationBookingStoreUserPermission =
                new ApplicationBookingStoreUserPermissionBulk(3,
                                         () => Id)
                );
        #endregion

        #region ApplicationAttachmentBulk
        
        /// <summary>
        /// Passes 4 as the first argument. Like the others, this collection only joins preparation
        /// once this property has been read.
        /// </summary>
        public ApplicationAttachmentBulk ApplicationAttachmentBulk =>
            _bulkApplicationAttachment ?? (_bulkApplicationAttachment =
                new ApplicationAttachmentBulk(4,
                                         () => Id)
                );
        #endregion
    }
}
