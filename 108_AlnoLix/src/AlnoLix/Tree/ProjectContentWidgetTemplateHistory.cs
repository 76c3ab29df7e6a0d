/*
 * Holds one read-only history row for a project content widget template. RefreshMember copies the
 * row's columns into private fields. Every getter first calls GetMembers when Loaded is false, so
 * the values are fetched on the first property read. No setters exist, so the values change only
 * through RefreshMember.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectContentWidgetTemplateHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectContentConnection;
        private String m_WidgetType;
        private Guid m_IDCaptionProjectSharedString;
        private Guid m_IDDescProjectSharedString;
        private String m_Properties;
        private String m_XMLConfiguration;
        private Guid m_IDXMLConfigurationDefinition;

        /// <summary>
        /// Hands the owning data object to the history base.
        /// </summary>
        internal ProjectContentWidgetTemplateHistory(DataObjectBase Parent) : base(Parent) { }

        /// <summary>
        /// Only the caption string, description string and XML configuration definition ids are
        /// treated as nullable, and each becomes Guid.Empty on DBNull. WidgetType, Properties and
        /// XMLConfiguration are cast straight to String, so a DBNull in any of them throws
        /// InvalidCastException.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectContentConnection = DWConvertion.ToGuid(dr["IDProjectContentConnection"]);
            m_WidgetType = (String)dr["WidgetType"];
            if (!(dr["IDCaptionProjectSharedString"] is System.DBNull))
            {
                m_IDCaptionProjectSharedString = DWConvertion.ToGuid(dr["IDCaptionProjectSharedString"]);
            }
            else
            {
                m_IDCaptionProjectSharedString = Guid.Empty;
            }
            if (!(dr["IDDescProjectSharedString"] is System.DBNull))
            {
                m_IDDescProjectSharedString = DWConvertion.ToGuid(dr["IDDescProjectSharedString"]);
            }
            else
            {
                m_IDDescProjectSharedString = Guid.Empty;
            }
            m_Properties = (String)dr["Properties"];
            m_XMLConfiguration = (String)dr["XMLConfiguration"];
            if (!(dr["IDXMLConfigurationDefinition"] is System.DBNull))
            {
                m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr["IDXMLConfigurationDefinition"]);
            }
            else
            {
                m_IDXMLConfigurationDefinition = Guid.Empty;
            }
        }
        public Guid ID
        {
            get
            {
                // Each getter checks Loaded itself, so whichever property is read first triggers
                // the single load.
                if (!Loaded) { GetMembers(); }
                return m_ID;
            }
        }
        public Guid IDProjectContentConnection
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_IDProjectContentConnection;
            }
        }
        public String WidgetType
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_WidgetType;
            }
        }
        public Guid IDCaptionProjectSharedString
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_IDCaptionProjectSharedString;
            }
        }
        public Guid IDDescProjectSharedString
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_IDDescProjectSharedString;
            }
        }
        public String Properties
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_Properties;
            }
        }
        public String XMLConfiguration
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_XMLConfiguration;
            }
        }
        public Guid IDXMLConfigurationDefinition
        {
            get
            {
                if (!Loaded) { GetMembers(); }
                return m_IDXMLConfigurationDefinition;
            }
        }
    }
}
