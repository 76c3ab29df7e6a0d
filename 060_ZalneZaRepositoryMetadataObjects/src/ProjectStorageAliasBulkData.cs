/*
 * Holds one row of ProjectStorageAlias values for bulk processing, with each property mapped to a
 * Data slot by the ProjectStorageAlias descriptor's ordinal. Unlike the leaf rows, it can own a
 * child bulk of alias settings. That child collection is created on first access and asks this row
 * for its Id whenever it needs the parent id. When the bulk is prepared, PrepareChildData passes
 * the shared dataList on to the child bulk, so child rows are gathered along with this one.
 */
using ZalneZa.Common.Database.Common;
using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectStorageAliasBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// Stays null until ProjectStorageAliasSettingBulk is read, so rows that never get settings
        /// carry no child collection.
        /// </summary>
        private ProjectStorageAliasSettingBulk _bulkProjectStorageAliasSetting;

        internal ProjectStorageAliasBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(9, parentIndex, parentGetter)
        {
        }

        public ZalneZa.Common.ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDProject.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDProject.OrdinalIndex] = value; }
        }

        public string Name
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Name.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Description.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Description.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId StorageTypeID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDStorageType.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDStorageType.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public Objects.ProjectContentState ProjectContentState
        {
            // Stored as a boxed int. The getter unboxes to int before casting to the enum, so
            // anything other than an int in the slot throws.
            get { return (Objects.ProjectContentState)((int)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public string Definition
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Definition.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Definition.OrdinalIndex] = value; }
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectStorageAlias; }
        }

        protected override void InitializeDefaultValues()
        {
            // Defaults go in by raw slot position rather than by descriptor ordinal, so these
            // positions must match the descriptor's property order.
            Data[2] = string.Empty;
            Data[6] = 0;
            Data[7] = false;
        }

        protected override void PrepareChildData(List<Contracts.DataContracts.TypedObjectData> dataList)
        {
            // The null check skips rows whose child bulk was never touched, so no empty child
            // collection is created just to prepare it.
            if (_bulkProjectStorageAliasSetting != null)
                _bulkProjectStorageAliasSetting.PrepareBulkExecution(dataList);
        }

        public ProjectStorageAliasSettingBulk ProjectStorageAliasSettingBulk
        {
            // Created lazily with parent index 1. The lambda reads Id each time it runs, not when
            // the collection is made, so child rows see this row's Id as it stands whenever the
            // getter is invoked.
            get { return _bulkProjectStorageAliasSetting != null ? _bulkProjectStorageAliasSetting : _bulkProjectStorageAliasSetting = new ProjectStorageAliasSettingBulk(1, () => Id); }
        }
    }
}
