using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using System.Text;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
  /// <summary>
  /// object representing a ReportingBook
  /// </summary>
  public class ReportingBook : DataObjectBase
  {
    //members
    private System.Guid m_ID;

    private System.Guid m_IDReportingParentBookFolder;

    private String m_Name = String.Empty;

    private String m_Description;

    private System.Guid m_IDProjectNameSharedString;

    private double m_ChildOrder;
    private bool m_IsPrintable;

    private bool m_IsSchedulable;

    private int m_EditMode;

    private String m_XMLSettings;
    private bool m_Lazy_XMLSettings;
    private bool m_Changed_XMLSettings;

    private System.Guid m_IDXMLSettingsDefinition;

    private String m_XMLToc;
    private bool m_Lazy_XMLToc;
    private bool m_Changed_XMLToc;

    private System.Guid m_IDXMLTocDefinition;

    private String m_XMLPageSettings;
    private bool m_Lazy_XMLPageSettings;
    private bool m_Changed_XMLPageSettings;

    private System.Guid m_IDXMLPageSettingsDefinition;

    private bool m_IsDynamic;

    private int m_ReportLayoutMode;

    private System.Guid m_IDReportingBookType;

    private System.Guid m_IDProjectDescSharedString;
// child collections
private ReportingSchedules m_ReportingSchedules;
private ReportingBookReportActions m_ReportingBookReportActions;
private ReportingBookReports m_ReportingBookReports;
private ReportingBookUserPermissions m_ReportingBookUserPermissions;
private ReportingBookUserSettings m_ReportingBookUserSettings;
private ReportingBookRolePermissions m_ReportingBookRolePermissions;
private ReportingBookRoleSettings m_ReportingBookRoleSettings;
// end child collections

    //constants
    internal const String CLASSNAME = "ReportingBook";
    internal const String OBJECT_TYPE = "ReportingBook";
    internal const bool OBJECTGROUP_SSO = false;
    internal const String MEMBER_ID = "ID";
    internal const String MEMBER_IDREPORTINGPARENTBOOKFOLDER = "IDReportingParentBookFolder";
    internal const String MEMBER_NAME = "Name";
    internal const String MEMBER_DESCRIPTION = "Description";
    internal const String MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
    internal const String MEMBER_CHILDORDER = "ChildOrder";
    internal const String MEMBER_ISPRINTABLE = "IsPrintable";
    internal const String MEMBER_ISSCHEDULABLE = "IsSchedulable";
    internal const String MEMBER_EDITMODE = "EditMode";
    internal const String MEMBER_XMLSETTINGS = "XMLSettings";
    internal const String MEMBER_IDXMLSETTINGSDEFINITION = "IDXMLSettingsDefinition";
    internal const String MEMBER_XMLTOC = "XMLToc";
    internal const String MEMBER_IDXMLTOCDEFINITION = "IDXMLTocDefinition";
    internal const String MEMBER_XMLPAGESETTINGS = "XMLPageSettings";
    internal const String MEMBER_IDXMLPAGESETTINGSDEFINITION = "IDXMLPageSettingsDefinition";
    internal const String MEMBER_ISDYNAMIC = "IsDynamic";
    internal const String MEMBER_REPORTLAYOUTMODE = "ReportLayoutMode";
    internal const String MEMBER_IDREPORTINGBOOKTYPE = "IDReportingBookType";
    internal const String MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";
/// <summary>
/// property name for ID
/// </summary>
    public static String Property_ID
    {
      get { return MEMBER_ID; }
    } // Property_ID

/// <summary>
/// property name for IDReportingParentBookFolder
/// </summary>
    public static String Property_IDReportingParentBookFolder
    {
      get { return MEMBER_IDREPORTINGPARENTBOOKFOLDER; }
    } // Property_IDReportingParentBookFolder

/// <summary>
/// property name for Name
/// </summary>
    public static String Property_Name
    {
      get { return MEMBER_NAME; }
    } // Property_Name

/// <summary>
/// property name for Description
/// </summary>
    public static String Property_Description
    {
      get { return MEMBER_DESCRIPTION; }
    } // Property_Description

/// <summary>
/// property name for IDProjectNameSharedString
/// </summary>
    public static String Property_IDProjectNameSharedString
    {
      get { return MEMBER_IDPROJECTNAMESHAREDSTRING; }
    } // Property_IDProjectNameSharedString

/// <summary>
/// property name for ChildOrder
/// </summary>
    public static String Property_ChildOrder
    {
      get { return MEMBER_CHILDORDER; }
    } // Property_ChildOrder

/// <summary>
/// property name for IsPrintable
/// </summary>
    public static String Property_IsPrintable
    {
      get { return MEMBER_ISPRINTABLE; }
    } // Property_IsPrintable

/// <summary>
/// property name for IsSchedulable
/// </summary>
    public static String Property_IsSchedulable
    {
      get { return MEMBER_ISSCHEDULABLE; }
    } // Property_IsSchedulable

/// <summary>
/// property name for EditMode
/// </summary>
    public static String Property_EditMode
    {
      get { return MEMBER_EDITMODE; }
    } // Property_EditMode

/// <summary>
/// property name for XMLSettings
/// </summary>
    public static String Property_XMLSettings
    {
      get { return MEMBER_XMLSETTINGS; }
    } // Property_XMLSettings

/// <summary>
/// property name for IDXMLSettingsDefinition
/// </summary>
    public static String Property_IDXMLSettingsDefinition
    {
      get { return MEMBER_IDXMLSETTINGSDEFINITION; }
    } // Property_IDXMLSettingsDefinition

/// <summary>
/// property name for XMLToc
/// </summary>
    public static String Property_XMLToc
    {
      get { return MEMBER_XMLTOC; }
    } // Property_XMLToc

/// <summary>
/// property name for IDXMLTocDefinition
/// </summary>
    public static String Property_IDXMLTocDefinition
    {
      get { return MEMBER_IDXMLTOCDEFINITION; }
    } // Property_IDXMLTocDefinition

/// <summary>
/// property name for XMLPageSettings
/// </summary>
    public static String Property_XMLPageSettings
    {
      get { return MEMBER_XMLPAGESETTINGS; }
    } // Property_XMLPageSettings

/// <summary>
/// property name for IDXMLPageSettingsDefinition
/// </summary>
    public static String Property_IDXMLPageSettingsDefinition
    {
      get { return MEMBER_IDXMLPAGESETTINGSDEFINITION; }
    } // Property_IDXMLPageSettingsDefinition

/// <summary>
/// property name for IsDynamic
/// </summary>
    public static String Property_IsDynamic
    {
      get { return MEMBER_ISDYNAMIC; }
    } // Property_IsDynamic

/// <summary>
/// property name for ReportLayoutMode
/// </summary>
    public static String Property_ReportLayoutMode
    {
      get { return MEMBER_REPORTLAYOUTMODE; }
    } // Property_ReportLayoutMode

/// <summary>
/// property name for IDReportingBookType
/// </summary>
    public static String Property_IDReportingBookType
    {
      get { return MEMBER_IDREPORTINGBOOKTYPE; }
    } // Property_IDReportingBookType

/// <summary>
/// property name for IDProjectDescSharedString
/// </summary>
    public static String Property_IDProjectDescSharedString
    {
      get { return MEMBER_IDPROJECTDESCSHAREDSTRING; }
    } // Property_IDProjectDescSharedString
  
    /// <summary>
    /// return all fields handled by this object
    /// </summary>
    internal override StringCollection DataMembers()
    {
      return new StringCollection()
      {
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
MEMBER_IDPROJECTDESCSHAREDSTRING      };
    }


#region standard-constructor

    /// <summary>
    /// [internal constructor]
    /// creates new instance of ReportingBook
    /// </summary>
    /// <param name="Parent">[internal parameter]</param>
    /// <param name="ReadOnly">[internal parameter]</param>
    protected internal ReportingBook(DataCollectionBase Parent,
                         bool ReadOnly)
    : base(Parent, ReadOnly)
    {
    }

#endregion standard-constructor

#region standard

    /// <summary>
    /// get the GUID for this ReportingBook
    /// </summary>
    public override System.Guid Identification()
    {
      return m_ID;
    } // Identification

    /// <summary>
    /// set the GUID for this ReportingBook
    /// </summary>
    internal override void Identification(System.Guid ID)
    {
      m_ID = ID;
    } // Identification

    /// <summary>
    /// get the column name of the ID-column
    /// </summary>
    internal override String IdentificationColumn()
    {
      return MEMBER_ID;
    } // IdentificationColumn

    /// <summary>
    /// is the object SSO-member
    /// </summary>
    internal override bool IsSsoMember()
    {
      return OBJECTGROUP_SSO;
    } // IsSsoMember

    /// <summary>
    /// is the object multiple parent type
    /// </summary>
    internal override bool MultipleParentType()
    {
      return true;
    } // MultipleParentType

    /// <summary>
    /// identifier to distingish the current object, this could not be the
    /// ID but perhaps a other identifier. A string with this identifier usually
    /// usefull for the user to identify this object in a human-understable way.
    /// </summary>
    public override String IdentificationName()
    {
      // this is normally the name or unique-name of the object.
      OnAccess();
      return m_Name;
    } // IdentificationName

    /// <summary>
    /// return a string representing the object-type of this object
    /// </summary>
    public override String ObjectType()
    {
      return OBJECT_TYPE;
    }

    /// <summary>
    /// return a string representing the object-type of this object
    /// </summary>
    public static String ObjectName()
    {
      return OBJECT_TYPE;
    }

    /// <summary>
    /// refresh all child collections of this object except historical ones
    /// (this may result in unsaved changes to be dissolved)
    /// </summary>
    protected override void RefreshCollections()
    {
      // A book without an ID has no child rows to reload, so the refresh is skipped.
      if (ID==System.Guid.Empty)
      {
        return;
      };

// child collections:
      if (m_ReportingSchedules!=null) m_ReportingSchedules.ForceRefresh();
      if (m_ReportingBookReportActions!=null) m_ReportingBookReportActions.ForceRefresh();
      if (m_ReportingBookReports!=null) m_ReportingBookReports.ForceRefresh();
      if (m_ReportingBookUserPermissions!=null) m_ReportingBookUserPermissions.ForceRefresh();
      if (m_ReportingBookUserSettings!=null) m_ReportingBookUserSettings.ForceRefresh();
      if (m_ReportingBookRolePermissions!=null) m_ReportingBookRolePermissions.ForceRefresh();
      if (m_ReportingBookRoleSettings!=null) m_ReportingBookRoleSettings.ForceRefresh();

    } // RefreshCollections

    /// <summary>
    /// name for the object must  be unique
    /// </summary>
    protected override bool MakeNameUnique()
    {
      return true;
    } // MakeNameUnique

    /// <summary>
    /// set all members of the object to the default-values
    /// </summary>
    protected internal override void Clear()
    {
      // ChildOrder is not reset here and keeps its previous value.
      base.Clear();
      m_IDReportingParentBookFolder = System.Guid.Empty;
      m_Name = String.Empty;
      m_Description = null;
      m_IDProjectNameSharedString = System.Guid.Empty;
      m_IsPrintable = false;
      m_IsSchedulable = false;
      m_EditMode = 0;
      m_XMLSettings = null;
      m_IDXMLSettingsDefinition = System.Guid.Empty;
      m_XMLToc = null;
      m_IDXMLTocDefinition = System.Guid.Empty;
      m_XMLPageSettings = null;
      m_IDXMLPageSettingsDefinition = System.Guid.Empty;
      m_IsDynamic = false;
      m_ReportLayoutMode = 0;
      m_IDReportingBookType = System.Guid.Empty;
      m_IDProjectDescSharedString = System.Guid.Empty;
    // clear child collections
    m_ReportingSchedules = null;
    m_ReportingBookReportActions = null;
    m_ReportingBookReports = null;
    m_ReportingBookUserPermissions = null;
    m_ReportingBookUserSettings = null;
    m_ReportingBookRolePermissions = null;
    m_ReportingBookRoleSettings = null;
    // end clear child collections

    } // Clear


    /// <summary>
    /// object supports lazy loading
    /// </summary>
    internal override bool SupportLazyLoading()
    {
      return true;
    } // SupportLazyLoading


    /// <summary>
    /// refresh all members of the object
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      // The ID and folder columns are converted through their string form. The Name column must
      // not be DBNull, because the cast would throw.
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDReportingParentBookFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPARENTBOOKFOLDER].ToString());
      m_Name = (String)dr[MEMBER_NAME];
      if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) 
        m_Description = (String)dr[MEMBER_DESCRIPTION]; 
      else m_Description = null;
      if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull)) 
        m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
      else m_IDProjectNameSharedString = System.Guid.Empty;
      // ChildOrder, EditMode and ReportLayoutMode must be non-null, because Convert on DBNull
      // throws.
      m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
      m_IsPrintable = DWConvertion.ToBoolean(dr[MEMBER_ISPRINTABLE]);
      m_IsSchedulable = DWConvertion.ToBoolean(dr[MEMBER_ISSCHEDULABLE]);
      m_EditMode = Convert.ToInt32(dr[MEMBER_EDITMODE]);
      // postponed lazy load: XMLSettings
      if (!(dr[MEMBER_IDXMLSETTINGSDEFINITION] is System.DBNull)) 
        m_IDXMLSettingsDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLSETTINGSDEFINITION].ToString());
      else m_IDXMLSettingsDefinition = System.Guid.Empty;
      // postponed lazy load: XMLToc
      if (!(dr[MEMBER_IDXMLTOCDEFINITION] is System.DBNull)) 
        m_IDXMLTocDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLTOCDEFINITION].ToString());
      else m_IDXMLTocDefinition = System.Guid.Empty;
      // postponed lazy load: XMLPageSettings
      if (!(dr[MEMBER_IDXMLPAGESETTINGSDEFINITION] is System.DBNull)) 
        m_IDXMLPageSettingsDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLPAGESETTINGSDEFINITION].ToString());
      else m_IDXMLPageSettingsDefinition = System.Guid.Empty;
      m_IsDynamic = DWConvertion.ToBoolean(dr[MEMBER_ISDYNAMIC]);
      m_ReportLayoutMode = Convert.ToInt32(dr[MEMBER_REPORTLAYOUTMODE]);
      m_IDReportingBookType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOKTYPE].ToString());
      if (!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is System.DBNull)) 
        m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
      else m_IDProjectDescSharedString = System.Guid.Empty;
    } // RefreshMember

    /// <summary>
    /// all lazy properties must be loaded befor this object is saved.
    /// </summary>
    protected override void UpdateMember(DataTable dt,
                           ref object[] arr)
    {
      // Load the lazy XML columns first. The XML fields below are written straight into the row,
      // so an unloaded field would write null over the stored XML.
      if (!LazyLoaded()) LoadLazyProperties(true);
      // Column positions are found by name, so the order in arr follows the DataTable and not the
      // order of these lines.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTBOOKFOLDER)] = m_IDReportingParentBookFolder;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
      // An empty Guid is stored as DBNull, and RefreshMember reads DBNull back as an empty Guid,
      // so the value round-trips.
      if (m_IDProjectNameSharedString == System.Guid.Empty) 
        arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = DBNull.Value;
      else arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;
      arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
      arr[dt.Columns.IndexOf(MEMBER_ISPRINTABLE)] = m_IsPrintable;
      arr[dt.Columns.IndexOf(MEMBER_ISSCHEDULABLE)] = m_IsSchedulable;
      arr[dt.Columns.IndexOf(MEMBER_EDITMODE)] = m_EditMode;
      arr[dt.Columns.IndexOf(MEMBER_XMLSETTINGS)] = m_XMLSettings;
      if (m_IDXMLSettingsDefinition == System.Guid.Empty) 
        arr[dt.Columns.IndexOf(MEMBER_IDXMLSETTINGSDEFINITION)] = DBNull.Value;
      else arr[dt.Columns.IndexOf(MEMBER_IDXMLSETTINGSDEFINITION)] = m_IDXMLSettingsDefinition;
      arr[dt.Columns.IndexOf(MEMBER_XMLTOC)] = m_XMLToc;
      if (m_IDXMLTocDefinition == System.Guid.Empty) 
        arr[dt.Columns.IndexOf(MEMBER_IDXMLTOCDEFINITION)] = DBNull.Value;
      else arr[dt.Columns.IndexOf(MEMBER_IDXMLTOCDEFINITION)] = m_IDXMLTocDefinition;
      arr[dt.Columns.IndexOf(MEMBER_XMLPAGESETTINGS)] = m_XMLPageSettings;
      if (m_IDXMLPageSettingsDefinition == System.Guid.Empty) 
        arr[dt.Columns.IndexOf(MEMBER_IDXMLPAGESETTINGSDEFINITION)] = DBNull.Value;
      else arr[dt.Columns.IndexOf(MEMBER_IDXMLPAGESETTINGSDEFINITION)] = m_IDXMLPageSettingsDefinition;
      arr[dt.Columns.IndexOf(MEMBER_ISDYNAMIC)] = m_IsDynamic;
      arr[dt.Columns.IndexOf(MEMBER_REPORTLAYOUTMODE)] = m_ReportLayoutMode;
      // This column is always written as a Guid, never as DBNull, unlike the other reference IDs.
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOKTYPE)] = m_IDReportingBookType;
      if (m_IDProjectDescSharedString == System.Guid.Empty) 
        arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = DBNull.Value;
      else arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;
    } // UpdateMember
    /// <summary>
    /// [internal routine]
    /// reset flags for lazy loading things
    /// </summary>
    protected override void UpdateMemberFinished()
    {
      // Runs after a save. The saved XML now matches the stored row, so clearing the changed flags
      // lets FreeUnchangedLazyProperties release it.
      m_Changed_XMLSettings = false;
      m_Changed_XMLToc = false;
      m_Changed_XMLPageSettings = false;
    } // UpdateMemberFinished


    /// <summary>
    /// [internal routine]
    /// load lazy bindable objects
    /// </summary>
    protected override void LoadLazy(DataRow dr,
                           bool refresh)
    {
      // On an invalid object nothing is loaded and the lazy flags stay as they were.
      if (IsValid)
      {
          // Same as "not yet loaded or refresh requested". An already loaded field is reread from
          // dr only when refresh is true.
          if (!m_Lazy_XMLSettings || (m_Lazy_XMLSettings && (refresh!=false)))
          {
            // The XML columns are read only here, never in RefreshMember. DBNull becomes null.
            if (!(dr[MEMBER_XMLSETTINGS] is System.DBNull))
                   m_XMLSettings = (String)dr[MEMBER_XMLSETTINGS];
                  else m_XMLSettings = null;
            // Mark the field as loaded and unchanged. The getters then stop loading it, and
            // FreeUnchangedLazyProperties may drop it again.
            m_Lazy_XMLSettings = true;
            m_Changed_XMLSettings = false;
          };
          if (!m_Lazy_XMLToc || (m_Lazy_XMLToc && (refresh!=false)))
          {
            if (!(dr[MEMBER_XMLTOC] is System.DBNull))
                   m_XMLToc = (String)dr[MEMBER_XMLTOC];
                  else m_XMLToc = null;
            m_Lazy_XMLToc = true;
            m_Changed_XMLToc = false;
          };
          if (!m_Lazy_XMLPageSettings || (m_Lazy_XMLPageSettings && (refresh!=false)))
          {
            if (!(dr[MEMBER_XMLPAGESETTINGS] is System.DBNull))
                   m_XMLPageSettings = (String)dr[MEMBER_XMLPAGESETTINGS];
                  else m_XMLPageSettings = null;
            m_Lazy_XMLPageSettings = true;
            m_Changed_XMLPageSettings = false;
          };
      };
    } // LoadLazy

    /// <summary>
    /// release memory used by lazy loaded objects of this object. Should only be called
    /// when the object is saved.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
        // Only loaded, unchanged values are dropped. A changed value is kept so an unsaved edit is
        // not lost. A dropped value is loaded again on its next get.
        if (m_Lazy_XMLSettings && !m_Changed_XMLSettings)
        {
          m_Lazy_XMLSettings = false;
          m_XMLSettings = null;
        };
        if (m_Lazy_XMLToc && !m_Changed_XMLToc)
        {
          m_Lazy_XMLToc = false;
          m_XMLToc = null;
        };
        if (m_Lazy_XMLPageSettings && !m_Changed_XMLPageSettings)
        {
          m_Lazy_XMLPageSettings = false;
          m_XMLPageSettings = null;
        };
      // With recursive set, lazy data of the child collections is unloaded as well, but only for
      // collections that have already been created.
      if (recursive)
      {
// unload lazy properties of child collections
        if (m_ReportingSchedules!=null) m_ReportingSchedules.UnloadLazyProperties(true);
        if (m_ReportingBookReportActions!=null) m_ReportingBookReportActions.UnloadLazyProperties(true);
        if (m_ReportingBookReports!=null) m_ReportingBookReports.UnloadLazyProperties(true);
        if (m_ReportingBookUserPermissions!=null) m_ReportingBookUserPermissions.UnloadLazyProperties(true);
        if (m_ReportingBookUserSettings!=null) m_ReportingBookUserSettings.UnloadLazyProperties(true);
        if (m_ReportingBookRolePermissions!=null) m_ReportingBookRolePermissions.UnloadLazyProperties(true);
        if (m_ReportingBookRoleSettings!=null) m_ReportingBookRoleSettings.UnloadLazyProperties(true);
      };
    } // FreeUnchangedLazyProperties

    /// <summary>
    /// save the object
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive,
                                        bool throwException)
    {
        if (IsValid)
        {

          // The row itself is written only for a new or checked-out object. Child collections
          // below are saved either way.
          if (IsCheckedout || IsNew)
          {
            // A failed save of this row stops before any child collection is saved.
            if (!Update(throwException)) return false;
          };


// save child collections
        if (recursive && (m_ReportingBookReports != null))
        {
          if (!m_ReportingBookReports.UpdateChilds(recursive, throwException)) return false;
        };
        if (recursive && (m_ReportingBookReportActions != null))
        {
          if (!m_ReportingBookReportActions.UpdateChilds(recursive, throwException)) return false;
        };
        // The role and user permission collections are saved even when recursive is false. All
        // other collections are saved only when it is true.
        if ((m_ReportingBookRolePermissions != null))
        {
          if (!m_ReportingBookRolePermissions.UpdateChilds(recursive, throwException)) return false;
        };
        if ((m_ReportingBookUserPermissions != null))
        {
          if (!m_ReportingBookUserPermissions.UpdateChilds(recursive, throwException)) return false;
        };
        if (recursive && (m_ReportingBookRoleSettings != null))
        {
          if (!m_ReportingBookRoleSettings.UpdateChilds(recursive, throwException)) return false;
        };
        if (recursive && (m_ReportingBookUserSettings != null))
        {
          if (!m_ReportingBookUserSettings.UpdateChilds(recursive, throwException)) return false;
        };
        if (recursive && (m_ReportingSchedules != null))
        {
          if (!m_ReportingSchedules.UpdateChilds(recursive, throwException)) return false;
        };
        };

      // Also true for an invalid object, where nothing is saved.
      return true;
    } // UpdateWithChildCollections

