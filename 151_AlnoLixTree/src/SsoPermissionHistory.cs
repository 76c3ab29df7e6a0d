//
// This is a generated class, please do not change it manualy
//
//
using System;
using System.ComponentModel;
using System.Data;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Representation of database history record 
    /// <p />
    /// This is a generated class, please do not change it manualy
    /// </summary>
    public class SsoPermissionHistory : HistoryBase
    {
        /// <summary>
        /// These fields hold one history row's values. RefreshMember fills them, and the read-only
        /// properties below return them.
        /// </summary>
        private Guid m_ID;
        private string m_Name;
        private string m_Description;
        private string m_XMLDefinition;
        private Guid m_IDXMLDefinition;
        internal SsoPermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        /// <summary>
        /// refresh a member from a datarecord<p />
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // ID goes through DWConvertion.ToGuid. Name is read with a direct string cast, so its
            // column must hold a string, not DBNull.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_Name = (string)dr["Name"];
            // Description, XMLDefinition and IDXMLDefinition are checked for DBNull before
            // conversion, so a missing value becomes null or Guid.Empty instead of reaching a
            // cast.
            if (!(dr["Description"] is System.DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            // XMLDefinition follows the same rule as Description: DBNull becomes null, and any
            // other value is cast to string.
            if (!(dr["XMLDefinition"] is System.DBNull))
            {
                this.m_XMLDefinition = (string)dr["XMLDefinition"];
            }
            else
            {
                this.m_XMLDefinition = null;
            }
            // Guid is a value type and cannot be null, so a DBNull link is stored as Guid.Empty.
            if (!(dr["IDXMLDefinition"] is System.DBNull))
            {
                this.m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            }
            else
            {
                this.m_IDXMLDefinition = Guid.Empty;
            }
        }

        /// <summary>
        /// ID in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("ID in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public Guid ID
        {
            get
            {
                // Every getter calls GetMembers while Loaded is false, so the first read of any
                // property triggers the load and later reads return the stored field.
                if (!Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        /// <summary>
        /// Name in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("Name in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public string Name
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                // Returns the string cast from the row's Name column.
                return this.m_Name;
            }
        }

        /// <summary>
        /// Description in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("Description in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public string Description
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                // Null when the row's Description column was DBNull.
                return this.m_Description;
            }
        }

        /// <summary>
        /// XMLDefinition in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("XMLDefinition in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public string XMLDefinition
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                // Null when the row's XMLDefinition column was DBNull.
                return this.m_XMLDefinition;
            }
        }

        /// <summary>
        /// IDXMLDefinition in the timestamp<p />
        /// </summary>
        [Category("Data"), 
        Description("IDXMLDefinition in the timestamp"), 
        ReadOnly(true), 
        Browsable(true)]
        public Guid IDXMLDefinition
        {
            get
            {
                if (!Loaded)
                {
                    this.GetMembers();
                }
                // Guid.Empty when the row's IDXMLDefinition column was DBNull, so callers test
                // against Guid.Empty rather than null.
                return this.m_IDXMLDefinition;
            }
        }

    }
}
