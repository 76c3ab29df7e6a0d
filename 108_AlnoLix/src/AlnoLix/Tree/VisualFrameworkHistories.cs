using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing VisualFrameworkHistory objects, containing functions for loading and storing data.
    /// </summary>
    public class VisualFrameworkHistories : HistoryCollectionBase<VisualFrameworkHistory>
    {
        protected override VisualFrameworkHistory CreateHistory()
        {
            // Each history entry gets this collection's root and parent object from the factory.
            return this.Root.Factory.CreateVisualFrameworkHistory(this.Root, this.Parent);
        }
    }
}
