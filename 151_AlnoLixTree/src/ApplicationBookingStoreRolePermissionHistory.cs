/*
 * Holds one history snapshot with three Guid values: ID, IDRole and IDPermission. RefreshMember
 * fills them from a DataRow. Each getter first calls the inherited GetMembers when the base Loaded
 * flag is false, so values are fetched on the first read and not before.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;

    public class ApplicationBookingStoreRolePermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDPermission;
        private Guid m_IDRole;

        internal ApplicationBookingStoreRolePermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Converts each column with DWConvertion.ToGuid. The row must contain the ID, IDRole and
        /// IDPermission columns, because the DataRow indexer throws ArgumentException for a column
        /// name it lacks.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            this.m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
        }

        public Guid ID
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDPermission
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDPermission;
            }
        }

        public Guid IDRole
        {
            get
            {
                if (!this.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDRole;
            }
        }
    }
}
