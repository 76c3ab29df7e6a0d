using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace AlnoLix_ComTree60
{
  /// <summary>
  /// The history collection object for data type ProjectRegisterredRolePermission. Holds the individual <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> objects.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  [System.Runtime.InteropServices.Guid("bdc8d62b-bdc5-4559-aecc-53c4720e98b8")]
  [System.ComponentModel.Description(@"The history collection object for data type ProjectRegisterredRolePermission")]
  public class ProjectRegisterredRolePermissionHistories : DictionaryBase
  {

    private IDictionary m_diction;
    private Root m_Root;
    private DataObjectBase m_Parent;


    #region Constructor

    internal ProjectRegisterredRolePermissionHistories(Root root)
    {
      // The collection is cast to its own IDictionary so that adds and lookups go through
      // DictionaryBase's IDictionary members, which store into the inner Hashtable and run the
      // OnInsert/OnValidate hooks.
      this.m_diction = this;
      m_Root = root;
    }

    #endregion

    /// <summary>
    /// Tests if the member with the long/Key key is contained in this collection.
    /// </summary>
    /// <param name="key">The long/Key to be tested</param>
    /// <returns>Returns true if a memeber with key long/Key exists in this collection, otherwise false.</returns>
    [System.Runtime.InteropServices.DispIdAttribute(50000)]
    [System.ComponentModel.Description(@"Tests if the member with the long/Key key is contained in this collection.")] 
    public bool Contains(long key)
    {
      return this.m_diction.Contains(key);
    }

    /// <summary>
    /// This method is empty and does nothing. It prevents from being executed.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(50001)]
    [System.ComponentModel.Description(@"This method is empty and does nothing. It prevents from being executed.")] 
    public new void Clear()
    {
      //Do not allow to clear the collection; do nothing
    }

    [System.Runtime.InteropServices.DispIdAttribute(50002)]
    [System.ComponentModel.Description(@"Init the collection with the object related to the parent only")]
    public void Init(DataObjectBase Parent)
    {
      try
      {
        // A null Parent keeps the previously set parent. If none was ever set, GetMembers fails on
        // m_Parent and the failure reaches the caller wrapped in COMTreeException.
        if (Parent != null)
          m_Parent = Parent;
        InitializeCollection();
      }
      catch (Exception ex)
      {
        // Any failure while loading, including data access errors, is rethrown as COMTreeException
        // so that COM clients see a single exception type.
        throw new COMTreeException(ex);
      }

    }

    /// <summary>
    /// The virtual method starts the initialize of the collection.
    /// </summary>
    protected virtual bool InitializeCollection()
    {
      // Rows are loaded only while the collection is empty. Because Clear does nothing, a later
      // Init on a filled collection never reloads and does not pick up a changed parent's rows.
      if (this.Count == 0)
      {
        this.GetMembers();
        return true;
      }
      else
        return false;
    }


    /// <summary>
    /// Retrieves Members from a Collection.
    /// </summary>
    private void GetMembers()
    {
      try
      {
        System.Data.DataTable datatbl;
        // The parent's identification is upper-cased before the query, so lookups do not depend on
        // the case of the stored ID string.
        datatbl = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
        foreach (System.Data.DataRow row in datatbl.Rows)
        {
          // CreateMember always returns an object here; the null check only matters if a derived
          // path returns null.
          ProjectRegisterredRolePermissionHistory obj1 = CreateMember(row);
          if (obj1 != null)
            AddMemberToCollection(obj1);
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }

    }


    /// <summary>
    /// Inserts the passed in ProjectRegisterredRolePermissionHistory object.
    /// </summary>
    /// <param name="Obj">The ProjectRegisterredRolePermissionHistory object to add.</param>
    internal void AddMemberToCollection(ProjectRegisterredRolePermissionHistory Obj)
    {
      // Entries are keyed by StampVersion. Two rows with the same version make the underlying
      // Hashtable throw ArgumentException, which aborts the rest of the load.
      m_diction.Add(Obj.StampVersion, Obj);
    }

    /// <summary>
    /// Returns a <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> by index. Returns null if no ProjectRegisterredRolePermissionHistory with the given index was found.
    /// </summary>
    /// <param name="index">The index of the Item.</param>
    [DispId(50010)]
    [Description("Returns a ProjectRegisterredRolePermissionHistory by index. Returns null if no ProjectRegisterredRolePermissionHistory with the given index was found.")]
    public ProjectRegisterredRolePermissionHistory Item(int index)
    {
      // This is a linear walk in the Hashtable's enumeration order, which is hash order, not load
      // order or version order. Index 0 is therefore not necessarily the oldest or newest entry. A
      // negative index or one at or past Count returns null.
      int counter = -1;
      ProjectRegisterredRolePermissionHistory hist = null;
      ProjectRegisterredRolePermissionHistoriesEnumerator iEnum = this.GetEnumerator();
      while (iEnum.MoveNext())
      {
        counter++;
        hist = iEnum.Current;
        if (counter == index)
          return hist;
      }

      return null;
    }

    /// <summary>
    /// Gets an enumerator for enumerating the ProjectRegisterredRolePermissionHistories in the collection.
    /// </summary>
    /// <returns>An enumerator of the type <see cref="ProjectRegisterredRolePermissionHistories.ProjectRegisterredRolePermissionHistoriesEnumerator">ProjectRegisterredRolePermissionHistories.ProjectRegisterredRolePermissionHistoriesEnumerator</see> for the ProjectRegisterredRolePermissionHistories collection.</returns>
    new private ProjectRegisterredRolePermissionHistoriesEnumerator GetEnumerator()
    {
      return new ProjectRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
    }

    /// <summary>
    /// Enumerates the <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> objects of the collection.
    /// </summary>
    public class ProjectRegisterredRolePermissionHistoriesEnumerator
    {
      private IEnumerator baseEnumerator;

      #region Documented interface members

      /// <summary>
      /// Constructor requires as input the base enumerator of a ProjectRegisterredRolePermissionHistories.
      /// </summary>
      public ProjectRegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
      {
        this.baseEnumerator = baseEnum;
      }

      /// <summary>
      /// Sets the next enumerator corresponding to the next <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> within the <see cref="ProjectRegisterredRolePermissionHistories">ProjectRegisterredRolePermissionHistories</see>.
      /// </summary>
      public bool MoveNext()
      {
        return baseEnumerator.MoveNext();
      }

      /// <summary>
      /// Returns the current <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> in the <see cref="ProjectRegisterredRolePermissionHistories">ProjectRegisterredRolePermissionHistories collection</see>.
      /// </summary>

      public ProjectRegisterredRolePermissionHistory Current
      {
        get
        {
          object current = baseEnumerator.Current;
          // The base enumerator walks the inner Hashtable and yields DictionaryEntry pairs. The
          // history object is the Value; the Key is its StampVersion.
          return (ProjectRegisterredRolePermissionHistory)((System.Collections.DictionaryEntry)current).Value;
        }
      }

      /// <summary>
      /// Resets it's position so that the next MoveNext() moves to the first.
      /// </summary>
      public void Reset()
      {
        baseEnumerator.Reset();
      }
      #endregion
    }


    protected internal ProjectRegisterredRolePermissionHistory CreateMember(System.Data.DataRow dr) 
    {
      // Each history shares the collection's root and parent, and its stamp fields are filled from
      // the row before it is added.
      ProjectRegisterredRolePermissionHistory hist = new ProjectRegisterredRolePermissionHistory(m_Root, m_Parent);
      if (hist != null)
        hist.RefreshStamp(dr);
      return hist;
    }

    /// <summary>
    /// Returns a <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> by time stamp.Returns null if no ProjectRegisterredRolePermissionHistory with the correct timestamp was found.
    /// </summary>
    /// <param name="Index">The timestamp of the ProjectRegisterredRolePermissionHistory.</param>
    [DispId(50011)]
    [Description("Returns a ProjectRegisterredRolePermissionHistory by time stamp.Returns null if no ProjectRegisterredRolePermissionHistory with the correct timestamp was found.")]
    public ProjectRegisterredRolePermissionHistory ItemByTime(System.DateTime Index)
    {
      return TimeStamp(Index);
    }

    private ProjectRegisterredRolePermissionHistory TimeStamp(DateTime TimeStamp)
    {
      ProjectRegisterredRolePermissionHistory hist = null;
      ProjectRegisterredRolePermissionHistoriesEnumerator iEnum = this.GetEnumerator();
      while (iEnum.MoveNext())
      {
        hist = iEnum.Current;
        // DateTime.Equals compares ticks exactly, so a timestamp that differs by even one tick,
        // for example one with its milliseconds truncated, finds nothing.
        if (hist != null)
          if (hist.StampTime.Equals(TimeStamp) == true)
            return hist;
      }

      return null;
    }

    /// <summary>
    /// Returns a <see cref="ProjectRegisterredRolePermissionHistory">ProjectRegisterredRolePermissionHistory</see> by version. Returns null if no ProjectRegisterredRolePermissionHistory with the given version was found.
    /// </summary>
    /// <param name="Version">The version of the ProjectRegisterredRolePermissionHistory.</param>

    [DispId(50012)]
    [Description("Returns a ProjectRegisterredRolePermissionHistory by version. Returns null if no ProjectRegisterredRolePermissionHistory with the given version was found.")]
    public ProjectRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
    {
      ProjectRegisterredRolePermissionHistory hist = null;
      ProjectRegisterredRolePermissionHistoriesEnumerator iEnum = this.GetEnumerator();
      while (iEnum.MoveNext())
      {
        hist = iEnum.Current;

        // The versions are compared directly on each entry without a Hashtable lookup, so the int
        // parameter matches regardless of how the key was boxed.
        if (hist.StampVersion == Version)
          return hist;
      }

      return null;
    }
  }
}
