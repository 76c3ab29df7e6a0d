/*
 * Builds each history entry of an SSO custom user role through the root's factory, passing root
 * and parent.
 */
namespace AlnoLix.Tree
{
    public class SsoCustomUserRoleHistories : HistoryCollectionBase<SsoCustomUserRoleHistory>
    { 

        
        protected override SsoCustomUserRoleHistory CreateHistory()
        {
            return this.Root.Factory.CreateSsoCustomUserRoleHistory(this.Root,Parent);
        }
    }
}
