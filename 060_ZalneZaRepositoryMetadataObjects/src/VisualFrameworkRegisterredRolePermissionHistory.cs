/*
 * Exposes a history entry's IDRolePerm and IDRegisterredApplication values as read-only ids, read
 * from RawData through the VisualFrameworkRegisterredRolePermission descriptor's properties.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkRegisterredRolePermissionHistory : HistoryBase
	{
		internal VisualFrameworkRegisterredRolePermissionHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#region IDRolePerm ----------------------------------------
		public ObjectId IDRolePerm
		{
			get
			{
				// OnAccess runs before every read in both getters, ahead of the RawData lookup.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRolePerm);
			}
		}
		#endregion

		#region IDRegisterredApplication ----------------------------------------
		public ObjectId IDRegisterredApplication
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRegisterredRolePermission.Properties.IDRegisterredApplication);
			}
		}
		#endregion
	}
}
