namespace ZalneZa.Repository.Metadata.Objects {
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common;

	/// <summary>
	/// This class represents a type-safe collection of ProjectLanguage.
	/// </summary>
	public class ProjectLanguageHistories : HistoryCollectionBase<ProjectLanguageHistory> {

		/// <summary>
		/// Creates an empty ProjectLanguage object.
		/// </summary>
		/// <returns>A ProjectLanguage object.</returns>
		protected override ProjectLanguageHistory CreateHistory() {
			// The factory gets both the repository and the parent, so each history item is bound
			// to the object whose history this collection lists.
			return Repository.Factory.CreateProjectLanguageHistory(Repository, Parent);
		}
	}
}
