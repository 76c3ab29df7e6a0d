/*
 * Holds one history record of a repository role: its Guid ID, a name and an optional description,
 * taken from a DataRow. RefreshMember sets the fields. Each getter calls GetMembers first when the
 * inherited Loaded flag is false.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class RepositoryRoleHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of RepositoryRoleHistory
		// ======================================


		#region MEMBERS OF RepositoryRoleHistory

		private Guid m_ID;
		private string m_Name;
		private string m_Description;
	    #endregion

 
		// ======================================
		//    Constructor of RepositoryRoleHistory
		// ======================================


		#region CONSTRUCTOR OF RepositoryRoleHistory
    
		internal RepositoryRoleHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            // Name is cast straight to string, so the column must hold text; DBNull here would
            // throw InvalidCastException.
            m_Name = (string) dr["Name"];
            // Description may be DBNull in the row and then becomes null. After a refresh,
            // Description can return null but Name cannot.
            if(!(dr["Description"] is System.DBNull))
            {
               m_Description = (string)dr["Description"];
            }
            else
            {
               m_Description = null;
            }
        }
	    #endregion
	
		#region PUBLIC PROPERTIES 

        public Guid ID
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_ID;
		    }
        }

        public String Name
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Name;
		    }
        }

        public String Description
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_Description;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
