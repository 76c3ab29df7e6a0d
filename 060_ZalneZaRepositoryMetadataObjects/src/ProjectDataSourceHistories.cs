namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Linq;

	/// <summary>
	/// HistoryCollection class for ProjectDataSourceHistory objects.
	/// </summary>
	/// <remarks>
	/// Actions of interest from the base class:
	/// - Add
	/// - Remove
	/// - RemoveLast
	/// - RemoveFirst
	/// 
	/// Relevant associations:
	/// - ProjectDataSourceHistories (Many - *)
	/// </remarks>
	public class ProjectDataSourceHistories : HistoryCollectionBase<ProjectDataSourceHistory>
	{
		#region Overrides from base class

		#region Protected methods

		/// <summary>
		/// Creates new history referenced object.
		/// </summary>
		/// <returns>New history referenced object instance.</returns>
		/// <remarks>
		/// Factory method creating new ProjectDataSourceHistory "referenced" object.
		/// </remarks>
		protected override ProjectDataSourceHistory CreateHistory()
		{
			// Each history entry is created through the repository factory, bound to this
			// collection's repository and parent.
			return this.Repository.Factory.CreateProjectDataSourceHistory(this.Repository, this.Parent);
		}
		#endregion Protected methods
		#endregion Overrides from base class
    }
}
