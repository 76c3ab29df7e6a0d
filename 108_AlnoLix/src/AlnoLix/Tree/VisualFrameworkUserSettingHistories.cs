/*
 * Collection of user-setting history entries whose CreateHistory hook asks the root's factory for
 * a new entry bound to Root and Parent.
 */
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.DB;


namespace AlnoLix.Tree
{
	#region Collection
	public class VisualFrameworkUserSettingHistories : HistoryCollectionBase<VisualFrameworkUserSettingHistory>
	{
		protected override VisualFrameworkUserSettingHistory CreateHistory()
		{
			return Root.Factory.CreateVisualFrameworkUserSettingHistory(Root, Parent);
		}
	}
	#endregion Collection
}
