/*
 * History collection for project cube attributes; CreateHistory asks the root's factory for one
 * ProjectCubeAttributeHistory bound to the root and this collection's Parent.
 */
using System.Windows.Forms;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Environment;

namespace AlnoLix.Tree
{
	public class ProjectCubeAttributeHistories : HistoryCollectionBase<ProjectCubeAttributeHistory>{
		protected override ProjectCubeAttributeHistory CreateHistory()
		{
		    return this.Root.Factory.CreateProjectCubeAttributeHistory(this.Root, Parent);
		} 
	}
}
