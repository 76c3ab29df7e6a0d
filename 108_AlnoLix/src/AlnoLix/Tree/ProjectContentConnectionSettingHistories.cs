/*
 * Version-history collection whose CreateHistory hands the building of each record to the root's
 * factory, passing that root and the parent.
 */
namespace AlnoLix.Tree
{
	// Summary:
	//     Version history of AlnoLix.Tree.ProjectContentConnectionSetting.
	public class ProjectContentConnectionSettingHistories : HistoryCollectionBase<ProjectContentConnectionSettingHistory>
	{
		protected override ProjectContentConnectionSettingHistory CreateHistory()
		{
			return Root.Factory.CreateProjectContentConnectionSettingHistory(Root, Parent);
		}
	}
}
