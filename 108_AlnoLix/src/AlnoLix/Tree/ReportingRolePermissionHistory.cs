/*
 * Read-only history record of a role-permission link, holding the record ID, role ID and
 * permission ID. Each getter calls GetMembers first while Loaded is false, so nothing is fetched
 * until one of the values is read.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    #region ReportingRolePermissionHistory

    public class ReportingRolePermissionHistory : HistoryBase
    {
        #region Member decleration

        private System.Guid m_ID;

        private System.Guid m_IDRole;

        private System.Guid m_IDPermission;

        #endregion //Member decleration

        #region Constructor

        internal ReportingRolePermissionHistory(DataObjectBase Parent) : base(Parent) { }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// The GUID columns are passed to DWConvertion.ToGuid as raw objects rather than as
        /// strings.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
            m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
        }

        #endregion //Methods

        #region Properties

        public System.Guid ID
        {
            get
            {
                if (!Loaded)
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
                if (!Loaded)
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
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDPermission;
            }
        }

        #endregion //Properties
    }
    #endregion
}
