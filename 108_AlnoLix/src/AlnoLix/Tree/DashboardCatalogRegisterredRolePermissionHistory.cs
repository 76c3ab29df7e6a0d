/*
 * A read-only history entry holding the key, the role permission key and the registered
 * application key of one past version. RefreshMember fills the fields from a DataRow, and each
 * getter calls GetMembers first while Loaded is false, so values are fetched on the first read.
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
	// DashboardCatalogRegisterredRolePermission History
	////////////////////////////////////////////////////////////////////////
     public class DashboardCatalogRegisterredRolePermissionHistory : HistoryBase
     {
         private System.Guid m_ID = System.Guid.Empty;
         private System.Guid m_IDRolePerm = System.Guid.Empty;
         private System.Guid m_IDRegisterredApplication = System.Guid.Empty;

         internal DashboardCatalogRegisterredRolePermissionHistory(DataObjectBase Parent)
			:base(Parent)
	    {
		    // Initializing members

	    }

        internal override void RefreshMember(DataRow dr)
        {
            // Cells go to DWConvertion.ToGuid as they are, without the ToString step the data
            // objects use.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
        }

        public System.Guid ID
        {
        get
        {
        	// Every getter repeats this check, so whichever one is read first triggers the load.
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_ID;
        }
        }
        public System.Guid IDRolePerm
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_IDRolePerm;
        }
        }
        public System.Guid IDRegisterredApplication
        {
        get
        {
        	if(Loaded == false)
        	{
        		GetMembers();
        	}
        	return m_IDRegisterredApplication;
        }
        }

    }

}
