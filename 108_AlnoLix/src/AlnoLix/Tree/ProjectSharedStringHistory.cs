/*
 * Holds one read-only history record of a project shared string: its ID, project, name, optional
 * description, creator language and shared string type. RefreshMember copies those values from a
 * DataRow. Every getter calls GetMembers while Loaded is false, so the fields are populated on the
 * first read.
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
	public class ProjectSharedStringHistory : HistoryBase
	{
        private System.Guid m_ID;
        private System.Guid m_IDProject;
        private string m_Name;
        private string m_Description;
        private System.Guid m_IDCreatorLanguage;
        private System.Guid m_IDProjectSharedStringType;

        /// <summary>
        /// Konstruktor
        /// </summary>
		internal ProjectSharedStringHistory (DataObjectBase Parent) : base (Parent)
		{
		}

        /// <summary>
        /// Name is cast straight to string, so its column must not be null, while a DBNull
        /// Description becomes null. The GUID columns go through DWConvertion.ToGuid with no DBNull
        /// check here.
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
            this.m_IDCreatorLanguage = DWConvertion.ToGuid(dr["IDCreatorLanguage"]);
            this.m_IDProjectSharedStringType = DWConvertion.ToGuid(dr["IDProjectSharedStringType"]);
        }

        /// <summary>
        /// All the getters follow one pattern: load through GetMembers while Loaded is false, then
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

        /// <summary>
        /// Null when the row had no description.
        /// </summary>
        public string Description
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_Description;
            }
        }
        
        public System.Guid IDCreatorLanguage
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDCreatorLanguage;
            }
        }
        
        public System.Guid IDProjectSharedStringType
        {
            get
            {
                if (!this.Loaded)
                    this.GetMembers();
                return this.m_IDProjectSharedStringType;
            }
        }

    }
}
