/*
 * Builds each ModelScriptHistory entry of this collection through the repository factory, bound to
 * the collection's parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// Specific Dynamic Collection ModelScriptHistories
	/// </summary>
	public partial class ModelScriptHistories : ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase<ModelScriptHistory>
	{
		protected override ModelScriptHistory CreateHistory()
		{
			return this.Repository.Factory.CreateModelScriptHistory(this.Repository, Parent);
		}
	}
}
