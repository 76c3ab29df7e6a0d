/*
 * Gives the DashboardCatalogRegisterredRolePermission history collection its item factory. Each
 * new entry is built by the root's factory, bound to this collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    ///	Collection class for DashboardCatalogRegisterredRolePermissionHistory objects.
    /// </summary>
    public class DashboardCatalogRegisterredRolePermissionHistories : HistoryCollectionBase<DashboardCatalogRegisterredRolePermissionHistory>

    {
        protected override DashboardCatalogRegisterredRolePermissionHistory CreateHistory()
        {
            return Root.Factory.CreateDashboardCatalogRegisterredRolePermissionHistory(Root, Parent);
        }
    }
}
