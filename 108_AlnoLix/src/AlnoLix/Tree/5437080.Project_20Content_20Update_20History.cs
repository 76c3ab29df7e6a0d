/*
 * Holds one read-only update record for a project content item, filled from a DataRow by
 * RefreshMember. Each getter calls GetMembers while Loaded is false and then returns its backing
 * field; there are no setters.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.Tools;

	public class ProjectContentUpdateHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDProjectContent;
		private DateTime m_UpdateTime;
		private String m_ContentVersion;
		private Int32 m_UpdateType;
		private String m_Description;

		internal ProjectContentUpdateHistory(DataObjectBase Parent) : base(Parent) { }

		// Fill the attributes of this object with the actual row data.
		internal override void RefreshMember(DataRow dr)
		{
			// Only Description is checked for DBNull. UpdateTime and ContentVersion are cast
			// directly, and UpdateType goes through Convert.ToInt32, so a NULL in any of those
			// three columns throws.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
			m_UpdateTime = (DateTime)dr["UpdateTime"];
			m_ContentVersion = (String)dr["ContentVersion"];
			m_UpdateType = Convert.ToInt32(dr["UpdateType"]);
			if (!(dr["Description"] is DBNull))
				m_Description = (String)dr["Description"];
			else
				m_Description = null;
		}

		// attribute protperties
		public Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDProjectContent
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDProjectContent;
			}
		}

		public DateTime UpdateTime
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_UpdateTime;
			}
		}

		public String ContentVersion
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ContentVersion;
			}
		}

		public Int32 UpdateType
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_UpdateType;
			}
		}

		public String Description
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Description;
			}
		}
	}
}
