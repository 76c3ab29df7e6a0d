using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectVariableHistories
    /// <summary>
    /// Represents the strongly typed collection of ProjectVariable history.
    /// </summary>
    public class ProjectVariableHistories : HistoryCollectionBase<ProjectVariableHistory>
    {
        /// <summary>
        /// Create history object
        /// </summary>
        protected override ProjectVariableHistory CreateHistory()
        {
            // Each history entry is bound to the same repository and parent object as this
            // collection.
            return Repository.Factory.CreateProjectVariableHistory(Repository, Parent);
        }
    }
    #endregion
}
