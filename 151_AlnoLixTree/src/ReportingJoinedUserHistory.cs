/*
 * Holds one history record that links a reporting item, an original user and a mapped user.
 * RefreshMember copies four Guid columns from a data row, and each property getter calls the
 * inherited GetMembers while Loaded is false before it returns the stored field.
 */
using System;
using System.Data;
using QuateTo.Tools;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class ReportingJoinedUserHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDReporting;
        private Guid m_IDOriginalUser;
        private Guid m_IDMappedUser;

        internal ReportingJoinedUserHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// The row must contain the columns ID, IDReporting, IDOriginalUser and IDMappedUser; if
        /// one is missing, DataRow's indexer throws. Each value is converted with
        /// DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
            m_IDOriginalUser = DWConvertion.ToGuid(dr["IDOriginalUser"]);
            m_IDMappedUser = DWConvertion.ToGuid(dr["IDMappedUser"]);
        }

        public Guid ID
        {
            get
            {
                // Until Loaded is true, every read first calls GetMembers, so the field may still
                // be unset before that call.
                if (!this.Loaded)
                    GetMembers();
                return m_ID;
            }
        }

        public Guid IDReporting
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_IDReporting;
            }
        }

        public Guid IDOriginalUser
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_IDOriginalUser;
            }
        }


        public Guid IDMappedUser
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_IDMappedUser;
            }
        }
    }
}
