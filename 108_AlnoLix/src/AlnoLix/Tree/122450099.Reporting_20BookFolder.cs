/*
 * Holds one reporting book folder as a tree object. RefreshMember copies a DataRow into private
 * fields, the properties read and write those fields through OnAccess, CanChange and SetChanged,
 * and UpdateMember writes them back into a row array. Linked objects are resolved by ID, first
 * from the root cache and otherwise by loading a one-row collection filtered on that ID. Child
 * books, subfolders, and permission and settings collections are built on first access and kept in
 * fields. RefreshCollections, FreeUnchangedLazyProperties, UpdateWithChildCollections and Clear
 * then act on those kept collections, and permission queries go through the root's data layer.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Specialized;
	using System.Data;
	using System.Text;
	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using AlnoLix.DTTools;
	using AlnoLix.ServerAPI;
	using AlnoLix.Tools;

	/// <summary>
	/// Folders form a tree through IDReportingParentBookFolder. Guid.Empty there means no parent
	/// folder, and both subfolders and books point at their folder through a column of that name.
	/// </summary>
	public class ReportingBookFolder : DataObjectBase
	{
		//the unique identifier of the object type
		internal const String CLASSNAME = "ReportingBookFolder";
		//object identifier (internal type code)
		internal const String OBJECT_TYPE = "ReportingBookFolder";
		internal const Boolean OBJECTGROUP_SSO = false;
		//MIM members
		internal const String MEMBER_ID = "ID";
		/// <summary>
		/// Column names used as DataRow and DataTable keys by RefreshMember, UpdateMember and
		/// DataMembers. Some where clauses spell the same names as string literals, so renaming a
		/// column means changing those literals as well.
		/// </summary>
		internal const String MEMBER_IDREPORTINGPARENTBOOKFOLDER = "IDReportingParentBookFolder";
		internal const String MEMBER_IDREPORTING = "IDReporting";
		internal const String MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const String MEMBER_DESCRIPTION = "Description";
		internal const String MEMBER_CHILDORDER = "ChildOrder";
		internal const String MEMBER_IDREPORTINGBOOKFOLDERTYPE = "IDReportingBookFolderType";
		internal const String MEMBER_NAME = "Name";
		internal const String MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";

		/// <summary>
		/// Caches the ObjectId that Oid builds from m_ID on first read; it stays null until then.
		/// </summary>
		private ObjectId _id;
		// Attributes
		private Guid m_ID;
		/// <summary>
		/// Guid.Empty in the parent folder and the two shared-string ID fields stands for a
		/// database NULL. RefreshMember maps DBNull to Guid.Empty, and UpdateMember maps Guid.Empty
		/// back to DBNull.
		/// </summary>
		private Guid m_IDReportingParentBookFolder;
		private Guid m_IDReporting;
		private Guid m_IDProjectNameSharedString;
		/// <summary>
		/// Description and Name hold null when their column is DBNull.
		/// </summary>
		private String m_Description;
		private Double m_ChildOrder;
		private Guid m_IDReportingBookFolderType;
		private String m_Name;
		private Guid m_IDProjectDescSharedString;

		// collection holders
		private ReportingBooks m_ReportingBooks;
		/// <summary>
		/// Each holder stays null until its property getter first builds it. Clear sets them back
		/// to null, so the next access builds a new collection.
		/// </summary>
		private ReportingBookFolders m_ReportingBookFolders;
		private ReportingBookFolderUserPermissions m_ReportingBookFolderUserPermissions;
		private ReportingBookFolderRoleSettings m_ReportingBookFolderRoleSettings;
		private ReportingBookFolderRolePermissions m_ReportingBookFolderRolePermissions;
		private ReportingBookFolderUserSettings m_ReportingBookFolderUserSettings;

		/// <summary>
		/// These static accessors hand out the column names so callers can build where clauses
		/// without the internal constants; the ReportingBookFolders getter uses
		/// Property_IDReportingParentBookFolder that way.
		/// </summary>
		public static String Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		public static String Property_IDReportingParentBookFolder
		{
			get
			{
				return MEMBER_IDREPORTINGPARENTBOOKFOLDER;
			}
		}
		public static String Property_IDReporting
		{
			get
			{
				return MEMBER_IDREPORTING;
			}
		}
		public static String Property_IDProjectNameSharedString
		{
			get
			{
				return MEMBER_IDPROJECTNAMESHAREDSTRING;
			}
		}
		public static String Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}
		public static String Property_ChildOrder
		{
			get
			{
				return MEMBER_CHILDORDER;
			}
		}
		public static String Property_IDReportingBookFolderType
		{
			get
			{
				return MEMBER_IDREPORTINGBOOKFOLDERTYPE;
			}
		}
		public static String Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}
		public static String Property_IDProjectDescSharedString
		{
			get
			{
				return MEMBER_IDPROJECTDESCSHAREDSTRING;
			}
		}

		//returns class member names
		internal override StringCollection DataMembers()
		{
			// A new collection is built on every call, listing the nine columns in the same order
			// RefreshMember reads them.
			StringCollection a = new StringCollection();
			a.Add(MEMBER_ID);
			a.Add(MEMBER_IDREPORTINGPARENTBOOKFOLDER);
			a.Add(MEMBER_IDREPORTING);
			a.Add(MEMBER_IDPROJECTNAMESHAREDSTRING);
			a.Add(MEMBER_DESCRIPTION);
			a.Add(MEMBER_CHILDORDER);
			a.Add(MEMBER_IDREPORTINGBOOKFOLDERTYPE);
			a.Add(MEMBER_NAME);
			a.Add(MEMBER_IDPROJECTDESCSHAREDSTRING);
			return a;
		}

		/// <summary>
		/// Parent is the owning typed collection; both arguments go straight to the base class.
		/// </summary>
		protected internal ReportingBookFolder(DataCollectionBase<ReportingBookFolder> Parent, Boolean ReadOnly) : base(Parent, ReadOnly) { }

		public override Guid Identification()
		{
			return m_ID;
		}
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		internal override String IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// These overrides return fixed flags to the base class: no SSO membership (matching
		/// OBJECTGROUP_SSO), multiple parent types allowed, names made unique, and no lazy loading.
		/// </summary>
		internal override Boolean IsSsoMember()
		{
			return false;
		}

		internal override Boolean MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// The display identifier is the folder name, read after OnAccess just as the Name getter
		/// does.
		/// </summary>
		public override String IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override String ObjectType()
		{
			return CLASSNAME;
		}

		public static String ObjectName()
		{
			return CLASSNAME;
		}

		protected override void RefreshCollections()
		{
			// A folder with no ID has no stored children to reload, so it skips the refresh
			// entirely.
			if (ID == Guid.Empty)
				return;
			// Only collections already built get ForceRefresh; ones still null load current data
			// the first time their getter runs.
			if (m_ReportingBooks != null)
			{
				m_ReportingBooks.ForceRefresh();
			}
			if (m_ReportingBookFolders != null)
			{
				m_ReportingBookFolders.ForceRefresh();
			}
			if (m_ReportingBookFolderUserPermissions != null)
			{
				m_ReportingBookFolderUserPermissions.ForceRefresh();
			}
			if (m_ReportingBookFolderRoleSettings != null)
			{
				m_ReportingBookFolderRoleSettings.ForceRefresh();
			}
			if (m_ReportingBookFolderRolePermissions != null)
			{
				m_ReportingBookFolderRolePermissions.ForceRefresh();
			}
			if (m_ReportingBookFolderUserSettings != null)
			{
				m_ReportingBookFolderUserSettings.ForceRefresh();
			}
		}

		protected override Boolean MakeNameUnique()
		{
			return true;
		}

		protected internal override void Clear()
		{
			// The base class clears its own state first. Dropping the collection holders
			// afterwards makes later access build new collections instead of reusing old contents.
			base.Clear();
			m_IDReportingParentBookFolder = Guid.Empty;
			m_IDReporting = Guid.Empty;
			m_IDProjectNameSharedString = Guid.Empty;
			m_Description = null;
			m_IDReportingBookFolderType = Guid.Empty;
			m_Name = null;
			m_IDProjectDescSharedString = Guid.Empty;
			m_ReportingBooks = null;
			m_ReportingBookFolders = null;
			m_ReportingBookFolderUserPermissions = null;
			m_ReportingBookFolderRoleSettings = null;
			m_ReportingBookFolderRolePermissions = null;
			m_ReportingBookFolderUserSettings = null;
		}

		internal override Boolean SupportLazyLoading()
		{
			return false;
		}

		// Fill the attributes of this object with the actual row data.
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDReporting, ChildOrder and IDReportingBookFolderType are read without a DBNull
			// check, so the row must carry values for them; the other columns map DBNull to
			// Guid.Empty or null.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// For example, a top-level folder whose parent column is DBNull gets Guid.Empty, which
			// ReportingParentBookFolder then reports as null.
			if (!(dr[MEMBER_IDREPORTINGPARENTBOOKFOLDER] is DBNull))
				m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPARENTBOOKFOLDER].ToString());
			else
				m_IDReportingParentBookFolder = Guid.Empty;
			m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is DBNull))
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			else
				m_IDProjectNameSharedString = Guid.Empty;
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			m_IDReportingBookFolderType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOKFOLDERTYPE].ToString());
			if (!(dr[MEMBER_NAME] is DBNull))
				m_Name = (String)dr[MEMBER_NAME];
			else
				m_Name = null;
			if (!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is DBNull))
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			else
				m_IDProjectDescSharedString = Guid.Empty;
		}

		// Fill this object's attributes into the input parameter arr to obtain a new row array.
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each slot is found by column name with IndexOf, so the column order of dt does not
			// matter. Every name must still be present, since a missing column gives index -1 and
			// the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			// Guid.Empty goes out as DBNull.Value, mirroring RefreshMember, so a folder with no
			// parent writes NULL.
			if (m_IDReportingParentBookFolder == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTBOOKFOLDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTBOOKFOLDER)] = m_IDReportingParentBookFolder;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
			if (m_IDProjectNameSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
			// A null Description or Name goes into the array as a plain null rather than
			// DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOKFOLDERTYPE)] = m_IDReportingBookFolderType;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			if (m_IDProjectDescSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{
			// Child collections are unloaded only on a recursive call; the folder itself has no
			// lazy members to free.
			if (recursive)
			{
				if (m_ReportingBooks != null)
				{
					// Passing true carries the recursion down into every object of each child
					// collection.
					m_ReportingBooks.UnloadLazyProperties(true);
				}
				if (m_ReportingBookFolders != null)
				{
					m_ReportingBookFolders.UnloadLazyProperties(true);
				}
				if (m_ReportingBookFolderUserPermissions != null)
				{
					m_ReportingBookFolderUserPermissions.UnloadLazyProperties(true);
				}
				if (m_ReportingBookFolderRoleSettings != null)
				{
					m_ReportingBookFolderRoleSettings.UnloadLazyProperties(true);
				}
				if (m_ReportingBookFolderRolePermissions != null)
				{
					m_ReportingBookFolderRolePermissions.UnloadLazyProperties(true);
				}
				if (m_ReportingBookFolderUserSettings != null)
				{
					m_ReportingBookFolderUserSettings.UnloadLazyProperties(true);
				}
			}
		}

		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid)
			{
				// The folder's own row is written before any child collection, and only when it is
				// checked out or new; an unchanged folder goes straight to its children.
				if (IsCheckedout || IsNew)
				{
					// A false result from Update or from any child collection stops the walk and
					// is passed up, so collections later in the sequence stay unsaved.
					if (!Update(throwException))
						return false;
				}
				if (recursive && m_ReportingBooks != null)
				{
					if (!m_ReportingBooks.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ReportingBookFolders != null)
				{
					if (!m_ReportingBookFolders.UpdateChilds(recursive, throwException))
						return false;
				}
				// Role and user permissions are saved even when recursive is false, whereas books,
				// subfolders and settings are saved only on a recursive call. Any collection not
				// yet built is skipped.
				if (m_ReportingBookFolderRolePermissions != null)
				{
					if (!m_ReportingBookFolderRolePermissions.UpdateChilds(recursive, throwException))
						return false;
				}
				if (m_ReportingBookFolderUserPermissions != null)
				{
					if (!m_ReportingBookFolderUserPermissions.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ReportingBookFolderUserSettings != null)
				{
					if (!m_ReportingBookFolderUserSettings.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ReportingBookFolderRoleSettings != null)
				{
					if (!m_ReportingBookFolderRoleSettings.UpdateChilds(recursive, throwException))
						return false;
				}
			}
			// Also returned when the folder is not valid, in which case nothing is saved.
			return true;
		}

		// attribute protperties
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ObjectId Oid
		{
			get
			{
				// Built once from m_ID and reused on every later read.
				if (_id == null)
				{
					_id = new ObjectId(m_ID);
				}
				return _id;
			}
		}

		// backward reference collection "History" !! not Mim-Relation !! Only load on demand!!
		public ReportingBookFolderHistories History
		{
			get
			{
				// Not cached: each read asks the factory for a new history collection.
				ReportingBookFolderHistories _ReportingBookFolderHistories = Root().Factory.CreateReportingBookFolderHistories(Root(), this);
				return _ReportingBookFolderHistories;
			}
		}

		public Guid IDReportingParentBookFolder
		{
			get
			{
				OnAccess();
				return m_IDReportingParentBookFolder;
			}
			set
			{
				// Setter pattern used throughout: OnAccess runs only when the root's
				// AllowSetterToRefreshMember is set. The field is written and SetChanged called
				// only if CanChange(true) allows it; otherwise the field keeps its value.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDReportingParentBookFolder = value;
					SetChanged();
				}
			}
		}

		public Guid IDReporting
		{
			get
			{
				OnAccess();
				return m_IDReporting;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDReporting = value;
					SetChanged();
				}
			}
		}
		public Reporting Reporting
		{
			get
			{
				// Lookup order is the root cache first, then a one-row Reportings collection
				// filtered on the ID. An empty ID gives null.
				if (m_IDReporting != Guid.Empty)
				{
					ITreeBase _ITreeBase = Root().Cache.GetObject(m_IDReporting);
					// An object of another type cached under the same ID is passed over, and the
					// collection lookup runs instead.
					if (_ITreeBase is Reporting)
					{
						return (Reporting)_ITreeBase;
					}
					Reportings _Reportings = Root().Factory.CreateReportings(null, IsReadOnly);
					// ToUpper puts the GUID's hex digits in capitals, so the clause compares
					// against an uppercase ID string, as every ID filter in this class does.
					_Reportings.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() + "'");
					return _Reportings[m_IDReporting];
				}
				return null;
			}
		}


		public Guid ProjectNameSharedStringID
		{
			get
			{
				return m_IDProjectNameSharedString;
			}
			// The internal setter writes the field directly and skips CanChange and SetChanged, so
			// the change is not marked on the object.
			internal set
			{
				m_IDProjectNameSharedString = value;
			}
		}
		public ProjectSharedString ProjectNameSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectNameSharedString != Guid.Empty)
				{
					ITreeBase _ITreeBase = Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (_ITreeBase is ProjectSharedString)
					{
						return (ProjectSharedString)_ITreeBase;
					}
					ProjectSharedStrings _ProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					_ProjectSharedStrings.Init(WC_PREFIX + "ID='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
					return _ProjectSharedStrings[m_IDProjectNameSharedString];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A shared string from another root, or null, clears the link to
						// Guid.Empty instead of throwing, unlike the ReportingBookFolderType
						// setter.
						if (Root() == value.Root())
						{
							m_IDProjectNameSharedString = value.Identification();
						}
						else
						{
							m_IDProjectNameSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectNameSharedString = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		public String Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public Double ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		public EReportingBookFolderType ReportingBookFolderTypeEnum
		{
			get
			{
				OnAccess();
				Type _Type = typeof (EReportingBookFolderType);
				// Scans the public static fields of the enum, which are its members, and returns
				// the first one whose EnumMetaIdentificationAttribute ID equals the stored type ID
				// as an uppercase string. If none matches, the result is Unknown.
				System.Reflection.FieldInfo[] _FieldInfo = _Type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				foreach (System.Reflection.FieldInfo _value in _FieldInfo)
				{
					object[] _Object = _value.GetCustomAttributes(false);
					for (int i = 0; i < _Object.Length; i++)
					{
						// The comparison is exact string equality, so an attribute ID written in
						// lowercase or in another GUID format never matches.
						if (_Object[i].GetType() == typeof (EnumMetaIdentificationAttribute) && m_IDReportingBookFolderType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) _Object[i]).ID)
						{
							// GetValue ignores its argument for a static field, so passing the
							// field itself still returns the enum member.
							return (EReportingBookFolderType) _value.GetValue(_value);
						}
					}
				}
				return EReportingBookFolderType.Unknown;
			}
			// Like the other setters, this one calls CanChange. An enum value with no
			// attribute leaves the type as it was and does not mark a change.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				Type _Type = value.GetType();
				// GetField by name returns null for a value that is not a declared member, such as
				// an out-of-range integer cast to the enum, and then nothing is changed.
				System.Reflection.FieldInfo _FieldInfo = _Type.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (CanChange(true) && null != _FieldInfo)
				{
					object[] _Object = _FieldInfo.GetCustomAttributes(false);
					for (int i = 0; i < _Object.Length; i++)
					{
						if (_Object[i].GetType() == typeof (EnumMetaIdentificationAttribute))
						{
							// new Guid parses the attribute string, so an ID that is not a valid
							// GUID throws a FormatException here.
							m_IDReportingBookFolderType = new Guid(((EnumMetaIdentificationAttribute) _Object[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		public Guid ReportingBookFolderTypeID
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
				OnAccess();
				if (m_IDReportingBookFolderType != Guid.Empty)
				{
					ITreeBase _ITreeBase = Root().Cache.GetObject(m_IDReportingBookFolderType);
					if (_ITreeBase is ReportingBookFolderType)
					{
						return (ReportingBookFolderType)_ITreeBase;
					}
					ReportingBookFolderTypes _ReportingBookFolderTypes = Root().Factory.CreateReportingBookFolderTypes(null, IsReadOnly);
					_ReportingBookFolderTypes.Init(WC_PREFIX + "ID='" + m_IDReportingBookFolderType.ToString().ToUpper() + "'");
					// The cast makes the lookup use the Guid indexer of DataCollectionBase.
					return ((DataCollectionBase<ReportingBookFolderType>)_ReportingBookFolderTypes)[m_IDReportingBookFolderType];
				}
				// The folder type is mandatory: with an empty ID this getter throws
				// EmptyMemberPropertyException instead of returning null.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookFolderType");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDReportingBookFolderType = value.Identification();
						}
						else
						{
							// A type from a different root raises
							// InconsistentMemberPropertyException carrying both CosIDs, and null
							// raises DWCoreEmptyArgumentException. In both cases the field and the
							// changed state stay as they were.
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingBookFolderType");
					}
					SetChanged();
				}
			}
		}

		public String Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}


		public Guid ProjectDescSharedStringID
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
		public ProjectSharedString ProjectDescSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectDescSharedString != Guid.Empty)
				{
					ITreeBase _ITreeBase = Root().Cache.GetObject(m_IDProjectDescSharedString);
					if (_ITreeBase is ProjectSharedString)
					{
						return (ProjectSharedString)_ITreeBase;
					}
					ProjectSharedStrings _ProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					_ProjectSharedStrings.Init(WC_PREFIX + "ID='" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
					return _ProjectSharedStrings[m_IDProjectDescSharedString];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDProjectDescSharedString = value.Identification();
						}
						else
						{
							m_IDProjectDescSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectDescSharedString = Guid.Empty;
					}
					SetChanged();
				}
			}
		}


		#region Collections
		public ReportingBooks ReportingBooks
		{
			get
			{
				// Built on first access and kept; while the folder's ID is empty the getter
				// returns null. Books match on their IDReportingParentBookFolder column, the same
				// column subfolders use, and the second Init argument is false for a new folder.
				if (m_ReportingBooks == null && Identification() != Guid.Empty)
				{
					m_ReportingBooks = Root().Factory.CreateReportingBooks(this, IsReadOnly);
					m_ReportingBooks.Init(WC_PREFIX + "IDReportingParentBookFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBooks;
			}
		}

		public ReportingBookFolders ReportingBookFolders
		{
			get
			{
				if (m_ReportingBookFolders == null && Identification() != Guid.Empty)
				{
					m_ReportingBookFolders = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
					m_ReportingBookFolders.Init(WC_PREFIX + ReportingBookFolder.Property_IDReportingParentBookFolder + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookFolders;
			}
		}

		public ReportingBookFolderUserPermissions ReportingBookFolderUserPermissions
		{
			get
			{
				if (m_ReportingBookFolderUserPermissions == null && Identification() != Guid.Empty)
				{
					m_ReportingBookFolderUserPermissions = Root().Factory.CreateReportingBookFolderUserPermissions(this, IsReadOnly);
					// Permission and settings collections match their rows on IDFolderReport
					// rather than on a parent-folder column.
					m_ReportingBookFolderUserPermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookFolderUserPermissions;
			}
		}

		public ReportingBookFolderRoleSettings ReportingBookFolderRoleSettings
		{
			get
			{
				if (m_ReportingBookFolderRoleSettings == null && Identification() != Guid.Empty)
				{
					m_ReportingBookFolderRoleSettings = Root().Factory.CreateReportingBookFolderRoleSettings(this, IsReadOnly);
					m_ReportingBookFolderRoleSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookFolderRoleSettings;
			}
		}

		public ReportingBookFolderRolePermissions ReportingBookFolderRolePermissions
		{
			get
			{
				if (m_ReportingBookFolderRolePermissions == null && Identification() != Guid.Empty)
				{
					m_ReportingBookFolderRolePermissions = Root().Factory.CreateReportingBookFolderRolePermissions(this, IsReadOnly);
					m_ReportingBookFolderRolePermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookFolderRolePermissions;
			}
		}

		public ReportingBookFolderUserSettings ReportingBookFolderUserSettings
		{
			get
			{
				if (m_ReportingBookFolderUserSettings == null && Identification() != Guid.Empty)
				{
					m_ReportingBookFolderUserSettings = Root().Factory.CreateReportingBookFolderUserSettings(this, IsReadOnly);
					m_ReportingBookFolderUserSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookFolderUserSettings;
			}
		}
		#endregion Collections


		#region Operations
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, Boolean whatIf)
		{
			if (userOrGroup == null)
				return null;
			Permissions _Permissions = Root().Factory.CreatePermissions(this, true);
			// The data layer returns the applicable permission rows for this folder and user or
			// group. Their IDs are then joined into one where clause that loads them into a
			// Permissions collection created with true as its second argument.
			using (DataTable _DataTable = Root().Data.GetReportPermissions(Identification().ToString().ToUpper(), PermissionTypeID.ObjectPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf))
			{
				StringBuilder _Condition = new StringBuilder();
				foreach (DataRow _DataRow in _DataTable.Rows)
				{
					if (_Condition.Length > 0)
						_Condition.Append(" or ");
					// For example, rows with IDs A and B produce WC_PREFIX ID='A' or WC_PREFIX
					// ID='B'.
					_Condition.Append(WC_PREFIX + MEMBER_ID + "='" + _DataRow[MEMBER_ID].ToString().ToUpper() + "'");
				}
				String _Where = _Condition.ToString();
				// With no rows, the condition becomes 0=1, which no row satisfies, so Init gets a
				// clause that matches nothing instead of an empty one.
				if (_Where.Length <= 0)
				{
					_Where = "0=1";
				}
				_Permissions.Init(_Where);
			}
			return _Permissions;
		}
		public Permissions GetEffectivePermissions(ReportingRole role, Boolean whatIf)
		{
			if (role == null)
				return null;
			Permissions _Permissions = Root().Factory.CreatePermissions(this, true);
			// Works like the user overload, but the data call takes the role ID before the
			// permission type ID, the reverse of the argument order there.
			using (DataTable _DataTable = Root().Data.GetReportRolePermissions(Identification().ToString().ToUpper(), role.Identification().ToString().ToUpper(), PermissionTypeID.ObjectPermission.ToString().ToUpper(), whatIf))
			{
				StringBuilder _Condition = new StringBuilder();
				foreach (DataRow _DataRow in _DataTable.Rows)
				{
					if (_Condition.Length > 0)
						_Condition.Append(" or ");
					_Condition.Append(WC_PREFIX + MEMBER_ID + "='" + _DataRow[MEMBER_ID].ToString().ToUpper() + "'");
				}
				String _Where = _Condition.ToString();
				if (_Where.Length <= 0)
				{
					_Where = "0=1";
				}
				_Permissions.Init(_Where);
			}
			return _Permissions;
		}
		/// <summary>
		/// Builds a new collection on every call rather than using the cached
		/// ReportingBookFolderUserPermissions, narrowed to rows for both this folder and the given
		/// authorization object. A null user gives null.
		/// </summary>
		public ReportingBookFolderUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			if (user == null)
				return null;
			ReportingBookFolderUserPermissions _ReportingBookFolderUserPermissions = Root().Factory.CreateReportingBookFolderUserPermissions(this, IsReadOnly);
			String _where = "(" + WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
			_ReportingBookFolderUserPermissions.Init(_where);
			return _ReportingBookFolderUserPermissions;
		}
		public Boolean GetInheritedPermission(Permission source)
		{
			// A null permission answers false without asking the data layer.
			if (source == null)
				return false;
			// The folder and permission IDs go to the data layer as uppercase strings, and its
			// answer is returned as is.
			return Root().Data.HasReportPermission(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}
		public Boolean GetInheritedPermission(Guid permissionID)
		{
			return Root().Data.HasReportPermission(Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
		}
		#endregion Operations

		public ReportingBookFolder ReportingParentBookFolder
		{
			get
			{
				// Guid.Empty marks a top-level folder, and the getter yields null.
				if (m_IDReportingParentBookFolder != Guid.Empty)
				{
					ITreeBase _ITreeBase = Root().Cache.GetObject(m_IDReportingParentBookFolder);
					if (_ITreeBase is ReportingBookFolder)
					{
						return (ReportingBookFolder)_ITreeBase;
					}
					ReportingBookFolders _ReportingBookFolders = Root().Factory.CreateReportingBookFolders(null, IsReadOnly);
					_ReportingBookFolders.Init(WC_PREFIX + ReportingBookFolder.Property_ID + "='" + m_IDReportingParentBookFolder.ToString().ToUpper() + "'");
					return _ReportingBookFolders[m_IDReportingParentBookFolder];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							// The ID is set before logging, so the log call's read of
							// ReportingParentBookFolder already resolves the new parent. The
							// folder then moves into that parent's ReportingBookFolders
							// collection.
							m_IDReportingParentBookFolder = value.Identification();
							ApplicationContext.Log.Debug(GetType(), 101, "ReportingBookFolder {0} is changing Parent to {1}", Identification(), ReportingParentBookFolder.Identification());
							this.Parent = value.ReportingBookFolders;
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						// Null only clears the parent ID; the collection the folder currently sits
						// in is left unchanged.
						m_IDReportingParentBookFolder = Guid.Empty;
					}
					SetChanged();
				}
			}
		}
	}
}
