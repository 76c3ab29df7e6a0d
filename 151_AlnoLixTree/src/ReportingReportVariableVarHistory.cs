/*
 * Holds one historical snapshot of a report variable row, with an optional role or authorization
 * reference and optional content. RefreshMember copies a DataRow into private fields, turning
 * database nulls into Guid.Empty or null. Each read-only property calls the base GetMembers while
 * Loaded is false before it returns its field.
 */
using System;
using System.Data;
using System.Xml.Schema;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	#region ReportingReportVariableVarHistory
	    public class ReportingReportVariableVarHistory : HistoryBase
	    {
		    internal ReportingReportVariableVarHistory(DataObjectBase Parent) : base(Parent){}

            #region Members Definition
            #region m_ID / ID (Guid / Guid)
            private Guid m_ID;
            #endregion
            #region m_IDReportingReportVariable / IDReportingReportVariable (Guid / Guid)
            private Guid m_IDReportingReportVariable;
            #endregion
            #region m_IDRoleOrAuthorization / IDRoleOrAuthorization (Guid / Guid)
            private Guid m_IDRoleOrAuthorization;
            #endregion
            #region m_Content / Content (String / String)
            private String m_Content;
            #endregion
            #endregion

            #region Members Procedure
            /// <summary>
            /// ID and IDReportingReportVariable are converted without a DBNull check, so the row
            /// must supply them. The other two columns may be DBNull.
            /// </summary>
            internal override void RefreshMember(DataRow dr)
            {
	            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
	            this.m_IDReportingReportVariable = DWConvertion.ToGuid(dr["IDReportingReportVariable"]);
	            if(!(dr["IDRoleOrAuthorization"] is DBNull))
	            {
		            this.m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr["IDRoleOrAuthorization"]);
	            }
	            else
	            {
		            // A database null becomes Guid.Empty, so callers test for Guid.Empty rather
		            // than null.
		            this.m_IDRoleOrAuthorization = System.Guid.Empty;
	            }
	            if(!(dr["Content"] is DBNull))
	            {
		            this.m_Content = (String)dr["Content"];
	            }
	            else
	            {
		            // Content is null, not an empty string, when the column is DBNull, while a
		            // stored empty string is kept as it is.
		            this.m_Content = null;
	            }
            }
            #endregion

            #region Members Accessor
            #region ID (Guid / Guid)
            public Guid ID
		    {
			    get
			    {
				    // Lazy-load step shared by every accessor here: GetMembers runs on a read
				    // while Loaded is false.
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_ID;
			    }
		    }
            #endregion
            #region IDReportingReportVariable (Guid / Guid)
            public Guid IDReportingReportVariable
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDReportingReportVariable;
			    }
		    }
            #endregion
            #region IDRoleOrAuthorization (Guid / Guid)
            public Guid IDRoleOrAuthorization
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDRoleOrAuthorization;
			    }
		    }
            #endregion
            #region Content (String / String)
            public String Content
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_Content;
			    }
		    }
            #endregion
            #endregion
        }
	#endregion
}
