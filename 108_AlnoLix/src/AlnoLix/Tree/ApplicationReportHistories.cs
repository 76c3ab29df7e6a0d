// auto generated file dcaf4bab-186f-4b21-a97b-1adf682d2999
namespace AlnoLix.Tree
{
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Report History Collection
	/// </summary>
	public class ApplicationReportHistories : HistoryCollectionBase<ApplicationReportHistory>
	{

		/// <summary>
		/// Creates a History Link to a Report object.
		/// </summary>
		/// <returns></returns>
		protected override ApplicationReportHistory CreateHistory()
		{
            // Each history entry is created through the root's factory and bound to this
            // collection's parent.
            return this.Root.Factory.CreateApplicationReportHistory(this.Root, Parent);
		}

        public ApplicationReportHistories()
		{
		}
	}
}
