/*
 * Holds the field values of one stored row with the columns ID, IDModel, Name, Description,
 * DestinationFilename, Templatename and IDModelSQLList, and offers them only through getters.
 * RefreshMember copies a DataRow into the private fields. Each getter first calls GetMembers when
 * Loaded is false, so reading any property can fill the object before the field is returned.
 * Nullable text columns arrive as null, and a missing IDModelSQLList arrives as Guid.Empty.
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
    public class ModelDocumentationExcelHistory : HistoryBase
    {
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private string m_DestinationFilename;
		private string m_Templatename;
		private Guid m_IDModelSQLList;

		
        #region standard methods

        #region constructors

        internal ModelDocumentationExcelHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        #endregion

        #region GetMembers

		/// <summary>
		/// Copies one DataRow into the fields. ID, IDModel and Name are read without a DBNull
		/// check, while the four other columns map DBNull to null or Guid.Empty so callers can test
		/// for an absent value.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]); 						// me-template_attribute_put
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]); 						// me-template_attribute_put
			m_Name = (string)dr["Name"]; 						// me-template_attribute_put
			if (!(dr["Description"] is DBNull)) { 						// me-template_attribute_put
				m_Description = (string)dr["Description"]; 						// me-template_attribute_put
			} else {
				m_Description = null; 						// me-template_attribute_put
			}
			if (!(dr["DestinationFilename"] is DBNull)) { 						// me-template_attribute_put
				m_DestinationFilename = (string)dr["DestinationFilename"]; 						// me-template_attribute_put
			} else {
				m_DestinationFilename = null; 						// me-template_attribute_put
			}
			if (!(dr["Templatename"] is DBNull)) { 						// me-template_attribute_put
				m_Templatename = (string)dr["Templatename"]; 						// me-template_attribute_put
			} else {
				m_Templatename = null; 						// me-template_attribute_put
			}
			// Guid.Empty stands for no linked SQL list, e.g. a row whose IDModelSQLList cell is
			// DBNull yields Guid.Empty from the IDModelSQLList getter.
			if (!(dr["IDModelSQLList"] is DBNull)) { 						// me-template_attribute_put
				m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]); 						// me-template_attribute_put
			} else {
				m_IDModelSQLList = Guid.Empty; 						// me-template_attribute_put
			}
		} // end of method

        #endregion

        #endregion

        #region standard properties

		/// <summary>
		/// Every getter here follows the same pattern: a read on an unloaded object calls
		/// GetMembers first, and while Loaded is true later reads return the stored field directly.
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

		public Guid IDModel
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_IDModel;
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

		public string DestinationFilename
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_DestinationFilename;
			}
		}

		public string Templatename
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_Templatename;
			}
		}

		public Guid IDModelSQLList
		{
			get
			{
				if (!(Loaded)) {
					GetMembers();
				}
				return m_IDModelSQLList;
			}
		}

        #endregion
    } // end of history
} // end of namespace
