using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectVariableRoleValueHistories
    /// <summary>
    /// Represents the strongly typed collection of ProjectVariableRoleValue history.
    /// </summary>
    public class ProjectVariableRoleValueHistories : HistoryCollectionBase<ProjectVariableRoleValueHistory>
    {
        /// <summary>
        /// Create history object
        /// </summary>
        protected override ProjectVariableRoleValueHistory CreateHistory()
        {
            // Each history entry is bound to the same repository and parent object as this
            // collection.
            return Repository.Factory.CreateProjectVariableRoleValueHistory(Repository, Parent);
        }
    }
    #endregion
}
