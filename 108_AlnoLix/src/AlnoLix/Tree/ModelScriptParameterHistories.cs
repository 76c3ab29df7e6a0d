/*
 * Creates script parameter history items through the root's factory, given the root and the owner.
 */
using AlnoLix.Globalization;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class ModelScriptParameterHistories : HistoryCollectionBase<ModelScriptParameterHistory>
	{
	  protected override ModelScriptParameterHistory CreateHistory()
	  {
		return this.Root.Factory.CreateModelScriptParameterHistory(this.Root, this.Parent);
	  }

	}
}
