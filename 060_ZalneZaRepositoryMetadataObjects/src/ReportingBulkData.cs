/*
 * Holds one reporting record for bulk work and is the parent of thirteen child bulk collections.
 * Its scalar properties read and write base-class Data slots located through the Reporting
 * descriptor's ordinal indexes. Each child collection is created lazily on first read and gets a
 * getter that reads this record's Id when invoked, not when the collection is built.
 * PrepareChildData passes one shared list to every child collection that exists.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using ZalneZa.Common;

using ZalneZa.Common.Database.Common;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ReportingBulkData : BulkDataBase
    {
        internal ReportingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(11, parentIndex, parentGetter)
        { }

        public ObjectId IDProject
        {
            get { return Data[ObjectDescriptors.Reporting.Properties.IDProject.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.Reporting.Properties.IDProject.OrdinalIndex] = value; }
        }

        public String Name
        {
            get { return (String)Data[ObjectDescriptors.Reporting.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Reporting.Properties.Name.OrdinalIndex] = value; }
        }

        public String Description
        {
            get { return (String)Data[ObjectDescriptors.Reporting.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Reporting.Properties.Description.OrdinalIndex] = value; }
        }

        public ObjectId XMLDefinitionID
        {
            get { return Data[ObjectDescriptors.Reporting.Properties.IDXMLDefinition.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.Reporting.Properties.IDXMLDefinition.OrdinalIndex] = value; }
        }

        public ObjectId TypeID
        {
            get { return Data[ObjectDescriptors.Reporting.Properties.Type.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.Reporting.Properties.Type.OrdinalIndex] = value; }
        }

        public Int32 UpgradeVersion
        {
            // This unboxes directly to Int32. It throws if the slot is null or holds any other
            // boxed type, a boxed Int64 for example.
            get { return (Int32)Data[ObjectDescriptors.Reporting.Properties.UpgradeVersion.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Reporting.Properties.UpgradeVersion.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return Data[ObjectDescriptors.Reporting.Properties.IDProjectContent.OrdinalIndex].ToObjectId(); }
            set { Data[ObjectDescriptors.Reporting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The setter stores a boxed Int32, so the getter unboxes to Int32 first and then
            // converts to the enum.
            get { return (ProjectContentState)(Int32)Data[ObjectDescriptors.Reporting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Reporting.Properties.ProjectContentState.OrdinalIndex] = (Int32)value; }
        }

        public Boolean IsProjectContentProtected
        {
            get { return (Boolean)Data[ObjectDescriptors.Reporting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Reporting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public String SettingXML
        {
            get { return (String)Data[ObjectDescriptors.Reporting.Properties.SettingXML.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Reporting.Properties.SettingXML.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Names the Reporting descriptor, the same one whose ordinal indexes every property
        /// accessor here uses.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.Reporting; }
        }

        protected override void InitializeDefaultValues()
        {
            // These use literal slot numbers, not descriptor ordinals. Slot 2 gets an empty
            // string, and slots 6, 8 and 9 get 0, 0 and false. They must be revised by hand if the
            // Reporting descriptor's ordering changes.
            Data[2] = String.Empty;

            Data[6] = 0;
            Data[8] = 0;
            Data[9] = false;
        }

        /// <summary>
        /// The null checks matter because a collection exists only after its property has been
        /// read. A child type that was never touched is skipped. Every call gets the same dataList,
        /// in this fixed order from slices through aliases.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkReportingSlice != null) _bulkReportingSlice.PrepareBulkExecution(dataList);
            if (_bulkReportingPreferredRole != null) _bulkReportingPreferredRole.PrepareBulkExecution(dataList);
            if (_bulkReportingRole != null) _bulkReportingRole.PrepareBulkExecution(dataList);
            if (_bulkReportingUserSetting != null) _bulkReportingUserSetting.PrepareBulkExecution(dataList);
            if (_bulkReportingUserPermission != null) _bulkReportingUserPermission.PrepareBulkExecution(dataList);
            if (_bulkReportingPOVLayout != null) _bulkReportingPOVLayout.PrepareBulkExecution(dataList);
            if (_bulkReportingPOVAreaBackground != null) _bulkReportingPOVAreaBackground.PrepareBulkExecution(dataList);
            if (_bulkReportingFolder != null) _bulkReportingFolder.PrepareBulkExecution(dataList);
            if (_bulkReportingBookFolder != null) _bulkReportingBookFolder.PrepareBulkExecution(dataList);
            if (_bulkReportingSchedule != null) _bulkReportingSchedule.PrepareBulkExecution(dataList);
            if (_bulkReportingJoinedUser != null) _bulkReportingJoinedUser.PrepareBulkExecution(dataList);
            if (_bulkReportingScript != null) _bulkReportingScript.PrepareBulkExecution(dataList);
            if (_bulkReportingAlias != null) _bulkReportingAlias.PrepareBulkExecution(dataList);
        }

        #region Child objects

        /// <summary>
        /// Stays null until ReportingSliceBulk is first read. Every child field below follows the
        /// same pattern.
        /// </summary>
        private ReportingSliceBulk _bulkReportingSlice;

        public ReportingSliceBulk ReportingSliceBulk
        {
            // Creates the collection on first read and returns the same instance after that. The
            // () => Id lambda captures this record, so the value it yields is whatever Id holds at
            // the moment the getter is invoked.
            get { return _bulkReportingSlice ?? (_bulkReportingSlice = new ReportingSliceBulk(1, () => Id)); }
        }

        private ReportingPreferredRoleBulk _bulkReportingPreferredRole;

        public ReportingPreferredRoleBulk ReportingPreferredRoleBulk
        {
            get { return _bulkReportingPreferredRole ?? (_bulkReportingPreferredRole = new ReportingPreferredRoleBulk(1, () => Id)); }
        }

        private ReportingRoleBulk _bulkReportingRole;

        public ReportingRoleBulk ReportingRoleBulk
        {
            get { return _bulkReportingRole ?? (_bulkReportingRole = new ReportingRoleBulk(1, () => Id)); }
        }

        private ReportingUserSettingBulk _bulkReportingUserSetting;

        public ReportingUserSettingBulk ReportingUserSettingBulk
        {
            get { return _bulkReportingUserSetting ?? (_bulkReportingUserSetting = new ReportingUserSettingBulk(1, () => Id)); }
        }

        private ReportingUserPermissionBulk _bulkReportingUserPermission;

        public ReportingUserPermissionBulk ReportingUserPermissionBulk
        {
            // The parent index literal differs between collections (1, 3, 7 or 2). Each collection
            // passes its own index unchanged to every item it creates through AddData.
            get { return _bulkReportingUserPermission ?? (_bulkReportingUserPermission = new ReportingUserPermissionBulk(3, () => Id)); }
        }

        private ReportingPOVLayoutBulk _bulkReportingPOVLayout;

        public ReportingPOVLayoutBulk ReportingPOVLayoutBulk
        {
            get { return _bulkReportingPOVLayout ?? (_bulkReportingPOVLayout = new ReportingPOVLayoutBulk(3, () => Id)); }
        }

        private ReportingPOVAreaBackgroundBulk _bulkReportingPOVAreaBackground;

        public ReportingPOVAreaBackgroundBulk ReportingPOVAreaBackgroundBulk
        {
            get { return _bulkReportingPOVAreaBackground ?? (_bulkReportingPOVAreaBackground = new ReportingPOVAreaBackgroundBulk(1, () => Id)); }
        }

        private ReportingFolderBulk _bulkReportingFolder;

        public ReportingFolderBulk ReportingFolderBulk
        {
            get { return _bulkReportingFolder ?? (_bulkReportingFolder = new ReportingFolderBulk(7, () => Id)); }
        }

        private ReportingBookFolderBulk _bulkReportingBookFolder;

        public ReportingBookFolderBulk ReportingBookFolderBulk
        {
            get { return _bulkReportingBookFolder ?? (_bulkReportingBookFolder = new ReportingBookFolderBulk(2, () => Id)); }
        }

        private ReportingScheduleBulk _bulkReportingSchedule;

        public ReportingScheduleBulk ReportingScheduleBulk
        {
            get { return _bulkReportingSchedule ?? (_bulkReportingSchedule = new ReportingScheduleBulk(1, () => Id)); }
        }

        private ReportingJoinedUserBulk _bulkReportingJoinedUser;

        public ReportingJoinedUserBulk ReportingJoinedUserBulk
        {
            get { return _bulkReportingJoinedUser ?? (_bulkReportingJoinedUser = new ReportingJoinedUserBulk(1, () => Id)); }
        }

        private ReportingScriptBulk _bulkReportingScript;

        public ReportingScriptBulk ReportingScriptBulk
        {
            get { return _bulkReportingScript ?? (_bulkReportingScript = new ReportingScriptBulk(1, () => Id)); }
        }

        private ReportingAliasBulk _bulkReportingAlias;

        /// <summary>
        /// This is the last child. A new child collection added to this region also needs its own
        /// null-checked call in PrepareChildData, or its entries are never passed the shared list.
        /// </summary>
        public ReportingAliasBulk ReportingAliasBulk
        {
            get { return _bulkReportingAlias ?? (_bulkReportingAlias = new ReportingAliasBulk(2, () => Id)); }
        }

        #endregion Child objects
    }
}
