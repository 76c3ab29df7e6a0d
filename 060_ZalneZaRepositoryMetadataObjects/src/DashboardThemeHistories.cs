/*
 * Supplies the history collection of a dashboard theme, where each entry is created through the
 * repository factory for the collection's parent object.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Коллекция объектов DashboardThemeHistory
    /// </summary>
    public class DashboardThemeHistories: HistoryCollectionBase<DashboardThemeHistory>
    {
        /// <summary>
        /// Entries come from the repository factory rather than a constructor call, bound to
        /// Parent.
        /// </summary>
        protected override DashboardThemeHistory CreateHistory()
        {
            return Repository.Factory.CreateDashboardThemeHistory(Repository, Parent);
        }


        public DashboardThemeHistories()
        { 
        }
    }
}
