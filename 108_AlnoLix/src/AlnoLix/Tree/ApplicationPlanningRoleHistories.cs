using System.Data.SqlTypes;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Server;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree 
{
	/// <summary>
	/// Collection of ApplicationPlanningRoleHistories
	/// </summary>
	public class ApplicationPlanningRoleHistories : HistoryCollectionBase<ApplicationPlanningRoleHistory>
	{
		#region Factory methods
		protected override ApplicationPlanningRoleHistory CreateHistory()
		{
			// Each history record is created through the factory for the same root and parent
			// object.
			return Root.Factory.CreateApplicationPlanningRoleHistory(Root, Parent);
		}
		#endregion
	}
}
