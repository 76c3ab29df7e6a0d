/*
 * History collection for model dimension steps; each history entry it creates comes from the
 * root's factory, given the root and the parent.
 */
namespace AlnoLix.Tree
{
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using AlnoLix.Tree;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;

	public class  ModelDimensionStepHistories : HistoryCollectionBase<ModelDimensionStepHistory> 
	{
		protected override ModelDimensionStepHistory CreateHistory()
		{
			return Root.Factory.CreateModelDimensionStepHistory(Root, Parent);
		}
	}
}
