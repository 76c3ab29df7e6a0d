/*
 * Supplies history entries for a project data source setting: CreateHistory asks the root's
 * factory to build each new entry from the root and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.PowerBroker;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ProjectDataSourceSettingHistory"/> instances. </summary>
  public class ProjectDataSourceSettingHistories : HistoryCollectionBase<ProjectDataSourceSettingHistory>
  {
    protected override ProjectDataSourceSettingHistory CreateHistory()
    {
      return Root.Factory.CreateProjectDataSourceSettingHistory(Root, Parent);
    }
  }
}
