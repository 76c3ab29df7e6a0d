/*
 * Supplies history entries for a model replication variable: CreateHistory asks the root's factory
 * to build each new entry from the root and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.PowerBroker;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ModelReplicationVariableHistory"/> instances. </summary>
  public class ModelReplicationVariableHistories : HistoryCollectionBase<ModelReplicationVariableHistory>
  {
    protected override ModelReplicationVariableHistory CreateHistory()
    {
      return Root.Factory.CreateModelReplicationVariableHistory(Root, Parent);
    }
  }
}
