namespace AlnoLix.Tree
{
    /// <summary>
    /// This class represents collection of standard ProjectRolePermissionHistory
    /// entities available through the ProjectRolePermission.History property.
    /// /// This class is implemented as HistoryCollectionBase collection.
    /// </summary>
    public class ProjectRolePermissionHistories : HistoryCollectionBase<ProjectRolePermissionHistory>
    {
        #region Constructors
        #endregion
        #region Overridden methods defined for HistoryCollectionBase

        /// <summary>
        /// Each call asks the factory for a new history instance bound to this collection's Root
        /// and Parent.
        /// </summary>
        protected override ProjectRolePermissionHistory CreateHistory()
        {
            return Root.Factory.CreateProjectRolePermissionHistory( Root, Parent );
        }
        #endregion
    }
}
