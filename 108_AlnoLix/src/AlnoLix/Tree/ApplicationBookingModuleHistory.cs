/*
 * Holds a read-only history record of a booking module. RefreshMember copies ID, IDProject, Name
 * and Description from a data row into private fields, and there are no setters, so the values
 * change only through that method. Each public getter calls GetMembers first whenever Loaded is
 * false, then returns the field.
 */
using System.Data;

namespace AlnoLix.Tree
{
    public class ApplicationBookingModuleHistory : HistoryBase
	{
		#region Constructeur
		internal ApplicationBookingModuleHistory(DataObjectBase Parent)
			: base(Parent)
		{ 
		}
		#endregion //Constructeur
		#region Refresh
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
          	m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProject"]);
          	// Name is cast straight from the row, so the column must hold a string; a DBNull there
          	// would throw InvalidCastException, unlike Description below.
          	m_Name = (string)dr["Name"];
          	// Description may be DBNull in the row; it is then stored as null, so the getter
          	// returns null rather than throwing.
          	if(!(dr["Description"] is System.DBNull))
			{
			  	m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
		}
		#endregion //Refresh
		#region Properties
         #region ID
         /// <summary>
         /// Get Property ID
         /// </summary>
         /// <value>Get Property ID</value>
         public System.Guid ID 
         {
           get 
		   {
			if(!Loaded)
			GetMembers();
			return m_ID; 
		   }
         }
         #endregion
         #region IDProject
         /// <summary>
         /// Get Property IDProject
         /// </summary>
         /// <value>Get Property IDProject</value>
         public System.Guid IDProject 
         {
           get 
		   {
			if(!Loaded)
			GetMembers();
			return m_IDProject; 
		   }
         }
         #endregion
         #region Name
         /// <summary>
         /// Get Property Name
         /// </summary>
         /// <value>Get Property Name</value>
         public System.String Name 
         {
           get 
		   {
			if(!Loaded)
			GetMembers();
			return m_Name; 
		   }
         }
         #endregion
         #region Description
         /// <summary>
         /// Get Property Description
         /// </summary>
         /// <value>Get Property Description</value>
         public System.String Description 
         {
           get 
		   {
			if(!Loaded)
			GetMembers();
			return m_Description; 
		   }
         }
         #endregion
		#endregion //Properties
		#region Members

		private System.Guid m_ID;
		private System.Guid m_IDProject;
		private System.String m_Name;
		private System.String m_Description;

		#endregion //Members
	}
}
