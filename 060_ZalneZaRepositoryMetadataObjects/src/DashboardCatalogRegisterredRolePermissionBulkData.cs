using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Class for bulk execution of DashboardCatalogRegisterredRolePermission
	/// </summary>
	public sealed class DashboardCatalogRegisterredRolePermissionBulkData : BulkDataBase
	{
		#region Ctors

		/// <summary>
		/// Three field slots. The owning role permission fills the parent slot through index 1.
		/// </summary>
		internal DashboardCatalogRegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(3, parentIndex, parentGetter)
		{
		}

		#endregion

		#region Public properties:


           
		/// <summary>
		/// Gets the ID of the Dashboard Catalog Role Permission.
		/// </summary>
		/// <value>
		/// The ID of the Dashboard Catalog Role Permission.
		/// </value>
		public ObjectId DashboardCatalogRolePermissionID
		{
			// Holds the owning role permission's Id. It is read through DataConversion because the
			// slot is an untyped object.
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRegisterredRolePermission.ObjectType.Properties.IDRolePerm.OrdinalIndex]); }
			set { Data[DashboardCatalogRegisterredRolePermission.ObjectType.Properties.IDRolePerm.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the ID of the registerred application.
		/// </summary>
		/// <value>
		/// The ID of the registerred application.
		/// </value>
		public ObjectId RegisterredApplicationID
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication.OrdinalIndex]); }
			set { Data[DashboardCatalogRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
		}

		#endregion


		#region BulkDataBase overrides

		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogRegisterredRolePermission; } }


		/// <summary>
		/// Both fields are IDs, so no defaults are needed to keep the getters from failing on null.
		/// </summary>
		protected override void InitializeDefaultValues() { }
		
		/// <summary>
		/// A leaf record with no children to add to the list.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList) { }

		#endregion
	}
}
