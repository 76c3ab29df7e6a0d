using System;
using AlnoLix.Tools;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerLibrary;

namespace FendeZo
{
    /// <summary>
    /// COM object representing a SsoCustomGroupPropertyValue history item. Its members provide access to the
    /// properties representing that object's data state at some point in time.
    /// </summary>

	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),
	Guid("db0a09b1-c0bf-416c-bb5b-62ccc164263d"), Description("SsoCustomGroupPropertyValueHistory containing an old version of SsoCustomGroupPropertyValue ")]
	public class SsoCustomGroupPropertyValueHistory : HistoryBase
	{
		private Guid m_ID;

		private Guid m_IDSsoPropertyDefinition;

		private Guid m_IDCombAuthObj;

		private string m_StringValue;

		private string m_XmlValue;

		private byte[] m_BinaryValue;


		internal SsoCustomGroupPropertyValueHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		/// <summary>
		/// The three IDs are read for every row. The three value columns may each be DBNull and
		/// then become null. The code does not check how many of them are filled.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            if (!(dr["StringValue"] is System.DBNull))
			{
                m_StringValue = (string)dr["StringValue"];
			}
			else
			{
				m_StringValue = null;
			}
            if (!(dr["XmlValue"] is System.DBNull))
			{
                m_XmlValue = (string)dr["XmlValue"];
			}
			else
			{
				m_XmlValue = null;
			}
            if (!(dr["BinaryValue"] is System.DBNull))
			{
                // The array is cast, not copied. BinaryValue returns this same reference, so
                // changes a caller makes to it show in later reads of this item.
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
		
		[DispId(100), Description("ID of the object")]
		public string ID
		{
			get
			{
				try
				{
					// Every getter loads on first access, so the members can be read in any order.
					if (!(this.Loaded))
						GetMembers();
					return m_ID.ToString();
				}
				catch (System.Exception exc)
				{
					// Errors from loading or converting the row are wrapped in COMTreeException
					// for COM callers.
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Referenced ID of the user property definition
		/// </summary>
		
		[DispId(110), Description("Referenced ID of the user property definition")]
		public string IDSsoPropertyDefinition
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_IDSsoPropertyDefinition.ToString();
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Referenced ID of Sso authentication object
		/// </summary>
		
		[DispId(120), Description("Referenced ID of Sso authentication object")]
		public string IDCombAuthObj
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_IDCombAuthObj.ToString();
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// String value if property definition is set to string data type, can be null
		/// </summary>
		
		[DispId(130), Description("String value if property definition is set to string data type, can be null")]
		public string StringValue
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					// This is null when the StringValue column was DBNull. The same applies to
					// XmlValue and BinaryValue.
					return m_StringValue;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Xml if property definition is set to be of xml data type, can be null
		/// </summary>
		
		[DispId(140), Description("Xml if property definition is set to be of xml data type, can be null")]
		public string XmlValue
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_XmlValue;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		/// <summary>
		/// Binary value, if property definition set to data type binary, can be null
		/// </summary>
		
		[DispId(150), Description("Binary value, if property definition set to data type binary, can be null")]
		public byte[] BinaryValue
		{
			get
			{
				try
				{
					if (!(this.Loaded))
						GetMembers();
					return m_BinaryValue;
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}
	}
}
