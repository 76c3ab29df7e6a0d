/*
 * Supplies the history collection with ModelCubeStepHistory entries, each built by the root's
 * factory from Root and Parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;


namespace AlnoLix.Tree
{
	public class ModelCubeStepHistories : HistoryCollectionBase<ModelCubeStepHistory>
	{
		protected override ModelCubeStepHistory CreateHistory()
		{
			return Root.Factory.CreateModelCubeStepHistory(Root, Parent);
		}
	}
}
