/*
 * Builds the history collection for a ReportingPreferredRole: each history entry is created
 * through the repository factory and bound to the collection's Parent object, while the rest of
 * the behaviour comes from HistoryCollectionBase.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents history collection of ReportingPreferredRole objects.
	/// </summary>
	public class ReportingPreferredRoleHistories : HistoryCollectionBase <ReportingPreferredRoleHistory>
	{		
		//***********************************************************************************/
		protected override ReportingPreferredRoleHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingPreferredRoleHistory(Repository, Parent);
		}
	}
	
}
