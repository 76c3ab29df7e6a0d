namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Linq;

	/// <summary>
	/// HistoryCollection class for ProjectDataSourceSettingHistory objects.
	/// </summary>
	/// <remarks>
	/// Actions of interest from the base class:
	/// - Add
	/// - Remove
	/// - RemoveLast
	/// - RemoveFirst
	/// 
	/// Relevant associations:
	/// - ProjectDataSourceSettingHistories (Many - *)
	/// </remarks>
	public class ProjectDataSourceSettingHistories : HistoryCollectionBase<ProjectDataSourceSettingHistory>
	{
		#region Overrides from base class

		#region Protected methods

		/// <summary>
		/// Creates new history referenced object.
		/// </summary>
		/// <returns>New history referenced object instance.</returns>
		/// <remarks>
		/// Factory method creating new ProjectDataSourceSettingHistory "referenced" object.
		/// </remarks>
		protected override ProjectDataSourceSettingHistory CreateHistory()
		{
			// New history entries come from the repository factory, bound to this collection's
			// repository and parent.
			return this.Repository.Factory.CreateProjectDataSourceSettingHistory(this.Repository, this.Parent);
		}
		#endregion Protected methods
		#endregion Overrides from base class
    }
}
