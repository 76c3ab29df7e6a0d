/*
 * Holds one history row of a replication variable: RefreshMember copies a DataRow into private
 * fields, and each getter calls GetMembers first when Loaded is false, so the fields are filled on
 * first read.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	public class ModelReplicationVariableHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDReplicationVariableSet;
		
		private String m_Name;
		private String m_Description;
		private String m_Value;

		internal ModelReplicationVariableHistory(DataObjectBase Parent)
			:base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDReplicationVariableSet = Tools.DWConvertion.ToGuid(dr["IDReplicationVariableSet"]);
			// Name is cast without a DBNull check, so the row needs a non-null Name, while
			// Description and Value below map DBNull to null.
			m_Name = (String)dr["Name"];
			if(!(dr["Description"] is DBNull))
			{
				m_Description = (String)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if(!(dr["Value"] is DBNull))
			{
				m_Value = (String)dr["Value"];
			}
			else
			{
				m_Value = null;
			}
		}		
		public Guid ID
		{
			get
			{
				// Every getter repeats this check, so whichever member is read first triggers the
				// load.
				if(!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDReplicationVariableSet
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_IDReplicationVariableSet;
			}
		}


		public String Name
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_Name;
			}
		}

		public String Description
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_Description;
			}
		}

		public String Value
		{
			get
			{
				if(!Loaded)
					GetMembers();
				return m_Value;
			}
		}

	}
}
