/*
 * Creates history entries for a model dimension attribute table: each CreateHistory call asks the
 * repository factory for a new entry bound to the collection's Parent.
 */
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection of ModelDimensionAttributeTableHistories.
    /// </summary>
    public class ModelDimensionAttributeTableHistories : HistoryCollectionBase<ModelDimensionAttributeTableHistory>
    {
        protected override ModelDimensionAttributeTableHistory CreateHistory()
        {
            return Repository.Factory.CreateModelDimensionAttributeTableHistory(Repository, Parent);
        }
    }
}
