/*
 * A history record for an XML type whose ID, name, version, description, XSD and default XML are
 * filled from a data row and read through lazily loading getters.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using QuateTo.Tools;
using System.Runtime.InteropServices;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for XMLTypeHistory.
	/// </summary>
	public class XMLTypeHistory:HistoryBase
	{
		internal XMLTypeHistory( DataObjectBase Parent):base(Parent)
		{
		}
		#region Override member
		internal override void RefreshMember(DataRow dr)
		{
			// The ID column goes through DWConvertion.ToGuid instead of a direct cast.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Name = (string)dr["Name"];
			m_Version = (string)dr["Version"];
			// Description and DefaultXML may be DBNull and then become null, while Name, Version
			// and XSD are cast directly, so a DBNull in any of those throws InvalidCastException.
			if (dr["Description"] is System.DBNull)
				m_Description = null;
			else
				m_Description =(string)dr["Description"];
			m_XSD =(string)dr["XSD"];
			if (dr["DefaultXML"] is System.DBNull)
				m_DefaultXML =null;
			else
				m_DefaultXML =(string)dr["DefaultXML"];
		}
		#endregion


		#region Public Property
		private Guid m_ID;
		public Guid ID
		{
			get
			{
				// Every getter calls the inherited GetMembers first while Loaded is false, so
				// reading any property can trigger a load.
				if (!this.Loaded)
					GetMembers();
				return m_ID;
			}
		}
		private  string m_Name;
		/// <summary>
		/// Name.
		/// </summary>
		public string Name
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_Name;
			}
		}
		private string m_Version;
		/// <summary>
		/// Version.
		/// </summary>
		public string Version
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_Version;
			}
		}

		private string m_Description;
		/// <summary>
		/// Description.
		/// </summary>
		public string Description
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_Description;
			}
		}
		private string m_XSD;
		/// <summary>
		/// XSD.
		/// </summary>
		public string XSD
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_XSD;
			}
		}
		private string m_DefaultXML;
		/// <summary>
		/// DefaultXML
		/// </summary>
		public string DefaultXML
		{
			get
			{
				if (!this.Loaded)
					GetMembers();
				return m_DefaultXML;
			}
		}
		#endregion
	}
}
