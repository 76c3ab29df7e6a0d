/*
 * Holds one stored version of a reporting record, with its fields filled from a DataRow by
 * RefreshMember. Each public getter checks the base's Loaded flag and calls GetMembers while it is
 * false, so reading any property is enough to load the values. Properties builds a
 * PropertiesHistory for the same parent and stamp version as this record.
 */
using System;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
    public class ReportingHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private string m_SettingXML;
        private Guid m_IDXMLDefinition;
        private Guid m_Type;
        private int m_UpgradeVersion;

        /// <summary>
        /// Only code inside the assembly can construct this; the parent goes straight to
        /// HistoryBase.
        /// </summary>
        internal ReportingHistory(DataObjectBase Parent) : base(Parent) { }
        /// <summary>
        /// Returns a new PropertiesHistory on every read, initialised with this history's parent
        /// and StampVersion, so the properties it exposes are tied to the same version as this
        /// record.
        /// </summary>
        public PropertiesHistory Properties
        {
            get
            {
                PropertiesHistory obj = new PropertiesHistory(Root());
                obj.Init(this.Parent(), this.StampVersion);
                return obj;
            }
        }

        /// <summary>
        /// Columns that may hold DBNull are mapped to defaults: Description and SettingXML become
        /// null, and IDXMLDefinition becomes Guid.Empty. ID, IDProject, Name, Type and
        /// UpgradeVersion are read with no DBNull check, so the row must carry values for them.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_Name = (string)dr["Name"];

            if ((dr["Description"] is System.DBNull == false))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;

            if ((dr["SettingXML"] is System.DBNull == false))
                m_SettingXML = (string)dr["SettingXML"];
            else
                m_SettingXML = null;

            if ((dr["IDXMLDefinition"] is System.DBNull == false))
                m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            else
                m_IDXMLDefinition = System.Guid.Empty;

            m_Type = DWConvertion.ToGuid(dr["Type"]);
            // Convert.ToInt32 accepts any numeric column type, so a stored decimal 3 becomes the
            // int 3.
            m_UpgradeVersion = System.Convert.ToInt32(dr["UpgradeVersion"]);
        }
        public Guid ID
        {
            get
            {
                // Every getter below uses the same guard: the first read triggers GetMembers, and
                // later reads skip it once Loaded is true.
                if (Loaded == false)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDProject
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDProject;
            }
        }
        public string Name
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_Description;
            }
        }        
        public string SettingXML
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_SettingXML;
            }
        }
        public Guid IDXMLDefinition
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_IDXMLDefinition;
            }
        }
        public Guid Type
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_Type;
            }
        }
        public int UpgradeVersion
        {
            get
            {
                if (Loaded == false)
                    GetMembers();
                return m_UpgradeVersion;
            }
        }
    }
}
