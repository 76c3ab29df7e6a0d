using System;
using System.Data;
using System.Collections.Specialized;
using System.Security.Principal;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using Tools = AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// TORVODEX DataWarehouse specific UM_ApplicationReport
    /// </summary>
    public class ApplicationReport : DataObjectBase
    {
		/// <summary>
		/// Object type and class name share one string used by both the security types and the
		/// factory.
		/// </summary>
		internal const string CLASSNAME = "ApplicationReport";
		internal const string OBJECT_TYPE = "ApplicationReport";
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>Reserved property name ID</summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>Reserved property name IDApplicationBookingStore</summary>
		internal const string MEMBER_IDAPPLICATIONBOOKINGSTORE = "IDApplicationBookingStore";
		/// <summary>Reserved property name Caption</summary>
		internal const string MEMBER_CAPTION = "Caption";
		/// <summary>Reserved property name Description</summary>
		internal const string MEMBER_DESCRIPTION = "Description";
		/// <summary>Reserved property name Year</summary>
		internal const string MEMBER_YEAR = "Year";
		/// <summary>Reserved property name Period</summary>
		internal const string MEMBER_PERIOD = "Period";
		/// <summary>Reserved property name Version</summary>
		internal const string MEMBER_VERSION = "Version";
		/// <summary>Reserved property name Entity</summary>
		internal const string MEMBER_ENTITY = "Entity";
		/// <summary>Reserved property name ReportType</summary>
		internal const string MEMBER_REPORTTYPE = "ReportType";
		/// <summary>Reserved property name XMLReport</summary>
		internal const string MEMBER_XMLREPORT = "XMLReport";
		/// <summary>Reserved property name IDXMLReportDefinition</summary>
		internal const string MEMBER_IDXMLREPORTDEFINITION = "IDXMLReportDefinition";
		private Guid m_ID;
		private Guid m_IDApplicationBookingStore;
		private string m_Caption;
		private string m_Description;
		private string m_Year;
		private string m_Period;
		private string m_Version;
		private string m_Entity;
		private int m_ReportType;
		/// <summary>
		/// XMLReport is the lazily loaded text column; the two flags below track whether it is
		/// loaded and whether it was changed since the last load or write.
		/// </summary>
		private string m_XMLReport = "";

		private Guid m_IDXMLReportDefinition;


		// Lazy status variables for selective member loading

		private bool m_Lazy_XMLReport;


		// Changed status variables for selective updating of the columns BLOB, TEXT else use IsDirty.

		private bool m_Changed_XMLReport;


		/// <summary>Name of the database field MEMBER_ID</summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		/// <summary>Name of the database field MEMBER_IDApplicationBookingStore</summary>
		public static string Property_IDApplicationBookingStore
		{
			get { return MEMBER_IDAPPLICATIONBOOKINGSTORE; }
		}

		/// <summary>Name of the database field Caption</summary>
		public static string Property_Caption
		{
			get { return MEMBER_CAPTION; }
		}

		/// <summary>Name of the database field Description</summary>
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		/// <summary>Name of the database field Year</summary>
		public static string Property_Year
		{
			get { return MEMBER_YEAR; }
		}

		/// <summary>Name of the database field Period</summary>
		public static string Property_Period
		{
			get { return MEMBER_PERIOD; }
		}

		/// <summary>Name of the database field Version</summary>
		public static string Property_Version
		{
			get { return MEMBER_VERSION; }
		}

		/// <summary>Name of the database field Entity</summary>
		public static string Property_Entity
		{
			get { return MEMBER_ENTITY; }
		}

		/// <summary>Name of the database field ReportType</summary>
		public static string Property_ReportType
		{
			get { return MEMBER_REPORTTYPE; }
		}

		/// <summary>Name of the database field XMLReport</summary>
		public static string Property_XMLReport
		{
			get { return MEMBER_XMLREPORT; }
		}

		/// <summary>Name of the database field IDXMLReportDefinition</summary>
		public static string Property_IDXMLReportDefinition
		{
			get { return MEMBER_IDXMLREPORTDEFINITION; }
		}


		internal override StringCollection DataMembers()
		{
			return new StringCollection() 
			{
				MEMBER_ID
				, MEMBER_IDAPPLICATIONBOOKINGSTORE
				, MEMBER_CAPTION
				, MEMBER_DESCRIPTION
				, MEMBER_YEAR
				, MEMBER_PERIOD
				, MEMBER_VERSION
				, MEMBER_ENTITY
				, MEMBER_REPORTTYPE
				, MEMBER_XMLREPORT
				, MEMBER_IDXMLREPORTDEFINITION
			};
		}


		/// <summary>
		/// Contructor called by the Factory only
		/// </summary>
		protected internal ApplicationReport(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


		/// <summary>
		///ID getter
		/// </summary>
		/// <returns>ID</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Save object's ID.
		/// ID is a record identificator in a database.
		/// </summary>
		/// <param name="ID">ID</param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
	
		/// <summary>
		/// ID column name getter
		/// </summary>
		/// <returns>ID column name </returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Object is part of SSO property
		/// </summary>
		/// <returns>True if object is part of SSO object</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Object collection can contain the same object with defferent parents
		/// </summary>
		/// <returns>True if object collection can contain the same object with defferent parents</returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Name property getter
		/// </summary>
		/// <returns>Name</returns>
		public override string IdentificationName()
		{
			// Reports have no name column, so the identification name is always empty and
			// MakeNameUnique is false.
			return "";
		}

		/// <summary>
		/// Typeof collection getter used by SecurityTypes
		/// </summary>
        /// <returns>The curren collection type ApplicationReport</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Clasa name getter used by the Factory
		/// </summary>
		/// <returns>Name of the class</returns>
		public static string ObjectName()
		{
			return CLASSNAME;
		}

		/// <summary>
		/// Refresh child collections
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;

		}

		/// <summary>
		/// Object is maked unique
		/// If Name and FullName is used then FullName is maked unique based on Name else Name is maked unique 
		/// </summary>
		/// <returns>True if object is maked unique</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clear all instance varibles after Consolidate() or refresh
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDApplicationBookingStore = Guid.Empty;
			// Every text member goes back to null because each of these columns may be DBNull.
			// XMLReport goes back to an empty string, and its lazy flags are left unchanged here.
			m_Caption = null;
			m_Description = null;
			m_Year = null;
			m_Period = null;
			m_Version = null;
			m_Entity = null;
			m_ReportType = 0;
			m_XMLReport = "";
			m_IDXMLReportDefinition = Guid.Empty;

		}

		/// <summary>
		/// Support of lazy loading for selective loading and updating of large database members.
		/// Every time managers loads all member properies makeing some objects unnecessarly very slow.
		/// Also non changed property are refreshed every time.
		/// </summary>
		/// <returns>True if obect supports LazyLoading </returns>
		internal override bool SupportLazyLoading()
		{
			return true;
		}



		/// <summary>
		/// Uppdate values of the instance's variables after reading respective database table row.
		/// </summary>
		/// <param name="dr">Values of the database row</param>
		internal override void RefreshMember(DataRow dr)
		{
			// XMLReport is left out on purpose; it is filled only by LoadLazy.
			m_ID	 = DWConvertion.ToGuid(dr[MEMBER_ID].ToString())	;
			m_IDApplicationBookingStore	 = DWConvertion.ToGuid(dr[MEMBER_IDAPPLICATIONBOOKINGSTORE].ToString())	;

			if ((dr[MEMBER_CAPTION] is DBNull == false))
			{
				m_Caption	 = (string)dr[MEMBER_CAPTION]	;
			}
			else
			{
				m_Caption = null;
			}
			

			if ((dr[MEMBER_DESCRIPTION] is DBNull == false))
			{
				m_Description	 = (string)dr[MEMBER_DESCRIPTION]	;
			}
			else
			{
				m_Description = null;
			}
			

			if ((dr[MEMBER_YEAR] is DBNull == false))
			{
				m_Year	 = (string)dr[MEMBER_YEAR]	;
			}
			else
			{
				m_Year = null;
			}
			

			if ((dr[MEMBER_PERIOD] is DBNull == false))
			{
				m_Period	 = (string)dr[MEMBER_PERIOD]	;
			}
			else
			{
				m_Period = null;
			}
			

			if ((dr[MEMBER_VERSION] is DBNull == false))
			{
				m_Version	 = (string)dr[MEMBER_VERSION]	;
			}
			else
			{
				m_Version = null;
			}
			

			if ((dr[MEMBER_ENTITY] is DBNull == false))
			{
				m_Entity	 = (string)dr[MEMBER_ENTITY]	;
			}
			else
			{
				m_Entity = null;
			}
			
			// ReportType is converted with no DBNull check, so a DBNull value throws here.
			m_ReportType	 = Convert.ToInt32(dr[MEMBER_REPORTTYPE])	;

			// A DBNull definition reference maps to Guid.Empty, and UpdateMember maps Guid.Empty
			// back to DBNull.
			if ((dr[MEMBER_IDXMLREPORTDEFINITION] is DBNull == false))
			{
				m_IDXMLReportDefinition	 = DWConvertion.ToGuid(dr[MEMBER_IDXMLREPORTDEFINITION].ToString());
			}
			else
			{
				m_IDXMLReportDefinition = Guid.Empty;
			}
			

		}


		/// <summary>
		/// Update database's LazyLoadable member
		/// </summary>
		/// <param name="dt">Database table</param>
		/// <param name="arr">values of the database member</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// The lazy text is loaded before the row array is built; otherwise an unloaded
			// XMLReport would overwrite the stored value with an empty or null one.
			if (!LazyLoaded())
			{
				//
				// Make sure that lazy member are loaded. Member are lazy loaded if loading takes too much time. Some member types like CLOB, BLOB and TEXT are always lazy loaded.
				// Lazy loadable member contains always the full value.
				// The lazy loadable field value contains always the all the information.
				//
				LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)]	 = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDAPPLICATIONBOOKINGSTORE)]	 = m_IDApplicationBookingStore;
			arr[dt.Columns.IndexOf(MEMBER_CAPTION)]	 = m_Caption;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]	 = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_YEAR)]	 = m_Year;
			arr[dt.Columns.IndexOf(MEMBER_PERIOD)]	 = m_Period;
			arr[dt.Columns.IndexOf(MEMBER_VERSION)]	 = m_Version;
			arr[dt.Columns.IndexOf(MEMBER_ENTITY)]	 = m_Entity;
			arr[dt.Columns.IndexOf(MEMBER_REPORTTYPE)]	 = m_ReportType;
			arr[dt.Columns.IndexOf(MEMBER_XMLREPORT)]	 = m_XMLReport;
			// Guid.Empty means no definition and is written as DBNull so the column stays null,
			// not an all-zero GUID.
			if(m_IDXMLReportDefinition == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)]	 = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)]	 = m_IDXMLReportDefinition;
			}
		}



		/// <summary>
		/// Uppdate database's LazyLoadable member
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// Runs after a successful write, so the now-stored XMLReport may be freed again by
			// FreeUnchangedLazyProperties.
			m_Changed_XMLReport = false;
		}


		/// <summary>
		/// Load database's LazyLoadable member
		/// </summary>
		/// <param name="dr">values of the database member</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if ((IsValid == false))
			{
				return;
			}

			// An already loaded value is kept unless refresh is set; reloading also clears the
			// changed flag, discarding any unsaved edit.
			if ((m_Lazy_XMLReport == false || (m_Lazy_XMLReport == true && refresh == true)) )
			{
				if ((dr[MEMBER_XMLREPORT] is DBNull == false))
				{
					m_XMLReport	 = (string)dr[MEMBER_XMLREPORT];
				}
				else
				{
					m_XMLReport = null;
				}
				m_Lazy_XMLReport = true;
				m_Changed_XMLReport = false;
			}
		}


		/// <summary>
		/// Free all LazyLoadable members which are not changed
		/// </summary>
		/// <param name="recursive">Recursively free also child objects</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only unchanged text is freed; an edited value is kept until it is written, so
			// changes are not lost.
			if (m_Lazy_XMLReport == true && m_Changed_XMLReport == false)
			{
				m_Lazy_XMLReport = false;
				m_XMLReport = null;
			}
		}


		/// <summary>
		/// Update all changes made
		/// Update also child collections
		/// </summary>
		/// <returns>True if all instances are updated</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{	
			// It would be nice to update each instance only once but that is too complex to be implemented now
			// Check before IsValid is not possible because colletions from tables which contains external ID-s arent't updated 

			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if(Update(throwException) == false)
					{
						return false;
					}
				}
			}

			return true;
		}


		/// <summary>
		/// ID  getter
		/// </summary>
		public Guid ID
		{
	        get	{ return m_ID; }
		}
	
		/// <summary>
		/// Collection of ApplicationReport objects
		/// </summary>
		public ApplicationReports Parent
		{
			get
			{
				OnAccess();
				return (ApplicationReports)m_Parent;
			}
		}

		/// <summary>
		/// Identified by collection of ApplicationReportHistory objects
		/// </summary>
		public ApplicationReportHistories History
		{
			get
			{
				// A new history collection is built on every read.
				ApplicationReportHistories hsts = Root().Factory.CreateApplicationReportHistories(Root(), this);
				return hsts;
			}
		}

		/// <summary>
		/// IDApplicationBookingStore getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is a child reference and mandatory 
		/// </remarks>
		public Guid IDApplicationBookingStore
		{
			get	{ OnAccess(); return m_IDApplicationBookingStore; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_IDApplicationBookingStore = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// ApplicationBookingStore object pointed by IDApplicationBookingStore property
		/// </summary>
		public ApplicationBookingStore ApplicationBookingStore
		{
			get
			{
				OnAccess();
				// The booking store ID may be empty, and the property then returns null even
				// though the column is documented as mandatory.
				if (m_IDApplicationBookingStore != Guid.Empty)
				{ 
					ITreeBase t = Root().Cache.GetObject(m_IDApplicationBookingStore);
					if (t is ApplicationBookingStore)
					{
						return (ApplicationBookingStore)t;
					}
					ApplicationBookingStores o = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
					o.Init(WC_PREFIX + ApplicationBookingStore.Property_ID + "='" + m_IDApplicationBookingStore.ToString().ToUpper() + "'");
					return o[m_IDApplicationBookingStore];
				}

				return null;
			}
		}

		/// <summary>
		/// Caption getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 255 characters. Mandatory field 
		/// </remarks>
		public string Caption
		{
			get	{ OnAccess(); return m_Caption; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Caption = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Description getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 4000 characters.
		/// </remarks>
		public string Description
		{
			get	{ OnAccess(); return m_Description; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Description = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Year getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 255 characters. Mandatory field 
		/// </remarks>
		public string Year
		{
			get	{ OnAccess(); return m_Year; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Year = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Period getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 255 characters.
		/// </remarks>
		public string Period
		{
			get	{ OnAccess(); return m_Period; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Period = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Version getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 255 characters.
		/// </remarks>
		public string Version
		{
			get	{ OnAccess(); return m_Version; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Version = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Entity getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 255 characters.
		/// </remarks>
		public string Entity
		{
			get	{ OnAccess(); return m_Entity; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Entity = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// ReportType getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is int and mandatory 
		/// </remarks>
		public int ReportType
		{
			get	{ OnAccess(); return m_ReportType; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_ReportType = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// XMLReport getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain a reference to null 
		/// </remarks>
		public string XMLReport
		{
			get
			{
				OnAccess();
				// The load is triggered only when the member is not loaded and the object as a
				// whole is not marked lazy-loaded.
				if (m_Lazy_XMLReport == false && LazyLoaded() == false)
				{
					//
					// Lazy loadable member property is not loaded yet if it is null.
					//
					LoadLazyProperties(true);
				}

				return m_XMLReport;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_XMLReport = value;

					// Setting the value counts as loaded and changed, so a later read will not
					// reload it and FreeUnchangedLazyProperties will not drop it.
					m_Lazy_XMLReport = true;
					m_Changed_XMLReport = true;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// IDXMLReportDefinition getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is a child reference and can contain a reference to null 
		/// </remarks>
		public Guid XMLReportDefinitionID
		{
			get	{ return m_IDXMLReportDefinition; }
            // The internal setter bypasses CanChange and SetChanged.
            internal set { m_IDXMLReportDefinition = value; }
		}

		/// <summary>
		/// XMLReportDefinition object pointed by IDXMLReportDefinition property
		/// </summary>
		public XMLType XMLReportDefinition
		{
			get
			{
				OnAccess();

				if (m_IDXMLReportDefinition != Guid.Empty)
				{ 
					ITreeBase t = Root().Cache.GetObject(m_IDXMLReportDefinition);
					if (t is XMLType)
					{
						return (XMLType)t;
					}
					XMLTypes o = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					o.Init(WC_PREFIX + XMLType.Property_ID + "='" + m_IDXMLReportDefinition.ToString().ToUpper() + "'");
					return o[m_IDXMLReportDefinition];
				}

				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					if (value != null)
					{
						// A definition from another root, or null, silently clears the reference
						// instead of throwing, unlike the DatabaseProvider setter.
						if (Root() == value.Root())
						{
							m_IDXMLReportDefinition = value.Identification();
						}
						else
						{
							m_IDXMLReportDefinition = Guid.Empty; // no reference
						}
					}
					else
					{
						m_IDXMLReportDefinition = Guid.Empty;
					}

					SetChanged();
				}
			}
		}
	}
}
