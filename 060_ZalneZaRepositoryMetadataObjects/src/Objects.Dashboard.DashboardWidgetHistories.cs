namespace ZalneZa.Repository.Metadata.Objects {
    using ZalneZa.Common;
    using ZalneZa.Common.Xml;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Resources;
	
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RepositoryCodeGenerator", "3.11.002.00143")]

	public class DashboardWidgetHistories : HistoryCollectionBase<DashboardWidgetHistory>
	{			
		protected override DashboardWidgetHistory CreateHistory()
		{
			return this.Repository.Factory.CreateDashboardWidgetHistory(Repository, Parent);
		}
	}
}
