/*
 * Holds four Guid identifiers of one history record, filled from a data row's ID, IDFolderReport,
 * IDModelRole and IDPermission columns by RefreshMember; each getter calls the base GetMembers
 * first while base.Loaded is false, so reading any identifier can trigger a load.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingBookRolePermissionHistory:HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDFolderReport;
        private System.Guid m_IDModelRole;
        private System.Guid m_IDPermission;

	
        internal ReportingBookRolePermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
		}





        #region attributes
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each column goes through DWConvertion.ToGuid; a column name absent from the row's
            // table makes the DataRow indexer throw ArgumentException.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDFolderReport = DWConvertion.ToGuid(dr["IDFolderReport"]);
            m_IDModelRole = DWConvertion.ToGuid(dr["IDModelRole"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }


        public System.Guid ID
        {
            get
            {
                // Loaded is checked on every read; once it is true the stored field is returned
                // without another load.
                if (!base.Loaded) { GetMembers(); }
                return m_ID; 
            }
        }
        public System.Guid IDFolderReport
        {
            get
            {
                if (!base.Loaded) { GetMembers(); }
                return m_IDFolderReport;
            }
        }
        public System.Guid IDModelRole
        {
            get
            {
                if (!base.Loaded) { GetMembers(); }
                return m_IDModelRole;
            }
        }
        public System.Guid IDPermission
        {
            get
            {
                if (!base.Loaded) { GetMembers(); }
                return m_IDPermission;
            }
        }
        #endregion

    }//end class
}
