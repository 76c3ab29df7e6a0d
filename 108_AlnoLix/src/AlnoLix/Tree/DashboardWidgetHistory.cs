/*
 * A history entry for one version of a dashboard widget. RefreshMember copies eight columns from a
 * DataRow into private fields, converting key columns with DWConvertion.ToGuid and casting the two
 * text columns. Every public getter calls GetMembers first while Loaded is false, so the row is
 * fetched on the first read of any value.
 */
using System;
using System.Data;
using System.Data.Common;

using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Xml;


namespace AlnoLix.Tree
{
    // *******
    // HISTORY
    // *******
    public class DashboardWidgetHistory : HistoryBase
    {
        private System.Guid m_ID = System.Guid.Empty;
        private System.Guid m_IDDashboard = System.Guid.Empty;
        /// <summary>
        /// Null until the row has been read.
        /// </summary>
        private string m_WidgetType = null;

        /// <summary>
        /// Stays Guid.Empty when the caption column is DBNull.
        /// </summary>
        private System.Guid m_IDCaptionProjectSharedString = System.Guid.Empty;
        private System.Guid m_IDProjectContentConnection = System.Guid.Empty;
        private string m_XMLConfiguration = null;
        private System.Guid m_IDXMLConfigurationDefinition = System.Guid.Empty;
        private System.Guid m_IDDescProjectSharedString = System.Guid.Empty;

        internal DashboardWidgetHistory(DataObjectBase Parent)
            : base(Parent)
        {
            // Initializing members
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDDashboard = DWConvertion.ToGuid(dr["IDDashboard"]);
            // A direct cast, so a DBNull WidgetType throws InvalidCastException.
            m_WidgetType = (string)dr["WidgetType"];
            
            // The caption, configuration-definition and description keys may be DBNull; each maps
            // to Guid.Empty, so they read back as empty keys.
            if (!(dr["IDCaptionProjectSharedString"] is DBNull))
            	m_IDCaptionProjectSharedString = DWConvertion.ToGuid(dr["IDCaptionProjectSharedString"]);
            else
            	m_IDCaptionProjectSharedString = System.Guid.Empty;

            // Converted without a DBNull check, like the ID and dashboard keys.
            m_IDProjectContentConnection = DWConvertion.ToGuid(dr["IDProjectContentConnection"]);
            // Same direct cast as WidgetType, so DBNull throws here too.
            m_XMLConfiguration = (string)dr["XMLConfiguration"];
            
            if (!(dr["IDXMLConfigurationDefinition"] is DBNull))
            	m_IDXMLConfigurationDefinition = DWConvertion.ToGuid(dr["IDXMLConfigurationDefinition"]);
            else
            	m_IDXMLConfigurationDefinition = System.Guid.Empty;

            if (!(dr["IDDescProjectSharedString"] is DBNull))
            	m_IDDescProjectSharedString = DWConvertion.ToGuid(dr["IDDescProjectSharedString"]);
            else
            	m_IDDescProjectSharedString = System.Guid.Empty;
        }

        public System.Guid ID
        {
            get
            {
                // Each getter repeats this check, so whichever property is read first triggers the
                // load for all fields.
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }
        public System.Guid IDDashboard
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDDashboard;
            }
        }
        public string WidgetType
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_WidgetType;
            }
        }
        public System.Guid IDCaptionProjectSharedString
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDCaptionProjectSharedString;
            }
        }
        public System.Guid IDProjectContentConnection
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDProjectContentConnection;
            }
        }
        /// <summary>
        /// Returns the configuration text exactly as stored; it is not parsed here.
        /// </summary>
        public string XMLConfiguration
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_XMLConfiguration;
            }
        }
        /// <summary>
        /// Guid.Empty means the column was DBNull.
        /// </summary>
        public System.Guid IDXMLConfigurationDefinition
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDXMLConfigurationDefinition;
            }
        }
        public System.Guid IDDescProjectSharedString
        {
            get
            {
                if (Loaded == false)
                {
                    GetMembers();
                }
                return m_IDDescProjectSharedString;
            }
        }

    }

}
