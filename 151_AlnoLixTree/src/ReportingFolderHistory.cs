/*
 * Holds one historical version of a reporting folder's column values, which RefreshMember reads
 * from a DataRow into private fields. Columns that may be NULL are checked first: NULL identifiers
 * are stored as Guid.Empty and NULL text as null, so callers cannot tell a NULL identifier from a
 * stored empty Guid. Every public getter first calls the inherited GetMembers while Loaded is
 * false and then returns its field, so the first read of any value triggers loading. Properties
 * builds a separate PropertiesHistory bound to the same parent and StampVersion.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingFolderHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDReportingParentFolder;
        private string m_Name;
        private System.Guid m_IDProjectLanguage;
        private string m_Description;
        private System.Guid m_IDProjectNameSharedString;
        private System.Guid m_IDReporting;
        private double m_ChildOrder;
        private System.Guid m_IDReportingPOVAreaBackground;
        private bool m_IsAdhoc;
        private bool m_IsListDependent;
        private bool m_IsPrivate;
        private bool m_IsTemplate;
        private System.Guid m_IDReportingFolderType;
        private System.Guid m_IDProjectContent;
        private int m_ProjectContentState;
        private System.Guid m_IDProjectDescSharedString;

        /// <summary>
        /// Only the parent goes to the base; the field values arrive later through RefreshMember.
        /// </summary>
        internal ReportingFolderHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// A new PropertiesHistory is created and initialised on every read, so two reads give two
        /// separate objects. Keep the result rather than reading the property again in a loop.
        /// </summary>
        public PropertiesHistory Properties
        {
            get
            {
                PropertiesHistory res = new PropertiesHistory(this.Root());
                res.Init(this.Parent(), this.StampVersion);
                return res;
            }
        }


        /// <summary>
        /// Fills every field from one row. ID, IDProjectLanguage, ChildOrder, the four flags,
        /// IDReportingFolderType and ProjectContentState are read without a NULL check, so the row
        /// must carry values there. The other columns map DBNull to Guid.Empty or null; for
        /// example, a DBNull IDReporting leaves m_IDReporting as Guid.Empty.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            if (!(dr["IDReportingParentFolder"] is System.DBNull))
            {
                m_IDReportingParentFolder = DWConvertion.ToGuid(dr["IDReportingParentFolder"]);
            }
            else
            {
                m_IDReportingParentFolder = System.Guid.Empty;
            }
            if (!(dr["Name"] is System.DBNull))
            {
                // The cast needs a string when the column is not NULL; any other type throws
                // InvalidCastException.
                m_Name = (string)dr["Name"];
            }
            else
            {
                m_Name = null;
            }
            m_IDProjectLanguage = DWConvertion.ToGuid(dr["IDProjectLanguage"]);
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["IDProjectNameSharedString"] is System.DBNull))
            {
                m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
            }
            else
            {
                m_IDProjectNameSharedString = System.Guid.Empty;
            }
            if (!(dr["IDReporting"] is System.DBNull))
            {
                m_IDReporting = DWConvertion.ToGuid(dr["IDReporting"]);
            }
            else
            {
                m_IDReporting = System.Guid.Empty;
            }
            m_ChildOrder = System.Convert.ToDouble(dr["ChildOrder"]);
            if (!(dr["IDReportingPOVAreaBackground"] is System.DBNull))
            {
                m_IDReportingPOVAreaBackground = DWConvertion.ToGuid(dr["IDReportingPOVAreaBackground"]);
            }
            else
            {
                m_IDReportingPOVAreaBackground = System.Guid.Empty;
            }
            m_IsAdhoc = DWConvertion.ToBoolean(dr["IsAdhoc"]);
            m_IsListDependent = DWConvertion.ToBoolean(dr["IsListDependent"]);
            m_IsPrivate = DWConvertion.ToBoolean(dr["IsPrivate"]);
            m_IsTemplate = DWConvertion.ToBoolean(dr["IsTemplate"]);
            m_IDReportingFolderType = DWConvertion.ToGuid(dr["IDReportingFolderType"]);
            if (!(dr["IDProjectContent"] is System.DBNull))
            {
                m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
            }
            else
            {
                m_IDProjectContent = System.Guid.Empty;
            }
            // For a double value, Convert.ToInt32 rounds half to even, so 2.5 gives 2 and 3.5
            // gives 4.
            m_ProjectContentState = System.Convert.ToInt32(dr["ProjectContentState"]);
            if (!(dr["IDProjectDescSharedString"] is System.DBNull))
            {
                m_IDProjectDescSharedString = DWConvertion.ToGuid(dr["IDProjectDescSharedString"]);
            }
            else
            {
                m_IDProjectDescSharedString = System.Guid.Empty;
            }
        }

        /// <summary>
        /// Reading ID on an unloaded entry triggers the inherited load; the same check guards each
        /// getter below.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_ID;
            }
        }

        public System.Guid IDReportingParentFolder
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDReportingParentFolder;
            }
        }

        /// <summary>
        /// Null when the Name column was NULL.
        /// </summary>
        public string Name
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_Name;
            }
        }

        public System.Guid IDProjectLanguage
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDProjectLanguage;
            }
        }

        public string Description
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_Description;
            }
        }

        public System.Guid IDProjectNameSharedString
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDProjectNameSharedString;
            }
        }

        public System.Guid IDReporting
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDReporting;
            }
        }

        public double ChildOrder
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_ChildOrder;
            }
        }

        public System.Guid IDReportingPOVAreaBackground
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDReportingPOVAreaBackground;
            }
        }

        public bool IsAdhoc
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IsAdhoc;
            }
        }

        public bool IsListDependent
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IsListDependent;
            }
        }

        public bool IsPrivate
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IsPrivate;
            }
        }

        public bool IsTemplate
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IsTemplate;
            }
        }

        public System.Guid IDReportingFolderType
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDReportingFolderType;
            }
        }

        public System.Guid IDProjectContent
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDProjectContent;
            }
        }

        /// <summary>
        /// The integer produced by Convert.ToInt32 during RefreshMember.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_ProjectContentState;
            }
        }

        /// <summary>
        /// Guid.Empty when the column was NULL, as for the other optional identifiers.
        /// </summary>
        public System.Guid IDProjectDescSharedString
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDProjectDescSharedString;
            }
        }
    }
}
