/*
 * Supplies history entries for a project registered role permission: the CreateHistory hook has
 * the root's factory build each entry for the root and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.PowerBroker;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ProjectRegisterredRolePermissionHistory"/> instances. </summary>
  public class ProjectRegisterredRolePermissionHistories : HistoryCollectionBase<ProjectRegisterredRolePermissionHistory>
  {
    protected override ProjectRegisterredRolePermissionHistory CreateHistory()
    {
      return Root.Factory.CreateProjectRegisterredRolePermissionHistory(Root, Parent);
    }
  }
}
