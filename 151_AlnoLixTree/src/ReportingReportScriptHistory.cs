/*
 * Holds the three identifiers of one history entry, filled from a data row by RefreshMember. Each
 * getter calls GetMembers while Loaded is false, then returns the stored field.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
	#region ReportingReportScriptHistory
	/// <summary>
	/// 
	/// </summary>
	public class ReportingReportScriptHistory: HistoryBase
	{
		private System.Guid m_ID;
		private System.Guid m_IDReportingReport;
		private System.Guid m_IDReportingScript;

		internal ReportingReportScriptHistory (DataObjectBase Parent):
			base(Parent)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// The row must contain the columns ID, IDReportingReport and IDReportingScript, or the
			// DataRow indexer throws; each value is converted with DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid (dr["ID"]);
			m_IDReportingReport = DWConvertion.ToGuid (dr["IDReportingReport"]);
			m_IDReportingScript = DWConvertion.ToGuid (dr["IDReportingScript"]);
		}
		
		#region ID
		/// <summary>
		/// 
		/// </summary>
		public System.Guid ID
		{
			get
			{
				// Until the fields are filled, they hold Guid.Empty, the default for a Guid field.
				if(!Loaded)
					GetMembers();

				return m_ID;
			}
		}
		#endregion ID
		#region IDReportingReport
		/// <summary>
		/// 
		/// </summary>
		public System.Guid IDReportingReport
		{
			get
			{
				if(!Loaded)
					GetMembers();

				return m_IDReportingReport;
			}
		}
		#endregion IDReportingReport
		#region IDReportingScript
		/// <summary>
		/// 
		/// </summary>
		public System.Guid IDReportingScript
		{
			get
			{
				if(!Loaded)
					GetMembers();

				return m_IDReportingScript;
			}
		}
		#endregion IDReportingScript
	}
	#endregion ReportingReportScriptHistory
}
