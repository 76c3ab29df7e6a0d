using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	#region class ReportingBookRolePermissionHistories
	
	/// <summary>
	/// This class represents a historic collection of ReportingBookRolePermissionHistory.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class ReportingBookRolePermissionHistories : HistoryCollectionBase<ReportingBookRolePermissionHistory>
	{
		#region constructor parts

		/// <summary>
		/// Builds each history entry through the root's factory, bound to this collection's root
		/// and parent.
		/// </summary>
		protected override ReportingBookRolePermissionHistory CreateHistory()
		{
			return this.Root.Factory.CreateReportingBookRolePermissionHistory(this.Root,this.Parent);
		}

		#endregion

	}
	#endregion


}
