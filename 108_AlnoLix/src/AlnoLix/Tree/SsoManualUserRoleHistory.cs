/*
 * Read-only snapshot of a history row that ties an IDCombAuthObj Guid to a role ID under its own
 * ID. RefreshMember fills the three Guid fields from a DataRow. Each getter calls GetMembers while
 * the base Loaded flag is false, so data is read only when first needed.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class SsoManualUserRoleHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDCombAuthObj;
        private Guid m_IDRole;

        internal SsoManualUserRoleHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // All three columns go through DWConvertion.ToGuid as raw objects; no DBNull handling
            // is done here.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
        }

        public Guid ID
        {
            get
            {
                // Whichever property is read first loads every field of the row.
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDCombAuthObj
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDCombAuthObj;
            }
        }

        public Guid IDRole
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDRole;
            }
        }
    }
}
