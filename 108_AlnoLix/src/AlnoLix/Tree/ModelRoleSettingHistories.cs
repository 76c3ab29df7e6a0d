using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Contains a collection of history objects for the object modelrolesetting
	/// </summary>
	public class ModelRoleSettingHistories : HistoryCollectionBase<ModelRoleSettingHistory>
	{	
		/// <summary>
		/// Creates an object of type ModelRoleSettingHistory, only used internally by the refresh history 
		/// collection function
		/// </summary>
        protected override ModelRoleSettingHistory CreateHistory()
		{
			// Each history entry is made by the root's factory for the same parent object as the
			// collection.
			return Root.Factory.CreateModelRoleSettingHistory(Root, Parent);
		}
	}
}
