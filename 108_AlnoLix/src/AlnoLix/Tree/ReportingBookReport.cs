/*
 * Represents one row that places a report in a reporting book, with its position, type, child flag
 * and an XML selection text. RefreshMember copies a DataRow into the private fields and
 * UpdateMember writes them back into an object array by column index; both use the MEMBER_
 * constants as column names. XMLSelection is held lazily: LoadLazy fills it from a row,
 * FreeUnchangedLazyProperties drops it when unedited, and UpdateMemberFinished clears its changed
 * flag after a save. Reference properties store only a Guid and resolve it on read through the
 * root's cache or a one-row collection query; their setters check CanChange(true) and then call
 * SetChanged.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.Common;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using AlnoLix.DataProvider;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  public partial class ReportingBookReport : DataObjectBase
  {
  
    #region Object methods
    
    /// <summary>
    /// The MEMBER_ strings are the DataRow and DataTable column names read by RefreshMember and
    /// LoadLazy and written by UpdateMember, so renaming one changes which column is used.
    /// </summary>
    internal const string CLASSNAME = "ReportingBookReport";
    internal const string OBJECT_TYPE = "ReportingBookReport";
    internal const bool OBJECTGROUP_SSO = false;
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDREPORTINGBOOK = "IDReportingBook";
    internal const string MEMBER_IDREPORTINGREPORT = "IDReportingReport";
    internal const string MEMBER_POSITION = "Position";
    internal const string MEMBER_IDREPORTINGBOOKREPORTTYPE = "IDReportingBookReportType";
    internal const string MEMBER_XMLSELECTION = "XMLSelection";
    internal const string MEMBER_IDXMLSELECTION = "IDXMLSelection";
    internal const string MEMBER_ISCHILD = "IsChild";
    
    #region Public Properties
    
    /// <summary>
    /// The Property_ accessors expose the same column names publicly; for example,
    /// Property_Position returns "Position".
    /// </summary>
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }
    public static string Property_IDReportingBook
    {
      get { return MEMBER_IDREPORTINGBOOK; }
    }
    public static string Property_IDReportingReport
    {
      get { return MEMBER_IDREPORTINGREPORT; }
    }
    public static string Property_Position
    {
      get { return MEMBER_POSITION; }
    }
    public static string Property_IDReportingBookReportType
    {
      get { return MEMBER_IDREPORTINGBOOKREPORTTYPE; }
    }
    public static string Property_XMLSelection
    {
      get { return MEMBER_XMLSELECTION; }
    }
    public static string Property_IDXMLSelection
    {
      get { return MEMBER_IDXMLSELECTION; }
    }
    public static string Property_IsChild
    {
      get { return MEMBER_ISCHILD; }
    }
    
    #endregion Public properties
    
    /// <summary>
    /// Returns a new StringCollection on each call, listing the eight column names in the order of
    /// the constants above.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      return new StringCollection() {MEMBER_ID, MEMBER_IDREPORTINGBOOK, MEMBER_IDREPORTINGREPORT, MEMBER_POSITION, MEMBER_IDREPORTINGBOOKREPORTTYPE, MEMBER_XMLSELECTION, MEMBER_IDXMLSELECTION, MEMBER_ISCHILD};
    }
    
    #region Constructors
    
    protected internal ReportingBookReport(DataCollectionBase<ReportingBookReport> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
      // do not do initialization of members here!
    }
    
    #endregion Constructors

    #region Identification-methods

    /// <summary>
    /// Identity is the m_ID Guid. The internal overload replaces it without touching the cached
    /// Oid.
    /// </summary>
    public override Guid Identification()
    {
      return m_ID;
    }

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
      return OBJECTGROUP_SSO;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }
    /// <summary>
    /// The object has no name, so the identification name is the empty string, and MakeNameUnique
    /// below reports false without doing anything.
    /// </summary>
    public override string IdentificationName()
    {
      return "";
    }

    public override String ObjectType(){ return "ReportingBookReport"; }
    public static String ObjectName(){ return "ReportingBookReport"; }
    #endregion Identification-methods

    protected override void RefreshCollections()
    {
    }

    protected override bool MakeNameUnique()
    {
      // Do nothing
      return false;
    }

    /// <summary>
    /// After base.Clear, resets every data field to its default but leaves m_ID, so
    /// Identification() still returns the same Guid.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();

      m_IDReportingBook = Guid.Empty;
      m_IDReportingReport = Guid.Empty;
      m_Position = 0;
      m_IDReportingBookReportType = Guid.Empty;
      m_XMLSelection = null;
      m_IDXMLSelection = Guid.Empty;
      m_IsChild = false;
    }

    internal override bool SupportLazyLoading()
    {
      return true;
    }

    /// <summary>
    /// ID columns are read through ToString and DWConvertion.ToGuid, and only IDXMLSelection is
    /// checked for DBNull. XMLSelection is not read here but in LoadLazy.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      this.m_IDReportingBook = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOK].ToString());
      this.m_IDReportingReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
      // Convert.ToInt32 throws InvalidCastException on DBNull, so Position must be set in every
      // row.
      this.m_Position = Convert.ToInt32(dr[MEMBER_POSITION]);
      this.m_IDReportingBookReportType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGBOOKREPORTTYPE].ToString());
      // A DBNull IDXMLSelection becomes Guid.Empty. UpdateMember writes Guid.Empty back as DBNull,
      // so a missing XML type survives a read and write unchanged.
      if (!(dr[MEMBER_IDXMLSELECTION] is DBNull))
        m_IDXMLSelection = DWConvertion.ToGuid(dr[MEMBER_IDXMLSELECTION].ToString());
      else
        m_IDXMLSelection = Guid.Empty;
      this.m_IsChild = DWConvertion.ToBoolean(dr[MEMBER_ISCHILD]);
    }

    /// <summary>
    /// Fills arr at the positions that dt.Columns.IndexOf gives for each column name. IndexOf
    /// returns -1 for a missing column, so dt must contain all eight columns or the assignment
    /// throws IndexOutOfRangeException.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // When LazyLoaded() is false, LoadLazyProperties(true) is asked to fill the lazy member
      // first, so that an XMLSelection released by FreeUnchangedLazyProperties is present before
      // it is copied into the row.
      if (!LazyLoaded()) LoadLazyProperties(true);
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOK)] = this.m_IDReportingBook;
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = this.m_IDReportingReport;
      arr[dt.Columns.IndexOf(MEMBER_POSITION)] = this.m_Position;
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGBOOKREPORTTYPE)] = this.m_IDReportingBookReportType;
      arr[dt.Columns.IndexOf(MEMBER_XMLSELECTION)] = this.m_XMLSelection;
      if (m_IDXMLSelection == Guid.Empty)
        arr[dt.Columns.IndexOf(MEMBER_IDXMLSELECTION)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_IDXMLSELECTION)] = this.m_IDXMLSelection;
      arr[dt.Columns.IndexOf(MEMBER_ISCHILD)] = this.m_IsChild;
    }

    /// <summary>
    /// Runs after the row has been written. Clearing the changed flag lets
    /// FreeUnchangedLazyProperties release the saved XMLSelection later.
    /// </summary>
    protected override void UpdateMemberFinished()
    {
        // Lazy loaded member must be set back to changed = false
        m_Changed_XMLSelection = false;
    }
    
    /// <summary>
    /// Nothing is read while IsValid is false, so the lazy flag stays as it was.
    /// </summary>
    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      // Lazy init members from DataRow
      if (IsValid)
      {
        // The condition reduces to !m_Lazy_XMLSelection || refresh: load when the value has never
        // been loaded, or reload when refresh is true. With m_Lazy_XMLSelection true and refresh
        // false, a value already held, including an unsaved edit, is kept.
        if (!m_Lazy_XMLSelection || (m_Lazy_XMLSelection && refresh != false))
        {
          if (!(dr[MEMBER_XMLSELECTION] is System.DBNull))
            this.m_XMLSelection = (string)dr[MEMBER_XMLSELECTION];
          else
            this.m_XMLSelection = null;
          m_Lazy_XMLSelection = true;
          m_Changed_XMLSelection = false;
        }
      }
    }
    
    /// <summary>
    /// Releases XMLSelection only when it is loaded and unedited; an edited value stays in memory,
    /// so the change is not lost before it is saved. After release m_Lazy_XMLSelection is false, so
    /// the XMLSelection getter may load it again, depending on LazyLoaded().
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (m_Lazy_XMLSelection && !m_Changed_XMLSelection)
      {
        // free the member property
        m_Lazy_XMLSelection = false;
        m_XMLSelection = null;
      }
    }
    
    /// <summary>
    /// Saves only this object: Update runs when the object is valid and either checked out or new.
    /// Returns false only when Update returns false; in every other case, including when nothing
    /// needed saving, it returns true.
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
      }
      return true;
    }
    #endregion Object methods

    #region Private Members

    #region ID

    private ObjectId _id = null;
    
    private Guid m_ID;
    #endregion ID
    #region IDReportingBook

    private Guid m_IDReportingBook;
    #endregion IDReportingBook
    #region IDReportingReport

    private Guid m_IDReportingReport;
    #endregion IDReportingReport
    #region Position

    private int m_Position;
    #endregion Position
    #region IDReportingBookReportType

    private Guid m_IDReportingBookReportType;
    #endregion IDReportingBookReportType
    #region XMLSelection

    /// <summary>
    /// Hold the Lazy initialized value for XMLSelection
    /// </summary>
    private string m_XMLSelection;
    /// <summary>
    /// Designate if the corresponding property has been initialized to let Lazy Loading mechanisms works properly
    /// </summary>        
    private bool m_Lazy_XMLSelection = false;
    /// <summary>
    /// Flag value indicated if the value of XMLSelection Has been changed
    /// </summary>    
    private bool m_Changed_XMLSelection =  false;
    #endregion XMLSelection
    #region IDXMLSelection

    private Guid m_IDXMLSelection;
    #endregion IDXMLSelection
    #region IsChild

    private bool m_IsChild;
    #endregion IsChild
    #endregion Private Members

    #region Public Properties

    #region ID

    public Guid ID
    {
      get
      { 
          return m_ID;
      }
    }

    /// <summary>
    /// Built once from m_ID on first read and reused afterwards. A later change of m_ID through
    /// Identification(Guid) does not alter the ObjectId already held in _id.
    /// </summary>
    public ObjectId Oid
    {
      get 
      { 
        return _id ?? (_id = new ObjectId(m_ID));
      }
    }
    
    /// <summary>
    /// Each read asks the factory for a new history collection for this object; nothing is cached
    /// here.
    /// </summary>
    public ReportingBookReportHistories History
    {
      get
      {
        ReportingBookReportHistories objColl = this.Root().Factory.CreateReportingBookReportHistories(this.Root(), this);
        return objColl;
      }
    }
    #endregion ID
    #region ReportingBook

    /// <summary>
    /// The raw ID getters return the stored Guid without calling OnAccess, unlike Position and
    /// IsChild. The internal setters assign the Guid without calling CanChange or SetChanged.
    /// </summary>
    public Guid ReportingBookID
    {
      get
      { 
          return m_IDReportingBook;
      }
      internal set
      {
          m_IDReportingBook = value;
      }
    }

    /// <summary>
    /// The parent ReportingBook
    /// </summary>
    public ReportingBook ReportingBook
    {
      // Resolution order: an object of the right type found in Root().Cache under this Guid is
      // returned directly. Otherwise a parentless ReportingBooks collection is initialised with a
      // filter on this ID and indexed by the same Guid. An empty Guid throws
      // EmptyMemberPropertyException instead of returning null.
      get 
      {
        if(m_IDReportingBook != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDReportingBook);
          if (obj is ReportingBook) return (ReportingBook) obj;
          ReportingBooks coll = Root().Factory.CreateReportingBooks(null, IsReadOnly);
          // The Guid is written in upper case inside single quotes after WC_PREFIX, the same form
          // that the other reference getters use.
          coll.Init(WC_PREFIX + @"ID='" + m_IDReportingBook.ToString().ToUpper() + @"'");
          return coll[m_IDReportingBook];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBook");
      }
      // When AllowSetterToRefreshMember is set, OnAccess runs before the change. If
      // CanChange(true) returns false, the value is left as is. Null throws
      // DWCoreEmptyArgumentException and an object from another root throws
      // InconsistentMemberPropertyException, both before the field changes.
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          if(value!=null)
          {
            if(Root()==value.Root())
            {
              m_IDReportingBook = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new DWCoreEmptyArgumentException("ReportingBook");
          }
          // Reached only after the Guid was assigned, since both failure branches throw.
          SetChanged();
        }
      }
    }
    #endregion ReportingBook
    #region ReportingReport

    public Guid ReportingReportID
    {
      get
      { 
          return m_IDReportingReport;
      }
      internal set
      {
          m_IDReportingReport = value;
      }
    }

    /// <summary>
    /// Same lookup and setter rules as ReportingBook, applied to the ReportingReport referenced by
    /// m_IDReportingReport.
    /// </summary>
    public ReportingReport ReportingReport
    {
      get 
      {
        if(m_IDReportingReport != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDReportingReport);
          if (obj is ReportingReport) return (ReportingReport) obj;
          ReportingReports coll = Root().Factory.CreateReportingReports(null, IsReadOnly);
          coll.Init(WC_PREFIX + @"ID='" + m_IDReportingReport.ToString().ToUpper() + @"'");
          return coll[m_IDReportingReport];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          if(value!=null)
          {
            if(Root()==value.Root())
            {
              m_IDReportingReport = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new DWCoreEmptyArgumentException("ReportingReport");
          }
          SetChanged();
        }
      }
    }
    #endregion ReportingReport
    #region Position

    /// <summary>
    /// The getter calls OnAccess before returning the stored value. The setter follows the same
    /// AllowSetterToRefreshMember, CanChange and SetChanged steps as the reference setters, with no
    /// range check on the number.
    /// </summary>
    public int Position
    {
      get { OnAccess(); return m_Position; }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          m_Position = value;
          SetChanged();
        }
      }
    }
    #endregion Position
    #region ReportingBookReportType

    /// <summary>
    /// Maps the stored type Guid to an enum value by scanning the public static fields of
    /// EReportingBookReportType for an EnumMetaIdentificationAttribute whose ID equals the Guid's
    /// upper-case string. If no field matches, Unknown is returned.
    /// </summary>
    public EReportingBookReportType ReportingBookReportTypeEnum
    {
      get
      {
        OnAccess();
        Type enumType = typeof(EReportingBookReportType);
        foreach (System.Reflection.FieldInfo field in enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
        {
          object[] attributes = field.GetCustomAttributes(false);
          foreach (object attribute in attributes)
          {
            if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute))
            {
              // The string comparison is case-sensitive, so an attribute ID matches only when it
              // is written in the same upper-case, hyphenated form that Guid.ToString().ToUpper()
              // produces.
              if (m_IDReportingBookReportType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attribute).ID)
              {
                // For a static field, FieldInfo.GetValue ignores its argument, so passing the
                // field itself simply reads the enum constant.
                return (EReportingBookReportType)field.GetValue(field);
              }
            }
          }
        }
        return EReportingBookReportType.Unknown;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();

        Type enumType = value.GetType();
        // A value that is not a named enum member, such as an integer cast, gives no field, and
        // the stored Guid stays unchanged.
        System.Reflection.FieldInfo field = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        if (field != null)
        {
          object[] attributes = field.GetCustomAttributes(false);
          foreach (object attribute in attributes)
          {
            if (attribute.GetType() == typeof(EnumMetaIdentificationAttribute))
            {
              // new Guid throws FormatException if the attribute ID is not a valid Guid string. On
              // success the type ID is replaced and SetChanged runs.
              m_IDReportingBookReportType = new Guid(((EnumMetaIdentificationAttribute)attribute).ID);

              SetChanged();
            }
          }
        }
      }
    }
    public Guid ReportingBookReportTypeID
    {
      get
      { 
          return m_IDReportingBookReportType;
      }
      internal set
      {
          m_IDReportingBookReportType = value;
      }
    }

    /// <summary>
    /// Resolves the type object through the cache and a one-row query, as ReportingBook does; the
    /// enum property above turns the same Guid into a value without that lookup.
    /// </summary>
    public ReportingBookReportType ReportingBookReportType
    {
      get 
      {
        if(m_IDReportingBookReportType != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDReportingBookReportType);
          if (obj is ReportingBookReportType) return (ReportingBookReportType) obj;
          ReportingBookReportTypes coll = Root().Factory.CreateReportingBookReportTypes(null, IsReadOnly);
          coll.Init(WC_PREFIX + @"ID='" + m_IDReportingBookReportType.ToString().ToUpper() + @"'");
          return coll[m_IDReportingBookReportType];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookReportType");
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          if(value!=null)
          {
            if(Root()==value.Root())
            {
              m_IDReportingBookReportType = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new DWCoreEmptyArgumentException("ReportingBookReportType");
          }
          SetChanged();
        }
      }
    }
    #endregion ReportingBookReportType
    #region XMLSelection

    public string XMLSelection
    {
      get 
      {
        OnAccess(); 
        // Loads through LoadLazyProperties only when neither this member nor the object as a whole
        // reports as loaded.
        if (!m_Lazy_XMLSelection && !LazyLoaded()) LoadLazyProperties(true);
        return m_XMLSelection;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          m_XMLSelection = value;
          // Marking the value as loaded and changed keeps LoadLazy from overwriting it with the
          // stored row unless refresh is requested. It also keeps FreeUnchangedLazyProperties from
          // dropping it before the save.
          m_Lazy_XMLSelection = true;
          m_Changed_XMLSelection = true;

          SetChanged();
        }
      }
    }
    #endregion XMLSelection
    #region XMLType

    public Guid XMLTypeID
    {
      get
      { 
          return m_IDXMLSelection;
      }
      internal set
      {
          m_IDXMLSelection = value;
      }
    }

    /// <summary>
    /// Weak referensierte Parent Col.
    /// </summary>
    public XMLType XMLType
    {
      // Unlike the other reference getters, an empty Guid returns null here instead of throwing.
      // This matches IDXMLSelection being the one ID column that RefreshMember allows to be
      // DBNull.
      get 
      {
        if(m_IDXMLSelection != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDXMLSelection);
          if (obj is XMLType) return (XMLType) obj;
          XMLTypes coll = Root().Factory.CreateXMLTypes(null, IsReadOnly);
          coll.Init(WC_PREFIX + @"ID='" + m_IDXMLSelection.ToString().ToUpper() + @"'");
          return coll[m_IDXMLSelection];
        }
        else
          return null;
      }
      // Null, or an object from another root, clears the reference to Guid.Empty instead of
      // throwing. SetChanged runs in every case where CanChange(true) allows the change.
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          if(value!=null)
          {
            if(Root()==value.Root())
            {
              m_IDXMLSelection = value.Identification();
            }
            else
            {
              m_IDXMLSelection = Guid.Empty;
            }
          }
          else
          {
            m_IDXMLSelection = Guid.Empty;
          }
          SetChanged();
        }
      }
    }
    #endregion XMLType
    #region IsChild

    /// <summary>
    /// Uses the same OnAccess, CanChange and SetChanged steps as Position.
    /// </summary>
    public bool IsChild
    {
      get { OnAccess(); return m_IsChild; }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          this.OnAccess();
        if (CanChange(true))
        {
          m_IsChild = value;
          SetChanged();
        }
      }
    }
    #endregion IsChild
    #endregion Public Properties

  }
}
