/*
 * Holds one history row for a joined-user mapping of a reporting object: four Guid columns that
 * RefreshMember copies from a DataRow. Each public getter calls GetMembers first while Loaded is
 * false, so the fields are filled on first read rather than at construction.
 */
using System;


using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class ReportingJoinedUserHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDReporting;
        private Guid m_IDOriginalUser;
        private Guid m_IDMappedUser;


        // Konstruktor
        internal ReportingJoinedUserHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }


        /// <summary>
        /// Columns are read by name and passed straight to DWConvertion.ToGuid with no DBNull
        /// check, so every column is treated as required.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
            m_IDOriginalUser = DWConvertion.ToGuid(dr["IDOriginalUser"]);
            m_IDMappedUser = DWConvertion.ToGuid(dr["IDMappedUser"]);
        }



        // Members

        

        public Guid ID { get { if (!Loaded) GetMembers(); return m_ID; } }

        public Guid IDReporting { get { if (!Loaded) GetMembers(); return m_IDReporting; } }

        public Guid IDOriginalUser { get { if (!Loaded) GetMembers(); return m_IDOriginalUser; } }

        public Guid IDMappedUser { get { if (!Loaded) GetMembers(); return m_IDMappedUser; } }
    }
}
