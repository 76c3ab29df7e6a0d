/*
 * Holds one past state of a reporting role setting. RefreshMember copies four GUID columns and a
 * nullable Value column from a row, and each getter first calls GetMembers when the entry is not
 * yet Loaded.
 */
using System;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Historydatenobjekt. Stellt einen Status des Elternobjektes zu einem bestimmten Zeitpunkt da.
	/// </summary>
	public class ReportingReportRoleSettingHistory: HistoryBase
	{

		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDReportingRole;
		private System.Guid m_IDSetting;
		private string m_Value;
		

		internal ReportingReportRoleSettingHistory(DataObjectBase Parent): base (Parent)
		{
			
		}



		internal override void RefreshMember(System.Data.DataRow dr) 
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]); 
			m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDFolderReport"]); 
			m_IDReportingRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingRole"]); 
			m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSetting"]); 
			// DBNull in Value becomes null; the GUID columns go to ToGuid as raw row objects
			// rather than as strings.
			if(!(dr["Value"] is System.DBNull))
				m_Value = (System.String)dr["Value"];
			else
				m_Value = null;
		}

	

		public System.Guid ID
		{
			get
			{ 
				if (!Loaded) GetMembers();
				return m_ID; 
			}
		}	
		public System.Guid IDFolderReport
		{
			get
			{ 
				if (!Loaded) GetMembers();
				return m_IDFolderReport; 
			}
		}	
		public System.Guid IDReportingRole
		{
			get
			{ 
				if (!Loaded) GetMembers();
				return m_IDReportingRole; 
			}
		}	
		public System.Guid IDSetting
		{
			get
			{ 
				if (!Loaded) GetMembers();
				return m_IDSetting; 
			}
		}	
		public System.String Value
		{
			get
			{ 
				if (!Loaded) GetMembers();
				return m_Value; 
			}
		}	


	
	}
}
