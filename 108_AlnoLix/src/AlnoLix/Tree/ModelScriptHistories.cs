/*
 * Creates script history items on demand through the root's factory.
 */
using AlnoLix.Globalization;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class ModelScriptHistories : HistoryCollectionBase<ModelScriptHistory>
	{
	  protected override ModelScriptHistory CreateHistory()
	  {
		return this.Root.Factory.CreateModelScriptHistory(this.Root, this.Parent);
	  }

	}
}
