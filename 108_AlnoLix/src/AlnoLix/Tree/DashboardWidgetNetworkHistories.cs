/* DO NOT MODIFY THIS CODE!
 * Changes to this file may cause incorrect behavior and will be lost if the code is regenerated.
 */
using AlnoLix.Tools;



using AlnoLix.ServerAPI.Database;



namespace AlnoLix.Tree
{
public class DashboardWidgetNetworkHistories : AlnoLix.Tree.HistoryCollectionBase<AlnoLix.Tree.DashboardWidgetNetworkHistory>
{
	/// <summary>
	/// Each history entry is created through the factory from this collection's root and parent.
	/// </summary>
	protected override AlnoLix.Tree.DashboardWidgetNetworkHistory CreateHistory()
	{
		return this.Root.Factory.CreateDashboardWidgetNetworkHistory(this.Root, this.Parent);
	}
}
}
