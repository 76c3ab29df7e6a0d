/*
 * A history entry for one version of a dashboard folder: RefreshMember copies seven columns from a
 * DataRow, and every getter calls GetMembers first while Loaded is false.
 */
using System;
using System.Data;
using System.Data.Common;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Threading;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// DashboardFolderHistory History
	////////////////////////////////////////////////////////////////////////
     public class DashboardFolderHistory : HistoryBase
     {
         private System.Guid m_ID = System.Guid.Empty;
         private System.Guid m_IDDashboardParentFolder = System.Guid.Empty;
         private System.Guid m_IDDashboardCatalog = System.Guid.Empty;
         private string m_Name = null;
         private System.Guid m_IDNameProjectSharedString = System.Guid.Empty;
         private System.Guid m_IDDescProjectSharedString = System.Guid.Empty;
         private double m_ChildOrder = 0;

         internal DashboardFolderHistory(DataObjectBase Parent)
			:base(Parent)
	    {
		    // Initializing members

	    }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            
            // A DBNull parent folder is stored as Guid.Empty, so callers see an empty key rather
            // than an exception.
            if (!(dr["IDDashboardParentFolder"] is DBNull))
            	m_IDDashboardParentFolder = DWConvertion.ToGuid(dr["IDDashboardParentFolder"]);
            else
            	m_IDDashboardParentFolder = System.Guid.Empty;
            
            // Unlike the two nullable keys, this one is converted without a DBNull check.
            m_IDDashboardCatalog = DWConvertion.ToGuid(dr["IDDashboardCatalog"]);
            // This is a direct cast, so a DBNull Name throws InvalidCastException instead of
            // yielding null.
            m_Name = (string)dr["Name"];
            m_IDNameProjectSharedString = DWConvertion.ToGuid(dr["IDNameProjectSharedString"]);
            
            // Same DBNull-to-Guid.Empty handling as the parent folder key.
            if (!(dr["IDDescProjectSharedString"] is DBNull))
            	m_IDDescProjectSharedString = DWConvertion.ToGuid(dr["IDDescProjectSharedString"]);
            else
            	m_IDDescProjectSharedString = System.Guid.Empty;
            
            m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
        }

        public System.Guid ID
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_ID;
        }
        }
        /// <summary>
        /// Guid.Empty here means the stored column was DBNull.
        /// </summary>
        public System.Guid IDDashboardParentFolder
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_IDDashboardParentFolder;
        }
        }
        public System.Guid IDDashboardCatalog
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_IDDashboardCatalog;
        }
        }
        /// <summary>
        /// Null until the row has been read.
        /// </summary>
        public string Name
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_Name;
        }
        }
        public System.Guid IDNameProjectSharedString
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_IDNameProjectSharedString;
        }
        }
        public System.Guid IDDescProjectSharedString
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_IDDescProjectSharedString;
        }
        }
        public double ChildOrder
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
          	    return m_ChildOrder;
        }
        }

    }

}
