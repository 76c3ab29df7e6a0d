namespace AlnoLix.Tree
{
    /// <summary>
    /// DashboardCatalogUserSettingHistory Histories.
    /// </summary>	
    public class DashboardCatalogUserSettingHistories : HistoryCollectionBase<DashboardCatalogUserSettingHistory>
    {
        /// <summary>
        /// Creates a new concrete DashboardCatalogUserSettingHistory instance.
        /// </summary>
        /// <returns>A new concrete DashboardCatalogUserSettingHistory.</returns>
        protected override DashboardCatalogUserSettingHistory CreateHistory() 
        {
            // Each history entry is created through the root factory and bound to this
            // collection's root and parent.
            return Root.Factory.CreateDashboardCatalogUserSettingHistory(Root, Parent); 
        }
    }
}
