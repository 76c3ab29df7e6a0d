/*
 * Holds one historic snapshot of a role-permission link. RefreshMember copies the ID, IDRole and
 * IDPermission columns of a DataRow into fields, and each property calls the base GetMembers while
 * Loaded is false before returning its field.
 */
#pragma warning disable 1591

using System;
using AlnoLix.Tree;
using AlnoLix;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI;
namespace AlnoLix.Tree {

    /// <summary>
    /// This is the Historyobject for ApplicationBookingStoreRolerPermission
    /// </summary>	
    public class ApplicationBookingStoreRolePermissionHistory: HistoryBase
    {

		
		private System.Guid m_ID;
		
		private System.Guid m_IDRole;
		
		private System.Guid m_IDPermission;
	
        internal ApplicationBookingStoreRolePermissionHistory(DataObjectBase Parent): base(Parent){
        }
    
        internal override void RefreshMember(DataRow dr){
	
		// All three columns are passed to DWConvertion.ToGuid as raw row values, with no DBNull
		// branch in this method.
		m_ID =DWConvertion.ToGuid(dr["ID"]);		
		
		m_IDRole =DWConvertion.ToGuid(dr["IDRole"]);		
		
		m_IDPermission =DWConvertion.ToGuid(dr["IDPermission"]);		
	}
	
	
	 /// <summary>
        /// Returns the ID value.
        /// </summary>
        public System.Guid ID{      
			get{
				// While Loaded is false, every read calls GetMembers before returning the stored
				// Guid.
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_ID;				
				}
				
            }
	
	 /// <summary>
        /// Returns the IDRole value.
        /// </summary>
        public System.Guid IDRole{      
			get{
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_IDRole;				
				}
				
            }
	
	 /// <summary>
        /// Returns the IDPermission value.
        /// </summary>
        public System.Guid IDPermission{      
			get{
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_IDPermission;				
				}
				
            }
	
    }
}

#pragma warning restore 1591
