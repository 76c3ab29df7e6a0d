/*
 * Read-only snapshot of a history row that pairs a repository role ID with a permission ID under
 * its own ID. RefreshMember fills the three Guid fields from a DataRow. Each getter calls
 * GetMembers whenever the base Loaded flag is false, so row data is fetched on first read rather
 * than by the constructor.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class RepositoryRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRepositoryRole;
        private Guid m_IDPermission;

        internal RepositoryRolePermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Raw column objects are passed to DWConvertion.ToGuid without a ToString step, and
            // nothing here special-cases DBNull.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRepositoryRole = DWConvertion.ToGuid(dr["IDRepositoryRole"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        public Guid ID
        {
            get
            {
                // Reading any one property triggers the load that fills all three fields.
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDRepositoryRole
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDRepositoryRole;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDPermission;
            }
        }
    }
}
