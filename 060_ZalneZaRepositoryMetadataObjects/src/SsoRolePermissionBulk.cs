/*
 * Collects SsoRolePermission rows, each pairing a permission id with a role id. AddData binds a
 * new row to the collection's parent index and parent getter, appends it, and returns it for the
 * caller to fill in. The row has no defaults and no children, so both preparation hooks do
 * nothing.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// SsoRolePermission
	/// </summary>
	public sealed class SsoRolePermissionBulk : BulkCollection
	{
		internal SsoRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		public SsoRolePermissionBulkData AddData()
		{
			SsoRolePermissionBulkData child = new SsoRolePermissionBulkData(ParentIndex, ParentGetter);
			Append(child);
			return child;
		}
	}

	/// <summary>
	/// SsoRolePermission
	/// </summary>
	public sealed class SsoRolePermissionBulkData : BulkDataBase
	{
		internal SsoRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(3, parentIndex, parentGetter)
		{
		}

		#region Properties

		/// <summary>
		/// SsoPermissionID
		/// </summary>
		public ObjectId SsoPermissionID
		{
			// Converts the stored value with DataConversion.ToObjectId instead of casting it
			// directly, unlike the string and number getters in these classes.
			get { return DataConversion.
					ToObjectId(Data[ObjectDescriptors.SsoRolePermission.Properties.IDPerm.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoRolePermission.Properties.IDPerm.OrdinalIndex] = value; }
		}

		/// <summary>
		/// SsoRoleID
		/// </summary>
		public ObjectId SsoRoleID
		{
			get { return DataConversion.
					ToObjectId(Data[ObjectDescriptors.SsoRolePermission.Properties.IDRole.OrdinalIndex]); }
			set { Data[ObjectDescriptors.SsoRolePermission.Properties.IDRole.OrdinalIndex] = value; }
		}


		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.SsoRolePermission; } }

		protected override void InitializeDefaultValues()
		{
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}

		#endregion
	}
}
