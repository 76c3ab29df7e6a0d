/*
 * Supplies history entries for a model replication: the collection's CreateHistory hook has the
 * root's factory build each entry for the root and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.PowerBroker;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ModelReplicationHistory"/> instances. </summary>
  public class ModelReplicationHistories : HistoryCollectionBase<ModelReplicationHistory>
  {
    protected override ModelReplicationHistory CreateHistory()
    {
      return Root.Factory.CreateModelReplicationHistory(Root, Parent);
    }
  }
}
