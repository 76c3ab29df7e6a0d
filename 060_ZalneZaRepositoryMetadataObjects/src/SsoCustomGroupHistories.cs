/*
 * Supplies history entries for an SSO custom group, each built by the repository factory from this
 * collection's Repository and Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SsoCustomGroupHistories : HistoryCollectionBase<SsoCustomGroupHistory>
    {      
        protected override SsoCustomGroupHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoCustomGroupHistory(Repository, Parent);
        }
    }
}
