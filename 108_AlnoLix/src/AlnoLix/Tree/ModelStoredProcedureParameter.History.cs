/*
 * Supplies the history collection of a stored procedure parameter, whose entries the root factory
 * creates for the collection's root and parent.
 */
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;

// History Classes
namespace AlnoLix.Tree
{
	public class ModelStoredProcedureParameterHistories : HistoryCollectionBase<ModelStoredProcedureParameterHistory> {

		protected override ModelStoredProcedureParameterHistory CreateHistory() {
			return this.Root.Factory.CreateModelStoredProcedureParameterHistory(this.Root, this.Parent);
		}
	}
}
