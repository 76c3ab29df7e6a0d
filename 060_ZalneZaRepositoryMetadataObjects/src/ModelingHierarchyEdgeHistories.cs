/*
 * Supplies history entries for one modeling hierarchy edge, creating each
 * ModelingHierarchyEdgeHistory through the repository factory for the parent object.
 */
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingHierarchyEdgeHistories : HistoryCollectionBase<ModelingHierarchyEdgeHistory>
    {
        protected override ModelingHierarchyEdgeHistory CreateHistory()
        {
            return Repository.Factory.CreateModelingHierarchyEdgeHistory(Repository, Parent);
        }
    }
}
