namespace ZalneZa.Repository.Metadata.Objects {
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common;

	/// <summary>
	/// This class represents a type-safe collection of ProjectList.
	/// </summary>
	public class ProjectListHistories : HistoryCollectionBase<ProjectListHistory> {

		/// <summary>
		/// Creates an empty ProjectList object.
		/// </summary>
		/// <returns>A ProjectList object.</returns>
		protected override ProjectListHistory CreateHistory() {
			// As with the language histories, the factory ties each new history item to this
			// collection's repository and parent.
			return Repository.Factory.CreateProjectListHistory(Repository, Parent);
		}
	}
}
