/*
 * Holds one permission history record made of four Guids read from a DataRow. RefreshMember fills
 * the fields from the ID, IDPermission, IDAuthorizationObject and IDProjectOrModel columns. Each
 * getter calls GetMembers first when Loaded is false, so a field is read only after that call.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectUserPermissionHistory : HistoryBase
    {
	    private System.Guid m_ID;
	    private System.Guid m_IDPermission;
	    private System.Guid m_IDAuthorizationObject;
	    private System.Guid m_IDProjectOrModel;
	
        internal ProjectUserPermissionHistory(DataObjectBase Parent) :base(Parent) 
	    {
	    }

        internal override void RefreshMember(DataRow dr)
        {
	        // The raw cell is passed to ToGuid here, not its string form.
	        m_ID = DWConvertion.ToGuid(dr["ID"]);
	        m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
	        m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
	        m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
         }

        public System.Guid ID
	    {
		    get 
		    {
                // Each getter makes this same check, so whichever property is read first calls
                // GetMembers while Loaded is false.
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_ID;
		    }
	    }

        public System.Guid IDPermission
	    {
		    get 
		    {
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_IDPermission;
		    }
	    }

        public System.Guid IDAuthorizationObject
	    {
		    get 
		    {
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_IDAuthorizationObject;
		    }
	    }

        public System.Guid IDProjectOrModel
	    {
		    get 
		    {
                if (!(Loaded))
                {
                    GetMembers();
                }
			    return m_IDProjectOrModel;
		    }
	    }

    } // Class ProjectUserPermissionHistory
} //Namespace AlnoLix.Tree
