/*
 * Read-only history record of a content provider. RefreshMember copies the ID and IDProvider
 * columns of a DataRow into fields, and each getter first calls GetMembers while Loaded is false
 * before returning its field.
 */
using System;
using System.Data;

using AlnoLix.Tools;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    #region History
    public class ContentProviderHistory : HistoryBase
    {
        #region Membervariables
        private System.Guid m_ID;   // PRIMARY KEY
        private System.Guid m_IDProvider;
        #endregion Membervariables


        internal ContentProviderHistory(DataObjectBase Parent) : base(Parent)
        {}

        internal override void RefreshMember(DataRow dr)
        {
            // Columns are read by literal name, so the DataRow handed in must carry both an ID and
            // an IDProvider column.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProvider = DWConvertion.ToGuid(dr["IDProvider"]);
        }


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

        public Guid IDProvider
        {
            get
            {
                if (!Loaded)
                {
                    GetMembers();
                }
                return m_IDProvider;
            }
        }
    }

    #endregion History
}
