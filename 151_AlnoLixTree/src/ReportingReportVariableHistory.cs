using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	/// <summary>
	/// Implements a historycollection for the object class AlnoLix.Tree.ReportingReportVariableHistory
	/// </summary>
	public class ReportingReportVariableHistory : HistoryBase {
		// Member variables
		Guid m_ID;
		Guid m_IDReportingReport;
		string m_Name;
		string m_Description;
		int m_Persistency;

		internal ReportingReportVariableHistory(DataObjectBase Parent) : base (Parent) {
		}
		#region Property Getter/Setter methodes
		/// <summary>
		/// Return member variable ReportingReportVariable.ID
		/// </summary>
		public System.Guid ID {
			get {
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Getter for member variable IDReportingReport in class AlnoLix.Tree.ReportingReportVariableHistory
		/// </summary>
		public Guid IDReportingReport {
			get {
				if (!Loaded) GetMembers();
				return m_IDReportingReport;
			}
		}
		/// <summary>
		/// Getter for member variable Name in class AlnoLix.Tree.ReportingReportVariableHistory
		/// </summary>
		public string Name {
			get {
				if (!Loaded) GetMembers();
				return m_Name;
			}
		}
		/// <summary>
		/// Getter for member variable Description in class AlnoLix.Tree.ReportingReportVariableHistory
		/// </summary>
		public string Description {
			get {
				if (!Loaded) GetMembers();
				return m_Description;
			}
		}
		/// <summary>
		/// Getter for member variable Persistency in class AlnoLix.Tree.ReportingReportVariableHistory
		/// </summary>
		public int Persistency {
			get {
				if (!Loaded) GetMembers();
				return m_Persistency;
			}
		}
		#endregion Property Getter/Setter methodes
		#region Member refresh methodes
		/// <summary>
		/// Refresh member variables with data from the database
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDReportingReport = DWConvertion.ToGuid(dr["IDReportingReport"]);
			// Name is cast without a DBNull check, while Description may be null.
			m_Name = (String)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (String)dr["Description"];
			else m_Description = null;
			// Persistency is read as a plain int; a DBNull or non-numeric value makes
			// Convert.ToInt32 throw.
			m_Persistency = Convert.ToInt32(dr["Persistency"]);
		}
		#endregion Member refresh methodes
	}
}
