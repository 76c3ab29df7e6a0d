/*
 * Builds rows that link a manual group to an SSO role. AddData appends a row tied to the
 * collection's parent, and each row holds two ObjectId fields in Data slots found through the
 * SsoManualGroupRole descriptor. No defaults are set and no child rows are prepared.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoManualGroupRoleBulk : Bulk.BulkCollection
    {
        internal SsoManualGroupRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		public SsoManualGroupRoleBulkData AddData()
		{
			SsoManualGroupRoleBulkData ssoManualGroupRoleBulkData = new SsoManualGroupRoleBulkData(ParentIndex, ParentGetter);
			Append(ssoManualGroupRoleBulkData);
			return ssoManualGroupRoleBulkData;
		}
    }

    public sealed class SsoManualGroupRoleBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 3 together with the parent index and the parent getter.
        /// </summary>
        internal SsoManualGroupRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// The SsoManualGroupID name is backed by the descriptor's IDCombAuthObj ordinal, so a
		/// search for a ManualGroup column name will not find it.
		/// </summary>
		public ObjectId SsoManualGroupID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualGroupRole.Properties.IDCombAuthObj.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualGroupRole.Properties.IDCombAuthObj.OrdinalIndex] = value; }
		}

		public ObjectId SsoRoleID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualGroupRole.Properties.IDRole.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualGroupRole.Properties.IDRole.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoManualGroupRole; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
