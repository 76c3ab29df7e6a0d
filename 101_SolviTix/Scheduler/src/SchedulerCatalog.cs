namespace SolviTix.Reporting.Scheduler
{
    /// <summary>A catalog registered for scheduling, with the account its schedules are read with.</summary>
    public class SchedulerCatalog
    {
        public bool Enabled { get; set; }

        public CatalogInfo CatalogInfo { get; set; }

        public AuthenticationInfo AuthenticationInfo { get; set; }
    }
}
