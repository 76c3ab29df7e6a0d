/*
 * Supplies each ModelRuleParameterHistory entry of this collection by asking the repository
 * factory for one bound to the parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// Specific Dynamic Collection ModelRuleParameterHistories
	/// </summary>
	public partial class ModelRuleParameterHistories : ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase<ModelRuleParameterHistory>
	{
		protected override ModelRuleParameterHistory CreateHistory()
		{
			return this.Repository.Factory.CreateModelRuleParameterHistory(this.Repository, Parent);
		}
	}
}
