/*
 * Holds a read-only record of a reporting book's column values, taken from one DataRow.
 * RefreshMember copies each column into a private field, and every public property only reads
 * those fields. Each getter first calls GetMembers whenever Loaded is false, so values are read
 * only after that load step. Nullable columns become null for text or Guid.Empty for ids, while
 * the other columns are converted directly and must hold a value.
 */
using System;
using AlnoLix;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Tools.Versioning;
using System.Xml.Serialization;
using ZalneZa.Common.Application;
using ZalneZa.Security;


namespace AlnoLix.Tree {
    /// <summary>
    /// No property has a setter, so RefreshMember is the only shown code that changes the fields.
    /// Nothing here saves a value back to a DataRow.
    /// </summary>
    public class ReportingBookHistory : AlnoLix.Tools.Versioning.HistoryBase {
        #region Fields

        /// <summary>
        /// The member is one of the required primary keys belonging to the object
        /// </summary>
        private System.Guid m_ID;

        /// <summary>
        /// The member is one of the required primary keys belonging to the object
        /// </summary>
        private System.Guid m_IDReportingParentBookFolder;

        /// <summary>
        /// Name of the child object
        /// </summary>
        private string m_Name;

        /// <summary>
        /// Comes from a nullable column and holds null when the row has DBNull there.
        /// </summary>
        private string m_Description;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDProjectNameSharedString;

        /// <summary>
        /// .No Information
        /// </summary>
        private double m_ChildOrder;

        /// <summary>
        /// .No Information
        /// </summary>
        private bool m_IsPrintable;

        /// <summary>
        /// .No Information
        /// </summary>
        private bool m_IsSchedulable;

        /// <summary>
        /// .No Information
        /// </summary>
        private int m_EditMode;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_XMLSettings;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDXMLSettingsDefinition;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_XMLToc;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDXMLTocDefinition;

        /// <summary>
        /// .No Information
        /// </summary>
        private string m_XMLPageSettings;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDXMLPageSettingsDefinition;

        /// <summary>
        /// .No Information
        /// </summary>
        private bool m_IsDynamic;

        /// <summary>
        /// .No Information
        /// </summary>
        private int m_ReportLayoutMode;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDReportingBookType;

        /// <summary>
        /// .No Information
        /// </summary>
        private System.Guid m_IDProjectDescSharedString;

        #endregion

        #region Constructors

        /// <summary>
        /// Only passes Parent to HistoryBase. Every field keeps its default (Guid.Empty, null, 0 or
        /// false) until RefreshMember runs.
        /// </summary>
        internal ReportingBookHistory(DataObjectBase Parent) : base( Parent)  {
        }

        #endregion

        /// <summary>
        /// Each column is read by name, so the row's table must contain all of these columns or the
        /// DataRow indexer throws. Fields are assigned in order, so an exception partway leaves the
        /// earlier fields updated and the later ones unchanged.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr["ID"]);

            // No DBNull check here, so the row must carry a parent folder id; the same holds for
            // ID.
            m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr["IDReportingParentBookFolder"]);

            // A direct cast, so a DBNull Name throws InvalidCastException instead of becoming
            // null, unlike Description below.
            m_Name = ((System.String)dr["Name"]);

            // The nullable text columns (Description, XMLSettings, XMLToc, XMLPageSettings) map
            // DBNull to null.
            if(!(dr["Description"] is DBNull)) {m_Description = ((System.String)dr["Description"]);} else {m_Description = null;}

