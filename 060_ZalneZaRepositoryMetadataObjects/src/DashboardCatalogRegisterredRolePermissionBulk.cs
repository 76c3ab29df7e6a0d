/*
 * Holds the DashboardCatalogRegisterredRolePermission rows of one
 * DashboardCatalogRolePermissionBulkData. That parent builds this collection on first access, with
 * parent index 1 and a getter for its Id, and prepares it only once it has been built.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogRegisterredRolePermission
	/// </summary>
	public sealed class DashboardCatalogRegisterredRolePermissionBulk : BulkCollection
	{
		#region Ctors
		internal DashboardCatalogRegisterredRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogRegisterredRolePermissionBulkData AddData()
		{
			// New rows share this collection's parent index and getter; the caller fills in the
			// returned row.
			var data = new DashboardCatalogRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
