/*
 * Holds one historical snapshot of a folder report's role-permission link: the record ID plus the
 * folder report, model role and permission IDs, read from a data row. Each getter checks the base
 * class's Loaded flag and calls GetMembers first, so loading waits until a property is read.
 * RefreshMember fills all four Guid fields through DWConvertion.ToGuid.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;

    public class ReportingBookFolderRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDFolderReport;
        private Guid m_IDModelRole;
        private Guid m_IDPermission;

        internal ReportingBookFolderRolePermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// The row must contain all four column names, since the DataRow indexer throws for a
        /// column it does not have. Nulls are left to DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            this.m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDFolderReport
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDFolderReport;
            }
        }

        public Guid IDModelRole
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDModelRole;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDPermission;
            }
        }
    }
}
