/*
 * Holds one historical snapshot of a string hierarchy member. RefreshMember copies the columns of
 * a DataRow into private fields. Each read-only property calls the base GetMembers while Loaded is
 * false and then returns its field, so a snapshot changes only through another RefreshMember call.
 * The parent object given to the constructor is passed on to HistoryBase.
 */
using System;
using System.Data;
using System.Xml.Schema;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	#region ProjectStringHierarchyMemberHistory
	    public class ProjectStringHierarchyMemberHistory : HistoryBase
	    {
		    /// <summary>
		    /// The constructor is internal, so only code inside this assembly can create instances.
		    /// Parent is passed unchanged to the HistoryBase constructor.
		    /// </summary>
		    internal ProjectStringHierarchyMemberHistory(DataObjectBase Parent) : base(Parent){}

            #region Members Definition
            #region m_ID / ID (Guid / Guid)
            private Guid m_ID;
            #endregion
            #region m_IDProjectStringHierarchy / IDProjectStringHierarchy (Guid / Guid)
            private Guid m_IDProjectStringHierarchy;
            #endregion
            #region m_Name / Name (String / String)
            private String m_Name;
            #endregion
            #region m_IDParentStringHierarchyMember / IDParentStringHierarchyMember (Guid / Guid)
            /// <summary>
            /// Holds Guid.Empty when the row's parent column is DBNull, so a stored null and a
            /// stored empty Guid read back the same.
            /// </summary>
            private Guid m_IDParentStringHierarchyMember;
            #endregion
            #region m_IDProjectSharedString / IDProjectSharedString (Guid / Guid)
            private Guid m_IDProjectSharedString;
            #endregion
            #region m_ChildOrder / ChildOrder (Number / double)
            private double m_ChildOrder;
            #endregion
            #endregion

            #region Members Procedure
            /// <summary>
            /// Fills every field from dr in one pass. Only IDParentStringHierarchyMember is checked
            /// for DBNull. A DBNull in Name or ChildOrder throws InvalidCastException, and every
            /// named column must exist in the row's table, otherwise the DataRow indexer throws
            /// ArgumentException.
            /// </summary>
            internal override void RefreshMember(DataRow dr)
            {
	            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
	            this.m_IDProjectStringHierarchy = DWConvertion.ToGuid(dr["IDProjectStringHierarchy"]);
	            this.m_Name = (String)dr["Name"];
	            // A null parent column is mapped to Guid.Empty instead of being passed to
	            // DWConvertion.ToGuid.
	            if(!(dr["IDParentStringHierarchyMember"] is DBNull))
	            {
		            this.m_IDParentStringHierarchyMember = DWConvertion.ToGuid(dr["IDParentStringHierarchyMember"]);
	            }
	            else
	            {
		            this.m_IDParentStringHierarchyMember = System.Guid.Empty;
	            }
	            this.m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
	            this.m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
            }
            #endregion

            #region Members Accessor
            #region ID (Guid / Guid)
            public Guid ID
		    {
			    get
			    {
				    // Lazy load: the first read while Loaded is false triggers GetMembers, and
				    // later reads return the cached field as long as Loaded stays true.
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_ID;
			    }
		    }
            #endregion
            #region IDProjectStringHierarchy (Guid / Guid)
            public Guid IDProjectStringHierarchy
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDProjectStringHierarchy;
			    }
		    }
            #endregion
            #region Name (String / String)
            public String Name
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_Name;
			    }
		    }
            #endregion
            #region IDParentStringHierarchyMember (Guid / Guid)
            public Guid IDParentStringHierarchyMember
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDParentStringHierarchyMember;
			    }
		    }
            #endregion
            #region IDProjectSharedString (Guid / Guid)
            public Guid IDProjectSharedString
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDProjectSharedString;
			    }
		    }
            #endregion
            #region ChildOrder (Number / double)
            public double ChildOrder
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_ChildOrder;
			    }
		    }
            #endregion
            #endregion
        }
	#endregion
}
