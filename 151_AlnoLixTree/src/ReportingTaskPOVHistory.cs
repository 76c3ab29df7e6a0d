/*
 * Holds one history record with three Guid identifiers and a start and stop member name, filled
 * from a DataRow by RefreshMember. Each property getter checks the inherited Loaded flag and calls
 * GetMembers when it is false, then returns the stored field.
 */
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingTaskPOVHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDReportingTaskReport;
        private System.Guid m_IDReportingPov;
        private string m_StartUniqueMemberName;
        private string m_StopUniqueMemberName;

        internal ReportingTaskPOVHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Copies the row's columns into the fields by column name, so the row must contain all
        /// five columns.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingTaskReport = DWConvertion.ToGuid(dr["IDReportingTaskReport"]);
            m_IDReportingPov = DWConvertion.ToGuid(dr["IDReportingPov"]);
            // The direct string cast means this column must not be DBNull, unlike the stop name
            // below.
            m_StartUniqueMemberName = (string)dr["StartUniqueMemberName"];
            // A DBNull stop name is stored as null, so callers of StopUniqueMemberName must handle
            // null.
            if ((dr["StopUniqueMemberName"] is System.DBNull) == false)
            {
                m_StopUniqueMemberName = (string)dr["StopUniqueMemberName"];
            }
            else
            {
                m_StopUniqueMemberName = null;
            }
        }

        public System.Guid ID
        {
            get
            {

                // The same lazy check guards every getter, so whichever property is read first
                // triggers the load.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public System.Guid IDReportingTaskReport
        {
            get
            {

                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDReportingTaskReport;
            }
        }

        public System.Guid IDReportingPov
        {
            get
            {

                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDReportingPov;
            }
        }

        public string StartUniqueMemberName
        {
            get
            {

                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_StartUniqueMemberName;
            }
        }

        public string StopUniqueMemberName
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_StopUniqueMemberName;
            }
        }
    }
}
