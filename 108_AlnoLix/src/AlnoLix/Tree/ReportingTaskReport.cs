/*
 * Maps one row with the columns ID, IDReportingTask and IDCombReport onto an object of the data
 * tree. RefreshMember copies a DataRow into the three GUID fields, and UpdateMember copies them
 * back into an object array by column position; this type does no lazy loading. Two child
 * collections, ReportingTaskListviews and ReportingTaskPOVs, are created on first access and
 * filtered on IDReportingTaskReport equal to this object's ID. RefreshCollections,
 * FreeUnchangedLazyProperties and UpdateWithChildCollections pass their work down to whichever of
 * the two collections already exist. The linked ProjectTask is found by the stored GUID, from the
 * root's cache first and otherwise by a query filtered on ID.
 */
namespace AlnoLix.Tree
{
  public class ReportingTaskReport : DataObjectBase
  {
    internal const string CLASSNAME = "ReportingTaskReport";
    internal const string OBJECT_TYPE = "ReportingTaskReport";
    internal const bool OBJECTGROUP_SSO = false;
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDREPORTINGTASK = "IDReportingTask";
    internal const string MEMBER_IDCOMBREPORT = "IDCombReport";
    /// <summary>
    /// Built from m_ID on the first read of Oid and kept afterwards, so a later change of m_ID
    /// through Identification(Guid) does not rebuild it.
    /// </summary>
    private global::ZalneZa.Common.ObjectId _id;
    private System.Guid m_ID;
    private System.Guid m_IDReportingTask;
    private System.Guid m_IDCombReport;
    /// <summary>
    /// Null until the ReportingTaskListviews getter creates it, and set back to null by Clear so
    /// the next access builds it again.
    /// </summary>
    private ReportingTaskListviews m_ReportingTaskListviews;
    private ReportingTaskPOVs m_ReportingTaskPOVs;
    #region Public Static Properities

    public static string Property_ID
    {
      get
      {
        return MEMBER_ID;
      }
    }

    public static string Property_IDReportingTask
    {
      get
      {
        return MEMBER_IDREPORTINGTASK;
      }
    }

    public static string Property_IDCombReport
    {
      get
      {
        return MEMBER_IDCOMBREPORT;
      }
    }
    #endregion

