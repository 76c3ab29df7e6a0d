/*
 * Holds one stored version of a module's ID, project ID, name and description, filled from a
 * history DataRow by RefreshMember. Each property getter calls GetMembers while Loaded is false,
 * so the fields are filled on the first read and returned directly after that.
 */
using System;
using System.Data;
using DWC = AlnoLix.Tree;
using DWT = AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the historical data for an ApplicationBookingModule.
	/// </summary>
	public class ApplicationBookingModuleHistory : HistoryBase
	{
		#region Fields

		private Guid m_ID = Guid.Empty;
        private Guid m_IDProject = Guid.Empty;
		private String m_Name;
        private String m_Description;

		#endregion

		#region Constructors

		internal ApplicationBookingModuleHistory(DataObjectBase Parent)
			: base(Parent)
		{}

		#endregion

		#region Private/Internal Methods
				
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWT.DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWT.DWConvertion.ToGuid(dr["IDProject"]);
            m_Name = (string)dr["Name"];
            // Description may be DBNull and becomes null. Name is cast directly, so the row must
            // carry a non-null Name string.
            if (!(dr["Description"] is DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
		}
		
		#endregion

		/// <summary>
		/// Returns the ID of this object for this version.
		/// </summary>
		public Guid ID
		{
			get
			{
				// Before loading, the Guid fields hold Guid.Empty and the strings hold null, so
				// reading a field without this check would return those defaults.
				if (!this.Loaded) { this.GetMembers(); }
				return m_ID;
			}
		}
        public Guid IDProject
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_IDProject;
			}
		}
        
		/// <summary>
		/// Returns the Name of this object for this version.
		/// </summary>
		public String Name
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_Name;
			}
		}

        public String Description
        {
            get
            {
                if (!this.Loaded) { this.GetMembers(); }
                return m_Description;
            }
        }

	}
}
