/*
 * Gathers the saved history versions of a single parent object into a COM-visible dictionary whose
 * keys are the members' StampVersion values. Init stores the parent and triggers a load only when
 * nothing is held yet; the load queries m_Root.Data for history rows and turns each into a
 * SsoManualUserRoleHistory via CreateMember. Item, ItemByTime and GetHistoryByVersion are linear
 * searches over one typed enumerator. Nothing can be found before a successful Init, and repeating
 * Init leaves an already loaded collection as it is.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60
{
  [Guid("c3d7b902-7bc4-41d3-9e83-b2ecef1deba6")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [Description("The history collection object for data type SsoManualUserRole")]
  [ComVisible(true)]
  public class SsoManualUserRoleHistories : DictionaryBase
  {
    /// <summary>
    /// The collection itself cast to IDictionary, giving access to DictionaryBase's interface Add
    /// and Contains, which store in its inner hashtable.
    /// </summary>
    private IDictionary m_diction;
    private Root m_Root;
    /// <summary>
    /// Passed into each created member; only Init assigns it, and only with a non-null value.
    /// </summary>
    private DataObjectBase m_Parent;

    internal SsoManualUserRoleHistories(Root root)
    {
      this.m_diction = this;
      this.m_Root = root;
    }

    [Description("Tests if the member with the long/Key key is contained in this collection.")]
    [DispId(50000)]
    public bool Contains(long key)
    {
      return this.m_diction.Contains(key);
    }

    [Description("This method is empty and does nothing. It prevents from being executed.")]
    [DispId(50001)]
    public void Clear()
    {
    }

    [DispId(50002)]
    [Description("Init the collection with the object related to the parent only")]
    public void Init(DataObjectBase Parent)
    {
      try
      {
        // Passing null retains whatever parent an earlier call set; if none was ever set, the load
        // fails and the error surfaces as COMTreeException.
        if (Parent != null)
          this.m_Parent = Parent;
        this.InitializeCollection();
      }
      catch (Exception ex)
      {
        throw new COMTreeException(ex);
      }
    }

    protected virtual bool InitializeCollection()
    {
      // A non-empty collection is left untouched and no query is made.
      if (this.Count != 0)
        return false;
      this.GetMembers();
      return true;
    }

    private void GetMembers()
    {
      try
      {
        // Rows are selected by the parent's object type and its identification as upper-case text.
        foreach (DataRow row in (InternalDataCollectionBase) this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper()).Rows)
        {
          SsoManualUserRoleHistory Obj = this.CreateMember(row);
          if (Obj != null)
            this.AddMemberToCollection(Obj);
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    internal void AddMemberToCollection(SsoManualUserRoleHistory Obj)
    {
      // Keys must be unique in the hashtable, so a duplicate StampVersion throws here and leaves
      // the rows added so far in place.
      this.m_diction.Add(Obj.StampVersion, Obj);
    }

    [DispId(50010)]
    [Description("Returns a SsoManualUserRoleHistory by index. Returns null if no SsoManualUserRoleHistory with the given index was found.")]
    public SsoManualUserRoleHistory Item(int index)
    {
      // Position 0 is the first enumerated entry because the counter begins at -1; for two
      // members, index 1 returns the second while 2 returns null. The order is the hashtable's,
      // not sorted by version.
      int num1 = -1;
      SsoManualUserRoleHistory manualUserRoleHistory = null;
      var manualUserRoleHistoriesEnumerator = this.GetEnumerator();
      while (manualUserRoleHistoriesEnumerator.MoveNext())
      {
        num1++;
        manualUserRoleHistory = manualUserRoleHistoriesEnumerator.Current;
        if (num1 == index)
          return manualUserRoleHistory;
      }
      return null;
    }

    private SsoManualUserRoleHistoriesEnumerator GetEnumerator()
    {
      return new SsoManualUserRoleHistoriesEnumerator(base.GetEnumerator());
    }

    [DispId(50011)]
    [Description("Returns a SsoManualUserRoleHistory by time stamp.Returns null if no SsoManualUserRoleHistory with the correct timestamp was found.")]
    public SsoManualUserRoleHistory ItemByTime(DateTime Index)
    {
      return this.TimeStamp(Index);
    }

    private SsoManualUserRoleHistory TimeStamp(DateTime TimeStamp)
    {
      SsoManualUserRoleHistory manualUserRoleHistory = null;
      var manualUserRoleHistoriesEnumerator = this.GetEnumerator();
      while (manualUserRoleHistoriesEnumerator.MoveNext())
      {
        manualUserRoleHistory = manualUserRoleHistoriesEnumerator.Current;
        // The first member whose StampTime equals the requested value exactly is returned.
        if (manualUserRoleHistory != null && manualUserRoleHistory.StampTime.Equals(TimeStamp))
          return manualUserRoleHistory;
      }
      return null;
    }

    [DispId(50012)]
    [Description("Returns a SsoManualUserRoleHistory by version. Returns null if no SsoManualUserRoleHistory with the given version was found.")]
    public SsoManualUserRoleHistory GetHistoryByVersion(int Version)
    {
      SsoManualUserRoleHistory manualUserRoleHistory = null;
      var manualUserRoleHistoriesEnumerator = this.GetEnumerator();
      while (manualUserRoleHistoriesEnumerator.MoveNext())
      {
        manualUserRoleHistory = manualUserRoleHistoriesEnumerator.Current;
        if (manualUserRoleHistory.StampVersion == Version)
          return manualUserRoleHistory;
      }
      return null;
    }

    protected internal SsoManualUserRoleHistory CreateMember(DataRow dr)
    {
      // RefreshStamp copies the row's stamp data into a member bound to this collection's root and
      // parent.
      SsoManualUserRoleHistory manualUserRoleHistory = new SsoManualUserRoleHistory(this.m_Root, this.m_Parent);
      if (manualUserRoleHistory != null)
        manualUserRoleHistory.RefreshStamp(dr);
      return manualUserRoleHistory;
    }

    public class SsoManualUserRoleHistoriesEnumerator
    {
      private IEnumerator baseEnumerator;

      public SsoManualUserRoleHistoriesEnumerator(IEnumerator baseEnum)
      {
        this.baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      public SsoManualUserRoleHistory Current
      {
        get
        {
          // Casts the value of the current DictionaryEntry; accessing it outside a valid position
          // throws as the base enumerator does.
          return (SsoManualUserRoleHistory) ((DictionaryEntry) this.baseEnumerator.Current).Value;
        }
      }

      public void Reset()
      {
        this.baseEnumerator.Reset();
      }
    }
  }
}
