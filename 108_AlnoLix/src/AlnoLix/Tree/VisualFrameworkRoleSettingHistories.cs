namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for VisualFrameworkRoleSettingHistory objects
    /// </summary>
    public class VisualFrameworkRoleSettingHistories : HistoryCollectionBase<VisualFrameworkRoleSettingHistory>
    {
        /// <summary>
        /// Create history-object
        /// </summary>
        /// <returns></returns>
        protected override VisualFrameworkRoleSettingHistory CreateHistory()
        {
            // Role setting histories are built through the root factory with this collection's
            // parent as their owner.
            return Root.Factory.CreateVisualFrameworkRoleSettingHistory(Root, Parent);
        }
    }
}
