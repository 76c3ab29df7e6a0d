using System;
using System.Collections.Generic;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
/// <summary>
/// <p>Object of the type <b>ProjectAlias</b>.</p>
/// <p>Represents the table 'ProjectAlias'</p>
/// <p>Columns:</p>
/// <table class="gridClass" cellpadding="3" border="1">
///  <tr class="gridClassHeader">
///   <td>ID</td>
///   <td>DataType</td>
///   <td>Type</td>
///   <td>Length</td>
///   <td>Precision</td>
///   <td>Null</td>
///   <td>Default</td>
///   <td>PrimaryKey</td>
///   <td>ForeignKey</td>
///   <td>Lookup Table</td>
///   <td>Lookup ID Column</td>
///   <td>Lookup Text Column(s)</td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>ID</td>
///   <td>Guid</td>
///   <td>uniqueidentifier</td>
///   <td></td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>True</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRowAlternate">
///   <td>IDProject</td>
///   <td>Guid</td>
///   <td>uniqueidentifier</td>
///   <td></td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>IDProjectDataSource</td>
///   <td>Guid</td>
///   <td>uniqueidentifier</td>
///   <td></td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRowAlternate">
///   <td>Name</td>
///   <td>String</td>
///   <td>nvarchar</td>
///   <td>100</td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>Description</td>
///   <td>String</td>
///   <td>nvarchar</td>
///   <td>100</td>
///   <td></td>
///   <td>True</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRowAlternate">
///   <td>DatabaseName</td>
///   <td>String</td>
///   <td>nvarchar</td>
///   <td>100</td>
///   <td></td>
///   <td>True</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>OldName</td>
///   <td>String</td>
///   <td>nvarchar</td>
///   <td>100</td>
///   <td></td>
///   <td>True</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
/// </table>
/// </summary>

//	*************************************************************
//	*** This code is generated! Please do not change it!      ***
//	*** Change the '.xmt' files only and (re)generate the code ***
//	*** on this behalf!                                        ***
//	***                                                        ***
//	*** Generated from table : 'ProjectAlias'     ***
//	***     at : 06.06.2012 13:20:17		       ***
//	*************************************************************

// ProjectAlias: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
public class ProjectAlias : DataObjectBase
{
	internal const String CLASSNAME = "ProjectAlias";
	internal const String OBJECT_TYPE = "ProjectAlias";
	internal const bool OBJECTGROUP_SSO = false;

	internal const String MEMBER_ID = "ID";
	internal const String MEMBER_IDPROJECT = "IDProject";
	internal const String MEMBER_IDPROJECTDATASOURCE = "IDProjectDataSource";
	internal const String MEMBER_NAME = "Name";
	internal const String MEMBER_DESCRIPTION = "Description";
	internal const String MEMBER_DATABASENAME = "DatabaseName";
	internal const String MEMBER_OLDNAME = "OldName";

	#region Public Propert Name Strings
	/// <summary>
	/// <p>Database column name : 'ID'</p>
	/// </summary>
	public static String Property_ID { get { return MEMBER_ID; } }
	/// <summary>
	/// <p>Database column name : 'IDProject'</p>
	/// </summary>
	public static String Property_IDProject { get { return MEMBER_IDPROJECT; } }
	/// <summary>
	/// <p>Database column name : 'IDProjectDataSource'</p>
	/// </summary>
	public static String Property_IDProjectDataSource { get { return MEMBER_IDPROJECTDATASOURCE; } }
	/// <summary>
	/// <p>Database column name : 'Name'</p>
	/// </summary>
	public static String Property_Name { get { return MEMBER_NAME; } }
	/// <summary>
	/// <p>Database column name : 'Description'</p>
	/// </summary>
	public static String Property_Description { get { return MEMBER_DESCRIPTION; } }
	/// <summary>
	/// <p>Database column name : 'DatabaseName'</p>
	/// </summary>
	public static String Property_DatabaseName { get { return MEMBER_DATABASENAME; } }
	/// <summary>
	/// <p>Database column name : 'OldName'</p>
	/// </summary>
	public static String Property_OldName { get { return MEMBER_OLDNAME; } }
	#endregion

	#region Member declaration
	private ZalneZa.Common.ObjectId _id;
	private Guid m_ID;
	private Guid m_IDProject;
	private Guid m_IDProjectDataSource;
	private String m_Name = "";
	private String m_Description;
	private String m_DatabaseName;
	private String m_OldName;

	private ProjectCubeAttributes m_ProjectCubeAttributes;
	private ProjectDimensionAttributes m_ProjectDimensionAttributes;
	private ProjectCalculations m_ProjectCalculations;
	#endregion

  #region Framework internal routines

  /// <summary>
	/// <p>Returns all the member names that make up the row content.</p>
	/// </summary>
	/// <returns>Containing member names</returns>
	internal override System.Collections.Specialized.StringCollection DataMembers()
	{
		// The order matches the column order of the table.
		System.Collections.Specialized.StringCollection strCol = new System.Collections.Specialized.StringCollection();
    strCol.Add(MEMBER_ID);
    strCol.Add(MEMBER_IDPROJECT);
    strCol.Add(MEMBER_IDPROJECTDATASOURCE);
    strCol.Add(MEMBER_NAME);
    strCol.Add(MEMBER_DESCRIPTION);
    strCol.Add(MEMBER_DATABASENAME);
    strCol.Add(MEMBER_OLDNAME);
		return strCol;
	}

	protected internal ProjectAlias(DataCollectionBase<ProjectAlias> Parent, bool ReadOnly) : base(Parent, ReadOnly)
	{
	}
  /// <summary>
  /// <p>This member will return the current value for the primary key.</p>
  /// </summary>
  /// <returns>current value for the primary key. or 'Guid.Empty' if not set.</returns>
  public override Guid Identification()
  {
    return m_ID;
  }

