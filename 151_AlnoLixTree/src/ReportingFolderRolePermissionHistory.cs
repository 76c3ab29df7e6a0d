using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a history version of the ReportingFolderRolePermission - MO.
	/// </summary>
	public class ReportingFolderRolePermissionHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDModelRole;
		private Guid m_IDPermission;
		
		/// <summary>
		/// Internal.
		/// </summary>
		/// <param name="Parent"></param>
		internal ReportingFolderRolePermissionHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Internal method to add to the internal member of the object the info coming from the dr.
		/// </summary>
		/// <param name="dr">The data row with the info to refresh the member of the object.</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Only these four columns are read; the row must hold ID, IDFolderReport, IDModelRole
			// and IDPermission, or the indexer throws.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}

		/// <summary>
		/// Represents the property member ID of the ReportingFolderRolePermission - MO.
		/// </summary>
		public Guid ID
		{ 
			// Every getter loads the record on first read through GetMembers when Loaded is false,
			// so a fresh instance never returns its empty Guid fields without a load first.
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		/// <summary>
		/// Represents the property member IDFolderReport of the ReportingFolderRolePermission.
		/// </summary>
		public Guid IDFolderReport
		{ 
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDFolderReport;
			}
		}

		/// <summary>
		/// Represents the property member IDModelRole of the ReportingFolderRolePermission.
		/// </summary>
		public Guid IDModelRole
		{ 
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModelRole;
			}
		}

		/// <summary>
		/// Represents the property member IDPermission of the ReportingFolderRolePermission.
		/// </summary>
		public Guid IDPermission
		{ 
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDPermission;
			}
		}
	}
}
