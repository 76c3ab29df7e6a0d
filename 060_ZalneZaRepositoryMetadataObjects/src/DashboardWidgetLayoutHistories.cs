/*
 * A history collection for DashboardWidgetLayout. Its one override, CreateHistory, asks the
 * repository factory for a DashboardWidgetLayoutHistory tied to the collection's Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Utils;
	using ZalneZa.Common.Security;
	using ZalneZa.Common.Validation;

	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Exceptions;

	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.View;

	
	[ObjectCollectionModifyInterceptor, ObjectCollectionViewInterceptor]
	public class DashboardWidgetLayoutHistories : HistoryCollectionBase<DashboardWidgetLayoutHistory>
	{
		protected override DashboardWidgetLayoutHistory CreateHistory()
		{
			// Each call creates a new entry object.
			return Repository.Factory.CreateDashboardWidgetLayoutHistory(Repository, Parent);
		}
	}
}
