/*
 * Supplies ModelTableHistory entries, each one created through the root's factory from the root
 * and the parent.
 */
using System.Xml.Serialization;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	public class ModelTableHistories : HistoryCollectionBase<ModelTableHistory>
	{
		protected override ModelTableHistory CreateHistory()
		{
			return Root.Factory.CreateModelTableHistory(Root, Parent);
		}
	}
}
