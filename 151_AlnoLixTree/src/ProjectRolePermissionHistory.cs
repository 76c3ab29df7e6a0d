/*
 * Holds one role permission history record. RefreshMember converts the row's ID, IDRole and
 * IDPermission columns to Guids, and each getter calls the inherited GetMembers while Loaded is
 * false before returning its field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    public class ProjectRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDPermission;

        internal ProjectRolePermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // All three columns are read without a DBNull check.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
            m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);

        }

        public System.Guid ID
        {
            get
            {
                // Loads through the base class on first access; the IDRole and IDPermission
                // getters repeat this check.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
        public System.Guid IDRole
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDRole;
            }
        }
        public System.Guid IDPermission
        {
            get
            {
                // Returns the Guid converted from the IDPermission column.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDPermission;
            }
        }
    }
}