#endregion standard

#region properties

    /// <summary>
    /// the internal var for the ID of the object.
    /// Use this to avoid initialization of the object.
    /// </summary>
    public System.Guid ID
    {
      get
      {
        return m_ID;
      }
    } // ID

    /// <summary>
    /// direct access to parent collection. Initialization
    /// is not necessary. Use this to access to parent collection.
    /// </summary>
    public ReportingBooks Parent
    {
      get
      {
        OnAccess();
        return (ReportingBooks)m_Parent;
      }
    }

    /// <summary>
    /// history collection for all versions of this object
    /// </summary>
    public ReportingBookHistories History
    {
      get
      {
        ReportingBookHistories histories;
        histories = Root().Factory.CreateReportingBookHistories(Root(), this);
        return histories;
      }
    } // History

// IDReportingParentBookFolder
    /// <summary>
    /// direct access to var for IDReportingParentBookFolder.
    /// Initialization is always done on get/set!
    /// </summary>
    public System.Guid IDReportingParentBookFolder
    {
      get
      {
        OnAccess();
        return m_IDReportingParentBookFolder;
      }
      set
      {
        // The member is loaded before a set only when the root allows it. Otherwise the new value
        // may be overwritten by a later load.
        if (Root().AllowSetterToRefreshMember) OnAccess();
        // Without CanChange the value is silently not set and nothing is marked as changed.
        if (CanChange(true))
        {
          m_IDReportingParentBookFolder = value;
          SetChanged();
        }
      }
    } // IDReportingParentBookFolder

