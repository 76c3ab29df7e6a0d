/*
 * Keeps the history entries of a project language, each one made by the root's factory for the
 * parent that owns this collection.
 */
using AlnoLix.Remoting.History;

namespace AlnoLix.Tree
{
    public class ProjectLanguageHistories : HistoryCollectionBase<ProjectLanguageHistory>
    {
        /// <summary>
        /// Called by the base collection whenever it needs a new entry; the entry is tied to both
        /// the root and the owning parent.
        /// </summary>
        protected override ProjectLanguageHistory CreateHistory()
        {
            return Root.Factory.CreateProjectLanguageHistory(Root, Parent);
        }
    }
}
