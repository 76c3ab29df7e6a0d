/*
 * Gives the generic history-collection base its entry type: each ProjectDimensionAttributeHistory
 * is made by the root's factory, not by a constructor here.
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
	#region Class: ProjectDimensionAttributeHistories

	/// <summary>
	/// HistoryCollection class for object ProjectDimensionAttributes
	/// </summary>
	public class ProjectDimensionAttributeHistories : HistoryCollectionBase<ProjectDimensionAttributeHistory> {
		#region Constructor


		#endregion

		#region Protected memebrs
		/// <summary>
		/// Creates a ProjectDimensionAttributeHistory object.
		/// </summary>
		/// <returns>a new ProjectDimensionAttributeHistory</returns>
		protected override ProjectDimensionAttributeHistory CreateHistory() {
			// Root and Parent come from this collection, so each entry the factory builds shares
			// its root and parent object.
			return Root.Factory.CreateProjectDimensionAttributeHistory(Root, Parent);
		}
		#endregion
	}
	#endregion
}
