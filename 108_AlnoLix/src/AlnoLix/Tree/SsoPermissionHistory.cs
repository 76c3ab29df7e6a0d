/*
 * Holds one read-only history record of an SsoPermission: its ID, Name, Description, an XML
 * definition text and the Guid of an XML definition. RefreshMember fills the private fields from a
 * DataRow, and it is the only code here that writes them. Each property getter calls GetMembers
 * first when Loaded is false and then returns its field.
 */
using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Data;
using ZalneZa.Common.Data.Interfaces;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Query;

using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Provides access to the history of the information from SsoPermission.
    /// </summary>

    public class SsoPermissionHistory : HistoryBase
    {
        #region MemberVariables

        private System.Guid m_ID;
        private System.String m_Name;
        private System.String m_Description;
        private System.String m_XMLDefinition;
        private System.Guid m_IDXMLDefinition;

        #endregion

        #region Construction

        internal SsoPermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region methods

        internal override void RefreshMember(DataRow dr)
        {
            // ID and Name are read without a DBNull check, so the row must have values for them. A
            // DBNull Name would make the string cast throw InvalidCastException.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_Name = (String)dr["Name"];
            // Description and XMLDefinition may be DBNull and become null; a non-null value must
            // be a string for the cast to succeed.
            if (!(dr["Description"] is DBNull)) this.m_Description = (String)dr["Description"];
            else this.m_Description = null;
            if (!(dr["XMLDefinition"] is DBNull)) this.m_XMLDefinition = (String)dr["XMLDefinition"];
            else this.m_XMLDefinition = null;
            // IDXMLDefinition is the only Guid column here that is checked for DBNull, which it
            // maps to Guid.Empty.
            if (!(dr["IDXMLDefinition"] is DBNull)) this.m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            else this.m_IDXMLDefinition = Guid.Empty;
        }

        #region properties

        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_ID;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String Name
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_Name;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String Description
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_Description;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String XMLDefinition
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_XMLDefinition;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid IDXMLDefinition
        {
            get
            {
                // A Guid.Empty result means the column was DBNull or that no row has been read
                // yet.
                if (!this.Loaded) this.GetMembers();
                return this.m_IDXMLDefinition;
            }
        }

        #endregion

        #endregion
    }
}
