/*
 * A read-only record of three Guid values copied from the ID, IDRole and IDAuthorizationObject
 * columns of a DataRow. HistoryBase hands rows in through the RefreshMember override. Each getter
 * first calls base.GetMembers when base.Loaded is false, then returns its field, which stays
 * Guid.Empty until a row has been copied in.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;

    public class ApplicationBookingStoreRoleAuthorizationObjectHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDAuthorizationObject;

        internal ApplicationBookingStoreRoleAuthorizationObjectHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Every column goes through DWConvertion.ToGuid without a DBNull check, and a column name
        /// absent from the row's table makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDRole
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDRole;
            }
        }

        public Guid IDAuthorizationObject
        {
            get
            {
                if (!base.Loaded)
                {
                    base.GetMembers();
                }
                return this.m_IDAuthorizationObject;
            }
        }
    }
}
