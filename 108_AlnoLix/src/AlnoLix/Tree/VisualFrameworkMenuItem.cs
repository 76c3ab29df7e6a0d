/*
 * A persisted menu item whose fields mirror the database columns named by the MEMBER_ constants.
 * RefreshMember loads the fields from a DataRow, and UpdateMember writes them back into a row
 * array; Guid.Empty and a null ChildOrder stand for DBNull in both directions. Public setters go
 * through CanChange and SetChanged. The shared string, shortcut and icon references are stored as
 * ids and resolved on read, first from the root cache and then by a one-row query. Child menu
 * items and item actions are created on first read from this item's id. RefreshCollections,
 * FreeUnchangedLazyProperties and UpdateWithChildCollections walk these child collections.
 */
namespace AlnoLix.Tree
{
    public class VisualFrameworkMenuItem : DataObjectBase
    {
        /// <summary>
        /// Public read-only views of the internal column-name constants, so callers outside the
        /// assembly can name columns.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDVisualFrameworkMenu { get { return MEMBER_IDVISUALFRAMEWORKMENU; } }
        public static string Property_IDParentMenuItem { get { return MEMBER_IDPARENTMENUITEM; } }
        public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }
        public static string Property_IsSeparator { get { return MEMBER_ISSEPARATOR; } }
        public static string Property_IDProjectSharedString { get { return MEMBER_IDPROJECTSHAREDSTRING; } }
        public static string Property_IDProjectSharedStringShortCut { get { return MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT; } }
        public static string Property_Identifier { get { return MEMBER_IDENTIFIER; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_IDSharedMediaIcon { get { return MEMBER_IDSHAREDMEDIAICON; } }

        /// <summary>
        /// OBJECT_TYPE is what ObjectType and ObjectName return, and OBJECTGROUP_SSO is what
        /// IsSsoMember reports.
        /// </summary>
        internal const string CLASSNAME = "VisualFrameworkMenuItem";
        internal const string OBJECT_TYPE = "VisualFrameworkMenuItem";
        internal const bool OBJECTGROUP_SSO = false;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";
        internal const string MEMBER_IDPARENTMENUITEM = "IDParentMenuItem";
        internal const string MEMBER_CHILDORDER = "ChildOrder";
        internal const string MEMBER_ISSEPARATOR = "IsSeparator";
        internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
        internal const string MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT = "IDProjectSharedStringShortCut";
        internal const string MEMBER_IDENTIFIER = "Identifier";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDSHAREDMEDIAICON = "IDSharedMediaIcon";

        #region Attribute

        /// <summary>
        /// Built on the first read of Oid from m_ID as it is at that moment, and kept afterwards.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDVisualFrameworkMenu;
        private System.Guid m_IDParentMenuItem;
        /// <summary>
        /// Starts from DoubleValue.DefaultValue. Clear and a DBNull ChildOrder column make it null
        /// through SetNull, and UpdateMember writes a null value back as DBNull.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        private bool m_IsSeparator;
        private System.Guid m_IDProjectSharedString;
        private System.Guid m_IDProjectSharedStringShortCut;
        private int m_Identifier;
        private string m_Description;
        private System.Guid m_IDSharedMediaIcon;
        /// <summary>
        /// Child collections stay null until their property is first read; Clear drops them so the
        /// next read rebuilds them.
        /// </summary>
        private VisualFrameworkMenuItems m_VisualFrameworkMenuItems;
        private VisualFrameworkMenuItemActions m_VisualFrameworkMenuItemActions;
        #endregion
        #region Attribute - Collection

        /// <summary>
        /// Returns a new StringCollection on each call, listing the ten column names.
        /// RefreshMember, UpdateMember and Clear handle the same ten, so a new column has to be
        /// added in all of these places.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection() { MEMBER_ID,
				MEMBER_IDVISUALFRAMEWORKMENU,
				MEMBER_IDPARENTMENUITEM,
				MEMBER_CHILDORDER,
				MEMBER_ISSEPARATOR,
				MEMBER_IDPROJECTSHAREDSTRING,
				MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT,
				MEMBER_IDENTIFIER,
				MEMBER_DESCRIPTION,
				MEMBER_IDSHAREDMEDIAICON};
        }
        #endregion
        #region Constructor
        protected internal VisualFrameworkMenuItem(DataCollectionBase<VisualFrameworkMenuItem> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Inherited - Method
        public override System.Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Sets the key returned by Identification and ID; the child collections filter on this
        /// value.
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
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Items have no identification name; MakeNameUnique also returns false for this type.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Child collections are filtered on this item's id, so nothing is refreshed while the id
        /// is empty. Only collections that have already been created are force-refreshed; unloaded
        /// ones stay null and load fresh on their next read.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
                return;
            if (m_VisualFrameworkMenuItems != null)
                m_VisualFrameworkMenuItems.ForceRefresh();
            if (m_VisualFrameworkMenuItemActions != null)
                m_VisualFrameworkMenuItemActions.ForceRefresh();
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Resets every column field except m_ID: ids to Guid.Empty, ChildOrder to null,
        /// IsSeparator to false, Identifier to 0, Description to null. It also drops both child
        /// collection references.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDVisualFrameworkMenu = System.Guid.Empty;
            m_IDParentMenuItem = System.Guid.Empty;
            m_ChildOrder.SetNull();
            m_IsSeparator = false;
            m_IDProjectSharedString = System.Guid.Empty;
            m_IDProjectSharedStringShortCut = System.Guid.Empty;
            m_Identifier = (global::System.Int32)0;
            m_Description = null;
            m_IDSharedMediaIcon = System.Guid.Empty;

            if (m_VisualFrameworkMenuItems != null)
                m_VisualFrameworkMenuItems = null;
            if (m_VisualFrameworkMenuItemActions != null)
                m_VisualFrameworkMenuItemActions = null;

        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Nullable columns map DBNull to Guid.Empty for ids, to null for ChildOrder and to null
        /// for Description. Identifier goes through Convert.ToInt32 without a DBNull check, and
        /// Convert.ToInt32 throws InvalidCastException on DBNull, so that column must be filled.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = (System.Guid)AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"].ToString());
            if ((!(dr["IDVisualFrameworkMenu"] is System.DBNull)))
                m_IDVisualFrameworkMenu = (System.Guid)AlnoLix.Tools.DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"].ToString());
            else
                m_IDVisualFrameworkMenu = System.Guid.Empty;
            if ((!(dr["IDParentMenuItem"] is System.DBNull)))
                m_IDParentMenuItem = (System.Guid)AlnoLix.Tools.DWConvertion.ToGuid(dr["IDParentMenuItem"].ToString());
            else
                m_IDParentMenuItem = System.Guid.Empty;
            if ((!(dr["ChildOrder"] is System.DBNull)))
                m_ChildOrder.Value = (global::System.Double)System.Convert.ToDouble(dr["ChildOrder"]);
            else
                m_ChildOrder.SetNull();
            m_IsSeparator = (bool)AlnoLix.Tools.DWConvertion.ToBoolean(dr["IsSeparator"]);
            if ((!(dr["IDProjectSharedString"] is System.DBNull)))
                m_IDProjectSharedString = (System.Guid)AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectSharedString"].ToString());
            else
                m_IDProjectSharedString = System.Guid.Empty;
            if ((!(dr["IDProjectSharedStringShortCut"] is System.DBNull)))
                m_IDProjectSharedStringShortCut = (System.Guid)AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectSharedStringShortCut"].ToString());
            else
                m_IDProjectSharedStringShortCut = System.Guid.Empty;
            m_Identifier = (int)System.Convert.ToInt32(dr["Identifier"]);
            if ((!(dr["Description"] is System.DBNull)))
                m_Description = (global::System.String)dr["Description"];
            else
                m_Description = null;
            if ((!(dr["IDSharedMediaIcon"] is System.DBNull)))
                m_IDSharedMediaIcon = (System.Guid)AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSharedMediaIcon"].ToString());
            else
                m_IDSharedMediaIcon = System.Guid.Empty;
        }

