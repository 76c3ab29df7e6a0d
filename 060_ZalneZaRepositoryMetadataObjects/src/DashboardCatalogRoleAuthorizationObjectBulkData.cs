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
	/// Class for bulk execution of DashboardCatalogRoleAuthorizationObject
	/// </summary>
	public sealed class DashboardCatalogRoleAuthorizationObjectBulkData : BulkDataBase
	{
		#region Ctors

		/// <summary>
		/// Three field slots. The owning role collection fills the parent slot through index 1.
		/// </summary>
		internal DashboardCatalogRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(3, parentIndex, parentGetter)
		{
		}

		#endregion

		#region Public properties:


           
		/// <summary>
		/// Gets the ID of the Dashboard Catalog Role.
		/// </summary>
		/// <value>
		/// The ID of the Dashboard Catalog Role.
		/// </value>
		public ObjectId DashboardCatalogRoleID
		{
			// Holds the owning role's Id, read through DataConversion from the untyped slot.
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex]); }
			set { Data[DashboardCatalogRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the ID of the Authorization Object, which is a role.
		/// </summary>
		/// <value>
		/// The ID of the Authorization Object, which is a role.
		/// </value>
		public ObjectId AuthorizationObjectID
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
			set { Data[DashboardCatalogRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}

		#endregion


		#region BulkDataBase overrides

		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogRoleAuthorizationObject; } }


		/// <summary>
		/// Only ID fields are present, so there are no defaults to set.
		/// </summary>
		protected override void InitializeDefaultValues() { }
		
		/// <summary>
		/// A leaf record with no child collections.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList) { }

		#endregion
	}
}
