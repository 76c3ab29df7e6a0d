/*
 * History collection for model user settings; CreateHistory asks the root's factory for one
 * ModelUserSettingHistory bound to the root and this collection's Parent.
 */
using System.Windows.Forms;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Environment;

namespace AlnoLix.Tree
{
	public class ModelUserSettingHistories : HistoryCollectionBase<ModelUserSettingHistory>{
		protected override ModelUserSettingHistory CreateHistory()
		{
		    return this.Root.Factory.CreateModelUserSettingHistory(this.Root, Parent);
		} 
	}
}
