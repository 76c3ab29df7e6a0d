using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection of objects used to create multiple DataLinkModelRoleSetting instances.
    /// </summary>
    public sealed class DataLinkModelRoleSettingBulk : BulkCollection
    {
        /// <summary>
        /// parentIndex and parentGetter are passed unchanged to each data entry created by AddData.
        /// </summary>
        internal DataLinkModelRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Adds new Object creation data to the bulk used to create multiple Object instances.
        /// </summary>
        /// <returns>An object holding the DataLinkModelRoleSetting data that should be added to the bulk.</returns>
        public DataLinkModelRoleSettingBulkData AddData()
        {
            // Each entry gets the parent getter, so the parent id is resolved when the bulk runs.
            DataLinkModelRoleSettingBulkData data = new DataLinkModelRoleSettingBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data;
        }
    }

    /// <summary>
    /// A class holding the data for the DataLinkModelRoleSetting object used to create multiple Object instances.
    /// </summary>
    public sealed class DataLinkModelRoleSettingBulkData : BulkDataBase
	{
		/// <summary>
		/// 7 is the property count and must match InitialCapacity of DataLinkModelRoleSetting.
		/// </summary>
		internal DataLinkModelRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(7, parentIndex, parentGetter)
        {
        }
    
        /// <summary>
        /// Gets or sets the idrole property.
        /// </summary>
        /// <value>The idrole property.</value>
        public ObjectId IDRole
        {
            get
            {
                return Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDRole.OrdinalIndex].ToObjectId();
            }
            set
            {
                Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDRole.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the idsetting property.
        /// </summary>
        /// <value>The idsetting property.</value>
        public ObjectId SettingID
        {
            get
            {
                return Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDSetting.OrdinalIndex].ToObjectId();
            }
            set
            {
                Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDSetting.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value property.
        /// </summary>
        /// <value>The value property.</value>
        public string Value
        {
            get
            {
                return (string)Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.Value.OrdinalIndex];
            }
            set
            {
                Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.Value.OrdinalIndex] = value;
            }
        }
    
        /// <summary>
        /// Gets or sets the contentidproject property.
        /// </summary>
        /// <value>The contentidproject property.</value>
        public ObjectId ProjectContentID
        {
            get
            {
                return Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDProjectContent.OrdinalIndex].ToObjectId();
            }
            set
            {
                Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value;
            }
        }

        /// <summary>
        /// Gets or sets the projectcontentstate property.
        /// </summary>
        /// <value>The projectcontentstate property.</value>
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Unboxes as int first, so the slot must hold a boxed int; InitializeDefaultValues
                // sets 0.
                return (ProjectContentState)(int)Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.ProjectContentState.OrdinalIndex];
            }
            set
            {
                Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the isprojectcontentprotected property.
        /// </summary>
        /// <value>The isprojectcontentprotected property.</value>
        public bool IsProjectContentProtected
        {
            get
            {
                // Unboxes the slot as bool, which needs the default false written by
                // InitializeDefaultValues.
                return (bool)Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex];
            }
            set
            {
                Data[ObjectDescriptors.DataLinkModelRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value;
            }
        }

        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.DataLinkModelRoleSetting;
            }
        }

        /// <summary>
        /// Slots 5 and 6 are taken as the ProjectContentState and IsProjectContentProtected
        /// ordinals, matching the typed defaults in DataLinkModelRoleSetting. If the property order
        /// changes, these indexes must change with it.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[5] = 0;
            Data[6] =  false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
