/*
 * Holds one read-only past version of a database provider data type. RefreshMember copies a data
 * row into private fields, taking the column names from the DatabaseProviderDataType constants, so
 * history rows and live rows share one column layout. Every property has only a getter, and each
 * getter first calls GetMembers while Loaded is false, so the fields are filled on first read
 * rather than in the constructor.
 */
using System;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System.Data;


namespace AlnoLix.Tree
{

	/// <summary>
	/// One DatabaseProviderDataTypeHistory object 
	/// </summary>
	public class DatabaseProviderDataTypeHistory : HistoryBase
    {
		#region Betlgen Members
		/// <summary>
		/// These fields are assigned only by RefreshMember; nothing else in this class writes them.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDDatabaseProvider;
		private string m_Name;
		private string m_Description;
		private string m_NativeTypeName;
		private int m_DefaultWidth;
		private int m_DefaultPrecision;
		private string m_SQLDefinition;
		#endregion // End Betlgen Members

		#region Betlgen Methodes
		// Constructor and primary startup
		internal DatabaseProviderDataTypeHistory(DataObjectBase Parent) : base(Parent){}

		// Sets all object members from the incoming data row
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[DatabaseProviderDataType.MEMBER_ID]);
			m_IDDatabaseProvider = DWConvertion.ToGuid(dr[DatabaseProviderDataType.MEMBER_IDDATABASEPROVIDER]);
			// Name, NativeTypeName and SQLDefinition are cast straight to string, so a DBNull in
			// any of those columns throws InvalidCastException; only Description turns DBNull into
			// null.
			m_Name = (string) dr[DatabaseProviderDataType.MEMBER_NAME];
            if (dr[DatabaseProviderDataType.MEMBER_DESCRIPTION] is System.DBNull)
				m_Description = null;
            else
				m_Description = (string) dr[DatabaseProviderDataType.MEMBER_DESCRIPTION];
			m_NativeTypeName = (string) dr[DatabaseProviderDataType.MEMBER_NATIVETYPENAME];
			// Convert.ToInt32 accepts any numeric column type, e.g. a stored short 10 becomes the
			// int 10, but a DBNull in either width column throws InvalidCastException.
			m_DefaultWidth = Convert.ToInt32(dr[DatabaseProviderDataType.MEMBER_DEFAULTWIDTH]);
			m_DefaultPrecision = Convert.ToInt32(dr[DatabaseProviderDataType.MEMBER_DEFAULTPRECISION]);
			m_SQLDefinition = (string) dr[DatabaseProviderDataType.MEMBER_SQLDEFINITION];
		}
		#endregion	// End Betlgen Methodes

		#region Data Properties
		public Guid ID 
		{ 
			get 
            {
                // The same lazy-load guard appears in every getter below: reading any property
                // while Loaded is false calls GetMembers before the field is returned.
                if (!this.Loaded)
                    this.GetMembers();

				return m_ID;
            } 
		}

		public Guid IDDatabaseProvider 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_IDDatabaseProvider;
            } 
		}

		public string Name 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_Name;
            } 
		}

		public string Description 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_Description;
            } 
		}

		public string NativeTypeName 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_NativeTypeName;
            } 
		}

		public int DefaultWidth 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_DefaultWidth;
            } 
		}

		public int DefaultPrecision 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_DefaultPrecision;
            } 
		}

		public string SQLDefinition 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_SQLDefinition;
            } 
		}

		#endregion // End Data Properties
	}
}
