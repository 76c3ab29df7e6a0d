using System;
using System.Data;
using System.Data.SqlClient;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only snapshot of one report's place in a reporting book at one history version. It has
	/// no setters, so the values come only from RefreshMember.
	/// </summary>
	public class ReportingBookReportHistory:HistoryBase 
	{ 
		#region Member
		private System.Guid m_ID;
		private System.Guid m_IDReportingBook;
		private System.Guid m_IDReportingReport;
		private int m_Position;
		private System.Guid m_IDReportingBookReportType;
		private string m_XMLSelection;
		private System.Guid m_IDXMLSelection;
		private bool m_IsChild;
		#endregion

		#region Functions
		internal ReportingBookReportHistory(DataObjectBase Parent):base(Parent) 
		{
		}
		internal override void RefreshMember(DataRow dr)
		{
			//Inicias variaveis de leitura
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			// Unlike the nullable columns below, these Guid and Position columns are converted
			// without a DBNull check.
			m_IDReportingBook = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingBook"]);
			m_IDReportingReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingReport"]);
			m_Position = Convert.ToInt32(dr["Position"]);
			m_IDReportingBookReportType = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingBookReportType"]);
			if (!(dr["XMLSelection"] is System.DBNull)) 
			{
				m_XMLSelection = (string) dr["XMLSelection"];
			}
			else
			{
				m_XMLSelection = null;
			}
			// A missing XML selection gives Guid.Empty, so callers test for Empty and not for
			// null.
			if (!(dr["IDXMLSelection"] is System.DBNull)) 
			{
				m_IDXMLSelection = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDXMLSelection"]);
			}
			else
			{
				m_IDXMLSelection = System.Guid.Empty;
			}
			m_IsChild = AlnoLix.Tools.DWConvertion.ToBoolean(dr["IsChild"]);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Retorna o valor da propriedade ID
		/// </summary>
		public System.Guid ID{
			get {
				// Each property loads the snapshot on first access. Until GetMembers has run, the
				// fields hold their default values.
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade IDReportingBook
		/// </summary>
		public System.Guid IDReportingBook{
			get {
				if (!Loaded) GetMembers();
				return m_IDReportingBook;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade IDReportingReport
		/// </summary>
		public System.Guid IDReportingReport{
			get {
				if (!Loaded) GetMembers();
				return m_IDReportingReport;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade Position
		/// </summary>
		public int Position{
			get {
				if (!Loaded) GetMembers();
				return m_Position;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade IDReportingBookReportType
		/// </summary>
		public System.Guid IDReportingBookReportType{
			get {
				if (!Loaded) GetMembers();
				return m_IDReportingBookReportType;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade XMLSelection
		/// </summary>
		public string XMLSelection{
			get {
				if (!Loaded) GetMembers();
				return m_XMLSelection;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade IDXMLSelection
		/// </summary>
		public System.Guid IDXMLSelection{
			get {
				if (!Loaded) GetMembers();
				return m_IDXMLSelection;
			}
		}
		/// <summary>
		/// Retorna o valor da propriedade IsChild
		/// </summary>
		public bool IsChild{
			get {
				if (!Loaded) GetMembers();
				return m_IsChild;
			}
		}
		#endregion
 	}
}
