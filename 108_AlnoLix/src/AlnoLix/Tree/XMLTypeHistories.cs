namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for XMLTypeHistory objects
    /// </summary>
    public class XMLTypeHistories : HistoryCollectionBase<XMLTypeHistory>
    { 
        /// <summary>
        /// Create history-object
        /// </summary>
        /// <returns></returns>
        protected override XMLTypeHistory CreateHistory()
        {
            // Each history is built by the root factory against this collection's parent, so it
            // belongs to that object.
            return Root.Factory.CreateXMLTypeHistory(Root, Parent);
        }
    }
}
