/*
 * Holds one read-only history row for an application report. RefreshMember copies a DataRow's
 * columns into private fields. Every public property first calls GetMembers when the object is not
 * yet Loaded, then returns the stored field. No setters exist, so values change only through
 * RefreshMember. Nullable text columns become null and a missing report definition becomes
 * Guid.Empty, while ReportType and XMLReport must be present in the row.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Derives from HistoryBase and is built only through the internal constructor, which hands the
	/// owning object to the base.
	/// </summary>
	public class ApplicationReportHistory : HistoryBase
	{
		
		#region MEMBER_VARIABLES		
		private Guid m_ID;
		private Guid m_IDApplicationBookingStore;
		private String m_Caption;
		private String m_Description;
		private String m_Year;
		private String m_Period;
		private String m_Version;
		private String m_Entity;
		private Int32 m_ReportType;
		private String m_XMLReport;
		private Guid m_IDXMLReportDefinition;
		#endregion
		#region REFRESH_METHODS

		internal ApplicationReportHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Maps one row onto the fields, and the row must contain every column named here or the
		/// indexer throws. Text columns holding DBNull become null rather than an empty string.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
			if (!(dr["Caption"] is DBNull))
			{
				m_Caption = (String) dr["Caption"];
			}
			else
			{
				m_Caption = null;
			}
			if (!(dr["Description"] is DBNull))
			{
				m_Description = (String) dr["Description"];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr["Year"] is DBNull))
			{
				m_Year = (String) dr["Year"];
			}
			else
			{
				m_Year = null;
			}
			if (!(dr["Period"] is DBNull))
			{
				m_Period = (String) dr["Period"];
			}
			else
			{
				m_Period = null;
			}
			if (!(dr["Version"] is DBNull))
			{
				m_Version = (String) dr["Version"];
			}
			else
			{
				m_Version = null;
			}
			if (!(dr["Entity"] is DBNull))
			{
				m_Entity = (String) dr["Entity"];
			}
			else
			{
				m_Entity = null;
			}
			// Convert.ToInt32 accepts numeric or numeric-text values, and a DBNull in this column
			// throws instead of defaulting to zero.
			m_ReportType = Convert.ToInt32(dr["ReportType"]);
			m_XMLReport=(String)dr["XMLReport"];
			// An absent definition is stored as Guid.Empty, so callers test for Guid.Empty rather
			// than null.
			if (!(dr["IDXMLReportDefinition"] is DBNull))
			{
				m_IDXMLReportDefinition = DWConvertion.ToGuid(dr["IDXMLReportDefinition"]);
			}
			else
			{
				m_IDXMLReportDefinition = Guid.Empty;
			}
		}
		#endregion
 
		#region PROPERTIES
		/// <summary>
		/// Like every getter below, checks Loaded and calls GetMembers before returning, so reading
		/// any property may trigger a load.
		/// </summary>
		public Guid ID
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_ID;
			}
		}
		public Guid IDApplicationBookingStore
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_IDApplicationBookingStore;
			}
		}
		/// <summary>
		/// Caption
		/// </summary>
		public String Caption
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_Caption; 
			}
		}
		/// <summary>
		/// Description
		/// </summary>
		public String Description
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_Description; 
			}
		}
		/// <summary>
		/// Year
		/// </summary>
		public String Year
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_Year; 
			}
		}
		/// <summary>
		/// Period
		/// </summary>
		public String Period
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_Period; 
			}
		}
		/// <summary>
		/// Version
		/// </summary>
		public String Version
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_Version; 
			}
		}
		/// <summary>
		/// Entity
		/// </summary>
		public String Entity
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_Entity; 
			}
		}
		/// <summary>
		/// ReportType
		/// </summary>
		public Int32 ReportType
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_ReportType; 
			}
		}
		/// <summary>
		/// XMLReport
		/// </summary>
		public String XMLReport
		{ 
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_XMLReport;				
			}
		}
		public Guid IDXMLReportDefinition
		{
			get
			{
				if (!this.Loaded)
				{
					this.GetMembers();	
				}
				return m_IDXMLReportDefinition;
			}
		}
		#endregion
	}
}
