/*
 * History collection for a ModelField; CreateHistory asks the repository factory for one
 * ModelFieldHistory tied to this collection's Parent.
 */
#pragma warning disable 1591

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects {
public class ModelFieldHistories : HistoryCollectionBase<ModelFieldHistory> {

	protected override ModelFieldHistory CreateHistory(){
		return Repository.Factory.CreateModelFieldHistory(Repository, Parent);
    }
}
}
#pragma warning restore 1591
