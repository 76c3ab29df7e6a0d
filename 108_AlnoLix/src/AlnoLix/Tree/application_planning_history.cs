/*
 * Holds one historical record of an application planning row, plus the collection that creates
 * such records through the root's factory. RefreshMember copies ID, IDProject, Name and
 * Description from a DataRow. Each property getter calls GetMembers when Loaded is false and then
 * returns the field, so a record can be read before its fields are set. CreateHistory passes the
 * collection's Root and Parent to the factory.
 */
using System;
using System.Data;
 

namespace AlnoLix.Tree
{
	/// <summary>
	/// History class for unqualifiedapplication_planning_history.
	/// </summary>
	public class ApplicationPlanningHistory : HistoryBase
	{
		// Members for attributes of this class.
		private Guid m_ID;
		private Guid m_IDProject;
		private String m_Name;
		private String m_Description;
	
		internal ApplicationPlanningHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWCore.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWCore.Tools.DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (String)dr["Name"];
			// The Description column may hold DBNull, which becomes a null string instead of
			// failing the string cast.
			if(!(dr["Description"] is System.DBNull))
			{
				m_Description = (String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
		}

		public Guid ID
		{
			get
			{
				if(false == this.Loaded)
				{
					this.GetMembers();
				}

				return m_ID;
			}
		}

		public Guid IDProject
		{
			get
			{
				if(false == this.Loaded)
				{
					this.GetMembers();
				}

				return m_IDProject;
			}
		}

		public String Name
		{
			get
			{
				if(false == this.Loaded)
				{
					this.GetMembers();
				}

				return m_Name;
			}
		}

		public String Description
		{
			get
			{
				if(false == this.Loaded)
				{
					this.GetMembers();
				}

				return m_Description;
			}
		}
	}



	/// <summary>
	/// History collection class for qualified_application_planning_history.
	/// 
	/// An ApplicationPlanningHistories object contains zero or many objects of type ApplicationPlanningHistory.
	/// 
	/// Restrictions / Constraints
	/// 
	/// None.	
	/// </summary>
	public class ApplicationPlanningHistories : HistoryCollectionBase<ApplicationPlanningHistory>
	{
		/// <summary>
		/// Builds a history entry through the root's factory, passing this collection's Root and
		/// its Parent.
		/// </summary>
		protected override ApplicationPlanningHistory CreateHistory()
		{
			AlnoLix.ServerAPI.Database.IAPIFactory fact = this.Root.Factory;
			return fact.CreateApplicationPlanningHistory(this.Root,
			  													Parent);
		}
	}	
}
