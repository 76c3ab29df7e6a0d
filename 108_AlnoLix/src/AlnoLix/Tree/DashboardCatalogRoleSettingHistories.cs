using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;

namespace AlnoLix.Tree
{
        /// <summary>
        /// Class DashboardCatalogRoleSettingHistories.
	/// @version Framework Version
	/// @stereotype collection
	/// </summary>
	public class DashboardCatalogRoleSettingHistories : HistoryCollectionBase<DashboardCatalogRoleSettingHistory>
	{
			
		#region Collection Methods

		/// <summary>
		/// Creates a history entry of the collection.
		/// </summary>
		/// <returns></returns>
		protected override DashboardCatalogRoleSettingHistory CreateHistory()
		{
			// Each history entry is bound to the same root and parent as this collection.
			return this.Root.Factory.CreateDashboardCatalogRoleSettingHistory(this.Root, this.Parent);
		}
		
		#endregion



	}
}
