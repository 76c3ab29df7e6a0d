/*
 * Holds one history row of a report print: RefreshMember copies the ID, folder print, report, XML
 * content and content definition columns from a DataRow into private fields, and each read-only
 * property calls GetMembers when Loaded is false before returning its field. Nullable columns map
 * DBNull to Guid.Empty for Guids and to null for the XML text, so callers test for those values
 * rather than DBNull.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;

	using AlnoLix.Tools;
	using ZalneZa.Common.Application;

	/// <summary>
	///  <b>ReportingReportPrintHistory</b><BR/>
	/// </summary>
	public class ReportingReportPrintHistory : HistoryBase
	{
		#region private members
		private Guid m_ID;
		private Guid m_IDReportingFolderPrint;
		private Guid m_IDReportingReport;
		private string m_XMLContent;
		private Guid m_IDXMLContentDefinition;
		#endregion
        internal ReportingReportPrintHistory(DataObjectBase Parent) : base(Parent)
	    {
		}

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            // Only IDReportingFolderPrint, XMLContent and IDXMLContentDefinition are checked for
            // DBNull; ID and IDReportingReport are converted directly, so the row is expected to
            // carry values in those two columns.
            if (!(dr["IDReportingFolderPrint"] is System.DBNull))
            {
                m_IDReportingFolderPrint = DWConvertion.ToGuid(dr["IDReportingFolderPrint"]);
            }
            else
            {
                m_IDReportingFolderPrint = Guid.Empty;
            }
            m_IDReportingReport = DWConvertion.ToGuid(dr["IDReportingReport"]);
            if (!(dr["XMLContent"] is System.DBNull))
            {
                m_XMLContent = (string) dr["XMLContent"];
            }
            else
            {
                m_XMLContent = null;
            }
            if (!(dr["IDXMLContentDefinition"] is System.DBNull))
            {
                m_IDXMLContentDefinition = DWConvertion.ToGuid(dr["IDXMLContentDefinition"]);
            }
            else
            {
                m_IDXMLContentDefinition = Guid.Empty;
            }
        }
		#region public methods and properties
		/// <summary>
		/// Returns specific property
		/// </summary>
		public Guid ID
		{
			get
			{
				// The fields keep their defaults until GetMembers has run, which is why every
				// getter checks Loaded before reading its field.
				if (!this.Loaded) GetMembers();
				return this.m_ID;
			}
		}
		/// <summary>
		/// Returns specific property
		/// </summary>
		public Guid IDReportingFolderPrint
		{
			get
			{
				if (! Loaded) GetMembers();
				return this.m_IDReportingFolderPrint;
			}
		}
		/// <summary>
		/// Returns specific property
		/// </summary>
		public Guid IDReportingReport
		{
			get
			{
				if (! Loaded) GetMembers();
				return this.m_IDReportingReport;
			}
		}
		/// <summary>
		/// Returns specific property
		/// </summary>
		public string XMLContent
		{
			get
			{
				if (! Loaded) GetMembers();
				return this.m_XMLContent;
			}
		}
		/// <summary>
		/// Returns specific property
		/// </summary>
		public Guid IDXMLContentDefinition
		{
			get
			{
				if (! Loaded) GetMembers();
				return this.m_IDXMLContentDefinition;
			}
		}
		#endregion
	}
}
