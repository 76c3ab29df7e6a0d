using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.PowerBroker;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ProjectCommandHistory"/> instances. </summary>
  public class ProjectCommandHistories : HistoryCollectionBase<ProjectCommandHistory>
  {
    protected override ProjectCommandHistory CreateHistory()
    {
      // The root's factory creates the history entry, bound to the same root and parent as this
      // collection.
      return Root.Factory.CreateProjectCommandHistory(Root, Parent);
    }
  }
}
