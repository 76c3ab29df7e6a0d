/*
 * Holds one SsoRole record for bulk execution, with Name and Description kept in the base class's
 * Data slots at the ordinals the SsoRole descriptor gives. Five child collections hang off the
 * record, and each is built only on first access through its property. Each child gets a getter
 * that returns this record's Id. When the base class asks for child data, PrepareChildData passes
 * the shared list to every child that has been created, so child kinds never touched add nothing.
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
	/// SsoRole
	/// </summary>
	public sealed class SsoRoleBulkData : BulkDataBase
	{
		/// <summary>
		/// Stays null until the matching property is first read, and PrepareChildData takes null to
		/// mean this child kind was never touched.
		/// </summary>
		private SsoCustomGroupRoleBulk _bulkSsoCustomGroupRole = null;
		private SsoCustomUserRoleBulk _bulkSsoCustomUserRole = null;
		private SsoManualGroupRoleBulk _bulkSsoManualGroupRole = null;
		private SsoManualUserRoleBulk _bulkSsoManualUserRole = null;
		private SsoRolePermissionBulk _bulkSsoRolePermission = null;

		internal SsoRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(3, parentIndex, parentGetter)
		{
		}

		#region Properties

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return (string)Data[ObjectDescriptors.SsoRole.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoRole.Properties.Name.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get { return (string)Data[ObjectDescriptors.SsoRole.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoRole.Properties.Description.OrdinalIndex] = value; }
		}


		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.SsoRole; } }

		protected override void InitializeDefaultValues()
		{
			// Only slot 1 gets a default here, and every other slot keeps whatever the base class
			// leaves in it.
			Data[1] = string.Empty;
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			// Children are prepared in a fixed order on every call: custom group, custom user,
			// manual group, manual user, then permission.
			if (_bulkSsoCustomGroupRole != null)
			{
				_bulkSsoCustomGroupRole.PrepareBulkExecution(dataList);
			}

			if (_bulkSsoCustomUserRole != null)
			{
				_bulkSsoCustomUserRole.PrepareBulkExecution(dataList);
			}

			if (_bulkSsoManualGroupRole != null)
			{
				_bulkSsoManualGroupRole.PrepareBulkExecution(dataList);
			}

			if (_bulkSsoManualUserRole != null)
			{
				_bulkSsoManualUserRole.PrepareBulkExecution(dataList);
			}

			if (_bulkSsoRolePermission != null)
			{
				_bulkSsoRolePermission.PrepareBulkExecution(dataList);
			}

		}

		/// <summary>
		/// The lambda reads Id when the child calls it, not when the child is built, so a child
		/// created early still sees the value Id has at that later moment.
		/// </summary>
		public SsoCustomGroupRoleBulk SsoCustomGroupRoleBulk { get { return _bulkSsoCustomGroupRole ?? (_bulkSsoCustomGroupRole = new SsoCustomGroupRoleBulk(2, () => Id)); } }

		public SsoCustomUserRoleBulk SsoCustomUserRoleBulk { get { return _bulkSsoCustomUserRole ?? (_bulkSsoCustomUserRole = new SsoCustomUserRoleBulk(2, () => Id)); } }

		public SsoManualGroupRoleBulk SsoManualGroupRoleBulk { get { return _bulkSsoManualGroupRole ?? (_bulkSsoManualGroupRole = new SsoManualGroupRoleBulk(2, () => Id)); } }

		public SsoManualUserRoleBulk SsoManualUserRoleBulk { get { return _bulkSsoManualUserRole ?? (_bulkSsoManualUserRole = new SsoManualUserRoleBulk(2, () => Id)); } }

		public SsoRolePermissionBulk SsoRolePermissionBulk { get { return _bulkSsoRolePermission ?? (_bulkSsoRolePermission = new SsoRolePermissionBulk(2, () => Id)); } }

		#endregion
	}
}
