/*
 * Read-only history snapshot of one user setting row: the record id, a project or model id, an
 * authorization object id, a setting id and a string value. RefreshMember fills the fields from a
 * DataRow, and every getter calls GetMembers first while Loaded is false.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using System.Data;
using System;
using AlnoLix.Client;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree {
    #region ApplicationBookingStoreUserSettingHistory
    public class ApplicationBookingStoreUserSettingHistory : HistoryBase {
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDSetting;
        private string m_Value;

        internal ApplicationBookingStoreUserSettingHistory(DataObjectBase Parent) : base(Parent) { }

        /// <summary>
        /// IDAuthorizationObject and Value may be DBNull, becoming Guid.Empty and null. ID,
        /// IDProjectOrModel and IDSetting are converted without that check. A DBNull
        /// IDAuthorizationObject therefore reads the same as a stored empty Guid.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            if (dr["IDAuthorizationObject"] is DBNull) m_IDAuthorizationObject = Guid.Empty; else m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            if (dr["Value"] is DBNull) m_Value = null; else m_Value = ((string)(dr["Value"]));
        }

        public System.Guid ID {
            get {
                if (!Loaded) { GetMembers(); }
                return m_ID;
            }
        }

        public System.Guid IDProjectOrModel {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDProjectOrModel;
            }
        }

        public System.Guid IDAuthorizationObject {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDAuthorizationObject;
            }
        }

        public System.Guid IDSetting {
            get {
                if (!Loaded) { GetMembers(); }
                return m_IDSetting;
            }
        }

        public string Value {
            get {
                if (!Loaded) { GetMembers(); }
                return m_Value;
            }
        }
    }

    #endregion ApplicationBookingStoreUserSettingHistory
}
