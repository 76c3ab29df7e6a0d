/*
 * Creates each ModelRoleHistory entry through the repository factory for the parent object that
 * ModelRole.History passes in.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelRoleHistories : HistoryCollectionBase<ModelRoleHistory>
    {
        protected override ModelRoleHistory CreateHistory()
        {
            return Repository.Factory.CreateModelRoleHistory(Repository, Parent);
        }
    }
}