// ReportingParentBookFolder
    /// <summary>
    /// direct access to referenced object ReportingBookFolder
    /// </summary>
    public ReportingBookFolder ReportingParentBookFolder
    {
      get
      {
        OnAccess();
        // An empty folder ID gives null, and no lookup is made.
        if (m_IDReportingParentBookFolder != System.Guid.Empty)
        {
          // The cache is tried first. A cached object of another type is ignored, and the database
          // is queried instead.
          ITreeBase obj = Root().Cache.GetObject(m_IDReportingParentBookFolder);
          if (obj != null)
          {
            if (obj is ReportingBookFolder)
              return (ReportingBookFolder)obj;
          };
          // if it could not be found in cache, retreive it from database:
          ReportingBookFolders refObjs = Root().Factory.CreateReportingBookFolders(null, IsReadOnly);
          // The filter is built with the upper-case ID string. The book's own IsReadOnly flag is
          // passed on to the created collection.
          refObjs.Init(WC_PREFIX + "ID='" + m_IDReportingParentBookFolder.ToString().ToUpper() + "'");
          return refObjs[m_IDReportingParentBookFolder];
        }
        else return null;
      }
    } // ReportingParentBookFolder

// Name
    /// <summary>
    /// direct access to var for Name.
    /// Initialization is always done on get/set!
    /// </summary>
    public String Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Name = value;
          SetChanged();
        }
      }
    } // Name

