/*
 * Gives read-only access to one past revision of a project user setting.
 * ProjectUserSettingHistories gets each instance from the repository factory with the owning
 * setting as parent. Each getter calls OnAccess before it reads its column from RawData. Values
 * are looked up through the ProjectUserSetting property descriptors, so a revision uses the same
 * data layout as the live object. No setters exist, and references such as the parent project or
 * the setting are returned as bare ObjectId values rather than loaded objects.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectUserSettingHistory
    /// <summary>
    /// Represents the history of ProjectUserSetting object of AWRepository.
    /// </summary>
    public class ProjectUserSettingHistory : HistoryBase
    {
        /// <summary>
        /// Internal, so code outside this assembly reaches revisions only through the history
        /// collection and its factory call.
        /// </summary>
        internal ProjectUserSettingHistory(DataObjectBase parent) : base(parent) { }

        public ObjectId IDProjectOrModel
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectUserSetting.Properties.IDProjectOrModel);
            }
        }

        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectUserSetting.Properties.IDAuthorizationObject);
            }
        }

        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectUserSetting.Properties.IDSetting);
            }
        }

        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectUserSetting.Properties.Value);
            }
        }

        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectUserSetting.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Returned as the stored int, whereas ProjectUserSetting casts the same column to the
        /// ProjectContentState enum; callers must cast themselves.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ProjectUserSetting.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ProjectUserSetting.Properties.IsProjectContentProtected);
            }
        }
    }
    #endregion
}
