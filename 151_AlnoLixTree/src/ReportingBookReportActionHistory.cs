using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
    /// <summary>
    /// <para xml:lang="it">Storico dell'azione sul report, del report nel book</para>
    /// </summary>
    public class ReportingBookReportActionHistory : HistoryBase
    {
        #region privatedata
        private System.Guid m_ID;
        private System.Guid m_IDReportingBook;
        private System.Guid m_IDReportingReport;
        /// <summary>
        /// XMLAction stays null when the column is DBNull.
        /// </summary>
        private string m_XMLAction = null;
        private System.Guid m_IDXMLActionDefinition;
        #endregion

        #region constructors
        internal ReportingBookReportActionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion

        #region specific
        internal override void RefreshMember(DataRow dr)
        {
            // Here ToGuid receives the raw column value, not its string form.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingBook = DWConvertion.ToGuid(dr["IDReportingBook"]);
            m_IDReportingReport = DWConvertion.ToGuid(dr["IDReportingReport"]);
            if (dr["XMLAction"] is DBNull)
                m_XMLAction = null;
            else
                m_XMLAction = (string)dr["XMLAction"];
            // A missing action definition is stored as Guid.Empty, so callers cannot tell a null
            // column from an empty GUID.
            if (dr["IDXMLActionDefinition"] is DBNull)
                m_IDXMLActionDefinition = System.Guid.Empty;
            else
                m_IDXMLActionDefinition = DWConvertion.ToGuid(dr["IDXMLActionDefinition"]);
        }
        #endregion
        #region publics
        #region parameters
        /// <summary>
        /// <para xml:lang="it">Identificativo dell'oggetto.</para>
        /// </summary>
        public System.Guid ID
        {
            get
            {
                // Every getter loads all members on first access, so reading any one property
                // fills the others too.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }

        /// <summary>
        /// <para xml:lang="it">Riferimento al book contenitore.<br />
        /// Riferimento al book contenitore.</para>
        /// <para xml:lang="en">Reference to the container book.<br />
        /// Reference to the container book.</para>
        /// </summary>
        public System.Guid IDReportingBook
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDReportingBook;
            }
        }

        /// <summary>
        /// <para xml:lang="it">Riferimento al report.<br />
        /// Riferimento al report.</para>
        /// <para xml:lang="en">Reference to the report.<br />
        /// Reference to the report.</para>
        /// </summary>
        public System.Guid IDReportingReport
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDReportingReport;
            }
        }

        /// <summary>
        /// <para xml:lang="it">Configurazione dell'azione.<br />
        /// Questo campo a seconda del tipo di azione rappresentata contiene le informazioni necessarie per eseguire l'auzione stessa.</para>
        /// <para xml:lang="en">Configurazione dell'azione.<br />
        /// Questo campo a seconda del tipo di azione rappresentata contiene le informazioni necessarie per eseguire l'auzione stessa.</para>
        /// </summary>
        public string XMLAction
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_XMLAction;
            }
        }

        /// <summary>
        /// <para xml:lang="it">Riferimento alla definizione dell'azione.<br />
        /// Riferimento alla definizione dell'azione.</para>
        /// <para xml:lang="en">Reference to the action definition.<br />
        /// Reference to the action definition.</para>
        /// </summary>
        public System.Guid IDXMLActionDefinition
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDXMLActionDefinition;
            }
        }

        #endregion
        #endregion
    }
}