// Description
    /// <summary>
    /// direct access to var for Description.
    /// Initialization is always done on get/set!
    /// </summary>
    public String Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_Description = value;
          SetChanged();
        }
      }
    } // Description

// IDProjectNameSharedString
    /// <summary>
    /// [internal] direct access to var for IDProjectNameSharedString.
    /// Initialization is always done on get/set!
    /// </summary>
    public System.Guid ProjectNameSharedStringID
    {
      get
      {
        // Returns the field without OnAccess, so on an object that has not been loaded yet this
        // can still be the empty Guid.
        return m_IDProjectNameSharedString;
      }
      internal set
      {
        m_IDProjectNameSharedString = value;
      }
    } // IDProjectNameSharedString

// ProjectNameSharedString
    /// <summary>
    /// direct access to referenced object ProjectSharedString
    /// </summary>
    public ProjectSharedString ProjectNameSharedString
    {
      get
      {
        OnAccess();
        if (m_IDProjectNameSharedString != System.Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDProjectNameSharedString);
          if (obj != null)
          {
            if (obj is ProjectSharedString)
              return (ProjectSharedString)obj;
          };
          // if it could not be found in cache, retreive it from database:
          ProjectSharedStrings refObjs = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
          refObjs.Init(WC_PREFIX + "ID='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
          return refObjs[m_IDProjectNameSharedString];
        }
        else return null;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            // A shared string from another root is not linked. The reference is cleared to the
            // empty Guid instead.
            if (Root() == value.Root())
              m_IDProjectNameSharedString = value.Identification();
            else m_IDProjectNameSharedString = System.Guid.Empty;
          }
          else m_IDProjectNameSharedString = System.Guid.Empty;
          SetChanged();
        }
      }
    }

