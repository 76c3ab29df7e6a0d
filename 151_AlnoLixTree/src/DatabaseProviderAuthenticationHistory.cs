/*
 * Holds one read-only history record that links a database provider to an authentication type.
 * RefreshMember copies the ID, IDDatabaseProvider and IDDatabaseAuthenticationType columns of a
 * DataRow through DWConvertion.ToGuid. Each getter calls GetMembers first while Loaded is false,
 * so the values are read on first access.
 */
using System;
using System.Data;
using AlnoLix.Tools;




namespace AlnoLix.Tree
{
    /// <summary>
    /// This object represents the Meta DatabaseProviderAuthentication history object.
    /// </summary>
    public class DatabaseProviderAuthenticationHistory : HistoryBase
    {
          private System.Guid m_ID;
          private System.Guid m_IDDatabaseProvider;
          private System.Guid m_IDDatabaseAuthenticationType;





    

    
        /// <summary>
        /// The constructor reads no columns, so all three Guids stay Guid.Empty until the record is
        /// loaded.
        /// </summary>
        internal DatabaseProviderAuthenticationHistory(DataObjectBase Parent):base(Parent)
        {

        }
        


        #region Refresh Members
        
        /// <summary>
        /// No column here is checked for DBNull; all three are treated as Guids, and a column name
        /// missing from the row makes the DataRow indexer throw an ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDDatabaseProvider = DWConvertion.ToGuid(dr["IDDatabaseProvider"]);
            m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr["IDDatabaseAuthenticationType"]);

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
	
             
             public System.Guid IDDatabaseProvider
            { 
                get 
                {
                    if (!(Loaded)) GetMembers();
                    return m_IDDatabaseProvider; 
                } 
            }
		
	   
	
		     public System.Guid IDDatabaseAuthenticationType
            { 
                get 
                {
                    if (!(Loaded)) GetMembers();
                    return m_IDDatabaseAuthenticationType; 
                } 
            }
            
		#endregion
    }
}
