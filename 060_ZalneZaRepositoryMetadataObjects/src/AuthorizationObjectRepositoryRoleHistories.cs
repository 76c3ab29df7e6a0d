namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of the versions of the <see cref="AuthorizationObjectRepositoryRole"/> object.
    /// </summary>
    public class AuthorizationObjectRepositoryRoleHistories : HistoryCollectionBase<AuthorizationObjectRepositoryRoleHistory>
    {
        protected override AuthorizationObjectRepositoryRoleHistory CreateHistory()
        {
			// Each history entry is created for the owner of this collection.
			return Repository.Factory.CreateAuthorizationObjectRepositoryRoleHistory(this.Repository, this.Parent);
        } 
    }
}
