/*
 * Lets HistoryCollectionBase create ProjectUserPermissionHistory entries. CreateHistory hands
 * construction to the factory on Root, passing Root and the collection's Parent.
 */
#pragma warning disable 1591 


using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree 
{
	public class ProjectUserPermissionHistories : HistoryCollectionBase<ProjectUserPermissionHistory> 
	{


		#region CREATE HISTORY OBJECT
		/// <summary>
		/// Create History object
		/// </summary>
		protected override ProjectUserPermissionHistory CreateHistory() 
		{
            return this.Root.Factory.CreateProjectUserPermissionHistory(this.Root, this.Parent);
		}
		#endregion
	}
}
#pragma warning restore 1591
