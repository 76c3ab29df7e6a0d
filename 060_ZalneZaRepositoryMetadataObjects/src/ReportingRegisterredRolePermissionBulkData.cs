/*
 * Holds one reporting registerred role permission row for a bulk operation. It links a role
 * permission id and a registerred application id through the ReportingRegisterredRolePermission
 * descriptor's ordinals.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections.Generic;
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
	using Bulk;
    using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

    public sealed class ReportingRegisterredRolePermissionBulkData : BulkDataBase
	{
	    /// <summary>
	    /// Passes 3 with the parent index and getter to the base;
	    /// ReportingRegisterredRolePermissionBulk.AddData creates instances.
	    /// </summary>
	    internal ReportingRegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
		    : base(3, parentIndex, parentGetter)
	    {
	    }

        public ObjectId ReportingRolePermissionID
        {
            // Backed by the IDRolePerm slot; reads convert through DataConversion.ToObjectId, and
            // writes store the ObjectId unconverted.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex] = value; }
        }
        public ObjectId RegisterredApplicationID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
        }

	    internal override ObjectDescriptor ObjectType
	    {
		    get { return ObjectDescriptors.ReportingRegisterredRolePermission; }
	    }

	    /// <summary>
	    /// Neither defaults nor child rows are produced for this row.
	    /// </summary>
	    protected override void InitializeDefaultValues()
	    {
	    }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
	    {
	    }
	}
}
