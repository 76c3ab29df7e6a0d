/*
 * Provides read-only values of one stored revision of a project variable role value.
 * ProjectVariableRoleValueHistories creates each instance through the repository factory, passing
 * the owning object as parent. Every getter calls OnAccess before reading its column from RawData
 * by the ProjectVariableRoleValue property descriptors. The variable and role links are returned
 * only as ObjectId values.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectVariableRoleValueHistory
    /// <summary>
    /// Represents the history of ProjectVariableRoleValue object of AWRepository.
    /// </summary>
    public class ProjectVariableRoleValueHistory : HistoryBase
    {
        /// <summary>
        /// Internal, so outside callers get instances through the history collection rather than
        /// constructing them.
        /// </summary>
        internal ProjectVariableRoleValueHistory(DataObjectBase parent) : base(parent) { }

        public ObjectId IDProjectVariable
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectVariable);
            }
        }

        public ObjectId IDRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariableRoleValue.Properties.IDRole);
            }
        }

        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariableRoleValue.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Plain int rather than the ProjectContentState enum; the caller converts it.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ProjectVariableRoleValue.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ProjectVariableRoleValue.Properties.IsProjectContentProtected);
            }
        }

        public string Content
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectVariableRoleValue.Properties.Content);
            }
        }
    }
    #endregion
}
