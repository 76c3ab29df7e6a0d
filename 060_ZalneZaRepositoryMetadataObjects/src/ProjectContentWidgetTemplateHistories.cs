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
	/// H-type collection class for ProjectContentWidgetTemplate.
	/// </summary>
    public class ProjectContentWidgetTemplateHistories : HistoryCollectionBase<ProjectContentWidgetTemplateHistory>
    {
        /// <summary>
        /// Creates a new data object.
        /// </summary>
		/// <returns>The newly created ProjectContentWidgetTemplate object.</returns>
        protected override ProjectContentWidgetTemplateHistory CreateHistory()
        {
            // The history rows are created for the current widget template parent.
            return Repository.Factory.CreateProjectContentWidgetTemplateHistory(Repository, Parent);
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectContentWidgetTemplateHistories"/> class.
		/// </summary>
		public ProjectContentWidgetTemplateHistories() { }
	}
}
