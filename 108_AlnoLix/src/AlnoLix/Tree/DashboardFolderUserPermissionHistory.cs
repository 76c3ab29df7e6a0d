/*
 * Holds one history entry of a folder-or-dashboard permission as four Guids read from a data row.
 * RefreshMember copies the ID, IDFolderOrDashboard, IDAuthorizationObject and IDPermission columns
 * into fields. Each public getter first calls GetMembers while Loaded is false, so the first read
 * of any property fills the entry.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for DashboardFolderUserPermissionHistory.
    /// </summary>
    public class DashboardFolderUserPermissionHistory : HistoryBase
    {
        private Guid m_ID = Guid.Empty;
        private Guid m_IDFolderOrDashboard = Guid.Empty;
        private Guid m_IDAuthorizationObject = Guid.Empty;
        private Guid m_IDPermission = Guid.Empty;

        internal DashboardFolderUserPermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDFolderOrDashboard = DWConvertion.ToGuid(dr["IDFolderOrDashboard"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        public Guid ID
        {
            // The check runs on every read, but GetMembers is called only until Loaded becomes
            // true.
            get { if (!Loaded) GetMembers(); return m_ID; }
        }

        public Guid IDFolderOrDashboard
        {
            get { if (!Loaded) GetMembers(); return m_IDFolderOrDashboard; }
        }

        public Guid IDAuthorizationObject
        {
            get { if (!Loaded) GetMembers(); return m_IDAuthorizationObject; }
        }

        public Guid IDPermission
        {
            get { if (!Loaded) GetMembers(); return m_IDPermission; }
        }
    }
}
