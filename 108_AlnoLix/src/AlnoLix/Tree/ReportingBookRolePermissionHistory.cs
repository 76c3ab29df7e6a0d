// auto generated file 639a8c27-0e2c-4270-9598-5b7fba01de45
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using ZalneZa.Common.Application;
	using ZalneZa.Common.Database;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI.Database;
	using ZalneZa.Common;
	
	/// <summary>
	/// Book Role Permission History
	/// </summary>
	public class ReportingBookRolePermissionHistory : HistoryBase
	{
		/// <summary>
		/// Four identifiers copied from the history row. Nothing else in the class sets them.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDModelRole;
		private Guid m_IDPermission;

		/// <summary>
		/// Only hands the parent to HistoryBase. The identifiers stay Guid.Empty until
		/// RefreshMember fills them.
		/// </summary>
		internal ReportingBookRolePermissionHistory(DataObjectBase Parent)
		: base(Parent)
		{
		}

		/// <summary>
		/// Each column goes through DWConvertion.ToGuid with no DBNull check here, unlike the
		/// nullable columns handled in ApplicationParticipationChangeHistory.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			this.m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDFolderReport"]);
			this.m_IDModelRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModelRole"]);
			this.m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
		}

		/// <summary>
		/// ID
		/// </summary>
		public Guid ID
		{
			get
			{
				// While Loaded is false, the getter calls GetMembers first, as all four getters
				// here do. Otherwise it returns the field as stored.
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_ID;
			}
		}
		/// <summary>
		/// Reporting Folder ID
		/// </summary>
		public Guid IDFolderReport
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_IDFolderReport;
			}
		}
		/// <summary>
		/// Model Role ID
		/// </summary>
		public Guid IDModelRole
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_IDModelRole;
			}
		}
		/// <summary>
		/// Security Permission ID
		/// </summary>
		public Guid IDPermission
		{
			get
			{
				if (!Loaded)
				{
					this.GetMembers();
				}
				return m_IDPermission;
			}
		}
	}
}
