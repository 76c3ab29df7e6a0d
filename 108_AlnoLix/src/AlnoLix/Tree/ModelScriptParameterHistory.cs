/*
 * Holds one read-only history row of a model script parameter, copied from a DataRow by
 * RefreshMember; each getter calls GetMembers first while Loaded is false.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;

using System;
using System.Data;
using AlnoLix.Tools;
using System.Runtime.Serialization.Formatters.Binary;

namespace AlnoLix.Tree
{
	public class ModelScriptParameterHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModelScript;
		private String m_Name;
		private String m_Description;
		private String m_Value;
		
		internal ModelScriptParameterHistory(DataObjectBase Parent) : base(Parent)
		{}
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelScript = DWConvertion.ToGuid(dr["IDModelScript"]);
			// Name is cast with no DBNull check and must be present. Description and Value may be
			// null in the row and are then kept as null strings, so an unset parameter value reads
			// as null rather than empty.
			m_Name = (System.String)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (System.String)dr["Description"];
            }
			else
			{
				m_Description = null;
			}
			if (!(dr["Value"] is System.DBNull))
			{
				m_Value = (System.String)dr["Value"];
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
				if (!Loaded){GetMembers();}
				return m_ID;
			}
		}
		public Guid IDModelScript
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDModelScript;
			}
		}
		public String Name
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Name;
			}
		}
		public String Description
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Description;
			}
		}
		public String Value
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Value;
			}
		}
	}
}
