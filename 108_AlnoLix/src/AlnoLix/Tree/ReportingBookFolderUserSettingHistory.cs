using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This is a file generated file. All changes will be lost
	/// </summary>
	public class ReportingBookFolderUserSettingHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDAuthorizationUser;
		private Guid m_IDSetting;
		private string m_Value;
		
		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		internal ReportingBookFolderUserSettingHistory(DataObjectBase Parent) : 
		        base(Parent)
		{
		}
		
		/// <summary>
		/// Fills the fields from one history row. IDAuthorizationUser and Value may be DBNull and
		/// then become Guid.Empty and null, so Guid.Empty here means no user was recorded. ID,
		/// IDFolderReport and IDSetting are converted with no DBNull check.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			this.m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDFolderReport"]);
			if ((!(dr["IDAuthorizationUser"] is System.DBNull)))
			{
				this.m_IDAuthorizationUser = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
			}
			else
			{
				this.m_IDAuthorizationUser = System.Guid.Empty;
			}
			this.m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSetting"]);
			if ((!(dr["Value"] is System.DBNull)))
			{
				this.m_Value = ((string)(dr["Value"]));
			}
			else
			{
				this.m_Value = null;
			}
		}
		
		//------------ GetMethod for ID -----------------
		public Guid ID
		{
			get
			{
				// Each getter loads the members first whenever Loaded is false, so reading any
				// property can trigger a database read.
				if ((this.Loaded == false))
				{
					this.GetMembers();
				}
				return this.m_ID;
			}
		}
		
		//------------ GetMethod for IDFolderReport -----------------
		public Guid IDFolderReport
		{
			get
			{
				if ((this.Loaded == false))
				{
					this.GetMembers();
				}
				return this.m_IDFolderReport;
			}
		}
		
		//------------ GetMethod for IDAuthorizationUser -----------------
		public Guid IDAuthorizationUser
		{
			get
			{
				if ((this.Loaded == false))
				{
					this.GetMembers();
				}
				return this.m_IDAuthorizationUser;
			}
		}
		
		//------------ GetMethod for IDSetting -----------------
		public Guid IDSetting
		{
			get
			{
				if ((this.Loaded == false))
				{
					this.GetMembers();
				}
				return this.m_IDSetting;
			}
		}
		
		//------------ GetMethod for Value -----------------
		public string Value
		{
			get
			{
				if ((this.Loaded == false))
				{
					this.GetMembers();
				}
				return this.m_Value;
			}
		}
	}
}
