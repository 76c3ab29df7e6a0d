using AlnoLix.Tools;
using System;
using System.Data;
using System.Xml.Serialization;
using System.Reflection;
using System.Data.SqlClient;


namespace AlnoLix.Tree
{
	/// <summary>
    /// A history object for SsoCustomGroupPropertyValue
	/// </summary>
    public class SsoCustomGroupPropertyValueHistory : HistoryBase
    {
		#region Private Variables
		private Guid m_ID;

		private Guid m_IDSsoPropertyDefinition;

		private Guid m_IDCombAuthObj;

		private string m_StringValue;

		private string m_XmlValue;

		private byte[] m_BinaryValue;
		#endregion

		#region Constructors/Destructors

		internal SsoCustomGroupPropertyValueHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}
		#endregion
		#region Members


		/// <summary>
		/// Refreshes the fields of the class with the record values
		/// </summary>
        internal override void RefreshMember(DataRow dr)
		{
            // The three identifiers are converted through DWConvertion, while the nullable columns
            // below are read with direct casts after a DBNull check.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            // This is for fields where null is allowed.
            if (!(dr["StringValue"] is System.DBNull))
                m_StringValue = (string)dr["StringValue"];
            else
                m_StringValue = null;
            // This is for fields where null is allowed.
            if (!(dr["XmlValue"] is System.DBNull))
                m_XmlValue = (string)dr["XmlValue"];
            else
                m_XmlValue = null;
            // This is for fields where null is allowed.
            if (!(dr["BinaryValue"] is System.DBNull))
                m_BinaryValue = (byte[])dr["BinaryValue"];
            else
                m_BinaryValue = null;

		}
		#endregion
		#region Public Property Methods

		
		/// <summary>
		/// This field corresponds to the field ID in the database. 
		/// </summary>		
		public Guid ID
		{
			get
			{
				// Reading any property for the first time loads all the fields, so every value
				// comes from the same row.
				if (!this.Loaded) { this.GetMembers(); }
				return m_ID;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field IDSsoPropertyDefinition in the database. 
		/// </summary>		
		public Guid IDSsoPropertyDefinition
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_IDSsoPropertyDefinition;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field IDCombAuthObj in the database. 
		/// </summary>		
		public Guid IDCombAuthObj
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_IDCombAuthObj;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field StringValue in the database. 
		/// </summary>		
		public string StringValue
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_StringValue;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field XmlValue in the database. 
		/// </summary>		
		public string XmlValue
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				return m_XmlValue;
			}
		}
		
		/// <summary>
		/// This field corresponds to the field BinaryValue in the database. 
		/// </summary>		
		public byte[] BinaryValue
		{
			get
			{
				if (!this.Loaded) { this.GetMembers(); }
				// The stored array itself is returned, so changes a caller makes to it show up in
				// later reads of this entry.
				return m_BinaryValue;
			}
		}

		#endregion

	}
}
