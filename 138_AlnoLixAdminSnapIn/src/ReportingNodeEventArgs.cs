using System;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// The reporting catalog node and the ID of the catalog that ReportingNode.DeleteReporting reports.
    /// </summary>
    public class ReportingNodeEventArgs : EventArgs
    {
        private string m_ReportingID;
        private ReportingNode m_oReportingNode;

        public ReportingNodeEventArgs(ReportingNode oReportingNode, string sReportingID)
        {
            this.m_oReportingNode = oReportingNode;
            this.m_ReportingID = sReportingID;
        }

        public ReportingNode ReportingNode
        {
            get { return m_oReportingNode; }
        }

        public string ReportingID
        {
            get { return m_ReportingID; }
        }
    }
}
