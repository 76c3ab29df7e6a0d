/*
 * Creates each new history entry through the root factory, passing the root and this collection's
 * parent object.
 */
namespace AlnoLix.Tree
{
    public class ApplicationBookingStoreUserSettingHistories : HistoryCollectionBase<ApplicationBookingStoreUserSettingHistory>
    {
        protected override ApplicationBookingStoreUserSettingHistory CreateHistory()
        {
            return Root.Factory.CreateApplicationBookingStoreUserSettingHistory(Root, Parent);
        }

    }
}
