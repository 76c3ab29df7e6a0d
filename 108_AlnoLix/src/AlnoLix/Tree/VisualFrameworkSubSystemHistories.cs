namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for VisualFrameworkSubSystemHistory objects
    /// </summary>
    public class VisualFrameworkSubSystemHistories : HistoryCollectionBase<VisualFrameworkSubSystemHistory>
    { 
        /// <summary>
        /// Create history-object
        /// </summary>
        /// <returns></returns>
        protected override VisualFrameworkSubSystemHistory CreateHistory()
        {
            // The factory receives the root and the collection's parent, binding each subsystem
            // history to its owner.
            return Root.Factory.CreateVisualFrameworkSubSystemHistory(Root, Parent);
        }
    }
}
