/*
 * Read-only snapshot of one menu history row: its ID, the owning visual framework ID, an integer
 * identifier, an optional description and a name. RefreshMember copies a DataRow's columns into
 * fields, and each getter calls base.GetMembers() first while Loaded is false.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.Tools;

	public class VisualFrameworkMenuHistory : HistoryBase
 {
		private System.Guid m_ID;

		private System.Guid m_IDVisualFramework;

		private int m_Identifier;

		private string m_Description;

		private string m_Name;

		internal VisualFrameworkMenuHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			// Identifier and Name have no DBNull check, so the row must carry values for them;
			// Convert.ToInt32 and the string cast throw on DBNull.
			m_Identifier = System.Convert.ToInt32(dr["Identifier"]);
			// Description is optional, and a DBNull column becomes null.
			if ((!(dr["Description"] is System.DBNull)))
			{
				m_Description = (string)dr["Description"];
			}
				else
			{
				m_Description = null;
			}
			m_Name = (string)dr["Name"];
		}

		public System.Guid ID
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_ID;
			}
		}

		public System.Guid IDVisualFramework
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_IDVisualFramework;
			}
		}

		public int Identifier
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_Identifier;
			}
		}

		public string Description
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_Description;
			}
		}

		public string Name
		{
			get
			{
				if ((this.Loaded == false))
				{
					base.GetMembers();
				}

				return m_Name;
			}
		}
	}
}
