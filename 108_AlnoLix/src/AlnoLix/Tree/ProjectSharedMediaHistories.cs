/*
 * Lets the generic history-collection base create ProjectSharedMediaHistory entries;
 * ProjectSharedMedia.History builds a new instance of this collection through the factory on every
 * read.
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
	#region Class: ProjectSharedMediaHistories

	/// <summary>
	/// HistoryCollection class for object ProjectSharedMedias
	/// </summary>
	public class ProjectSharedMediaHistories : HistoryCollectionBase<ProjectSharedMediaHistory> {
		#region Constructor


		#endregion

		#region Protected memebrs
		/// <summary>
		/// Creates a ProjectSharedMediaHistory object.
		/// </summary>
		/// <returns>a new ProjectSharedMediaHistory</returns>
		protected override ProjectSharedMediaHistory CreateHistory() {
			// Each entry gets this collection's Root and Parent, so it shares the collection's
			// root and parent object.
			return Root.Factory.CreateProjectSharedMediaHistory(Root, Parent);
		}
		#endregion
	}
	#endregion
}
