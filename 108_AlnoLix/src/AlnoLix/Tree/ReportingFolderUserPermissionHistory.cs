/*
 * Holds one history row of a reporting folder user permission. RefreshMember copies four Guid
 * columns into fields, and getters return them after calling GetMembers while Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// An object representing the history data for an object.
	/// </summary>
	/// <CreateDate>13-07-2012</CreateDate>
	public class ReportingFolderUserPermissionHistory: HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDPermission;
		
		internal ReportingFolderUserPermissionHistory(DataObjectBase Parent): base(Parent)
		{
		}
		
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// All four columns are converted without a DBNull test, so each must hold a value when
			// a row is read.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDFolderReport"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
			
		}
		
		/// <summary>
		/// No setters exist, so these values change only through another RefreshMember call.
		/// </summary>
		public System.Guid ID { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_ID; 
			} 
		}
		
		public System.Guid IDFolderReport { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_IDFolderReport; 
			} 
		}
		
		public System.Guid IDAuthorizationObject { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_IDAuthorizationObject; 
			} 
		}
		
		public System.Guid IDPermission { 
			get 
			{ 
				if (!Loaded)
					GetMembers();
				return m_IDPermission; 
			} 
		}
	}
}
