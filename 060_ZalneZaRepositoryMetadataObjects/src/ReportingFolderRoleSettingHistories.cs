/*
 * Holds the history entries of one setting. CreateHistory asks the repository factory for an entry
 * bound to the collection's parent object.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ReportingFolderRoleSettingHistories : HistoryCollectionBase<ReportingFolderRoleSettingHistory>
  {
    protected override ReportingFolderRoleSettingHistory CreateHistory()
    {
      return this.Repository.Factory.CreateReportingFolderRoleSettingHistory(this.Repository, this.Parent);
    }

    public ReportingFolderRoleSettingHistories()
    {
    }
  }
}
