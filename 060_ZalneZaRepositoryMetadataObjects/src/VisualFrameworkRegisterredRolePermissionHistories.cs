/*
 * Supplies history entries for a VisualFrameworkRegisterredRolePermission: each CreateHistory call
 * asks the repository factory for a new entry bound to this collection's Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkRegisterredRolePermissionHistories : HistoryCollectionBase<VisualFrameworkRegisterredRolePermissionHistory>
	{
		protected override VisualFrameworkRegisterredRolePermissionHistory CreateHistory()
		{
			return this.Repository.Factory.CreateVisualFrameworkRegisterredRolePermissionHistory(this.Repository, Parent);
		}
	}
}
