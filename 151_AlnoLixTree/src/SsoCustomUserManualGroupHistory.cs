//
// This is a generated class, please do not change it manualy
//
//
using System;
using System.ComponentModel;
using System.Data;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Representation of database history record 
    /// <p />
    /// This is a generated class, please do not change it manualy
    /// </summary>
    public class SsoCustomUserManualGroupHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDCustomUser;
        private Guid m_IDManualGroup;
        /// <summary>
        /// A read-only snapshot of one user-to-group link: three Guids filled by RefreshMember and
        /// loaded on the first getter call.
        /// </summary>
        internal SsoCustomUserManualGroupHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        /// <summary>
        /// refresh a member from a datarecord<p />
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // These columns get no DBNull check, so whether a null value works depends entirely on
            // DWConvertion.ToGuid.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDCustomUser = DWConvertion.ToGuid(dr["IDCustomUser"]);
            this.m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
        }

        /// <summary>
        /// ID in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("ID in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public Guid ID
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        /// <summary>
        /// IDCustomUser in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("IDCustomUser in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public Guid IDCustomUser
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDCustomUser;
            }
        }

        /// <summary>
        /// IDManualGroup in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("IDManualGroup in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public Guid IDManualGroup
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDManualGroup;
            }
        }

    }
}