            // The nullable Guid columns map DBNull to Guid.Empty, so Guid.Empty in these fields
            // means the column was empty.
            if(!(dr["IDProjectNameSharedString"] is DBNull)) {m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);} else {m_IDProjectNameSharedString = System.Guid.Empty;}

            m_ChildOrder = System.Convert.ToDouble(dr["ChildOrder"]);

            // There is no DBNull check, so the boolean columns are passed to
            // DWConvertion.ToBoolean as they come.
            m_IsPrintable = DWConvertion.ToBoolean(dr["IsPrintable"]);

            m_IsSchedulable = DWConvertion.ToBoolean(dr["IsSchedulable"]);

            m_EditMode = System.Convert.ToInt32(dr["EditMode"]);

            if(!(dr["XMLSettings"] is DBNull)) {m_XMLSettings = ((System.String)dr["XMLSettings"]);} else {m_XMLSettings = null;}

            if(!(dr["IDXMLSettingsDefinition"] is DBNull)) {m_IDXMLSettingsDefinition = DWConvertion.ToGuid(dr["IDXMLSettingsDefinition"]);} else {m_IDXMLSettingsDefinition = System.Guid.Empty;}

            if(!(dr["XMLToc"] is DBNull)) {m_XMLToc = ((System.String)dr["XMLToc"]);} else {m_XMLToc = null;}

            if(!(dr["IDXMLTocDefinition"] is DBNull)) {m_IDXMLTocDefinition = DWConvertion.ToGuid(dr["IDXMLTocDefinition"]);} else {m_IDXMLTocDefinition = System.Guid.Empty;}

            if(!(dr["XMLPageSettings"] is DBNull)) {m_XMLPageSettings = ((System.String)dr["XMLPageSettings"]);} else {m_XMLPageSettings = null;}

            if(!(dr["IDXMLPageSettingsDefinition"] is DBNull)) {m_IDXMLPageSettingsDefinition = DWConvertion.ToGuid(dr["IDXMLPageSettingsDefinition"]);} else {m_IDXMLPageSettingsDefinition = System.Guid.Empty;}

            m_IsDynamic = DWConvertion.ToBoolean(dr["IsDynamic"]);

            m_ReportLayoutMode = System.Convert.ToInt32(dr["ReportLayoutMode"]);

            // Unlike the other id columns after Name, IDReportingBookType has no DBNull check, so
            // it must hold a value.
            m_IDReportingBookType = DWConvertion.ToGuid(dr["IDReportingBookType"]);

            if(!(dr["IDProjectDescSharedString"] is DBNull)) {m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);} else {m_IDProjectDescSharedString = System.Guid.Empty;}
        }

        #region Public Properties

        /// <summary>
        /// Key member, object identity
        /// </summary>
        public System.Guid ID {
            // Each getter repeats this Loaded check, so the first read of any property can trigger
            // GetMembers, and later reads return the stored field.
            get {
                if(!Loaded) GetMembers();
                return m_ID;
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.ReportingParentBookFolder
        /// </summary>
        public System.Guid IDReportingParentBookFolder {
            get {
                if(!Loaded) GetMembers();
                return m_IDReportingParentBookFolder;
            }
        }

        /// <summary>
        /// Name of the child object
        /// </summary>
        public string Name {
            // Never null once loaded from a row, because RefreshMember casts Name without mapping
            // DBNull.
            get {
                if(!Loaded) GetMembers();
                return m_Name;
            }
        }

        /// <summary>
        /// Returns null when the source column was DBNull.
        /// </summary>
        public string Description {
            get {
                if(!Loaded) GetMembers();
                return m_Description;
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.ProjectNameSharedString
        /// </summary>
        public System.Guid IDProjectNameSharedString {
            // Guid.Empty means no shared string id was stored for the name.
            get {
                if(!Loaded) GetMembers();
                return m_IDProjectNameSharedString;
            }
        }

        /// <summary>
        /// Returned as a double, converted from whatever numeric type the ChildOrder column holds.
        /// </summary>
        public double ChildOrder {
            get {
                if(!Loaded) GetMembers();
                return m_ChildOrder;
            }
        }

        public bool IsPrintable {
            get {
                if(!Loaded) GetMembers();
                return m_IsPrintable;
            }
        }

        public bool IsSchedulable {
            get {
                if(!Loaded) GetMembers();
                return m_IsSchedulable;
            }
        }

        public int EditMode {
            get {
                if(!Loaded) GetMembers();
                return m_EditMode;
            }
        }

        /// <summary>
        /// Null means the XMLSettings column was empty. Its definition id in
        /// IDXMLSettingsDefinition is filled separately and can be Guid.Empty even when the text is
        /// present.
        /// </summary>
        public string XMLSettings {
            get {
                if(!Loaded) GetMembers();
                return m_XMLSettings;
            }
        }

        public System.Guid IDXMLSettingsDefinition {
            get {
                if(!Loaded) GetMembers();
                return m_IDXMLSettingsDefinition;
            }
        }

        public string XMLToc {
            get {
                if(!Loaded) GetMembers();
                return m_XMLToc;
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.XMLDefinition
        /// </summary>
        public System.Guid IDXMLTocDefinition {
            // Guid.Empty when the row had no TOC definition id.
            get {
                if(!Loaded) GetMembers();
                return m_IDXMLTocDefinition;
            }
        }

        public string XMLPageSettings {
            get {
                if(!Loaded) GetMembers();
                return m_XMLPageSettings;
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.XMLDefinition
        /// </summary>
        public System.Guid IDXMLPageSettingsDefinition {
            // Guid.Empty when the row had no page settings definition id.
            get {
                if(!Loaded) GetMembers();
                return m_IDXMLPageSettingsDefinition;
            }
        }

        public bool IsDynamic {
            get {
                if(!Loaded) GetMembers();
                return m_IsDynamic;
            }
        }

        public int ReportLayoutMode {
            get {
                if(!Loaded) GetMembers();
                return m_ReportLayoutMode;
            }
        }

        /// <summary>
        /// Always taken from a non-null column, so a loaded record carries a real book type id.
        /// </summary>
        public System.Guid IDReportingBookType {
            get {
                if(!Loaded) GetMembers();
                return m_IDReportingBookType;
            }
        }

        /// <summary>
        /// FK to AlnoLix.Tree.ProjectDescSharedString
        /// </summary>
        public System.Guid IDProjectDescSharedString {
            // Guid.Empty means the IDProjectDescSharedString column was DBNull.
            get {
                if(!Loaded) GetMembers();
                return m_IDProjectDescSharedString;
            }
        }

        #endregion
    }
}