    /// <summary>
    /// The same three column names that RefreshMember reads and UpdateMember writes.
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDREPORTINGTASK, MEMBER_IDCOMBREPORT };
    }

    // No additional code is allowed in this area.

    protected internal ReportingTaskReport(DataCollectionBase<ReportingTaskReport> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
 
    }

    #region Populate

    public override System.Guid Identification()
    {
      return m_ID;
    }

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
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    // Unique Name for each instance
    public override string IdentificationName()
    {
      // No name column exists for this type, so every instance reports an empty identification
      // name.
      return "";
    }

    public override string ObjectType()
    {
      return "ReportingTaskReport";
    }

    public static string ObjectName()
    {
      return "ReportingTaskReport";
    }

    /// <summary>
    /// Does nothing for an object without an ID; otherwise it forces a refresh only on collections
    /// already created, so collections never read stay unloaded.
    /// </summary>
    protected override void RefreshCollections()
    {
      if (ID == System.Guid.Empty)
        return;
      if (m_ReportingTaskListviews != null)
        m_ReportingTaskListviews.ForceRefresh();
      if (m_ReportingTaskPOVs != null)
        m_ReportingTaskPOVs.ForceRefresh();
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// Resets the data fields and drops both child collections; m_ID and the cached Oid are not
    /// touched here.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_IDReportingTask = System.Guid.Empty;
      m_IDCombReport = System.Guid.Empty;
      m_ReportingTaskListviews = null;
      m_ReportingTaskPOVs = null;
    }

    #endregion

    #region LazyLoaded

    internal override bool SupportLazyLoading()
    {
      return false;
    }

    /// <summary>
    /// Each column is turned into text and then into a GUID by DWConvertion.ToGuid, so the row must
    /// carry all three columns.
    /// </summary>
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDReportingTask = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTASK].ToString());
      m_IDCombReport = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCOMBREPORT].ToString());
    }

    /// <summary>
    /// Each field goes into arr at the index of its column in dt, so arr must follow dt's column
    /// layout and every column must exist in dt.
    /// </summary>
    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTASK)] = m_IDReportingTask;
      arr[dt.Columns.IndexOf(MEMBER_IDCOMBREPORT)] = m_IDCombReport;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
      if (IsValid == false)
        return;
    }

    /// <summary>
    /// This type has no lazy fields of its own; when recursive is set it only asks the child
    /// collections that already exist to unload theirs.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (recursive)
      {
        if (m_ReportingTaskListviews != null)
          m_ReportingTaskListviews.UnloadLazyProperties(true);
        if (m_ReportingTaskPOVs != null)
          m_ReportingTaskPOVs.UnloadLazyProperties(true);
      }
    }

    /// <summary>
    /// Saves this object when it is checked out or new, then the POV children, then the listview
    /// children. The first failure returns false and skips the steps after it; an invalid object
    /// returns true without saving anything.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if ( ! Update(throwException))
            return false;
        }
        if (recursive && m_ReportingTaskPOVs != null && m_ReportingTaskPOVs.UpdateChilds(recursive, throwException) == false)
          return false;
        if (recursive && m_ReportingTaskListviews != null && m_ReportingTaskListviews.UpdateChilds(recursive, throwException) == false)
          return false;
      }
      return true;
    }

    #endregion


    #region Getters and Setters

    #region ID

    public System.Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    public global::ZalneZa.Common.ObjectId Oid
    {
      get
      {
        return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
      }
    }
    #endregion
    public ReportingTaskReportHistories History
    {
      get
      {
        // A new history collection is built on every read; nothing is cached in a field.
        ReportingTaskReportHistories history = this.Root().Factory.CreateReportingTaskReportHistories(this.Root(), this);
        return history;
      }
    }
    #region ProjectTaskID

    /// <summary>
    /// Reads and writes the IDReportingTask column value directly, without OnAccess, CanChange or
    /// SetChanged.
    /// </summary>
    public System.Guid ProjectTaskID
    {
      get
      {
        return m_IDReportingTask;
      }
      internal set
      {
        m_IDReportingTask = value;
      }
    }
    #endregion
    #region ProjectTask

    public ProjectTask ProjectTask
    {
      get
      {
        // Looks in the root's cache first; if nothing there is a ProjectTask, a ProjectTasks
        // collection with no parent is filled with a filter on the upper-case ID and indexed by
        // the GUID. An empty GUID throws EmptyMemberPropertyException.
        if (m_IDReportingTask != System.Guid.Empty)
        {
          AlnoLix.Tree.ITreeBase Item = this.Root().Cache.GetObject(m_IDReportingTask);
          if (Item is ProjectTask)
            return (ProjectTask)Item;
          ProjectTasks items = this.Root().Factory.CreateProjectTasks(null, IsReadOnly);
          items.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDReportingTask.ToString().ToUpper() + "'");
          return items[m_IDReportingTask];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectTask");
      }
      set
      {
        // OnAccess runs only when the root allows setters to refresh members. If CanChange(true)
        // fails the assignment is ignored; null throws DWCoreEmptyArgumentException and a task
        // from another root throws InconsistentMemberPropertyException, in both cases before
        // SetChanged.
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          if ((value != null))
          {
            if (this.Root() == value.Root())
            {
              m_IDReportingTask = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectTask");
          }
          SetChanged();
        }
      }
    }

    #endregion
    #region ReportingTaskListviews

    public ReportingTaskListviews ReportingTaskListviews
    {
      get
      {
        // Created once, and only after the object has an ID; before that the getter returns null.
        // The second Init argument is true only when the object is not new.
        if (m_ReportingTaskListviews == null && Identification() != System.Guid.Empty)
        {
          m_ReportingTaskListviews = this.Root().Factory.CreateReportingTaskListviews(this, IsReadOnly);
          m_ReportingTaskListviews.Init(DataObjectBase.WC_PREFIX + "IDReportingTaskReport='" + Identification().ToString().ToUpper() + "'", IsNew == false);
        }
        return m_ReportingTaskListviews;
      }
    }
    #endregion
    #region ReportingTaskPOVs

    public ReportingTaskPOVs ReportingTaskPOVs
    {
      get
      {
        // Built like ReportingTaskListviews with the same IDReportingTaskReport filter, and
        // likewise null while the ID is empty.
        if (m_ReportingTaskPOVs == null && Identification() != System.Guid.Empty)
        {
          m_ReportingTaskPOVs = this.Root().Factory.CreateReportingTaskPOVs(this, IsReadOnly);
          m_ReportingTaskPOVs.Init(DataObjectBase.WC_PREFIX + "IDReportingTaskReport='" + Identification().ToString().ToUpper() + "'", IsNew == false);
        }
        return m_ReportingTaskPOVs;
      }
    }
    #endregion
    #endregion
  }
}
