/*
 * Exposes one past snapshot of a VisualFrameworkUserSetting as read-only properties. Each getter
 * first calls OnAccess from HistoryBase, then reads RawData. The reads use the same property
 * descriptors as the live VisualFrameworkUserSetting, so each field lines up with its current
 * counterpart. Only code inside the assembly can create instances, and the parent object goes to
 * HistoryBase.
 */
using ZalneZa.Repository.Contracts.DataContracts;
using C = ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkUserSettingHistory : HistoryBase
    {
		internal VisualFrameworkUserSettingHistory(DataObjectBase parent) : base(parent)
		{ }

		#region Historical data access
		/// <summary>
		/// Reference fields come back as raw ObjectIds. Unlike the live object, nothing turns them
		/// into VisualFramework, AuthorizationObject or Setting instances.
		/// </summary>
		public C.ObjectId IDProjectOrModel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<C.ObjectId>(VisualFrameworkUserSetting.ObjectType.Properties.IDProjectOrModel);
			}
		}

		public C.ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<C.ObjectId>(VisualFrameworkUserSetting.ObjectType.Properties.IDAuthorizationObject);
			}
		}

		public C.ObjectId IDSetting
		{
			get
			{
				OnAccess();
				return RawData.GetValue<C.ObjectId>(VisualFrameworkUserSetting.ObjectType.Properties.IDSetting);
			}
		}

		public string Value
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(VisualFrameworkUserSetting.ObjectType.Properties.Value);
			}
		}
        public C.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<C.ObjectId>(VisualFrameworkUserSetting.ObjectType.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Returns the stored int rather than casting it to the ProjectContentState enum that the
        /// live object exposes.
        /// </summary>
        public int ProjectContentState 
        { 
            get
            {
                OnAccess();
                return RawData.GetValue<int>(VisualFrameworkUserSetting.ObjectType.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(VisualFrameworkUserSetting.ObjectType.Properties.IsProjectContentProtected);
            }
        }
		#endregion
	}
}
