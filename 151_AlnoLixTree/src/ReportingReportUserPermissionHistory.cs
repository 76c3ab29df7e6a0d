/*
 * Holds one history row of a report permission as four Guid values copied from a DataRow. Each
 * getter first calls GetMembers when Loaded is false, then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	public class ReportingReportUserPermissionHistory : HistoryBase
	{
		
		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDPermission;
		internal ReportingReportUserPermissionHistory(DataObjectBase Parent) : base(Parent)
		
		{
			
		}

		/// <summary>
		/// Reads the columns ID, IDFolderReport, IDAuthorizationObject and IDPermission by name
		/// through DWConvertion.ToGuid, so the row must contain all four columns or the indexer
		/// throws.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
		}
		
		public System.Guid ID
		{
			get
			{
				if (! this.Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		public System.Guid IDFolderReport
		{
			get
			{
				if (! this.Loaded)
				{
					GetMembers();
				}
				return m_IDFolderReport;
			}
		}
		public System.Guid IDAuthorizationObject
		{
			get
			{
				if (! this.Loaded)
				{
					GetMembers();
				}
				return m_IDAuthorizationObject;
			}
		}
		public System.Guid IDPermission
		{
			get
			{
				if (! this.Loaded)
				{
					GetMembers();
				}
				return m_IDPermission;
			}
		}
	}
}
