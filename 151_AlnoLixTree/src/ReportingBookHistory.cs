/*
 * Holds one historical snapshot of a reporting book as read-only fields that are filled from a
 * DataRow and exposed through getters. RefreshMember copies each column of the row into a private
 * field, turning database nulls into null strings or Guid.Empty. Each property getter first calls
 * GetMembers while the inherited Loaded flag is false, then returns its field. The load state
 * therefore sits with HistoryBase, while the values are written here. No setters exist, so the
 * values change only through RefreshMember.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingBookHistory : HistoryBase
    {
        private Guid m_ID;

        private Guid m_IDReportingParentBookFolder;

        private string m_Name;

        private string m_Description;

        private Guid m_IDProjectNameSharedString;

        private double m_ChildOrder;

        private bool m_IsPrintable;

        private bool m_IsSchedulable;

        /// <summary>
        /// EditMode and ReportLayoutMode are kept as the raw integers from Convert.ToInt32; nothing
        /// here maps them to named values.
        /// </summary>
        private int m_EditMode;

        private string m_XMLSettings;

        private Guid m_IDXMLSettingsDefinition;

        private string m_XMLToc;

        private Guid m_IDXMLTocDefinition;

        private string m_XMLPageSettings;

        private Guid m_IDXMLPageSettingsDefinition;

        private bool m_IsDynamic;

        private int m_ReportLayoutMode;

        private Guid m_IDReportingBookType;

        private Guid m_IDProjectDescSharedString;

        /// <summary>
        /// The Parent goes straight to HistoryBase; this class keeps no reference of its own to it.
        /// </summary>
        internal ReportingBookHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// Reads every column by name, so the row must carry all nineteen columns that match the
        /// nineteen fields; a missing column makes the DataRow indexer throw.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr["IDReportingParentBookFolder"]);
            m_Name = ((string)(dr["Name"]));
            // Optional text columns map DBNull to null rather than to an empty string, so callers
            // test for null to see a missing value.
            if ((!(dr["Description"] is System.DBNull)))
            {
                m_Description = ((string)(dr["Description"]));
            }
            else
            {
                m_Description = null;
            }

            // Optional Guid columns map DBNull to Guid.Empty because a Guid field cannot hold
            // null; callers compare with Guid.Empty to detect a missing link.
            if ((!(dr["IDProjectNameSharedString"] is System.DBNull)))
            {
                m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
            }
            else
            {
                m_IDProjectNameSharedString = System.Guid.Empty;
            }

            m_ChildOrder = Convert.ToDouble(dr["ChildOrder"]);
            m_IsPrintable = DWConvertion.ToBoolean(dr["IsPrintable"]);
            m_IsSchedulable = DWConvertion.ToBoolean(dr["IsSchedulable"]);
            m_EditMode = Convert.ToInt32(dr["EditMode"]);
            // Settings, table of contents and page settings each come as a text column paired with
            // a definition Guid. The text and its Guid are null-checked separately, so one can be
            // present without the other.
            if ((!(dr["XMLSettings"] is System.DBNull)))
            {
                m_XMLSettings = ((string)(dr["XMLSettings"]));
            }
            else
            {
                m_XMLSettings = null;
            }

            if ((!(dr["IDXMLSettingsDefinition"] is System.DBNull)))
            {
                m_IDXMLSettingsDefinition = DWConvertion.ToGuid(dr["IDXMLSettingsDefinition"]);
            }
            else
            {
                m_IDXMLSettingsDefinition = System.Guid.Empty;
            }

            if ((!(dr["XMLToc"] is System.DBNull)))
            {
                m_XMLToc = ((string)(dr["XMLToc"]));
            }
            else
            {
                m_XMLToc = null;
            }

            if ((!(dr["IDXMLTocDefinition"] is System.DBNull)))
            {
                m_IDXMLTocDefinition = DWConvertion.ToGuid(dr["IDXMLTocDefinition"]);
            }
            else
            {
                m_IDXMLTocDefinition = System.Guid.Empty;
            }

            if ((!(dr["XMLPageSettings"] is System.DBNull)))
            {
                m_XMLPageSettings = ((string)(dr["XMLPageSettings"]));
            }
            else
            {
                m_XMLPageSettings = null;
            }

            if ((!(dr["IDXMLPageSettingsDefinition"] is System.DBNull)))
            {
                m_IDXMLPageSettingsDefinition = DWConvertion.ToGuid(dr["IDXMLPageSettingsDefinition"]);
            }
            else
            {
                m_IDXMLPageSettingsDefinition = System.Guid.Empty;
            }

            m_IsDynamic = DWConvertion.ToBoolean(dr["IsDynamic"]);
            m_ReportLayoutMode = Convert.ToInt32(dr["ReportLayoutMode"]);
            m_IDReportingBookType = DWConvertion.ToGuid(dr["IDReportingBookType"]);
            // The last optional column follows the same DBNull-to-Guid.Empty rule as
            // IDProjectNameSharedString above.
            if ((!(dr["IDProjectDescSharedString"] is System.DBNull)))
            {
                m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);
            }
            else
            {
                m_IDProjectDescSharedString = System.Guid.Empty;
            }
        }

        /// <summary>
        /// Like every getter below, this calls GetMembers on access while Loaded is false; once
        /// Loaded is true, the stored field is returned directly.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_ID;
            }
        }

        public Guid IDReportingParentBookFolder
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDReportingParentBookFolder;
            }
        }

        public string Name
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_Name;
            }
        }

        /// <summary>
        /// Null here means the row held DBNull for Description.
        /// </summary>
        public string Description
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_Description;
            }
        }

        public Guid IDProjectNameSharedString
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDProjectNameSharedString;
            }
        }

        public double ChildOrder
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_ChildOrder;
            }
        }

        public bool IsPrintable
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IsPrintable;
            }
        }

        public bool IsSchedulable
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IsSchedulable;
            }
        }

        public int EditMode
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_EditMode;
            }
        }

        /// <summary>
        /// Returns null when XMLSettings was DBNull in the row last passed to RefreshMember.
        /// </summary>
        public string XMLSettings
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_XMLSettings;
            }
        }

        public Guid IDXMLSettingsDefinition
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDXMLSettingsDefinition;
            }
        }

        public string XMLToc
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_XMLToc;
            }
        }

        public Guid IDXMLTocDefinition
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDXMLTocDefinition;
            }
        }

        public string XMLPageSettings
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_XMLPageSettings;
            }
        }

        public Guid IDXMLPageSettingsDefinition
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDXMLPageSettingsDefinition;
            }
        }

        public bool IsDynamic
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IsDynamic;
            }
        }

        public int ReportLayoutMode
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_ReportLayoutMode;
            }
        }

        public Guid IDReportingBookType
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDReportingBookType;
            }
        }

        /// <summary>
        /// Returns Guid.Empty when the column was DBNull.
        /// </summary>
        public Guid IDProjectDescSharedString
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDProjectDescSharedString;
            }
        }
    }
}
