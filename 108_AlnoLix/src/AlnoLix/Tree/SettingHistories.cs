/*
 * History collection whose SettingHistory entries come from the root's factory, given Root and
 * Parent.
 */
namespace AlnoLix.Tree
{
  public class SettingHistories : HistoryCollectionBase<SettingHistory>
  {
    protected override SettingHistory CreateHistory()
    {
      return this.Root.Factory.CreateSettingHistory(this.Root, this.Parent);
    }

    public SettingHistories()
    {
    }
  }
}
