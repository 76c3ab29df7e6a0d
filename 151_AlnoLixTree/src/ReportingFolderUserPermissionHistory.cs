/*
 * Holds one past version of a reporting folder user permission record as four GUIDs. RefreshMember
 * copies the row's columns into fields. Each public getter calls the base GetMembers first while
 * the base reports Loaded as false, so values are fetched on first read rather than when the
 * object is built.
 */
using System;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingFolderUserPermissionHistory : HistoryBase
    {
        Guid m_ID;
        Guid m_IDFolderReport;
        Guid m_IDAuthorizationObject;
        Guid m_IDPermission;

        internal ReportingFolderUserPermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Reads the four columns by literal name and converts each through DWConvertion.ToGuid,
        /// with no DBNull branch.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        // get as properties
        public Guid ID
        {
            get
            {
                // Each getter repeats this check, so GetMembers is called as long as Loaded stays
                // false; after that the stored field is returned directly.
                if (!base.Loaded) 
                    GetMembers();

                return m_ID;
            }
        }
    
        public Guid IDFolderReport
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDFolderReport;
            }
        }
    
        public Guid IDAuthorizationObject
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDAuthorizationObject;
            }
        }
    
        public Guid IDPermission
        {
            get
            {
                if (!base.Loaded) 
                    GetMembers();

                return m_IDPermission;
            }
        }
    }
}