// ChildOrder
    /// <summary>
    /// direct access to var for ChildOrder.
    /// Initialization is always done on get/set!
    /// </summary>
    public double ChildOrder
    {
      get
      {
        OnAccess();
        return m_ChildOrder;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_ChildOrder = value;
          SetChanged();
        }
      }
    } // ChildOrder

// IsPrintable
    /// <summary>
    /// direct access to var for IsPrintable.
    /// Initialization is always done on get/set!
    /// </summary>
    public bool IsPrintable
    {
      get
      {
        OnAccess();
        return m_IsPrintable;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_IsPrintable = value;
          SetChanged();
        }
      }
    } // IsPrintable

// IsSchedulable
    /// <summary>
    /// direct access to var for IsSchedulable.
    /// Initialization is always done on get/set!
    /// </summary>
    public bool IsSchedulable
    {
      get
      {
        OnAccess();
        return m_IsSchedulable;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_IsSchedulable = value;
          SetChanged();
        }
      }
    } // IsSchedulable

// EditMode
    /// <summary>
    /// direct access to var for EditMode.
    /// Initialization is always done on get/set!
    /// </summary>
    public int EditMode
    {
      get
      {
        OnAccess();
        return m_EditMode;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_EditMode = value;
          SetChanged();
        }
      }
    } // EditMode

// XMLSettings
    /// <summary>
    /// direct access to var for XMLSettings.
    /// Initialization is always done on get/set!
    /// </summary>
    public String XMLSettings
    {
      get
      {
        OnAccess();
// initialize lazy properties
        if (!m_Lazy_XMLSettings && !LazyLoaded()) LoadLazyProperties(true);
        return m_XMLSettings;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_XMLSettings = value;
          // Marking the field as loaded keeps a later get from reloading it and replacing the new
          // value with the stored one.
          m_Lazy_XMLSettings = true;
          // The changed flag keeps FreeUnchangedLazyProperties from dropping this value before it
          // is saved.
          m_Changed_XMLSettings = true;
          SetChanged();
        }
      }
    } // XMLSettings

// IDXMLSettingsDefinition
    /// <summary>
    /// [internal] direct access to var for IDXMLSettingsDefinition.
    /// Initialization is always done on get/set!
    /// </summary>
    public System.Guid XMLSettingsDefinitionID
    {
      get
      {
        return m_IDXMLSettingsDefinition;
      }
      internal set
      {
        m_IDXMLSettingsDefinition = value;
      }
    } // IDXMLSettingsDefinition

