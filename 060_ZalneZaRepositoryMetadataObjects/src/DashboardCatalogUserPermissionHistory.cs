/*
 * Holds one historical state of a dashboard catalog user permission. Each property calls OnAccess
 * and then reads an id from RawData, using the same property descriptors as the live object.
 */
namespace ZalneZa.Repository.Metadata.Objects {
	public class DashboardCatalogUserPermissionHistory : ZalneZa.Repository.Metadata.Objects.HistoryBase{

		internal DashboardCatalogUserPermissionHistory(ZalneZa.Repository.Metadata.Objects.DataObjectBase parent) : base(parent) {
			

		}

		public ZalneZa.Common.ObjectId IDPermission {
			get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDPermission); }
		}
		public ZalneZa.Common.ObjectId IDAuthorizationObject {
			get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDAuthorizationObject); }
		}
		/// <summary>
		/// This slot holds the dashboard catalog id, which the live object exposes as
		/// DashboardCatalogID.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectOrModel {
			get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDProjectOrModel); }
		}
	}
}
