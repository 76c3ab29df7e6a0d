/*
 * Supplies history entries for a setting: each new entry is created by the repository factory from
 * this collection's Repository and Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;


#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SettingHistories : HistoryCollectionBase<SettingHistory>
    {      
        protected override SettingHistory CreateHistory()
        {
            return Repository.Factory.CreateSettingHistory(Repository, Parent);
        }
    }
}
