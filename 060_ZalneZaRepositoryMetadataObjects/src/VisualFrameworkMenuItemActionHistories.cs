/*
 * Holds a menu item action's history; the repository factory builds each entry for the
 * collection's Parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    public class VisualFrameworkMenuItemActionHistories : HistoryCollectionBase<VisualFrameworkMenuItemActionHistory>
    {
        protected override VisualFrameworkMenuItemActionHistory CreateHistory()
        {
            return Repository.Factory.CreateVisualFrameworkMenuItemActionHistory(Repository, Parent);
        }
    }
}
