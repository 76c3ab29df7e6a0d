/*
 * Holds one stored version of a per-user report setting, read from a DataRow by RefreshMember.
 * Each getter calls GetMembers while Loaded is false and then returns its field. Two of the
 * columns may be DBNull and are mapped to defaults when read.
 */
using System;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
    public class ReportingReportUserSettingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDFolderReport;
        private Guid m_IDAuthorizationUser;
        private Guid m_IDSetting;
        private string m_Value;

        internal ReportingReportUserSettingHistory(DataObjectBase Parent) : base(Parent) { }

        /// <summary>
        /// ID, IDFolderReport and IDSetting are converted without a DBNull check.
        /// IDAuthorizationUser falls back to Guid.Empty and Value falls back to null when the
        /// column holds DBNull.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);

            if ((dr["IDAuthorizationUser"] is System.DBNull == false))
                m_IDAuthorizationUser = DWConvertion.ToGuid(dr["IDAuthorizationUser"]);
            else
                m_IDAuthorizationUser = System.Guid.Empty;

            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);

            if ((dr["Value"] is System.DBNull == false))
                m_Value = (string)dr["Value"];
            else
                m_Value = null;
        }
        public Guid ID
        {
            get
            {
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
        /// <summary>
        /// Returns Guid.Empty when the stored column was DBNull, so callers test against Guid.Empty
        /// rather than null.
        /// </summary>
        public Guid IDAuthorizationUser
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDAuthorizationUser;
            }
        }
        public Guid IDSetting
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDSetting;
            }
        }

        /// <summary>
        /// Returns null when the stored column was DBNull; a stored empty string comes back as an
        /// empty string.
        /// </summary>
        public String Value
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_Value;
            }
        }
    }
}
