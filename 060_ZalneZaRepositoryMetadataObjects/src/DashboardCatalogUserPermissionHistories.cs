/*
 * Holds history entries for one DashboardCatalogUserPermission. Each entry the base class requests
 * through CreateHistory is built by the repository factory for this collection's Parent.
 */
using System.Collections.Generic;namespace ZalneZa.Repository.Metadata.Objects {
	public class DashboardCatalogUserPermissionHistories : ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase<ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermissionHistory>{

		protected override ZalneZa.Repository.Metadata.Objects.DashboardCatalogUserPermissionHistory CreateHistory() {
			return Repository.Factory.CreateDashboardCatalogUserPermissionHistory(Repository, Parent);
        }

		public DashboardCatalogUserPermissionHistories(){
		}
	}
}
