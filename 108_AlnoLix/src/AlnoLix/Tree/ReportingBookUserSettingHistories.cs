// auto generated file 6940a84d-9e1a-4e77-bd6b-c9504f6ec1a6
namespace AlnoLix.Tree
{
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Book User Setting History Collection
	/// </summary>
	public class ReportingBookUserSettingHistories : HistoryCollectionBase<ReportingBookUserSettingHistory>
	{

		/// <summary>
		/// Creates a History Link to a Book User Setting object.
		/// </summary>
		/// <returns></returns>
		protected override ReportingBookUserSettingHistory CreateHistory()
		{
            // Each history entry is created through the root's factory and bound to this
            // collection's parent.
            return this.Root.Factory.CreateReportingBookUserSettingHistory(this.Root, Parent);
		}

        public ReportingBookUserSettingHistories()
		{
		}
	}
}
