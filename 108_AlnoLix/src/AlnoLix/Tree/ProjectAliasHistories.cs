namespace AlnoLix.Tree
{
    /// <summary>
    /// This class represents collection of standard ProjectAliasHistory
    /// entities available through the ProjectAlias.History property.
    /// /// This class is implemented as HistoryCollectionBase collection.
    /// </summary>
    public class ProjectAliasHistories : HistoryCollectionBase<ProjectAliasHistory>
    {
        #region Constructors
        #endregion
        #region Overridden methods defined for HistoryCollectionBase

        /// <summary>
        /// Each call asks the factory for a new history instance bound to this collection's Root
        /// and Parent.
        /// </summary>
        protected override ProjectAliasHistory CreateHistory()
        {
            return Root.Factory.CreateProjectAliasHistory( Root, Parent );
        }
        #endregion
    }
}
