/*
 * Maps one reporting book folder row to a data object. RefreshMember copies a DataRow into typed
 * fields, and UpdateMember writes those fields back into a value array, turning Guid.Empty into
 * DBNull for the optional references. The public setters change a field only when CanChange(true)
 * allows it, and then call SetChanged. Reference properties turn a stored Guid into an object by
 * checking the root's cache first and otherwise loading a one-item collection through the root's
 * factory. Child collections are built on first read and kept in fields; Clear resets them to
 * null, RefreshCollections refreshes the ones already built, and UpdateWithChildCollections saves
 * them after the folder itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Each instance mirrors one row whose columns are named by the MEMBER_ constants; the base
	/// class reaches the fields only through the hooks overridden below.
	/// </summary>
	public class ReportingBookFolder : DataObjectBase
	{
        #region Constants
		internal const string CLASSNAME = "ReportingBookFolder";
		internal const string OBJECT_TYPE = "ReportingBookFolder";
		/// <summary>
		/// Returned unchanged by IsSsoMember for every instance of this type.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names used in three places: to read cells in RefreshMember, to find array slots
        /// in UpdateMember and to build filter strings, so each must match the table's column name
        /// exactly.
        /// </summary>
        internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGPARENTBOOKFOLDER = "IDReportingParentBookFolder";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		internal const string MEMBER_IDREPORTINGBOOKFOLDERTYPE = "IDReportingBookFolderType";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";

        #endregion Constants

        #region Memebers
        /// <summary>
        /// Set from the row or through Identification(Guid). Guid.Empty marks an object with no key
        /// yet; RefreshCollections then returns early and the child collection getters return null.
        /// </summary>
        private System.Guid m_ID;
		/// <summary>
		/// Guid.Empty means no parent folder: UpdateMember writes it as DBNull, and RefreshMember
		/// reads DBNull back as Guid.Empty.
		/// </summary>
		private System.Guid m_IDReportingParentBookFolder;
		private System.Guid m_IDReporting;
		private System.Guid m_IDProjectNameSharedString;
		private string m_Description;
		/// <summary>
		/// Written by RefreshMember with no DBNull check, and left alone by Clear.
		/// </summary>
		private double m_ChildOrder;
		private System.Guid m_IDReportingBookFolderType;
		private string m_Name;
		private System.Guid m_IDProjectDescSharedString;
		/// <summary>
		/// The six child collections stay null until their getter first builds them. Clear sets
		/// them back to null, so the next read builds them again with a fresh filter.
		/// </summary>
		private ReportingBookFolders m_ReportingBookFolders;
		private ReportingBooks m_ReportingBooks;
		private ReportingBookFolderUserPermissions m_ReportingBookFolderUserPermissions;
		private ReportingBookFolderUserSettings m_ReportingBookFolderUserSettings;
		private ReportingBookFolderRolePermissions m_ReportingBookFolderRolePermissions;
		private ReportingBookFolderRoleSettings m_ReportingBookFolderRoleSettings;

		#endregion Memebers

        #region Property identifiers
        /// <summary>
        /// Static accessors give callers the column names without copying the string literals.
        /// </summary>
        public static string Property_ID
        {
            get 
            { 
                return MEMBER_ID; 
            }
        }
		public static string Property_IDReportingParentBookFolder
		{
			get 
			{ 
				return MEMBER_IDREPORTINGPARENTBOOKFOLDER; 
			}
		}
		public static string Property_IDReporting
		{
			get 
			{ 
				return MEMBER_IDREPORTING; 
			}
		}
		public static string Property_IDProjectNameSharedString
		{
			get 
			{ 
				return MEMBER_IDPROJECTNAMESHAREDSTRING; 
			}
		}
		public static string Property_Description
		{
			get 
			{ 
				return MEMBER_DESCRIPTION; 
			}
		}
		public static string Property_ChildOrder
		{
			get 
			{ 
				return MEMBER_CHILDORDER; 
			}
		}
		public static string Property_IDReportingBookFolderType
		{
			get 
			{ 
				return MEMBER_IDREPORTINGBOOKFOLDERTYPE; 
			}
		}
		public static string Property_Name
		{
			get 
			{ 
				return MEMBER_NAME; 
			}
		}
		public static string Property_IDProjectDescSharedString
		{
			get 
			{ 
				return MEMBER_IDPROJECTDESCSHAREDSTRING; 
			}
		}

		#endregion Property identifiers

		#region Reflection with members method 
		/// <summary>
		/// Lists the nine column members in field order. The child collections are not included,
		/// because they are loaded through their own getters.
		/// </summary>
		internal override global::System.Collections.Specialized.StringCollection DataMembers()
		{
			return new global::System.Collections.Specialized.StringCollection
			{
				MEMBER_ID, 
				MEMBER_IDREPORTINGPARENTBOOKFOLDER, 
				MEMBER_IDREPORTING, 
				MEMBER_IDPROJECTNAMESHAREDSTRING, 
				MEMBER_DESCRIPTION, 
				MEMBER_CHILDORDER, 
				MEMBER_IDREPORTINGBOOKFOLDERTYPE, 
				MEMBER_NAME, 
				MEMBER_IDPROJECTDESCSHAREDSTRING
			};
		}
		#endregion Reflection with members method 

        #region Constructor
		/// <summary>
		/// Parent is the owning collection, which the Parent property later casts back to
		/// ReportingBookFolders.
		/// </summary>
		protected internal ReportingBookFolder (DataCollectionBase Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion Constructor

		#region Public member Identification() : Guid
		/// <summary>
		/// Returns the raw key without calling OnAccess, so it works even on an object that has not
		/// been loaded.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID;
		}
		#endregion

        #region Internal interface
        /// <summary>
        /// Assigns the key directly, with no CanChange check and no SetChanged call.
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
  
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		/// <summary>
		/// Returns true for every instance of this type.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}
        #endregion Internal interface

		#region IdentificationName
		/// <summary>
		/// Calls OnAccess before reading m_Name, as most public getters here do; Identification()
		/// and ID skip that step.
		/// </summary>
		public override string IdentificationName()
		{
			this.OnAccess();
			return m_Name;
		}
		#endregion IdentificationName

        #region Object type
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Static counterpart of ObjectType(), giving the same string when no instance is at hand.
        /// </summary>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion Object type

        #region Private methods

 
        /// <summary>
        /// A folder with no key has no stored children, so nothing is refreshed. Only collections
        /// that have already been built are refreshed; the others are still null and load fresh
        /// when first read.
        /// </summary>
        protected override void RefreshCollections()
        {
			if (this.ID == System.Guid.Empty)
				return; //new Object...

			if (m_ReportingBookFolders != null)
				m_ReportingBookFolders.ForceRefresh();
 
			if (m_ReportingBooks != null)
				m_ReportingBooks.ForceRefresh();
 
			if (m_ReportingBookFolderUserPermissions != null)
				m_ReportingBookFolderUserPermissions.ForceRefresh();
 
			if (m_ReportingBookFolderUserSettings != null)
				m_ReportingBookFolderUserSettings.ForceRefresh();
 
			if (m_ReportingBookFolderRolePermissions != null)
				m_ReportingBookFolderRolePermissions.ForceRefresh();
 
			if (m_ReportingBookFolderRoleSettings != null)
				m_ReportingBookFolderRoleSettings.ForceRefresh();
 
        }

        protected override bool MakeNameUnique()
        {
            return true;
        }

        /// <summary>
        /// Resets the base state first, then every column field except m_ID and m_ChildOrder, so
        /// the key and the order value survive a Clear, while the references, strings and cached
        /// child collections are dropped.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear ();
			m_IDReportingParentBookFolder = System.Guid.Empty;
			m_IDReporting = System.Guid.Empty;
			m_IDProjectNameSharedString = System.Guid.Empty;
			m_Description = null;
			m_IDReportingBookFolderType = System.Guid.Empty;
			m_Name = null;
			m_IDProjectDescSharedString = System.Guid.Empty;
			m_ReportingBookFolders = null;
			m_ReportingBooks = null;
			m_ReportingBookFolderUserPermissions = null;
			m_ReportingBookFolderUserSettings = null;
			m_ReportingBookFolderRolePermissions = null;
			m_ReportingBookFolderRoleSettings = null;
 
        }
        /// <summary>
        /// Returns false, which matches the empty LoadLazy below: every column is read at once in
        /// RefreshMember.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false; 
        }

        /// <summary>
        /// Copies one row into the fields. ID, IDReporting, ChildOrder and
        /// IDReportingBookFolderType are read without a DBNull check, so the row must hold values
        /// in those columns. The other columns map DBNull to Guid.Empty or null. Guid cells are
        /// converted from their ToString() text through DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {

            m_ID = DWConvertion.ToGuid(dr[ReportingBookFolder.MEMBER_ID].ToString());
			if (! (dr[ReportingBookFolder.MEMBER_IDREPORTINGPARENTBOOKFOLDER] is System.DBNull) )
				m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr[ReportingBookFolder.MEMBER_IDREPORTINGPARENTBOOKFOLDER].ToString());
			else
				m_IDReportingParentBookFolder = System.Guid.Empty;
			m_IDReporting = DWConvertion.ToGuid(dr[ReportingBookFolder.MEMBER_IDREPORTING].ToString());
			if (! (dr[ReportingBookFolder.MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull) )
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[ReportingBookFolder.MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			else
				m_IDProjectNameSharedString = System.Guid.Empty;
			if (! (dr[ReportingBookFolder.MEMBER_DESCRIPTION] is System.DBNull) )
				m_Description = (System.String)dr[ReportingBookFolder.MEMBER_DESCRIPTION]; 
			else
				m_Description = null; 
			m_ChildOrder = System.Convert.ToDouble(dr[ReportingBookFolder.MEMBER_CHILDORDER]);
			m_IDReportingBookFolderType = DWConvertion.ToGuid(dr[ReportingBookFolder.MEMBER_IDREPORTINGBOOKFOLDERTYPE].ToString());
			if (! (dr[ReportingBookFolder.MEMBER_NAME] is System.DBNull) )
				m_Name = (System.String)dr[ReportingBookFolder.MEMBER_NAME]; 
			else
				m_Name = null; 
			if (! (dr[ReportingBookFolder.MEMBER_IDPROJECTDESCSHAREDSTRING] is System.DBNull) )
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[ReportingBookFolder.MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			else
				m_IDProjectDescSharedString = System.Guid.Empty;

        }

        /// <summary>
        /// Puts each value into arr at the index of its column in dt, so the slot order follows the
        /// table, not DataMembers. dt must contain every column, because IndexOf returns -1 for a
        /// missing one and that index then throws. The three optional Guid references turn
        /// Guid.Empty into DBNull, the inverse of RefreshMember; for example, a top-level folder
        /// with no parent is stored with a null parent column.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_ID)] = m_ID;
			if (m_IDReportingParentBookFolder == System.Guid.Empty)
				arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDREPORTINGPARENTBOOKFOLDER)] = System.DBNull.Value;
			else
			    arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDREPORTINGPARENTBOOKFOLDER)] = m_IDReportingParentBookFolder;
			arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDREPORTING)] = m_IDReporting;
			if (m_IDProjectNameSharedString == System.Guid.Empty)
				arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
			else
			    arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
			// The strings are stored as they are, so a null Description or Name goes into the
			// array as a CLR null, not DBNull.Value.
			arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_CHILDORDER)] = m_ChildOrder;
			arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDREPORTINGBOOKFOLDERTYPE)] = m_IDReportingBookFolderType;
			arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_NAME)] = m_Name;
			if (m_IDProjectDescSharedString == System.Guid.Empty)
				arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDPROJECTDESCSHAREDSTRING)] = System.DBNull.Value;
			else
			   arr[dt.Columns.IndexOf(ReportingBookFolder.MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;

        }

		/// <summary>
		/// Left empty: this type does no further work after UpdateMember.
		/// </summary>
		protected override void UpdateMemberFinished()
		{

		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}
        /// <summary>
        /// The folder has no lazy properties of its own, so a non-recursive call does nothing. A
        /// recursive call passes the request down to each child collection that has already been
        /// built.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (!recursive)
                return;

    		if (m_ReportingBookFolders != null)
    			m_ReportingBookFolders.UnloadLazyProperties(true);
    
    		if (m_ReportingBooks != null)
    			m_ReportingBooks.UnloadLazyProperties(true);
    
    		if (m_ReportingBookFolderUserPermissions != null)
    			m_ReportingBookFolderUserPermissions.UnloadLazyProperties(true);
    
    		if (m_ReportingBookFolderUserSettings != null)
    			m_ReportingBookFolderUserSettings.UnloadLazyProperties(true);
    
    		if (m_ReportingBookFolderRolePermissions != null)
    			m_ReportingBookFolderRolePermissions.UnloadLazyProperties(true);
    
    		if (m_ReportingBookFolderRoleSettings != null)
    			m_ReportingBookFolderRoleSettings.UnloadLazyProperties(true);
    
       	}

        /// <summary>
        /// Returns true without doing anything when the object is not valid. Otherwise it saves the
        /// folder first, then its child collections, and stops at the first save that fails, so the
        /// collections after it are not attempted.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // The folder is saved before any collection that depends on it, and only when it
                // is checked out or new; an unchanged, loaded folder goes straight to its
                // children.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }

                // Call to update the collection elements which depends on 
                // this object using delta update...
				if (recursive)
				{
	               	// Books and subfolders are saved only in a recursive call, and a collection
	               	// that was never read is skipped because its field is still null.
	               	if (m_ReportingBooks != null && ! m_ReportingBooks.UpdateChilds(recursive, throwException) )
    	               	return false;
	               	if (m_ReportingBookFolders != null && ! m_ReportingBookFolders.UpdateChilds(recursive, throwException) )
    	               	return false;
				}
				// The role and user permission collections are saved whether or not the call is
				// recursive, unlike the four collections inside the two recursive blocks.
				if (m_ReportingBookFolderRolePermissions != null && ! m_ReportingBookFolderRolePermissions.UpdateChilds(recursive, throwException) )
	               	return false;
				if (m_ReportingBookFolderUserPermissions != null && ! m_ReportingBookFolderUserPermissions.UpdateChilds(recursive, throwException) )
	               	return false;
				if (recursive)
				{
	               	// The user and role settings collections are saved only in a recursive call,
	               	// after both permission collections.
	               	if (m_ReportingBookFolderUserSettings != null && ! m_ReportingBookFolderUserSettings.UpdateChilds(recursive, throwException) )
    	               	return false;
	               	if (m_ReportingBookFolderRoleSettings != null && ! m_ReportingBookFolderRoleSettings.UpdateChilds(recursive, throwException) )
    	               	return false;
				}

            }
            return true;
        }
        #endregion Private methods

        #region Public properties

		
		#region ID
		/// <summary>
		/// Reads the key with no OnAccess call, the same as Identification().
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		#endregion
		#region Parent
		/// <summary>
		/// The direct cast throws InvalidCastException if the owning collection is not a
		/// ReportingBookFolders.
		/// </summary>
		public  ReportingBookFolders Parent
		{
			get 
			{
				this.OnAccess();
				return (ReportingBookFolders) m_Parent;
			}
		}
		#endregion
		#region History

		/// <summary>
		/// The result is not stored in a field, so each read calls the factory again with the root
		/// and this folder.
		/// </summary>
		public ReportingBookFolderHistories History
		{
			get
			{
                ReportingBookFolderHistories myHistories;

                myHistories = Root().Factory.CreateReportingBookFolderHistories(Root(), this);
                return myHistories;
			}
		}

		#endregion
		#region IDReportingParentBookFolder
		/// <summary>
		/// The setters below share one pattern. OnAccess runs first only when the root's
		/// AllowSetterToRefreshMember is set, and when CanChange(true) returns false the field
		/// keeps its old value. This raw Guid setter does not check the root the way the
		/// ReportingParentBookFolder setter does.
		/// </summary>
		public System.Guid IDReportingParentBookFolder
		{
			get
			{
				this.OnAccess();
				return m_IDReportingParentBookFolder;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					m_IDReportingParentBookFolder = value;
					this.SetChanged();
				}
			}
		}
		#endregion

		#region IDReporting
		public System.Guid IDReporting
		{
			get
			{
				this.OnAccess();
				return m_IDReporting;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					m_IDReporting = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// Returns null for Guid.Empty without any lookup. Otherwise it looks in the root cache and
		/// returns the hit if it is a Reporting. If not, it builds a parentless Reportings
		/// collection filtered to this one ID (WC_PREFIX + "ID='" + upper-case Guid text + "'") and
		/// returns that collection's indexer result for the ID.
		/// </summary>
		public Reporting Reporting
		{
			get 
			{
				this.OnAccess();
				if (m_IDReporting != System.Guid.Empty)
				{
					ITreeBase tmpObject = Root().Cache.GetObject(m_IDReporting);
					if (tmpObject is Reporting)
						return (Reporting) tmpObject;
					else
					{
						Reportings myReportings;
						myReportings = Root().Factory.CreateReportings(null, this.IsReadOnly);
						myReportings.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDReporting.ToString().ToUpper() + "'");
						return myReportings[m_IDReporting];
					}
				}
				return null;
			}
		}
		#endregion
		#region IDProjectNameSharedString
		/// <summary>
		/// Raw accessor: it skips OnAccess, CanChange and SetChanged, so an internal set does not
		/// mark the object as changed.
		/// </summary>
		public System.Guid ProjectNameSharedStringID
		{
			get
			{
				return m_IDProjectNameSharedString;
			}
			internal set
			{
				m_IDProjectNameSharedString = value;
			}
		}
		/// <summary>
		/// Resolves the Guid the same way as Reporting: root cache first, then a one-item
		/// ProjectSharedStrings collection, and null for Guid.Empty.
		/// </summary>
		public ProjectSharedString ProjectNameSharedString
		{
			get 
			{
				this.OnAccess();
				if (m_IDProjectNameSharedString != System.Guid.Empty)
				{
					ITreeBase tmpObject = Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (tmpObject is ProjectSharedString)
						return (ProjectSharedString) tmpObject;
					else
					{
						ProjectSharedStrings myProjectSharedStrings;
						myProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
						myProjectSharedStrings.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
						return myProjectSharedStrings[m_IDProjectNameSharedString];
					}
				}
				return null;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					// A null value and an object from a different root both clear the reference to
					// Guid.Empty without an error, and SetChanged runs either way; the
					// ReportingBookFolderType setter throws in those cases instead.
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDProjectNameSharedString = value.Identification();
						else
							m_IDProjectNameSharedString = System.Guid.Empty;
					}
					else
						m_IDProjectNameSharedString = System.Guid.Empty;
					this.SetChanged();
				}
			}
		}
		#endregion

		#region Description
		public string Description
		{
			get 
			{
				this.OnAccess();
				return m_Description;
			}
			set 
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					m_Description = value;
					this.SetChanged();
				}

			}
		}
		#endregion
		#region ChildOrder
		public double ChildOrder
		{
			get 
			{
				this.OnAccess();
				return m_ChildOrder;
			}
			set 
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					m_ChildOrder = value;
					this.SetChanged();
				}

			}
		}
		#endregion
		#region ReportingBookFolderTypeEnum
		/// <summary>
		/// Converts the stored type Guid into an enum value. Every public static field of
		/// EReportingBookFolderType is scanned, and the first field whose
		/// EnumMetaIdentificationAttribute ID equals the Guid's upper-case text wins; if none
		/// matches, Unknown is returned.
		/// </summary>
		public EReportingBookFolderType ReportingBookFolderTypeEnum
		{
			get 
			{
				this.OnAccess();
				System.Type enumType = typeof(EReportingBookFolderType);
				System.Reflection.FieldInfo[] fields = enumType.GetFields(global::System.Reflection.BindingFlags.Public 
					| global::System.Reflection.BindingFlags.Static);
				foreach(System.Reflection.FieldInfo mi in fields)
				{
					object[] attr = mi.GetCustomAttributes(false);
					for (int i = 0; i < attr.Length; i++)
					{
						// The exact type comparison means an attribute subclass would not be
						// recognised.
						if (attr[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// The comparison is case-sensitive on the attribute side, so an
							// attribute ID only matches if it is written in upper case in
							// Guid.ToString() format.
							if (m_IDReportingBookFolderType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attr[i]).ID)
							{
								// For a static field GetValue ignores its argument, so passing mi
								// still returns the enum constant.
								return (EReportingBookFolderType ) mi.GetValue(mi);
							}
						}
					}
				}
				return EReportingBookFolderType.Unknown;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				// Looks up the enum field by the value's name. A value with no named field, such
				// as a cast integer that is not declared, makes GetField return null, and then
				// nothing changes.
				System.Type enumType = value.GetType();

				System.Reflection.FieldInfo fieldInfo = enumType.GetField(value.ToString(), global::System.Reflection.BindingFlags.Public 
					| global::System.Reflection.BindingFlags.Static);
				if (this.CanChange(true) && fieldInfo != null )
				{
					object[] attr = fieldInfo.GetCustomAttributes(false);
					for (int i = 0; i < attr.Length; i++)
					{
						if (attr[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// The attribute ID is parsed with new Guid(string), which throws
							// FormatException if the text is not a valid Guid. A field without the
							// attribute leaves the stored Guid unchanged.
							m_IDReportingBookFolderType = new System.Guid((((EnumMetaIdentificationAttribute)attr[i]).ID).ToString());
							this.SetChanged();
						}
					}

				}
				
			}
		}
		#endregion
		#region ReportingBookFolderTypeID
		/// <summary>
		/// Raw accessor: like ProjectNameSharedStringID, it skips OnAccess and change tracking.
		/// </summary>
		public System.Guid ReportingBookFolderTypeID
		{
			get
			{
				return m_IDReportingBookFolderType;
			}
			internal set
			{
				m_IDReportingBookFolderType = value;
			}
		}
		public ReportingBookFolderType ReportingBookFolderType
		{
			get 
			{
				this.OnAccess();
				// This reference is required. A Guid.Empty value throws
				// EmptyMemberPropertyException instead of returning null as the other reference
				// getters do; otherwise the lookup follows the cache-then-collection path.
				if (m_IDReportingBookFolderType != System.Guid.Empty)
				{
					ITreeBase tmpObject = Root().Cache.GetObject(m_IDReportingBookFolderType);
					if (tmpObject is ReportingBookFolderType)
						return (ReportingBookFolderType) tmpObject;
					else
					{
						ReportingBookFolderTypes myReportingBookFolderTypes;
						myReportingBookFolderTypes = Root().Factory.CreateReportingBookFolderTypes(null, this.IsReadOnly);
						myReportingBookFolderTypes.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDReportingBookFolderType.ToString().ToUpper() + "'");
						return myReportingBookFolderTypes[m_IDReportingBookFolderType];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookFolderType");
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					// A null value throws DWCoreEmptyArgumentException, and an object from another
					// root throws InconsistentMemberPropertyException. Both throw before the field
					// or the change flag is touched.
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDReportingBookFolderType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
								this.ObjectType(), 
								this.Root().CosID,
								value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ReportingBookFolderType");
					this.SetChanged();
				}
			}
		}
		#endregion

		#region Name
		/// <summary>
		/// The same m_Name is what IdentificationName() returns.
		/// </summary>
		public string Name
		{
			get 
			{
				this.OnAccess();
				return m_Name;
			}
			set 
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					m_Name = value;
					this.SetChanged();
				}

			}
		}
		#endregion
		#region IDProjectDescSharedString
		public System.Guid ProjectDescSharedStringID
		{
			get
			{
				return m_IDProjectDescSharedString;
			}
			internal set
			{
				m_IDProjectDescSharedString = value;
			}
		}
		/// <summary>
		/// Resolved and set exactly like ProjectNameSharedString, but through
		/// m_IDProjectDescSharedString.
		/// </summary>
		public ProjectSharedString ProjectDescSharedString
		{
			get 
			{
				this.OnAccess();
				if (m_IDProjectDescSharedString != System.Guid.Empty)
				{
					ITreeBase tmpObject = Root().Cache.GetObject(m_IDProjectDescSharedString);
					if (tmpObject is ProjectSharedString)
						return (ProjectSharedString) tmpObject;
					else
					{
						ProjectSharedStrings myProjectSharedStrings;
						myProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
						myProjectSharedStrings.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
						return myProjectSharedStrings[m_IDProjectDescSharedString];
					}
				}
				return null;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				// As with the name string, a null value or an object from another root clears the
				// reference to Guid.Empty, and the object is still marked as changed.
				if (this.CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDProjectDescSharedString = value.Identification();
						else
							m_IDProjectDescSharedString = System.Guid.Empty;
					}
					else
						m_IDProjectDescSharedString = System.Guid.Empty;
					this.SetChanged();
				}
			}
		}
		#endregion

		#region ReportingBookFolders
		/// <summary>
		/// Built on first read and kept in the field. While the folder's key is Guid.Empty the
		/// getter builds nothing and returns null, so a new folder needs its key before its
		/// children can be reached. The filter selects rows whose IDReportingParentBookFolder
		/// equals this folder's upper-case key, and the second Init argument is !IsNew.
		/// </summary>
		public ReportingBookFolders ReportingBookFolders
		{ 
			get 
			{ 
				if (m_ReportingBookFolders == null)
				{
					if (this.Identification() != System.Guid.Empty)
					{
						m_ReportingBookFolders =  Root().Factory.CreateReportingBookFolders(this, this.IsReadOnly);
						m_ReportingBookFolders.Init(WC_PREFIX + MEMBER_IDREPORTINGPARENTBOOKFOLDER + "='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ReportingBookFolders;
			} 
		}
		#endregion
		#region ReportingBooks
		/// <summary>
		/// Same lazy pattern, filtered on the same IDReportingParentBookFolder column, and applied
		/// to the collection the factory creates for books.
		/// </summary>
		public ReportingBooks ReportingBooks
		{ 
			get 
			{ 
				if (m_ReportingBooks == null)
				{
					if (this.Identification() != System.Guid.Empty)
					{
						m_ReportingBooks =  Root().Factory.CreateReportingBooks(this, this.IsReadOnly);
						m_ReportingBooks.Init(WC_PREFIX + MEMBER_IDREPORTINGPARENTBOOKFOLDER + "='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ReportingBooks;
			} 
		}
		#endregion
		#region ReportingBookFolderUserPermissions
		/// <summary>
		/// The four permission and settings collections filter on the literal column
		/// IDFolderReport, not on a MEMBER_ constant, so a rename has to be made in each getter and
		/// in GetUserPermissions.
		/// </summary>
		public ReportingBookFolderUserPermissions ReportingBookFolderUserPermissions
		{ 
			get 
			{ 
				if (m_ReportingBookFolderUserPermissions == null)
				{
					if (this.Identification() != System.Guid.Empty)
					{
						m_ReportingBookFolderUserPermissions =  Root().Factory.CreateReportingBookFolderUserPermissions(this, this.IsReadOnly);
						m_ReportingBookFolderUserPermissions.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ReportingBookFolderUserPermissions;
			} 
		}
		#endregion
		#region ReportingBookFolderUserSettings
		public ReportingBookFolderUserSettings ReportingBookFolderUserSettings
		{ 
			get 
			{ 
				if (m_ReportingBookFolderUserSettings == null)
				{
					if (this.Identification() != System.Guid.Empty)
					{
						m_ReportingBookFolderUserSettings =  Root().Factory.CreateReportingBookFolderUserSettings(this, this.IsReadOnly);
						m_ReportingBookFolderUserSettings.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ReportingBookFolderUserSettings;
			} 
		}
		#endregion
		#region ReportingBookFolderRolePermissions
		public ReportingBookFolderRolePermissions ReportingBookFolderRolePermissions
		{ 
			get 
			{ 
				if (m_ReportingBookFolderRolePermissions == null)
				{
					if (this.Identification() != System.Guid.Empty)
					{
						m_ReportingBookFolderRolePermissions =  Root().Factory.CreateReportingBookFolderRolePermissions(this, this.IsReadOnly);
						m_ReportingBookFolderRolePermissions.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ReportingBookFolderRolePermissions;
			} 
		}
		#endregion
		#region ReportingBookFolderRoleSettings
		public ReportingBookFolderRoleSettings ReportingBookFolderRoleSettings
		{ 
			get 
			{ 
				if (m_ReportingBookFolderRoleSettings == null)
				{
					if (this.Identification() != System.Guid.Empty)
					{
						m_ReportingBookFolderRoleSettings =  Root().Factory.CreateReportingBookFolderRoleSettings(this, this.IsReadOnly);
						m_ReportingBookFolderRoleSettings.Init(WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return m_ReportingBookFolderRoleSettings;
			} 
		}
		#endregion

		#region GetEffectivePermissions
		/// <summary>
		/// Returns null for a null argument before any query. Otherwise it asks the data layer for
		/// this folder's object-permission rows for one user or group, and ORs one ID condition per
		/// returned row into a filter; for example, rows with IDs A and B give P + "ID='A' or " + P
		/// + "ID='B'", where P is WC_PREFIX.
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
            if (UserOrGroup == null)
                return null;

			System.String strFilter = String.Empty;

            Permissions myPermissions = Root().Factory.CreatePermissions(this, true);

			System.Data.DataTable ids = Root().Data.GetReportPermissions(this.Identification().ToString().ToUpper(), 
                                                                        PermissionTypeID.ObjectPermission.ToString().ToUpper(),
                                                                        UserOrGroup.Identification().ToString().ToUpper(),
			                                                            WhatIf);
			try
			{
				System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
				foreach (System.Data.DataRow row in ids.Rows)
				{
					string current = DataObjectBase.WC_PREFIX +  global::AlnoLix.Tree.ReportingBookFolder.MEMBER_ID +
						"='" + row[global::AlnoLix.Tree.ReportingBookFolder.MEMBER_ID].ToString().ToUpper() + "'";
					if (strBuilder.Length > 0)							
						strBuilder.Append(" or ");
					strBuilder.Append(current);
				}
				strFilter = strBuilder.ToString();
			}
			finally
			{
				// The DataTable is disposed even if building the filter throws; only the filter
				// string is kept.
				if (ids != null) ids.Dispose();
			}
			// With no rows the filter becomes "0=1", which matches nothing, so the collection
			// comes back empty instead of unfiltered.
			if (strFilter.Length <= 0)
				strFilter = "0=1";
			myPermissions.Init(strFilter);
			return myPermissions;
		}
		#endregion
		#region GetEffectivePermissions
		/// <summary>
		/// Same steps as the user overload. The role Guid is passed before the permission type
		/// Guid, in the order GetReportRolePermissions takes its parameters.
		/// </summary>
		public Permissions GetEffectivePermissions(ReportingRole Role, bool WhatIf)
		{
            if (Role == null)
                return null;

			System.String strFilter = String.Empty;

            Permissions myPermissions = Root().Factory.CreatePermissions(this, true);

			System.Data.DataTable ids = Root().Data.GetReportRolePermissions(this.Identification().ToString().ToUpper(), 
                                                                        Role.Identification().ToString().ToUpper(),
                                                                        PermissionTypeID.ObjectPermission.ToString().ToUpper(),
			                                                            WhatIf);
			try
			{
				System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
				foreach (System.Data.DataRow row in ids.Rows)
				{
					string current = DataObjectBase.WC_PREFIX + MEMBER_ID +
						"='" + row[MEMBER_ID].ToString().ToUpper() + "'";
					if (strBuilder.Length > 0)							
						strBuilder.Append(" or ");
					strBuilder.Append(current);
				}
				strFilter = strBuilder.ToString();
			}
			finally
			{
				if (ids != null) ids.Dispose();
			}
			if (strFilter.Length <= 0)
				strFilter = "0=1";
			myPermissions.Init(strFilter);
			return myPermissions;
		}
		#endregion

		#region GetUserPermissions
        /// <summary>
        /// Unlike the cached ReportingBookFolderUserPermissions property, this builds a new
        /// collection on every call. Its filter joins this folder's IDFolderReport condition and
        /// the user's IDAuthorizationObject condition with "and"; a null user returns null.
        /// </summary>
        public ReportingBookFolderUserPermissions GetUserPermissions(AuthorizationObject User)
        {
            // Variable declarations...
            //
            global::AlnoLix.Tree.ReportingBookFolderUserPermissions myObject;
            // Parameter tests...
            //
            if (User == null)
                return null;
            // Method implementation...
            //
            myObject = Root().Factory.CreateReportingBookFolderUserPermissions(this, IsReadOnly);
            string filterExpression = "(" + WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'" +
                ") and (" + WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
            myObject.Init(filterExpression);
            return myObject;
        }

		#endregion

		#region GetInheritedPermission
		/// <summary>
		/// Passes both IDs as upper-case strings to the data layer's HasReportPermission. A null
		/// permission returns false without a query.
		/// </summary>
		public bool GetInheritedPermission(Permission Source)
		{
            if (Source == null)
                return false;
            System.String objectId = this.Identification().ToString().ToUpper();
            return Root().Data.HasReportPermission(objectId, Source.Identification().ToString().ToUpper());
		}

        /// <summary>
        /// Same query as the overload above, but starting from a bare permission Guid, so there is
        /// no null case to handle.
        /// </summary>
        public bool GetInheritedPermission(System.Guid PermissionID)
        {
            System.String objectId = this.Identification().ToString().ToUpper();
            return Root().Data.HasReportPermission(objectId, PermissionID.ToString().ToUpper());
        }
		#endregion

		#region ReportingParentBookFolder
		/// <summary>
		/// Unlike the other reference getters, this one does not call OnAccess before reading the
		/// parent Guid. The lookup still goes through the cache first and then a one-item
		/// ReportingBookFolders collection.
		/// </summary>
		public ReportingBookFolder ReportingParentBookFolder
		{
			get 
			{
				if (m_IDReportingParentBookFolder != System.Guid.Empty)
				{
					ITreeBase tmpObject = Root().Cache.GetObject(m_IDReportingParentBookFolder);
					if (tmpObject is ReportingBookFolder)
						return (ReportingBookFolder) tmpObject;
					else
					{
						ReportingBookFolders myReportingBookFolders;
						myReportingBookFolders = Root().Factory.CreateReportingBookFolders(null, this.IsReadOnly);
						myReportingBookFolders.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDReportingParentBookFolder.ToString().ToUpper() + "'");
						return myReportingBookFolders[m_IDReportingParentBookFolder];
					}
				}
				return null;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					// A null value clears the parent to Guid.Empty. A folder from another root
					// throws InconsistentMemberPropertyException, leaving the field and the change
					// flag as they were.
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDReportingParentBookFolder = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
								this.ObjectType(), 
								this.Root().CosID,
								value.Root().CosID);
					}
					else
						m_IDReportingParentBookFolder = System.Guid.Empty;
					this.SetChanged();
				}
			}
		}
		#endregion
        #endregion Public properties

	}
}
