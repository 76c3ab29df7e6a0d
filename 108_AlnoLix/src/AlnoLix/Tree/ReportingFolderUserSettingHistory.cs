using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The class is used as history class fro ReportingFolderUserSetting
	/// This should not be modified
	/// </summary>
	public class ReportingFolderUserSettingHistory : HistoryBase
	{
        /// <summary>
        /// This is the constructor of Hostory class
		///  User in not supposed to call
        /// </summary>
        /// <param name="Parent"></param>
        internal ReportingFolderUserSettingHistory(DataObjectBase Parent) : base (Parent)
		{}
		
		/// /// <summary> 
		/// Refresh the object 
		/// </summary> 
		/// <param name="dr"> 
		/// dr 
		/// </param> 
		internal override void RefreshMember(DataRow dr) 
		{ 
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
			// A DBNull user maps to Guid.Empty and a DBNull value maps to null; the other columns
			// are expected to be non-null.
			if (! (dr["IDAuthorizationUser"] is System.DBNull))
			{
				m_IDAuthorizationUser = DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
			}
			else
			{
				m_IDAuthorizationUser = System.Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if (! (dr["Value"] is System.DBNull))
			{
				m_Value = (string)dr["Value"];
			}
			else
			{
				m_Value = null;
			}
		} 
				
		//data members 
		private System.Guid m_ID;		//:Unique Identificator// 
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDAuthorizationUser;
		private System.Guid m_IDSetting;
		private string m_Value;
		
		// properties 
		public System.Guid ID
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_ID; 
			} 
		}

		public System.Guid IDFolderReport
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IDFolderReport; 
			} 
		}

		public System.Guid IDAuthorizationUser
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IDAuthorizationUser; 
			} 
		}

		public System.Guid IDSetting
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IDSetting; 
			} 
		}

		public string Value
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_Value; 
			} 
		} 
	}
}
