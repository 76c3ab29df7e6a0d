/*
 * Creates each history entry for a ModelRoleAuthorizationObject through the repository factory,
 * bound to the collection's parent object.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelRoleAuthorizationObjectHistories : HistoryCollectionBase<ModelRoleAuthorizationObjectHistory>
    {
        protected override ModelRoleAuthorizationObjectHistory CreateHistory()
        {
            return Repository.Factory.CreateModelRoleAuthorizationObjectHistory(Repository, Parent);
        }
    }
}
