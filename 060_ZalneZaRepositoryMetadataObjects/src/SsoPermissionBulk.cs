/*
 * Builds SSO permission rows, each of which can own a nested collection of role-permission rows.
 * The child collection is created only on the first read of SsoRolePermissionBulk.
 * PrepareChildData then passes the same output list down to it, so child rows reach the bulk list
 * only if a caller touched that property. Row fields live in Data slots addressed through the
 * SsoPermission descriptor ordinals.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoPermissionBulk : Bulk.BulkCollection
    {
        internal SsoPermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		public SsoPermissionBulkData AddData()
		{
			SsoPermissionBulkData ssoPermissionBulkData = new SsoPermissionBulkData(ParentIndex, ParentGetter);
			Append(ssoPermissionBulkData);
			return ssoPermissionBulkData;
		}
    }

    public sealed class SsoPermissionBulkData : Bulk.BulkDataBase
    {
        internal SsoPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

		public string Name
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPermission.Properties.Name.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPermission.Properties.Name.OrdinalIndex] = value; }
		}

		public string Description
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPermission.Properties.Description.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPermission.Properties.Description.OrdinalIndex] = value; }
		}

		public ObjectId IDXMLDefinition
		{
			// Uses a direct cast rather than DataConversion.ToObjectId, so the slot must already
			// hold an ObjectId value.
			get { return ((ObjectId)(Data[ObjectDescriptors.SsoPermission.Properties.IDXMLDefinition.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPermission.Properties.IDXMLDefinition.OrdinalIndex] = value; }
		}

		public string XMLDefinition
		{
			get { return ((string)(Data[ObjectDescriptors.SsoPermission.Properties.XMLDefinition.OrdinalIndex])); }
			set { Data[ObjectDescriptors.SsoPermission.Properties.XMLDefinition.OrdinalIndex] = value; }
		}

        /// <summary>
        /// Stays null until the SsoRolePermissionBulk property is read. PrepareChildData relies on
        /// that null to skip the child step.
        /// </summary>
        SsoRolePermissionBulk _bulkSsoRolePermission;

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.SsoPermission; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slot 1 starts as an empty string. It is addressed by fixed index, not through a
            // descriptor ordinal.
            Data[1] = string.Empty;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkSsoRolePermission != null)
                _bulkSsoRolePermission.PrepareBulkExecution(dataList);
        }

        public SsoRolePermissionBulk SsoRolePermissionBulk
        {
            // The lambda reads Id each time it runs, so children get the parent's id as it is at
            // that moment, not when this collection was built. The value 1 is the parent index
            // handed to the child.
            get { return _bulkSsoRolePermission ?? (_bulkSsoRolePermission = new SsoRolePermissionBulk(1, () => Id)); }
        }
    }
}
