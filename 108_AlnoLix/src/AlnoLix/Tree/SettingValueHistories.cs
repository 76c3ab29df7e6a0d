namespace AlnoLix.Tree
{
    /// <summary>
    /// All behaviour comes from the base class, and only the factory call for a single history
    /// entry is defined here.
    /// </summary>
    public class SettingValueHistories : HistoryCollectionBase<SettingValueHistory>
    {
        ///this is the only memberfunction needs to be implemented to get literally everything else for free
        protected override SettingValueHistory CreateHistory()
        {
            return this.Root.Factory.CreateSettingValueHistory(this.Root, Parent);
        }
    }
}
