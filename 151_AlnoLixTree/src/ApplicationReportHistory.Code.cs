/*
 * Holds one stored application report row as read-only values. RefreshMember copies a DataRow's
 * columns into private fields, and every public getter calls GetMembers whenever Loaded is false
 * before returning its field. Nullable text columns become null and a missing report definition ID
 * becomes Guid.Empty, so callers test for those values instead of DBNull.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class ApplicationReportHistory : HistoryBase {
		
		private Guid m_ID;
		private Guid m_IDApplicationBookingStore;
		private string m_Caption;
		private string m_Description;
		private string m_Year;
		private string m_Period;
		private string m_Version;
		private string m_Entity;
		private int m_ReportType;
		private string m_XMLReport;
		private Guid m_IDXMLReportDefinition;

		internal ApplicationReportHistory(DataObjectBase Parent) : base(Parent) {
		}

		/// <summary>
		/// Each column is read on its own, so the order of the assignments does not matter. ID,
		/// IDApplicationBookingStore, ReportType and XMLReport have no DBNull check, so they are
		/// treated as required. A DBNull in ReportType or XMLReport throws InvalidCastException
		/// from Convert.ToInt32 or from the string cast.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
			if (!(dr["Caption"] is System.DBNull))
				m_Caption = (string)dr["Caption"];
			else
				m_Caption = null;
			if (!(dr["Description"] is System.DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
			if (!(dr["Year"] is System.DBNull))
				m_Year = (string)dr["Year"];
			else
				m_Year = null;
			if (!(dr["Period"] is System.DBNull))
				m_Period = (string)dr["Period"];
			else
				m_Period = null;
			if (!(dr["Version"] is System.DBNull))
				m_Version = (string)dr["Version"];
			else
				m_Version = null;
			if (!(dr["Entity"] is System.DBNull))
				m_Entity = (string)dr["Entity"];
			else
				m_Entity = null;
			m_ReportType = Convert.ToInt32(dr["ReportType"]);
			m_XMLReport = (string)dr["XMLReport"];
			// When no definition is stored, the field is set to Guid.Empty, so the getter returns
			// that value and throws no exception.
			if (!(dr["IDXMLReportDefinition"] is System.DBNull))
				m_IDXMLReportDefinition = DWConvertion.ToGuid(dr["IDXMLReportDefinition"]);
			else
				m_IDXMLReportDefinition = Guid.Empty;
		}

		public Guid ID {
			get {
				// Every getter here follows the same pattern: reading an unloaded object calls
				// GetMembers before the field is returned.
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDApplicationBookingStore {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDApplicationBookingStore;
			}
		}

		public string Caption {
			get {
				if (!Loaded)
					GetMembers();
				return m_Caption;
			}
		}

		public string Description {
			get {
				if (!Loaded)
					GetMembers();
				return m_Description;
			}
		}

		public string Year {
			get {
				if (!Loaded)
					GetMembers();
				return m_Year;
			}
		}

		public string Period {
			get {
				if (!Loaded)
					GetMembers();
				return m_Period;
			}
		}

		public string Version {
			get {
				if (!Loaded)
					GetMembers();
				return m_Version;
			}
		}

		public string Entity {
			get {
				if (!Loaded)
					GetMembers();
				return m_Entity;
			}
		}

		public int ReportType {
			get {
				if (!Loaded)
					GetMembers();
				return m_ReportType;
			}
		}

		public string XMLReport {
			get {
				if (!Loaded)
					GetMembers();
				return m_XMLReport;
			}
		}

		public Guid IDXMLReportDefinition {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDXMLReportDefinition;
			}
		}
	}
}