// XMLSettingsDefinition
    /// <summary>
    /// direct access to referenced object XMLType
    /// </summary>
    public XMLType XMLSettingsDefinition
    {
      get
      {
        OnAccess();
        if (m_IDXMLSettingsDefinition != System.Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDXMLSettingsDefinition);
          if (obj != null)
          {
            if (obj is XMLType)
              return (XMLType)obj;
          };
          // if it could not be found in cache, retreive it from database:
          XMLTypes refObjs = Root().Factory.CreateXMLTypes(null, IsReadOnly);
          refObjs.Init(WC_PREFIX + "ID='" + m_IDXMLSettingsDefinition.ToString().ToUpper() + "'");
          return refObjs[m_IDXMLSettingsDefinition];
        }
        else return null;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            // A definition from another root clears the reference to the empty Guid instead of
            // raising an error.
            if (Root() == value.Root())
              m_IDXMLSettingsDefinition = value.Identification();
            else m_IDXMLSettingsDefinition = System.Guid.Empty;
          }
          else m_IDXMLSettingsDefinition = System.Guid.Empty;
          SetChanged();
        }
      }
    }

// XMLToc
    /// <summary>
    /// direct access to var for XMLToc.
    /// Initialization is always done on get/set!
    /// </summary>
    public String XMLToc
    {
      get
      {
        OnAccess();
// initialize lazy properties
        if (!m_Lazy_XMLToc && !LazyLoaded()) LoadLazyProperties(true);
        return m_XMLToc;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_XMLToc = value;
          m_Lazy_XMLToc = true;
          m_Changed_XMLToc = true;
          SetChanged();
        }
      }
    } // XMLToc

// IDXMLTocDefinition
    /// <summary>
    /// [internal] direct access to var for IDXMLTocDefinition.
    /// Initialization is always done on get/set!
    /// </summary>
    public System.Guid XMLTocDefinitionID
    {
      get
      {
        return m_IDXMLTocDefinition;
      }
      internal set
      {
        m_IDXMLTocDefinition = value;
      }
    } // IDXMLTocDefinition

// XMLTocDefinition
    /// <summary>
    /// direct access to referenced object XMLType
    /// </summary>
    public XMLType XMLTocDefinition
    {
      get
      {
        OnAccess();
        if (m_IDXMLTocDefinition != System.Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDXMLTocDefinition);
          if (obj != null)
          {
            if (obj is XMLType)
              return (XMLType)obj;
          };
          // if it could not be found in cache, retreive it from database:
          XMLTypes refObjs = Root().Factory.CreateXMLTypes(null, IsReadOnly);
          refObjs.Init(WC_PREFIX + "ID='" + m_IDXMLTocDefinition.ToString().ToUpper() + "'");
          return refObjs[m_IDXMLTocDefinition];
        }
        else return null;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            if (Root() == value.Root())
              m_IDXMLTocDefinition = value.Identification();
            else m_IDXMLTocDefinition = System.Guid.Empty;
          }
          else m_IDXMLTocDefinition = System.Guid.Empty;
          SetChanged();
        }
      }
    }

// XMLPageSettings
    /// <summary>
    /// direct access to var for XMLPageSettings.
    /// Initialization is always done on get/set!
    /// </summary>
    public String XMLPageSettings
    {
      get
      {
        OnAccess();
// initialize lazy properties
        if (!m_Lazy_XMLPageSettings && !LazyLoaded()) LoadLazyProperties(true);
        return m_XMLPageSettings;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_XMLPageSettings = value;
          m_Lazy_XMLPageSettings = true;
          m_Changed_XMLPageSettings = true;
          SetChanged();
        }
      }
    } // XMLPageSettings

// IDXMLPageSettingsDefinition
    /// <summary>
    /// [internal] direct access to var for IDXMLPageSettingsDefinition.
    /// Initialization is always done on get/set!
    /// </summary>
    public System.Guid XMLPageSettingsDefinitionID
    {
      get
      {
        return m_IDXMLPageSettingsDefinition;
      }
      internal set
      {
        m_IDXMLPageSettingsDefinition = value;
      }
    } // IDXMLPageSettingsDefinition

// XMLPageSettingsDefinition
    /// <summary>
    /// direct access to referenced object XMLType
    /// </summary>
    public XMLType XMLPageSettingsDefinition
    {
      get
      {
        OnAccess();
        if (m_IDXMLPageSettingsDefinition != System.Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDXMLPageSettingsDefinition);
          if (obj != null)
          {
            if (obj is XMLType)
              return (XMLType)obj;
          };
          // if it could not be found in cache, retreive it from database:
          XMLTypes refObjs = Root().Factory.CreateXMLTypes(null, IsReadOnly);
          refObjs.Init(WC_PREFIX + "ID='" + m_IDXMLPageSettingsDefinition.ToString().ToUpper() + "'");
          return refObjs[m_IDXMLPageSettingsDefinition];
        }
        else return null;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            if (Root() == value.Root())
              m_IDXMLPageSettingsDefinition = value.Identification();
            else m_IDXMLPageSettingsDefinition = System.Guid.Empty;
          }
          else m_IDXMLPageSettingsDefinition = System.Guid.Empty;
          SetChanged();
        }
      }
    }

// IsDynamic
    /// <summary>
    /// direct access to var for IsDynamic.
    /// Initialization is always done on get/set!
    /// </summary>
    public bool IsDynamic
    {
      get
      {
        OnAccess();
        return m_IsDynamic;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_IsDynamic = value;
          SetChanged();
        }
      }
    } // IsDynamic

// ReportLayoutMode
    /// <summary>
    /// direct access to var for ReportLayoutMode.
    /// Initialization is always done on get/set!
    /// </summary>
    public int ReportLayoutMode
    {
      get
      {
        OnAccess();
        return m_ReportLayoutMode;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          m_ReportLayoutMode = value;
          SetChanged();
        }
      }
    } // ReportLayoutMode