        /// <summary>
        /// Each value goes into arr at the index of its column, looked up by name in dt.
        /// DataColumnCollection.IndexOf returns -1 for an unknown name, which makes the array write
        /// throw, so dt must contain all ten columns. This is the inverse of RefreshMember: for
        /// example, an item with no parent has m_IDParentMenuItem equal to Guid.Empty and writes
        /// DBNull to IDParentMenuItem.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            if (m_IDVisualFrameworkMenu == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = m_IDVisualFrameworkMenu;
            if (m_IDParentMenuItem == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMENUITEM)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDPARENTMENUITEM)] = m_IDParentMenuItem;
            if (m_ChildOrder.Null)
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
            arr[dt.Columns.IndexOf(MEMBER_ISSEPARATOR)] = m_IsSeparator;
            if (m_IDProjectSharedString == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
            if (m_IDProjectSharedStringShortCut == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRINGSHORTCUT)] = m_IDProjectSharedStringShortCut;
            arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
            // Description is written as it stands, with no DBNull mapping.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            if (m_IDSharedMediaIcon == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = m_IDSharedMediaIcon;
        }

        protected override void UpdateMemberFinished()
        {
        }

        // Lazy loading
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool Valid = IsValid;
        }

        /// <summary>
        /// The item has no lazy fields of its own; it passes the call on only when recursive, and
        /// only to child collections already loaded.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_VisualFrameworkMenuItems != null) m_VisualFrameworkMenuItems.UnloadLazyProperties(recursive);
                if (m_VisualFrameworkMenuItemActions != null) m_VisualFrameworkMenuItemActions.UnloadLazyProperties(recursive);
            }
        }

        /// <summary>
        /// An invalid item returns true and saves nothing, not even its children. A valid item is
        /// saved first, but only when it is checked out or new. The first failing step returns
        /// false and skips the rest. Children are saved only when recursive: actions first, then
        /// sub-items. For example, if the actions fail, the sub-items are not saved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                if (recursive)
                {
                    if (m_VisualFrameworkMenuItemActions != null)
                        if (!m_VisualFrameworkMenuItemActions.UpdateChilds(recursive, throwException)) return false;
                    if (m_VisualFrameworkMenuItems != null)
                        if (!m_VisualFrameworkMenuItems.UpdateChilds(recursive, throwException)) return false;
                }
            }
            return true;
        }

        #endregion

        #region Property
        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Created once through the null-coalescing assignment and reused on later reads.
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid { get { return _id = _id ?? new global::ZalneZa.Common.ObjectId(m_ID); } }

        public VisualFrameworkMenuItemHistories History
        {
            get
            {
                // A new history collection is built by the factory on every read and is not
                // cached.
                VisualFrameworkMenuItemHistories myHistory = Root().Factory.CreateVisualFrameworkMenuItemHistories(Root(), this);
                return myHistory;
            }
        }

        // Properties
        public System.Guid IDVisualFrameworkMenu
        {
            get { OnAccess(); return m_IDVisualFrameworkMenu; }
            // OnAccess runs before the change only when the root's AllowSetterToRefreshMember is
            // set. When CanChange(true) is false, the value is discarded and SetChanged is not
            // called. The other plain setters below follow the same steps.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDVisualFrameworkMenu = value;
                    SetChanged();
                }
            }
        }
        public System.Guid IDParentMenuItem
        {
            get { OnAccess(); return m_IDParentMenuItem; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IDParentMenuItem = value;
                    SetChanged();
                }
            }
        }
        public DoubleValue ChildOrder
        {
            get { OnAccess(); return m_ChildOrder; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_ChildOrder = value;
                    SetChanged();
                }
            }
        }
        public bool IsSeparator
        {
            get { OnAccess(); return m_IsSeparator; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_IsSeparator = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Reads and writes the field directly, without OnAccess, CanChange or SetChanged, unlike
        /// the ProjectSharedString property.
        /// </summary>
        public System.Guid ProjectSharedStringID
        {
            get { return m_IDProjectSharedString; }
            internal set { m_IDProjectSharedString = value; } // should be only use for dserialization
        }
        public ProjectSharedString ProjectSharedString
        {
            // Returns null for Guid.Empty. Otherwise it returns a ProjectSharedString found in the
            // root cache. Failing that, it builds a new collection filtered on ID equal to the
            // upper-case GUID text and returns the entry indexed by that id.
            get
            {
                OnAccess();
                if (m_IDProjectSharedString != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase obj = Root().Cache.GetObject(m_IDProjectSharedString);
                    if (obj is AlnoLix.Tree.ProjectSharedString)
                        return (AlnoLix.Tree.ProjectSharedString)obj;
                    else
                    {
                        ProjectSharedStrings myProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                        myProjectSharedStrings.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
                        return myProjectSharedStrings[m_IDProjectSharedString];
                    }
                }
                return null;
            }
            // Stores the identification only when the value belongs to the same root. A value from
            // another root, or null, clears the reference to Guid.Empty. SetChanged is called in
            // every case that passes CanChange.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root()) m_IDProjectSharedString = value.Identification();
                        else m_IDProjectSharedString = System.Guid.Empty;
                    }
                    else m_IDProjectSharedString = System.Guid.Empty;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Same direct field access as ProjectSharedStringID, bypassing the change tracking.
        /// </summary>
        public System.Guid ProjectSharedStringShortCutID
        {
            get { return m_IDProjectSharedStringShortCut; }
            internal set { m_IDProjectSharedStringShortCut = value; } // should be only use for dserialization
        }
        public ProjectSharedString ProjectSharedStringShortCut
        {
            // Resolved as in ProjectSharedString: Guid.Empty gives null, then the cache is tried,
            // then a one-row query on the shortcut id.
            get
            {
                OnAccess();
                if (m_IDProjectSharedStringShortCut != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase obj = Root().Cache.GetObject(m_IDProjectSharedStringShortCut);
                    if (obj is AlnoLix.Tree.ProjectSharedString)
                        return (AlnoLix.Tree.ProjectSharedString)obj;
                    else
                    {
                        ProjectSharedStrings myProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
                        myProjectSharedStrings.Init(WC_PREFIX + "ID='" + m_IDProjectSharedStringShortCut.ToString().ToUpper() + "'");
                        return myProjectSharedStrings[m_IDProjectSharedStringShortCut];
                    }
                }
                return null;
            }
            // Same root check as the ProjectSharedString setter: only a value from this root keeps
            // its id.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root()) m_IDProjectSharedStringShortCut = value.Identification();
                        else m_IDProjectSharedStringShortCut = System.Guid.Empty;
                    }
                    else m_IDProjectSharedStringShortCut = System.Guid.Empty;
                    SetChanged();
                }
            }
        }
        public int Identifier
        {
            get { OnAccess(); return m_Identifier; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Identifier = value;
                    SetChanged();
                }
            }
        }
        public string Description
        {
            get { OnAccess(); return m_Description; }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Direct field access with no change tracking, like the other id accessors.
        /// </summary>
        public System.Guid SharedMediaIconID
        {
            get { return m_IDSharedMediaIcon; }
            internal set { m_IDSharedMediaIcon = value; } // should be only use for dserialization
        }
        public ProjectSharedMedia SharedMediaIcon
        {
            // Same cache-then-query lookup, but it accepts only ProjectSharedMedia objects from
            // the cache and queries ProjectSharedMedias.
            get
            {
                OnAccess();
                if (m_IDSharedMediaIcon != System.Guid.Empty)
                {
                    AlnoLix.Tree.ITreeBase obj = Root().Cache.GetObject(m_IDSharedMediaIcon);
                    if (obj is AlnoLix.Tree.ProjectSharedMedia)
                        return (AlnoLix.Tree.ProjectSharedMedia)obj;
                    else
                    {
                        ProjectSharedMedias myProjectSharedMedias = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
                        myProjectSharedMedias.Init(WC_PREFIX + "ID='" + m_IDSharedMediaIcon.ToString().ToUpper() + "'");
                        return myProjectSharedMedias[m_IDSharedMediaIcon];
                    }
                }
                return null;
            }
            // A null icon, or one from another root, is stored as Guid.Empty.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root()) m_IDSharedMediaIcon = value.Identification();
                        else m_IDSharedMediaIcon = System.Guid.Empty;
                    }
                    else m_IDSharedMediaIcon = System.Guid.Empty;
                    SetChanged();
                }
            }
        }



        public VisualFrameworkMenuItems VisualFrameworkMenuItems
        {
            get
            {
                // Returns null while the id is empty. The children are the items whose
                // IDParentMenuItem equals this id, created once on first read. The flag passed to
                // Init is false for a new item and true otherwise.
                if (m_VisualFrameworkMenuItems == null && Identification() != System.Guid.Empty)
                {
                    m_VisualFrameworkMenuItems = Root().Factory.CreateVisualFrameworkMenuItems(this, IsReadOnly);
                    m_VisualFrameworkMenuItems.Init(WC_PREFIX + "IDParentMenuItem='" + Identification().ToString().ToUpper() + "'", (!IsNew));
                }
                return m_VisualFrameworkMenuItems;
            }
        }


        public VisualFrameworkMenuItemActions VisualFrameworkMenuItemActions
        {
            get
            {
                // Built the same way as VisualFrameworkMenuItems, filtered on
                // IDVisualFrameworkMenuItem equal to this id, and null while the id is empty.
                if (m_VisualFrameworkMenuItemActions == null && Identification() != System.Guid.Empty)
                {
                    m_VisualFrameworkMenuItemActions = Root().Factory.CreateVisualFrameworkMenuItemActions(this, IsReadOnly);
                    m_VisualFrameworkMenuItemActions.Init(WC_PREFIX + "IDVisualFrameworkMenuItem='" + Identification().ToString().ToUpper() + "'", (!IsNew));
                }
                return m_VisualFrameworkMenuItemActions;
            }
        }


        #endregion
    }
}
