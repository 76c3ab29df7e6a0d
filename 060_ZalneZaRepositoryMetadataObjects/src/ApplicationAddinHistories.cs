/*
 * Supplies the factory step that HistoryCollectionBase calls for each history row of the parent,
 * so every ApplicationAddinHistory is built by the repository factory for the same repository and
 * parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a collection of ApplicationAddinHistory objects.
	/// </summary>
	public class ApplicationAddinHistories : HistoryCollectionBase<ApplicationAddinHistory>
	{
		#region Base Collection Overrides

		protected override ApplicationAddinHistory CreateHistory()
		{
			return this.Repository.Factory.CreateApplicationAddinHistory(this.Repository, this.Parent);
		}
		#endregion // Base Collection Overrides
	}
}
