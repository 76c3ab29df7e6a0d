/*
 * Holds the DashboardCatalogRoleAuthorizationObject rows of one DashboardCatalogRoleBulkData. That
 * parent builds this collection on first access, with parent index 1 and a getter for its Id, and
 * prepares it in PrepareChildData only once it has been built.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogRoleAuthorizationObject
	/// </summary>
	public sealed class DashboardCatalogRoleAuthorizationObjectBulk : BulkCollection
	{
		#region Ctors
		internal DashboardCatalogRoleAuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogRoleAuthorizationObjectBulkData AddData()
		{
			// The caller sets DashboardCatalogRoleID and AuthorizationObjectID on the returned
			// row.
			var data = new DashboardCatalogRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
