/*
 * Holds one history record linking a reporting task to a report through three Guid columns of a
 * DataRow. RefreshMember copies them in one pass. Each getter calls GetMembers first while the
 * inherited Loaded flag is false, then returns the field.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingTaskReportHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of ReportingTaskReportHistory
		// ======================================


		#region MEMBERS OF ReportingTaskReportHistory

		private Guid m_ID;
		private Guid m_IDReportingTask;
		private Guid m_IDCombReport;
	    #endregion

 
		// ======================================
		//    Constructor of ReportingTaskReportHistory
		// ======================================


		#region CONSTRUCTOR OF ReportingTaskReportHistory
    
		internal ReportingTaskReportHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        /// <summary>
        /// ID, IDReportingTask and IDCombReport each go through DWConvertion.ToGuid in this order.
        /// If a column name is missing, the indexer throws ArgumentException, and the fields
        /// assigned before it are already updated.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingTask = DWConvertion.ToGuid(dr["IDReportingTask"]);
            m_IDCombReport = DWConvertion.ToGuid(dr["IDCombReport"]);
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

        public Guid IDReportingTask
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDReportingTask;
		    }
        }

        public Guid IDCombReport
        {
 
            get 
			{ 
				// Stays Guid.Empty if RefreshMember has never set it.
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDCombReport;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
