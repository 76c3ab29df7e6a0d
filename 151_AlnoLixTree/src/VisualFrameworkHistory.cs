/*
 * Holds one read-only history version of a visual framework record. RefreshMember copies project,
 * ID, name, description and shared-string columns from a DataRow into fields. Each getter calls
 * the base GetMembers first while Loaded is false. A null description stays null, and a null
 * shared-string reference becomes Guid.Empty.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for VisualFrameworkHistory.
	/// </summary>
	public class VisualFrameworkHistory : HistoryBase
	{
        private System.Guid m_IDProject;
        private System.Guid m_ID;
        private string m_Name;
        private string m_Description;
        private System.Guid m_IDProjectSharedString;

        internal VisualFrameworkHistory(DataObjectBase Parent) : base(Parent)
		{

		}


		/// <summary>
		/// Replaces all five fields from the given row; it is the only place in the class where
		/// they are assigned.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            // Name has no DBNull branch, so the row must hold a string there; casting DBNull to
            // string throws InvalidCastException.
            m_Name = (string) dr["Name"];

			if (! (dr["Description"] is DBNull))
				m_Description = (string) dr["Description"];
			else
				m_Description = null;

			// Guid.Empty marks "no shared string", the same way the menu item class encodes a
			// missing reference.
			if (! (dr["IDProjectSharedString"] is DBNull))
                m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			else
                m_IDProjectSharedString = Guid.Empty;
		}


        public Guid IDProject
		{
			get 
			{
				if (! Loaded)
					GetMembers();

				return m_IDProject;
			}
		}


        public Guid ID
		{
			get 
			{
				if (! Loaded)
					GetMembers();

				return m_ID;
			}
		}


		public string Name
		{
			get 
			{
				if (! Loaded)
					GetMembers();

				return m_Name;
			}
		}
		

		public string Description
		{
			get 
			{
				if (! Loaded)
					GetMembers();

				return m_Description;
			}
		}
		

        public Guid IDProjectSharedString
		{
			get 
			{
				if (! Loaded)
					GetMembers();

				return m_IDProjectSharedString;
			}
		}
		
	}
}
