/*
 * Supplies the history collection with ModelReplicationVariableSetHistory entries, each created by
 * the root's factory from Root and Parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;


namespace AlnoLix.Tree
{
	public class ModelReplicationVariableSetHistories : HistoryCollectionBase<ModelReplicationVariableSetHistory>
	{
		protected override ModelReplicationVariableSetHistory CreateHistory()
		{
			return Root.Factory.CreateModelReplicationVariableSetHistory(Root, Parent);
		}
	}
}
