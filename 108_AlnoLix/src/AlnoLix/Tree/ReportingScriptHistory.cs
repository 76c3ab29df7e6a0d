/*
 * Holds one history snapshot of a reporting script: its reporting link, name, description,
 * language, event and script text. RefreshMember copies those columns from a data row into private
 * fields. Each public getter calls GetMembers while Loaded is false before it returns its field,
 * so reading any property can start a load. Only Description and Script are checked for DBNull,
 * and each becomes a null string.
 */
using System;
using System.Data;
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingScriptHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDReporting;
        private string m_Name;
        private string m_Description;
        private Guid m_IDReportingScriptLanguage;
        private Guid m_IDReportingScriptEvent;
        private string m_Script;

        internal ReportingScriptHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Columns are read by fixed names. If the row lacks any of ID, IDReporting, Name,
        /// Description, IDReportingScriptLanguage, IDReportingScriptEvent or Script, the DataRow
        /// indexer throws.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            //populate every relationship, attribute and linked value
            this.m_ID = (Guid)dr["ID"].ToGuid();
            this.m_IDReporting = (Guid)dr["IDReporting"].ToGuid();
            this.m_Name = (string)(dr["Name"]);
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)(dr["Description"]);
            }
            else
            {
                m_Description = null;
            }
            this.m_IDReportingScriptLanguage = (Guid)dr["IDReportingScriptLanguage"].ToGuid();
            this.m_IDReportingScriptEvent = (Guid)dr["IDReportingScriptEvent"].ToGuid();
            // The script text may be a database null. It is stored as null, so callers test for
            // null rather than DBNull.
            if (!(dr["Script"] is DBNull))
            {
                m_Script = (string)(dr["Script"]);
            }
            else
            {
                m_Script = null;
            }
        }

        #region Public Properties

        #region ID
        public System.Guid ID
        {
            // GetMembers runs only while Loaded is false; otherwise the field is returned as it
            // was last stored by RefreshMember.
            get { if (!Loaded) { GetMembers(); } return this.m_ID; }
        }
        #endregion

        #region IDReporting
        public System.Guid IDReporting
        {
            get { if (!Loaded) { GetMembers(); } return this.m_IDReporting; }
        }
        #endregion

        #region Name
        public System.String Name
        {
            get { if (!Loaded) { GetMembers(); } return this.m_Name; }
        }
        #endregion

        #region Description
        public System.String Description
        {
            get { if (!Loaded) { GetMembers(); } return this.m_Description; }
        }
        #endregion

        #region IDReportingScriptLanguage
        public System.Guid IDReportingScriptLanguage
        {
            get { if (!Loaded) { GetMembers(); } return this.m_IDReportingScriptLanguage; }
        }
        #endregion

        #region IDReportingScriptEvent
        public System.Guid IDReportingScriptEvent
        {
            get { if (!Loaded) { GetMembers(); } return this.m_IDReportingScriptEvent; }
        }
        #endregion

        #region Script
        public System.String Script
        {
            get { if (!Loaded) { GetMembers(); } return this.m_Script; }
        }
        #endregion

        #endregion
    }
}
