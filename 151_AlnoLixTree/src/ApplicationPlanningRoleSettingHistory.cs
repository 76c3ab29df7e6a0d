/*
 * Holds one read-only history record for a role setting. RefreshMember copies the ID, IDRole,
 * IDSetting and Value columns of a DataRow into fields. Each property getter first calls
 * GetMembers while Loaded is false, so the record is filled on its first read rather than when it
 * is built.
 */
using System;
using System.Data;
using AlnoLix.Tools;




namespace AlnoLix.Tree
{
    /// <summary>
    /// This object represents the Meta ApplicationPlanningRoleSetting history object.
    /// </summary>
    public class ApplicationPlanningRoleSettingHistory : HistoryBase
    {
          private System.Guid m_ID;
          private System.Guid m_IDRole;
          private System.Guid m_IDSetting;
          private string m_Value;





    

    
        /// <summary>
        /// The constructor reads no columns, so the fields keep their defaults (Guid.Empty and
        /// null) until the record is loaded.
        /// </summary>
        internal ApplicationPlanningRoleSettingHistory(DataObjectBase Parent):base(Parent)
        {

        }
        


        #region Refresh Members
        
        /// <summary>
        /// Columns are looked up by literal name, so each one must exist in the row, or the DataRow
        /// indexer throws an ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // Value is the only column checked for DBNull, which becomes a null string; the three
            // Guid columns go through DWConvertion.ToGuid instead.
            if (!(dr["Value"] is System.DBNull))
                m_Value = (string)dr["Value"];
             else
                m_Value = null; 

        }
		#endregion
		
		
		#region Properties
		
		
	
		     public System.Guid ID
            { 
                get 
                {
                    if (!(Loaded)) GetMembers();
                    return m_ID; 
                } 
            }
	
             
             public System.Guid IDRole
            { 
                get 
                {
                    if (!(Loaded)) GetMembers();
                    return m_IDRole; 
                } 
            }
		
	   
	
             
             public System.Guid IDSetting
            { 
                get 
                {
                    if (!(Loaded)) GetMembers();
                    return m_IDSetting; 
                } 
            }
		
	   
	
		     public string Value
            { 
                get 
                {
                    if (!(Loaded)) GetMembers();
                    return m_Value; 
                } 
            }
            
		#endregion
    }
}
