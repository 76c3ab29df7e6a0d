/*
 * Holds one role-to-permission history entry as three Guids, which RefreshMember reads from the
 * ID, IDRole and IDPermission columns of a DataRow. Each getter first calls GetMembers whenever
 * Loaded is false, so the values are fetched on the first read.
 */
using System;
using System.Data;

using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree 
{
	public class AleaRolePermissionHistory : HistoryBase 
    {
        private Guid m_ID = new Guid();        
        private Guid m_IDRole = new Guid();
        private Guid m_IDPermission = new Guid();

        internal AleaRolePermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each column must be present in the row; DWConvertion.ToGuid turns the raw cell value
            // into a Guid.
            m_ID = DWConvertion.ToGuid(dr["ID"]);            
            m_IDRole= DWConvertion.ToGuid(dr["IDRole"]);
            m_IDPermission= DWConvertion.ToGuid(dr["IDPermission"]);
        }
        
        public Guid ID
        {
       		get
        	{
        		if((Loaded == false))
        			GetMembers();
        		
        		return m_ID;
        	}
        }
                
        public Guid IDRole
        {
       		get
        	{
        		if((Loaded == false))
        			GetMembers();
        		
        		return m_IDRole;
        	}
        }
        
        public Guid IDPermission
        {
       		get
        	{
        		if((Loaded == false))
        			GetMembers();
        		
        		return m_IDPermission;
        	}
        }
        
    }
}
