namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a list of the history of ModelRuleParameter
	/// </summary>
	public class ModelRuleParameterHistories : HistoryCollectionBase<ModelRuleParameterHistory>
	{
		#region CONSTRUCTORS
		protected override ModelRuleParameterHistory CreateHistory()
		{
			// Each history entry is tied to the same Root and Parent as this collection.
			return Root.Factory.CreateModelRuleParameterHistory(Root, Parent);
		} // CreateHistory
		#endregion CONSTRUCTORS
	} // ModelRuleParameterHistories
} // AlnoLix.Tree
