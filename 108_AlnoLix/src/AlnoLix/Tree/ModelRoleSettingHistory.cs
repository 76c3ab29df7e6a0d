/*
 * Holds one history record of a role's setting: the record ID, the role ID, the setting ID and an
 * optional string value read from a DataRow. Each getter calls the inherited GetMembers while
 * Loaded is false, then returns the stored field.
 */
#region Using Directives

using System;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ModelRoleSettingHistory
    /// </summary>
    public class ModelRoleSettingHistory : HistoryBase
    {
        #region Fields

        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
        private string m_Value;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exclude></exclude>
        internal ModelRoleSettingHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region HistoryBase Overrides

        /// <summary>
        /// Fills all four fields from one row. The three Guid columns go through
        /// DWConvertion.ToGuid, while Value gets its own DBNull check.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // Casting DBNull.Value straight to string throws InvalidCastException. A database NULL
            // is therefore mapped to a null Value rather than raising an exception.
            if(!(dr["Value"] is System.DBNull))
            {
                m_Value = (string)dr["Value"];
            }
            else
            {
                m_Value = null;
            }
        }

        #endregion

        #region Properties

        public Guid ID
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

        public Guid IDRole
        {
             get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDRole;
            }
            
        }

        public Guid IDSetting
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
                // Unlike the Guid getters, this one can return null after a load, because a NULL
                // Value column is stored as null, so callers must handle a null string.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_Value;
            }
            
        }
        #endregion
    }
}
