/*
 * Represents one permission entry that links a reporting book to a role and a permission, stored
 * as three Guids plus its own ID. RefreshMember reads all four columns from a DataRow and
 * UpdateMember writes them back by column index. There is no lazy member, so LoadLazy,
 * FreeUnchangedLazyProperties and UpdateMemberFinished do nothing. Each reference property
 * resolves its Guid through the root's cache or a one-row collection query, and each setter checks
 * CanChange(true) before storing the new Guid and calling SetChanged.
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
  public partial class ReportingBookRolePermission : DataObjectBase
  {
  
    #region Object methods
    
    internal const string CLASSNAME = "ReportingBookRolePermission";
    /// <summary>
    /// ObjectType and ObjectName return OBJECT_TYPE, whose value differs from CLASSNAME, so code
    /// that matches on the object type string sees "ReportingObjectRolePermission".
    /// </summary>
    internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
    internal const bool OBJECTGROUP_SSO = false;
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
    internal const string MEMBER_IDMODELROLE = "IDModelRole";
    internal const string MEMBER_IDPERMISSION = "IDPermission";
    
    #region Public Properties
    
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }
    public static string Property_IDFolderReport
    {
      get { return MEMBER_IDFOLDERREPORT; }
    }
    public static string Property_IDModelRole
    {
      get { return MEMBER_IDMODELROLE; }
    }
    public static string Property_IDPermission
    {
      get { return MEMBER_IDPERMISSION; }
    }
    
    #endregion Public properties
    
    /// <summary>
    /// The column names are IDFolderReport, IDModelRole and IDPermission; the public properties
    /// below expose them as ReportingBook, ReportingRole and Permission.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      return new StringCollection() {MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDMODELROLE, MEMBER_IDPERMISSION};
    }
    
    #region Constructors
    
    protected internal ReportingBookRolePermission(DataCollectionBase<ReportingBookRolePermission> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
      // do not do initialization of members here!
    }
    
    #endregion Constructors

    #region Identification-methods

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
    public override string IdentificationName()
    {
      return "";
    }

    public override String ObjectType(){ return OBJECT_TYPE; }
    public static String ObjectName(){ return OBJECT_TYPE; }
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
    /// Resets the three reference Guids but not m_ID, so the identity survives a Clear.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();

      m_IDFolderReport = Guid.Empty;
      m_IDModelRole = Guid.Empty;
      m_IDPermission = Guid.Empty;
    }

    /// <summary>
    /// There is no lazy loading: every column is read at once in RefreshMember.
    /// </summary>
    internal override bool SupportLazyLoading()
    {
      return false;
    }

    /// <summary>
    /// None of the columns is checked for DBNull; each is converted through ToString and
    /// DWConvertion.ToGuid.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      this.m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
      this.m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
      this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
    }

    /// <summary>
    /// dt must contain all four columns, since dt.Columns.IndexOf returns -1 for a missing one and
    /// the array write then throws IndexOutOfRangeException. Empty Guids are written as Guid.Empty,
    /// not as DBNull.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = this.m_IDFolderReport;
      arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = this.m_IDModelRole;
      arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
    }

    protected override void UpdateMemberFinished()
    {
    }
    
    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      // Do nothing
      if (!IsValid) { ; }
    }
    
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
    }
    
    /// <summary>
    /// Saves only this object, and only when it is valid and either checked out or new. Returns
    /// false only when Update returns false.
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
    #region IDFolderReport

    private Guid m_IDFolderReport;
    #endregion IDFolderReport
    #region IDModelRole

    private Guid m_IDModelRole;
    #endregion IDModelRole
    #region IDPermission

    private Guid m_IDPermission;
    #endregion IDPermission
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
    /// Created from m_ID on first read and reused afterwards.
    /// </summary>
    public ObjectId Oid
    {
      get 
      { 
        return _id ?? (_id = new ObjectId(m_ID));
      }
    }
    
    /// <summary>
    /// A new history collection is requested from the factory on every read.
    /// </summary>
    public ReportingBookRolePermissionHistories History
    {
      get
      {
        ReportingBookRolePermissionHistories objColl = this.Root().Factory.CreateReportingBookRolePermissionHistories(this.Root(), this);
        return objColl;
      }
    }

    #endregion ID

    #region ReportingBook

    /// <summary>
    /// Reads and writes the field behind the IDFolderReport column, so ReportingBookID and
    /// ReportingBook refer to the same Guid that UpdateMember stores as IDFolderReport. The
    /// internal setter skips CanChange and SetChanged.
    /// </summary>
    public Guid ReportingBookID
    {
      get
      { 
          return m_IDFolderReport;
      }
      internal set
      {
          m_IDFolderReport = value;
      }
    }

    /// <summary>
    /// Returns a cached ReportingBook with this Guid if there is one. Otherwise it initialises a
    /// parentless ReportingBooks collection filtered by ID and indexes it by the Guid. An empty
    /// Guid throws EmptyMemberPropertyException.
    /// </summary>
    public ReportingBook ReportingBook
    {
      get 
      {
        if(m_IDFolderReport != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDFolderReport);
          if (obj is ReportingBook) return (ReportingBook) obj;
          ReportingBooks coll = Root().Factory.CreateReportingBooks(null, IsReadOnly);
          // The filter is WC_PREFIX followed by ID='...', with the Guid in upper case.
          coll.Init(WC_PREFIX + @"ID='" + m_IDFolderReport.ToString().ToUpper() + @"'");
          return coll[m_IDFolderReport];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBook");
      }
      // With AllowSetterToRefreshMember set, OnAccess runs first. When CanChange(true) is false
      // nothing changes. Null throws DWCoreEmptyArgumentException and a value from a different
      // root throws InconsistentMemberPropertyException, so SetChanged is reached only after a
      // successful assignment.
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
              m_IDFolderReport = value.Identification();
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
          SetChanged();
        }
      }
    }
    #endregion ReportingBook
    #region ReportingRole

    /// <summary>
    /// Backed by m_IDModelRole, the IDModelRole column.
    /// </summary>
    public Guid ReportingRoleID
    {
      get
      { 
          return m_IDModelRole;
      }
      internal set
      {
          m_IDModelRole = value;
      }
    }

    /// <summary>
    /// Same cache-then-query lookup and same setter checks as ReportingBook, using ReportingRoles.
    /// </summary>
    public ReportingRole ReportingRole
    {
      get 
      {
        if(m_IDModelRole != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDModelRole);
          if (obj is ReportingRole) return (ReportingRole) obj;
          ReportingRoles coll = Root().Factory.CreateReportingRoles(null, IsReadOnly);
          coll.Init(WC_PREFIX + @"ID='" + m_IDModelRole.ToString().ToUpper() + @"'");
          return coll[m_IDModelRole];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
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
              m_IDModelRole = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new DWCoreEmptyArgumentException("ReportingRole");
          }
          SetChanged();
        }
      }
    }
    #endregion ReportingRole
    #region Permission

    /// <summary>
    /// Backed by m_IDPermission, the IDPermission column.
    /// </summary>
    public Guid PermissionID
    {
      get
      { 
          return m_IDPermission;
      }
      internal set
      {
          m_IDPermission = value;
      }
    }

    /// <summary>
    /// Same lookup and setter rules as ReportingBook, using the Permissions collection; an empty
    /// Guid throws rather than returning null.
    /// </summary>
    public Permission Permission
    {
      get 
      {
        if(m_IDPermission != Guid.Empty)
        {
          ITreeBase obj = Root().Cache.GetObject(m_IDPermission);
          if (obj is Permission) return (Permission) obj;
          Permissions coll = Root().Factory.CreatePermissions(null, IsReadOnly);
          coll.Init(WC_PREFIX + @"ID='" + m_IDPermission.ToString().ToUpper() + @"'");
          return coll[m_IDPermission];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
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
              m_IDPermission = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new DWCoreEmptyArgumentException("Permission");
          }
          SetChanged();
        }
      }
    }
    #endregion Permission
    #endregion Public Properties

  }
}
