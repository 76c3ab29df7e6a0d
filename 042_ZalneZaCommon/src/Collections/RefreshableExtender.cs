/*
 * Decides from a tolerance whether an object is due for a refresh, and reloads a loadable object
 * when it is unloaded or due.
 */
using System;
using System.Threading.Tasks;

namespace ZalneZa.Common.Collections
{
    public static class RefreshableExtender
    {
        public static bool Refresh(this IRefreshable refreshable, TimeSpan tolerance)
        {
            if (!refreshable.LastRefresh.HasValue)
            {
                refreshable.Refresh();
                return true;
            }

            var now = DateTime.UtcNow;
            // LastRefresh is compared with DateTime.UtcNow. With a tolerance of 5 minutes and a
            // last refresh 6 minutes ago, the refresh runs.
            if (now - refreshable.LastRefresh > tolerance)
            {
                refreshable.Refresh();
                return true;
            }

            return false;
        }

        public static async Task<bool> RefreshAsync<T>(this T refreshable, TimeSpan tolerance) where T : ILoadAsync, IRefreshable
        {
            if (!refreshable.IsLoaded)
            {
                await refreshable.LoadAsync();
                return true;
            }

            // When due, Refresh(tolerance) performs the refresh itself, and LoadAsync then runs
            // after it.
            if (refreshable.Refresh(tolerance))
            {
                await refreshable.LoadAsync();
                return true;
            }

            return false;
        }
    }
}
