/*
 * Holds a read-only snapshot of an Excel documentation step as one history entry, carrying the
 * same columns as the live step. Each getter checks Loaded and calls GetMembers from HistoryBase
 * while it is false. RefreshMember copies a data row into the fields by literal column name.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Generated for ModelDocumentationExcelStepHistory
	/// </summary>
	public class ModelDocumentationExcelStepHistory : HistoryBase
	{
		#region Members and Constants & Properties

		private Guid m_ID;
		/// <summary>
		/// Identification
		/// </summary>
		public Guid ID
		{
			get
			{
				// Every getter below repeats this check before returning its field.
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_ID;
			}
		}
		private Guid m_IDModelDocumentationExcel;
		/// <summary>
		/// IDModelDocumentationExcel
		/// </summary>
		public Guid IDModelDocumentationExcel
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_IDModelDocumentationExcel;
			}
		}
		private string m_Name;
		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_Name;
			}
		}
		private string m_Description;
		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_Description;
			}
		}
		private string m_Range;
		/// <summary>
		/// Range
		/// </summary>
		public string Range
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_Range;
			}
		}
		/// <summary>
		/// Starts with the same default as the live step's GroupLevel until a row overwrites it.
		/// </summary>
		private IntValue m_GroupLevel = new IntValue(IntValue.DefaultValue, false);
		/// <summary>
		/// GroupLevel
		/// </summary>
		public IntValue GroupLevel
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_GroupLevel;
			}
		}
		private string m_PageBreakLevel;
		/// <summary>
		/// PageBreakLevel
		/// </summary>
		public string PageBreakLevel
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_PageBreakLevel;
			}
		}
		private bool m_HasHeader;
		/// <summary>
		/// HasHeader
		/// </summary>
		public bool HasHeader
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_HasHeader;
			}
		}
		private bool m_ConvertToValue;
		/// <summary>
		/// ConvertToValue
		/// </summary>
		public bool ConvertToValue
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_ConvertToValue;
			}
		}
		private Guid m_IDProjectCommand;
		/// <summary>
		/// IDProjectCommand
		/// </summary>
		public Guid IDProjectCommand
		{
			get
			{
				if (this.Loaded == false)
				{
					this.GetMembers();
				}
				return m_IDProjectCommand;
			}
		}


		#endregion

		/// <summary>
		/// Passes the owning object to HistoryBase; the fields keep their defaults until a row is
		/// applied.
		/// </summary>
		internal ModelDocumentationExcelStepHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}

		/// <summary>
		/// ID, IDModelDocumentationExcel, Name and the two flags are read with no DBNull check, so
		/// a null Name column makes the string cast throw InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelDocumentationExcel = DWConvertion.ToGuid(dr["IDModelDocumentationExcel"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr["Range"] is System.DBNull))
			{
				m_Range = (string)dr["Range"];
			}
			else
			{
				m_Range = null;
			}
			// A null GroupLevel column calls SetNull instead of assigning a value, matching the
			// live step.
			if (!(dr["GroupLevel"] is System.DBNull))
			{
				m_GroupLevel.Value = System.Convert.ToInt32(dr["GroupLevel"]);
			}
			else
			{
				m_GroupLevel.SetNull();
			}
			if (!(dr["PageBreakLevel"] is System.DBNull))
			{
				m_PageBreakLevel = (string)dr["PageBreakLevel"];
			}
			else
			{
				m_PageBreakLevel = null;
			}
			m_HasHeader = DWConvertion.ToBoolean(dr["HasHeader"]);
			m_ConvertToValue = DWConvertion.ToBoolean(dr["ConvertToValue"]);
			// A null project command column becomes Guid.Empty, the same empty marker the live
			// step uses.
			if (!(dr["IDProjectCommand"] is System.DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			}
			else
			{
				m_IDProjectCommand = Guid.Empty;
			}
		}
	}
}
