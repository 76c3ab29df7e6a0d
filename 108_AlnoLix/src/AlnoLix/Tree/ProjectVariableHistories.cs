/*
 * Lets HistoryCollectionBase create ProjectVariableHistory entries. CreateHistory hands
 * construction to the factory on Root, passing Root and the collection's Parent.
 */
#pragma warning disable 1591 


using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree 
{
	public class ProjectVariableHistories : HistoryCollectionBase<ProjectVariableHistory> 
	{


		#region CREATE HISTORY OBJECT
		/// <summary>
		/// Create History object
		/// </summary>
		protected override ProjectVariableHistory CreateHistory() 
		{
            return this.Root.Factory.CreateProjectVariableHistory(this.Root, this.Parent);
		}
		#endregion
	}
}
#pragma warning restore 1591
