/*
 * Each DashboardRolePermission history entry is created through the root's factory, using the
 * collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    ///	Collection class for DashboardRolePermissionHistory objects.
    /// </summary>
    public class DashboardRolePermissionHistories : HistoryCollectionBase<DashboardRolePermissionHistory>
    {
        protected override DashboardRolePermissionHistory CreateHistory()
        {
            return Root.Factory.CreateDashboardRolePermissionHistory(Root, Parent);
        }
    }
}
