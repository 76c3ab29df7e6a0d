/*
 * Supplies the history collection for a ModelingModelUserSetting. HistoryCollectionBase leaves
 * CreateHistory abstract, and this override asks the repository factory for a
 * ModelingModelUserSettingHistory bound to Parent. The History accessor on
 * ModelingModelUserSetting creates this collection and passes itself as the parent.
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
	/// ModelingModelUserSetting histories
	/// </summary>
    public class ModelingModelUserSettingHistories : ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase<ModelingModelUserSettingHistory> {
		//##[GeneratedSection("Abstract members implementation|Declaration")]
        protected override ModelingModelUserSettingHistory CreateHistory() {
            // Each history entry is created for the same Parent the collection was built with, so
            // it reads that object's descriptor slots.
            return this.Repository.Factory.CreateModelingModelUserSettingHistory(this.Repository, Parent);
        }
    }
}
