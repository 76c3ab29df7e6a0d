using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectUserSettingHistories
    /// <summary>
    /// Represents the strongly typed collection of ProjectUserSetting history.
    /// </summary>
    public class ProjectUserSettingHistories : HistoryCollectionBase<ProjectUserSettingHistory>
    {
        /// <summary>
        /// Create history object
        /// </summary>
        protected override ProjectUserSettingHistory CreateHistory()
        {
            // Each history entry is bound to the same repository and parent object as this
            // collection.
            return Repository.Factory.CreateProjectUserSettingHistory(Repository, Parent);
        }
    }
    #endregion
}
