/*
 * A history collection that creates its SsoRoleHistory entries through the root's factory, passing
 * the collection's root and parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// SsoRoleHistories
    /// </summary>
    public class SsoRoleHistories : HistoryCollectionBase<SsoRoleHistory>
    {
        protected override SsoRoleHistory CreateHistory()
        {
            return this.Root.Factory.CreateSsoRoleHistory(this.Root, this.Parent);
        }

    }
}
