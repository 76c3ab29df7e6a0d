namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>Represents a SsoCustomUserPropertyValueHistory collection object used to query and create SsoCustomUserPropertyValueHistory objects of the metadata repository.
	/// <para/>Represents the history of a CustomUserPropertyValue instance</summary>
	public class SsoCustomUserPropertyValueHistories : HistoryCollectionBase<SsoCustomUserPropertyValueHistory>
    {
        /// <summary>
        /// History records are bound to the parent property value.
        /// </summary>
        protected override SsoCustomUserPropertyValueHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoCustomUserPropertyValueHistory(Repository, Parent);
        }
    }
}
