/*
 * Supplies the history collection for a ProjectContentTask. The abstract CreateHistory of
 * HistoryCollectionBase is implemented by asking the repository factory for a
 * ProjectContentTaskHistory bound to Parent. ProjectContentTask.History creates this collection
 * with the task as its parent.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// ProjectContentTask histories
	/// </summary>
    public class ProjectContentTaskHistories : ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase<ProjectContentTaskHistory> {
		//##[GeneratedSection("Abstract members implementation|Declaration")]
        protected override ProjectContentTaskHistory CreateHistory() {
            // Each history entry is created for the collection's Parent, so it reads that task's
            // descriptor slots.
            return this.Repository.Factory.CreateProjectContentTaskHistory(this.Repository, Parent);
        }
    }
}
