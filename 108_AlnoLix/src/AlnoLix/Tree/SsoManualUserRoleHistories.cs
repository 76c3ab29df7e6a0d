namespace AlnoLix.Tree
{
    /// <summary>
    /// A collection of SsoManualUserRoleHistory.
    /// </summary>
    public class SsoManualUserRoleHistories : HistoryCollectionBase<SsoManualUserRoleHistory>
    {
        /// <summary>
        /// Constructs a HistoryCollection of the actual type.
        /// </summary>
        /// <returns>A HistoryCollectionBase of a class that inherit GenericHistoryBase</returns>
        protected override SsoManualUserRoleHistory CreateHistory()
        {
            // Each history entry is created through the root's factory and tied to the parent of
            // this collection.
            return Root.Factory.CreateSsoManualUserRoleHistory(Root, Parent);
        }
    }
}
