/*
 * Holds one history record with three Guid values, which RefreshMember copies from a data row.
 * Each property getter first calls the inherited GetMembers when Loaded is false, then returns the
 * field that RefreshMember set.
 */
using System;
using System.Data;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    public class ModelRegisterredRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRolePerm;
        private Guid m_IDRegisterredApplication;
        internal ModelRegisterredRolePermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        /// <summary>
        /// The row must have the columns ID, IDRolePerm and IDRegisterredApplication, or the column
        /// indexer throws; each value is converted with ToGuid.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = dr["ID"].ToGuid();
            m_IDRolePerm = dr["IDRolePerm"].ToGuid();
            m_IDRegisterredApplication = dr["IDRegisterredApplication"].ToGuid();
        }
        public Guid ID
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }
        public Guid IDRolePerm
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDRolePerm;
            }
        }
        public Guid IDRegisterredApplication
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDRegisterredApplication;
            }
        }
    }
}
