namespace AlnoLix.Tree
{
	///<summary>
	///Collection of 
	/// ApplicationParticipationEquityHistory objects
	/// </summary>
	public class ApplicationParticipationEquityHistories : HistoryCollectionBase<ApplicationParticipationEquityHistory>
	{
		/// <summary>
		/// Creates a ApplicationParticipationEquityHistory object.
		/// </summary>
		protected override ApplicationParticipationEquityHistory CreateHistory()
		{
			// Each history is created through the root factory with this collection's parent as
			// owner.
			return Root.Factory.CreateApplicationParticipationEquityHistory(Root, this.Parent);
		}
	}
}
