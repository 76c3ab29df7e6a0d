/*
 * Holds one past version of a global property value for reading by COM clients. RefreshMember
 * copies the ID, the property definition reference and three nullable value columns out of a
 * DataRow into private fields. Each public getter calls GetMembers first whenever Loaded is false,
 * then returns the cached field. Any exception in a getter, including one from that lazy load, is
 * rethrown wrapped in a COMTreeException. Only getters are exposed, so nothing in this class
 * writes a value back.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

using AlnoLix.Tools;
using FendeZo;

namespace FendeZo
{
    /// <summary>
    /// Description for SsoGlobalPropertyValueHistory
    /// </summary>
    [Description("SsoGlobalPropertyValueHistory containing an old version of SsoGlobalPropertyValue ")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("08f4058c-3b45-4926-95f2-bbfd57bfdd79")]
    public class SsoGlobalPropertyValueHistory : HistoryBase
    {
        /// <summary>
        /// Kept as a Guid and turned into a string only when the ID property is read.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private String m_StringValue;
        private String m_XmlValue;
        private byte[] m_BinaryValue;

        /// <summary>
        /// Internal, so instances can only be created from inside this assembly; root and parent go
        /// straight to HistoryBase.
        /// </summary>
        internal SsoGlobalPropertyValueHistory(Root root, DataObjectBase Parent)
            : base(root, Parent)
        {
        }

        /// <summary>
        /// Reads the columns ID, IDSsoPropertyDefinition, StringValue, XmlValue and BinaryValue by
        /// name, so a row lacking any of them makes the DataRow indexer throw.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            // A database NULL arrives as DBNull.Value rather than null; mapping it to null here
            // lets the getters hand callers a plain null instead of a DBNull object.
            if (!(dr["StringValue"] is DBNull))
            {
                m_StringValue = (string)dr["StringValue"];
            }
            else
            {
                m_StringValue = null;
            }
            if (!(dr["XmlValue"] is DBNull))
            {
                m_XmlValue = (string)dr["XmlValue"];
            }
            else
            {
                m_XmlValue = null;
            }
            if (!(dr["BinaryValue"] is DBNull))
            {
                // The array taken from the row is stored as it is, without a copy.
                m_BinaryValue = (byte[])dr["BinaryValue"];
            }
            else
            {
                m_BinaryValue = null;
            }
        }


        /// <summary>
        /// ID of the object
        /// </summary>
        [Description("ID of the object")]
        [System.Runtime.InteropServices.DispId(100)]
        public String ID
        {
            get
            {
                try
                {
                    // Lazy load: for an object not yet loaded, GetMembers runs before the field is
                    // read.
                    if (!this.Loaded)
                    {
                        this.GetMembers();
                    }
                    // Guid.ToString gives the 36-character lowercase hyphenated form, for example
                    // 08f4058c-3b45-4926-95f2-bbfd57bfdd79.
                    return m_ID.ToString();
                }
                catch (Exception ex)
                {
                    // Every failure is wrapped, so COM callers see a single exception type
                    // whatever went wrong.
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// Referenced ID of the user property definition
        /// </summary>
        [Description("Referenced ID of the user property definition")]
        [System.Runtime.InteropServices.DispId(110)]
        public String IDSsoPropertyDefinition
        {
            get
            {
                try
                {
                    if (!this.Loaded)
                    {
                        this.GetMembers();
                    }
                    return m_IDSsoPropertyDefinition.ToString();
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// String value if property definition is set to string data type, can be null
        /// </summary>
        [Description("String value if property definition is set to string data type, can be null")]
        [System.Runtime.InteropServices.DispId(120)]
        public String StringValue
        {
            get
            {
                try
                {
                    if (!this.Loaded)
                    {
                        this.GetMembers();
                    }
                    // Null when the row held NULL in this column.
                    return m_StringValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// Xml if property definition is set to be of xml data type, can be null
        /// </summary>
        [Description("Xml if property definition is set to be of xml data type, can be null")]
        [System.Runtime.InteropServices.DispId(130)]
        public String XmlValue
        {
            get
            {
                try
                {
                    if (!this.Loaded)
                    {
                        this.GetMembers();
                    }
                    return m_XmlValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// Binary value, if property definition set to data type binary, can be null
        /// </summary>
        [Description("Binary value, if property definition set to data type binary, can be null")]
        [System.Runtime.InteropServices.DispId(140)]
        public byte[] BinaryValue
        {
            get
            {
                try
                {
                    if (!this.Loaded)
                    {
                        this.GetMembers();
                    }
                    // Returns the cached array itself, so a caller that changes its bytes also
                    // changes what later reads of this property return.
                    return m_BinaryValue;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }


    }


}
