/*
 * Holds one role permission history record made of three Guids read from a DataRow. RefreshMember
 * fills the fields from the ID, IDRepositoryRolePermission and IDRegisterredApplication columns.
 * Each getter calls GetMembers first when Loaded is false and then returns its field.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class RegisterredRolePermissionHistory : HistoryBase
    {
	    private System.Guid m_ID;
	    private System.Guid m_IDRepositoryRolePermission;
	    private System.Guid m_IDRegisterredApplication;
	
        internal RegisterredRolePermissionHistory(DataObjectBase Parent) :base(Parent) 
	    {
	    }

        internal override void RefreshMember(DataRow dr)
        {
	        // The raw cell values are handed to ToGuid, so the row must carry these three column
	        // names.
	        m_ID = DWConvertion.ToGuid(dr["ID"]);
	        m_IDRepositoryRolePermission = DWConvertion.ToGuid(dr["IDRepositoryRolePermission"]);
	        m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
         }

        public System.Guid ID
	    {
		    get 
		    {
                // The same load check guards every getter, so reading any one property while
                // Loaded is false calls GetMembers.
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_ID;
		    }
	    }

        public System.Guid IDRepositoryRolePermission
	    {
		    get 
		    {
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_IDRepositoryRolePermission;
		    }
	    }

        public System.Guid IDRegisterredApplication
	    {
		    get 
		    {
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_IDRegisterredApplication;
		    }
	    }

    } // Class RegisterredRolePermissionHistory
} //Namespace AlnoLix.Tree
