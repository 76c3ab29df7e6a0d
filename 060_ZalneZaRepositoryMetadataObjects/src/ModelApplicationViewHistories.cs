/*
 * Collection of history entries for a ModelApplicationView. Each entry is created by
 * Repository.Factory with the collection's Parent passed in.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelApplicationViewHistories : HistoryCollectionBase<ModelApplicationViewHistory>
    {
        #region HistoryCollectionBase 成员

        protected override ModelApplicationViewHistory CreateHistory()
        { return Repository.Factory.CreateModelApplicationViewHistory(Repository, Parent); }

        #endregion
    }
}
