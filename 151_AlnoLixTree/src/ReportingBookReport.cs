/*
 * Maps one row of an eight-column table onto typed fields and back. RefreshMember reads a DataRow
 * into the fields, and UpdateMember writes them into an object array indexed by the table's column
 * positions. XMLSelection is loaded lazily: LoadLazy fills it and marks it loaded,
 * FreeUnchangedLazyProperties drops it again unless it was edited, and UpdateMember forces loading
 * first so the stored value is written back. Reference properties turn stored GUIDs into objects
 * through the root cache, falling back to a collection filtered on ID. Every public setter goes
 * through CanChange and, on success, SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>Is the builded <tt>DataObjet</tt> of ReportingBookReport.</summary>
	public class ReportingBookReport : DataObjectBase
	{
		// static references to DW repository.......................................
		internal const string CLASSNAME = "ReportingBookReport";
		internal const string OBJECT_TYPE = "ReportingBookReport";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names of the backing table. RefreshMember, UpdateMember and DataMembers all index
		/// rows by these strings, so each one must match a real column.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGBOOK = "IDReportingBook";
		internal const string MEMBER_IDREPORTINGREPORT = "IDReportingReport";
		internal const string MEMBER_POSITION = "Position";
		internal const string MEMBER_IDREPORTINGBOOKREPORTTYPE = "IDReportingBookReportType";
		internal const string MEMBER_XMLSELECTION = "XMLSelection";
		/// <summary>
		/// IDXMLSelection is the only column whose DBNull is handled on both sides: DBNull reads as
		/// Guid.Empty, and Guid.Empty is written back as DBNull.
		/// </summary>
		internal const string MEMBER_IDXMLSELECTION = "IDXMLSelection";
		internal const string MEMBER_ISCHILD = "IsChild";


		// member accessors for DW repository.......................................
        
        public static string Property_ID
        {
        	// Returns the column-name constant, so code outside the assembly can name the column
        	// without the internal const.
        	get { return MEMBER_ID; }
        }
                
        public static string Property_IDReportingBook
        {
        	get { return MEMBER_IDREPORTINGBOOK; }
        }
                
        public static string Property_IDReportingReport
        {
        	get { return MEMBER_IDREPORTINGREPORT; }
        }
                
        public static string Property_Position
        {
        	get { return MEMBER_POSITION; }
        }
                
        public static string Property_IDReportingBookReportType
        {
        	get { return MEMBER_IDREPORTINGBOOKREPORTTYPE; }
        }
                
        public static string Property_XMLSelection
        {
        	get { return MEMBER_XMLSELECTION; }
        }
                
        public static string Property_IDXMLSelection
        {
        	get { return MEMBER_IDXMLSELECTION; }
        }
                
        public static string Property_IsChild
        {
        	get { return MEMBER_ISCHILD; }
        }
                

		/// <summary>
		/// Builds a new collection on each call, listing all eight columns in declaration order.
		/// </summary>
		internal override StringCollection DataMembers()
        {
			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDREPORTINGBOOK,
				MEMBER_IDREPORTINGREPORT,
				MEMBER_POSITION,
				MEMBER_IDREPORTINGBOOKREPORTTYPE,
				MEMBER_XMLSELECTION,
				MEMBER_IDXMLSELECTION,
				MEMBER_ISCHILD
			};
        }


		// object constructor.......................................................

		// prevents direct creation, CreateObject should be used instead
		protected internal ReportingBookReport(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		// gives identification of the object
		public override Guid Identification()
		{
			return m_ID;
		}

		// fix identification of the object (for internal use only)
		internal override void Identification(Guid ID)
		{
			// Sets m_ID directly, skipping both CanChange and SetChanged.
			m_ID = ID;
		}

		// determines name of column used for identification
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		// determine if this class is supported by SSO
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		// determine if this class has multiple Parent types
		internal override bool MultipleParentType()
		{
			return true;
		}

		// gives internal name of identification of the object
		public override string IdentificationName()
		{
			return String.Empty;
		}

		// gives name of the object type
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		// gives object type name of the object
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		// refreshes all known collections dependent on this object
		protected override void RefreshCollections()
		{
		}

		// make the ObjectName unique
		protected override bool MakeNameUnique() 
		{
			return false;
		}

		// clears values of member variables
		protected internal override void Clear()
		{
			// Runs base.Clear first, then resets the seven data fields. m_ID and the two
			// XMLSelection flags are left as they are.
			base.Clear();
			m_IDReportingBook = Guid.Empty;
			m_IDReportingReport = Guid.Empty;
			m_Position = 0;
			m_IDReportingBookReportType = Guid.Empty;
			m_XMLSelection = null;
			m_IDXMLSelection = Guid.Empty;
			m_IsChild = false;
		}

		internal override bool SupportLazyLoading()
		{
			// Returns true because XMLSelection is a lazily loaded column, unlike the permission
			// class, which returns false.
			return true;
		}

		// update data member from DataRow
		internal override void RefreshMember(DataRow dr)
		{
			// GUID columns go through ToString and then DWConvertion.ToGuid rather than a direct
			// cast.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReportingBook = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOK].ToString());
			m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
			// Convert.ToInt32 throws InvalidCastException on DBNull, so the Position column must
			// hold a value in every row read here.
			m_Position = Convert.ToInt32(dr[MEMBER_POSITION]);
			m_IDReportingBookReportType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOKREPORTTYPE].ToString());
			// Example: a row whose IDXMLSelection is DBNull leaves m_IDXMLSelection as Guid.Empty,
			// so the XMLType getter later returns null for it.
			if (!(dr[MEMBER_IDXMLSELECTION] is DBNull))
			{
				m_IDXMLSelection = DWConvertion.ToGuid(dr[MEMBER_IDXMLSELECTION].ToString());
			}
			else
			{
				m_IDXMLSelection = Guid.Empty;
			}
			m_IsChild = DWConvertion.ToBoolean(dr[MEMBER_ISCHILD]);
		}

		// fills data row with data from object members
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loads lazy properties before filling the array. Otherwise an unloaded m_XMLSelection
			// (null after Clear or FreeUnchangedLazyProperties) would be written over the stored
			// XML.
			if (!LazyLoaded()) 
				LoadLazyProperties(true);
			// DataColumnCollection.IndexOf returns -1 for an unknown name, and indexing the array
			// with -1 throws. Every member column must therefore exist in dt.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOK)] = m_IDReportingBook;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = m_IDReportingReport;
			arr[dt.Columns.IndexOf(MEMBER_POSITION)] = m_Position;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOKREPORTTYPE)] = m_IDReportingBookReportType;
			arr[dt.Columns.IndexOf(MEMBER_XMLSELECTION)] = m_XMLSelection;
			// Reverse of the read in RefreshMember: Guid.Empty becomes DBNull, so an unset XML
			// type is stored as null rather than as an all-zero GUID.
			if (m_IDXMLSelection == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLSELECTION)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLSELECTION)] = m_IDXMLSelection;
			}
			arr[dt.Columns.IndexOf(MEMBER_ISCHILD)] = m_IsChild;
		}

		protected override void UpdateMemberFinished()
		{
			// Clears the changed flag after a write, so a later FreeUnchangedLazyProperties may
			// release the saved XML.
			m_Changed_XMLSelection = false;
		}

		// loads lazy property values from datarow
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
        		// Reduces to "not yet loaded, or refresh requested". With m_Lazy_XMLSelection true
        		// and refresh false, the field keeps its value, including an unsaved edit. With
        		// refresh true, the row value replaces it.
        		if (!m_Lazy_XMLSelection || (m_Lazy_XMLSelection && refresh != false))
        		{
					// A non-null value is cast straight to string, so the column must hold text.
					if (!(dr[MEMBER_XMLSELECTION] is DBNull))
					{
						m_XMLSelection = (string) dr[MEMBER_XMLSELECTION];
					}
					else
					{
						m_XMLSelection = null;
					}
					// Marks the value as loaded and as matching the row.
					m_Lazy_XMLSelection = true;
					m_Changed_XMLSelection = false;
        		}
			}
		}

		// frees large lazy loaded properies that did not change
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a loaded value that was not edited is released, so edits waiting for
			// UpdateMember are kept.
			if ((m_Lazy_XMLSelection) && (!m_Changed_XMLSelection))
			{
				m_Lazy_XMLSelection = false;
				m_XMLSelection = null;
			}
		}

		// update all modified objects (no specific Childs)
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects that are checked out or new are written. The method returns false
			// only when Update does, and returns true when nothing needed writing.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
			}
			return true;
		}

		// internal member variables...............................................
		private Guid m_ID;

		private Guid m_IDReportingBook;

		private Guid m_IDReportingReport;

		private Int32 m_Position;

		private Guid m_IDReportingBookReportType;

		/// <summary>
		/// m_Lazy_XMLSelection tells whether m_XMLSelection holds the loaded or assigned value.
		/// m_Changed_XMLSelection tells whether it was set since the last load or write.
		/// </summary>
		private String m_XMLSelection;
		private bool m_Lazy_XMLSelection;
		private bool m_Changed_XMLSelection;

		private Guid m_IDXMLSelection;

		private Boolean m_IsChild;


        /// <summary>
		/// GUID identifier of item
		/// </summary>
		public Guid ID {
			get {
				return m_ID;
			}
		}

		// member properties........................................................

		/// <summary>Gives <tt>ReportingBookReports</tt> Collection the object belongs to.</summary>
		public ReportingBookReports Parent {
			get {
				// Calls OnAccess before the cast. m_Parent must be a ReportingBookReports
				// instance, or the cast throws InvalidCastException.
				OnAccess();
				return (ReportingBookReports) m_Parent;
			}
		}

		/// <summary>Gives instance of  DataCollection of ItemsHistory..</summary>
		public ReportingBookReportHistories History {
			get {
				// Creates a new histories collection from the root factory on every access,
				// passing this object.
				ReportingBookReportHistories _CheckedData = this.Root().Factory.CreateReportingBookReportHistories(this.Root(), this);
				return _CheckedData;
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #ReportingBook ReportingBook} for more work with object</p>
		/// </summary>
		public Guid ReportingBookID {
			get {
				return m_IDReportingBook;
			}
			internal set {
				m_IDReportingBook = value;
			}
		}

		/// <summary>Reference to object on the <tt>ReportingBook</tt> side of relation.<br>
		/// Mandatory property.</summary>
		public ReportingBook ReportingBook {
			get {
				// Looks up the cached object first. On a miss or a different type, it loads a
				// ReportingBooks collection filtered by the upper-case GUID and returns its entry
				// for that ID. An empty GUID throws instead of returning null.
				if (m_IDReportingBook != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDReportingBook);
					if (_CheckedReference is AlnoLix.Tree.ReportingBook)
					{
						return (ReportingBook) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.ReportingBooks _CheckedDataSpecial = this.Root().Factory.CreateReportingBooks(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingBook.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDReportingBook];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBook");
				}
			}
			set {
				// Order in the setter: optional OnAccess, then CanChange. Null throws
				// DWCoreEmptyArgumentException and a value from another root throws
				// InconsistentMemberPropertyException. SetChanged runs only when neither throws.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDReportingBook = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingBook");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #ReportingReport ReportingReport} for more work with object</p>
		/// </summary>
		public Guid ReportingReportID {
			get {
				return m_IDReportingReport;
			}
			internal set {
				m_IDReportingReport = value;
			}
		}

		/// <summary>Reference to object on the <tt>ReportingReport</tt> side of relation.<br>
		/// Mandatory property.</summary>
		public ReportingReport ReportingReport {
			get {
				// Same cache-then-collection lookup as ReportingBook, on m_IDReportingReport.
				if (m_IDReportingReport != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDReportingReport);
					if (_CheckedReference is AlnoLix.Tree.ReportingReport)
					{
						return (ReportingReport) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.ReportingReports _CheckedDataSpecial = this.Root().Factory.CreateReportingReports(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingReport.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDReportingReport];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDReportingReport = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingReport");
					}
					SetChanged();
				}
			}
		}

		/// <summary>Position</summary>
		public Int32 Position {
			get {
				// Position calls OnAccess in its getter, whereas the GUID ...ID properties return
				// their fields without it.
				OnAccess();
				return m_Position;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Position = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Instance of <tt>EReportingBookReportType</tt> Enum type based-property.
		/// <p>See {@link #ReportingBookReportType ReportingBookReportType} for more work
		/// with object</p>
		/// </summary>
		public EReportingBookReportType ReportingBookReportTypeEnum {
			get {
				OnAccess();
				System.Type _CheckedEnum = typeof(EReportingBookReportType);
				// Reverse lookup by reflection: scans the public static fields of the enum for an
				// EnumMetaIdentificationAttribute whose ID equals the stored GUID in upper-case
				// "D" form. An attribute ID in lower case or another format never matches, and no
				// match yields Unknown.
				foreach (System.Reflection.FieldInfo fi in _CheckedEnum.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					for (int i=0; i<fi.GetCustomAttributes(false).Length; i++)
					{
						if (fi.GetCustomAttributes(false)[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDReportingBookReportType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) fi.GetCustomAttributes(false)[i]).ID)
						{
							// For a static field the instance argument of FieldInfo.GetValue is
							// ignored, so passing fi returns the enum constant.
							return (EReportingBookReportType) fi.GetValue(fi);
						}
					}
				}
				return EReportingBookReportType.Unknown;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				System.Type _CheckedEnum = value.GetType();
				// For a value that is not a named member, ToString yields a number and GetField
				// returns null. In that case nothing is assigned and SetChanged is not called.
				System.Reflection.FieldInfo _CheckedInfo = _CheckedEnum.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (CanChange(true) && _CheckedInfo != null)
				{
					for (int i=0; i<_CheckedInfo.GetCustomAttributes(false).Length; i++)
					{
						if (_CheckedInfo.GetCustomAttributes(false)[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// new Guid throws FormatException when the attribute ID is not a valid
							// GUID string. SetChanged runs once per matching attribute.
							m_IDReportingBookReportType = new Guid(((EnumMetaIdentificationAttribute) _CheckedInfo.GetCustomAttributes(false)[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #ReportingBookReportType ReportingBookReportType} for more work
		/// with object</p>
		/// </summary>
		public Guid ReportingBookReportTypeID {
			get {
				return m_IDReportingBookReportType;
			}
			internal set {
				m_IDReportingBookReportType = value;
			}
		}

		/// <summary>Reference to object on the <tt>ReportingBookReportType</tt> side of relation.<br>
		/// Mandatory property.</summary>
		public ReportingBookReportType ReportingBookReportType {
			get {
				// Same lookup pattern as the other mandatory references; an empty GUID throws
				// EmptyMemberPropertyException.
				if (m_IDReportingBookReportType != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDReportingBookReportType);
					if (_CheckedReference is AlnoLix.Tree.ReportingBookReportType)
					{
						return (ReportingBookReportType) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.ReportingBookReportTypes _CheckedDataSpecial = this.Root().Factory.CreateReportingBookReportTypes(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingBookReportType.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDReportingBookReportType];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookReportType");
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDReportingBookReportType = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingBookReportType");
					}
					SetChanged();
				}
			}
		}

		/// <summary>XMLSelection</summary>
		public String XMLSelection {
			get {
				OnAccess();
				// Loads only when this property is not yet loaded and LazyLoaded reports false.
				// Otherwise it returns the current field, which may be null.
				if (!m_Lazy_XMLSelection)
				{
					if (!this.LazyLoaded()) LoadLazyProperties(true);
				}
				return m_XMLSelection;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Marks the value as loaded and changed. FreeUnchangedLazyProperties then
					// keeps it, and LoadLazy without refresh does not overwrite it.
					m_XMLSelection = value;
					m_Lazy_XMLSelection = true;
					m_Changed_XMLSelection = true;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #XMLType XMLType} for more work with object</p>
		/// </summary>
		public Guid XMLTypeID {
			get {
				return m_IDXMLSelection;
			}
			internal set {
				m_IDXMLSelection = value;
			}
		}

		/// <summary>Reference to object on the XMLType side of relation. In unspecified
		/// situation return <tt>null</tt>.</summary>
		public XMLType XMLType {
			get {
				// Optional reference: Guid.Empty returns null instead of throwing as the mandatory
				// references do.
				if (m_IDXMLSelection != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDXMLSelection);
					if (_CheckedReference is AlnoLix.Tree.XMLType)
					{
						return (XMLType) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.XMLTypes _CheckedDataSpecial = this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDXMLSelection.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDXMLSelection];
					}
				} else {
					return null;
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Unlike the mandatory setters, null or an object from another root clears the
					// reference to Guid.Empty instead of throwing. SetChanged is called in all
					// three cases.
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDXMLSelection = value.Identification();
						} else {
							m_IDXMLSelection = Guid.Empty;
						}
					} else {
						m_IDXMLSelection = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// <summary>IsChild</summary>
		public Boolean IsChild {
			get {
				// Calls OnAccess before returning the flag, as Position does.
				OnAccess();
				return m_IsChild;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_IsChild = value;
					SetChanged();
				}
			}
		}
	}
}
