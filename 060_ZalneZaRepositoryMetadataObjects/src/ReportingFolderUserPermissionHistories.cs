using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the History Collection class for the Reporting Folder User Permission object.
	/// </summary>
	public class ReportingFolderUserPermissionHistories : HistoryCollectionBase<ReportingFolderUserPermissionHistory>
	{
		/// <summary>
		/// Each history entry is bound to the parent object whose history is being listed.
		/// </summary>
		protected override ReportingFolderUserPermissionHistory CreateHistory()
		{
			return this.Repository.Factory.CreateReportingFolderUserPermissionHistory(this.Repository, Parent);
		}
	}

	/// <summary>
	/// Represents the History class of the Reporting Folder User Permission object.
	/// </summary>
	public class ReportingFolderUserPermissionHistory : HistoryBase
	{
		/// <summary>
		/// Entries are created through the collection's CreateHistory, which supplies the parent
		/// object.
		/// </summary>
		internal ReportingFolderUserPermissionHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Gets the IDFOLDERREPORT object reference property.
		/// Type: ZalneZa.Common.ObjectId
		/// </summary>
		public ZalneZa.Common.ObjectId IDFolderReport
		{
			get
			{
				// OnAccess is called before each read, so base-class preparation of the raw data
				// happens before the value is returned.
				OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport);
			}
		}

		/// <summary>
		/// Gets the IDAUTHORIZATIONOBJECT object reference property.
		/// Type: ZalneZa.Common.ObjectId
		/// </summary>
		public ZalneZa.Common.ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingFolderUserPermission.Properties.IDAuthorizationObject);
			}
		}

		/// <summary>
		/// Gets the IDPERMISSION object reference property.
		/// Type: ZalneZa.Common.ObjectId
		/// </summary>
		public ZalneZa.Common.ObjectId IDPermission
		{
			get
			{
				OnAccess();
				return this.RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingFolderUserPermission.Properties.IDPermission);
			}
		}

	}
}
