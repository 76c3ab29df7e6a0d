/*
 * Supplies the history collection for a project role authorization object, creating each history
 * entry through the root's factory with this collection's root and parent.
 */
using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree{
public class ProjectRoleAuthorizationObjectHistories: HistoryCollectionBase<ProjectRoleAuthorizationObjectHistory>
{
	#region Methods

	#region Protected Methods

	protected override ProjectRoleAuthorizationObjectHistory CreateHistory()
	{
		return this.Root.Factory.CreateProjectRoleAuthorizationObjectHistory(this.Root, Parent);
	}		

	#endregion
  
	#endregion

}}
