/*
 * Holds one stored version of a report role permission link as four GUIDs read from a DataRow.
 * Each getter calls GetMembers while Loaded is false and then returns its field.
 */
using System;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
    public class ReportingReportRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDFolderReport;
        private Guid m_IDModelRole;
        private Guid m_IDPermission;

        internal ReportingReportRolePermissionHistory(DataObjectBase Parent) : base(Parent) { }

        /// <summary>
        /// Every column goes through DWConvertion.ToGuid with no DBNull check first, so the row is
        /// expected to carry all four values.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }
        public Guid ID
        {
            get
            {
                // The first read of any property triggers loading, and later reads skip the call
                // once Loaded is true.
                if (Loaded == false)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDFolderReport
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDFolderReport;
            }
        }
        public Guid IDModelRole
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDModelRole;
            }
        }
        public Guid IDPermission
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDPermission;
            }
        }
    }
}
