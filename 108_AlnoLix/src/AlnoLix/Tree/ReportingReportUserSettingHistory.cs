/*
 * Holds one history record of a report user setting: four Guid references and a string value,
 * taken from a DataRow by RefreshMember. Every public getter first calls GetMembers when the
 * inherited Loaded flag is false, then returns the stored field.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingReportUserSettingHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of ReportingReportUserSettingHistory
		// ======================================


		#region MEMBERS OF ReportingReportUserSettingHistory

		private Guid m_ID;
		private Guid m_IDFolderReport;
		/// <summary>
		/// Set to Guid.Empty when the IDAuthorizationUser column is DBNull, so a missing user and a
		/// stored empty Guid read the same.
		/// </summary>
		private Guid m_IDAuthorizationUser;
		private Guid m_IDSetting;
		/// <summary>
		/// Null when the Value column is DBNull; otherwise it holds the column's string.
		/// </summary>
		private string m_Value;
	    #endregion

 
		// ======================================
		//    Constructor of ReportingReportUserSettingHistory
		// ======================================


		#region CONSTRUCTOR OF ReportingReportUserSettingHistory
    
		internal ReportingReportUserSettingHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            // The DBNull test runs before any conversion, so a missing user maps to Guid.Empty and
            // is never passed to DWConvertion.ToGuid.
            if(!(dr["IDAuthorizationUser"] is System.DBNull))
            {
               m_IDAuthorizationUser = DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
            }
            else
            {
               m_IDAuthorizationUser = System.Guid.Empty;
            }            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // A direct string cast of DBNull would throw InvalidCastException, so the null case is
            // handled first. For example, a DBNull Value column leaves m_Value null.
            if(!(dr["Value"] is System.DBNull))
            {
               m_Value = (string)dr["Value"];
            }
            else
            {
               m_Value = null;
            }
        }
	    #endregion
	
		#region PUBLIC PROPERTIES 

        public Guid ID
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_ID;
		    }
        }

        public Guid IDFolderReport
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDFolderReport;
		    }
        }

        /// <summary>
        /// Returns Guid.Empty for rows whose IDAuthorizationUser column was DBNull.
        /// </summary>
        public Guid IDAuthorizationUser
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDAuthorizationUser;
		    }
        }

        public Guid IDSetting
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDSetting;
		    }
        }

        public String Value
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Value;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
