/*
 * History collection for a ModelDocumentationWord; CreateHistory asks the repository factory for
 * one ModelDocumentationWordHistory tied to this collection's Parent.
 */
#pragma warning disable 1591

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects {
public class ModelDocumentationWordHistories : HistoryCollectionBase<ModelDocumentationWordHistory> {

	protected override ModelDocumentationWordHistory CreateHistory(){
		return Repository.Factory.CreateModelDocumentationWordHistory(Repository, Parent);
    }
}
}
#pragma warning restore 1591
