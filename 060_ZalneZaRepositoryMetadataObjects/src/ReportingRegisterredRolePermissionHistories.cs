/*
 * Builds the history collection for a ReportingRegisterredRolePermission: each history entry comes
 * from the repository factory and is bound to the collection's Parent object, while everything
 * else is inherited from HistoryCollectionBase.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents history collection of ReportingRegisterredRolePermission objects.
	/// </summary>
	public class ReportingRegisterredRolePermissionHistories : HistoryCollectionBase <ReportingRegisterredRolePermissionHistory>
	{		
		//***********************************************************************************/
		protected override ReportingRegisterredRolePermissionHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingRegisterredRolePermissionHistory(Repository, Parent);
		}
	}
	
}
