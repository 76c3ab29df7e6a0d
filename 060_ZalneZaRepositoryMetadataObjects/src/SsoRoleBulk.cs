/*
 * Collects SSO role rows: AddData makes an SsoRoleBulkData bound to this collection's parent index
 * and parent getter, appends it to the collection, and returns it for the caller to fill.
 */
using System;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoRoleBulk : Bulk.BulkCollection
    {
        internal SsoRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		public SsoRoleBulkData AddData()
		{
			SsoRoleBulkData ssoRoleBulkData = new SsoRoleBulkData(ParentIndex, ParentGetter);
			Append(ssoRoleBulkData);
			return ssoRoleBulkData;
		}
    }
}
