/*
 * Loads one parent object's stored history versions and exposes them to COM as a dictionary keyed
 * by each entry's StampVersion. Init records the parent, and only while the collection is empty
 * does GetMembers ask m_Root.Data for the parent's history rows, building each member through
 * CreateMember. Lookups by position, time and version all walk the same typed enumerator over the
 * dictionary entries. Until Init has run with a parent, every lookup returns null, and a later
 * Init does not reload a filled collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [Description("The history collection object for data type AleaRegisterredRolePermission")]
  [Guid("b0f56e7c-ddbb-4820-8816-4b90a91c0f39")]
  public class AleaRegisterredRolePermissionHistories : DictionaryBase
  {
    /// <summary>
    /// Points at this same object seen as IDictionary, so Add and Contains go through
    /// DictionaryBase's interface methods and its inner hashtable.
    /// </summary>
    private IDictionary m_diction;
    private Root m_Root;
    /// <summary>
    /// Handed to every member this collection creates; it stays null until Init receives a non-null
    /// parent.
    /// </summary>
    private DataObjectBase m_Parent;

    internal AleaRegisterredRolePermissionHistories(Root root)
    {
      this.m_diction = this;
      this.m_Root = root;
    }

    [DispId(50000)]
    [Description("Tests if the member with the long/Key key is contained in this collection.")]
    public bool Contains(long key)
    {
      return this.m_diction.Contains(key);
    }

    [Description("This method is empty and does nothing. It prevents from being executed.")]
    [DispId(50001)]
    public void Clear()
    {
    }

    [Description("Init the collection with the object related to the parent only")]
    [DispId(50002)]
    public void Init(DataObjectBase Parent)
    {
      try
      {
        // A null argument keeps the parent from an earlier call instead of clearing it, and with
        // no parent at all the query below fails and is rethrown wrapped in COMTreeException.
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
      // Returning false without querying keeps the first load, so Init on a filled collection
      // changes nothing.
      if (this.Count != 0)
        return false;
      this.GetMembers();
      return true;
    }

    private void GetMembers()
    {
      try
      {
        // The parent's identification is turned into upper-case text before the query, and each
        // returned row becomes at most one member.
        foreach (DataRow row in (InternalDataCollectionBase) this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper()).Rows)
        {
          AleaRegisterredRolePermissionHistory Obj = this.CreateMember(row);
          if (Obj != null)
            this.AddMemberToCollection(Obj);
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    internal void AddMemberToCollection(AleaRegisterredRolePermissionHistory Obj)
    {
      // The hashtable rejects a repeated key, so two rows with the same StampVersion make Add
      // throw after the earlier rows were already added.
      this.m_diction.Add(Obj.StampVersion, Obj);
    }

    [Description("Returns a AleaRegisterredRolePermissionHistory by index. Returns null if no AleaRegisterredRolePermissionHistory with the given index was found.")]
    [DispId(50010)]
    public AleaRegisterredRolePermissionHistory Item(int index)
    {
      // Counting starts at -1 so the first enumerated entry is position 0; with three members,
      // index 2 gives the third and index 3 or -1 gives null. Position follows hashtable
      // enumeration order, not version order.
      int num1 = -1;
      AleaRegisterredRolePermissionHistory registerredRolePermissionHistory = null;
      var registerredRolePermissionHistoriesEnumerator = this.GetEnumerator();
      while (registerredRolePermissionHistoriesEnumerator.MoveNext())
      {
        num1++;
        registerredRolePermissionHistory = registerredRolePermissionHistoriesEnumerator.Current;
        if (num1 == index)
          return registerredRolePermissionHistory;
      }
      return null;
    }

    private AleaRegisterredRolePermissionHistoriesEnumerator GetEnumerator()
    {
      return new AleaRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
    }

    [Description("Returns a AleaRegisterredRolePermissionHistory by time stamp.Returns null if no AleaRegisterredRolePermissionHistory with the correct timestamp was found.")]
    [DispId(50011)]
    public AleaRegisterredRolePermissionHistory ItemByTime(DateTime Index)
    {
      return this.TimeStamp(Index);
    }

    private AleaRegisterredRolePermissionHistory TimeStamp(DateTime TimeStamp)
    {
      AleaRegisterredRolePermissionHistory registerredRolePermissionHistory = null;
      var registerredRolePermissionHistoriesEnumerator = this.GetEnumerator();
      while (registerredRolePermissionHistoriesEnumerator.MoveNext())
      {
        registerredRolePermissionHistory = registerredRolePermissionHistoriesEnumerator.Current;
        // Returns the first entry, in enumeration order, whose StampTime equals the argument
        // exactly.
        if (registerredRolePermissionHistory != null && registerredRolePermissionHistory.StampTime.Equals(TimeStamp))
          return registerredRolePermissionHistory;
      }
      return null;
    }

    [DispId(50012)]
    [Description("Returns a AleaRegisterredRolePermissionHistory by version. Returns null if no AleaRegisterredRolePermissionHistory with the given version was found.")]
    public AleaRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
    {
      AleaRegisterredRolePermissionHistory registerredRolePermissionHistory = null;
      var registerredRolePermissionHistoriesEnumerator = this.GetEnumerator();
      while (registerredRolePermissionHistoriesEnumerator.MoveNext())
      {
        registerredRolePermissionHistory = registerredRolePermissionHistoriesEnumerator.Current;
        if (registerredRolePermissionHistory.StampVersion == Version)
          return registerredRolePermissionHistory;
      }
      return null;
    }

    protected internal AleaRegisterredRolePermissionHistory CreateMember(DataRow dr)
    {
      // Each member shares the collection's root and parent, and RefreshStamp fills its stamp
      // fields from the row.
      AleaRegisterredRolePermissionHistory registerredRolePermissionHistory = new AleaRegisterredRolePermissionHistory(this.m_Root, this.m_Parent);
      if (registerredRolePermissionHistory != null)
        registerredRolePermissionHistory.RefreshStamp(dr);
      return registerredRolePermissionHistory;
    }

    public class AleaRegisterredRolePermissionHistoriesEnumerator
    {
      private IEnumerator baseEnumerator;

      public AleaRegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
      {
        this.baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      public AleaRegisterredRolePermissionHistory Current
      {
        get
        {
          // Unwraps the hashtable's DictionaryEntry and casts its value; reading this before
          // MoveNext or past the end throws as the underlying enumerator does.
          return (AleaRegisterredRolePermissionHistory) ((DictionaryEntry) this.baseEnumerator.Current).Value;
        }
      }

      public void Reset()
      {
        this.baseEnumerator.Reset();
      }
    }
  }
}
