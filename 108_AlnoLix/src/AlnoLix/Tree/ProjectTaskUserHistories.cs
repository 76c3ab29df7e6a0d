/*
 * Collection of ProjectTaskUserHistory records. Each entry is created by the root's factory and
 * receives both the root and this collection's Parent as its owner.
 */
#region Using Directives


using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ProjectTaskUserHistories
    /// </summary>
    public class ProjectTaskUserHistories : HistoryCollectionBase<ProjectTaskUserHistory>
    {
        #region Protected Members

        protected override ProjectTaskUserHistory CreateHistory()
        {
            return this.Root.Factory.CreateProjectTaskUserHistory(Root, this.Parent);
        }

        #endregion
    }
}
