/*
 * Holds one history record of three Guid values taken from a DataRow by RefreshMember. Each
 * read-only property calls the inherited GetMembers first whenever Loaded is false, then returns
 * its stored field.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.Tools;

    public class ReportingTaskReportHistory : HistoryBase
    {
        /// <summary>
        /// These fields stay Guid.Empty until RefreshMember runs, because the constructor only
        /// passes Parent on to HistoryBase.
        /// </summary>
        private System.Guid m_ID;
        private System.Guid m_IDReportingTask;
        private System.Guid m_IDCombReport;

        internal ReportingTaskReportHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Each raw column object goes straight to DWConvertion.ToGuid. All three column names must
        /// exist in the row, because the DataRow indexer throws on an unknown column.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingTask = DWConvertion.ToGuid(dr["IDReportingTask"]);
            m_IDCombReport = DWConvertion.ToGuid(dr["IDCombReport"]);

        }
        #region Properties
        
        public System.Guid ID
        {
            get
            {
                // A read on an object that is not loaded goes through GetMembers before the field
                // is returned.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }


        public System.Guid IDReportingTask
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDReportingTask;
            }
        }


        public System.Guid IDCombReport
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDCombReport;
            }
        }

        #endregion
    }
}
