/*
 * Supplies history entries for one modeling hierarchy, creating each ModelingHierarchyHistory
 * through the repository factory for the parent object.
 */
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingHierarchyHistories : HistoryCollectionBase<ModelingHierarchyHistory>
    {
        protected override ModelingHierarchyHistory CreateHistory()
        {
            return Repository.Factory.CreateModelingHierarchyHistory(Repository, Parent);
        }
    }
}
