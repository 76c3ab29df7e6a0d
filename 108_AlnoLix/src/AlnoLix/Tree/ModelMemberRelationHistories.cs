/*
 * Creates member relation history items through the root's factory, passing the root and the
 * owning object.
 */
using AlnoLix.Globalization;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class ModelMemberRelationHistories : HistoryCollectionBase<ModelMemberRelationHistory>
	{
	  protected override ModelMemberRelationHistory CreateHistory()
	  {
		return this.Root.Factory.CreateModelMemberRelationHistory(this.Root, this.Parent);
	  }

	}
}
