/*
 * Holds a read-only snapshot of a project variable version. Each getter calls GetMembers when
 * Loaded is false, and then returns a field that RefreshMember copied from a data row. No setters
 * exist, so values change only through RefreshMember.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a projectvariable version
	/// </summary>
	public class ProjectVariableHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private string m_OldName;
		private int m_Persistency;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;

		#endregion

		#region ~Constructor

		internal ProjectVariableHistory(DataObjectBase Parent) : base(Parent) {}

		#endregion

		#region Public properties

		/// <summary>
		/// ID of the projectvariable which created this version
		/// </summary>
		public Guid ID
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_ID;
			}
		}

		/// <summary>
		/// ID of the project
		/// </summary>
		public Guid IDProject
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDProject;
			}
		}

		/// <summary>
		/// Name of the projectvariable
		/// </summary>
		public string Name
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Description;
			}
		}
		public string OldName
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_OldName;
			}
		}
		public int Persistency
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_Persistency;
			}
		}
		public Guid IDProjectContent
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_IDProjectContent;
			}
		}
		public int ProjectContentState
		{
			get
			{
				if(!Loaded) GetMembers();
				return m_ProjectContentState;
			}
		}

		#endregion

		#region Protected methods

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// ID and IDProject go to DWConvertion.ToGuid as raw cell values. Name is cast directly
			// and would throw on DBNull, while Description, OldName and IDProjectContent map
			// DBNull to null or Guid.Empty. Persistency and ProjectContentState go through
			// Convert.ToInt32.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (string) dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (string) dr["Description"];
			else m_Description = null;
			if (!(dr["OldName"] is System.DBNull)) m_OldName = (string) dr["OldName"];
			else m_OldName = null;
			m_Persistency = Convert.ToInt32(dr["Persistency"]);
			if (!(dr["IDProjectContent"] is System.DBNull)) m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
			else m_IDProjectContent = System.Guid.Empty;
			m_ProjectContentState = Convert.ToInt32(dr["ProjectContentState"]);
		}

		#endregion
	}
}
