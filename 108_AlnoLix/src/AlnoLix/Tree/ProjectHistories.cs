using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using SetOfData = AlnoLix.Tree.Data.ServerData;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class contains a list of History for Project
	/// </summary>
	public class ProjectHistories : HistoryCollectionBase<ProjectHistory>
	{
		/// <summary>
		/// The factory result is cast to ProjectHistory, so the factory must return that type.
		/// </summary>
		protected override ProjectHistory CreateHistory()
		{
			return (ProjectHistory)(this.Root.Factory.CreateProjectHistory(this.Root, this.Parent));
		}
	}
}
