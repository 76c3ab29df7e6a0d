/*
 * History collection for project string hierarchies; CreateHistory asks the root's factory for one
 * ProjectStringHierarchyHistory bound to the root and this collection's Parent.
 */
using System.Windows.Forms;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Environment;

namespace AlnoLix.Tree
{
	public class ProjectStringHierarchyHistories : HistoryCollectionBase<ProjectStringHierarchyHistory>{
		protected override ProjectStringHierarchyHistory CreateHistory()
		{
		    return this.Root.Factory.CreateProjectStringHierarchyHistory(this.Root, Parent);
		} 
	}
}
