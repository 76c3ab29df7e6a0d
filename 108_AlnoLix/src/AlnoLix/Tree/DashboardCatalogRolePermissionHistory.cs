/*
 * Read-only history record of a dashboard catalog role permission, linking an entry ID, a role and
 * a permission. RefreshMember copies the three GUID columns from a DataRow, and each getter runs
 * GetMembers while Loaded is false before returning its field.
 */
using System;
using System.Data;

using AlnoLix.Tools;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    #region History
    public class DashboardCatalogRolePermissionHistory : HistoryBase
    {
        #region Membervariables
        private System.Guid m_ID;   // PRIMARY KEY
        private System.Guid m_IDRole;   // PRIMARY KEY
        private System.Guid m_IDPermission;
        #endregion Membervariables


        internal DashboardCatalogRolePermissionHistory(DataObjectBase Parent) : base(Parent)
        {}

        /// <summary>
        /// All three columns are read by literal name, so the row must contain ID, IDRole and
        /// IDPermission.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }


        public Guid ID
        {
            get
            {
                // GetMembers is called only while Loaded is false; otherwise the field is returned
                // as it stands.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public Guid IDRole
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDRole;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDPermission;
            }
        }
    }

    #endregion History
}
