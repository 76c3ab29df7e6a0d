using System;

namespace AlnoLix.Tree

{

	// Model replication item history collection object

	[Serializable]
	public class ModelReplicationItemHistories : HistoryCollectionBase<ModelReplicationItemHistory>

	{
		/// <summary>Not to be called directly</summary> 
		protected override ModelReplicationItemHistory CreateHistory()

		{
			// Builds each history entry through the root factory, so a factory subclass can supply
			// its own history type. The entry is tied to this collection's parent.
			return this.Root.Factory.CreateModelReplicationItemHistory(this.Root, Parent);
		}
	}
}
