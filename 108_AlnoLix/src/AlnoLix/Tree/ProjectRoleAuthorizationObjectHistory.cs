/*
 * Holds one history record of a project role's link to an authorization object as three Guid
 * values taken from a DataRow. RefreshMember fills the fields. Each public getter checks the
 * inherited Loaded flag and calls GetMembers first when it is false, then returns the stored
 * field.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ProjectRoleAuthorizationObjectHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of ProjectRoleAuthorizationObjectHistory
		// ======================================


		#region MEMBERS OF ProjectRoleAuthorizationObjectHistory

		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDAuthorizationObject;
	    #endregion

 
		// ======================================
		//    Constructor of ProjectRoleAuthorizationObjectHistory
		// ======================================


		#region CONSTRUCTOR OF ProjectRoleAuthorizationObjectHistory
    
		internal ProjectRoleAuthorizationObjectHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        /// <summary>
        /// Copies the ID, IDRole and IDAuthorizationObject columns through DWConvertion.ToGuid.
        /// Each column name must exist in the row, or the DataRow indexer throws ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }
	    #endregion
	
		#region PUBLIC PROPERTIES 

        public Guid ID
        {
 
            get 
			{ 
				// The fields keep Guid.Empty until RefreshMember sets them, so the getter calls
				// GetMembers first whenever Loaded is false.
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_ID;
		    }
        }

        public Guid IDRole
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDRole;
		    }
        }

        public Guid IDAuthorizationObject
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDAuthorizationObject;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
