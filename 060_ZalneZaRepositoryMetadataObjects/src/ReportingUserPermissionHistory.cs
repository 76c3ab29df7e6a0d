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
	/// Provides access to the history object of type <see cref="ReportingUserPermission"/>.
	/// </summary>
	[ContractPublication]
	public class ReportingUserPermissionHistory : HistoryBase
	{
		internal ReportingUserPermissionHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Gets the value of related object identification value for the Permission relation.
		/// </summary>
		public ObjectId IDPermission
		{
			get
			{
				// OnAccess runs before every read, so the raw data is accessed only after it.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserPermission.Properties.IDPermission);
			}
		}

		/// <summary>
		/// Gets the value of related object identification value for the AuthorizationObject relation.
		/// </summary>
		public ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserPermission.Properties.IDAuthorizationObject);
			}
		}

		/// <summary>
		/// Gets the value of related object identification value for the Reporting relation.
		/// </summary>
		public ObjectId IDProjectOrModel
		{
			get
			{
				OnAccess();
				// Reads the project-or-model id, the same field that the permission's Reporting
				// relation uses.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserPermission.Properties.IDProjectOrModel);
			}
		}
	}
}
