using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogUserPermission
	/// </summary>
	public sealed class DashboardCatalogUserPermissionBulk : BulkCollection
	{
		#region Ctors
		/// <summary>
		/// The parent slot index and the catalog Id getter are passed to each user-permission
		/// record.
		/// </summary>
		internal DashboardCatalogUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogUserPermissionBulkData AddData()
		{
			// Every record created here links back to the same catalog.
			var data = new DashboardCatalogUserPermissionBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
