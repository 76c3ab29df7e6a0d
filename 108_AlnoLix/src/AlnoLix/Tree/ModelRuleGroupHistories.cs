/*
 * Supplies the history collection with ModelRuleGroupHistory entries, each created by the root's
 * factory from Root and Parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;


namespace AlnoLix.Tree
{
	public class ModelRuleGroupHistories : HistoryCollectionBase<ModelRuleGroupHistory>
	{
		protected override ModelRuleGroupHistory CreateHistory()
		{
			return Root.Factory.CreateModelRuleGroupHistory(Root, Parent);
		}
	}
}
