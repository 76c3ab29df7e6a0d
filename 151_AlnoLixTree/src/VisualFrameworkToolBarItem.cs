/*
 * Maps one toolbar item record between a DataRow and private fields, and exposes those fields as
 * properties. RefreshMember fills the fields from a row, UpdateMember writes them back into a
 * value array ordered by the table's columns, and Clear resets them. Plain getters call OnAccess
 * first. Setters change a field only when CanChange(true) allows it, then call SetChanged. Guid
 * references resolve to related objects from the root cache or from a factory-built collection
 * filtered by ID, and the item type Guid also converts to and from an enum through
 * EnumMetaIdentificationAttribute IDs.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Each instance stands for one toolbar item row, and its column names are defined as constants
    /// below.
    /// </summary>
    public class VisualFrameworkToolBarItem : DataObjectBase
    {
        #region Object constants and members
        
        internal const string CLASSNAME = "VisualFrameworkToolBarItem";
        /// <summary>
        /// Records are identified by the ID column, the same column that RefreshMember reads into
        /// m_ID.
        /// </summary>
        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return false; }
        /// <summary>
        /// Reports true to the base class, which decides how the value is used.
        /// </summary>
        internal override bool MultipleParentType() { return true; }
        public override string IdentificationName() { return string.Empty; }
        public override string ObjectType() { return OBJECT_TYPE; }
        public static string ObjectName() { return OBJECT_TYPE; }
        
        internal const string OBJECT_TYPE = "VisualFrameworkToolBarItem";
        internal const bool OBJECTGROUP_SSO = false;
        
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// The public Property_* accessors return the column-name constants, so callers can name
        /// columns without reaching the internal constants.
        /// </summary>
        public static string Property_ID { get { return VisualFrameworkToolBarItem.MEMBER_ID; } }
        internal const string MEMBER_IDVISUALFRAMEWORKTOOLBAR = "IDVisualFrameworkToolBar";
        public static string Property_IDVisualFrameworkToolBar { get { return VisualFrameworkToolBarItem.MEMBER_IDVISUALFRAMEWORKTOOLBAR; } }
        internal const string MEMBER_IDTOOLBARITEMTYPE = "IDToolBarItemType";
        public static string Property_IDToolBarItemType { get { return VisualFrameworkToolBarItem.MEMBER_IDTOOLBARITEMTYPE; } }
        internal const string MEMBER_ISSEPARATOR = "IsSeparator";
        public static string Property_IsSeparator { get { return VisualFrameworkToolBarItem.MEMBER_ISSEPARATOR; } }
        internal const string MEMBER_CHILDORDER = "ChildOrder";
        public static string Property_ChildOrder { get { return VisualFrameworkToolBarItem.MEMBER_CHILDORDER; } }
        internal const string MEMBER_IDVISUALFRAMEWORKMENUITEM = "IDVisualFrameworkMenuItem";
        public static string Property_IDVisualFrameworkMenuItem { get { return VisualFrameworkToolBarItem.MEMBER_IDVISUALFRAMEWORKMENUITEM; } }
        internal const string MEMBER_IDSHAREDMEDIAICON = "IDSharedMediaIcon";
        public static string Property_IDSharedMediaIcon { get { return VisualFrameworkToolBarItem.MEMBER_IDSHAREDMEDIAICON; } }
        
        /// <summary>
        /// Builds a new collection on every call, listing the seven column names that RefreshMember
        /// and UpdateMember also handle.
        /// </summary>
        internal override StringCollection DataMembers() { return new StringCollection{ MEMBER_ID, MEMBER_IDVISUALFRAMEWORKTOOLBAR, MEMBER_IDTOOLBARITEMTYPE, MEMBER_ISSEPARATOR, MEMBER_CHILDORDER, MEMBER_IDVISUALFRAMEWORKMENUITEM, MEMBER_IDSHAREDMEDIAICON };}

        #endregion
        #region Constructor

        /// <summary>
        /// The parent collection and the read-only flag are passed straight to the base class, and
        /// the Parent property later casts that parent back.
        /// </summary>
        protected internal VisualFrameworkToolBarItem (DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly){}

        #endregion
        #region Identification

        /// <summary>
        /// Stays Guid.Empty until RefreshMember or Identification(Guid) assigns it, and Clear here
        /// does not reset it.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        public Guid ID { get { return m_ID; } }

        public override Guid Identification() { return m_ID; }
        /// <summary>
        /// Sets the key directly, without CanChange or SetChanged, so it is not recorded as a user
        /// change.
        /// </summary>
        internal override void Identification(Guid ID) { m_ID = ID; }

        #endregion
        #region Collections

        /// <summary>
        /// Calls OnAccess before handing back the parent, and the 'as' cast yields null if the
        /// stored parent is some other collection type.
        /// </summary>
        public VisualFrameworkToolBarItems Parent{get {OnAccess();return m_Parent as VisualFrameworkToolBarItems;}}
        /// <summary>
        /// Asks the root's factory for a new history collection on every read, passing the root and
        /// this item, so repeated reads do not share one instance.
        /// </summary>
        public VisualFrameworkToolBarItemHistories History{get {
                          VisualFrameworkToolBarItemHistories re = this.Root().Factory.CreateVisualFrameworkToolBarItemHistories(this.Root(), this);
                          return re;
        }}
        protected override void RefreshCollections()
        {
            // This type has no child collections to reload, so an unsaved item with an empty ID
            // returns at once and a saved one also does nothing more.
            if (ID == Guid.Empty) return;
          
        }


        #endregion
        #region Reset and clear function

        protected override bool MakeNameUnique() { return false; }

        /// <summary>
        /// Calls base.Clear first, then resets every data field except m_ID. ChildOrder is set to
        /// null on its existing object rather than replaced.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDVisualFrameworkToolBar = Guid.Empty;
            
            m_IDToolBarItemType = Guid.Empty;
            
            m_IsSeparator = false;
            
            m_ChildOrder.SetNull();
            
            m_IDVisualFrameworkMenuItem = Guid.Empty;
            
            m_IDSharedMediaIcon = Guid.Empty;
            
        }
                
        #endregion
        #region Refresh, update and lazy memeber loading

        /// <summary>
        /// Returning false means every column is read eagerly in RefreshMember, which is why
        /// LoadLazy and FreeUnchangedLazyProperties below do no work.
        /// </summary>
        internal override bool SupportLazyLoading() { return false; }

        /// <summary>
        /// ID, toolbar, item type and separator are converted without a DBNull check, while
        /// ChildOrder, menu item and icon test for DBNull first. For example, a DBNull in
        /// IDSharedMediaIcon becomes Guid.Empty here, and UpdateMember turns Guid.Empty back into
        /// DBNull, so a null column keeps its value through a load and save.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                        m_IDVisualFrameworkToolBar = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKTOOLBAR].ToString());
                        m_IDToolBarItemType = DWConvertion.ToGuid(dr[MEMBER_IDTOOLBARITEMTYPE].ToString());
                        m_IsSeparator = DWConvertion.ToBoolean(dr[MEMBER_ISSEPARATOR]);
                        if (!(dr[MEMBER_CHILDORDER] is System.DBNull))
                        {
                            // Assigns through the existing DoubleValue instead of creating a new
                            // one, and SetNull in the other branch marks it as having no value.
                            m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
                        }
                        else
                        {                           
                            m_ChildOrder.SetNull();
                        }
                        if (!(dr[MEMBER_IDVISUALFRAMEWORKMENUITEM] is System.DBNull))
                        {
                            m_IDVisualFrameworkMenuItem = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENUITEM].ToString());
                        }
                        else
                        {
                            m_IDVisualFrameworkMenuItem = Guid.Empty;
                        }
                        if (!(dr[MEMBER_IDSHAREDMEDIAICON] is System.DBNull))
                        {
                            m_IDSharedMediaIcon = DWConvertion.ToGuid(dr[MEMBER_IDSHAREDMEDIAICON].ToString());
                        }
                        else
                        {
                            m_IDSharedMediaIcon = Guid.Empty;
                        }
        }
        /// <summary>
        /// Each slot is found by dt.Columns.IndexOf, so dt must contain all seven columns. IndexOf
        /// returns -1 for a missing name, and indexing arr with -1 throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
                        arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKTOOLBAR)] = m_IDVisualFrameworkToolBar;
                        arr[dt.Columns.IndexOf(MEMBER_IDTOOLBARITEMTYPE)] = m_IDToolBarItemType;
                        arr[dt.Columns.IndexOf(MEMBER_ISSEPARATOR)] = m_IsSeparator;
                        // A null ChildOrder is written as DBNull so the column stays null and not
                        // some default number.
                        if (m_ChildOrder.Null) 
                        {
                            arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value;
                        }
                        else
                        {
                            arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
                        }
                        // The optional references use Guid.Empty for "no reference", and it is
                        // stored as DBNull.
                        if (m_IDVisualFrameworkMenuItem == Guid.Empty)
                        {
                           arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENUITEM)] =  System.DBNull.Value;
                        }
                        else
                        {
                           arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENUITEM)] =  m_IDVisualFrameworkMenuItem;
                        }
                        if (m_IDSharedMediaIcon == Guid.Empty)
                        {
                           arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] =  System.DBNull.Value;
                        }
                        else
                        {
                           arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] =  m_IDSharedMediaIcon;
                        }
        }
        /// <summary>
        /// No extra work is needed after members are written, so this hook is left empty.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if(IsValid){}
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// With no child collections, saving reduces to this item alone. A valid item that is
        /// checked out or new is passed to Update, and false comes back only when that update
        /// fails. Invalid items, or items in neither state, return true without saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if(!Update(throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion
        #region 

                private Guid m_IDVisualFrameworkToolBar;
 
   /// <summary>
   /// The setter calls OnAccess only when the root's AllowSetterToRefreshMember is set. When
   /// CanChange(true) returns false, the field and the change state are left as they were.
   /// </summary>
   public Guid IDVisualFrameworkToolBar { get{OnAccess();
                return m_IDVisualFrameworkToolBar;}             
        set {  if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      if(CanChange(true)){
                          m_IDVisualFrameworkToolBar = value;
                          SetChanged();    
                      }
                }}
        
        /// <summary>
        /// An empty ID gives null. Otherwise a cached object of the right type is returned; if
        /// there is none, a new collection with no parent and this item's read-only flag is loaded
        /// with a filter such as ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301' (the uppercased Guid
        /// string) and then indexed by the same Guid.
        /// </summary>
        public VisualFrameworkToolBar VisualFrameworkToolBar{ get{
                    if(m_IDVisualFrameworkToolBar!=Guid.Empty){
                            ITreeBase bn = this.Root().Cache.GetObject(m_IDVisualFrameworkToolBar);
                            if(bn is VisualFrameworkToolBar){
                                return bn as VisualFrameworkToolBar;
                            }
                            VisualFrameworkToolBars bo = this.Root().Factory.CreateVisualFrameworkToolBars(null, IsReadOnly);
                            bo.Init(WC_PREFIX +  "ID='" + m_IDVisualFrameworkToolBar.ToString().ToUpper() + "'");
                            return bo[m_IDVisualFrameworkToolBar];
                    }
                    return null;
                    }}
        
                private Guid m_IDToolBarItemType;
 
            /// <summary>
            /// Walks the enum's public static fields, which are its members, and checks their
            /// attributes for exactly EnumMetaIdentificationAttribute. It returns the first member
            /// whose attribute ID equals the uppercased Guid string. The comparison is an exact
            /// string match, so only an uppercase ID in hyphenated form can match, and if nothing
            /// matches the result is Unknown.
            /// </summary>
            public EVisualFrameworkToolBarItemType ToolBarItemTypeEnum{get{
                   OnAccess();
                    Type ta = typeof(EVisualFrameworkToolBarItemType);
                    foreach (FieldInfo fi in ta.GetFields(BindingFlags.Static | BindingFlags.Public))
                    {
                        object[] data = fi.GetCustomAttributes(false);
                        for (int i = 0; i < data.Length; i++)
                        {
                            if (data[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                            {                       
                                if (m_IDToolBarItemType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)data[i]).ID)
                                {
                                    // For a static field GetValue ignores its argument, so passing
                                    // fi still returns the enum member.
                                    EVisualFrameworkToolBarItemType result = (EVisualFrameworkToolBarItemType)fi.GetValue(fi);
                                    return result;
                                }
                            }
                        }
                    }
                    return EVisualFrameworkToolBarItemType.Unknown;
                }
                set{
                      if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      // value.ToString() gives a member name only for a defined value. For an
                      // undefined value it gives a number, GetField returns null, and nothing is
                      // changed.
                      Type ta = value.GetType();
                      FieldInfo fi = ta.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
                      if (CanChange(true) && fi != null)
                      {
                          object[] data = fi.GetCustomAttributes(false);
                          for (int i = 0; i < data.Length; i++)
                          {
                              if (data[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                              {
                                  // The Guid constructor throws a FormatException if the attribute
                                  // ID is not a valid Guid string. If a field had several matching
                                  // attributes, each would assign in turn and the last one would
                                  // win.
                                  m_IDToolBarItemType = new Guid(((EnumMetaIdentificationAttribute)data[i]).ID);
                                  SetChanged();
                              }
                          }
                      }
                }
                }
            /// <summary>
            /// Reads and writes the raw Guid without OnAccess, CanChange or SetChanged, so the
            /// internal setter does not mark the item as changed.
            /// </summary>
            public Guid ToolBarItemTypeID{get{
                    return m_IDToolBarItemType;
                }internal set{
                    m_IDToolBarItemType = value;
                }}
            /// <summary>
            /// Resolved like the toolbar reference, except that an empty Guid throws
            /// EmptyMemberPropertyException instead of returning null. The setter rejects a null
            /// value with DWCoreEmptyArgumentException and an object from another root with
            /// InconsistentMemberPropertyException, which carries both roots' CosID. SetChanged
            /// runs only after a successful assignment.
            /// </summary>
            public VisualFrameworkToolBarItemType ToolBarItemType{get{
                    OnAccess();
                    if(m_IDToolBarItemType!=Guid.Empty){
                            ITreeBase bn = this.Root().Cache.GetObject(m_IDToolBarItemType);
                            if(bn is VisualFrameworkToolBarItemType){
                                return bn as VisualFrameworkToolBarItemType;
                            }
                            VisualFrameworkToolBarItemTypes bo = this.Root().Factory.CreateVisualFrameworkToolBarItemTypes(null, IsReadOnly);
                            bo.Init(WC_PREFIX +  "ID='" + m_IDToolBarItemType.ToString().ToUpper() + "'");
                            return bo[m_IDToolBarItemType];
                    }
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ToolBarItemType");
                    }set{
                    if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      if(CanChange(true)){
                          if (value != null)
                          {
                              if (this.Root() == value.Root())
                              {
                                  m_IDToolBarItemType = value.Identification();
                              }
                              else
                              {
                                  throw new InconsistentMemberPropertyException(AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                              }
                          }
                          else
                          {
                              throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ToolBarItemType");
                          }
                          SetChanged();    
                      }
                }}
        
                private bool m_IsSeparator;
 
   /// <summary>
   /// Follows the same get/set pattern as IDVisualFrameworkToolBar, and false is its cleared state.
   /// </summary>
   public bool IsSeparator { get{OnAccess();
                return m_IsSeparator;}             
        set {  if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      if(CanChange(true)){
                          m_IsSeparator = value;
                          SetChanged();    
                      }
                }}
        
                /// <summary>
                /// Starts with DoubleValue.DefaultValue and a false flag. Clear and RefreshMember
                /// later switch it between null and a value on this same object.
                /// </summary>
                private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
 
   /// <summary>
   /// The getter returns the held DoubleValue object itself, and the setter replaces it with the
   /// one given, subject to CanChange.
   /// </summary>
   public DoubleValue ChildOrder { get{OnAccess();
                return m_ChildOrder;}             
        set {  if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      if(CanChange(true)){
                          m_ChildOrder = value;
                          SetChanged();    
                      }
                }}
        
                
                private Guid m_IDVisualFrameworkMenuItem;
 
            /// <summary>
            /// Raw access to the Guid, as with ToolBarItemTypeID: no OnAccess, and the internal
            /// setter does not mark the item changed.
            /// </summary>
            public Guid VisualFrameworkMenuItemID{get{
                    return m_IDVisualFrameworkMenuItem;
                }internal set{
                    m_IDVisualFrameworkMenuItem = value;
                }}
            /// <summary>
            /// Unlike ToolBarItemType, this reference is optional. An empty Guid reads as null, and
            /// a null value or one from another root clears the Guid to Empty instead of throwing,
            /// so UpdateMember will write DBNull. SetChanged still runs in all of these cases.
            /// </summary>
            public VisualFrameworkMenuItem VisualFrameworkMenuItem{get{
                    OnAccess();
                    if(m_IDVisualFrameworkMenuItem!=Guid.Empty){
                            ITreeBase bn = this.Root().Cache.GetObject(m_IDVisualFrameworkMenuItem);
                            if(bn is VisualFrameworkMenuItem){
                                return bn as VisualFrameworkMenuItem;
                            }
                            VisualFrameworkMenuItems bo = this.Root().Factory.CreateVisualFrameworkMenuItems(null, IsReadOnly);
                            bo.Init(WC_PREFIX +  "ID='" + m_IDVisualFrameworkMenuItem.ToString().ToUpper() + "'");
                            return bo[m_IDVisualFrameworkMenuItem];
                    }
                    return null;
                    }set{
                    if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      if(CanChange(true)){
                          if (value != null)
                          {
                              if (this.Root() == value.Root())
                              {
                                  m_IDVisualFrameworkMenuItem = value.Identification();
                              }
                              else
                              {
                                  m_IDVisualFrameworkMenuItem = Guid.Empty;
                              }
                          }
                          else
                          {
                              m_IDVisualFrameworkMenuItem = Guid.Empty;
                          }
                          SetChanged();    
                      }
                }}
        
                
                private Guid m_IDSharedMediaIcon;
 
            /// <summary>
            /// Raw Guid access for the icon, with no OnAccess and no change tracking on the
            /// internal setter.
            /// </summary>
            public Guid SharedMediaIconID{get{
                    return m_IDSharedMediaIcon;
                }internal set{
                    m_IDSharedMediaIcon = value;
                }}
            /// <summary>
            /// Follows the same optional-reference rules as VisualFrameworkMenuItem. The object is
            /// looked up in the root cache first and otherwise loaded by a filtered project shared
            /// media collection, and a null value or one from another root clears the stored Guid.
            /// </summary>
            public ProjectSharedMedia SharedMediaIcon{get{
                    OnAccess();
                    if(m_IDSharedMediaIcon!=Guid.Empty){
                            ITreeBase bn = this.Root().Cache.GetObject(m_IDSharedMediaIcon);
                            if(bn is ProjectSharedMedia){
                                return bn as ProjectSharedMedia;
                            }
                            ProjectSharedMedias bo = this.Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
                            bo.Init(WC_PREFIX +  "ID='" + m_IDSharedMediaIcon.ToString().ToUpper() + "'");
                            return bo[m_IDSharedMediaIcon];
                    }
                    return null;
                    }set{
                    if(this.Root().AllowSetterToRefreshMember)
                          {
                              OnAccess();
                          }
                      if(CanChange(true)){
                          if (value != null)
                          {
                              if (this.Root() == value.Root())
                              {
                                  m_IDSharedMediaIcon = value.Identification();
                              }
                              else
                              {
                                  m_IDSharedMediaIcon = Guid.Empty;
                              }
                          }
                          else
                          {
                              m_IDSharedMediaIcon = Guid.Empty;
                          }
                          SetChanged();    
                      }
                }}
                        #endregion
    }
}
