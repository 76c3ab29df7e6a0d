/*
 * Read-only snapshot of one history row that links a record id to an application booking store id
 * and a project alias id. RefreshMember fills the three Guid fields from a DataRow, and every
 * getter first calls GetMembers while Loaded is false.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using System.Data;
using System;
using AlnoLix.Client;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree {
    #region ApplicationBookingStoreAliasHistory
    public class ApplicationBookingStoreAliasHistory : HistoryBase {
        private Guid m_ID;
        private Guid m_IDApplicationBookingStore;
        private Guid m_IDProjectAlias;

        internal ApplicationBookingStoreAliasHistory(DataObjectBase Parent) : base(Parent) { }

        /// <summary>
        /// Each column goes straight to DWConvertion.ToGuid with no DBNull check. The row must
        /// carry ID, IDApplicationBookingStore and IDProjectAlias, or the DataRow indexer throws
        /// ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
            m_IDProjectAlias = DWConvertion.ToGuid(dr["IDProjectAlias"]);
        }

        public System.Guid ID {
            get {
                if (!Loaded) { GetMembers(); }
                return m_ID;
            }
        }

        public System.Guid IDApplicationBookingStore {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDApplicationBookingStore;
            }
        }

        public System.Guid IDProjectAlias {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDProjectAlias;
            }
        }
    }



    #endregion ApplicationBookingStoreAliasHistory
}
