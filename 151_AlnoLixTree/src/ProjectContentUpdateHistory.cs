/*
 * Holds one update-history record for a project content item, with its version string, update
 * type, time and optional description. RefreshMember copies the record's fields from a DataRow.
 * Each public getter checks base.Loaded and calls GetMembers when it is false, then returns the
 * cached field. There are no setters, so the fields change only through RefreshMember.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;
    using System.Reflection;

    public class ProjectContentUpdateHistory : HistoryBase
    {
        private string m_ContentVersion;
        private string m_Description;
        private Guid m_ID;
        private Guid m_IDProjectContent;
        private int m_UpdateType;
        private System.DateTime m_UpdateTime;


        /// <summary>
        /// Internal, so only code in this assembly can create a record; the parent is handed to
        /// HistoryBase unchanged.
        /// </summary>
        internal ProjectContentUpdateHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// ID and IDProjectContent go through DWConvertion.ToGuid. UpdateTime and ContentVersion
        /// are cast directly, so a DBNull in either column throws InvalidCastException. Description
        /// is the only column whose DBNull becomes null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProjectContent = DWConvertion.ToGuid(dr["IDProjectContent"]);
            this.m_UpdateTime = (System.DateTime) dr["UpdateTime"];
            this.m_ContentVersion = (string) dr["ContentVersion"];
            // Convert.ToInt32 accepts any numeric column type, so a short or decimal value of 3
            // becomes 3.
            this.m_UpdateType = Convert.ToInt32(dr["UpdateType"]);
            if (dr["Description"] is DBNull)
            {
                this.m_Description = null;
            }
            else
            {
                this.m_Description = (string) dr["Description"];
            }
        }

        public string ContentVersion
        {
            get
            {
                // Every getter below uses this same lazy-load check before reading its field.
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ContentVersion;
            }
        }

        public string Description
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_Description;
            }
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDProjectContent
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDProjectContent;
            }
        }

        public int UpdateType
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_UpdateType;
            }
        }

        public System.DateTime UpdateTime
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_UpdateTime;
            }
        }
    }
}
