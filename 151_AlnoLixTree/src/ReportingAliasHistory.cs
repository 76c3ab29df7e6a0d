/*
 * Holds one history record linking a project alias to a reporting entry, with its fields written
 * only by RefreshMember from a DataRow. Each read-only property calls GetMembers from the base
 * class while Loaded is false, then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Resource;
using AlnoLix.LogAPI;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public class ReportingAliasHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectAlias;
        private Guid m_IDReporting;

        internal ReportingAliasHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
            // All three columns are converted without a DBNull check, so each is read as a
            // required identifier.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectAlias = DWConvertion.ToGuid(dr["IDProjectAlias"]);
            m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
        }

        #region Properties
        public Guid ID
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDProjectAlias
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProjectAlias;
            }
        }
        public Guid IDReporting
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDReporting;
            }
        }
        #endregion
    }
}
