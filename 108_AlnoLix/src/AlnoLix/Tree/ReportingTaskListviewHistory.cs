/*
 * Holds one history record of a reporting task list view: two Guids, an integer IDListview, and
 * start and stop member names, all taken from a DataRow. RefreshMember fills all fields in one
 * pass. Each getter calls GetMembers first whenever the inherited Loaded flag is false.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingTaskListviewHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of ReportingTaskListviewHistory
		// ======================================


		#region MEMBERS OF ReportingTaskListviewHistory

		private Guid m_ID;
		private Guid m_IDReportingTaskReport;
		/// <summary>
		/// Read with Convert.ToInt32. A DBNull column throws InvalidCastException, and a value
		/// outside the Int32 range throws OverflowException.
		/// </summary>
		private int m_IDListview;
		private string m_StartUniqueMemberName;
		private string m_StopUniqueMemberName;
	    #endregion

 
		// ======================================
		//    Constructor of ReportingTaskListviewHistory
		// ======================================


		#region CONSTRUCTOR OF ReportingTaskListviewHistory
    
		internal ReportingTaskListviewHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingTaskReport = DWConvertion.ToGuid(dr["IDReportingTaskReport"]);
            m_IDListview = Convert.ToInt32(dr["IDListview"]);
            // StartUniqueMemberName is cast directly, so this column must not be DBNull. Only
            // StopUniqueMemberName below may be missing.
            m_StartUniqueMemberName = (string) dr["StartUniqueMemberName"];
            // A DBNull stop name becomes null. For example, a row with a start name but no stop
            // name gives StopUniqueMemberName == null.
            if(!(dr["StopUniqueMemberName"] is System.DBNull))
            {
               m_StopUniqueMemberName = (string)dr["StopUniqueMemberName"];
            }
            else
            {
               m_StopUniqueMemberName = null;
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

        public Guid IDReportingTaskReport
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDReportingTaskReport;
		    }
        }

        public Int32 IDListview
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDListview;
		    }
        }

        public String StartUniqueMemberName
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_StartUniqueMemberName;
		    }
        }

        /// <summary>
        /// May return null, unlike StartUniqueMemberName.
        /// </summary>
        public String StopUniqueMemberName
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_StopUniqueMemberName;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
