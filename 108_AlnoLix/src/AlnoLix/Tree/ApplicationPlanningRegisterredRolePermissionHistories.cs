namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of the contained ApplicationPlanningRegisterredRolePermission historical objects.
    /// </summary>
    public class ApplicationPlanningRegisterredRolePermissionHistories : HistoryCollectionBase<ApplicationPlanningRegisterredRolePermissionHistory>
    {
        /// <summary>
        /// Helper method to create a ApplicationPlanningRegisterredRolePermission.
        /// </summary>
        /// <returns>An instance of the created object.</returns>
        protected override ApplicationPlanningRegisterredRolePermissionHistory CreateHistory()
        {
            // This collection's Root and Parent are passed to the factory method that builds each
            // history entry.
            return this.Root.Factory.CreateApplicationPlanningRegisterredRolePermissionHistory(this.Root, Parent);
        }

    }
}
