/*
 * Overrides the one creation hook of its history base collection so each row it makes is a
 * ProjectVariableValueHistory.
 */
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of <see cref="ProjectVariableValueHistory"/> objects.
    /// </summary>
    public class ProjectVariableValueHistories : HistoryCollectionBase<ProjectVariableValueHistory>
    {

        #region Overriden methods

        protected override ProjectVariableValueHistory CreateHistory()
        {
            // Passes the repository and the owning Parent object to the factory.
            return Repository.Factory.CreateProjectVariableValueHistory(Repository, Parent);
        }

        #endregion
    }
}
