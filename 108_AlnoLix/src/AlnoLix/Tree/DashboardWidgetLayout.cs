/*
 * Holds the position, size, fill flags and a text Properties value of one widget placed in one
 * dashboard layout, as a data object backed by a table row. RefreshMember fills the IDs and
 * geometry from a row at once, while Properties is lazy: LoadLazy reads it on demand, the getter
 * triggers that load, and two flags track whether it is loaded and whether it was edited.
 * UpdateMember forces the lazy value in before writing all ten columns, and UpdateMemberFinished
 * clears the edit flag. The DashboardLayout and DashboardWidget properties resolve the stored IDs
 * through the root's cache or a filtered collection.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Position and size of a dashboard widget within a dashboard layout.
    /// </summary>
	public class DashboardWidgetLayout : DataObjectBase
	{
		/// <summary>
		/// The nice className of the class
		/// </summary>
		internal const string CLASSNAME = "DashboardWidgetLayout";
		
		
		/// <summary>
		/// The name of the object exposed to outside
		/// </summary>
		internal const string OBJECT_TYPE = "DashboardWidgetLayout";
		
		/// <summary>
		/// The equivalent of the old ItemType, now only relevant for communication with non-upgraded components
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;


        /// <summary>
        /// Column names in the table; DataMembers, RefreshMember, UpdateMember and LoadLazy all
        /// reach row cells through these strings.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDDASHBOARDLAYOUT = "IDDashboardLayout";
        internal const string MEMBER_IDDASHBOARDWIDGET = "IDDashboardWidget";
        internal const string MEMBER_LEFT = "Left";
        internal const string MEMBER_TOP = "Top";
        internal const string MEMBER_WIDTH = "Width";
        internal const string MEMBER_HEIGHT = "Height";
        internal const string MEMBER_FILLHORIZONTALLY = "FillHorizontally";
        internal const string MEMBER_FILLVERTICALLY = "FillVertically";
        internal const string MEMBER_PROPERTIES = "Properties";

        /// <summary>
        /// Cache for Oid, built from m_ID on first read and reused afterward.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        private System.Guid m_ID = System.Guid.Empty; // Explicite 00000000-0000-0000-0000-000000000000
        private System.Guid m_IDDashboardLayout = System.Guid.Empty;
        private System.Guid m_IDDashboardWidget = System.Guid.Empty;
        /// <summary>
        /// Grid geometry defaults to 0 and both fill flags to false; Clear sets them back to these
        /// values.
        /// </summary>
        private int m_Left = 0;
        private int m_Top = 0;
        private int m_Width = 0;
        private int m_Height = 0;
        private bool m_FillHorizontally = (bool)false;
        private bool m_FillVertically = (bool)false;
        /// <summary>
        /// Starts as an empty string, but LoadLazy and FreeUnchangedLazyProperties can set it to
        /// null, so readers of Properties must allow null.
        /// </summary>
        private string m_Properties = "";


        /// <summary>
        /// Returns a new collection on each call with all ten column names, including Properties
        /// even though RefreshMember does not read that column.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection tmpcoll = new StringCollection();
            tmpcoll.Add(MEMBER_ID);
            tmpcoll.Add(MEMBER_IDDASHBOARDLAYOUT);
            tmpcoll.Add(MEMBER_IDDASHBOARDWIDGET);
            tmpcoll.Add(MEMBER_LEFT);
            tmpcoll.Add(MEMBER_TOP);
            tmpcoll.Add(MEMBER_WIDTH);
            tmpcoll.Add(MEMBER_HEIGHT);
            tmpcoll.Add(MEMBER_FILLHORIZONTALLY);
            tmpcoll.Add(MEMBER_FILLVERTICALLY);
            tmpcoll.Add(MEMBER_PROPERTIES);
            return tmpcoll;
        }

        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_IDDashboardLayout
        {
            get { return MEMBER_IDDASHBOARDLAYOUT; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_IDDashboardWidget
        {
            get { return MEMBER_IDDASHBOARDWIDGET; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_Left
        {
            get { return MEMBER_LEFT; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_Top
        {
            get { return MEMBER_TOP; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_Width
        {
            get { return MEMBER_WIDTH; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_Height
        {
            get { return MEMBER_HEIGHT; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_FillHorizontally
        {
            get { return MEMBER_FILLHORIZONTALLY; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_FillVertically
        {
            get { return MEMBER_FILLVERTICALLY; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_Properties
        {
            get { return MEMBER_PROPERTIES; }
        }



        /// <summary>
        /// contructor for DashboardWidgetLayout for internal use
        /// </summary>
        protected internal DashboardWidgetLayout(DataCollectionBase<DashboardWidgetLayout> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

        /// <summary>
        /// Object ID = Primary Key (internal)
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return false; }
        internal override bool MultipleParentType() { return true; }

        public override string IdentificationName() { return ""; }
        public override string ObjectType() { return OBJECT_TYPE; }
        public static string ObjectName() { return OBJECT_TYPE; }

        /// <summary>
        /// is called after object refresh to refresh associated collections
        /// </summary>
        protected override void RefreshCollections()
        {
            /// Invalid object; Do not refresh
            if (ID == System.Guid.Empty)
                return;

        }

        /// <summary>
        /// Normalize method for global unique object names.
        /// </summary>
        /// <returns></returns>
        protected override bool MakeNameUnique()
        {
            // Always false; IdentificationName returns an empty string, so there is no name to
            // normalize.
            return false;
        }

        /// <summary>
        /// resets all object properties to the initial values
        /// </summary>
        protected internal override void Clear()
        {
            // Resets base state first, then the reference IDs, geometry, fill flags and
            // Properties; m_ID is not touched by this override.
            base.Clear();

            m_IDDashboardLayout = System.Guid.Empty;
            m_IDDashboardWidget = System.Guid.Empty;
            m_Left = 0;
            m_Top = 0;
            m_Width = 0;
            m_Height = 0;
            m_FillHorizontally = (bool)false;
            m_FillVertically = (bool)false;
            m_Properties = "";
        }

        #region Lazy Loading
        /// <summary>
        /// Returns true: Properties is read by LoadLazy rather than RefreshMember, and the
        /// Properties getter and UpdateMember call LoadLazyProperties when it is missing.
        /// </summary>
        internal override bool SupportLazyLoading()	{ return true; }

        // called after datatable row is loaded
        internal override void RefreshMember(DataRow dr)
        {
            // Only the eager columns are copied here; m_Properties keeps its current value until
            // LoadLazy runs.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDDashboardLayout = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDLAYOUT].ToString());
            m_IDDashboardWidget = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDWIDGET].ToString());
            // Convert.ToInt32 throws InvalidCastException on a DBNull cell, so the geometry
            // columns must hold values, whereas the ID columns go through ToString and
            // DWConvertion.ToGuid.
            m_Left = Convert.ToInt32(dr[MEMBER_LEFT]);
            m_Top = Convert.ToInt32(dr[MEMBER_TOP]);
            m_Width = Convert.ToInt32(dr[MEMBER_WIDTH]);
            m_Height = Convert.ToInt32(dr[MEMBER_HEIGHT]);
            m_FillHorizontally = DWConvertion.ToBoolean(dr[MEMBER_FILLHORIZONTALLY]);
            m_FillVertically = DWConvertion.ToBoolean(dr[MEMBER_FILLVERTICALLY]);
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // The lazy value is loaded before writing, so the row receives the stored Properties
            // text rather than a null left by FreeUnchangedLazyProperties or a value that was
            // never read.
            if (!LazyLoaded()) LoadLazyProperties(true);
            // Each value goes to the array slot of its named column; DataColumnCollection.IndexOf
            // returns -1 for a missing name and the write then throws IndexOutOfRangeException, so
            // dt must hold all ten columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDLAYOUT)] = m_IDDashboardLayout;
            arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDWIDGET)] = m_IDDashboardWidget;
            arr[dt.Columns.IndexOf(MEMBER_LEFT)] = m_Left;
            arr[dt.Columns.IndexOf(MEMBER_TOP)] = m_Top;
            arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = m_Width;
            arr[dt.Columns.IndexOf(MEMBER_HEIGHT)] = m_Height;
            arr[dt.Columns.IndexOf(MEMBER_FILLHORIZONTALLY)] = m_FillHorizontally;
            arr[dt.Columns.IndexOf(MEMBER_FILLVERTICALLY)] = m_FillVertically;
            arr[dt.Columns.IndexOf(MEMBER_PROPERTIES)] = m_Properties;
        }

        protected override void UpdateMemberFinished()
        {
            // Once written, an edited value counts as saved, so FreeUnchangedLazyProperties may
            // free it again.
            m_Changed_Properties = false;
        }

        /// <summary>
        /// m_Lazy_Properties tells whether m_Properties holds a loaded or assigned value;
        /// m_Changed_Properties tells whether it was assigned since the last load or write, which
        /// keeps it from being freed.
        /// </summary>
        private bool m_Lazy_Properties = false;
        private bool m_Changed_Properties = false;

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // Nothing is loaded for an invalid object, and both flags keep their values.
            if (IsValid)
            {
                // Load Lazy Property Properties
                if (m_Lazy_Properties == false || m_Lazy_Properties == true && refresh != false)
                {
                    // The condition above reads as not-loaded OR (loaded AND refresh), since &&
                    // binds tighter than ||: loaded=false always loads; loaded=true with
                    // refresh=false skips and keeps an edited value; loaded=true with refresh=true
                    // reloads and drops any edit. A DBNull cell becomes null.
                    if (!(dr[MEMBER_PROPERTIES] is DBNull))
                        m_Properties = (string)dr[MEMBER_PROPERTIES];
                    else
                        m_Properties = null;
                    // Marks the value as loaded and unedited, so it can be freed again.
                    m_Lazy_Properties = true;
                    m_Changed_Properties = false;
                }
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a loaded, unedited value is freed; an edited one is kept until
            // UpdateMemberFinished clears its flag. recursive is not used, as this type has no
            // child collections.
            if (m_Lazy_Properties && !m_Changed_Properties)
            {
                // Free Lazy Properties
                m_Lazy_Properties = false;
                // With the loaded flag now false, the next Properties read loads the value again.
                m_Properties = null;
            }
        }
        #endregion Lazy Loading

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object returns true without writing; a valid one is written only when
            // checked out or new, and an Update failure returns false.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }


            }
            return true;
        }

        #region Public propertie(s)

        /// <remarks>Read only</remarks>
        public System.Guid ID
        {
            // ID has no setter; the key changes only through Identification(Guid) or
            // RefreshMember.
            get { return m_ID; }
        }

        /// <summary>
        /// generate a obj id (singleton)
        /// </summary>

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }

        ///<summary>
        /// Generate the history object for the DashboardWidgetLayout object
        ///</summary>
        /// <remarks>Read only</remarks>
        public DashboardWidgetLayoutHistories History
        {
            get
            {
                // A new histories object is made on every read; nothing is kept in this object.
                DashboardWidgetLayoutHistories histories = Root().Factory.CreateDashboardWidgetLayoutHistories(Root(), this);
                return histories;
            }
        }

        /// <summary>
        /// Raw layout key; the internal setter assigns it without CanChange or SetChanged, unlike
        /// the DashboardLayout setter.
        /// </summary>
        public System.Guid DashboardLayoutID
        {
            get { return m_IDDashboardLayout; }
            // Nice Class Type Property for Inverse and non UID Master Keys
            internal set
            {
                m_IDDashboardLayout = value;
            }
        }

        /// <summary>
        /// Nice Class Type Property
        /// </summary>
        /// <remarks>Class 'DashboardLayout'</remarks>
        public DashboardLayout DashboardLayout
        {
            get
            {
                // An empty key throws EmptyMemberPropertyException; otherwise the cache is tried,
                // and if it holds no DashboardLayout for this ID, a parentless collection filtered
                // to the upper-case ID text is loaded and indexed by the ID.
                if (m_IDDashboardLayout != Guid.Empty)
                {
                    ITreeBase tmpobj = Root().Cache.GetObject(m_IDDashboardLayout);
                    if (tmpobj is DashboardLayout)
                        return (DashboardLayout)tmpobj;
                    else
                    {
                        // ParentOrUndefined
                        DashboardLayouts tmpcollection = Root().Factory.CreateDashboardLayouts(null, IsReadOnly);
                        tmpcollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboardLayout.ToString().ToUpper() + "'");
                        return tmpcollection[m_IDDashboardLayout];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardLayout");
            }
            set
            {
                // OnAccess runs first only when the root allows setters to refresh members; the
                // key is then stored only if CanChange(true) returns true, after null and objects
                // from a different root are rejected.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only the ID is kept, so each getter read resolves the object again.
                        if (this.Root() == value.Root())
                            m_IDDashboardLayout = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("DashboardLayout");
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Raw widget key, set internally without change tracking, unlike the DashboardWidget
        /// setter.
        /// </summary>
        public System.Guid DashboardWidgetID
        {
            get { return m_IDDashboardWidget; }
            // Nice Class Type Property for Inverse and non UID Master Keys
            internal set
            {
                m_IDDashboardWidget = value;
            }
        }

        /// <summary>
        /// Nice Class Type Property
        /// </summary>
        /// <remarks>Class 'DashboardWidget'</remarks>
        public DashboardWidget DashboardWidget
        {
            get
            {
                // Same order as DashboardLayout: an empty key throws, then the cache is tried,
                // then a collection filtered to this ID.
                if (m_IDDashboardWidget != Guid.Empty)
                {
                    ITreeBase tmpobj = Root().Cache.GetObject(m_IDDashboardWidget);
                    if (tmpobj is DashboardWidget)
                        return (DashboardWidget)tmpobj;
                    else
                    {
                        // ParentOrUndefined
                        DashboardWidgets tmpcollection = Root().Factory.CreateDashboardWidgets(null, IsReadOnly);
                        tmpcollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDashboardWidget.ToString().ToUpper() + "'");
                        return tmpcollection[m_IDDashboardWidget];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardWidget");
            }
            set
            {
                // Same rules as the DashboardLayout setter: null and cross-root values throw
                // before SetChanged, and nothing is stored unless CanChange(true) allows it.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDDashboardWidget = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("DashboardWidget");
                    SetChanged();
                }
            }
        }

        ///<summary>
        /// Left position in the layout grid
        ///</summary>
        public int Left
        {
            // Each plain getter here calls OnAccess before returning its field; each setter calls
            // OnAccess only when the root allows it, and stores the value and marks the object
            // changed only when CanChange(true) is true. No range check is made, so zero or
            // negative values are stored as given.
            get { OnAccess(); return m_Left; }
            set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Left = value; SetChanged(); } }
        }

        ///<summary>
        /// Top position in the layout grid
        ///</summary>
        public int Top
        {
            get { OnAccess(); return m_Top; }
            set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Top = value; SetChanged(); } }
        }

        ///<summary>
        /// Width in the layout grid
        ///</summary>
        public int Width
        {
            get { OnAccess(); return m_Width; }
            set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Width = value; SetChanged(); } }
        }

        ///<summary>
        /// Height in the layout grid
        ///</summary>
        public int Height
        {
            get { OnAccess(); return m_Height; }
            set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Height = value; SetChanged(); } }
        }

        ///<summary>
        /// fill the widget horizontally
        ///</summary>
        public bool FillHorizontally
        {
            get { OnAccess(); return m_FillHorizontally; }
            set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_FillHorizontally = value; SetChanged(); } }
        }

        ///<summary>
        /// fill the widget vertically
        ///</summary>
        public bool FillVertically
        {
            get { OnAccess(); return m_FillVertically; }
            set { if (Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_FillVertically = value; SetChanged(); } }
        }

        /// <summary>
        /// Lazy text property; it returns null when the column held DBNull.
        /// </summary>
        public string Properties
        {
            get
            {
                OnAccess();
                // Loads only when neither this property's flag nor the object-wide LazyLoaded
                // state shows the value present; for example, after FreeUnchangedLazyProperties
                // clears the flag, the next read reloads it.
                if (!m_Lazy_Properties && !LazyLoaded()) LoadLazyProperties(true);
                return m_Properties;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    m_Properties = value;
                    // Setting both flags makes the assigned value count as loaded, so a later
                    // LoadLazy without refresh keeps it, and as edited, so
                    // FreeUnchangedLazyProperties does not discard it before it is written.
                    m_Lazy_Properties = true;
                    m_Changed_Properties = true;
                    SetChanged();
                }
            }
        }


        #endregion Public property(s)
    }	// end of DashboardWidgetLayout 
}	// endof namespace AlnoLix.Tree 
