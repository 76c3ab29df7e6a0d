/*
 * Creates Test history entries through the root's factory, passing the root and this collection's
 * Parent.
 */
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class TestHistories : HistoryCollectionBase<TestHistory>
    {
        protected override TestHistory CreateHistory()
        {
           return this.Root.Factory.CreateTestHistory(this.Root, Parent);
        }
    }
}
