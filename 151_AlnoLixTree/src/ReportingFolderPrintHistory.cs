/*
 * Holds one historical version of a record that has an ID, a folder reference, a name, a
 * description and two XML layouts with their definition identifiers, filled from a DataRow by
 * RefreshMember. Optional text columns become null and optional identifiers become Guid.Empty when
 * the column is DBNull. Each getter calls the inherited GetMembers while Loaded is false, then
 * returns the cached field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingFolderPrintHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDReportingFolder;
        private string m_Name;
        private string m_Description;
        private string m_XMLPrintLayout;
        private System.Guid m_IDXMLPrintLayoutDefinition;
        private string m_XMLPageLayout;
        private System.Guid m_IDXMLPageLayoutDefinition;

        /// <summary>
        /// Only the parent goes to the base; the values come later through RefreshMember.
        /// </summary>
        internal ReportingFolderPrintHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        /// <summary>
        /// ID, IDReportingFolder and Name are read without a NULL check, so the row must hold
        /// values there, and a DBNull Name fails the string cast with InvalidCastException. The
        /// five other columns fall back to null or Guid.Empty.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDReportingFolder = DWConvertion.ToGuid(dr["IDReportingFolder"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            // The layout XML is kept as the raw string from the row and is not parsed here.
            if (!(dr["XMLPrintLayout"] is System.DBNull))
            {
                m_XMLPrintLayout = (string)dr["XMLPrintLayout"];
            }
            else
            {
                m_XMLPrintLayout = null;
            }
            if (!(dr["IDXMLPrintLayoutDefinition"] is System.DBNull))
            {
                m_IDXMLPrintLayoutDefinition = DWConvertion.ToGuid(dr["IDXMLPrintLayoutDefinition"]);
            }
            else
            {
                m_IDXMLPrintLayoutDefinition = System.Guid.Empty;
            }
            if (!(dr["XMLPageLayout"] is System.DBNull))
            {
                m_XMLPageLayout = (string)dr["XMLPageLayout"];
            }
            else
            {
                m_XMLPageLayout = null;
            }
            if (!(dr["IDXMLPageLayoutDefinition"] is System.DBNull))
            {
                m_IDXMLPageLayoutDefinition = DWConvertion.ToGuid(dr["IDXMLPageLayoutDefinition"]);
            }
            else
            {
                m_IDXMLPageLayoutDefinition = System.Guid.Empty;
            }
        }
        /// <summary>
        /// Reading any property on an unloaded entry first calls the inherited GetMembers.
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
        public System.Guid IDReportingFolder
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDReportingFolder;
            }
        }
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
        /// <summary>
        /// Null when the column was DBNull.
        /// </summary>
        public string XMLPrintLayout
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_XMLPrintLayout;
            }
        }
        public System.Guid IDXMLPrintLayoutDefinition
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDXMLPrintLayoutDefinition;
            }
        }
        public string XMLPageLayout
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_XMLPageLayout;
            }
        }
        /// <summary>
        /// Guid.Empty stands for a NULL column, so it cannot be told apart from a stored empty
        /// Guid.
        /// </summary>
        public System.Guid IDXMLPageLayoutDefinition
        {
            get
            {
                if (!(this.Loaded)) {
                    this.GetMembers();
                }
                return m_IDXMLPageLayoutDefinition;
            }
        }
    }
}
