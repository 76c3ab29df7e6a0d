/*
 * A history collection whose CreateHistory override asks the root's factory for a
 * VisualFrameworkTreeNodeActionHistory bound to this collection's root and parent object.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// VisualFrameworkTreeNodeActionHistories
    /// </summary>
    public class VisualFrameworkTreeNodeActionHistories : HistoryCollectionBase<VisualFrameworkTreeNodeActionHistory>
    {
        protected override VisualFrameworkTreeNodeActionHistory CreateHistory()
        {
            return this.Root.Factory.CreateVisualFrameworkTreeNodeActionHistory(this.Root, this.Parent);
        }
    }
}
