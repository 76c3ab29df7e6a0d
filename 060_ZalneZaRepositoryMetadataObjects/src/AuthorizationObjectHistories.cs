namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of the versions of the <see cref="AuthorizationObject"/> object.
    /// </summary>
    public class AuthorizationObjectHistories : HistoryCollectionBase<AuthorizationObjectHistory>
    {
        /// <summary>
        /// Each history entry is created for the owner of this collection.
        /// </summary>
        protected override AuthorizationObjectHistory CreateHistory()
        {
			return Repository.Factory.CreateAuthorizationObjectHistory(this.Repository, this.Parent);
        } 
    }
}
