namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>Represents a SsoCustomUserManualGroupHistory collection object used to query and create SsoCustomUserManualGroupHistory objects of the metadata repository.
	/// <para/>Represents the history of a CustomUserManualGroup instance</summary>
	public class SsoCustomUserManualGroupHistories : HistoryCollectionBase<SsoCustomUserManualGroupHistory>
    {
        /// <summary>
        /// History records created here are bound to the parent membership object.
        /// </summary>
        protected override SsoCustomUserManualGroupHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoCustomUserManualGroupHistory(Repository, Parent);
        }
    }
}
