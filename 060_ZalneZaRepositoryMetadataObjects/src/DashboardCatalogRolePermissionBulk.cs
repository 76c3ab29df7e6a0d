using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogRolePermission
	/// </summary>
	public sealed class DashboardCatalogRolePermissionBulk : BulkCollection
	{
		#region Ctors
		/// <summary>
		/// The parent slot index and the role Id getter are passed to each permission record.
		/// </summary>
		internal DashboardCatalogRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogRolePermissionBulkData AddData()
		{
			// Every permission created here links back to the same role.
			var data = new DashboardCatalogRolePermissionBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
