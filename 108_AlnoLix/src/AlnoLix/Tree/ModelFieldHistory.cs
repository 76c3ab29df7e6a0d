/*
 * Holds one read-only history row of a model field, copied column by column from a DataRow by
 * RefreshMember. Each public getter calls GetMembers when Loaded is false before returning its
 * field.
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
	public class ModelFieldHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDTable;
		private Guid m_IDDataType;
		private String m_Name;
		private String m_Description;
		private bool m_AllowNull;
		private bool m_Mandatory;
		private String m_DefaultValue;
		private int m_Width;
		private int m_Precision;
		
		internal ModelFieldHistory(DataObjectBase Parent) : base(Parent)
		{}
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDTable = DWConvertion.ToGuid(dr["IDTable"]);
			m_IDDataType = DWConvertion.ToGuid(dr["IDDataType"]);
			// Only Description is checked for DBNull. Name and DefaultValue are cast straight to
			// string, and Width and Precision go through Convert.ToInt32. A null in any of those
			// columns therefore makes the cast or conversion throw, so the row must carry values
			// there.
			m_Name = (System.String)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (System.String)dr["Description"];
            }
			else
			{
				// A null description is kept as null, not as an empty string.
				m_Description = null;
			}
			m_AllowNull = DWConvertion.ToBoolean(dr["AllowNull"]);
			m_Mandatory = DWConvertion.ToBoolean(dr["Mandatory"]);
			m_DefaultValue = (System.String)dr["DefaultValue"];
			// Width and Precision are plain ints with no separate null state, unlike the IntValue
			// and BoolValue fields other history rows use.
			m_Width = Convert.ToInt32(dr["Width"]);
			m_Precision = Convert.ToInt32(dr["Precision"]);
		}
		public Guid ID
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_ID;
			}
		}
		public Guid IDTable
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDTable;
			}
		}
		public Guid IDDataType
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDDataType;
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
		public bool AllowNull
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_AllowNull;
			}
		}
		public bool Mandatory
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Mandatory;
			}
		}
		public String DefaultValue
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_DefaultValue;
			}
		}
		public int Width
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Width;
			}
		}
		public int Precision
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Precision;
			}
		}
	}
}
