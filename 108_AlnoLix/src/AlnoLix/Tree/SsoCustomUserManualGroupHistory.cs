/*
 * Read-only snapshot of a history row that links a custom user ID to a manual group ID under its
 * own ID. RefreshMember fills the three Guid fields from a DataRow. Every getter first calls
 * GetMembers while the base Loaded flag is false, so the row is fetched only when a value is first
 * read.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class SsoCustomUserManualGroupHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDCustomUser;
        private Guid m_IDManualGroup;

        internal SsoCustomUserManualGroupHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Columns are converted straight from their row objects by DWConvertion.ToGuid; there
            // is no DBNull branch here.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDCustomUser = DWConvertion.ToGuid(dr["IDCustomUser"]);
            this.m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
        }

        public Guid ID
        {
            get
            {
                // Any getter triggers the load that sets all three fields at once.
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDCustomUser
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDCustomUser;
            }
        }

        public Guid IDManualGroup
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDManualGroup;
            }
        }
    }
}
