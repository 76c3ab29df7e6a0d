namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>Represents a SsoCustomUserHistory collection object used to query and create SsoCustomUserHistory objects of the metadata repository.
	/// <para/>Represents the history of a CustomUser instance</summary>
	public class SsoCustomUserHistories : HistoryCollectionBase<SsoCustomUserHistory>
    {
        /// <summary>
        /// Every history record created here is bound to this collection's parent object.
        /// </summary>
        protected override SsoCustomUserHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoCustomUserHistory(Repository, Parent);
        }
    }
}
