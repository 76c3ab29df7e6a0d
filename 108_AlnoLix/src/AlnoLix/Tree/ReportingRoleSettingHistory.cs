/*
 * Holds one history snapshot of a reporting role setting. RefreshMember copies the ID, IDRole,
 * IDSetting and Value columns of a data row into private fields. Each public getter calls
 * GetMembers first while Loaded is false, so the fields are filled on first read rather than when
 * the object is constructed.
 */
using System;
using System.Data;
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingRoleSettingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
        private string m_Value;

        internal ReportingRoleSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            //populate every relationship, attribute and linked value
            this.m_ID = (Guid)dr["ID"].ToGuid();
            this.m_IDRole = (Guid)dr["IDRole"].ToGuid();
            this.m_IDSetting = (Guid)dr["IDSetting"].ToGuid();
            // A database null in Value becomes a null string, because casting DBNull to string
            // would throw.
            if (!(dr["Value"] is DBNull))
            {
                m_Value = (string)(dr["Value"]);
            }
            else
            {
                m_Value = null;
            }
        }

        #region Public Properties

        #region ID
        public System.Guid ID
        {
            // Every getter here follows the same pattern: check Loaded, fetch the members if
            // needed, then return the field.
            get { if (!Loaded) { GetMembers(); } return this.m_ID; }
        }
        #endregion

        #region IDRole
        public System.Guid IDRole
        {
            get { if (!Loaded) { GetMembers(); } return this.m_IDRole; }
        }
        #endregion

        #region IDSetting
        public System.Guid IDSetting
        {
            get { if (!Loaded) { GetMembers(); } return this.m_IDSetting; }
        }
        #endregion

        #region Value
        public System.String Value
        {
            get { if (!Loaded) { GetMembers(); } return this.m_Value; }
        }
        #endregion

        #endregion
    }
}
