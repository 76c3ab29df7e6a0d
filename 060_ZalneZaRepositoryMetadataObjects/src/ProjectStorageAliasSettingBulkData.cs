/*
 * Holds one row of ProjectStorageAliasSetting values for bulk processing, with each property
 * reading or writing a Data slot at the ordinal the ProjectStorageAliasSetting descriptor gives.
 * Rows are made by ProjectStorageAliasSettingBulk.AddData, which hands over the parent index and
 * the getter for the parent id. InitializeDefaultValues seeds several slots with typed defaults,
 * and ObjectType names the descriptor the bulk machinery uses for this row. The row owns no child
 * bulk, so it is a leaf in the bulk tree.
 */
using ZalneZa.Common.Database.Common;
using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class ProjectStorageAliasSettingBulkData : Bulk.BulkDataBase
    {
        internal ProjectStorageAliasSettingBulkData(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
            : base(13, parentIndex, parentGetter)
        {
        }

        public ZalneZa.Common.ObjectId ProjectStorageAliasID
        {
            // The setter stores the ObjectId unchanged; the getter passes whatever the slot holds
            // through DataConversion.ToObjectId.
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectStorageAlias.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectStorageAlias.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId DatabaseAuthenticationTypeID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDDatabaseAuthenticationType.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDDatabaseAuthenticationType.OrdinalIndex] = value; }
        }

        public bool Enabled
        {
            // Reading unboxes straight to bool, so a slot that is still null when read throws
            // NullReferenceException.
            get { return (bool)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Enabled.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Enabled.OrdinalIndex] = value; }
        }

        public string Username
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Username.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Username.OrdinalIndex] = value; }
        }

        public bool StoreUsername
        {
            get { return (bool)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.StoreUsername.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.StoreUsername.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Stored and returned as the plain string it was set to; no conversion happens here.
        /// </summary>
        public string Password
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Password.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Password.OrdinalIndex] = value; }
        }

        public bool StorePassword
        {
            get { return (bool)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.StorePassword.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.StorePassword.OrdinalIndex] = value; }
        }

        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public Objects.ProjectContentState ProjectContentState
        {
            // The slot holds the boxed int the setter wrote. The getter unboxes to int first, so a
            // value of any other boxed type throws InvalidCastException.
            get { return (Objects.ProjectContentState)((int)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        public bool IsProjectContentProtected
        {
            get { return (bool)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        public string Definition
        {
            get { return (string)Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Definition.OrdinalIndex]; }
            set { Data[Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Definition.OrdinalIndex] = value; }
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting; }
        }

        protected override void InitializeDefaultValues()
        {
            // Five slots get defaults by raw position: four are set to false and one to the int 0.
            // These positions must match the descriptor's property order, because the properties
            // index by ordinal.
            Data[4] = false;
            Data[6] = false;
            Data[8] = false;
            Data[10] = 0;
            Data[11] = false;
        }

        /// <summary>
        /// Empty because this row has no child bulk to contribute to dataList.
        /// </summary>
        protected override void PrepareChildData(List<Contracts.DataContracts.TypedObjectData> dataList)
        {
        }
    }
}
