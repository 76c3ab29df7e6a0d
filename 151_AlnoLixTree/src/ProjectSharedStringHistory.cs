/*
 * Holds one saved snapshot of a project shared string, whose values RefreshMember copies out of a
 * data row. Every public property calls the base class's GetMembers while Loaded is false and then
 * returns its field, so reading any property may trigger that load first.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ProjectSharedStringHistory : AlnoLix.Tree.HistoryBase
    {
        private Guid m_ID;

        private Guid m_IDProject;

        private string m_Name;

        private string m_Description;

        private Guid m_IDCreatorLanguage;

        private Guid m_IDProjectSharedStringType;

        /// <summary>
        /// Only the parent is passed on; no field is set until RefreshMember runs.
        /// </summary>
        internal ProjectSharedStringHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        #region Internals

        /// <summary>
        /// Column names are fixed. The four Guid columns go through DWConvertion.ToGuid, and Name
        /// is cast directly, so a DBNull Name throws InvalidCastException; only Description maps
        /// DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            this.m_IDCreatorLanguage = DWConvertion.ToGuid(dr["IDCreatorLanguage"]);
            this.m_IDProjectSharedStringType = DWConvertion.ToGuid(dr["IDProjectSharedStringType"]);
        }

        #endregion Internals

        #region Public properties and Methods

        #region Public Properties

        /// <summary>
        /// Same lazy-load check as the other five properties; there are no setters, so a history
        /// entry is read-only through this class.
        /// </summary>
        public Guid ID
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_ID;
            }
        }

        public Guid IDProject
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDProject;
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

        public string Description
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_Description;
            }
        }

        public Guid IDCreatorLanguage
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDCreatorLanguage;
            }
        }

        public Guid IDProjectSharedStringType
        {
            get
            {
                if (!Loaded) GetMembers();
                return m_IDProjectSharedStringType;
            }
        }

        #endregion Public Properties

        #endregion Public properties and Methods
    }
}