  /// <summary>
  /// <p>This member will set the unique identification.</p>
  /// </summary>
  /// <param name="ID">new <c>ID</c> value. This can be <c>Guid.Empty</c>.</param>
  internal override void Identification(Guid ID)
  {
    m_ID = ID;
  }

  /// <summary>
  /// <p>Gets the identification column name.</p>
  /// </summary>
  /// <returns>Name of the identification column.</returns>
  internal override String IdentificationColumn()
  {
    return MEMBER_ID;
  }
  /// <summary>
  /// <p>Gets whether this class is included in an SSO-Group.</p>
  /// </summary>
  /// <returns><c>true</c> if this class is a member of an SSO group. Otherwise <c>false</c> is returned.</returns>
  internal override Boolean IsSsoMember()
  {
    return false;
  }
  internal override bool MultipleParentType()
  {
    return true;
  }

  /// <summary>
  /// <p>Gets the identifier for the object as String</p>
  /// <p>As specified in the <c>&lt;objects&gt;</c> section.</p>
  /// <p>This is needed for constructing error strings.</p>
  /// </summary>
  /// <returns>Identification as String where Guid.Empty is returned as <c>String.Empty</c>.</returns>
  public override String IdentificationName()
  {
    OnAccess();
    return m_Name;
  }

  /// <summary>
  /// <p>Gets the string representation of the object.</p>
  /// </summary>
  /// <returns>String representing the class name.</returns>
  public override String ObjectType()
  {
    return "ProjectAlias";
  }
  /// <summary>
  /// <p>Gets the string representation of the object.</p>
  /// </summary>
  /// <returns>String representing the class name.</returns>
  public static String ObjectName()
  {
    return "ProjectAlias";
  }
  protected override void RefreshCollections()
  {
    // An object without an ID has no stored children, and only collections that were already
    // loaded are refreshed.
    if (this.ID == Guid.Empty)
    {
      return;
    }
    if (m_ProjectCubeAttributes != null)
    {
      m_ProjectCubeAttributes.ForceRefresh();
    }
    if (m_ProjectDimensionAttributes != null)
    {
      m_ProjectDimensionAttributes.ForceRefresh();
    }
    if (m_ProjectCalculations != null)
    {
      m_ProjectCalculations.ForceRefresh();
    }
  }
  protected override bool MakeNameUnique()
  {
    return true;
  }
  /// <summary>
  /// The ID is left to the base Clear; related collections are dropped so they reload on next
  /// access.
  /// </summary>
  protected internal override void Clear()
  {
    base.Clear();
    m_IDProject = Guid.Empty;
    m_IDProjectDataSource = Guid.Empty;
    m_Name = "";
    m_Description = null;
    m_DatabaseName = null;
    m_OldName = null;
    m_ProjectCubeAttributes = null;
    m_ProjectDimensionAttributes = null;
    m_ProjectCalculations = null;
  }

  internal override Boolean SupportLazyLoading()
  {
    return false;
  }

