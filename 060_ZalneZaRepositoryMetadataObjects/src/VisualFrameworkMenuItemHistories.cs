/*
 * Holds a menu item's history; each entry comes from the repository factory, bound to the
 * collection's Parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    public class VisualFrameworkMenuItemHistories : HistoryCollectionBase<VisualFrameworkMenuItemHistory>
    {
        protected override VisualFrameworkMenuItemHistory CreateHistory()
        {
            return Repository.Factory.CreateVisualFrameworkMenuItemHistory(Repository, Parent);
        }
    }
}
