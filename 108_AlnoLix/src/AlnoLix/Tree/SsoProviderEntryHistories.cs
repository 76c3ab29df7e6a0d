/*
 * A history collection whose CreateHistory override builds each SsoProviderEntryHistory through
 * the root's factory, passing this collection's root and parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// SsoProviderEntryHistories
    /// </summary>
    public class SsoProviderEntryHistories : HistoryCollectionBase<SsoProviderEntryHistory>
    {
        protected override SsoProviderEntryHistory CreateHistory()
        {
            return this.Root.Factory.CreateSsoProviderEntryHistory(this.Root, this.Parent);
        }

    }
}
