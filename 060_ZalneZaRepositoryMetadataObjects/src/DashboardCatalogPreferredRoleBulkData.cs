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
	/// Class for bulk execution of DashboardCatalogPreferredRole
	/// </summary>
	public sealed class DashboardCatalogPreferredRoleBulkData : BulkDataBase
	{
		#region Ctors

		/// <summary>
		/// Four field slots. There are no defaults, so unset ID slots stay empty until they are
		/// assigned.
		/// </summary>
		internal DashboardCatalogPreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(4, parentIndex, parentGetter)
		{
		}

		#endregion

		#region Public properties:


           
		/// <summary>
		/// Gets the ID of the Dashboard Catalog or Model.
		/// </summary>
		/// <value>
		/// The ID of the Dashboard Catalog or Model.
		/// </value>
		public ObjectId DashboardCatalogID
		{
			// Holds the catalog or model Id. Because the owning collection uses parent index 1,
			// this is the slot the parent link is expected to fill.
			get { return DataConversion.ToObjectId(Data[DashboardCatalogPreferredRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]); }
			set { Data[DashboardCatalogPreferredRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the ID of the Authorization Object, which is a role.
		/// </summary>
		/// <value>
		/// The ID of the Authorization Object, which is a role.
		/// </value>
		public ObjectId AuthorizationObjectID
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogPreferredRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
			set { Data[DashboardCatalogPreferredRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}


           
		/// <summary>
		/// Gets the ID of the Dashboard Catalog Role.
		/// </summary>
		/// <value>
		/// The ID of the Dashboard Catalog Role.
		/// </value>
		public ObjectId DashboardCatalogRoleID
		{
			get { return DataConversion.ToObjectId(Data[DashboardCatalogPreferredRole.ObjectType.Properties.IDRole.OrdinalIndex]); }
			set { Data[DashboardCatalogPreferredRole.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
		}

		#endregion


		#region BulkDataBase overrides

		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.DashboardCatalogPreferredRole; } }


		/// <summary>
		/// There are no value-type slots to pre-fill, so nothing here can fail on a null cast.
		/// </summary>
		protected override void InitializeDefaultValues() { }
		
		/// <summary>
		/// This record has no child collections of its own.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList) { }

		#endregion
	}
}
