/*
 * History collection for application planning role settings; each history entry it creates comes
 * from the root's factory and is given the root and this collection's parent.
 */
namespace AlnoLix.Tree
{
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using ZalneZa.Data;
	using AlnoLix.Tree;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Msx;
	using AlnoLix.Tools;

	public class  ApplicationPlanningRoleSettingHistories : HistoryCollectionBase<ApplicationPlanningRoleSettingHistory> 
	{
		protected override ApplicationPlanningRoleSettingHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationPlanningRoleSettingHistory(Root, Parent);
		}
	}
}
