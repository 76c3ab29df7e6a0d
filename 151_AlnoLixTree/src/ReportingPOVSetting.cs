/*
 * Maps one ReportingPOVSetting row onto a tree data object. RefreshMember copies a DataRow into
 * private fields, the properties read and change those fields, and UpdateMember writes them back
 * into a row array for saving. Optional Guid references are held as Guid.Empty in memory and as
 * DBNull in the row. Nullable text is held as null, and the two integer columns as IntValue
 * objects with their own null state. Navigation properties turn a stored Guid into an object,
 * trying the root cache first and otherwise loading a filtered collection through Root().Factory.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools; 
    using AlnoLix.ServerAPI;
    using System;
    using System.Collections.Specialized;
    using System.Data;


    /// <summary>
    /// ReportingPOVSetting
    /// </summary>
    public class ReportingPOVSetting : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text; OBJECT_TYPE is what both ObjectType and
        /// ObjectName return.
        /// </summary>
        internal const string CLASSNAME = "ReportingPOVSetting";
        internal const string OBJECT_TYPE = "ReportingPOVSetting";
        /// <summary>
        /// Returned as-is by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names used as keys into the DataRow in RefreshMember and the DataTable in
        /// UpdateMember; the Property_ descriptors below return these same strings, so renaming a
        /// constant changes both the column lookup and the descriptor value.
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
        /// In-memory copy of one row. Guid fields use Guid.Empty where the column was DBNull, and
        /// string fields use null.
        /// </summary>
        private System.Guid m_ID;
        private string m_Name;
        private System.Guid m_IDReportingTreeItem;
        private System.Guid m_IDReportingPOV;
        private System.Guid m_IDProjectList;
        private System.Guid m_IDProjectVariable;
        private System.Guid m_IDReportingPOVLayout;
        private System.Guid m_IDProjectNameSharedString;
        private string m_AliasValue;
        private string m_Value;
        private string m_List;
        private string m_ListValue;
        private bool m_IsEmpty;
        private bool m_IsListEmpty;
        private bool m_IsHidden;
        /// <summary>
        /// Both integer members start from IntValue.DefaultValue with false as the second argument.
        /// Clear and RefreshMember call SetNull on them, and UpdateMember tests their Null flag to
        /// decide between DBNull and an int.
        /// </summary>
        private IntValue m_FormatType = new IntValue(IntValue.DefaultValue, false);
        private IntValue m_ListType = new IntValue(IntValue.DefaultValue, false);

        /// <summary>
        /// ID Property Descriptor
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        /// <summary>
        /// Name Property Descriptor
        /// </summary>
        public static string Property_Name { get { return MEMBER_NAME; } }
        /// <summary>
        /// IDReportingTreeItem Property Descriptor
        /// </summary>
        public static string Property_IDReportingTreeItem { get { return MEMBER_IDREPORTINGTREEITEM; } }
        /// <summary>
        /// IDReportingPOV Property Descriptor
        /// </summary>
        public static string Property_IDReportingPOV { get { return MEMBER_IDREPORTINGPOV; } }
        /// <summary>
        /// IDProjectList Property Descriptor
        /// </summary>
        public static string Property_IDProjectList { get { return MEMBER_IDPROJECTLIST; } }
        /// <summary>
        /// IDProjectVariable Property Descriptor
        /// </summary>
        public static string Property_IDProjectVariable { get { return MEMBER_IDPROJECTVARIABLE; } }
        /// <summary>
        /// IDReportingPOVLayout Property Descriptor
        /// </summary>
        public static string Property_IDReportingPOVLayout { get { return MEMBER_IDREPORTINGPOVLAYOUT; } }
        /// <summary>
        /// IDProjectNameSharedString Property Descriptor
        /// </summary>
        public static string Property_IDProjectNameSharedString { get { return MEMBER_IDPROJECTNAMESHAREDSTRING; } }
        /// <summary>
        /// AliasValue Property Descriptor
        /// </summary>
        public static string Property_AliasValue { get { return MEMBER_ALIASVALUE; } }
        /// <summary>
        /// Value Property Descriptor
        /// </summary>
        public static string Property_Value { get { return MEMBER_VALUE; } }
        /// <summary>
        /// List Property Descriptor
        /// </summary>
        public static string Property_List { get { return MEMBER_LIST; } }
        /// <summary>
        /// ListValue Property Descriptor
        /// </summary>
        public static string Property_ListValue { get { return MEMBER_LISTVALUE; } }
        /// <summary>
        /// IsEmpty Property Descriptor
        /// </summary>
        public static string Property_IsEmpty { get { return MEMBER_ISEMPTY; } }
        /// <summary>
        /// IsListEmpty Property Descriptor
        /// </summary>
        public static string Property_IsListEmpty { get { return MEMBER_ISLISTEMPTY; } }
        /// <summary>
        /// IsHidden Property Descriptor
        /// </summary>
        public static string Property_IsHidden { get { return MEMBER_ISHIDDEN; } }
        /// <summary>
        /// FormatType Property Descriptor
        /// </summary>
        public static string Property_FormatType { get { return MEMBER_FORMATTYPE; } }
        /// <summary>
        /// ListType Property Descriptor
        /// </summary>
        public static string Property_ListType { get { return MEMBER_LISTTYPE; } }

        /// <summary>
        /// Lists all 17 column names in the same order as the fields. UpdateMember does not rely on
        /// this order because it finds each column by name.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new StringCollection(){MEMBER_ID, MEMBER_NAME, MEMBER_IDREPORTINGTREEITEM, MEMBER_IDREPORTINGPOV, MEMBER_IDPROJECTLIST, 
                                          MEMBER_IDPROJECTVARIABLE, MEMBER_IDREPORTINGPOVLAYOUT, MEMBER_IDPROJECTNAMESHAREDSTRING, MEMBER_ALIASVALUE, MEMBER_VALUE, 
                                          MEMBER_LIST, MEMBER_LISTVALUE, MEMBER_ISEMPTY, MEMBER_ISLISTEMPTY, MEMBER_ISHIDDEN, 
                                          MEMBER_FORMATTYPE, MEMBER_LISTTYPE};
        }


        /// <summary>
        /// Constructor of ReportingPOVSetting
        /// </summary>
        protected internal ReportingPOVSetting(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        /// <exclude/>
        public override System.Guid Identification()
        {
            // Returns m_ID directly without calling OnAccess, unlike IdentificationName below.
            return m_ID;
        }
        internal override void Identification(System.Guid ID)
        {
            // Overwrites the key without going through CanChange or SetChanged, so this write is
            // not recorded as an edit.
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
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <exclude/>
        public override string IdentificationName()
        {
            // OnAccess runs before the name is read, the same as in the Name getter, so both paths
            // see the field after the same access hook.
            OnAccess();
            return m_Name;
        }

        /// <exclude/>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <exclude/>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID != System.Guid.Empty)
            {
            }
        }
        
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <exclude/>
        protected internal override void Clear()
        {
            // base.Clear runs first, then every field except m_ID is reset, so the object keeps
            // its identity. For example, after Clear, ProjectList returns null because
            // m_IDProjectList is Guid.Empty again, and FormatType reports Null.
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
        internal override bool SupportLazyLoading()
        {
            // False for this type, which matches LoadLazy below doing no loading work.
            return false;
        }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // ID, IDReportingTreeItem and IDReportingPOV are converted without a DBNull test. For
            // a DBNull cell, DBNull.ToString() yields an empty string, and the result then depends
            // on DWConvertion.ToGuid.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Text columns map DBNull to null. Any other value is cast to string, so a cell
            // holding another type throws InvalidCastException here.
            if (!(dr[MEMBER_NAME] is System.DBNull))
            {
                m_Name = (string) dr[MEMBER_NAME];
            }
            else
            {
                m_Name = null;
            }
            m_IDReportingTreeItem = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTREEITEM].ToString());
            m_IDReportingPOV = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOV].ToString());
            // Optional Guid columns map DBNull to Guid.Empty. UpdateMember turns Guid.Empty back
            // into DBNull, so an unset reference survives a load and save unchanged.
            if (!(dr[MEMBER_IDPROJECTLIST] is System.DBNull))
            {
                m_IDProjectList = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLIST].ToString());
            }
            else
            {
                m_IDProjectList = System.Guid.Empty;
            }
            if (!(dr[MEMBER_IDPROJECTVARIABLE] is System.DBNull))
            {
                m_IDProjectVariable = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTVARIABLE].ToString());
            }
            else
            {
                m_IDProjectVariable = System.Guid.Empty;
            }
            if (!(dr[MEMBER_IDREPORTINGPOVLAYOUT] is System.DBNull))
            {
                m_IDReportingPOVLayout = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOVLAYOUT].ToString());
            }
            else
            {
                m_IDReportingPOVLayout = System.Guid.Empty;
            }
            if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull))
            {
                m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
            }
            else
            {
                m_IDProjectNameSharedString = System.Guid.Empty;
            }
            // AliasValue, Value, List and ListValue follow the same DBNull-to-null rule as Name.
            if (!(dr[MEMBER_ALIASVALUE] is System.DBNull))
            {
                m_AliasValue = (string) dr[MEMBER_ALIASVALUE];
            }
            else
            {
                m_AliasValue = null;
            }
            if (!(dr[MEMBER_VALUE] is System.DBNull))
            {
                m_Value = (string) dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null;
            }
            if (!(dr[MEMBER_LIST] is System.DBNull))
            {
                m_List = (string) dr[MEMBER_LIST];
            }
            else
            {
                m_List = null;
            }
            if (!(dr[MEMBER_LISTVALUE] is System.DBNull))
            {
                m_ListValue = (string) dr[MEMBER_LISTVALUE];
            }
            else
            {
                m_ListValue = null;
            }
            // The three flags go straight to DWConvertion.ToBoolean with no DBNull test, so how a
            // DBNull cell is read depends on that helper.
            m_IsEmpty = DWConvertion.ToBoolean(dr[MEMBER_ISEMPTY]);
            m_IsListEmpty = DWConvertion.ToBoolean(dr[MEMBER_ISLISTEMPTY]);
            m_IsHidden = DWConvertion.ToBoolean(dr[MEMBER_ISHIDDEN]);
            // DBNull puts the IntValue into its null state; otherwise Convert.ToInt32 is applied.
            // A long or decimal 3 becomes 3, a decimal 2.5 rounds to 2, and a long above
            // Int32.MaxValue throws OverflowException.
            if (!(dr[MEMBER_FORMATTYPE] is System.DBNull))
            {
                m_FormatType.Value = Convert.ToInt32(dr[MEMBER_FORMATTYPE]);
            }
            else
            {
                m_FormatType.SetNull();
            }
            // Same handling as FormatType.
            if (!(dr[MEMBER_LISTTYPE] is System.DBNull))
            {
                m_ListType.Value = Convert.ToInt32(dr[MEMBER_LISTTYPE]);
            }
            else
            {
                m_ListType.SetNull();
            }
        }
        /// <summary>
        /// Each field is written into arr at the position of the same-named column in dt, so the
        /// order follows the table schema. dt must contain all 17 columns, because
        /// DataColumnCollection.IndexOf returns -1 for a missing name and the array write would
        /// then throw. arr must be at least as long as dt.Columns.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // ID, Name, IDReportingTreeItem and IDReportingPOV are written unchanged, with no
            // Guid.Empty-to-DBNull conversion.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTREEITEM)] = m_IDReportingTreeItem;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOV)] = m_IDReportingPOV;
            // An unset optional reference is stored as DBNull. For example, after ProjectList is
            // set to null, m_IDProjectList is Guid.Empty and this column receives DBNull.Value; a
            // set reference receives the Guid itself.
            if (m_IDProjectList == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLIST)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLIST)] = m_IDProjectList;
            }
            if (m_IDProjectVariable == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTVARIABLE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTVARIABLE)] = m_IDProjectVariable;
            }
            if (m_IDReportingPOVLayout == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVLAYOUT)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVLAYOUT)] = m_IDReportingPOVLayout;
            }
            if (m_IDProjectNameSharedString == System.Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
            }
            // Strings and booleans are copied as they are; a null string goes into the array as
            // null, not DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_ALIASVALUE)] = m_AliasValue;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
            arr[dt.Columns.IndexOf(MEMBER_LIST)] = m_List;
            arr[dt.Columns.IndexOf(MEMBER_LISTVALUE)] = m_ListValue;
            arr[dt.Columns.IndexOf(MEMBER_ISEMPTY)] = m_IsEmpty;
            arr[dt.Columns.IndexOf(MEMBER_ISLISTEMPTY)] = m_IsListEmpty;
            arr[dt.Columns.IndexOf(MEMBER_ISHIDDEN)] = m_IsHidden;
            // The IntValue null state maps to DBNull; otherwise its int Value is stored.
            if (m_FormatType.Null)
            {
                arr[dt.Columns.IndexOf(MEMBER_FORMATTYPE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_FORMATTYPE)] = m_FormatType.Value;
            }
            if (m_ListType.Null)
            {
                arr[dt.Columns.IndexOf(MEMBER_LISTTYPE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_LISTTYPE)] = m_ListType.Value;
            }
        }

        protected override void UpdateMemberFinished()
        {
        }
        /// <summary>
        /// Returns at once for an invalid object. For a valid one nothing further happens either,
        /// since this type has no lazy members.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid == false)
            {
                // do nothing for invalid object
                return;
            }
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        /// <summary>
        /// Saves only this object. When IsValid is true and the object is checked out or new, it
        /// calls Update(throwException) and passes a false result on. Every other path returns
        /// true, including an invalid object or one that is neither new nor checked out.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid == true)
            {
                if ((IsCheckedout == true) || (IsNew == true))
                {
                    if (Update(throwException) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #region "Member Properties"       
        /// <exclude/>
        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Get the parent collection of this object
        /// </summary>
        public ReportingPOVSettings Parent
        {
            get
            {
                OnAccess();
                // Casts the base m_Parent to ReportingPOVSettings; an explicit cast throws
                // InvalidCastException if m_Parent holds another collection type.
                return (ReportingPOVSettings)m_Parent;
            }
        }
        /// <summary>
        /// Get the history collection
        /// </summary>
        public ReportingPOVSettingHistories History
        {
            get
            {
                // Each read calls the factory again, passing this object as owner, rather than
                // keeping a result in this object. Callers that need the collection repeatedly
                // should hold the returned value.
                ReportingPOVSettingHistories i = Root().Factory.CreateReportingPOVSettingHistories(Root(), this);
                return i;
            }
        }

        /// <exclude/>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                // Common setter pattern. OnAccess runs first only when
                // Root().AllowSetterToRefreshMember is true. The value is then stored and
                // SetChanged called only if CanChange(true) returns true; otherwise the assignment
                // is dropped.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
        public System.Guid IDReportingPOV
        {
            get
            {
                OnAccess();
                return m_IDReportingPOV;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    // Any Guid is accepted here without checking that a matching ReportingPOV
                    // exists; the ReportingPOV getter resolves it later.
                    m_IDReportingPOV = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Get the the ReportingPOV
        /// </summary>
        public ReportingPOV ReportingPOV
        {
            get
            {
                // Guid.Empty yields null with no lookup. Otherwise the root cache is asked first,
                // and its object is used only if it is a ReportingPOV. If not, a ReportingPOVs
                // collection with this object's read-only flag is initialised with WC_PREFIX
                // followed by ID='<GUID>', where the Guid is in upper case, and then indexed by
                // the Guid.
                if (m_IDReportingPOV != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDReportingPOV);
                    if (obj is ReportingPOV)
                    {
                        return (ReportingPOV)obj;
                    }
                    ReportingPOVs objs = Root().Factory.CreateReportingPOVs(null, IsReadOnly);
                    objs.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ReportingPOV.MEMBER_ID + "='" + m_IDReportingPOV.ToString().ToUpper() + "'");
                    return objs[m_IDReportingPOV];
                }
                return null;
            }
        }
        /// <summary>
        /// Get/Set internal property
        /// </summary>
        public System.Guid ProjectListID
        {
            get
            {
                // ProjectListID reads and writes the field directly. The internal setter skips
                // OnAccess, CanChange and SetChanged, so it does not mark the object changed.
                return m_IDProjectList;
            }
            internal set
            {
                m_IDProjectList = value;
            }
        }
        /// <summary>
        /// Get/Set the ProjectList object
        /// </summary>
        public ProjectList ProjectList
        {
            get
            {
                OnAccess();
                // OnAccess runs first, then the same cache-then-collection lookup as ReportingPOV,
                // against ProjectLists.
                if (m_IDProjectList != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectList);
                    if (obj is ProjectList)
                    {
                        return (ProjectList)obj;
                    }
                    ProjectLists objs = Root().Factory.CreateProjectLists(null, IsReadOnly);
                    objs.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ProjectList.MEMBER_ID + "='" + m_IDProjectList.ToString().ToUpper() + "'");
                    return objs[m_IDProjectList];
                }
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    // A null value, or one whose Root() differs from this object's, clears the
                    // reference to Guid.Empty. SetChanged runs on every branch once CanChange
                    // passes, so assigning an object from another root still marks this object
                    // changed while storing no reference.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectList = value.Identification();
                        }
                        else
                        {
                            m_IDProjectList = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectList = System.Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Get/Set internal property
        /// </summary>
        public System.Guid ProjectVariableID
        {
            get
            {
                // Like ProjectListID: direct field access, and the internal setter does not call
                // SetChanged.
                return m_IDProjectVariable;
            }
            internal set
            {
                m_IDProjectVariable = value;
            }
        }
        /// <summary>
        /// Get/Set the ProjectVariable object
        /// </summary>
        public ProjectVariable ProjectVariable
        {
            get
            {
                OnAccess();
                // Same lookup pattern, resolved through ProjectVariables.
                if (m_IDProjectVariable != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectVariable);
                    if (obj is ProjectVariable)
                    {
                        return (ProjectVariable)obj;
                    }
                    ProjectVariables objs = Root().Factory.CreateProjectVariables(null, IsReadOnly);
                    objs.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ProjectVariable.MEMBER_ID + "='" + m_IDProjectVariable.ToString().ToUpper() + "'");
                    return objs[m_IDProjectVariable];
                }
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    // Same rule as the ProjectList setter: null or another root gives Guid.Empty,
                    // and SetChanged still runs.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectVariable = value.Identification();
                        }
                        else
                        {
                            m_IDProjectVariable = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectVariable = System.Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Get/Set internal property
        /// </summary>
        public System.Guid ReportingPOVLayoutID
        {
            get
            {
                // Direct field access. The internal setter bypasses CanChange and change tracking.
                return m_IDReportingPOVLayout;
            }
            internal set
            {
                m_IDReportingPOVLayout = value;
            }
        }
        /// <summary>
        /// Get/Set the ReportingPOVLayout object
        /// </summary>
        public ReportingPOVLayout ReportingPOVLayout
        {
            get
            {
                OnAccess();
                // Same lookup pattern, resolved through ReportingPOVLayouts.
                if (m_IDReportingPOVLayout != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDReportingPOVLayout);
                    if (obj is ReportingPOVLayout)
                    {
                        return (ReportingPOVLayout)obj;
                    }
                    ReportingPOVLayouts objs = Root().Factory.CreateReportingPOVLayouts(null, IsReadOnly);
                    objs.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ReportingPOVLayout.MEMBER_ID + "='" + m_IDReportingPOVLayout.ToString().ToUpper() + "'");
                    return objs[m_IDReportingPOVLayout];
                }
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    // Same rule as the ProjectList setter for null and for objects from another
                    // root.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDReportingPOVLayout = value.Identification();
                        }
                        else
                        {
                            m_IDReportingPOVLayout = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDReportingPOVLayout = System.Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Get/Set internal property
        /// </summary>
        public System.Guid ProjectNameSharedStringID
        {
            get
            {
                // Backs ProjectNameSharedString, whose resolved type is ProjectSharedString.
                return m_IDProjectNameSharedString;
            }
            internal set
            {
                m_IDProjectNameSharedString = value;
            }
        }
        /// <summary>
        /// Get/Set the ProjectSharedString object
        /// </summary>
        public ProjectSharedString ProjectNameSharedString
        {
            get
            {
                OnAccess();
                // Same lookup pattern, resolved through ProjectSharedStrings by the stored Guid.
                if (m_IDProjectNameSharedString != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectNameSharedString);
                    if (obj is ProjectSharedString)
                    {
                        return (ProjectSharedString)obj;
                    }
                    ProjectSharedStrings objs = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                    objs.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ProjectSharedString.MEMBER_ID + "='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
                    return objs[m_IDProjectNameSharedString];
                }
                return null;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    // Same null and root rules as the ProjectList setter.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectNameSharedString = value.Identification();
                        }
                        else
                        {
                            m_IDProjectNameSharedString = System.Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectNameSharedString = System.Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    // Plain text members take any string, including null, once CanChange passes.
                    m_AliasValue = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    m_List = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    m_ListValue = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    // IsEmpty, IsListEmpty and IsHidden are stored as given. This class applies no
                    // rule linking them to Value or List.
                    m_IsEmpty = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    m_IsListEmpty = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    m_IsHidden = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
        public IntValue FormatType
        {
            get
            {
                OnAccess();
                // Returns the held IntValue itself rather than a copy made here.
                return m_FormatType;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true) == true)
                {
                    // Replaces the held IntValue with the assigned one. Clear, RefreshMember and
                    // UpdateMember then work on whichever instance was assigned last.
                    m_FormatType = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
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
                if (CanChange(true) == true)
                {
                    // Same replacement rule as FormatType.
                    m_ListType = value;
                    SetChanged();
                }
            }
        }
        /// <exclude/>
        public System.Guid ReportingTreeItemID
        {
            // Read-only from outside. Only RefreshMember and the ReportingTreeItem setter change
            // this field.
            get { return m_IDReportingTreeItem; }
        }
        /// <exclude/>
        public DataObjectBase ReportingTreeItem
        {
            get
            {
                // The item may be a ReportingFolder or a ReportingReport. The cache is checked for
                // either type first. Failing that, ReportingFolders is queried, and
                // ReportingReports is queried only when the folder query returns no rows. For
                // example, an uncached report id gives a folder count of 0, then the report query
                // returns it. If neither query finds the id, null is returned.
                if (m_IDReportingTreeItem != System.Guid.Empty)
                {
                    ITreeBase Obj = Root().Cache.GetObject(m_IDReportingTreeItem);
                    if (Obj is ReportingFolder)
                    {
                        return (ReportingFolder)Obj;
                    }
                    if (Obj is ReportingReport)
                    {
                        return (ReportingReport)Obj;
                    }
                    ReportingFolders coll1 = Root().Factory.CreateReportingFolders(null, IsReadOnly);
                    coll1.Init(DataObjectBase.WC_PREFIX + ReportingFolder.MEMBER_ID + "='" + m_IDReportingTreeItem.ToString().ToUpper() + "'");
                    if (coll1.Count>0)
                    {
                        return coll1[m_IDReportingTreeItem];
                    }
                    ReportingReports coll2 = Root().Factory.CreateReportingReports(null, IsReadOnly);
                    coll2.Init(DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID + "='" + m_IDReportingTreeItem.ToString().ToUpper() + "'");
                    if (coll2.Count > 0)
                    {
                        return coll2[m_IDReportingTreeItem];
                    }
                    return null;
                }
                return null;
            }
            set
            {
                // Unlike the other setters, this one has no AllowSetterToRefreshMember step. The
                // field is reset to Guid.Empty before the checks, so a value from another root, or
                // of any type other than ReportingFolder or ReportingReport, leaves the item
                // unset. SetChanged runs in all those cases.
                if (CanChange(true) == true)
                {
                    m_IDReportingTreeItem = System.Guid.Empty;
                    if(value!=null)
                    {
                       if (Root() ==value.Root())
                       {
                           if (value is ReportingFolder)
                           {
                               m_IDReportingTreeItem = value.Identification();
                           }
                           else if (value is ReportingReport)
                           {
                               m_IDReportingTreeItem = value.Identification();
                           }
                       }
                    }
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
