/*
 * Holds one history row of an SSO user-to-role link: ID, IDCombAuthObj and IDRole copied from a
 * DataRow, with each getter calling GetMembers while Loaded is false.
 */
using System;


using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class SsoCustomUserRoleHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDCombAuthObj;
        private Guid m_IDRole;


        // Konstruktor
        internal SsoCustomUserRoleHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }


        /// <summary>
        /// All three columns go to DWConvertion.ToGuid without a DBNull check.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
        }



        // Members

        

        public Guid ID { get { if (!Loaded) GetMembers(); return m_ID; } }

        public Guid IDCombAuthObj { get { if (!Loaded) GetMembers(); return m_IDCombAuthObj; } }

        public Guid IDRole { get { if (!Loaded) GetMembers(); return m_IDRole; } }
    }
}
