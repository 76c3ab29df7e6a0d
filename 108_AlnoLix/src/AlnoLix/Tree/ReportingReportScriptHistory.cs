/*
 * Holds one history entry linking a reporting report and a reporting script. RefreshMember copies
 * the three GUID columns from a DataRow, and each getter calls GetMembers first while Loaded is
 * false, so the first read of any property fills all of them.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A single history entry of a reporting report script.
	/// </summary>
    public class ReportingReportScriptHistory : HistoryBase
    {
	    #region ATTRIBUTES

	    Guid m_ID;
	    internal ReportingReportScriptHistory(DataObjectBase Parent)
		    : base(Parent)
	    {
	    }

        internal override void RefreshMember(DataRow dr)
        {
            // Here the raw column value goes to DWConvertion.ToGuid without a ToString call.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingReport = DWConvertion.ToGuid(dr["IDReportingReport"]);
            m_IDReportingScript = DWConvertion.ToGuid(dr["IDReportingScript"]);
        }

	    Guid m_IDReportingReport;

	    Guid m_IDReportingScript;
		#endregion

		#region IDENTIFICATION

		#endregion

		#region SERVER RELATED
	    public Guid ID
	    {
		    get
		    {
			    // Any one getter triggers the load for all three fields.
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_ID;
		    }
        }

	    public Guid IDReportingReport
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_IDReportingReport;
		    }
        }

	    public Guid IDReportingScript
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_IDReportingScript;
		    }
        }
		#endregion
	}
}
