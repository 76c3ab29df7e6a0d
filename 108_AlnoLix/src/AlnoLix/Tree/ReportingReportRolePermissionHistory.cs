/*
 * Holds one read-only history record of a ReportingReportRolePermission as four Guid values: its
 * own ID and the IDs of the folder report, model role and permission it links. RefreshMember
 * copies these columns from a DataRow into private fields, and it is the only code here that
 * writes them. Each property getter first calls GetMembers when Loaded is false and then returns
 * its field, so the first read can trigger a load.
 */
using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Data;
using ZalneZa.Common.Data.Interfaces;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Query;

using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Provides access to the history of the information from ReportingReportRolePermission.
    /// </summary>

    public class ReportingReportRolePermissionHistory : HistoryBase
    {
        #region MemberVariables

        /// <summary>
        /// These fields have no setters and hold Guid.Empty until RefreshMember has read a row.
        /// </summary>
        private System.Guid m_ID;
        private System.Guid m_IDFolderReport;
        private System.Guid m_IDModelRole;
        private System.Guid m_IDPermission;

        #endregion

        #region Construction

        internal ReportingReportRolePermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Columns are looked up by name, so the row must contain ID, IDFolderReport, IDModelRole
        /// and IDPermission; a missing name makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            this.m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        #region properties

        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_ID;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid IDFolderReport
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_IDFolderReport;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid IDModelRole
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_IDModelRole;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid IDPermission
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_IDPermission;
            }
        }

        #endregion

        #endregion
    }
}
