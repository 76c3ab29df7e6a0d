/*
 * Collection of SsoManualGroupRoleHistory entries; each new entry is made by the root's factory
 * with this collection's root and parent.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// A collection of SsoManualGroupRoleHistory.
    /// </summary>
    public class SsoManualGroupRoleHistories : HistoryCollectionBase<SsoManualGroupRoleHistory>
    {

        protected override SsoManualGroupRoleHistory CreateHistory()
        {
            return Root.Factory.CreateSsoManualGroupRoleHistory(Root, Parent);
        }
    }
}
