/*
 * Holds a read-only snapshot of a task report listview record: an ID, a task report Guid, an
 * integer listview ID, and start and stop unique member names. RefreshMember loads these values
 * from a DataRow. Every property calls the base GetMembers while Loaded is false before it returns
 * its field.
 */
using System;
using System.Data;
using System.Xml.Schema;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	#region ReportingTaskListviewHistory
	    public class ReportingTaskListviewHistory : HistoryBase
	    {
		    internal ReportingTaskListviewHistory(DataObjectBase Parent) : base(Parent){}

            #region Members Definition
            #region m_ID / ID (Guid / Guid)
            private Guid m_ID;
            #endregion
            #region m_IDReportingTaskReport / IDReportingTaskReport (Guid / Guid)
            private Guid m_IDReportingTaskReport;
            #endregion
            #region m_IDListview / IDListview (Number / int)
            /// <summary>
            /// Stored as an int. If the column holds a fractional number, Convert.ToInt32 rounds
            /// half to even, so 2.5 becomes 2 and 3.5 becomes 4.
            /// </summary>
            private int m_IDListview;
            #endregion
            #region m_StartUniqueMemberName / StartUniqueMemberName (String / String)
            private String m_StartUniqueMemberName;
            #endregion
            #region m_StopUniqueMemberName / StopUniqueMemberName (String / String)
            private String m_StopUniqueMemberName;
            #endregion
            #endregion

            #region Members Procedure
            /// <summary>
            /// StartUniqueMemberName is cast directly and throws InvalidCastException on DBNull.
            /// StopUniqueMemberName accepts DBNull and becomes null.
            /// </summary>
            internal override void RefreshMember(DataRow dr)
            {
	            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
	            this.m_IDReportingTaskReport = DWConvertion.ToGuid(dr["IDReportingTaskReport"]);
	            // A DBNull in IDListview makes Convert.ToInt32 throw InvalidCastException.
	            this.m_IDListview = Convert.ToInt32(dr["IDListview"]);
	            this.m_StartUniqueMemberName = (String)dr["StartUniqueMemberName"];
	            if(!(dr["StopUniqueMemberName"] is DBNull))
	            {
		            this.m_StopUniqueMemberName = (String)dr["StopUniqueMemberName"];
	            }
	            else
	            {
		            this.m_StopUniqueMemberName = null;
	            }
            }
            #endregion

            #region Members Accessor
            #region ID (Guid / Guid)
            public Guid ID
		    {
			    get
			    {
				    // The first read while Loaded is false triggers GetMembers, and later reads
				    // return the stored field.
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_ID;
			    }
		    }
            #endregion
            #region IDReportingTaskReport (Guid / Guid)
            public Guid IDReportingTaskReport
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDReportingTaskReport;
			    }
		    }
            #endregion
            #region IDListview (Number / int)
            public int IDListview
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDListview;
			    }
		    }
            #endregion
            #region StartUniqueMemberName (String / String)
            public String StartUniqueMemberName
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_StartUniqueMemberName;
			    }
		    }
            #endregion
            #region StopUniqueMemberName (String / String)
            public String StopUniqueMemberName
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    // Returns null when the stop name column held DBNull in the row that was read.
				    return this.m_StopUniqueMemberName;
			    }
		    }
            #endregion
            #endregion
        }
	#endregion
}
