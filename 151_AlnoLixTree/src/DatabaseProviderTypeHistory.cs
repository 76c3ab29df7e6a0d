/*
 * Holds one history record's ID, project ID, provider ID, name, caption and description as
 * read-only values. RefreshMember copies them out of a DataRow. Each property getter calls
 * GetMembers first while Loaded is false and then returns its stored field, so outside code reads
 * the fields only through these getters.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    //DataObject DatabaseProviderTypeHistory
    public class DatabaseProviderTypeHistory : HistoryBase
    {
        //key: ID
        private Guid m_ID;
        //member: IDProject
        private Guid m_IDProject;
        //member: IDDatabaseProvider
        private Guid m_IDDatabaseProvider;
        //member: Name
        private string m_Name;
        //member: Caption
        private string m_Caption;
        //member: Description
        private string m_Description;

        internal DatabaseProviderTypeHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Name and Caption are cast directly, so a DBNull in either column throws an
        /// InvalidCastException; only Description is checked for DBNull before it is cast.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            this.m_IDDatabaseProvider = DWConvertion.ToGuid(dr["IDDatabaseProvider"]);
            this.m_Name = (string)dr["Name"];
            this.m_Caption = (string)dr["Caption"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                // A DBNull description becomes null rather than an empty string, so callers must
                // test Description for null.
                this.m_Description = null;
            }
        }

        /// <summary>
        /// Every getter below follows the same pattern: until Loaded is true, each read calls
        /// GetMembers again before returning the field.
        /// </summary>
        public Guid ID
        {
            get
            {
                if ((!(Loaded)))
                {
                    GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDProject
        {
            get
            {
                if ((!(Loaded)))
                {
                    GetMembers();
                }
                return this.m_IDProject;
            }
        }

        public Guid IDDatabaseProvider
        {
            get
            {
                if ((!(Loaded)))
                {
                    GetMembers();
                }
                return this.m_IDDatabaseProvider;
            }
        }

        public string Name
        {
            get
            {
                if ((!(Loaded)))
                {
                    GetMembers();
                }
                return this.m_Name;
            }
        }

        public string Caption
        {
            get
            {
                if ((!(Loaded)))
                {
                    GetMembers();
                }
                return this.m_Caption;
            }
        }

        /// <summary>
        /// Description is the only member that can come back null after a row has been read.
        /// </summary>
        public string Description
        {
            get
            {
                if ((!(Loaded)))
                {
                    GetMembers();
                }
                return this.m_Description;
            }
        }
    }
}
