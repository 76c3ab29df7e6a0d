/*
 * Holds one history entry of three GUID values (ID, subsystem ID and action ID) taken from a data
 * row. RefreshMember copies them in, and each public getter calls GetMembers first while Loaded is
 * false, so the values are read lazily on first access.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public class VisualFrameworkIconSubsystemLinkHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDVisualFrameworkSubSystem;
        private System.Guid m_IDVisualFrameworkAction;
        internal VisualFrameworkIconSubsystemLinkHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        /// <summary>
        /// Reads the columns ID, IDVisualFrameworkSubSystem and IDVisualFrameworkAction through
        /// DWConvertion.ToGuid. A row missing any of these column names makes the DataRow indexer
        /// throw.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDVisualFrameworkSubSystem = DWConvertion.ToGuid(dr["IDVisualFrameworkSubSystem"]);
            this.m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
        }
    /// <summary>
    /// Get campo ID
    /// </summary>
         public System.Guid ID
         {
             get
             {
                // Checking Loaded before every read means the stored value is returned only after
                // loading has been triggered.
                if (!Loaded) { GetMembers(); }
                return m_ID;
             }
         }
    /// <summary>
    /// Get campo IDVisualFrameworkSubSystem
    /// </summary>
         public System.Guid IDVisualFrameworkSubSystem
         {
             get
             {
                if (!Loaded) { GetMembers(); }
                return m_IDVisualFrameworkSubSystem;
             }
         }
    /// <summary>
    /// Get campo IDVisualFrameworkAction
    /// </summary>
         public System.Guid IDVisualFrameworkAction
         {
             get
             {
                if (!Loaded) { GetMembers(); }
                return m_IDVisualFrameworkAction;
             }
         }
    }
}
