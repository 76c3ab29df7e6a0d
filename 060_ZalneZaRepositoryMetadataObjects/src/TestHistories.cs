using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of historical items of <see cref="Test" /> object. It could be obtained via History property of <see cref="Test" /> object.
	/// </summary>
	public class TestHistories : HistoryCollectionBase<TestHistory>
	{
		/// <summary>
		/// Creates item of historical data collection.
		/// </summary>
		/// <returns>Created history item.</returns>
		protected override TestHistory CreateHistory()
		{
			// Each history item is created for the same parent Test as this collection.
			return Repository.Factory.CreateTestHistory(Repository, Parent);
		}
	}
}
