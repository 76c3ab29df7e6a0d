using System;
using System.Data;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class representing the historical object of type VisualFramework.
	/// </summary>
	public class VisualFrameworkHistory : HistoryBase 
	{
		private System.Guid m_ID;
		private System.Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private System.Guid m_IDProjectSharedString;
		internal VisualFrameworkHistory(DataObjectBase Parent) : base(Parent) { }
		/// <summary>
		/// Name has no DBNull check, so a NULL name makes the cast throw; Description and
		/// IDProjectSharedString map NULL to null and Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			m_Name = (String)dr["Name"];
			if (!(dr["Description"] is DBNull)) { m_Description = (String)dr["Description"]; } else { m_Description = null; }
			if (!(dr["IDProjectSharedString"] is DBNull)) { m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]); } else { m_IDProjectSharedString = System.Guid.Empty; }
		}
		/// <summary>
		/// ID of this <see cref="VisualFramework"/>.
		/// </summary>
		public System.Guid ID
		{
			// Every getter loads the record on first use through GetMembers, so members are read
			// all at once and only when needed.
			get { if (!Loaded) { GetMembers(); } return m_ID; }
		}
		/// <summary>
		/// IDProject of this <see cref="VisualFramework"/>.
		/// </summary>
		public System.Guid IDProject
		{
			get { if (!Loaded) { GetMembers(); } return m_IDProject; }
		}
		/// <summary>
		/// Name of this <see cref="VisualFramework"/>.
		/// </summary>
		public string Name
		{
			get { if (!Loaded) { GetMembers(); } return m_Name; }
		}
		/// <summary>
		/// Description of this <see cref="VisualFramework"/>.
		/// </summary>
		public string Description
		{
			get { if (!Loaded) { GetMembers(); } return m_Description; }
		}
		/// <summary>
		/// IDProjectSharedString of this <see cref="VisualFramework"/>.
		/// </summary>
		public System.Guid IDProjectSharedString
		{
			get { if (!Loaded) { GetMembers(); } return m_IDProjectSharedString; }
		}
	}
}
