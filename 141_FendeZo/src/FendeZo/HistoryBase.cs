using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.Tools;

namespace FendeZo
{
    /// <summary>
    /// The HistoryBase implementation
    /// </summary>
    [Guid("4976D13E-13C3-422d-B500-AB772C370544")]
    [Description("History base for all other history objects")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public abstract class HistoryBase
    {
        /// <summary>
        /// static member variable for version
        /// </summary>
        internal const string MEMBER_VERSION = "StampVersion";
        /// <summary>
        /// static member variable for actor
        /// </summary>
        internal const string MEMBER_ACTOR = "StampActor";
        /// <summary>
        /// static member variable for time
        /// </summary>
        internal const string MEMBER_TIME = "StampTime";
        /// <summary>
        /// static member variable for status
        /// </summary>
        internal const string MEMBER_STATUS = "StampStatus";

        /// <summary>field for StampVersion</summary>
        private int m_StampVersion;
        /// <summary>field for StampActor</summary>
        private System.String m_StampActor;
        /// <summary>field for StampTime</summary>
        private System.DateTime m_StampTime;
        /// <summary>field for StampStatus</summary>
        private int m_StampStatus;

        private Root m_Root = null;
        private DataObjectBase m_Parent = null;
        private bool m_Loaded = false;

        /// <summary>
        /// History objects are not tied to any collection; they keep only the root and the object
        /// whose history they describe.
        /// </summary>
        internal HistoryBase(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            m_Parent = Parent;
        }
        /// <summary>
        /// overridden function for refresh member variables
        /// </summary>
        internal abstract void RefreshMember(DataRow dr);
        /// <summary>
        /// override to refresh the stamp members
        /// </summary>
        internal void RefreshStamp(DataRow dr)
        {
            // Direct casts throw if any stamp column is DBNull or of a different type.
            m_StampVersion = (int)dr[MEMBER_VERSION];
            m_StampActor = (string)dr[MEMBER_ACTOR];
            m_StampStatus = (int)dr[MEMBER_STATUS];
            m_StampTime = (System.DateTime)dr[MEMBER_TIME];
        }
        /// <summary>
        /// collects the history members from database
        /// </summary>
        internal void GetMembers()
        {
            try
            {
                // The lookup key is the parent's type together with its upper-cased ID and this
                // entry's version, so StampVersion has to be set before this call.
                DataTable dt = m_Root.Data.SelectObjectHistory(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper(), this.StampVersion);
                // When no row is found the members keep their current values, but the entry is
                // still marked as loaded.
                if (dt != null && dt.Rows.Count > 0)
                    RefreshMember(dt.Rows[0]);
                m_Loaded = true;
            }
            catch (System.Exception e)
            {
                // Rethrowing with "throw e" resets the exception's stack trace to this point.
                throw e;
            }
        }
        /// <summary>
        /// returns root object
        /// </summary>
        internal Root Root()
        {
            return m_Root;
        }
        /// <summary>
        /// returns parent object
        /// </summary>
        internal DataObjectBase Parent()
        {
            return m_Parent;
        }

        internal bool Loaded
        {
            get { return m_Loaded; }
        }

        #region interface implementation
        /// <summary>
        /// implements read-only Version of the history object
        /// </summary>
        public int StampVersion
        {
            [DispId(300000)]
            [Description("read-only Version of the history object")]
            get { return m_StampVersion; }
        }
        /// <summary>
        /// implements Actor of the entry
        /// </summary>
        public string StampActor
        {
            [DispId(300001)]
            [Description("Actor of the entry")]
            get { return m_StampActor; }
        }
        /// <summary>
        /// implements Time of the action
        /// </summary>
        public System.DateTime StampTime
        {
            [DispId(300002)]
            [Description("Time of the action")]
            get { return m_StampTime; }
        }
        /// <summary>
        /// implements Status of the action
        /// </summary>
        public int StampStatus
        {
            [DispId(300003)]
            [Description("Status of the action")]
            get { return m_StampStatus; }
        }
        /// <summary>
        /// implements reason of generating the history item
        /// </summary>
        public EReasonType StampReason
        {
            // The reason is the status number seen as an enum; for example, a status of 2 becomes
            // the EReasonType member whose value is 2.
            [DispId(300004)]
            [Description("reason of generating the history item")]
            get { return (EReasonType)m_StampStatus; }
        }
        #endregion
    }
}
