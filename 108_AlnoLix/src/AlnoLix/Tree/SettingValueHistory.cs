/*
 * Read-only history record of a setting value, holding the record ID, the setting ID and the
 * stored value text. Each getter calls GetMembers first while Loaded is false, so nothing is
 * fetched until a value is read.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    #region SettingValueHistory

    public class SettingValueHistory : HistoryBase
    {
        #region Member decleration

        private System.Guid m_ID;

        private System.Guid m_IDSetting;

        private string m_Value;

        #endregion //Member decleration

        #region Constructor

        internal SettingValueHistory(DataObjectBase Parent) : base(Parent) { }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// ID and IDSetting are passed to DWConvertion.ToGuid as raw objects. A DBNull Value column
        /// becomes null, and any other value must be a string for the cast to succeed.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSetting"]);
            if (!(dr["Value"] is DBNull))
            {
                m_Value = (string)dr["Value"];
            }
            else
            {
                m_Value = null;
            }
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

        public System.Guid IDSetting
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDSetting;
            }
        }

        public string Value
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Value;
            }
        }

        #endregion //Properties
    }
    #endregion
}
