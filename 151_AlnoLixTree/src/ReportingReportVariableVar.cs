/*
 * Represents one stored value of a reporting variable. The row holds its own ID, the ID of the
 * owning ReportingReportVariable, an optional role-or-authorization ID and a Content string.
 * RefreshMember fills only the ID columns from a DataRow. Content is loaded on demand through
 * LoadLazy, can be dropped again by FreeUnchangedLazyProperties while unedited, and is forced into
 * memory by UpdateMember before a row is written. The AuthorizationObject, ReportingRole and
 * ProjectRole properties all share the single role-or-authorization field, and each resolves it
 * through the root cache first and a database query second.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  public class ReportingReportVariableVar : DataObjectBase
  {
    #region properties

    internal const string CLASSNAME = "ReportingReportVariableVar";
    internal const string OBJECT_TYPE = "ReportingReportVariableVar";
    internal const bool OBJECTGROUP_SSO = false;



    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDREPORTINGREPORTVARIABLE = "IDReportingReportVariable";
    internal const string MEMBER_IDROLEORAUTHORIZATION = "IDRoleOrAuthorization";
    internal const string MEMBER_CONTENT = "Content";
    private Guid m_ID;
    private Guid m_IDReportingReportVariable;
    /// <summary>
    /// Guid.Empty here means the value is bound to no role or authorization; it is stored in the
    /// database as DBNull and read back as Guid.Empty.
    /// </summary>
    private Guid m_IDRoleOrAuthorization;
    private string m_Content;
    /// <summary>
    /// True once m_Content holds either the loaded column or a value given to the setter; false
    /// means Content must still be fetched before it can be read.
    /// </summary>
    private bool m_Lazy_Content;
    /// <summary>
    /// Set only by the Content setter and cleared after a write or a reload; while it is true,
    /// FreeUnchangedLazyProperties keeps the edited text in memory.
    /// </summary>
    private bool m_Changed_Content = false;

    public static string Property_ID { get { return MEMBER_ID; } }
    public static string Property_IDReportingReportVariable { get { return MEMBER_IDREPORTINGREPORTVARIABLE; } }
    public static string Property_IDRoleOrAuthorization { get { return MEMBER_IDROLEORAUTHORIZATION; } }
    public static string Property_Content { get { return MEMBER_CONTENT; } }

    internal override StringCollection DataMembers()
    {
      // Content is listed with the other columns even though RefreshMember never reads it; it
      // arrives separately through LoadLazy.
      return new StringCollection() {MEMBER_ID,
        MEMBER_IDREPORTINGREPORTVARIABLE,
        MEMBER_IDROLEORAUTHORIZATION,
        MEMBER_CONTENT,
        
      };
    }

    #endregion

    #region constructors
    protected internal ReportingReportVariableVar(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
    #endregion

    #region methods
    /// <summary>
    /// Returns the Object GUID
    /// </summary>
    public override Guid Identification()
    {
      return this.m_ID;
    }

    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    internal override String IdentificationColumn()
    {
      return MEMBER_ID;
    }
    internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
    internal override bool MultipleParentType() { return true; }

    /// <summary>
    /// This method is not implemented by ReportingReportVariableVar
    /// </summary>
    public override string IdentificationName()
    {
      return String.Empty;
    }
    #endregion

    #region IDataObject_Members
    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }
    public static string ObjectName()
    {
      return OBJECT_TYPE;
    }
    protected override void RefreshCollections()
    {
    }
    protected override bool MakeNameUnique()
    {
      return false;
    }
    protected internal override void Clear()
    {
      // Only the member fields are reset here, and m_ID is left untouched; clearing both lazy
      // flags means the next Content read queries the database again.
      base.Clear();
      m_IDReportingReportVariable = Guid.Empty;
      m_IDRoleOrAuthorization = Guid.Empty;
      m_Content = null;
      m_Lazy_Content = false;
      m_Changed_Content = false;
    }
    internal override bool SupportLazyLoading() { return true; }
    internal override void RefreshMember(DataRow dr)
    {
      // Only the three ID columns are read here. A DBNull role column maps back to Guid.Empty, so
      // the UpdateMember mapping round-trips.
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDReportingReportVariable = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORTVARIABLE].ToString());
      if (!(dr[MEMBER_IDROLEORAUTHORIZATION] is System.DBNull))
        m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr[MEMBER_IDROLEORAUTHORIZATION].ToString());
      else
        m_IDRoleOrAuthorization = Guid.Empty;
    }
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // Loading first makes m_Content hold the stored or edited text rather than the null left by
      // Clear or FreeUnchangedLazyProperties, which would otherwise be written into the Content
      // column.
      if (!LazyLoaded())
      {
        LoadLazyProperties(true);
      }
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORTVARIABLE)] = m_IDReportingReportVariable;
      if (m_IDRoleOrAuthorization == Guid.Empty)
      {
        arr[dt.Columns.IndexOf(MEMBER_IDROLEORAUTHORIZATION)] = DBNull.Value;
      }
      else
      {
        arr[dt.Columns.IndexOf(MEMBER_IDROLEORAUTHORIZATION)] = m_IDRoleOrAuthorization;
      }
      arr[dt.Columns.IndexOf(MEMBER_CONTENT)] = m_Content;
    }
    protected override void UpdateMemberFinished()
    {
      // After a successful write, the content counts as unchanged again and may be freed by
      // FreeUnchangedLazyProperties.
      m_Changed_Content = false;
    }
    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      if (IsValid)
      {
        // This condition reduces to "not loaded yet, or refresh requested". With m_Lazy_Content
        // true and refresh false, the step is skipped, so a value set through the Content setter
        // is not overwritten by the row.
        if (!m_Lazy_Content || (m_Lazy_Content && refresh != false))
        {
          if (!(dr[MEMBER_CONTENT] is System.DBNull))
            m_Content = (string)dr[MEMBER_CONTENT];
          else
            m_Content = null;
          m_Lazy_Content = true;
          m_Changed_Content = false;
        }
      }
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      // Only content that was loaded and not edited is dropped; a pending edit survives until it
      // has been written.
      if (m_Lazy_Content && !m_Changed_Content)
      {
        m_Lazy_Content = false;
        m_Content = null;
      }
    }

    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        // Only objects that are checked out or new are written; any other valid or invalid object
        // returns true without touching the database, and no child collections are walked.
        if (IsCheckedout || IsNew)
        {
          if (!Update(throwException))
            return false;
        }
      }
      return true;
    }
    #endregion

    #region properties

    public Guid ID { get { return m_ID; } }
    public ReportingReportVariableVars Parent { get { OnAccess(); return (ReportingReportVariableVars)m_Parent; } }

    //SubClasses properties

    public ReportingReportVariableVarHistories History
    {
      get
      {
        // Each read asks the factory for a new history collection, so the result is not cached on
        // this object.
        ReportingReportVariableVarHistories history = Root().Factory.CreateReportingReportVariableVarHistories(Root(), this);
        return history;
      }
    }


    //Refered Objects

    /// <summary>
    /// Returns the ID of the attribute referenced in a reportingreportvariablevar object
    /// </summary>
    public Guid ReportingReportVariableID { get { return m_IDReportingReportVariable; } internal set { m_IDReportingReportVariable = value; } }
    /// <summary>
    /// Returns the reportingreportvariable object referenced by a reportingreportvariablevar object
    /// </summary>
    public ReportingReportVariable ReportingReportVariable
    {
      get
      {
        // Lookup order is the root cache first, then a query by the upper-case GUID; an empty ID
        // throws EmptyMemberPropertyException instead of returning null.
        if (m_IDReportingReportVariable != Guid.Empty)
        {
          // Cache first
          ITreeBase itbelement = Root().Cache.GetObject(m_IDReportingReportVariable);
          if (itbelement is ReportingReportVariable)
          {
            return (ReportingReportVariable)itbelement;
          }
          // Else, query
          ReportingReportVariables obj = Root().Factory.CreateReportingReportVariables(null, IsReadOnly);
          obj.Init(WC_PREFIX + "ID='" + m_IDReportingReportVariable.ToString().ToUpper() + "'");
          return obj[m_IDReportingReportVariable];
        }
        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReportVariable");
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (CanChange(true))
        {
          if (value != null)
          {
            // A null value or a value from a different root throws, and SetChanged runs only after
            // an accepted assignment.
            if (this.Root() == value.Root())
            {
              m_IDReportingReportVariable = value.Identification();
            }
            else
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
          }
          else
            throw new DWCoreEmptyArgumentException("ReportingReportVariable");
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Returns or sets the string of a reportingreportvariablevar object
    /// </summary>
    public string Content
    {
      get
      {
        OnAccess();
        // The first read of Content triggers LoadLazyProperties unless the lazy members are
        // already loaded as a whole.
        if (!m_Lazy_Content)
        {
          if (!LazyLoaded())
            LoadLazyProperties(true);
        }
        return m_Content;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
        {
          OnAccess();	
        }
        if (CanChange(true))
        {
          
          // Setting both flags makes UpdateMember write this value and keeps
          // FreeUnchangedLazyProperties from discarding it before the write.
          m_Content = value;
          m_Lazy_Content = true;
          m_Changed_Content = true;
          
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Returns true if the value applies to every user and every role
    /// </summary>
    public bool IsDefault
    {
      get
      {
        return m_IDRoleOrAuthorization == Guid.Empty;
      }
    }

    /// <summary>
    /// Returns or sets the authorizationobject of a reportingreportvariablevar object
    /// </summary>
    public AuthorizationObject AuthorizationObject
    {
      get
      {
        // Unlike ReportingReportVariable, this returns null both for an empty ID and when the
        // query finds no matching row (Count is 0).
        if (m_IDRoleOrAuthorization != Guid.Empty)
        {
          // Cache first
          ITreeBase itbelement = Root().Cache.GetObject(m_IDRoleOrAuthorization);
          if (itbelement is AuthorizationObject)
          {
            return (AuthorizationObject)itbelement;
          }
          // Else, query
          AuthorizationObjects obj = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
          obj.Init(WC_PREFIX + "ID='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
          if (obj.Count > 0)
            return obj[m_IDRoleOrAuthorization];
        }
        return null;
      }
      set
      {
        // A null value or one from another root clears the link to Guid.Empty, which makes
        // IsDefault true, instead of throwing.
        if (CanChange(true))
        {
          if (value != null)
          {
            if (this.Root() == value.Root())
            {
              m_IDRoleOrAuthorization = value.Identification();
            }
            else
              m_IDRoleOrAuthorization = Guid.Empty;
          }
          else
            m_IDRoleOrAuthorization = Guid.Empty;
        }
      }
    }

    /// <summary>
    /// Returns or sets the role of a reportingreportvariablevar object
    /// </summary>
    public ReportingRole ReportingRole
    {
      get
      {
        // ReportingRole, AuthorizationObject and ProjectRole read the same field, so assigning any
        // one of them replaces the link seen by the other two. A getter whose type matches no row
        // for the ID returns null.
        if (m_IDRoleOrAuthorization != Guid.Empty)
        {
          ITreeBase itbelement = Root().Cache.GetObject(m_IDRoleOrAuthorization);
          if (itbelement is ReportingRole)
          {
            return (ReportingRole)itbelement;
          }
          // Else, query
          ReportingRoles obj = Root().Factory.CreateReportingRoles(null, IsReadOnly);
          obj.Init(WC_PREFIX + "ID='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
          if (obj.Count > 0)
            return obj[m_IDRoleOrAuthorization];
        }
        return null;
      }
      set
      {
        if (CanChange(true))
        {
          if (value != null)
          {
            if (this.Root() == value.Root())
            {
              m_IDRoleOrAuthorization = value.Identification();
            }
            else
              m_IDRoleOrAuthorization = Guid.Empty;
          }
          else
            m_IDRoleOrAuthorization = Guid.Empty;
        }
      }
    }

    /// <summary>
    /// Returns or sets the projectrole of a reportingreportvariablevar object
    /// </summary>
    public ProjectRole ProjectRole
    {
      get
      {
        if (m_IDRoleOrAuthorization != Guid.Empty)
        {
          // Cache first
          ITreeBase itbelement = Root().Cache.GetObject(m_IDRoleOrAuthorization);
          if (itbelement is ProjectRole)
          {
            return (ProjectRole)itbelement;
          }
          // Else, query
          ProjectRoles obj = Root().Factory.CreateProjectRoles(null, IsReadOnly);
          obj.Init(WC_PREFIX + "ID='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
          if (obj.Count > 0)
            return obj[m_IDRoleOrAuthorization];
        }
        return null;
      }
      set
      {
        // The setter follows the same rules as AuthorizationObject: null or a foreign-root value
        // clears the link to Guid.Empty.
        if (CanChange(true))
        {
          if (value != null)
          {
            if (this.Root() == value.Root())
            {
              m_IDRoleOrAuthorization = value.Identification();
            }
            else
              m_IDRoleOrAuthorization = Guid.Empty;
          }
          else
            m_IDRoleOrAuthorization = Guid.Empty;
        }
      }
    }
    #endregion

    #region methods

    /// <summary>
    /// Sets the content and writes it directly to the database without checking the object out
    /// </summary>
    public bool SetContentWithoutCheckout(string content)
    {
      // Null input is stored as an empty string. m_Content changes in memory even for a new object
      // or a failed query, while the lazy and changed flags are not touched.
      bool bReturn = false;
      string sContent = string.Empty;
      if (content != null)
        sContent = content;
      m_Content = sContent;
      if (!IsNew)
      {
        // Single quotes are doubled to fit inside the SQL string literal; for example, the content
        // it's becomes 'it''s' in the statement.
        string sQuery = String.Format("UPDATE coRepVarVal SET Content='{0}' WHERE IDRepVarVal='{1}'", m_Content.Replace("'", "''"), m_ID.ToString().ToUpper());
        try
        {
          ((IDWCoreSQL)Root().Data).ExecuteNonQuery(sQuery);
          bReturn = true;
        }
        catch (Exception e)
        {
          String s = e.Message;
        }
      }
      // The result is true only when the object is not new and the UPDATE ran without an
      // exception; new objects never reach the database here and return false.
      return bReturn;
    }
    #endregion 

  }
}
