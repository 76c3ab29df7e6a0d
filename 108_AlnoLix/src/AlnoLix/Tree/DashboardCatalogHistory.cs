/*
 * Holds one read-only version-history record of a dashboard catalog. RefreshMember copies a data
 * row's ID, IDProject, Name, Description and UpgradeVersion into private fields. Each public
 * getter first calls GetMembers while Loaded is false, then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class DashboardCatalogHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private int m_UpgradeVersion;

		internal DashboardCatalogHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (string)dr["Name"];
			// A database null Description becomes null. Name is cast without such a check, so its
			// column must hold a value.
			if (!(dr["Description"] is DBNull))
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			m_UpgradeVersion = global::System.Convert.ToInt32(dr["UpgradeVersion"]);
		}

		// Summary:
		//     Gets the ID.
		public Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();
				;
				return m_ID;
			}
		}

		// Summary:
		//     Gets the IDProject.
		public Guid IDProject
		{
			get
			{
				if (!Loaded)
					GetMembers();
				;
				return m_IDProject;
			}
		}

		// Summary:
		//     Gets the Name.
		public string Name
		{
			get
			{
				if (!Loaded)
					GetMembers();
				;
				return m_Name;
			}
		}

		// Summary:
		//     Gets the Description.
		public string Description
		{
			get
			{
				if (!Loaded)
					GetMembers();
				;
				return m_Description;
			}
		}

		// Summary:
		//     Gets the UpgradeVersion.
		public int UpgradeVersion
		{
			get
			{
				if (!Loaded)
					GetMembers();
				;
				return m_UpgradeVersion;
			}
		}
	}
}
