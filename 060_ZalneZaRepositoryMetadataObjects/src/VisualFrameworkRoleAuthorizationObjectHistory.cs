/*
 * Presents a history entry's IDRole and IDAuthorizationObject as read-only ids, read from RawData
 * through the VisualFrameworkRoleAuthorizationObject descriptor's properties.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkRoleAuthorizationObjectHistory : HistoryBase
	{
		internal VisualFrameworkRoleAuthorizationObjectHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#region IDRole ----------------------------------------
		public ObjectId IDRole
		{
			get
			{
				// OnAccess is called before every read, in both getters.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDRole);
			}
		}
		#endregion

		#region IDAuthorizationObject ----------------------------------------
		public ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRoleAuthorizationObject.Properties.IDAuthorizationObject);
			}
		}
		#endregion
	}
}
