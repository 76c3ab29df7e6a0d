/*
 * Holds one read-only history record of an SsoCustomUserPropertyValue: three Guid references and a
 * value held as a string, as XML text or as bytes. RefreshMember copies these columns from a
 * DataRow into private fields, and it is the only code here that writes them. Every property
 * getter first calls GetMembers when Loaded is false and then returns its field.
 */
using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Data;
using ZalneZa.Common.Data.Interfaces;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Provides access to the history of the information from SsoCustomUserPropertyValue.
    /// </summary>

    public class SsoCustomUserPropertyValueHistory : HistoryBase
    {
        #region MemberVariables

        /// <summary>
        /// The Guid fields hold Guid.Empty and the three value fields hold null until a row has
        /// been read.
        /// </summary>
        private System.Guid m_ID;
        private System.Guid m_IDSsoPropertyDefinition;
        private System.Guid m_IDCombAuthObj;
        private System.String m_StringValue;
        private System.String m_XmlValue;
        private System.Byte[] m_BinaryValue;

        #endregion

        #region Construction

        internal SsoCustomUserPropertyValueHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// The row must contain ID, IDSsoPropertyDefinition, IDCombAuthObj, StringValue, XmlValue
        /// and BinaryValue; a missing column name makes the DataRow indexer throw
        /// ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            this.m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            // Each of the three value columns may be DBNull, which maps to null. Any other value
            // must already be a string, or a byte array for BinaryValue, because the direct casts
            // throw InvalidCastException otherwise.
            if (!(dr["StringValue"] is DBNull)) this.m_StringValue = (String)dr["StringValue"];
            else this.m_StringValue = null;
            if (!(dr["XmlValue"] is DBNull)) this.m_XmlValue = (String)dr["XmlValue"];
            else this.m_XmlValue = null;
            if (!(dr["BinaryValue"] is DBNull)) this.m_BinaryValue = (Byte[])dr["BinaryValue"];
            else this.m_BinaryValue = null;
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
        public System.Guid IDSsoPropertyDefinition
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_IDSsoPropertyDefinition;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Guid IDCombAuthObj
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_IDCombAuthObj;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String StringValue
        {
            get
            {
                // This can be null either because the column held DBNull or because the value was
                // stored in XmlValue or BinaryValue instead, so callers should check before use.
                if (!this.Loaded) this.GetMembers();
                return this.m_StringValue;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.String XmlValue
        {
            get
            {
                if (!this.Loaded) this.GetMembers();
                return this.m_XmlValue;
            }
        }
        /// <summary>
        /// Reference to the data.
        /// </summary>
        public System.Byte[] BinaryValue
        {
            get
            {
                // The getter returns the array that RefreshMember stored and makes no copy of its
                // own.
                if (!this.Loaded) this.GetMembers();
                return this.m_BinaryValue;
            }
        }

        #endregion

        #endregion
    }
}