  /// <summary>
  /// <p>fills the current object with the content of the <c>DataRow</c>.</p>
  /// </summary>
  /// <param name="dr"><c>DataRow</c> containing data</param>
  internal override void RefreshMember(System.Data.DataRow dr)
  {
    m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
    m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
    m_IDProjectDataSource = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDATASOURCE].ToString());
    // Name is NOT NULL, so a direct cast is used; a DBNull here would throw.
    m_Name = (String)dr[MEMBER_NAME];
    if (dr[MEMBER_DESCRIPTION] is System.DBNull)
    {
      m_Description = null;
    }
    else
    {
      m_Description = (String)dr[MEMBER_DESCRIPTION];
    }
    if (dr[MEMBER_DATABASENAME] is System.DBNull)
    {
      m_DatabaseName = null;
    }
    else
    {
      m_DatabaseName = (String)dr[MEMBER_DATABASENAME];
    }
    if (dr[MEMBER_OLDNAME] is System.DBNull)
    {
      m_OldName = null;
    }
    else
    {
      m_OldName = (String)dr[MEMBER_OLDNAME];
    }
  }

  /// <summary>
  /// <p>This object contains data that needs to bo passed to the <c>Update</c> method.</p>
  /// <p>In order to update an object in the database all members of the object need to passed with the current data.</p>
  /// <p>Start with the DataTable that this method offers and fill in the according fields.</p>
  /// </summary>
  /// <returns>An array containing field data extracted in order from object members. The array has to have the same dimension as the <c>DataTable</c> has columns.</returns>
  protected override void UpdateMember(System.Data.DataTable dt, ref Object[] arr)
  {
    // Slots are found by column name, so the array order does not depend on these lines.
    arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
    arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
    arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDATASOURCE)] = m_IDProjectDataSource;
    arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
    arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
    arr[dt.Columns.IndexOf(MEMBER_DATABASENAME)] = m_DatabaseName;
    arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = m_OldName;
  }

  /// <summary>
  /// A virtual method that is called after an Update is done and the update transaction is completed.
  /// </summary>
  /// <returns>No returnvalue..</returns>
  protected override void UpdateMemberFinished()
  {
  }

  /// <summary>
  /// <p>Loads all non greedy properties of the object.</p>
  /// </summary>
  /// <param name="dr"><c>DataRow</c> containing data</param>
  protected override void LoadLazy(DataRow dr, bool refresh)
  {
    if (IsValid)
    {
    }
  }

  /// <summary>
  /// Frees up non greedy, not changed members from loaded data.
  /// </summary>
  protected override void FreeUnchangedLazyProperties(bool recursive)
  {
    if (recursive)
    {
      if (m_ProjectCubeAttributes != null)
        m_ProjectCubeAttributes.UnloadLazyProperties(true);
      if (m_ProjectDimensionAttributes != null)
        m_ProjectDimensionAttributes.UnloadLazyProperties(true);
      if (m_ProjectCalculations != null)
        m_ProjectCalculations.UnloadLazyProperties(true);
    }
  }

  /// <summary>
  /// <p>Updates all connected custom collections.</p>
  /// <p>Use this function with caution because it will call update for all connected custom Collections which in turn will call update for all their members.</p>
  /// </summary>
  /// <returns>True if update is done successfully for all custom collections.</returns>
  /// <param name="recursive">True if UpdateChilds() should be called recursively for all child collections.</param>
  /// <param name="throwException">True exception should be generated in case of an error. If this flag is false then upon an error during the execution <c>false</c> will be returned.</param>
  internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
  {
    if (IsValid)
    {
      // The row itself is written only when it is checked out or new; children are still visited,
      // and the first failure stops the walk.
      if (IsCheckedout || IsNew)
      {
        if (!Update(throwException))
        {
          return false;
        }
      }
      if (recursive && m_ProjectCubeAttributes != null)
      {
        if (!m_ProjectCubeAttributes.UpdateChilds(recursive, throwException))
          return false;
      }
      if (recursive && m_ProjectDimensionAttributes != null)
      {
        if (!m_ProjectDimensionAttributes.UpdateChilds(recursive, throwException))
          return false;
      }
      if (recursive && m_ProjectCalculations != null)
      {
        if (!m_ProjectCalculations.UpdateChilds(recursive, throwException))
          return false;
      }
    }
    return true;
  }

  #endregion

	#region public Members	

  /// <summary>
  /// <p>This property gives access to the primary key of the object or Guid.Empty is not set yet.</p>
  /// </summary>
  public Guid ID
  {
    get { return m_ID; }
  }

  public ZalneZa.Common.ObjectId Oid
  {
    // Created once from the ID at first access; a later ID change does not replace it.
    get { return _id == null ? (_id = new ZalneZa.Common.ObjectId(m_ID)) : _id; }
  }

  public ProjectAliasHistories History
  {
    get
    {
      // Each access builds a new history collection through the factory; nothing is cached.
      ProjectAliasHistories histories = Root().Factory.CreateProjectAliasHistories(Root(), this);
      return histories;
    }
  }

  /// <summary>
  /// <p>This property gives access to the FK member <c>IDProject</c>.</p>
  /// </summary>
  /// <value>The member <c>IDProject</c> can be set to <c>Guid.Empty</c>.</value>
  /// <remarks>FK attribute</remarks>
  public Guid ProjectID
  {
    get
    {
      return m_IDProject;
    }
    // The setter skips CanChange and SetChanged, so assigning it does not mark the object changed.
    internal set
    {
      m_IDProject = value;
    }
  }
  public Project Project
  {
    get
    {

      OnAccess();
      // Unlike the data-source link, an empty project key is an error here because the column is
      // not nullable.
      if (m_IDProject != Guid.Empty)
      {
        // The cache is tried first; on a miss a one-row collection is loaded by ID, and its
        // indexer decides what happens if no row exists.
        ITreeBase o = Root().Cache.GetObject(m_IDProject);
        if (o is Project)
        {
          return (Project)o;
        }
        else
        {
          Projects colObj = Root().Factory.CreateProjects(null, IsReadOnly);
          colObj.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
          return colObj[m_IDProject];
        }
      }
      throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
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
          // Only objects of the same root may be linked; a foreign root throws with both root IDs,
          // and null throws as an empty argument.
          if (Root() == value.Root())
          {
            m_IDProject = value.Identification();
          }
          else
          {
            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
          }
        }
        else
        {
          throw new DWCoreEmptyArgumentException("Project");
        }
        SetChanged();
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the FK member <c>IDProjectDataSource</c>.</p>
  /// </summary>
  /// <remarks>FK attribute</remarks>
  public Guid IDProjectDataSource
  {
    get
    {
      OnAccess();
      return m_IDProjectDataSource;
    }
    set
    {
      if (Root().AllowSetterToRefreshMember)
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_IDProjectDataSource = value;
        // The parent collection is re-pointed only when the new key resolves to a data source; an
        // unresolved key leaves the object in its old collection.
        if (this.ProjectDataSource != null && !Parent.Equals(this.ProjectDataSource.ProjectAliass))
        {
          ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ProjectAlias {0} is changing Parent to {1}", Identification(), this.ProjectDataSource.Identification());
          this.Parent = this.ProjectDataSource.ProjectAliass;
        }
        SetChanged();
      }
    }
  }
  public ProjectDataSource ProjectDataSource
  {
    get
    { if (m_IDProjectDataSource != Guid.Empty)
      {
        // The cache is tried first; on a miss a one-row collection is loaded by ID. An empty key
        // returns null rather than throwing.
        ITreeBase o = Root().Cache.GetObject(m_IDProjectDataSource);
        if (o is ProjectDataSource)
        {
          return (ProjectDataSource)o;
        }
        else
        {
          ProjectDataSources colObj = Root().Factory.CreateProjectDataSources(null, IsReadOnly);
          colObj.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectDataSource.ToString().ToUpper() + "'");
          return colObj[m_IDProjectDataSource];
        }
      }
      else
      {
        return null;
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the DB scalar member <c>Name</c>.</p>
  /// </summary>
  /// <remarks>Property maximum size : 100</remarks>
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
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_Name = value;
        SetChanged();
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the DB scalar member <c>Description</c>.</p>
  /// </summary>
  /// <remarks>Property maximum size : 100</remarks>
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
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_Description = value;
        SetChanged();
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the DB scalar member <c>DatabaseName</c>.</p>
  /// </summary>
  /// <remarks>Property maximum size : 100</remarks>
  public String DatabaseName
  {
    get
    {
      OnAccess();
      return m_DatabaseName;
    }
    set
    {
      if (Root().AllowSetterToRefreshMember)
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_DatabaseName = value;
        SetChanged();
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the DB scalar member <c>OldName</c>.</p>
  /// </summary>
  /// <remarks>Property maximum size : 100</remarks>
  public String OldName
  {
    get
    {
      OnAccess();
      return m_OldName;
    }
    set
    {
      if (Root().AllowSetterToRefreshMember)
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_OldName = value;
        SetChanged();
      }
    }
  }
  /// <summary>
  /// <p>Child collection ProjectCubeAttributes myAttributs.</p>
  /// </summary>
  public ProjectCubeAttributes ProjectCubeAttributes
  {
    get
    {
      // The collection is created once on first use and only when an ID exists; it stays null for
      // an object without an ID. The second Init argument is false for new objects, whose children
      // are not yet in the database.
      if (m_ProjectCubeAttributes == null && Identification() != Guid.Empty)
      {
        m_ProjectCubeAttributes = Root().Factory.CreateProjectCubeAttributes(this, IsReadOnly);
        m_ProjectCubeAttributes.Init(DataObjectBase.WC_PREFIX + "IDProjectAlias='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
      }
      return m_ProjectCubeAttributes;
    }
  }
  /// <summary>
  /// <p>Child collection ProjectDimensionAttributes myAttributs.</p>
  /// </summary>
  public ProjectDimensionAttributes ProjectDimensionAttributes
  {
    get
    {
      // Created lazily on first use as for ProjectCubeAttributes, filtered by IDProjectAlias; null
      // while the ID is empty.
      if (m_ProjectDimensionAttributes == null && Identification() != Guid.Empty)
      {
        m_ProjectDimensionAttributes = Root().Factory.CreateProjectDimensionAttributes(this, IsReadOnly);
        m_ProjectDimensionAttributes.Init(DataObjectBase.WC_PREFIX + "IDProjectAlias='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
      }
      return m_ProjectDimensionAttributes;
    }
  }
  /// <summary>
  /// <p>Child collection ProjectCalculations myAttributs.</p>
  /// </summary>
  public ProjectCalculations ProjectCalculations
  {
    get
    {
      // Created lazily on first use as for ProjectCubeAttributes, filtered by IDProjectAlias; null
      // while the ID is empty.
      if (m_ProjectCalculations == null && Identification() != Guid.Empty)
      {
        m_ProjectCalculations = Root().Factory.CreateProjectCalculations(this, IsReadOnly);
        m_ProjectCalculations.Init(DataObjectBase.WC_PREFIX + "IDProjectAlias='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
      }
      return m_ProjectCalculations;
    }
  }
	#endregion
  }
#endif
/// <summary>
/// <p>Object of the type <b>ModelView</b>.</p>
/// <p>Represents the table 'ModelView'</p>
/// <p>Columns:</p>
/// <table class="gridClass" cellpadding="3" border="1">
///  <tr class="gridClassHeader">
///   <td>ID</td>
///   <td>DataType</td>
///   <td>Type</td>
///   <td>Length</td>
///   <td>Precision</td>
///   <td>Null</td>
///   <td>Default</td>
///   <td>PrimaryKey</td>
///   <td>ForeignKey</td>
///   <td>Lookup Table</td>
///   <td>Lookup ID Column</td>
///   <td>Lookup Text Column(s)</td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>ID</td>
///   <td>Guid</td>
///   <td>uniqueidentifier</td>
///   <td></td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>True</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRowAlternate">
///   <td>IDModel</td>
///   <td>Guid</td>
///   <td>uniqueidentifier</td>
///   <td></td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>Name</td>
///   <td>String</td>
///   <td>nvarchar</td>
///   <td>100</td>
///   <td></td>
///   <td>False</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRowAlternate">
///   <td>Description</td>
///   <td>String</td>
///   <td>nvarchar</td>
///   <td>100</td>
///   <td></td>
///   <td>True</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
///  <tr class="gridClassRow">
///   <td>IDProjectCommand</td>
///   <td>Guid</td>
///   <td>uniqueidentifier</td>
///   <td></td>
///   <td></td>
///   <td>True</td>
///   <td></td>
///   <td>False</td>
///   <td>False</td>
///   <td></td>
///   <td></td>
///   <td></td>
///  </tr>
/// </table>
/// </summary>

//	*************************************************************
//	*** This code is generated! Please do not change it!      ***
//	*** Change the '.xmt' files only and (re)generate the code ***
//	*** on this behalf!                                        ***
//	***                                                        ***
//	*** Generated from table : 'ModelView'        ***
//	***     at : 06.06.2012 13:20:17		       ***
//	*************************************************************

// ModelView: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
public class ModelView : DataObjectBase
{
	internal const String CLASSNAME = "ModelView";
	internal const String OBJECT_TYPE = "ModelView";
	internal const bool OBJECTGROUP_SSO = false;

	internal const String MEMBER_ID = "ID";
	internal const String MEMBER_IDMODEL = "IDModel";
	internal const String MEMBER_NAME = "Name";
	internal const String MEMBER_DESCRIPTION = "Description";
	internal const String MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";

	#region Public Propert Name Strings
	/// <summary>
	/// <p>Database column name : 'ID'</p>
	/// </summary>
	public static String Property_ID { get { return MEMBER_ID; } }
	/// <summary>
	/// <p>Database column name : 'IDModel'</p>
	/// </summary>
	public static String Property_IDModel { get { return MEMBER_IDMODEL; } }
	/// <summary>
	/// <p>Database column name : 'Name'</p>
	/// </summary>
	public static String Property_Name { get { return MEMBER_NAME; } }
	/// <summary>
	/// <p>Database column name : 'Description'</p>
	/// </summary>
	public static String Property_Description { get { return MEMBER_DESCRIPTION; } }
	/// <summary>
	/// <p>Database column name : 'IDProjectCommand'</p>
	/// </summary>
	public static String Property_IDProjectCommand { get { return MEMBER_IDPROJECTCOMMAND; } }
	#endregion

	#region Member declaration
	private ZalneZa.Common.ObjectId _id;
	private Guid m_ID;
	private Guid m_IDModel;
	private String m_Name = "";
	private String m_Description;
	private Guid m_IDProjectCommand;

	#endregion

  #region Framework internal routines

  /// <summary>
	/// <p>Returns all the member names that make up the row content.</p>
	/// </summary>
	/// <returns>Containing member names</returns>
	internal override System.Collections.Specialized.StringCollection DataMembers()
	{
		System.Collections.Specialized.StringCollection strCol = new System.Collections.Specialized.StringCollection();
    strCol.Add(MEMBER_ID);
    strCol.Add(MEMBER_IDMODEL);
    strCol.Add(MEMBER_NAME);
    strCol.Add(MEMBER_DESCRIPTION);
    strCol.Add(MEMBER_IDPROJECTCOMMAND);
		return strCol;
	}

	protected internal ModelView(DataCollectionBase<ModelView> Parent, bool ReadOnly) : base(Parent, ReadOnly)
	{
	}
  /// <summary>
  /// <p>This member will return the current value for the primary key.</p>
  /// </summary>
  /// <returns>current value for the primary key. or 'Guid.Empty' if not set.</returns>
  public override Guid Identification()
  {
    return m_ID;
  }

  /// <summary>
  /// <p>This member will set the unique identification.</p>
  /// </summary>
  /// <param name="ID">new <c>ID</c> value. This can be <c>Guid.Empty</c>.</param>
  internal override void Identification(Guid ID)
  {
    m_ID = ID;
  }

  /// <summary>
  /// <p>Gets the identification column name.</p>
  /// </summary>
  /// <returns>Name of the identification column.</returns>
  internal override String IdentificationColumn()
  {
    return MEMBER_ID;
  }
  /// <summary>
  /// <p>Gets whether this class is included in an SSO-Group.</p>
  /// </summary>
  /// <returns><c>true</c> if this class is a member of an SSO group. Otherwise <c>false</c> is returned.</returns>
  internal override Boolean IsSsoMember()
  {
    return false;
  }
  internal override bool MultipleParentType()
  {
    return true;
  }

  /// <summary>
  /// <p>Gets the identifier for the object as String</p>
  /// <p>As specified in the <c>&lt;objects&gt;</c> section.</p>
  /// <p>This is needed for constructing error strings.</p>
  /// </summary>
  /// <returns>Identification as String where Guid.Empty is returned as <c>String.Empty</c>.</returns>
  public override String IdentificationName()
  {
    OnAccess();
    return m_Name;
  }

  /// <summary>
  /// <p>Gets the string representation of the object.</p>
  /// </summary>
  /// <returns>String representing the class name.</returns>
  public override String ObjectType()
  {
    return "ModelView";
  }
  /// <summary>
  /// <p>Gets the string representation of the object.</p>
  /// </summary>
  /// <returns>String representing the class name.</returns>
  public static String ObjectName()
  {
    return "ModelView";
  }
  protected override void RefreshCollections()
  {
    if (this.ID == Guid.Empty)
    {
      return;
    }
  }
  protected override bool MakeNameUnique()
  {
    return false;
  }
  protected internal override void Clear()
  {
    base.Clear();
    m_IDModel = Guid.Empty;
    m_Name = "";
    m_Description = null;
    m_IDProjectCommand = Guid.Empty;
  }

  internal override Boolean SupportLazyLoading()
  {
    return false;
  }

  /// <summary>
  /// <p>fills the current object with the content of the <c>DataRow</c>.</p>
  /// </summary>
  /// <param name="dr"><c>DataRow</c> containing data</param>
  internal override void RefreshMember(System.Data.DataRow dr)
  {
    m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
    m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
    // Name is NOT NULL, so a direct cast is used; a DBNull here would throw.
    m_Name = (String)dr[MEMBER_NAME];
    if (dr[MEMBER_DESCRIPTION] is System.DBNull)
    {
      m_Description = null;
    }
    else
    {
      m_Description = (String)dr[MEMBER_DESCRIPTION];
    }
    // A NULL column is held as Guid.Empty, which the ProjectCommand getter treats as no link and
    // answers with null.
    if (dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull)
    {
      m_IDProjectCommand = Guid.Empty;
    }
    else
    {
      m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
    }
  }

  /// <summary>
  /// <p>This object contains data that needs to bo passed to the <c>Update</c> method.</p>
  /// <p>In order to update an object in the database all members of the object need to passed with the current data.</p>
  /// <p>Start with the DataTable that this method offers and fill in the according fields.</p>
  /// </summary>
  /// <returns>An array containing field data extracted in order from object members. The array has to have the same dimension as the <c>DataTable</c> has columns.</returns>
  protected override void UpdateMember(System.Data.DataTable dt, ref Object[] arr)
  {
    arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
    arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
    arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
    arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
    // Guid.Empty is written as DBNull because the column is nullable; RefreshMember maps DBNull
    // back to Guid.Empty, so the round trip is stable.
    if (m_IDProjectCommand == Guid.Empty)
    {
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
    }
    else
    {
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
    }
  }

  /// <summary>
  /// A virtual method that is called after an Update is done and the update transaction is completed.
  /// </summary>
  /// <returns>No returnvalue..</returns>
  protected override void UpdateMemberFinished()
  {
  }

  /// <summary>
  /// <p>Loads all non greedy properties of the object.</p>
  /// </summary>
  /// <param name="dr"><c>DataRow</c> containing data</param>
  protected override void LoadLazy(DataRow dr, bool refresh)
  {
    if (IsValid)
    {
    }
  }

  /// <summary>
  /// Frees up non greedy, not changed members from loaded data.
  /// </summary>
  protected override void FreeUnchangedLazyProperties(bool recursive)
  {
  }

  /// <summary>
  /// <p>Updates all connected custom collections.</p>
  /// <p>Use this function with caution because it will call update for all connected custom Collections which in turn will call update for all their members.</p>
  /// </summary>
  /// <returns>True if update is done successfully for all custom collections.</returns>
  /// <param name="recursive">True if UpdateChilds() should be called recursively for all child collections.</param>
  /// <param name="throwException">True exception should be generated in case of an error. If this flag is false then upon an error during the execution <c>false</c> will be returned.</param>
  internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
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

  #endregion

	#region public Members	

  /// <summary>
  /// <p>This property gives access to the primary key of the object or Guid.Empty is not set yet.</p>
  /// </summary>
  public Guid ID
  {
    get { return m_ID; }
  }

  public ZalneZa.Common.ObjectId Oid
  {
    // Created once from the ID at first access; a later ID change does not replace it.
    get { return _id == null ? (_id = new ZalneZa.Common.ObjectId(m_ID)) : _id; }
  }

  public ModelViewHistories History
  {
    get
    {
      // Each access builds a new history collection through the factory; nothing is cached.
      ModelViewHistories histories = Root().Factory.CreateModelViewHistories(Root(), this);
      return histories;
    }
  }

  /// <summary>
  /// <p>This property gives access to the FK member <c>IDModel</c>.</p>
  /// </summary>
  /// <remarks>FK attribute</remarks>
  public Guid IDModel
  {
    get
    {
      OnAccess();
      return m_IDModel;
    }
    set
    {
      if (Root().AllowSetterToRefreshMember)
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_IDModel = value;
        // The parent collection is re-pointed only when the new key resolves to a Model; an
        // unresolved key leaves the object in its old collection.
        if (this.Model != null && !Parent.Equals(this.Model.ModelViews))
        {
          ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ModelView {0} is changing Parent to {1}", Identification(), this.Model.Identification());
          this.Parent = this.Model.ModelViews;
        }
        SetChanged();
      }
    }
  }
  public Model Model
  {
    get
    { if (m_IDModel != Guid.Empty)
      {
        // The cache is tried first; on a miss a one-row collection is loaded by ID. An empty key
        // returns null rather than throwing.
        ITreeBase o = Root().Cache.GetObject(m_IDModel);
        if (o is Model)
        {
          return (Model)o;
        }
        else
        {
          Models colObj = Root().Factory.CreateModels(null, IsReadOnly);
          colObj.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
          return colObj[m_IDModel];
        }
      }
      else
      {
        return null;
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the DB scalar member <c>Name</c>.</p>
  /// </summary>
  /// <remarks>Property maximum size : 100</remarks>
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
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_Name = value;
        SetChanged();
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the DB scalar member <c>Description</c>.</p>
  /// </summary>
  /// <remarks>Property maximum size : 100</remarks>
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
      {
        OnAccess();
      }
      if (CanChange(true))
      {
        m_Description = value;
        SetChanged();
      }
    }
  }

  /// <summary>
  /// <p>This property gives access to the FK member <c>IDProjectCommand</c>.</p>
  /// </summary>
  /// <value>The member <c>IDProjectCommand</c> can be set to <c>Guid.Empty</c>.</value>
  /// <remarks>FK attribute</remarks>
  public Guid ProjectCommandID
  {
    get
    {
      return m_IDProjectCommand;
    }
    // The setter skips CanChange and SetChanged, so assigning it does not mark the object changed.
    internal set
    {
      m_IDProjectCommand = value;
    }
  }
  public ProjectCommand ProjectCommand
  {
    get
    {

      OnAccess();
      if (m_IDProjectCommand != Guid.Empty)
      {
        ITreeBase o = Root().Cache.GetObject(m_IDProjectCommand);
        if (o is ProjectCommand)
        {
          return (ProjectCommand)o;
        }
        else
        {
          ProjectCommands colObj = Root().Factory.CreateProjectCommands(null, IsReadOnly);
          colObj.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
          return colObj[m_IDProjectCommand];
        }
      }
      return null;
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
          if (Root() == value.Root())
          {
            m_IDProjectCommand = value.Identification();
          }
          else
          {
            m_IDProjectCommand = Guid.Empty;
          }
        }
        else
        {
          m_IDProjectCommand = Guid.Empty;
        }
        SetChanged();
      }
    }
  }
	#endregion
  }
#endif
// ModelUserSettings: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
/// <summary>
/// <p>Collection of Object 'ModelUserSetting'.</p>
/// </summary>
public class ModelUserSettings : DataCollectionBase<ModelUserSetting>
{
	protected internal ModelUserSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
	{
	}
	public ModelUserSettings RummageTrashcan()
	{
		CheckTimeStamp();
		OnAccess();
		// The result is a separate read-only collection with no parent; it shares Root and
		// WhereClause with this one so that Refresh reads the same scope.
		ModelUserSettings col = new ModelUserSettings(null, true);
		col.IsTrash = true;
		col.Root(Root());
		col.WhereClause=this.WhereClause;

		// Only live entries are copied; a null value in the trash can is skipped so it never
		// reaches the result.
		foreach (KeyValuePair<Guid, ModelUserSetting> kvp in TrashCan)
		{
			if (kvp.Value != null)
			{
				col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
		}
		// An empty in-memory trash can triggers a database read through the trash collection, and
		// every row found is stored back into TrashCan, so the next call is served from memory.
		if (col.Count == 0)
		{
			try
			{
				col.Refresh(true);
				foreach (ModelUserSetting o in col)
				{
					TrashCan[o.Identification()] = o;
				}
			}
			catch (Exception exp)
			{
        ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), exp, null);
			}
		}
		// Callers receive null, never an empty collection, when there is nothing in the trash.
		if (col.Count == 0)
		{
			return null;
		}
		return col;
	}

  /// <summary>
  /// This collection reports a type name that differs from its member class name.
  /// </summary>
  public override String ObjectType()
  {
    return "ProjectOrModelUserSetting";
  }

  internal override String IdentificationColumn()
  {
    return "ID";
  }
  internal override Boolean IsSsoMember()
  {
    return false;
  }
  internal override bool MultipleParentType()
  {
    return true;
  }
  internal override Boolean CheckoutEnabled()
  {
    return true;
  }


  internal Model Parent
  {
    get { return (Model)ParentObject; }
  }
  protected internal override ModelUserSetting CreateMember(DataRow dr)
  {
    // new Guid throws on a null or malformed ID column value.
    Guid ID = new Guid(dr[IdentificationColumn()].ToString());
    ModelUserSetting mbr = Root().Factory.CreateModelUserSetting(ID, this, IsReadOnly);
    // The row is applied only to a member that is neither valid nor checked out, so local edits in
    // a checked-out object are not overwritten by the row.
    if ((mbr != null) && (!mbr.IsValid) && (!mbr.IsCheckedout))
    {
      mbr.Refresh(dr);
    }
    // A missing or unconvertible StampStatus column is swallowed; the member is then returned
    // without InitStatus and PostInitialize.
    try
    {
      AlnoLix.ServerAPI.Database.EObjectStatus StampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
      mbr.InitStatus(StampStatus, false);
      mbr.PostInitialize();
    }
    catch (Exception) {}
    return mbr;
  }

  public ModelUserSetting Add()
  {
    return this.Add(System.Guid.NewGuid());
  }
	
  public ModelUserSetting Add(System.Guid id)
  {

    OnAccess();
    ModelUserSetting o1 = null;
    if (!(IsReadOnly))
    {
      AlnoLix.Tree.ModelUserSetting o = Root().Factory.CreateModelUserSetting(id, this, IsReadOnly);
      if (o != null)
      {
        // The status is set before the foreign key and PostInitialize, so the new object counts as
        // inserted when it is later written.
        o.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
        // The new setting takes its owner key from the parent object, whatever type that parent
        // is.
        o.IDProjectOrModel = this.ParentObject.Identification();
        o.PostInitialize();
        this.AddMemberToCollection(o);
        o1 = o;
      }
    }
    else
    {
      // A read-only collection throws here; a non-null collection can still return null when the
      // factory yields no object.
      throw new CollectionIsReadOnlyException(ObjectType());
    }
    return o1;
	}
 
}
#endif

/// <summary>
/// <p>History Object for the class <b>ModelTable</b>.</p>
/// <p>This History base class ensures that a Wrapper Object has History Object (the corresponding members of this class are used when refreshing).</p>
/// </summary>

//	*************************************************************
//	*** This code is generated! Please do not change it!      ***
//	*** Change the '.xmt' files only and (re)generate the code ***
//	*** on this behalf!                                        ***
//	***                                                        ***
//	*** Generated from table : 'ModelTable'       ***
//	***     at : 06.06.2012 13:20:17		       ***
//	*************************************************************
// ModelTableHistory: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
public class ModelTableHistory : HistoryBase
{
	private Guid m_ID;
	private Guid m_IDModel;
	private Guid m_IDDatabaseProvider;
	private String m_Name;
	private String m_Description;
	private String m_Classification;

	internal ModelTableHistory(DataObjectBase Parent) : base(Parent)
	{
	}
  internal override void RefreshMember(DataRow dr)
  {
    m_ID = DWConvertion.ToGuid(dr["ID"]);
    m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
    m_IDDatabaseProvider = DWConvertion.ToGuid(dr["IDDatabaseProvider"]);
    // Name is NOT NULL, so a direct cast is used; a DBNull here would throw.
    m_Name = (String)dr["Name"];
    if (dr["Description"] is System.DBNull)
    {
      m_Description = null;
    }
    else
    {
      m_Description = (String)dr["Description"];
    }
    if (dr["Classification"] is System.DBNull)
    {
      m_Classification = null;
    }
    else
    {
      m_Classification = (String)dr["Classification"];
    }
  }
	public Guid ID
	{
    get
    {
      // The first property access loads all members at once through GetMembers.
      if (!Loaded)
        GetMembers();
      return m_ID;
    }
	}
	public Guid IDModel
	{
    get
    {
      if (!Loaded)
        GetMembers();
      return m_IDModel;
    }
	}
	public Guid IDDatabaseProvider
	{
    get
    {
      if (!Loaded)
        GetMembers();
      return m_IDDatabaseProvider;
    }
	}
	public String Name
	{
    get
    {
      if (!Loaded)
        GetMembers();
      return m_Name;
    }
	}
	public String Description
	{
    get
    {
      if (!Loaded)
        GetMembers();
      return m_Description;
    }
	}
	public String Classification
	{
    get
    {
      if (!Loaded)
        GetMembers();
      return m_Classification;
    }
	}
}
#endif

/// <summary>
/// <p>History Collection Object for the class <b>ModelSetStep</b>.</p>
/// <p>This History base class ensures that a Wrapper Object has History Object (the corresponding members of this class are used when refreshing).</p>
/// </summary>

//	*************************************************************
//	*** This code is generated! Please do not change it!      ***
//	*** Change the '.xmt' files only and (re)generate the code ***
//	*** on this behalf!                                        ***
//	***                                                        ***
//	*** Generated from table : 'ModelSetStep'     ***
//	***     at : 06.06.2012 13:20:17		       ***
//	*************************************************************
// ModelSetStepHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
public class ModelSetStepHistories : HistoryCollectionBase<ModelSetStepHistory>
{
  protected override ModelSetStepHistory CreateHistory()
  {
    return Root.Factory.CreateModelSetStepHistory(Root, Parent);
  }
}
#endif


/// <summary>
/// <p>History Collection Object for the class <b>ModelRule</b>.</p>
/// <p>This History base class ensures that a Wrapper Object has History Object (the corresponding members of this class are used when refreshing).</p>
/// </summary>

//	*************************************************************
//	*** This code is generated! Please do not change it!      ***
//	*** Change the '.xmt' files only and (re)generate the code ***
//	*** on this behalf!                                        ***
//	***                                                        ***
//	*** Generated from table : 'ModelRule'        ***
//	***     at : 06.06.2012 13:20:17		       ***
//	*************************************************************
// ModelRuleHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
public class ModelRuleHistories : HistoryCollectionBase<ModelRuleHistory>
{
  protected override ModelRuleHistory CreateHistory()
  {
    return Root.Factory.CreateModelRuleHistory(Root, Parent);
  }
}
#endif


/// <summary>
/// <p>History Collection Object for the class <b>ModelRole</b>.</p>
/// <p>This History base class ensures that a Wrapper Object has History Object (the corresponding members of this class are used when refreshing).</p>
/// </summary>

//	*************************************************************
//	*** This code is generated! Please do not change it!      ***
//	*** Change the '.xmt' files only and (re)generate the code ***
//	*** on this behalf!                                        ***
//	***                                                        ***
//	*** Generated from table : 'ModelRole'        ***
//	***     at : 06.06.2012 13:20:17		       ***
//	*************************************************************
// ModelRoleHistories: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
public class ModelRoleHistories : HistoryCollectionBase<ModelRoleHistory>
{
  protected override ModelRoleHistory CreateHistory()
  {
    return Root.Factory.CreateModelRoleHistory(Root, Parent);
  }
}
#endif

/// <summary>
/// <p>Collection of Object 'ModelReplicationVariable'.</p>
/// </summary>
public class ModelReplicationVariables : DataCollectionBase<ModelReplicationVariable>
{
	protected internal ModelReplicationVariables(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
	{
	}
	public ModelReplicationVariables RummageTrashcan()
	{
		CheckTimeStamp();
		OnAccess();
		// The result is a separate read-only collection with no parent; it shares Root and
		// WhereClause with this one so that Refresh reads the same scope.
		ModelReplicationVariables col = new ModelReplicationVariables(null, true);
		col.IsTrash = true;
		col.Root(Root());
		col.WhereClause=this.WhereClause;

		// Only live entries are copied; a null value in the trash can is skipped so it never
		// reaches the result.
		foreach (KeyValuePair<Guid, ModelReplicationVariable> kvp in TrashCan)
		{
			if (kvp.Value != null)
			{
				col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
		}
		// An empty in-memory trash can triggers a database read through the trash collection, and
		// every row found is stored back into TrashCan, so the next call is served from memory.
		if (col.Count == 0)
		{
			try
			{
				col.Refresh(true);
				foreach (ModelReplicationVariable o in col)
				{
					TrashCan[o.Identification()] = o;
				}
			}
			catch (Exception exp)
			{
        ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), exp, null);
			}
		}
		// Callers receive null, never an empty collection, when there is nothing in the trash.
		if (col.Count == 0)
		{
			return null;
		}
		return col;
	}
	public ModelReplicationVariable this[string memberName]
	{
		get
		{
			CheckTimeStamp();
			OnAccess();
			ModelReplicationVariable _mbr;
			_mbr = Name(memberName);
			// A missing name returns null unless the root is configured to throw from indexers.
			if (_mbr == null && Root().IndexerThrowsException)
			{
				throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
			}
			return _mbr;
		}
	}
	public bool ContainsName(string name)
	{
		return (Name(name) != null);
	}
	/// <summary>
	/// Case-insensitive linear search by Name; for example "Var1" matches "VAR1". A null name, or a
	/// member whose Name is null, never matches, and the first match wins when names repeat.
	/// </summary>
	private ModelReplicationVariable Name(string membername)
	{
		if (membername == null)
		{
			return null;
		}
		else
		{
			foreach (ModelReplicationVariable obj in this)
			{
				if (((obj != null)) && ((obj.Name != null)) && (obj.Name.ToUpper().Equals(membername.ToUpper())))
				{
					return obj;
				}
			}
			return null;
		}
	}

  public override String ObjectType()
  {
    return "ModelReplicationVariable";
  }

  internal override String IdentificationColumn()
  {
    return "ID";
  }
  internal override Boolean IsSsoMember()
  {
    return false;
  }
  internal override bool MultipleParentType()
  {
    return true;
  }
  internal override Boolean CheckoutEnabled()
  {
    return true;
  }


  internal ModelReplicationVariableSet Parent
  {
    get { return (ModelReplicationVariableSet)ParentObject; }
  }
  protected internal override ModelReplicationVariable CreateMember(DataRow dr)
  {
    // new Guid throws on a null or malformed ID column value.
    Guid ID = new Guid(dr[IdentificationColumn()].ToString());
    ModelReplicationVariable mbr = Root().Factory.CreateModelReplicationVariable(ID, this, IsReadOnly);
    // The row is applied only to a member that is neither valid nor checked out, so local edits in
    // a checked-out object are not overwritten by the row.
    if ((mbr != null) && (!mbr.IsValid) && (!mbr.IsCheckedout))
    {
      mbr.Refresh(dr);
    }
    // A missing or unconvertible StampStatus column is swallowed; the member is then returned
    // without InitStatus and PostInitialize.
    try
    {
      AlnoLix.ServerAPI.Database.EObjectStatus StampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
      mbr.InitStatus(StampStatus, false);
      mbr.PostInitialize();
    }
    catch (Exception) {}
    return mbr;
  }

  public ModelReplicationVariable Add()
  {
    return this.Add(System.Guid.NewGuid());
  }
	
  public ModelReplicationVariable Add(System.Guid id)
  {

    OnAccess();
    ModelReplicationVariable o1 = null;
    if (!(IsReadOnly))
    {
      AlnoLix.Tree.ModelReplicationVariable o = Root().Factory.CreateModelReplicationVariable(id, this, IsReadOnly);
      if (o != null)
      {
        // The status is set before the foreign key and PostInitialize, so the new object counts as
        // inserted when it is later written.
        o.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
        // The new variable takes its set key from the parent object.
        o.IDReplicationVariableSet = this.ParentObject.Identification();
        o.PostInitialize();
        this.AddMemberToCollection(o);
        o1 = o;
      }
    }
    else
    {
      // A read-only collection throws here; a non-null collection can still return null when the
      // factory yields no object.
      throw new CollectionIsReadOnlyException(ObjectType());
    }
    return o1;
	}
 
}
}
