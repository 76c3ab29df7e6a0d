/*
 * Builds rows that link a manual user to an SSO role. AddData appends a row tied to the
 * collection's parent, and each row exposes two ObjectId fields stored in Data slots found through
 * the SsoManualUserRole descriptor. Neither defaults nor child rows are involved.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoManualUserRoleBulk : Bulk.BulkCollection
    {
        internal SsoManualUserRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		public SsoManualUserRoleBulkData AddData()
		{
			SsoManualUserRoleBulkData ssoManualUserRoleBulkData = new SsoManualUserRoleBulkData(ParentIndex, ParentGetter);
			Append(ssoManualUserRoleBulkData);
			return ssoManualUserRoleBulkData;
		}
    }

    public sealed class SsoManualUserRoleBulkData : Bulk.BulkDataBase
    {
        /// <summary>
        /// The base receives 3 with the parent index and getter.
        /// </summary>
        internal SsoManualUserRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// The SsoManualUserID name is backed by the descriptor's IDCombAuthObj ordinal, not by a
		/// field with a matching name.
		/// </summary>
		public ObjectId SsoManualUserID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualUserRole.Properties.IDCombAuthObj.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualUserRole.Properties.IDCombAuthObj.OrdinalIndex] = value; }
		}

		public ObjectId SsoRoleID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.SsoManualUserRole.Properties.IDRole.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoManualUserRole.Properties.IDRole.OrdinalIndex] = value; }
		}

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoManualUserRole; }
        }

        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
