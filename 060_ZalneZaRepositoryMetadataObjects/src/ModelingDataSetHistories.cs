/*
 * Supplies ModelingDataSetHistory entries to the base history collection, each created by the
 * repository factory for Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingDataSetHistories : HistoryCollectionBase<ModelingDataSetHistory>
    {
		#region Internal
		protected override ModelingDataSetHistory CreateHistory()
		{
			return Repository.Factory.CreateModelingDataSetHistory(Repository, Parent);
		}
		#endregion
    }
}
