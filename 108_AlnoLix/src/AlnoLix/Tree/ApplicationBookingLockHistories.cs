namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of the contained ApplicationBookingLock historical objects.
    /// </summary>
    public class ApplicationBookingLockHistories : HistoryCollectionBase<ApplicationBookingLockHistory>
    {
        /// <summary>
        /// Helper method to create a ApplicationBookingLock.
        /// </summary>
        /// <returns>An instance of the created object.</returns>
        protected override ApplicationBookingLockHistory CreateHistory()
        {
            // This collection's Root and Parent are passed to the factory method that builds each
            // entry.
            return this.Root.Factory.CreateApplicationBookingLockHistory(this.Root, Parent);
        }

    }
}
