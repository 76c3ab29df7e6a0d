using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogPreferredRole
	/// </summary>
	public sealed class DashboardCatalogPreferredRoleBulk : BulkCollection
	{
		#region Ctors
		/// <summary>
		/// The parent slot index and the Id getter are stored and handed to every record that
		/// AddData creates.
		/// </summary>
		internal DashboardCatalogPreferredRoleBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogPreferredRoleBulkData AddData()
		{
			// Each new record gets the same parent slot and Id getter, so all of them point to the
			// same owner.
			var data = new DashboardCatalogPreferredRoleBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
