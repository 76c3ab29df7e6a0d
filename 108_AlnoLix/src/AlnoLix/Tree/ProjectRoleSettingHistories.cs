/*
 * Lets the generic history-collection base create ProjectRoleSettingHistory entries, handing their
 * construction to the root's factory.
 */
#region Using Directives


using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using ZalneZa.Security;
using ZalneZa.Security.DataService;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Configuration;
using AlnoLix.ServerAPI.Database;


#endregion

namespace AlnoLix.Tree
{
	#region Class: ProjectRoleSettingHistories

	/// <summary>
	/// HistoryCollection class for object ProjectRoleSettings
	/// </summary>
	public class ProjectRoleSettingHistories : HistoryCollectionBase<ProjectRoleSettingHistory> {
		#region Constructor


		#endregion

		#region Protected memebrs
		/// <summary>
		/// Creates a ProjectRoleSettingHistory object.
		/// </summary>
		/// <returns>a new ProjectRoleSettingHistory</returns>
		protected override ProjectRoleSettingHistory CreateHistory() {
			// Passing this collection's Root and Parent means every history entry the factory
			// returns is tied to the same root and parent object as the collection.
			return Root.Factory.CreateProjectRoleSettingHistory(Root, Parent);
		}
		#endregion
	}
	#endregion
}
