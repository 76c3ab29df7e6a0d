/*
 * Holds the values of one stored row with table and data type keys, a name, a description, two
 * flags, a default value, a width and a precision, and offers them only through getters.
 * RefreshMember copies a DataRow into the private fields. Every getter first calls GetMembers
 * while Loaded is false, so the first property read can fill the object before its value is
 * returned.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerConnect;


namespace AlnoLix.Tree
{
    /// <summary>
    /// Die Historyklasse wird nur nach Bedarf durch das Lazy-Loading-Verfahren geladen.<br />
    /// </summary>
    public class ModelFieldHistory : HistoryBase
    {
		private Guid m_ID;
		private Guid m_IDTable;
		private Guid m_IDDataType;
		private string m_Name;
		private string m_Description;
		private bool m_AllowNull;
		private bool m_Mandatory;
		private string m_DefaultValue;
		private int m_Width;
		private int m_Precision;
		
        #region standard methods

        #region constructors

        internal ModelFieldHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region GetMembers

		/// <summary>
		/// Only Description is checked for DBNull here and set to null; the other nine columns are
		/// converted or cast directly.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]); 						// me-template_attribute_put
			m_IDTable = DWConvertion.ToGuid(dr["IDTable"]); 						// me-template_attribute_put
			m_IDDataType = DWConvertion.ToGuid(dr["IDDataType"]); 						// me-template_attribute_put
			m_Name = (string)dr["Name"]; 						// me-template_attribute_put
			if (!(dr["Description"] is DBNull)) { 						// me-template_attribute_put
				m_Description = (string)dr["Description"]; 						// me-template_attribute_put
			} else {
				m_Description = null; 						// me-template_attribute_put
			}
			m_AllowNull = DWConvertion.ToBoolean(dr["AllowNull"]); 						// me-template_attribute_put
			m_Mandatory = DWConvertion.ToBoolean(dr["Mandatory"]); 						// me-template_attribute_put
			m_DefaultValue = (string)dr["DefaultValue"]; 						// me-template_attribute_put
			// Convert.ToInt32 accepts any numeric column type. A decimal value is rounded to the
			// nearest even integer at a tie, e.g. 12.5 becomes 12 and 13.5 becomes 14, and a long
			// above 2147483647 throws OverflowException.
			m_Width = Convert.ToInt32(dr["Width"]); 						// me-template_attribute_put
			m_Precision = Convert.ToInt32(dr["Precision"]); 						// me-template_attribute_put
		} // end of method

        #endregion

        #endregion

        #region standard properties

		/// <summary>
		/// As in the other getters of this class, reading an unloaded object calls GetMembers
		/// first, and once Loaded is true the field is returned unchanged.
		/// </summary>
		public Guid ID
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_ID;
			}
		}

		public Guid IDTable
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_IDTable;
			}
		}

		public Guid IDDataType
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_IDDataType;
			}
		}

		public string Name
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_Description;
			}
		}

		/// <summary>
		/// AllowNull and Mandatory are separate flags, and each is read through the same
		/// load-on-first-access check.
		/// </summary>
		public bool AllowNull
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_AllowNull;
			}
		}

		public bool Mandatory
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_Mandatory;
			}
		}

		public string DefaultValue
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_DefaultValue;
			}
		}

		public int Width
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_Width;
			}
		}

		public int Precision
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_Precision;
			}
		}

        #endregion
    } // end of history
} // end of namespace
