/*
 * Holds one stored row of a reporting setting as an object. RefreshMember copies a DataRow into
 * the private fields, turning DBNull into Guid.Empty, null or a null IntValue. UpdateMember writes
 * the fields back into a value array by column index and turns those empty markers back into
 * DBNull. The public properties call OnAccess before a read, and before a write when the root
 * allows it. A write goes through CanChange and then SetChanged. Reference properties turn a
 * stored Guid into an object: they try Root().Cache first and otherwise load a collection filtered
 * on that Guid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using ZalneZa.Common;
using AlnoLix.Access;
using AlnoLix.Tools;
using AlnoLix.Tree;
using ZalneZa.Common.Application;

/// AlnoLix.Tree
namespace AlnoLix.Tree
{
	/// ReportingPOVSetting
	public class ReportingPOVSetting : DataObjectBase
	{

		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same text; ObjectName returns the first and
		/// ObjectType the second.
		/// </summary>
		internal const string CLASSNAME = "ReportingPOVSetting";
		internal const string OBJECT_TYPE = "ReportingPOVSetting";
		/// <summary>
		/// Returned as is by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Each MEMBER_ constant is a column name. RefreshMember uses it as the DataRow key and
		/// UpdateMember looks up its column index with it, so renaming one changes which column is
		/// read and written.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_IDREPORTINGTREEITEM = "IDReportingTreeItem";
		internal const string MEMBER_IDREPORTINGPOV = "IDReportingPOV";
		internal const string MEMBER_IDPROJECTLIST = "IDProjectList";
		internal const string MEMBER_IDPROJECTVARIABLE = "IDProjectVariable";
		internal const string MEMBER_IDREPORTINGPOVLAYOUT = "IDReportingPOVLayout";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const string MEMBER_ALIASVALUE = "AliasValue";
		internal const string MEMBER_VALUE = "Value";
		internal const string MEMBER_LIST = "List";
		internal const string MEMBER_LISTVALUE = "ListValue";
		internal const string MEMBER_ISEMPTY = "IsEmpty";
		internal const string MEMBER_ISLISTEMPTY = "IsListEmpty";
		internal const string MEMBER_ISHIDDEN = "IsHidden";
		internal const string MEMBER_FORMATTYPE = "FormatType";
		internal const string MEMBER_LISTTYPE = "ListType";

		/// <summary>
		/// The Property_ getters give callers outside the assembly the same column names as the
		/// internal MEMBER_ constants.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }

		public static string Property_Name { get { return MEMBER_NAME; } }

		public static string Property_IDReportingTreeItem { get { return MEMBER_IDREPORTINGTREEITEM; } }

		public static string Property_IDReportingPOV { get { return MEMBER_IDREPORTINGPOV; } }

		public static string Property_IDProjectList { get { return MEMBER_IDPROJECTLIST; } }

		public static string Property_IDProjectVariable { get { return MEMBER_IDPROJECTVARIABLE; } }

		public static string Property_IDReportingPOVLayout { get { return MEMBER_IDREPORTINGPOVLAYOUT; } }

		public static string Property_IDProjectNameSharedString { get { return MEMBER_IDPROJECTNAMESHAREDSTRING; } }

		public static string Property_AliasValue { get { return MEMBER_ALIASVALUE; } }

		public static string Property_Value { get { return MEMBER_VALUE; } }

		public static string Property_List { get { return MEMBER_LIST; } }

		public static string Property_ListValue { get { return MEMBER_LISTVALUE; } }

		public static string Property_IsEmpty { get { return MEMBER_ISEMPTY; } }

		public static string Property_IsListEmpty { get { return MEMBER_ISLISTEMPTY; } }

		public static string Property_IsHidden { get { return MEMBER_ISHIDDEN; } }

		public static string Property_FormatType { get { return MEMBER_FORMATTYPE; } }

		public static string Property_ListType { get { return MEMBER_LISTTYPE; } }

		internal override StringCollection DataMembers()
		{
			// All seventeen column names, in field order. A new column needs a constant here and
			// matching steps in RefreshMember, UpdateMember and Clear.
			return new StringCollection{MEMBER_ID, MEMBER_NAME, MEMBER_IDREPORTINGTREEITEM, MEMBER_IDREPORTINGPOV, MEMBER_IDPROJECTLIST, MEMBER_IDPROJECTVARIABLE, MEMBER_IDREPORTINGPOVLAYOUT, MEMBER_IDPROJECTNAMESHAREDSTRING, MEMBER_ALIASVALUE, MEMBER_VALUE, MEMBER_LIST, MEMBER_LISTVALUE, MEMBER_ISEMPTY, MEMBER_ISLISTEMPTY, MEMBER_ISHIDDEN, MEMBER_FORMATTYPE, MEMBER_LISTTYPE};
		}

		/// <summary>
		/// Guid.Empty here means no reference, and null means no text. UpdateMember writes
		/// Guid.Empty as DBNull only for the four optional references.
		/// </summary>
		System.Guid m_ID = System.Guid.Empty;
		string m_Name = null;
		System.Guid m_IDReportingTreeItem = System.Guid.Empty;
		System.Guid m_IDReportingPOV = System.Guid.Empty;
		System.Guid m_IDProjectList = System.Guid.Empty;
		System.Guid m_IDProjectVariable = System.Guid.Empty;
		System.Guid m_IDReportingPOVLayout = System.Guid.Empty;
		System.Guid m_IDProjectNameSharedString = System.Guid.Empty;
		string m_AliasValue = null;
		string m_Value = null;
		string m_List = null;
		string m_ListValue = null;
		bool m_IsEmpty = false;
		bool m_IsListEmpty = false;
		bool m_IsHidden = false;
		/// <summary>
		/// IntValue fields can carry a null state. Clear and RefreshMember set it with SetNull, and
		/// UpdateMember reads Null to decide whether to write DBNull.
		/// </summary>
		IntValue m_FormatType = new IntValue(IntValue.DefaultValue, false);
		IntValue m_ListType = new IntValue(IntValue.DefaultValue, false);

		/// .ctor Internal use only. (No CreateXYZ Method)
		protected internal ReportingPOVSetting(DataCollectionBase<ReportingPOVSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly) {
		}
		/// Identification
		public override System.Guid Identification()
		{
			return m_ID;
		}
		/// Identification
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		/// IdentificationColumn
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		/// IsSsoMember
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// var parent can be anything, do not use hard cast!
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// IdentificationName
		public override string IdentificationName()
		{
			// Calls OnAccess before returning the name, the same way the Name getter does.
			OnAccess();
			return m_Name;
		}

		/// ObjectType
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		/// ObjectName
		public static string ObjectName()
		{
			return CLASSNAME;
		}
		/// RefreshCollections
		protected override void RefreshCollections() {
		}
		/// MakeNameUnique
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// Clear
		protected internal override void Clear() {
			// Every field except m_ID goes back to its declared start value, so ID and
			// Identification still return the old Guid after Clear. The cached Oid is kept as
			// well.
			base.Clear();
			m_Name = null;
			m_IDReportingTreeItem = System.Guid.Empty;
			m_IDReportingPOV = System.Guid.Empty;
			m_IDProjectList = System.Guid.Empty;
			m_IDProjectVariable = System.Guid.Empty;
			m_IDReportingPOVLayout = System.Guid.Empty;
			m_IDProjectNameSharedString = System.Guid.Empty;
			m_AliasValue = null;
			m_Value = null;
			m_List = null;
			m_ListValue = null;
			m_IsEmpty = false;
			m_IsListEmpty = false;
			m_IsHidden = false;
			m_FormatType.SetNull();
			m_ListType.SetNull();
		}

		/// SupportsLazyLoading
		internal override bool SupportLazyLoading()
		{
			// Every column is read at once by RefreshMember, so LoadLazy and
			// FreeUnchangedLazyProperties have no members to handle.
			return false;
		}

		/// RefreshMember
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDReportingTreeItem and IDReportingPOV are converted through ToString and
			// DWConvertion.ToGuid with no DBNull check, unlike the optional references below.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// A DBNull column gives null. Any other value is cast straight to string, which throws
			// InvalidCastException if the column is not a string type.
			if (!(dr[MEMBER_NAME] is System.DBNull)) {
			  m_Name = (string)dr[MEMBER_NAME];
			} else {
			  m_Name = null;
			}
			m_IDReportingTreeItem = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTREEITEM].ToString());
			m_IDReportingPOV = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOV].ToString());
			// A DBNull optional reference becomes Guid.Empty. UpdateMember reverses this, so an
			// absent reference stays DBNull across a read and a write.
			if (!(dr[MEMBER_IDPROJECTLIST] is System.DBNull)) {
			  m_IDProjectList = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLIST].ToString());
			} else {
			  m_IDProjectList = System.Guid.Empty;
			}
			if (!(dr[MEMBER_IDPROJECTVARIABLE] is System.DBNull)) {
			  m_IDProjectVariable = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTVARIABLE].ToString());
			} else {
			  m_IDProjectVariable = System.Guid.Empty;
			}
			if (!(dr[MEMBER_IDREPORTINGPOVLAYOUT] is System.DBNull)) {
			  m_IDReportingPOVLayout = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOVLAYOUT].ToString());
			} else {
			  m_IDReportingPOVLayout = System.Guid.Empty;
			}
			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull)) {
			  m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			} else {
			  m_IDProjectNameSharedString = System.Guid.Empty;
			}
			if (!(dr[MEMBER_ALIASVALUE] is System.DBNull)) {
			  m_AliasValue = (string)dr[MEMBER_ALIASVALUE];
			} else {
			  m_AliasValue = null;
			}
			if (!(dr[MEMBER_VALUE] is System.DBNull)) {
			  m_Value = (string)dr[MEMBER_VALUE];
			} else {
			  m_Value = null;
			}
			if (!(dr[MEMBER_LIST] is System.DBNull)) {
			  m_List = (string)dr[MEMBER_LIST];
			} else {
			  m_List = null;
			}
			if (!(dr[MEMBER_LISTVALUE] is System.DBNull)) {
			  m_ListValue = (string)dr[MEMBER_LISTVALUE];
			} else {
			  m_ListValue = null;
			}
			// The three flags go through DWConvertion.ToBoolean with no DBNull branch.
			m_IsEmpty = DWConvertion.ToBoolean(dr[MEMBER_ISEMPTY]);
			m_IsListEmpty = DWConvertion.ToBoolean(dr[MEMBER_ISLISTEMPTY]);
			m_IsHidden = DWConvertion.ToBoolean(dr[MEMBER_ISHIDDEN]);
			if (!(dr[MEMBER_FORMATTYPE] is System.DBNull)) {
			  // Convert.ToInt32 accepts any convertible numeric column. A decimal 2.5 rounds to
			  // even and gives 2, and a value above Int32.MaxValue throws OverflowException.
			  m_FormatType.Value = Convert.ToInt32(dr[MEMBER_FORMATTYPE]);
			} else {
			  m_FormatType.SetNull();
			}
			if (!(dr[MEMBER_LISTTYPE] is System.DBNull)) {
			  m_ListType.Value = Convert.ToInt32(dr[MEMBER_LISTTYPE]);
			} else {
			  m_ListType.SetNull();
			}
		}

		/// UpdateMember
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes into the slot at its column's index in dt. If a column is missing,
			// IndexOf returns -1 and the assignment throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			// Strings and flags are written as they are. Only the four optional references and the
			// two IntValues are turned into DBNull.
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTREEITEM)] = m_IDReportingTreeItem;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOV)] = m_IDReportingPOV;
			// Guid.Empty is written as DBNull, which matches the DBNull branch in RefreshMember.
			if (m_IDProjectList == System.Guid.Empty) {
			  arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLIST)] = System.DBNull.Value;
			} else {
			  arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLIST)] = m_IDProjectList;
			}
			if (m_IDProjectVariable == System.Guid.Empty) {
			  arr[dt.Columns.IndexOf(MEMBER_IDPROJECTVARIABLE)] = System.DBNull.Value;
			} else {
			  arr[dt.Columns.IndexOf(MEMBER_IDPROJECTVARIABLE)] = m_IDProjectVariable;
			}
			if (m_IDReportingPOVLayout == System.Guid.Empty) {
			  arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVLAYOUT)] = System.DBNull.Value;
			} else {
			  arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVLAYOUT)] = m_IDReportingPOVLayout;
			}
			if (m_IDProjectNameSharedString == System.Guid.Empty) {
			  arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
			} else {
			  arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
			}
			arr[dt.Columns.IndexOf(MEMBER_ALIASVALUE)] = m_AliasValue;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
			arr[dt.Columns.IndexOf(MEMBER_LIST)] = m_List;
			arr[dt.Columns.IndexOf(MEMBER_LISTVALUE)] = m_ListValue;
			arr[dt.Columns.IndexOf(MEMBER_ISEMPTY)] = m_IsEmpty;
			arr[dt.Columns.IndexOf(MEMBER_ISLISTEMPTY)] = m_IsListEmpty;
			arr[dt.Columns.IndexOf(MEMBER_ISHIDDEN)] = m_IsHidden;
			// A null IntValue is stored as DBNull; otherwise its Value is stored as an int.
			if (m_FormatType.Null) {
			  arr[dt.Columns.IndexOf(MEMBER_FORMATTYPE)] = System.DBNull.Value;
			} else {
			  arr[dt.Columns.IndexOf(MEMBER_FORMATTYPE)] = m_FormatType.Value;
			}
			if (m_ListType.Null) {
			  arr[dt.Columns.IndexOf(MEMBER_LISTTYPE)] = System.DBNull.Value;
			} else {
			  arr[dt.Columns.IndexOf(MEMBER_LISTTYPE)] = m_ListType.Value;
			}
		}

		/// UpdateMemberFinished
		protected override void UpdateMemberFinished()
		{
		}

		/// LoadLazy
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Returns at once for an invalid object; there are no lazy members to load either way.
			if (!IsValid) {
				return;
			}
		}

		/// FreeUnchangedLazyProperties
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// UpdateWithChildCollections
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Update runs only for a valid object that is checked out or new. The method returns
			// false only when that Update fails, so an invalid or untouched object counts as
			// success.
			if (IsValid) {
				if (IsCheckedout  ||  IsNew) {
			  if (!Update(throwException)) {
				return false;
			  }
				}
			}
			return true;
		}

		/// ID
		public System.Guid ID
		{
			get { return m_ID; }
		}

		ObjectId _id;
		/// Oid System ObjectID
		public ObjectId Oid
		{
			get
			{
				// Built once from m_ID on the first read and then reused. A later change to m_ID
				// through Identification(Guid) or RefreshMember does not change the cached
				// ObjectId.
				if (_id == null) _id = new ObjectId(m_ID);
				return _id;
			}
		}

		/// History
		public ReportingPOVSettingHistories History {
			get {
				// Each read asks the factory for a new history collection for this object; nothing
				// is cached here.
				ReportingPOVSettingHistories collReportingPOVSettingHistories = Root().Factory.CreateReportingPOVSettingHistories(Root(), this);
				return collReportingPOVSettingHistories;
			}
		}		
		/// Name
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// Setters call OnAccess only when the root's AllowSetterToRefreshMember is set. If
				// CanChange(true) is false, the value is dropped and SetChanged is not called.
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}


		/// IDReportingPOV
		public System.Guid IDReportingPOV
		{
			get
			{
				OnAccess();
				return m_IDReportingPOV;
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_IDReportingPOV = value;
					// After storing the new Guid, the ReportingPOV getter resolves it. If a POV is
					// found and Parent is not that POV's ReportingPOVSettings, the object is moved
					// there and a debug entry is logged. Guid.Empty makes ReportingPOV null, so
					// Parent stays as it was.
					if (ReportingPOV != null && !Parent.Equals(ReportingPOV.ReportingPOVSettings)){
						ApplicationContext.Log.Debug(GetType(),101,"ReportingPOVSetting {0} is changing Parent to {1}",Identification(),ReportingPOV.Identification());
						Parent = ReportingPOV.ReportingPOVSettings;
					}
					SetChanged();
				}
			}
		}

		/// ReportingPOV
		public AlnoLix.Tree.ReportingPOV ReportingPOV
		{
			get
			{
				// Reads m_IDReportingPOV directly, without calling OnAccess first.
				string sql = "";
				if (m_IDReportingPOV != System.Guid.Empty) {
					// Looks in the cache first. If the cached entry is missing or of another type,
					// a collection with the same read-only state is loaded with a filter on ID and
					// then indexed by the Guid.
					ITreeBase lao = Root().Cache.GetObject(m_IDReportingPOV);
					if (lao is AlnoLix.Tree.ReportingPOV) {
						return (AlnoLix.Tree.ReportingPOV)lao;
					} else {
						AlnoLix.Tree.ReportingPOVs mReportingPOVs = Root().Factory.CreateReportingPOVs(null, IsReadOnly);
						// The Guid is formatted with hyphens and upper-cased, then quoted in a
						// clause on the target's ID column after DataObjectBase.WC_PREFIX.
						sql = DataObjectBase.WC_PREFIX + AlnoLix.Tree.ReportingPOV.MEMBER_ID + "='" + m_IDReportingPOV.ToString().ToUpper() + "'";
						mReportingPOVs.Init(sql);
						return mReportingPOVs[m_IDReportingPOV];
					}
				} else {
					return null;
				}
			}
		}

		/// ProjectListID
		public System.Guid ProjectListID
		{
			get { return m_IDProjectList; }
			// The internal setter writes the field directly, without CanChange or SetChanged.
			internal set { m_IDProjectList = value; }
		}

		/// ProjectList
		public AlnoLix.Tree.ProjectList ProjectList
		{
			get
			{
				OnAccess();
				string sql = "";
				if (m_IDProjectList != System.Guid.Empty) {
					ITreeBase lao = Root().Cache.GetObject(m_IDProjectList);
					if (lao is AlnoLix.Tree.ProjectList) {
						return (AlnoLix.Tree.ProjectList)lao;
					} else {
						AlnoLix.Tree.ProjectLists mProjectLists = Root().Factory.CreateProjectLists(null, IsReadOnly);
						sql = DataObjectBase.WC_PREFIX + AlnoLix.Tree.ProjectList.MEMBER_ID + "='" + m_IDProjectList.ToString().ToUpper() + "'";
						mProjectLists.Init(sql);
						return mProjectLists[m_IDProjectList];
					}
				} else {
					return null;
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Only an object with the same Root is linked. A null value or one from
					// another root clears the link to Guid.Empty, and both cases still call
					// SetChanged.
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDProjectList = value.Identification();
						} else {
							m_IDProjectList = System.Guid.Empty;
						}
					} else {
						m_IDProjectList = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// ProjectVariableID
		public System.Guid ProjectVariableID
		{
			get { return m_IDProjectVariable; }
			// Internal setter that skips CanChange and SetChanged, as ProjectListID does.
			internal set { m_IDProjectVariable = value; }
		}

		/// ProjectVariable
		public AlnoLix.Tree.ProjectVariable ProjectVariable
		{
			get
			{
				OnAccess();
				string sql = "";
				if (m_IDProjectVariable != System.Guid.Empty) {
					// Uses the same cache-then-query lookup as ProjectList, against the
					// ProjectVariables collection.
					ITreeBase lao = Root().Cache.GetObject(m_IDProjectVariable);
					if (lao is AlnoLix.Tree.ProjectVariable) {
						return (AlnoLix.Tree.ProjectVariable)lao;
					} else {
						AlnoLix.Tree.ProjectVariables mProjectVariables = Root().Factory.CreateProjectVariables(null, IsReadOnly);
						sql = DataObjectBase.WC_PREFIX + AlnoLix.Tree.ProjectVariable.MEMBER_ID + "='" + m_IDProjectVariable.ToString().ToUpper() + "'";
						mProjectVariables.Init(sql);
						return mProjectVariables[m_IDProjectVariable];
					}
				} else {
					return null;
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Accepts only a variable from the same Root; anything else stores Guid.Empty
					// and still marks the object changed.
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDProjectVariable = value.Identification();
						} else {
							m_IDProjectVariable = System.Guid.Empty;
						}
					} else {
						m_IDProjectVariable = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// ReportingPOVLayoutID
		public System.Guid ReportingPOVLayoutID
		{
			get { return m_IDReportingPOVLayout; }
			// Internal setter that writes the field directly, without CanChange or SetChanged.
			internal set { m_IDReportingPOVLayout = value; }
		}

		/// ReportingPOVLayout
		public AlnoLix.Tree.ReportingPOVLayout ReportingPOVLayout
		{
			get
			{
				OnAccess();
				string sql = "";
				if (m_IDReportingPOVLayout != System.Guid.Empty) {
					// Uses the cache first and falls back to loading ReportingPOVLayouts filtered
					// on the stored Guid.
					ITreeBase lao = Root().Cache.GetObject(m_IDReportingPOVLayout);
					if (lao is AlnoLix.Tree.ReportingPOVLayout) {
						return (AlnoLix.Tree.ReportingPOVLayout)lao;
					} else {
						AlnoLix.Tree.ReportingPOVLayouts mReportingPOVLayouts = Root().Factory.CreateReportingPOVLayouts(null, IsReadOnly);
						sql = DataObjectBase.WC_PREFIX + AlnoLix.Tree.ReportingPOVLayout.MEMBER_ID + "='" + m_IDReportingPOVLayout.ToString().ToUpper() + "'";
						mReportingPOVLayouts.Init(sql);
						return mReportingPOVLayouts[m_IDReportingPOVLayout];
					}
				} else {
					return null;
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// A value from another root, or null, leaves Guid.Empty, and SetChanged still
					// runs.
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDReportingPOVLayout = value.Identification();
						} else {
							m_IDReportingPOVLayout = System.Guid.Empty;
						}
					} else {
						m_IDReportingPOVLayout = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		/// ProjectNameSharedStringID
		public System.Guid ProjectNameSharedStringID
		{
			get { return m_IDProjectNameSharedString; }
			// Internal setter that bypasses CanChange and SetChanged.
			internal set { m_IDProjectNameSharedString = value; }
		}

		/// ProjectNameSharedString
		public AlnoLix.Tree.ProjectSharedString ProjectNameSharedString
		{
			get
			{
				OnAccess();
				string sql = "";
				if (m_IDProjectNameSharedString != System.Guid.Empty) {
					// Resolves to a ProjectSharedString through the cache, or through a
					// ProjectSharedStrings collection loaded by ID.
					ITreeBase lao = Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (lao is AlnoLix.Tree.ProjectSharedString) {
						return (AlnoLix.Tree.ProjectSharedString)lao;
					} else {
						AlnoLix.Tree.ProjectSharedStrings mProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
						sql = DataObjectBase.WC_PREFIX + AlnoLix.Tree.ProjectSharedString.MEMBER_ID + "='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'";
						mProjectSharedStrings.Init(sql);
						return mProjectSharedStrings[m_IDProjectNameSharedString];
					}
				} else {
					return null;
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Same root check as the other reference setters; a mismatch or null stores
					// Guid.Empty.
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDProjectNameSharedString = value.Identification();
						} else {
							m_IDProjectNameSharedString = System.Guid.Empty;
						}
					} else {
						m_IDProjectNameSharedString = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}


		/// AliasValue
		public string AliasValue
		{
			get
			{
				OnAccess();
				return m_AliasValue;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Plain text fields take any string, null included. UpdateMember writes null
					// as it is rather than as DBNull.
					m_AliasValue = value;
					SetChanged();
				}
			}
		}


		/// Value
		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_Value = value;
					SetChanged();
				}
			}
		}


		/// List
		public string List
		{
			get
			{
				OnAccess();
				return m_List;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_List = value;
					SetChanged();
				}
			}
		}


		/// ListValue
		public string ListValue
		{
			get
			{
				OnAccess();
				return m_ListValue;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_ListValue = value;
					SetChanged();
				}
			}
		}


		/// IsEmpty
		public bool IsEmpty
		{
			get
			{
				OnAccess();
				return m_IsEmpty;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// The flag setters follow the same OnAccess, CanChange and SetChanged order as
					// the text setters.
					m_IsEmpty = value;
					SetChanged();
				}
			}
		}


		/// IsListEmpty
		public bool IsListEmpty
		{
			get
			{
				OnAccess();
				return m_IsListEmpty;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_IsListEmpty = value;
					SetChanged();
				}
			}
		}


		/// IsHidden
		public bool IsHidden
		{
			get
			{
				OnAccess();
				return m_IsHidden;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					m_IsHidden = value;
					SetChanged();
				}
			}
		}


		/// FormatType
		public IntValue FormatType
		{
			get
			{
				OnAccess();
				return m_FormatType;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Replaces the whole IntValue held in the field with the given one.
					m_FormatType = value;
					SetChanged();
				}
			}
		}


		/// ListType
		public IntValue ListType
		{
			get
			{
				OnAccess();
				return m_ListType;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					// Same as FormatType: the whole IntValue is swapped for the given one.
					m_ListType = value;
					SetChanged();
				}
			}
		}

		/// ReportingTreeItemID
		public System.Guid ReportingTreeItemID
		{
			// Read-only; this reference changes only through the ReportingTreeItem setter or
			// RefreshMember.
			get { return m_IDReportingTreeItem; }
		}

		/// ReportingTreeItem
		public DataObjectBase ReportingTreeItem
		{
			get
			{
				string sql = "";
				// The Guid may point at either a ReportingFolder or a ReportingReport. The cache
				// is checked for both, then folders are queried and then reports. If neither query
				// returns a row, or the Guid is empty, the result is null.
				if (m_IDReportingTreeItem != System.Guid.Empty) {
					ITreeBase lao = Root().Cache.GetObject(m_IDReportingTreeItem);
					if (lao is ReportingFolder) {
						return (ReportingFolder)lao;
					} else if (lao is ReportingReport) {
						return (ReportingReport)lao;
					} else {
						ReportingFolders mReportingFolders = Root().Factory.CreateReportingFolders(null, IsReadOnly);
						sql = DataObjectBase.WC_PREFIX + ReportingFolder.MEMBER_ID + "='" + m_IDReportingTreeItem.ToString().ToUpper() + "'";
						mReportingFolders.Init(sql);
						if (mReportingFolders.Count > 0) {
							return mReportingFolders[m_IDReportingTreeItem];
						} else {
							ReportingReports mReportingReports = Root().Factory.CreateReportingReports(null, IsReadOnly);
							sql = DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID + "='" + m_IDReportingTreeItem.ToString().ToUpper() + "'";
							mReportingReports.Init(sql);
							if (mReportingReports.Count > 0) {
								return mReportingReports[m_IDReportingTreeItem];
							}
						}
					}
				}
				return null;
			}
			set
			{
				if (CanChange(true)) {
					// The Guid is cleared first. A value of another type or from another root
					// leaves Guid.Empty, and SetChanged still runs. Unlike the other setters, this
					// one never calls OnAccess.
					m_IDReportingTreeItem = System.Guid.Empty;
					if (value != null && Root() == value.Root()) {
						if (value is ReportingFolder) {
							m_IDReportingTreeItem = value.Identification();
						} else if (value is ReportingReport) {
							m_IDReportingTreeItem = value.Identification();
						}
					}
					SetChanged();
				}
			}
		}
	}
}
