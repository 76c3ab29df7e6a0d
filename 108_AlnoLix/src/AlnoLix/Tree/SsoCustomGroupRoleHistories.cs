/*
 * History collection of SsoCustomGroupRoleHistory entries, each built by the root's factory from
 * this collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
  public class SsoCustomGroupRoleHistories : HistoryCollectionBase<SsoCustomGroupRoleHistory>
  {
    protected override SsoCustomGroupRoleHistory CreateHistory()
    {
      return this.Root.Factory.CreateSsoCustomGroupRoleHistory(this.Root, this.Parent);
    }

    public SsoCustomGroupRoleHistories()
    {
    }
  }
}
