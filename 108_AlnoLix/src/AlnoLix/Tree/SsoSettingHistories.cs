/*
 * History collection that creates each SsoSettingHistory through the root's factory, passing root
 * and parent.
 */
namespace AlnoLix.Tree
{
    using System.Runtime.CompilerServices;

    public class SsoSettingHistories : HistoryCollectionBase<SsoSettingHistory>
    {
        protected override SsoSettingHistory CreateHistory() => 
            this.Root.Factory.CreateSsoSettingHistory(this.Root, this.Parent);
    }
}
