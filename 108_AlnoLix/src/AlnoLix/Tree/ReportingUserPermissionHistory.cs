/*
 * Holds one history record of a reporting user permission as four Guids: the record ID, the
 * permission, the authorization object and a project-or-model reference. RefreshMember reads them
 * from a DataRow. Every getter calls GetMembers while the inherited Loaded flag is false, then
 * returns its field.
 */
#pragma warning disable 1591

using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ReportingUserPermissionHistory : HistoryBase 
	{

 
		// ======================================
		//    Members of ReportingUserPermissionHistory
		// ======================================


		#region MEMBERS OF ReportingUserPermissionHistory

		private Guid m_ID;
		private Guid m_IDPermission;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDProjectOrModel;
	    #endregion

 
		// ======================================
		//    Constructor of ReportingUserPermissionHistory
		// ======================================


		#region CONSTRUCTOR OF ReportingUserPermissionHistory
    
		internal ReportingUserPermissionHistory(DataObjectBase Parent)
			: base(Parent) 
		{
		}
	    #endregion

 
		#region INTERNAL UPDATE FUNCTION
        /// <summary>
        /// All four columns are required by name and are converted with DWConvertion.ToGuid in
        /// declaration order. If one column name is absent, the fields before it are already
        /// updated and the rest keep their old values.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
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

        public Guid IDPermission
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDPermission;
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

        /// <summary>
        /// A single Guid column serves this reference; nothing in this class records which kind of
        /// target it points to.
        /// </summary>
        public Guid IDProjectOrModel
        {
 
            get 
			{ 
				if(! this.Loaded) 
				{
					GetMembers();
                }
		        return m_IDProjectOrModel;
		    }
        }


		#endregion

    }
}
#pragma warning restore 1591
