/*
 * Holds one history record linking a shared media entry to a reporting POV layout, stored as three
 * Guids. RefreshMember copies them from a data row, and each property getter first calls the
 * inherited GetMembers while Loaded is false, then returns its field.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Data;
    using AlnoLix.Tools;

    public class ReportingPOVLayoutMediaHistory : HistoryBase
    {
        #region Fields (3) 

        private Guid m_ID;
        private Guid m_IDProjectSharedMedia;
        private Guid m_IDReportingPOVLayout;

        #endregion Fields 

        #region Constructors (1) 

        internal ReportingPOVLayoutMediaHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion Constructors 

        #region Methods (1) 

        // Protected Methods (1) 

        internal override void RefreshMember(DataRow dr)
        {
            // Each column must exist in the row, since the DataRow indexer throws
            // ArgumentException for an unknown name; the value is converted by
            // DWConvertion.ToGuid.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectSharedMedia = DWConvertion.ToGuid(dr["IDProjectSharedMedia"]);
            m_IDReportingPOVLayout = DWConvertion.ToGuid(dr["IDReportingPOVLayout"]);
        }

        #endregion Methods 

        #region Properties (3) 

        public Guid ID
        {
            get
            {
                // Until loading runs, the fields hold Guid.Empty, the default for an unassigned
                // Guid field.
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public Guid IDProjectSharedMedia
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProjectSharedMedia;
            }
        }

        public Guid IDReportingPOVLayout
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDReportingPOVLayout;
            }
        }

        #endregion Properties 
    }
}
