/*
 * Supplies history entries for a project language setting by overriding CreateHistory, which
 * builds each entry through the repository factory from the collection's parent object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <exclude/>
    public class ProjectLanguageSettingHistories : HistoryCollectionBase<ProjectLanguageSettingHistory>
    {
        #region History management

        /// <exclude/>
        protected override ProjectLanguageSettingHistory CreateHistory()
        {
            // Each new entry gets Parent, so its IDProject, Enabled and IsDefault getters read
            // that setting's data.
            return Repository.Factory.CreateProjectLanguageSettingHistory(Repository, Parent);
        }

        #endregion
    }
}
