/*
 * Supplies the history collection with ModelDocumentationWordHistory entries, each made by the
 * root's factory from Root and Parent whenever the base asks for one.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;

using AlnoLix.Tools;
using System.Runtime.Serialization.Formatters.Binary;

namespace AlnoLix.Tree
{
	public class ModelDocumentationWordHistories : HistoryCollectionBase<ModelDocumentationWordHistory>
	{
		protected override ModelDocumentationWordHistory CreateHistory()
		{
			return Root.Factory.CreateModelDocumentationWordHistory(Root, Parent);
		}
	}
}
