/*
 * A read-only snapshot of one historical state of an SSO manual group property value.
 * RefreshMember copies a history row's IDs and its three optional value columns. Each getter calls
 * GetMembers while Loaded is false and then returns the field.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;

// History Classes
namespace AlnoLix.Tree
{

	public class SsoManualGroupPropertyValueHistory : HistoryBase {

		// backing fields
		private Guid m_ID;
		private Guid m_IDSsoPropertyDefinition;
		private Guid m_IDCombAuthObj;
		private String m_StringValue = null;
		private String m_XmlValue = null;
		private byte[] m_BinaryValue = null;

		internal SsoManualGroupPropertyValueHistory( DataObjectBase Parent )
			: base (Parent)  {
        }

		// Import historical state (called by retriever)
		internal override void RefreshMember( DataRow dr ) {
			// The three Guid columns go through DWConvertion.ToGuid with no DBNull check of their
			// own.
			m_ID = DWConvertion.ToGuid(dr[ "ID" ]);
			m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr[ "IDSsoPropertyDefinition" ]);
			m_IDCombAuthObj = DWConvertion.ToGuid(dr[ "IDCombAuthObj" ]);
			// The string, XML and binary values are each optional: DBNull becomes null and any
			// other value is cast to its type.
			if (!(dr["StringValue"] is DBNull)) {
				m_StringValue = (String)dr["StringValue"];
			}
			else {
				m_StringValue = null;
			}
			if (!(dr["XmlValue"] is DBNull)) {
				m_XmlValue = (String)dr["XmlValue"];
			}
			else {
				m_XmlValue = null;
			}
			if (!(dr["BinaryValue"] is DBNull)) {
				// The row's byte array is kept by reference, and BinaryValue returns that same
				// array.
				m_BinaryValue = (byte[])dr["BinaryValue"];
			}
			else {
				m_BinaryValue = null;
			}
		}


		#region Member Access

		/// <summary>
		/// Each getter loads on first access, so the fields are filled before they are returned.
		/// </summary>
		public Guid ID {
			get {
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		public Guid IDSsoPropertyDefinition {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDSsoPropertyDefinition;
			}
		}

		public Guid IDCombAuthObj {
			get {
				if (!Loaded)
					GetMembers();
				return m_IDCombAuthObj;
			}
		}

		public String StringValue {
			get {
				if (!Loaded)
					GetMembers();
				return m_StringValue;
			}
		}

		public String XmlValue {
			get {
				if (!Loaded)
					GetMembers();
				return m_XmlValue;
			}
		}

		public byte[] BinaryValue {
			get {
				if (!Loaded)
					GetMembers();
				return m_BinaryValue;
			}
		}

		#endregion
	}


}
