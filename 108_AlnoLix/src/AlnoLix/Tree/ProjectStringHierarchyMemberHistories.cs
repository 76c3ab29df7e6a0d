using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using SetOfData = AlnoLix.Tree.Data.ServerData;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class contains a list of History for ProjectStringHierarchyMember
	/// </summary>
	public class ProjectStringHierarchyMemberHistories : HistoryCollectionBase<ProjectStringHierarchyMemberHistory>
	{
		/// <summary>
		/// The factory result is cast to the concrete history type, so the factory must return that
		/// type.
		/// </summary>
		protected override ProjectStringHierarchyMemberHistory CreateHistory()
		{
			return (ProjectStringHierarchyMemberHistory)(this.Root.Factory.CreateProjectStringHierarchyMemberHistory(this.Root, this.Parent));
		}
	}
}
