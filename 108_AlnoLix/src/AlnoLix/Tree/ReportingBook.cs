/*
 * Maps one reporting-book row to an in-memory object and back. RefreshMember copies a DataRow into
 * the fields, the property setters change them only when CanChange allows and then call
 * SetChanged, and UpdateMember writes them into a row array for saving. The three XML text columns
 * are handled apart: LoadLazy fills them, per-column loaded and changed flags track them, and
 * FreeUnchangedLazyProperties drops the unedited ones. Referenced objects are stored as Guids and
 * resolved on read through the root's cache or a one-row collection. The seven child collections
 * are built on first read and are refreshed, unloaded and saved through this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;
using ZalneZa.Common;

namespace AlnoLix.Tree
{

	/// <summary>
	/// One node of the tree, bound to the row whose ID column equals m_ID; the parent collection
	/// passed to the constructor can be replaced later by the IDReportingParentBookFolder setter.
	/// </summary>
	public class ReportingBook : DataObjectBase
	{
		/// <summary>
		/// These constants hide the base class members of the same name with their own values, so
		/// code that reads them through this type gets the reporting-book values.
		/// </summary>
		internal new const string CLASSNAME = "ReportingBook";
		internal new const string OBJECT_TYPE = "ReportingBook";
		internal new const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names of the book's data row and table; RefreshMember, UpdateMember and LoadLazy
		/// index rows and tables by these strings, so each must match a real column exactly.
		/// </summary>
		internal new const string MEMBER_ID = "ID";
		internal new const string MEMBER_IDREPORTINGPARENTBOOKFOLDER = "IDReportingParentBookFolder";
		internal new const string MEMBER_NAME = "Name";
		internal new const string MEMBER_DESCRIPTION = "Description";
		internal new const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal new const string MEMBER_CHILDORDER = "ChildOrder";
		internal new const string MEMBER_ISPRINTABLE = "IsPrintable";
		internal new const string MEMBER_ISSCHEDULABLE = "IsSchedulable";
		internal new const string MEMBER_EDITMODE = "EditMode";
		internal new const string MEMBER_XMLSETTINGS = "XMLSettings";
		internal new const string MEMBER_IDXMLSETTINGSDEFINITION = "IDXMLSettingsDefinition";
		internal new const string MEMBER_XMLTOC = "XMLToc";
		internal new const string MEMBER_IDXMLTOCDEFINITION = "IDXMLTocDefinition";
		internal new const string MEMBER_XMLPAGESETTINGS = "XMLPageSettings";
		internal new const string MEMBER_IDXMLPAGESETTINGSDEFINITION = "IDXMLPageSettingsDefinition";
		internal new const string MEMBER_ISDYNAMIC = "IsDynamic";
		internal new const string MEMBER_REPORTLAYOUTMODE = "ReportLayoutMode";
		internal new const string MEMBER_IDREPORTINGBOOKTYPE = "IDReportingBookType";
		internal new const string MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";

		/// <summary>
		/// Backing field for Oid, created on its first read and reused after that.
		/// </summary>
		private ObjectId _id;

		private Guid m_ID;
		private Guid m_IDReportingParentBookFolder;
		private string m_Description;
		private Guid m_IDProjectNameSharedString;
		private double m_ChildOrder;
		private bool m_IsPrintable;
		private bool m_IsSchedulable;
		private int m_EditMode;
		private string m_XMLSettings;
		/// <summary>
		/// For each XML column, the Lazy flag is true while the text is held in memory, whether it
		/// was loaded or set, and the Changed flag is true from a setter call until the next save;
		/// FreeUnchangedLazyProperties may drop the text only when Lazy is true and Changed is
		/// false.
		/// </summary>
		private bool m_Lazy_XMLSettings;
		private bool m_Changed_XMLSettings;
		private Guid m_IDXMLSettingsDefinition;
		private string m_XMLToc;
		private bool m_Lazy_XMLToc;
		private bool m_Changed_XMLToc;
		private Guid m_IDXMLTocDefinition;
		private string m_XMLPageSettings;
		private bool m_Lazy_XMLPageSettings;
		private bool m_Changed_XMLPageSettings;
		private Guid m_IDXMLPageSettingsDefinition;
		private bool m_IsDynamic;
		private int m_ReportLayoutMode;
		private Guid m_IDReportingBookType;
		private Guid m_IDProjectDescSharedString;

		/// <summary>
		/// Child collections stay null until their property is first read for a book with a
		/// non-empty ID, and Clear sets them back to null so the next read builds them again.
		/// </summary>
		private ReportingSchedules m_ReportingSchedules;
		private ReportingBookReports m_ReportingBookReports;
		private ReportingBookReportActions m_ReportingBookReportActions;
		private ReportingBookUserPermissions m_ReportingBookUserPermissions;
		private ReportingBookRoleSettings m_ReportingBookRoleSettings;
		private ReportingBookRolePermissions m_ReportingBookRolePermissions;
		private ReportingBookUserSettings m_ReportingBookUserSettings;

		/// <summary>
		/// Public read-only aliases of the column names, so other code can name a column without
		/// reaching the internal constants.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDReportingParentBookFolder { get { return MEMBER_IDREPORTINGPARENTBOOKFOLDER; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IDProjectNameSharedString { get { return MEMBER_IDPROJECTNAMESHAREDSTRING; } }
		public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }
		public static string Property_IsPrintable { get { return MEMBER_ISPRINTABLE; } }
		public static string Property_IsSchedulable { get { return MEMBER_ISSCHEDULABLE; } }
		public static string Property_EditMode { get { return MEMBER_EDITMODE; } }
		public static string Property_XMLSettings { get { return MEMBER_XMLSETTINGS; } }
		public static string Property_IDXMLSettingsDefinition { get { return MEMBER_IDXMLSETTINGSDEFINITION; } }
		public static string Property_XMLToc { get { return MEMBER_XMLTOC; } }
		public static string Property_IDXMLTocDefinition { get { return MEMBER_IDXMLTOCDEFINITION; } }
		public static string Property_XMLPageSettings { get { return MEMBER_XMLPAGESETTINGS; } }
		public static string Property_IDXMLPageSettingsDefinition { get { return MEMBER_IDXMLPAGESETTINGSDEFINITION; } }
		public static string Property_IsDynamic { get { return MEMBER_ISDYNAMIC; } }
		public static string Property_ReportLayoutMode { get { return MEMBER_REPORTLAYOUTMODE; } }
		public static string Property_IDReportingBookType { get { return MEMBER_IDREPORTINGBOOKTYPE; } }
		public static string Property_IDProjectDescSharedString { get { return MEMBER_IDPROJECTDESCSHAREDSTRING; } }

		/// <summary>
		/// Builds a new collection on each call, holding all nineteen column names in the same
		/// order as the constants; the three XML columns are included here even though their values
		/// arrive through LoadLazy.
		/// </summary>
		internal override StringCollection DataMembers()
		{

			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDREPORTINGPARENTBOOKFOLDER, 
				MEMBER_NAME, 
				MEMBER_DESCRIPTION,
				MEMBER_IDPROJECTNAMESHAREDSTRING,
				MEMBER_CHILDORDER,
				MEMBER_ISPRINTABLE, 
				MEMBER_ISSCHEDULABLE, 
				MEMBER_EDITMODE, 
				MEMBER_XMLSETTINGS, 
				MEMBER_IDXMLSETTINGSDEFINITION, 
				MEMBER_XMLTOC, 
				MEMBER_IDXMLTOCDEFINITION, 
				MEMBER_XMLPAGESETTINGS, 
				MEMBER_IDXMLPAGESETTINGSDEFINITION, 
				MEMBER_ISDYNAMIC, 
				MEMBER_REPORTLAYOUTMODE, 
				MEMBER_IDREPORTINGBOOKTYPE, 
				MEMBER_IDPROJECTDESCSHAREDSTRING
			};
		}



        /// <summary>
        /// Starts as an empty string rather than null, and Clear resets it to "" as well, so
        /// IdentificationName returns a string before any row is read.
        /// </summary>
        private string m_Name = "";


		protected internal ReportingBook(DataCollectionBase<ReportingBook> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
			
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Writes the key straight into the field, with no CanChange check and no SetChanged call.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;

		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return false;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Calls OnAccess before returning the name, as the other member getters do before they
		/// read a field.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return ReportingBook.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ReportingBook.OBJECT_TYPE;
		}
		


		/// <summary>
		/// Does nothing for a book that has no ID yet. Otherwise it calls ForceRefresh only on
		/// collections that have already been built; collections never read stay null and are
		/// loaded fresh on their first access.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
			{
				return;
			}
			if (m_ReportingSchedules != null)
				m_ReportingSchedules.ForceRefresh();
			if (m_ReportingBookReports != null)
				m_ReportingBookReports.ForceRefresh();
			if (m_ReportingBookReportActions != null)
				m_ReportingBookReportActions.ForceRefresh();
			if (m_ReportingBookUserPermissions != null)
				m_ReportingBookUserPermissions.ForceRefresh();
			if (m_ReportingBookRoleSettings != null)
				m_ReportingBookRoleSettings.ForceRefresh();
			if (m_ReportingBookRolePermissions != null)
				m_ReportingBookRolePermissions.ForceRefresh();
			if (m_ReportingBookUserSettings != null)
				m_ReportingBookUserSettings.ForceRefresh();
		}


        protected override bool MakeNameUnique()
        {
            return true;
        }

		/// <summary>
		/// Resets every field read from the row to its empty value and drops the child collections;
		/// base.Clear runs first, so these resets come after whatever the base class clears.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			this.m_IDReportingParentBookFolder = Guid.Empty;
            this.m_Name = "";
			this.m_Description = null;
			this.m_IDProjectNameSharedString = Guid.Empty;
			this.m_IsPrintable = false;
			this.m_IsSchedulable = false;
			this.m_EditMode = 0;
			this.m_XMLSettings = null;
			this.m_IDXMLSettingsDefinition = Guid.Empty;
			this.m_XMLToc = null;
			this.m_IDXMLTocDefinition = Guid.Empty;
			this.m_XMLPageSettings = null;
			this.m_IDXMLPageSettingsDefinition = Guid.Empty;
			this.m_IsDynamic = false;
			this.m_ReportLayoutMode = 0;
			this.m_IDReportingBookType = Guid.Empty;
			this.m_IDProjectDescSharedString = Guid.Empty;
			this.m_ReportingSchedules = null;
			this.m_ReportingBookReports = null;
			this.m_ReportingBookReportActions = null;
			this.m_ReportingBookUserPermissions = null;
			this.m_ReportingBookRoleSettings = null;
			this.m_ReportingBookRolePermissions = null;
			this.m_ReportingBookUserSettings = null;
		}


        internal override bool SupportLazyLoading()
        {
            return true;
        }




		/// <summary>
		/// Copies one data row into the fields. Optional references and Description go through
		/// DBNull checks, where DBNull becomes Guid.Empty or null. The three XML columns are not
		/// read here; LoadLazy reads them.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{

			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPARENTBOOKFOLDER].ToString());
			// Name is cast without a DBNull check, so a null name in the row makes this cast throw
			// InvalidCastException.
			this.m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}
			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is DBNull))
			{
				this.m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			}
			else
			{
				this.m_IDProjectNameSharedString = Guid.Empty;
			}
			this.m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			this.m_IsPrintable = DWConvertion.ToBoolean(dr[MEMBER_ISPRINTABLE]);
			this.m_IsSchedulable = DWConvertion.ToBoolean(dr[MEMBER_ISSCHEDULABLE]);
			this.m_EditMode = Convert.ToInt32(dr[MEMBER_EDITMODE]);
			if (!(dr[MEMBER_IDXMLSETTINGSDEFINITION] is DBNull))
			{
				this.m_IDXMLSettingsDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLSETTINGSDEFINITION].ToString());
			}
			else
			{
				this.m_IDXMLSettingsDefinition = Guid.Empty;
			}
			if (!(dr[MEMBER_IDXMLTOCDEFINITION] is DBNull))
			{
				this.m_IDXMLTocDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLTOCDEFINITION].ToString());
			}
			else
			{
				this.m_IDXMLTocDefinition = Guid.Empty;
			}
			if (!(dr[MEMBER_IDXMLPAGESETTINGSDEFINITION] is DBNull))
			{
				this.m_IDXMLPageSettingsDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLPAGESETTINGSDEFINITION].ToString());
			}
			else
			{
				this.m_IDXMLPageSettingsDefinition = Guid.Empty;
			}
			this.m_IsDynamic = DWConvertion.ToBoolean(dr[MEMBER_ISDYNAMIC]);
			this.m_ReportLayoutMode = Convert.ToInt32(dr[MEMBER_REPORTLAYOUTMODE]);
			// The book type column has no DBNull branch, unlike the other Guid references; the
			// ReportingBookType getter likewise treats an empty value as an error.
			this.m_IDReportingBookType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOKTYPE].ToString());
			if (!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is DBNull))
			{
				this.m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			}
			else
			{
				this.m_IDProjectDescSharedString = Guid.Empty;
			}
		}


		/// <summary>
		/// Fills arr, the value array of one row of dt, with the current fields. The lazy XML
		/// members are loaded first if they are not, so the three XML columns are written from
		/// loaded values instead of fields that are still unloaded.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded())
			{
				this.LoadLazyProperties(true);
			}
			// Each value goes to the position of its column name in dt.
			// DataColumnCollection.IndexOf returns -1 for a name that is not there, and writing at
			// index -1 throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTBOOKFOLDER)] = m_IDReportingParentBookFolder;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// Guid.Empty is written as DBNull, the reverse of RefreshMember. A cleared reference
			// therefore goes out as NULL and comes back as Guid.Empty.
			if (m_IDProjectNameSharedString == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
			}
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
			arr[dt.Columns.IndexOf(MEMBER_ISPRINTABLE)] = m_IsPrintable;
			arr[dt.Columns.IndexOf(MEMBER_ISSCHEDULABLE)] = m_IsSchedulable;
			arr[dt.Columns.IndexOf(MEMBER_EDITMODE)] = m_EditMode;
			arr[dt.Columns.IndexOf(MEMBER_XMLSETTINGS)] = m_XMLSettings;
			if (m_IDXMLSettingsDefinition == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLSETTINGSDEFINITION)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLSETTINGSDEFINITION)] = m_IDXMLSettingsDefinition;
			}
			arr[dt.Columns.IndexOf(MEMBER_XMLTOC)] = m_XMLToc;
			if (m_IDXMLTocDefinition == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTOCDEFINITION)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTOCDEFINITION)] = m_IDXMLTocDefinition;
			}
			arr[dt.Columns.IndexOf(MEMBER_XMLPAGESETTINGS)] = m_XMLPageSettings;
			if (m_IDXMLPageSettingsDefinition == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLPAGESETTINGSDEFINITION)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLPAGESETTINGSDEFINITION)] = m_IDXMLPageSettingsDefinition;
			}
			arr[dt.Columns.IndexOf(MEMBER_ISDYNAMIC)] = m_IsDynamic;
			arr[dt.Columns.IndexOf(MEMBER_REPORTLAYOUTMODE)] = m_ReportLayoutMode;
			// The book type is written as it is, with no Guid.Empty to DBNull step, matching how
			// RefreshMember reads this column.
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOKTYPE)] = m_IDReportingBookType;
			if (m_IDProjectDescSharedString == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;
			}
		}

		/// <summary>
		/// Runs after a save and clears the three changed flags, so the saved XML text can be
		/// released again by FreeUnchangedLazyProperties.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_XMLSettings = false;
			m_Changed_XMLToc = false;
			m_Changed_XMLPageSettings = false;
		}


		/// <summary>
		/// Reads the three XML columns from dr, but only while the object is valid. A column is
		/// read when it is not loaded yet, or when refresh is true.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				// Equivalent to "not loaded, or refresh". With refresh true, an edited value that
				// has not been saved is overwritten from the row and its changed flag is cleared.
				// With refresh false, loaded text is kept, whether it was edited or not.
				if (!m_Lazy_XMLSettings || (m_Lazy_XMLSettings && refresh ))
				{
					// DBNull becomes null. A null value with the Lazy flag set means the column
					// was loaded and is empty, which is different from not loaded.
					if (!(dr[MEMBER_XMLSETTINGS] is DBNull))
					{
						m_XMLSettings = (string)dr[MEMBER_XMLSETTINGS];
					}
					else
					{
						m_XMLSettings = null;
					}
					m_Lazy_XMLSettings = true;
					m_Changed_XMLSettings = false;

				}
				if (!m_Lazy_XMLToc || (m_Lazy_XMLToc && refresh ))
				{
					if (!(dr[MEMBER_XMLTOC] is DBNull))
					{
						m_XMLToc = (string)dr[MEMBER_XMLTOC];
					}
					else
					{
						m_XMLToc = null;
					}
					m_Lazy_XMLToc = true;
					m_Changed_XMLToc = false;

				}
				if (!m_Lazy_XMLPageSettings || (m_Lazy_XMLPageSettings && refresh ))
				{
					if (!(dr[MEMBER_XMLPAGESETTINGS] is DBNull))
					{
						m_XMLPageSettings = (string)dr[MEMBER_XMLPAGESETTINGS];
					}
					else
					{
						m_XMLPageSettings = null;
					}
					m_Lazy_XMLPageSettings = true;
					m_Changed_XMLPageSettings = false;

				}

			}
		}

		/// <summary>
		/// Drops XML text that is loaded and has not been edited, and resets its loaded flag so the
		/// next getter read loads it again. Edited text is kept until a save clears its changed
		/// flag.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
        	if (m_Lazy_XMLSettings && !m_Changed_XMLSettings)
			{
				m_Lazy_XMLSettings = false;
                m_XMLSettings = null;
			}
        	if (m_Lazy_XMLToc && !m_Changed_XMLToc)
			{
				m_Lazy_XMLToc = false;
                m_XMLToc = null;
			}
        	if (m_Lazy_XMLPageSettings && !m_Changed_XMLPageSettings)
			{
				m_Lazy_XMLPageSettings = false;
                m_XMLPageSettings = null;
			}

			// With recursive set, the request goes to every child collection that has been built;
			// collections that are still null are skipped.
			if (recursive)
			{
				if (m_ReportingSchedules != null)
					m_ReportingSchedules.UnloadLazyProperties(true);
				if (m_ReportingBookReports != null)
					m_ReportingBookReports.UnloadLazyProperties(true);
				if (m_ReportingBookReportActions != null)
					m_ReportingBookReportActions.UnloadLazyProperties(true);
				if (m_ReportingBookUserPermissions != null)
					m_ReportingBookUserPermissions.UnloadLazyProperties(true);
				if (m_ReportingBookRoleSettings != null)
					m_ReportingBookRoleSettings.UnloadLazyProperties(true);
				if (m_ReportingBookRolePermissions != null)
					m_ReportingBookRolePermissions.UnloadLazyProperties(true);
				if (m_ReportingBookUserSettings != null)
					m_ReportingBookUserSettings.UnloadLazyProperties(true);
			}
        }


		/// <summary>
		/// Saves this book and then its child collections, stopping at the first step that returns
		/// false. An invalid object saves nothing and still returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				// The book's own row is written only when it is checked out or new; otherwise the
				// call moves straight on to the children.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
				// Child collections are saved in a fixed order: reports, report actions, role
				// permissions, user permissions, role settings, user settings, and schedules last.
				if (recursive && m_ReportingBookReports != null)
					if (!m_ReportingBookReports.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_ReportingBookReportActions != null)
					if (!m_ReportingBookReportActions.UpdateChilds(recursive, throwException))
						return false;
				// The role permission and user permission collections have no recursive check
				// here, so they are saved even when recursive is false; the other five are saved
				// only when it is true.
				if (m_ReportingBookRolePermissions != null)
					if (!m_ReportingBookRolePermissions.UpdateChilds(recursive, throwException))
						return false;
				if (m_ReportingBookUserPermissions != null)
					if (!m_ReportingBookUserPermissions.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_ReportingBookRoleSettings != null)
					if (!m_ReportingBookRoleSettings.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_ReportingBookUserSettings != null)
					if (!m_ReportingBookUserSettings.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_ReportingSchedules != null)
					if (!m_ReportingSchedules.UpdateChilds(recursive, throwException))
						return false;
			}
			return true;
		}
		
		

		public Guid ID
		{
		       get 
		       {
			       return this.m_ID; 
		       }
		}
		/// <summary>
		/// Built from m_ID on the first read and then returned as the same instance.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}

		


		/// <summary>
		/// Asks the factory for a new history collection on every read; nothing is stored on the
		/// book.
		/// </summary>
		public ReportingBookHistories History
		{
			get
			{
				ReportingBookHistories BIEntities = this.Root().Factory.CreateReportingBookHistories(this.Root(), this);
				return BIEntities;
			}
		}

		/// <summary>
		/// Assigning a folder ID also moves the book. If the new ID resolves to a folder and the
		/// current Parent is not that folder's ReportingBooks collection, Parent is replaced and
		/// the change is logged at debug level.
		/// </summary>
		public Guid IDReportingParentBookFolder
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_IDReportingParentBookFolder; 
	           }
	           set 
	           {
			// OnAccess runs here only when the root's AllowSetterToRefreshMember is true.
			// Otherwise the new value is applied to the fields as they stand.
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_IDReportingParentBookFolder = value;
					// This read happens after the assignment, so it resolves the new ID.
					// Guid.Empty yields null, and in that case Parent stays as it was.
					if (ReportingParentBookFolder != null)
					{
						if(!Parent.Equals(ReportingParentBookFolder.ReportingBooks))
						{
							ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingBook {0} is changing Parent to {1}", this.Identification(), ReportingParentBookFolder.Identification());
							Parent = ReportingParentBookFolder.ReportingBooks;
						}
					}
		           SetChanged();
		        }
	           }
	        }

		/// <summary>
		/// Returns null when no folder ID is set. Otherwise it takes the object from the root's
		/// cache when the cache holds a ReportingBookFolder under that ID, and loads it from the
		/// store when it does not.
		/// </summary>
		public ReportingBookFolder ReportingParentBookFolder
		{
                       get 
                       {
				OnAccess();
                               if(this.m_IDReportingParentBookFolder != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDReportingParentBookFolder);
					if (cachedObject is ReportingBookFolder)
						return (ReportingBookFolder)cachedObject;

                                        // Fallback when the cache misses: a new collection with no
                                        // parent is filtered to the single row whose ID is the
                                        // uppercase form of the Guid, and then indexed by that
                                        // Guid.
                                        ReportingBookFolders collection = this.Root().Factory.CreateReportingBookFolders(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDReportingParentBookFolder.ToString().ToUpper() + "'");
                                        return collection[this.m_IDReportingParentBookFolder];
                                }
                                else
                                        return null;
                        }
                }
		/// <summary>
		/// Name and the plain value properties after it (Description, ChildOrder, IsPrintable,
		/// IsSchedulable, EditMode, IsDynamic, ReportLayoutMode) share one pattern: the getter
		/// calls OnAccess, and the setter writes and calls SetChanged only when CanChange(true)
		/// allows.
		/// </summary>
		public string Name
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_Name; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_Name = value;
		           SetChanged();
		        }
	           }
	        }
		public string Description
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_Description; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_Description = value;
		           SetChanged();
		        }
	           }
	        }

		/// <summary>
		/// Returns the raw stored ID without OnAccess. The internal setter skips CanChange and
		/// SetChanged, so a change made through it alone does not mark the book as changed.
		/// </summary>
		public Guid ProjectNameSharedStringID
		{
			get { return m_IDProjectNameSharedString; }
			internal set { m_IDProjectNameSharedString = value;}
		}

		/// <summary>
		/// Resolved like ReportingParentBookFolder: null for Guid.Empty, otherwise from the cache
		/// or from a one-row ProjectSharedStrings collection.
		/// </summary>
		public ProjectSharedString ProjectNameSharedString
		{
               		get 
                       	{
				OnAccess();
                               	if(this.m_IDProjectNameSharedString != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (cachedObject is ProjectSharedString)
						return (ProjectSharedString)cachedObject;

                                        ProjectSharedStrings collection = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
                                        return collection[this.m_IDProjectNameSharedString];
                                }
                                else
                                        return null;
                        }
	                set 
	                {
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
			        if(this.CanChange(true))
			        {
                        // A shared string that belongs to a different root is not linked; the ID
                        // becomes Guid.Empty instead. SetChanged is still called, so clearing the
                        // link is saved as a change.
                        if (value != null)
                        {
                            if (this.Root() == value.Root())
                                m_IDProjectNameSharedString = value.Identification();
                            else
                                m_IDProjectNameSharedString = Guid.Empty;
                        }
                        else
                            m_IDProjectNameSharedString = Guid.Empty;
                        SetChanged();
			        }
	                }
        	}
		public double ChildOrder
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_ChildOrder; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_ChildOrder = value;
		           SetChanged();
		        }
	           }
	        }
		public bool IsPrintable
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_IsPrintable; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_IsPrintable = value;
		           SetChanged();
		        }
	           }
	        }
		public bool IsSchedulable
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_IsSchedulable; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_IsSchedulable = value;
		           SetChanged();
		        }
	           }
	        }
		public int EditMode
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_EditMode; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_EditMode = value;
		           SetChanged();
		        }
	           }
	        }
		/// <summary>
		/// The XML text is the only data here that can be missing after OnAccess. The getter fills
		/// it on demand and then returns the field, which may be null when the column is NULL.
		/// </summary>
		public string XMLSettings
		{
	           get 
	           {
			OnAccess();
			// Loading is skipped when this column is already in memory, or when LazyLoaded reports
			// that the lazy set as a whole is loaded.
			if(!m_Lazy_XMLSettings && !LazyLoaded())
				LoadLazyProperties(true);
		   	return this.m_XMLSettings; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           // Setting the value marks it both loaded and changed. A later LoadLazy without
		           // refresh will not overwrite it, and FreeUnchangedLazyProperties will not drop
		           // it before a save.
		           this.m_XMLSettings = value;
				   m_Lazy_XMLSettings = true;
				   m_Changed_XMLSettings = true;
		           SetChanged();
		        }
	           }
	        }

		/// <summary>
		/// Raw stored ID; like the other *ID properties, the internal setter bypasses CanChange and
		/// SetChanged.
		/// </summary>
		public Guid XMLSettingsDefinitionID
		{
			get { return m_IDXMLSettingsDefinition; }
			internal set { m_IDXMLSettingsDefinition = value;}
		}

		/// <summary>
		/// Resolves the definition through the cache or a one-row XMLTypes query. A value from
		/// another root is stored as Guid.Empty, and so is null.
		/// </summary>
		public XMLType XMLSettingsDefinition
		{
               		get 
                       	{
				OnAccess();
                               	if(this.m_IDXMLSettingsDefinition != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDXMLSettingsDefinition);
					if (cachedObject is XMLType)
						return (XMLType)cachedObject;

                                        XMLTypes collection = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDXMLSettingsDefinition.ToString().ToUpper() + "'");
                                        return collection[this.m_IDXMLSettingsDefinition];
                                }
                                else
                                        return null;
                        }
	                set 
	                {
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
			        if(this.CanChange(true))
			        {
                        if (value != null)
                        {
                            if (this.Root() == value.Root())
                                m_IDXMLSettingsDefinition = value.Identification();
                            else
                                m_IDXMLSettingsDefinition = Guid.Empty;
                        }
                        else
                            m_IDXMLSettingsDefinition = Guid.Empty;
                        SetChanged();
			        }
	                }
        	}
		/// <summary>
		/// Same lazy loading and change tracking as XMLSettings, using the XMLToc flags.
		/// </summary>
		public string XMLToc
		{
	           get 
	           {
			OnAccess();
			if(!m_Lazy_XMLToc && !LazyLoaded())
				LoadLazyProperties(true);
		   	return this.m_XMLToc; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_XMLToc = value;
				   m_Lazy_XMLToc = true;
				   m_Changed_XMLToc = true;
		           SetChanged();
		        }
	           }
	        }

		public Guid XMLTocDefinitionID
		{
			get { return m_IDXMLTocDefinition; }
			internal set { m_IDXMLTocDefinition = value;}
		}

		/// <summary>
		/// Same resolution and root rule as XMLSettingsDefinition, applied to the table-of-contents
		/// definition ID.
		/// </summary>
		public XMLType XMLTocDefinition
		{
               		get 
                       	{
				OnAccess();
                               	if(this.m_IDXMLTocDefinition != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDXMLTocDefinition);
					if (cachedObject is XMLType)
						return (XMLType)cachedObject;

                                        XMLTypes collection = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDXMLTocDefinition.ToString().ToUpper() + "'");
                                        return collection[this.m_IDXMLTocDefinition];
                                }
                                else
                                        return null;
                        }
	                set 
	                {
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
			        if(this.CanChange(true))
			        {
                        if (value != null)
                        {
                            if (this.Root() == value.Root())
                                m_IDXMLTocDefinition = value.Identification();
                            else
                                m_IDXMLTocDefinition = Guid.Empty;
                        }
                        else
                            m_IDXMLTocDefinition = Guid.Empty;
                        SetChanged();
			        }
	                }
        	}
		/// <summary>
		/// Same lazy loading and change tracking as XMLSettings, using the XMLPageSettings flags.
		/// </summary>
		public string XMLPageSettings
		{
	           get 
	           {
			OnAccess();
			if(!m_Lazy_XMLPageSettings && !LazyLoaded())
				LoadLazyProperties(true);
		   	return this.m_XMLPageSettings; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_XMLPageSettings = value;
				   m_Lazy_XMLPageSettings = true;
				   m_Changed_XMLPageSettings = true;
		           SetChanged();
		        }
	           }
	        }

		public Guid XMLPageSettingsDefinitionID
		{
			get { return m_IDXMLPageSettingsDefinition; }
			internal set { m_IDXMLPageSettingsDefinition = value;}
		}

		/// <summary>
		/// Same resolution and root rule as XMLSettingsDefinition, applied to the page-settings
		/// definition ID.
		/// </summary>
		public XMLType XMLPageSettingsDefinition
		{
               		get 
                       	{
				OnAccess();
                               	if(this.m_IDXMLPageSettingsDefinition != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDXMLPageSettingsDefinition);
					if (cachedObject is XMLType)
						return (XMLType)cachedObject;

                                        XMLTypes collection = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDXMLPageSettingsDefinition.ToString().ToUpper() + "'");
                                        return collection[this.m_IDXMLPageSettingsDefinition];
                                }
                                else
                                        return null;
                        }
	                set 
	                {
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
			        if(this.CanChange(true))
			        {
                        if (value != null)
                        {
                            if (this.Root() == value.Root())
                                m_IDXMLPageSettingsDefinition = value.Identification();
                            else
                                m_IDXMLPageSettingsDefinition = Guid.Empty;
                        }
                        else
                            m_IDXMLPageSettingsDefinition = Guid.Empty;
                        SetChanged();
			        }
	                }
        	}
		public bool IsDynamic
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_IsDynamic; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_IsDynamic = value;
		           SetChanged();
		        }
	           }
	        }
		public int ReportLayoutMode
		{
	           get 
	           {
		   	OnAccess();
		        return this.m_ReportLayoutMode; 
	           }
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
		        if(this.CanChange(true))
		        {
		           this.m_ReportLayoutMode = value;
		           SetChanged();
		        }
	           }
	        }
		/// <summary>
		/// Turns the stored type Guid into an enum member by scanning the enum's public static
		/// fields for an EnumMetaIdentificationAttribute whose ID matches. The first match wins,
		/// and Unknown is returned when none matches.
		/// </summary>
		public AlnoLix.Tree.EReportingBookType ReportingBookTypeEnum
		{
	           get 
	           {
			OnAccess();
	           Type enumType = typeof(AlnoLix.Tree.EReportingBookType);
	           System.Reflection.FieldInfo[] fields = enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	           foreach (System.Reflection.FieldInfo field in fields)
	           {
	                 object[] attrs = field.GetCustomAttributes(false);

	                 for (int i = 0; i < attrs.Length; i++)
	                 {
	                       // The test is on the exact attribute type, so an attribute class
	                       // derived from EnumMetaIdentificationAttribute does not count.
	                       if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
	                       {
	                               // The comparison is an ordinal string equality against
	                               // Guid.ToString() in upper case, the hyphenated 36-character
	                               // form. The attribute ID must be written in that form and in
	                               // upper case to match; an attribute written in lower case never
	                               // matches.
	                               if (m_IDReportingBookType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attrs[i]).ID)
	                               {
	                                   // For a static field the argument to GetValue is ignored,
	                                   // so passing the field itself works the same as passing
	                                   // null.
	                                   return (AlnoLix.Tree.EReportingBookType)field.GetValue(field);
	                               }
	                       }
	                 }
	           }
	           return AlnoLix.Tree.EReportingBookType.Unknown;
	           }
	           // The setter checks CanChange, like the other setters. If the chosen member has no
	           // EnumMetaIdentificationAttribute, nothing changes and SetChanged is not called.
	           set 
	           {
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();
	           // The field is found by the value's name. A number cast to the enum that has no
	           // named member gives digits from ToString, so no field is found and nothing
	           // changes.
	           Type enumType = value.GetType();
	           System.Reflection.FieldInfo field = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
	           if (this.CanChange(true) && field != null)
	           {
	                 object[] attrs = field.GetCustomAttributes(false);
	
	                 for (int i = 0; i < attrs.Length; i++)
	                 {
	                       if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
	                       {
	                               // new Guid throws FormatException when the attribute's ID is
	                               // not a valid Guid string. If several matching attributes sit
	                               // on one field, each is applied in turn and the last one wins.
	                               this.m_IDReportingBookType = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
					SetChanged();
	                       }
	                 }
	           }
	        }
	     }

		/// <summary>
		/// Raw stored ID of the book type.
		/// </summary>
		public Guid ReportingBookTypeID
		{
			get { return m_IDReportingBookType; }
			internal set { m_IDReportingBookType = value;}
		}

		/// <summary>
		/// The book type is required. An empty ID makes the getter throw
		/// EmptyMemberPropertyException instead of returning null, unlike the other reference
		/// getters.
		/// </summary>
		public ReportingBookType ReportingBookType
		{
               		get 
                       	{
				OnAccess();
	                        if(this.m_IDReportingBookType != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDReportingBookType);
					if (cachedObject is ReportingBookType)
						return (ReportingBookType)cachedObject;

                                        ReportingBookTypes collection = this.Root().Factory.CreateReportingBookTypes(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDReportingBookType.ToString().ToUpper() + "'");
                                        // The collection is indexed through its
                                        // DataCollectionBase<ReportingBookType> type, which is
                                        // where the Guid indexer is used.
                                        return ((DataCollectionBase<ReportingBookType>)collection)[this.m_IDReportingBookType];
				}
				else
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingBookType");
                        }
        	        set 
        	        {
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
		                if(this.CanChange(true))
		                {
					// Unlike the optional references, a null value or one from another root throws
					// rather than clearing the ID, so the book never ends up without a type
					// through this setter.
					if(value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDReportingBookType = value.Identification();
						}
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ReportingBookType");
        	                   SetChanged();
		                }
	                }
		}

		public Guid ProjectDescSharedStringID
		{
			get { return m_IDProjectDescSharedString; }
			internal set { m_IDProjectDescSharedString = value;}
		}

		/// <summary>
		/// Same optional-reference pattern as ProjectNameSharedString, applied to the description's
		/// shared-string ID.
		/// </summary>
		public ProjectSharedString ProjectDescSharedString
		{
               		get 
                       	{
				OnAccess();
                               	if(this.m_IDProjectDescSharedString != Guid.Empty)
				{
					ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDProjectDescSharedString);
					if (cachedObject is ProjectSharedString)
						return (ProjectSharedString)cachedObject;

                                        ProjectSharedStrings collection = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
                                        collection.Init(WC_PREFIX + "ID=" + "'" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
                                        return collection[this.m_IDProjectDescSharedString];
                                }
                                else
                                        return null;
                        }
	                set 
	                {
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
			        if(this.CanChange(true))
			        {
                        if (value != null)
                        {
                            if (this.Root() == value.Root())
                                m_IDProjectDescSharedString = value.Identification();
                            else
                                m_IDProjectDescSharedString = Guid.Empty;
                        }
                        else
                            m_IDProjectDescSharedString = Guid.Empty;
                        SetChanged();
			        }
	                }
        	}
		/// <summary>
		/// Built once, on the first read after the book has an ID, filtered by IDReportingBook. For
		/// a book without an ID it returns null and is tried again on the next read.
		/// </summary>
		public ReportingSchedules ReportingSchedules
		{
			get
			{
				if(m_ReportingSchedules == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingSchedules = this.Root().Factory.CreateReportingSchedules(this ,this.IsReadOnly);
						// The second argument is !IsNew, so a new book passes false here while a
						// book that already exists passes true.
						m_ReportingSchedules.Init(WC_PREFIX + "IDReportingBook='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingSchedules;
			}
		}
		/// <summary>
		/// Same build-once pattern as ReportingSchedules, filtered by IDReportingBook.
		/// </summary>
		public ReportingBookReports ReportingBookReports
		{
			get
			{
				if(m_ReportingBookReports == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingBookReports = this.Root().Factory.CreateReportingBookReports(this ,this.IsReadOnly);
						m_ReportingBookReports.Init(WC_PREFIX + "IDReportingBook='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingBookReports;
			}
		}
		/// <summary>
		/// Same build-once pattern as ReportingSchedules, filtered by IDReportingBook.
		/// </summary>
		public ReportingBookReportActions ReportingBookReportActions
		{
			get
			{
				if(m_ReportingBookReportActions == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingBookReportActions = this.Root().Factory.CreateReportingBookReportActions(this ,this.IsReadOnly);
						m_ReportingBookReportActions.Init(WC_PREFIX + "IDReportingBook='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingBookReportActions;
			}
		}
		/// <summary>
		/// The four permission and settings collections filter on an IDFolderReport column, not on
		/// IDReportingBook as the three collections above do.
		/// </summary>
		public ReportingBookUserPermissions ReportingBookUserPermissions
		{
			get
			{
				if(m_ReportingBookUserPermissions == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingBookUserPermissions = this.Root().Factory.CreateReportingBookUserPermissions(this ,this.IsReadOnly);
						m_ReportingBookUserPermissions.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingBookUserPermissions;
			}
		}

		public ReportingBookRoleSettings ReportingBookRoleSettings
		{
			get
			{
				if(m_ReportingBookRoleSettings == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingBookRoleSettings = this.Root().Factory.CreateReportingBookRoleSettings(this ,this.IsReadOnly);
						m_ReportingBookRoleSettings.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingBookRoleSettings;
			}
		}
		public ReportingBookRolePermissions ReportingBookRolePermissions
		{
			get
			{
				if(m_ReportingBookRolePermissions == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingBookRolePermissions = this.Root().Factory.CreateReportingBookRolePermissions(this ,this.IsReadOnly);
						m_ReportingBookRolePermissions.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingBookRolePermissions;
			}
		}
		public ReportingBookUserSettings ReportingBookUserSettings
		{
			get
			{
				if(m_ReportingBookUserSettings == null)
				{
				    if(this.Identification() != System.Guid.Empty)
				    {
						m_ReportingBookUserSettings = this.Root().Factory.CreateReportingBookUserSettings(this ,this.IsReadOnly);
						m_ReportingBookUserSettings.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				    }
				}
				return m_ReportingBookUserSettings;
			}
		}
		/// <summary>
		/// Asks the data object which permission rows apply to this book for the given user or
		/// group. It then loads a read-only Permissions collection filtered to those IDs, and
		/// returns null for a null argument.
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, Boolean whatIf)
		{
			if(userOrGroup == null)
				return null;

			Permissions PermissionCollection = this.Root().Factory.CreatePermissions(this, true);

			IDWCoreDataObject ds = this.Root().Data;
			// The using block disposes the DataTable once its IDs have been copied into the filter
			// string.
			using (DataTable dt = ds.GetReportPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.ObjectPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf))
			{

					StringBuilder SB = new StringBuilder();
					foreach(DataRow dr in dt.Rows)
					{
						// Each row adds one ID test, joined by " or ". Two rows with IDs a and b
						// give "<prefix>ID='A' or <prefix>ID='B'".
						string sFilter = WC_PREFIX + "ID=" + "'" + dr[MEMBER_ID].ToString().ToUpper() + "'";
						if(SB.Length > 0)
							SB.Append(" or ");
						SB.Append(sFilter);
					}

					string sResult = SB.ToString();
					// When the query returns no rows, "0=1" is used, a condition no row meets. The
					// collection then loads nothing instead of receiving an empty filter.
					if(sResult.Length <= 0)
						sResult = "0=1";
				PermissionCollection.Init(sResult);
			}

			return PermissionCollection;
		}

		/// <summary>
		/// Same as the overload above, but for a reporting role. Here the data call takes the book
		/// ID, the role ID, the permission type and then whatIf, a different argument order from
		/// the user query.
		/// </summary>
		public Permissions GetEffectivePermissions(ReportingRole role, Boolean whatIf)
		{
			if(role == null)
				return null;

			Permissions PermissionCollection = this.Root().Factory.CreatePermissions(this, true);

			IDWCoreDataObject ds = this.Root().Data;
			using (DataTable dt = ds.GetReportRolePermissions(this.Identification().ToString().ToUpper(), role.Identification().ToString().ToUpper(), PermissionTypeID.ObjectPermission.ToString().ToUpper(), whatIf))
			{

					StringBuilder SB = new StringBuilder();
					foreach(DataRow dr in dt.Rows)
					{
						string sFilter = WC_PREFIX + "ID=" + "'" + dr[MEMBER_ID].ToString().ToUpper() + "'";
						if(SB.Length > 0)
							SB.Append(" or ");
						SB.Append(sFilter);
					}

					string sResult = SB.ToString();
					if(sResult.Length <= 0)
						sResult = "0=1";
				PermissionCollection.Init(sResult);
			}

			return PermissionCollection;
		}

		/// <summary>
		/// Returns a new collection on each call, filtered to rows where both the book ID and the
		/// user's ID match. It is not stored in m_ReportingBookUserPermissions and returns null for
		/// a null user.
		/// </summary>
		public ReportingBookUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			if(user == null)
				return null;
			ReportingBookUserPermissions result = this.Root().Factory.CreateReportingBookUserPermissions(this, IsReadOnly);
			StringBuilder SB = new StringBuilder();
			SB.Append("(" + WC_PREFIX + "IDFolderReport" + "=" + "'" + Identification().ToString().ToUpper() + "')");
			SB.Append(" and ");
			SB.Append("(" + WC_PREFIX + "IDAuthorizationObject" + "=" + "'" + user.Identification().ToString().ToUpper() + "')");
			result.Init(SB.ToString());
			return result;
		}


		/// <summary>
		/// A null permission returns false without querying. Otherwise both IDs are passed to the
		/// data object as uppercase strings.
		/// </summary>
		public bool GetInheritedPermission(Permission source)
		{
			if(source == null)
				return false;
			return this.Root().Data.HasReportPermission(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}
		/// <summary>
		/// Passes any Guid on to the data object as it is, including Guid.Empty; there is no null
		/// or empty check here.
		/// </summary>
		public bool GetInheritedPermission(Guid permissionID)
		{
			return this.Root().Data.HasReportPermission(this.Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
		}

		/// <summary>
		/// Passes the book's Guid to the data object directly, not as an uppercase string like the
		/// other queries in this class, and returns whatever sequence it gives back.
		/// </summary>
		public IEnumerable<string> GetDependentScheduleIDs()
		{
			return this.Root().Data.GetDependentScheduleIDsForBook(this.Identification());
		}

	}
}
