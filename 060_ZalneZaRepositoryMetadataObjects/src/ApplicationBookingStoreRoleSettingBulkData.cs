/*
 * Holds one row of role-setting values for a bulk operation as a fixed array of seven slots. Each
 * typed property reads and writes its slot at the ordinal index that the
 * ApplicationBookingStoreRoleSetting descriptor gives. The parent position and parent id getter go
 * to BulkDataBase unchanged.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using PostSharp.Patterns.Contracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Bulk version of variables <see cref="ApplicationBookingStoreRoleSetting"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationBookingStoreRoleSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// The 7 is the slot count handed to BulkDataBase, so it sizes Data. parentGetter is a
        /// function rather than an id, so the parent id can be read when it is needed instead of at
        /// construction.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(7, parentIndex, parentGetter)
		{
		}

        public ObjectId IDRole
        {
            // Reads pass the raw slot through DataConversion.ToObjectId. Writes store the ObjectId
            // as given, so the conversion happens only on the way out.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDRole.OrdinalIndex] = value; }
        }

        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        public string Value
        {
            get { return (string)Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.Value.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The slot holds a boxed int, so it is unboxed to int before the enum cast. The setter
            // stores (int)value for this reason; storing the enum itself would make the unboxing
            // throw.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            // A direct unboxing cast, so the slot must already hold a bool.
            // InitializeDefaultValues puts false into slot 6 for a row whose flag is never set.
            get { return (bool)Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingStoreRoleSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ApplicationBookingStoreRoleSetting; } }

        /// <summary>
        /// Writes slots 5 and 6 by fixed number rather than through the descriptor, giving 0 and
        /// false. These are the slots the two value-type getters unbox.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            this.Data[5] = 0;
            this.Data[6] = false;
        }

        /// <summary>
        /// Role settings have no child rows, so nothing is added to dataList.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
