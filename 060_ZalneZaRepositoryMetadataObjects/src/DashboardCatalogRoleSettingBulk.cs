using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Bulk Collection

	/// <summary>
	/// Class for bulk execution of collection of DashboardCatalogRoleSetting
	/// </summary>
	public sealed class DashboardCatalogRoleSettingBulk : BulkCollection
	{
		#region Ctors
		/// <summary>
		/// The parent slot index and the role Id getter are passed to each setting record.
		/// </summary>
		internal DashboardCatalogRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{	
		}
		#endregion

		#region IBulkCollection Implementation

		/// <summary>
		/// Adds the data.
		/// </summary>
		public DashboardCatalogRoleSettingBulkData AddData()
		{
			// Every setting created here links back to the same role.
			var data = new DashboardCatalogRoleSettingBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

		#endregion
	}
	#endregion
}
