using ZalneZa.Repository.Resources;

using ZalneZa.Common;
using ZalneZa.Common.Validation;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// H-type collection class for ProjectContentConnectionSetting.
	/// </summary>
    public class ProjectContentConnectionSettingHistories : HistoryCollectionBase<ProjectContentConnectionSettingHistory>
    {
        /// <summary>
        /// Creates a new data object.
        /// </summary>
		/// <returns>The newly created ProjectContentConnectionSetting object.</returns>
        protected override ProjectContentConnectionSettingHistory CreateHistory()
        {
            // Each history collection is built for the current parent, so its rows describe that
            // parent's past settings.
            return Repository.Factory.CreateProjectContentConnectionSettingHistory(Repository, Parent);
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectContentConnectionSettingHistories"/> class.
		/// </summary>
		public ProjectContentConnectionSettingHistories() { }
	}
}
