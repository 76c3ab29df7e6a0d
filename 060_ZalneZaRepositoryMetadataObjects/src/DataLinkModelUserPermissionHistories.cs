/*
 * Collects history entries for a user permission record, creating each entry through the
 * repository factory with the collection's parent object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserPermissionHistories : HistoryCollectionBase<DataLinkModelUserPermissionHistory>
    {
        protected override DataLinkModelUserPermissionHistory CreateHistory()
        {
            return this.Repository.Factory.CreateDataLinkModelUserPermissionHistory(this.Repository, this.Parent);
        }        
    }
}
