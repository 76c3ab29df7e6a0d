/*
 * A read-only history entry for a user permission that exposes its three stored ids: permission,
 * authorization object and project or model. Each getter calls OnAccess and then reads RawData at
 * a fixed column position. The positions match those used by ApplicationPlanningUserPermission.
 */
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects{
	public class ApplicationPlanningUserPermissionHistory: HistoryBase {
		private static readonly PropertyDescriptor IDPermissionProperty = new PropertyDescriptor("IDPermission", 1, false,  0);
		private static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false,  0);
		/// <summary>
		/// These positions, 1 to 3, must stay in step with the columns of the stored history row.
		/// </summary>
		private static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 3, false,  0);

		#region constructor and dispose implementation
		internal ApplicationPlanningUserPermissionHistory(DataObjectBase parent):
			base(parent) {
		}
		#endregion constructor implementation

		public ObjectId IDPermission{ 
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(IDPermissionProperty);
			}
		}
						
		public ObjectId IDAuthorizationObject{ 
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty);
			}
		}
						
		public ObjectId IDProjectOrModel{ 
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
			}
		}
						
	}
}
