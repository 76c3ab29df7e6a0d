/*
 * Holds one read-only history record of a project string hierarchy. It stores the name,
 * description, XML text, the linked XML definition and project content IDs, and a content state
 * number. RefreshMember copies these from a DataRow, and each getter calls GetMembers while Loaded
 * is false, so the values are fetched on first access.
 */
using System;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Environment;

namespace AlnoLix.Tree
{
	public class ProjectStringHierarchyHistory : HistoryBase
	{
        private System.Guid m_ID;
        private System.Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private string m_XML;
        private System.Guid m_IDXMLDefinition;
        private System.Guid m_IDProjectContent;
        private int m_ProjectContentState;

        /// <summary>
        /// Konstruktor
        /// </summary>
		internal ProjectStringHierarchyHistory (DataObjectBase Parent) : base (Parent)
		{
		}

        /// <summary>
        /// Name is cast directly and ProjectContentState goes through Convert.ToInt32, so both
        /// columns must be non-null. Description and XML turn DBNull into null. The two optional
        /// GUID columns turn DBNull into Guid.Empty, which is how an absent link appears to
        /// callers.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
                this.m_Description = (string)dr["Description"];
            else
                this.m_Description = null;
            if (!(dr["XML"] is System.DBNull))
                this.m_XML = (string)dr["XML"];
            else
                this.m_XML = null;
            if (!(dr["IDXMLDefinition"] is System.DBNull))
                this.m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            else
                this.m_IDXMLDefinition = Guid.Empty;
            if (!(dr["IDProjectContent"] is System.DBNull))
                this.m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
            else
                this.m_IDProjectContent = Guid.Empty;
            this.m_ProjectContentState = Convert.ToInt32(dr["ProjectContentState"]);
        }

        /// <summary>
        /// Every getter here follows one rule: trigger GetMembers while Loaded is false, then
        /// return the stored field.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_ID;
            }
        }

        public System.Guid IDProject
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDProject;
            }
        }
        
        public string Name
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_Description;
            }
        }
        
        /// <summary>
        /// Null when the row's XML column was DBNull.
        /// </summary>
        public string XML
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_XML;
            }
        }
        
        public System.Guid IDXMLDefinition
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDXMLDefinition;
            }
        }
        
        public System.Guid IDProjectContent
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDProjectContent;
            }
        }
        
        /// <summary>
        /// The integer state code is returned exactly as stored, with no mapping applied.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_ProjectContentState;
            }
        }

    }
}