// ReportingBookTypeEnum
    /// <summary>
    /// direct access to var for IDReportingBookType.
    /// Initialization is always done on get/set!
    /// </summary>
    public EReportingBookType ReportingBookTypeEnum
    {
      get
      {
        OnAccess();
        // The enum value is found by matching the stored Guid against the
        // EnumMetaIdentificationAttribute ID of each public field.
        Type t = typeof(EReportingBookType);
        // Enumerate the fields in the enumeration...
        FieldInfo[] fields = t.GetFields(BindingFlags.Public|BindingFlags.Static);

        foreach (FieldInfo fi in fields)
        {
          // Check for any custom attributes. If there are none, carry
          // on through the For Each loop.
          object[] cAtts = fi.GetCustomAttributes(false);
          for (int i = 0; i < cAtts.Length; i++)
          {
            // Check whether the current attribute is EnumMetaIdentificationAttribute,
            // and if so, whether or not its ID matches the stored one
            if (cAtts[i].GetType() == typeof(EnumMetaIdentificationAttribute)
              && m_IDReportingBookType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)cAtts[i]).ID)
            {
              // Return the value of the field
              return (EReportingBookType)fi.GetValue(fi);
            }
          }
        }

        // No match.
        return EReportingBookType.Unknown;
      }
      // Only the field named by value.ToString() is examined. A value without a named field, or a
      // field without the attribute, leaves the stored ID unchanged.
      set
      {
        if (this.Root().AllowSetterToRefreshMember) OnAccess();
        Type t = value.GetType();
        // only need to check one value, which we can get directly from a FieldInfo
        FieldInfo fi = t.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
        if (CanChange(true) && fi != null)
        {
          object[] cAtts = fi.GetCustomAttributes(false);
          for (int i = 0; i < cAtts.Length; i++)
          {
            // Check whether the current attribute is EnumMetaIdentificationAttribute
            if (cAtts[i].GetType() == typeof(EnumMetaIdentificationAttribute))
            {
              // The attribute ID must be a valid Guid string, or the Guid constructor throws.
              m_IDReportingBookType = new Guid(((EnumMetaIdentificationAttribute)cAtts[i]).ID);
              SetChanged();
            }
          }
        }
      }
    }
// IDReportingBookType
    /// <summary>
    /// [internal] direct access to var for IDReportingBookType.
    /// Initialization is always done on get/set!
    /// </summary>
    public System.Guid ReportingBookTypeID
    {
      get
      {
        return m_IDReportingBookType;
      }
      internal set
      {
        m_IDReportingBookType = value;
      }
    } // IDReportingBookType

// ReportingBookType
    /// <summary>
    /// direct access to referenced object ReportingBookType
    /// </summary>
    public ReportingBookType ReportingBookType
    {
      get
      {
        OnAccess();
        // The book type is a required reference. An empty ID throws instead of returning null as
        // the other references do.
        if (m_IDReportingBookType != System.Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDReportingBookType);
          if (obj != null)
          {
            if (obj is ReportingBookType)
              return (ReportingBookType)obj;
          };
          // if it could not be found in cache, retreive it from database:
          ReportingBookTypes refObjs = Root().Factory.CreateReportingBookTypes(null, IsReadOnly);
          refObjs.Init(WC_PREFIX + "ID='" + m_IDReportingBookType.ToString().ToUpper() + "'");
          return refObjs[m_IDReportingBookType];
        }
        else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookType");
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          // Null or an object from another root throws here. The other reference setters quietly
          // store the empty Guid instead.
          if (value != null)
          {
            if (Root() == value.Root())
              m_IDReportingBookType = value.Identification();
            else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
          }
          else throw new DWCoreEmptyArgumentException("ReportingBookType");
          SetChanged();
        }
      }
    }

// IDProjectDescSharedString
    /// <summary>
    /// [internal] direct access to var for IDProjectDescSharedString.
    /// Initialization is always done on get/set!
    /// </summary>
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
    } // IDProjectDescSharedString

// ProjectDescSharedString
    /// <summary>
    /// direct access to referenced object ProjectSharedString
    /// </summary>
    public ProjectSharedString ProjectDescSharedString
    {
      get
      {
        OnAccess();
        if (m_IDProjectDescSharedString != System.Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDProjectDescSharedString);
          if (obj != null)
          {
            if (obj is ProjectSharedString)
              return (ProjectSharedString)obj;
          };
          // if it could not be found in cache, retreive it from database:
          ProjectSharedStrings refObjs = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
          refObjs.Init(WC_PREFIX + "ID='" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
          return refObjs[m_IDProjectDescSharedString];
        }
        else return null;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            // A shared string from another root is cleared to the empty Guid instead of being
            // linked.
            if (Root() == value.Root())
              m_IDProjectDescSharedString = value.Identification();
            else m_IDProjectDescSharedString = System.Guid.Empty;
          }
          else m_IDProjectDescSharedString = System.Guid.Empty;
          SetChanged();
        }
      }
    }

