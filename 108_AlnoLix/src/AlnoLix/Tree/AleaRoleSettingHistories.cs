/*
 * Role setting history collection whose entries the root's factory builds from root and parent.
 */
namespace AlnoLix.Tree
{
public class AleaRoleSettingHistories : HistoryCollectionBase<AleaRoleSettingHistory>
{
	protected override AleaRoleSettingHistory CreateHistory()
	{
		return this.Root.Factory.CreateAleaRoleSettingHistory(this.Root, Parent);
	}
 
}
}
