/*
 * Read-only view of one history row that links a role to a setting with an optional string value.
 * RefreshMember copies the row's ID, IDRole, IDSetting and Value columns into fields. Each public
 * getter first calls GetMembers while Loaded is false, so the fields are only read after that load
 * has run.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// History class for editing the role connection to project or model (catalog)
    /// </summary>
    public class DashboardCatalogRoleSettingHistory : HistoryBase
    {
        #region member variables
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        /// <summary>
        /// Null when the row's Value column is DBNull; there is no setter, so only RefreshMember
        /// changes it.
        /// </summary>
        private string m_Value = null;
        #endregion member variables

        #region constructor/destructor

        internal DashboardCatalogRoleSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion constructor/destructor

        #region implementation

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            #region refresh all members
            // The three ID columns are converted with DWConvertion.ToGuid without a DBNull check.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
            m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSetting"]);

            // DBNull is tested before the cast because casting DBNull to string throws
            // InvalidCastException.
            if (!(dr["Value"] is System.DBNull))
            {
                m_Value = (string)dr["Value"];
            }
            else
            {
                m_Value = null;
            }
            #endregion refresh all members
        }

        #endregion implementation

        #region properties

        #region ID

        public System.Guid ID
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_ID;
            }
        }

        #endregion ID

        #region IDRole

        public System.Guid IDRole
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_IDRole;
            }
        }

        #endregion IDRole

        #region IDSetting

        public System.Guid IDSetting
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_IDSetting;
            }
        }

        #endregion IDSetting

        #region Value

        public string Value
        {
            get
            {
                if (!this.Loaded)
                    GetMembers();
                return m_Value;
            }
        }

        #endregion Value

        #endregion properties
    }
}
