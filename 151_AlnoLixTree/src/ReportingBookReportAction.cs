/*
 * Represents one stored row that links a reporting book and a reporting report to an XML action
 * text and an optional action-definition id. RefreshMember copies the key columns from a DataRow.
 * The XML text is loaded lazily through LoadLazy on the first read of XMLAction, and
 * FreeUnchangedLazyProperties can drop it again while it is unedited. UpdateMember writes every
 * field into the row values for a save, loading lazy properties first, and UpdateMemberFinished
 * then clears the edit flag. The navigation properties resolve referenced objects from the root
 * cache, or else from a collection filtered by id.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;
namespace AlnoLix.Tree {
	public class ReportingBookReportAction : DataObjectBase {
		#region Consts
		internal const string CLASSNAME = "ReportingBookReportAction";
		internal const string OBJECT_TYPE = "ReportingBookReportAction";
		/// <summary>
		/// Returned by IsSsoMember, so objects of this type report that they are not SSO members.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGBOOK = "IDReportingBook";
		internal const string MEMBER_IDREPORTINGREPORT = "IDReportingReport";
		internal const string MEMBER_XMLACTION = "XMLAction";
		internal const string MEMBER_IDXMLACTIONDEFINITION = "IDXMLActionDefinition";
		#endregion
		#region Members
		private Guid m_ID;
		private Guid m_IDReportingBook;
		private Guid m_IDReportingReport;
		private String m_XMLAction;
		/// <summary>
		/// True once m_XMLAction holds a loaded or assigned value; m_Changed_XMLAction marks an
		/// assignment not yet saved, which keeps the text from being freed.
		/// </summary>
		private bool m_Lazy_XMLAction;
		private bool m_Changed_XMLAction;
		private Guid m_IDXMLActionDefinition;
        #endregion
        #region Properties
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDReportingBook { get { return MEMBER_IDREPORTINGBOOK; } }
        public static string Property_IDReportingReport { get { return MEMBER_IDREPORTINGREPORT; } }
        public static string Property_XMLAction { get { return MEMBER_XMLACTION; } }
        public static string Property_IDXMLActionDefinition { get { return MEMBER_IDXMLACTIONDEFINITION; } }
        #endregion
		#region Construction & Destruction
		/// <summary>
		/// Builds a new collection on each call, listing the five column names this object reads
		/// and writes.
		/// </summary>
		internal override StringCollection DataMembers() {
			StringCollection _DataMembers = new StringCollection();
			_DataMembers.Add(MEMBER_ID);
			_DataMembers.Add(MEMBER_IDREPORTINGBOOK);
			_DataMembers.Add(MEMBER_IDREPORTINGREPORT);
			_DataMembers.Add(MEMBER_XMLACTION);
			_DataMembers.Add(MEMBER_IDXMLACTIONDEFINITION);
			return _DataMembers;
		}
		protected internal ReportingBookReportAction(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly) {
		}
		#endregion
		#region Methods
		public override Guid Identification() {
			return m_ID;
		}
		// this function is visiable to the assembly only  
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}
		// this function is visiable to the assembly only  
		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}
		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType() {
			return true;
		}
		public override string IdentificationName() {
			return string.Empty;
		}
		public override String ObjectType() {
			return ReportingBookReportAction.OBJECT_TYPE;
		}
		public static string ObjectName() {
			return OBJECT_TYPE;
		}
		protected override void RefreshCollections() {
			// There are no child collections, so the body does nothing.
			if (ID != Guid.Empty) { }
		}
		protected override bool MakeNameUnique() {
			return false;
		}
		protected internal override void Clear() {
			// Resets the reference ids and the XML text to their empty state and marks the text as
			// not loaded; m_ID is not reset here.
			base.Clear();
			m_IDReportingBook = Guid.Empty;
			m_IDReportingReport = Guid.Empty;
			m_XMLAction = null;
			m_Lazy_XMLAction = false;
			m_Changed_XMLAction = false;
			m_IDXMLActionDefinition = Guid.Empty;
		}
		internal override bool SupportLazyLoading() {
			return true;
		}
		// this function is __ONLY__ called when saving(add or update) this object the database.
		// allows access to protected members 
		// this function is visiable to the assembly only 
		internal override void RefreshMember(System.Data.DataRow dr) {
			// Only the key columns are read here; XMLAction is left for LoadLazy. The definition
			// column may be DBNull, which maps to Guid.Empty.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReportingBook = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOK].ToString());
			m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
			if (!(dr[MEMBER_IDXMLACTIONDEFINITION] is System.DBNull)) 
			    m_IDXMLActionDefinition =DWConvertion.ToGuid(dr[MEMBER_IDXMLACTIONDEFINITION].ToString());
			else
				m_IDXMLActionDefinition = Guid.Empty;
		}
		// this function is __ONLY__ called when updating this object to the database.
		// allows access to protected members 
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
			// Loads lazy data first, so a freed or never-loaded XML text is written as its stored
			// value rather than null.
			if (!LazyLoaded())
				LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOK)] = m_IDReportingBook;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = m_IDReportingReport;
			arr[dt.Columns.IndexOf(MEMBER_XMLACTION)] = m_XMLAction;
			// An empty definition id is saved as DBNull, mirroring how RefreshMember reads it
			// back.
			if (m_IDXMLActionDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLACTIONDEFINITION)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLACTIONDEFINITION)] = m_IDXMLActionDefinition;
		}
		// this function is __ONLY__ called after updating this object to the database.
		// allows access to protected members 
		protected override void UpdateMemberFinished() {
			// After a save the text counts as unchanged again, so FreeUnchangedLazyProperties may
			// release it.
			m_Changed_XMLAction = false;
		}
		// this function is __ONLY__ called when loading(refresh) this object from the database.
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
			if (!IsValid)
				return;
			// A value that is already loaded is kept unless refresh is true; a refresh rereads the
			// column and clears the change flag, replacing any value set locally.
			if (m_Lazy_XMLAction && !refresh) // no need to load allready loaded properites
				return;
			// A DBNull column becomes null, so a stored null and a freed value look alike until
			// m_Lazy_XMLAction is checked.
			if (!(dr[MEMBER_XMLACTION] is System.DBNull)) 
				m_XMLAction = (String)dr[MEMBER_XMLACTION];
			else
				m_XMLAction = null;
			m_Lazy_XMLAction = true;
			m_Changed_XMLAction = false;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive) {
			// Only loaded text that has not been edited is released; an edited value stays until
			// it is saved.
			if (m_Lazy_XMLAction && !m_Changed_XMLAction) {
				m_Lazy_XMLAction = false;
				m_XMLAction = null;
			}
		}
		/// <summary>
		/// Returns true without saving when the object is invalid, or is neither checked out nor
		/// new; only a failed Update yields false.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (!IsValid)
				return true;
			if (!IsCheckedout && !IsNew)
				return true;
			if (!Update(throwException))
				return false;
			return true;
		}
		#endregion
		#region Properties
		public Guid ID { get { return m_ID; } }
        /// <summary>
        /// Returns the ReportingBookReportActions that contains this object.
        /// </summary>
        public ReportingBookReportActions Parent { get { OnAccess(); return (ReportingBookReportActions)m_Parent; } }

        /// <summary>
        /// Returns the ReportingBookReportActionHistories for this object.
        /// </summary>
        public ReportingBookReportActionHistories History
        {
            get
            {
                // Creates a new history collection through the factory on every access; nothing is
                // cached in this object.
                ReportingBookReportActionHistories collection = Root().Factory.CreateReportingBookReportActionHistories(Root(), this);
                return collection;
            }
        }
		

		#region IDReportingBook
		/// <summary>
		/// Returns the guid for parent ReportingBook
		/// </summary>
		public Guid ReportingBookID {
			get { return m_IDReportingBook; }
			internal set { m_IDReportingBook = value; }
		}
		/// <summary>
		/// Returns the parent ReportingBook object
		/// </summary>
		public ReportingBook ReportingBook {
			get {
				if (ReportingBookID != Guid.Empty) {
					// Looks in the root cache first. On a miss it builds a collection filtered by
					// the upper-cased id, for example ID='0A1B…', and returns the matching entry
					// from it.
					ITreeBase item = Root().Cache.GetObject( ReportingBookID);
					if (item is ReportingBook)
						return (ReportingBook)item;
					ReportingBooks pColl = Root().Factory.CreateReportingBooks(null, IsReadOnly);
					pColl.Init(WC_PREFIX + "ID='" + ReportingBookID.ToString().ToUpper() + "'");
					return pColl[ReportingBookID];
				}
				// An empty ReportingBookID throws rather than returning null, unlike XMLType.
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingBook");
			}
			set {
                // Refreshes first only when the root allows it. Nothing changes unless
                // CanChange(true) passes. A null value or one from another root throws, and
                // SetChanged runs only after the id is stored.
                if (Root().AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true)) {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDReportingBook = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ReportingBook");
					SetChanged();
				}
			}
		}
		#endregion
		#region IDReportingReport
		/// <summary>
		/// Returns the guid for parent ReportingReport
		/// </summary>
		public Guid ReportingReportID {
			get { return m_IDReportingReport; }
			internal set { m_IDReportingReport = value; }
		}
		/// <summary>
		/// Returns the parent ReportingReport object.
		/// </summary>
		public ReportingReport ReportingReport {
			get {
				if (ReportingReportID != Guid.Empty) {
					// Same lookup as ReportingBook: the cache first, then a collection filtered by
					// the upper-cased id.
					ITreeBase item = Root().Cache.GetObject(ReportingReportID);
					if (item is ReportingReport)
						return (ReportingReport)item;
					ReportingReports pColl = Root().Factory.CreateReportingReports(null, IsReadOnly);
					pColl.Init(WC_PREFIX + "ID='" + ReportingReportID.ToString().ToUpper() + "'");
					return pColl[ReportingReportID];
				}
				// An empty ReportingReportID throws.
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingReport");
			}
			set {
                // Same rules as the ReportingBook setter: a null value or one from a different
                // root throws before SetChanged.
                if (Root().AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true)) {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDReportingReport = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ReportingReport");
					SetChanged();
				}
			}
		}
		#endregion
		#region XMLAction
		public String XMLAction {
			get {
				OnAccess();
				// Calls LoadLazyProperties only when this field is not loaded and the object does
				// not already count as lazily loaded.
				if (!m_Lazy_XMLAction) // in case the object does not have lazy properties loaded, load all lazy properties
					if (!LazyLoaded())
						LoadLazyProperties(true);
				return m_XMLAction;
			}
			set {
                if (Root().AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true)) {
					// Assigning marks the text as loaded and changed, so the getter won't reload
					// it and FreeUnchangedLazyProperties won't discard it before the save.
					m_XMLAction = value;
					m_Lazy_XMLAction = true;
					m_Changed_XMLAction= true;
					SetChanged();
				}
			}
		}
		#endregion
		#region IDXMLActionDefinition
		/// <summary>
		/// Returns the guid for parent XMLActionDefinition. 
		/// </summary>
		public Guid XMLTypeID {
			get { return m_IDXMLActionDefinition; }
			internal set { m_IDXMLActionDefinition = value; }
		}
		/// <summary>
		/// Returns the parent XMLActionDefinition object. 
		/// </summary>
		public XMLType XMLType {
			get {
				// An empty definition id returns null instead of throwing, because this reference
				// is optional.
				if (m_IDXMLActionDefinition != Guid.Empty) {
					ITreeBase item = Root().Cache.GetObject(m_IDXMLActionDefinition);
					if (item is XMLType)
						return (XMLType)item;
					XMLTypes pColl = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					pColl.Init(WC_PREFIX + "ID='" + m_IDXMLActionDefinition.ToString().ToUpper() + "'");
					return pColl[m_IDXMLActionDefinition];
				}
				return null;
			}
			set {
                if (Root().AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true)) {
                    // This setter never throws on its value. A null value or one from another root
                    // clears the reference to Guid.Empty, which is saved as DBNull.
                    if (value!=null) {
                        if (Root() == value.Root())
                            m_IDXMLActionDefinition = value.Identification();
                        else
                            m_IDXMLActionDefinition = Guid.Empty;
                    }
                    else
                        m_IDXMLActionDefinition = Guid.Empty;
                    SetChanged();
				}
			}
		}
		#endregion
		#endregion

	}
}
