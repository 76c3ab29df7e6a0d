/*
 * Defines a read-only COM snapshot of an older custom user property value. RefreshMember copies
 * one DataRow into private fields, and every getter reads them through Member. Member first calls
 * GetMembers while Loaded is false and wraps any error in a COMTreeException. There are no
 * setters, so the fields change only through RefreshMember.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FendeZo
{
	/// <summary>
	/// SsoCustomUserPropertyValueHistory containing an old version of SsoCustomUserPropertyValue
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("SsoCustomUserPropertyValueHistory containing an old version of SsoCustomUserPropertyValue "),
	Guid("7d38216a-b55e-4288-836e-e13f648ca8c9")]
	public class SsoCustomUserPropertyValueHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDSsoPropertyDefinition;
		private Guid m_IDCombAuthObj;
		private string m_StringValue;
		private string m_XmlValue;
		private byte[] m_BinaryValue;

		internal SsoCustomUserPropertyValueHistory(Root root, DataObjectBase Parent)
			: base(root, Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			// ToGuid is given the raw cell here, not its text.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
			m_IDCombAuthObj = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			// DBNull becomes null; any other value is cast directly, so a column holding another
			// type throws InvalidCastException.
			m_StringValue = dr["StringValue"] is DBNull ? null : (string)dr["StringValue"];
			m_XmlValue = dr["XmlValue"] is DBNull ? null : (string)dr["XmlValue"];
			m_BinaryValue = dr["BinaryValue"] is DBNull ? null : (byte[])dr["BinaryValue"];
		}

		/// <summary>
		/// The delegate runs only after the load check, so it reads filled fields; errors from
		/// either step are wrapped.
		/// </summary>
		private T Member<T>(Func<T> value)
		{
			try
			{
				if (!Loaded) GetMembers();
				return value();
			}
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		public string ID
		{
			[Description("ID of the object"), DispId(100)]
			get { return Member(() => m_ID.ToString()); }
		}

		public string IDSsoPropertyDefinition
		{
			[Description("Referenced ID of the user property definition"), DispId(110)]
			get { return Member(() => m_IDSsoPropertyDefinition.ToString()); }
		}

		public string IDCombAuthObj
		{
			[Description("Referenced ID of Sso authentication object"), DispId(120)]
			get { return Member(() => m_IDCombAuthObj.ToString()); }
		}

		/// <summary>
		/// Null when the stored value is DBNull.
		/// </summary>
		public string StringValue
		{
			[Description("String value if property definition is set to string data type, can be null"), DispId(130)]
			get { return Member(() => m_StringValue); }
		}

		public string XmlValue
		{
			[Description("Xml if property definition is set to be of xml data type, can be null"), DispId(140)]
			get { return Member(() => m_XmlValue); }
		}

		public byte[] BinaryValue
		{
			[Description("Binary value, if property definition set to data type binary, can be null"), DispId(150)]
			get { return Member(() => m_BinaryValue); }
		}
	}
}
