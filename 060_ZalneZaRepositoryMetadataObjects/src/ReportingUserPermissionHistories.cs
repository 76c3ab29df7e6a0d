/*
 * Holds the history entries of one ReportingUserPermission; the base collection does the work, and
 * its single override decides how each entry is built.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Annotations;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Provides access to the collection of objects of type <see cref="ReportingUserPermissionHistory"/>.
	/// </summary>
	[MemberOf(typeof(ReportingUserPermission))]
	[ContractPublication]
	public class ReportingUserPermissionHistories : HistoryCollectionBase<ReportingUserPermissionHistory>
	{
		/// <summary>
		/// Each entry comes from the repository factory and is bound to this collection's Parent,
		/// so it reports the Permission, AuthorizationObject and Reporting ids recorded for that
		/// permission object.
		/// </summary>
		protected override ReportingUserPermissionHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingUserPermissionHistory(Repository, Parent);
		}
	}
}