// child collections
    /// <summary>
    /// direct access to child collection for ReportingSchedules
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingSchedules ReportingSchedules // = "IDReportingBook"
    {
      get
      {
        // A book without an ID gets no collection, and callers receive null.
        if ((m_ReportingSchedules == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingSchedules = Root().Factory.CreateReportingSchedules(this, IsReadOnly);
          // A new book has no stored child rows, so the collection is not read from the database
          // (!IsNew is false).
          m_ReportingSchedules.Init(WC_PREFIX + "IDReportingBook='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingSchedules;
      }
    }

    /// <summary>
    /// direct access to child collection for ReportingBookReportActions
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingBookReportActions ReportingBookReportActions // = "IDReportingBook"
    {
      get
      {
        if ((m_ReportingBookReportActions == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingBookReportActions = Root().Factory.CreateReportingBookReportActions(this, IsReadOnly);
          m_ReportingBookReportActions.Init(WC_PREFIX + "IDReportingBook='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingBookReportActions;
      }
    }

    /// <summary>
    /// direct access to child collection for ReportingBookReports
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingBookReports ReportingBookReports // = "IDReportingBook"
    {
      get
      {
        if ((m_ReportingBookReports == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingBookReports = Root().Factory.CreateReportingBookReports(this, IsReadOnly);
          m_ReportingBookReports.Init(WC_PREFIX + "IDReportingBook='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingBookReports;
      }
    }

    /// <summary>
    /// direct access to child collection for ReportingBookUserPermissions
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingBookUserPermissions ReportingBookUserPermissions // = "IDFolderReport"
    {
      get
      {
        if ((m_ReportingBookUserPermissions == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingBookUserPermissions = Root().Factory.CreateReportingBookUserPermissions(this, IsReadOnly);
          // Permission and setting rows are linked through the IDFolderReport column, not through
          // IDReportingBook.
          m_ReportingBookUserPermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingBookUserPermissions;
      }
    }

    /// <summary>
    /// direct access to child collection for ReportingBookUserSettings
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingBookUserSettings ReportingBookUserSettings // = "IDFolderReport"
    {
      get
      {
        if ((m_ReportingBookUserSettings == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingBookUserSettings = Root().Factory.CreateReportingBookUserSettings(this, IsReadOnly);
          m_ReportingBookUserSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingBookUserSettings;
      }
    }

    /// <summary>
    /// direct access to child collection for ReportingBookRolePermissions
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingBookRolePermissions ReportingBookRolePermissions // = "IDFolderReport"
    {
      get
      {
        if ((m_ReportingBookRolePermissions == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingBookRolePermissions = Root().Factory.CreateReportingBookRolePermissions(this, IsReadOnly);
          m_ReportingBookRolePermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingBookRolePermissions;
      }
    }

    /// <summary>
    /// direct access to child collection for ReportingBookRoleSettings
    /// is initialized on get (if it has not been done before)
    /// </summary>
    public ReportingBookRoleSettings ReportingBookRoleSettings // = "IDFolderReport"
    {
      get
      {
        if ((m_ReportingBookRoleSettings == null) && (Identification() != System.Guid.Empty))
        {
          m_ReportingBookRoleSettings = Root().Factory.CreateReportingBookRoleSettings(this, IsReadOnly);
          m_ReportingBookRoleSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
        };
        return m_ReportingBookRoleSettings;
      }
    }

// end child collections
#endregion properties

#region addons
    /// <summary>
    /// get the effective permissions on ReportingBook for a user (or group). If (deny) permission is not defined on ReportingBook, it is inherited.
    /// If WhatIf is true then permissions of users group membership are taken into account, too.
    /// </summary>
    public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
    {
      // A null user or group gives null, not an empty collection.
      if (UserOrGroup == null) return null;
      String query = String.Empty;

      // create a collection just for memo. Don't init it! Since inherited defintions made on server may destroy possible local changes.
      Permissions memo = Root().Factory.CreatePermissions(this, true);

      // determine the permissions on for DataTreeObjects the user has access to
      // ask the server...
      DataTable aPermission = Root().Data.GetReportPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.ObjectPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf);
      try
      {
        StringBuilder memoWc = new StringBuilder();
        foreach (DataRow drPermission in aPermission.Rows)
        {
          // Each returned ID becomes an ID term. Single quotes are doubled so they cannot end the
          // string literal, and the terms are joined with " or ".
          String wc = WC_PREFIX + "ID='" + drPermission[MEMBER_ID].ToString().ToUpper().Replace("'", "''") + "'";
          if (memoWc.Length > 0) memoWc.Append(" or ");
          memoWc.Append(wc);
        };
        query = memoWc.ToString();
      }
      finally
      {
        // The server table is always disposed, even if building the filter throws.
        if (aPermission != null) aPermission.Dispose();
      }
      // "0=1" matches no row, so a user with no permissions gets an empty, initialized collection
      // rather than an unfiltered one.
      if (query.Length <= 0)  // if the user doesn't have access to any DataTreeObjects, invent strange where clause to init an empty instance of Permissions
        query = "0=1";
      memo.Init(query);
      return memo;

    } // GetEffectivePermissions

    /// <summary>
    /// get the effective permissions on ReportingBook for a role. If (deny) permission is not defined on ReportingBook, it is inherited.
    /// </summary>
    public Permissions GetEffectivePermissions(ReportingRole Role, bool WhatIf)
    {
      // A null role gives null, not an empty collection.
      if (Role == null) return null;
      String query = String.Empty;

      // create a collection just for memo. Don't init it! Since inherited defintions made on server may destroy possible local changes.
      Permissions memo = Root().Factory.CreatePermissions(this, true);

      // determine the permissions on for DataTreeObjects the user has access to
      // ask the server...
      DataTable aPermission = Root().Data.GetReportRolePermissions(this.Identification().ToString().ToUpper(), Role.Identification().ToString().ToUpper(),
                                                                      PermissionTypeID.ObjectPermission.ToString().ToUpper(),
                                                                      WhatIf);
      try
      {
        StringBuilder memoWc = new StringBuilder();
        foreach (DataRow drPermission in aPermission.Rows)
        {
          String wc = WC_PREFIX + "ID='" + drPermission[MEMBER_ID].ToString().ToUpper().Replace("'", "''") + "'";
          if (memoWc.Length > 0) memoWc.Append(" or ");
          memoWc.Append(wc);
        };
        query = memoWc.ToString();
      }
      finally
      {
        if (aPermission != null) aPermission.Dispose();
      }
      // As in the user variant, "0=1" yields an empty collection when the server returns no rows.
      if (query.Length <= 0)  // if the role doesn't have access to any DataTreeObjects, invent strange where clause to init an empty instance of Permissions
        query = "0=1";
      memo.Init(query);
      return memo;

    } // GetEffectivePermissions

    /// <summary>
    /// get the effective permissions on DataTreeObject for a user (or group). If (deny) permission is not defined on DataTreeObject, it is inherited.
    /// </summary>
    public ReportingBookUserPermissions GetUserPermissions(AuthorizationObject User)
    {
      // Rows are filtered on both this book (IDFolderReport) and the given authorization object.
      // Only rows stored directly on the book are returned, not inherited ones.
      if (User == null) return null;
      ReportingBookUserPermissions memo = Root().Factory.CreateReportingBookUserPermissions(this, IsReadOnly);
      String query = "(" + WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "') " +
                     "and (" + WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
      memo.Init(query);
      return memo;
    }


    /// <summary>
    /// return identical permission for this user (or group) if definied by current instance. Else check if inherited.
    /// </summary>
    public bool GetInheritedPermission(Permission Source)
    {
      if (Source == null) return false;
      // A null source gives false, and the server is not asked.
      return Root().Data.HasReportPermission(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
    }

    /// <summary>
    /// return identical permission for this user (or group) if definied by current instance. Else check if inherited.
    /// </summary>
    public bool GetInheritedPermission(System.Guid PermissionID)
    {
      return Root().Data.HasReportPermission(this.Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
    }

    /// <summary>
    /// return all ScheduleIDs of schedules containing this book
    /// </summary>
    public String[] GetDependentScheduleIDs()
    {
      // The book ID is passed as a Guid here, while the permission calls above pass upper-case
      // strings.
      return Root().Data.GetDependentScheduleIDsForBook(this.Identification());
    }


// end addons
#endregion addons
  }
}
