using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogRole
	/// </summary>
	public sealed class DashboardCatalogRoleBulk : BulkCollection
	{
		#region Ctors
		/// <summary>
		/// The parent slot index and the catalog Id getter are passed to each role record.
		/// </summary>
		internal DashboardCatalogRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogRoleBulkData AddData()
		{
			// Every role created here links back to the same catalog.
			var data = new DashboardCatalogRoleBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
