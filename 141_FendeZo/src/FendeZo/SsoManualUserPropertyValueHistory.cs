
/*
 * Represents one stored old version of a manual SSO user property value as a read-only COM object.
 * The three Guid references and the nullable string, XML and binary values are held in fields that
 * RefreshMember fills from a DataRow. Each property getter first calls the base GetMembers
 * whenever Loaded is false, then returns the field, giving the IDs as strings. Any exception
 * during that loading or reading is rethrown wrapped in COMTreeException.
 */
namespace FendeZo
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Data;


    /// <summary>
    /// SsoManualUserPropertyValueHistory containing an old version of SsoManualUserPropertyValue 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Description("SsoManualUserPropertyValueHistory containing an old version of SsoManualUserPropertyValue "),
    System.Runtime.InteropServices.Guid("9c6446be-4ce7-45e5-b561-c01556247fbf")]
    public class SsoManualUserPropertyValueHistory : FendeZo.HistoryBase
    {
        #region Members

        private System.Guid m_ID;                    //ID (ID of the object)
        private System.Guid m_IDSsoPropertyDefinition;              //IDSsoPropertyDefinition (Referenced ID of the user property definition)
        private System.Guid m_IDCombAuthObj;               //IDCombAuthObj (Referenced ID of Sso authentication object)
        private string m_StringValue;                     //StringValue (String value if property definition is set to string data type, can be null)
        private string m_XmlValue;                        //XmlValue (Xml if property definition is set to be of xml data type, can be null)
        private byte[] m_BinaryValue;                     //BinaryValue (Binary value, if property definition set to data type binary, can be null)
        #endregion



        #region constructor and destructors
        /// <summary>
        /// SsoManualUserPropertyValueHistory
        /// </summary>
        internal SsoManualUserPropertyValueHistory(FendeZo.Root root, FendeZo.DataObjectBase Parent)
            : base(root, Parent)
        {
        }
        #endregion


        //internal Methods
        #region Internal Methods
        /// <summary>
        /// RefreshMember
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The ID columns go through DWConvertion.ToGuid, while the value columns below are
            // tested for DBNull explicitly so a database NULL becomes a C# null.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            if (!(dr["StringValue"] is DBNull))
            {
                // The cast throws if the column holds something other than a string; RefreshMember
                // catches nothing, so that error reaches its caller.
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
                // Binary data is read as a byte array; a column of another type makes this cast
                // throw.
                m_BinaryValue = (byte[])dr["BinaryValue"];
            }
            else
            {
                m_BinaryValue = null;
            }
        }

        #endregion

        //Properties

        #region Properties

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            [System.ComponentModel.Description("ID of the object"),
             System.Runtime.InteropServices.DispId(100)]
            get
            {
                try
                {
                    // Members are loaded on first access through the base GetMembers; once Loaded
                    // is true the cached field is returned directly.
                    if (!Loaded)
                    {
                        base.GetMembers();
                    }
                    // Guid.ToString() gives the default hyphenated form, 32 hex digits in five
                    // groups, 36 characters in all.
                    return m_ID.ToString();
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        /// IDSsoPropertyDefinition
        /// </summary>
        public string IDSsoPropertyDefinition
        {
            [System.Runtime.InteropServices.DispId(110)]
            [System.ComponentModel.Description("Referenced ID of the user property definition")]
            get
            {
                try
                {
                    // Same lazy load as ID, then the referenced definition Guid is returned as
                    // text.
                    if (!Loaded) GetMembers();
                    return m_IDSsoPropertyDefinition.ToString();
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        /// IDCombAuthObj
        /// </summary>
        public string IDCombAuthObj
        {
            [System.Runtime.InteropServices.DispId(120)]
            [System.ComponentModel.Description("Referenced ID of Sso authentication object")]
            get
            {
                try
                {
                    // Same lazy load, then the authentication object's Guid is returned as text.
                    if (!Loaded) GetMembers();
                    return m_IDCombAuthObj.ToString();
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        /// StringValue
        /// </summary>
        public string StringValue
        {
            [System.ComponentModel.Description("String value if property definition is set to string data type, can be null"),
             System.Runtime.InteropServices.DispId(130)]
            get
            {
                try
                {
                    if (!Loaded)
                    {
                        base.GetMembers();
                    }
                    // Null when the row's StringValue column was a database NULL.
                    return m_StringValue;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        /// XmlValue
        /// </summary>
        public string XmlValue
        {
            [System.Runtime.InteropServices.DispId(140)]
            [System.ComponentModel.Description("Xml if property definition is set to be of xml data type, can be null")]
            get
            {
                try
                {
                    if (!Loaded)
                    {
                        base.GetMembers();
                    }
                    // Null when the row's XmlValue column was a database NULL.
                    return m_XmlValue;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        /// <summary>
        /// BinaryValue
        /// </summary>
        public byte[] BinaryValue
        {
            [System.Runtime.InteropServices.DispId(150)]
            [System.ComponentModel.Description("Binary value, if property definition set to data type binary, can be null")]
            get
            {
                try
                {
                    if (!Loaded)
                    {
                        base.GetMembers();
                    }
                    // The field's array is returned as is, so a caller that changes its bytes
                    // changes the value this object holds.
                    return m_BinaryValue;
                }
                catch (System.Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        #endregion

    }
}
