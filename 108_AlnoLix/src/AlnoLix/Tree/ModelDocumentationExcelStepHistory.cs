/*
 * Holds one history row of an Excel documentation step as read-only values copied from a DataRow.
 * RefreshMember fills the private fields from the row's columns. Database nulls become null
 * strings, a null-marked IntValue or Guid.Empty. Every public getter calls GetMembers first
 * whenever Loaded is false and then returns its field, so values are read only after that load
 * step.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;
using AlnoLix.Tree.OracleProvider;

using System;
using System.Data;
using AlnoLix.Tools;
using System.Runtime.Serialization.Formatters.Binary;

namespace AlnoLix.Tree
{
	public class ModelDocumentationExcelStepHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModelDocumentationExcel;
		private String m_Name;
		private String m_Description;
		private String m_Range;
		/// <summary>
		/// An IntValue rather than an int, so a null GroupLevel column can be kept through SetNull
		/// instead of being forced to a number; it starts from IntValue.DefaultValue.
		/// </summary>
		private IntValue m_GroupLevel = new IntValue(IntValue.DefaultValue, false);
		private String m_PageBreakLevel;
		private bool m_HasHeader;
		private bool m_ConvertToValue;
		private Guid m_IDProjectCommand;
		
		internal ModelDocumentationExcelStepHistory(DataObjectBase Parent) : base(Parent)
		{}
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelDocumentationExcel = DWConvertion.ToGuid(dr["IDModelDocumentationExcel"]);
			// ID, IDModelExcel documentation link, Name, HasHeader and ConvertToValue are read
			// without a DBNull check, so the row has to carry values for them; the other columns
			// may be null.
			m_Name = (System.String)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (System.String)dr["Description"];
            }
			else
			{
				m_Description = null;
			}
			if (!(dr["Range"] is System.DBNull))
			{
				m_Range = (System.String)dr["Range"];
            }
			else
			{
				m_Range = null;
			}
			if (!(dr["GroupLevel"] is System.DBNull))
			{
				m_GroupLevel.Value = Convert.ToInt32(dr["GroupLevel"]);
            }
			else
			{
				m_GroupLevel.SetNull();
			}
			if (!(dr["PageBreakLevel"] is System.DBNull))
			{
				m_PageBreakLevel = (System.String)dr["PageBreakLevel"];
            }
			else
			{
				m_PageBreakLevel = null;
			}
			m_HasHeader = DWConvertion.ToBoolean(dr["HasHeader"]);
			m_ConvertToValue = DWConvertion.ToBoolean(dr["ConvertToValue"]);
			if (!(dr["IDProjectCommand"] is System.DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
            }
			else
			{
				// A null project command link is stored as Guid.Empty, so callers compare with
				// Guid.Empty rather than null.
				m_IDProjectCommand = Guid.Empty;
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
		public Guid IDModelDocumentationExcel
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDModelDocumentationExcel;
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
		public String Range
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Range;
			}
		}
		public IntValue GroupLevel
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_GroupLevel;
			}
		}
		public String PageBreakLevel
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_PageBreakLevel;
			}
		}
		public bool HasHeader
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_HasHeader;
			}
		}
		public bool ConvertToValue
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_ConvertToValue;
			}
		}
		public Guid IDProjectCommand
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDProjectCommand;
			}
		}
	}
}
