/*
 * Supplies history entries for an SSO custom group manual group, each created by the repository
 * factory from this collection's Repository and Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SsoCustomGroupManualGroupHistories : HistoryCollectionBase<SsoCustomGroupManualGroupHistory>
    {      
        protected override SsoCustomGroupManualGroupHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoCustomGroupManualGroupHistory(Repository, Parent);
        }
    }
}
