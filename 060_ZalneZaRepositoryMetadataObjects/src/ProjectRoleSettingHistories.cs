namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the collection of ProjectRoleSettingHistory objects representing the history for a object of type ProjectRoleSetting.
	/// </summary>
	public class ProjectRoleSettingHistories : HistoryCollectionBase<ProjectRoleSettingHistory>
	{
		/// <summary>
		/// Gets newly instantiated history instance.
		/// </summary>
		/// <returns>New history instance.</returns>
		protected override ProjectRoleSettingHistory CreateHistory()
		{
			// Each history entry is created against the same parent setting as the collection.
			return this.Repository.Factory.CreateProjectRoleSettingHistory( this.Repository, this.Parent );
		}
	}
}
