/*
 * Defines two history record types with the same shape. Each keeps three Guid values, fills them
 * from a DataRow in RefreshMember, and exposes them through read-only properties that call the
 * inherited GetMembers first whenever Loaded is false. Both classes read the same column names,
 * ID, IDCombAuthObj and IDRole, so a change to the column list in one must also be made in the
 * other to keep them alike.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.Tools;

    /// <summary>
    /// User-role history record. Its constructor only passes Parent to HistoryBase, so every field
    /// stays Guid.Empty until RefreshMember runs.
    /// </summary>
    public class SsoManualUserRoleHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDCombAuthObj;
        private System.Guid m_IDRole;

        internal SsoManualUserRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Every named column must be present in the row, because the DataRow indexer throws on a
        /// missing column name.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);

        }
        #region Properties
        
        public System.Guid ID
        {
            get
            {
                // An unloaded object calls GetMembers here before the field is returned.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }


        public System.Guid IDCombAuthObj
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDCombAuthObj;
            }
        }


        public System.Guid IDRole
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

        #endregion
    }

    /// <summary>
    /// Group-role history record with the same fields, columns and load-on-read behaviour as the
    /// user-role record above.
    /// </summary>
    public class SsoManualGroupRoleHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDCombAuthObj;
        private System.Guid m_IDRole;

        internal SsoManualGroupRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Reads the same three columns as the user-role RefreshMember.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);

        }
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


        public System.Guid IDCombAuthObj
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDCombAuthObj;
            }
        }


        public System.Guid IDRole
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

        #endregion
    }
}
