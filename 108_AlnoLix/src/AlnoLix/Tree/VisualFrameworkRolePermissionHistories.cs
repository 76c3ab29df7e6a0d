using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing VisualFrameworkRolePermissionHistory objects, containing functions for loading and storing data.
    /// </summary>
    public class VisualFrameworkRolePermissionHistories : HistoryCollectionBase<VisualFrameworkRolePermissionHistory>
    {
        protected override VisualFrameworkRolePermissionHistory CreateHistory()
        {
            // Each history entry gets this collection's root and parent object from the factory.
            return this.Root.Factory.CreateVisualFrameworkRolePermissionHistory(this.Root, this.Parent);
        }
    }
}
