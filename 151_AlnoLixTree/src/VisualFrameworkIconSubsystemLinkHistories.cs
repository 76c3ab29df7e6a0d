/*
 * Loads and holds the history records of one parent data object, keyed by each record's version
 * number. Init stores the root and parent and, if the collection is empty, asks the root's data
 * layer for the parent's history rows. Each row is turned into a record through the root's factory
 * and added. Lookups by position, time stamp or version walk a typed enumerator over the
 * dictionary entries, and the collection stays empty until Init is called.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
  public class VisualFrameworkIconSubsystemLinkHistories : System.Collections.DictionaryBase
  {

    /// <summary>
    /// The selected collection as IDictionary.
    /// </summary>
    private System.Collections.IDictionary m_diction = null;

    /// <summary>
    /// Root/GA Class for the collections.
    /// </summary>
    private Root m_Root = null;

    /// <summary>
    /// Parent of the collection.
    /// </summary>
    private DataObjectBase m_Parent = null;

    #region Constructors

    internal VisualFrameworkIconSubsystemLinkHistories()
    {
      // DictionaryBase implements IDictionary members such as Add and Contains explicitly, so they
      // are reached through this interface-typed reference to the instance itself.
      m_diction = this;
    }

    #endregion

    #region Methods

    public bool Contains(long key)
    {
      return this.m_diction.Contains(key);
    }

    public void Clear()
    {
    }

    public void Init(Root root, DataObjectBase Parent)
    {
      m_Root = root;
      // A null Parent keeps whatever parent was stored before, and GetMembers then queries that
      // one.
      if (Parent != null)
      {
        m_Parent = Parent;
      }
      InitializeCollection();
    }

    /// <summary>
    /// Gets the members for the collection.
    /// </summary>
    protected virtual bool InitializeCollection()
    {
      // Loading only when empty means a repeated Init on a filled collection neither reloads nor
      // replaces the records.
      if (this.Count == 0)
      {
        // only do this one time
        GetMembers();
        return true;
      }
      return false;
    }

    private void GetMembers()
    {
      try
      {
        // The parent's identification is passed as upper-cased text, and each returned row becomes
        // at most one record.
        DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

        foreach (DataRow dr in dt.Rows)
        {
          VisualFrameworkIconSubsystemLinkHistory obj = CreateMember(dr);
          if (obj != null)
          {
            AddMemberToCollection(obj);
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    internal void AddMemberToCollection(VisualFrameworkIconSubsystemLinkHistory Obj)
    {
      // The key is the record's StampVersion, so a second record with the same version makes Add
      // throw, and the load stops partway through.
      m_diction.Add(Obj.StampVersion, Obj);
    }


    public VisualFrameworkIconSubsystemLinkHistory this[int index]
    {
      get
      {
        // Starting at -1 makes the first entry index 0, so index 2 returns the third entry in the
        // dictionary's enumeration order. A negative or too-large index returns null.
        int cnt = -1;
        VisualFrameworkIconSubsystemLinkHistory obj = null;
        VisualFrameworkIconSubsystemLinkHistoriesEnumerator enumobj = GetEnumerator();
        while (enumobj.MoveNext())
        {
          cnt++;
          obj = enumobj.Current;
          if (cnt == index)
          {
            return obj;
          }
        }
        return null;
      }
    }

    private VisualFrameworkIconSubsystemLinkHistoriesEnumerator GetEnumerator()
    {
      return new VisualFrameworkIconSubsystemLinkHistoriesEnumerator(base.GetEnumerator());
    }


    public VisualFrameworkIconSubsystemLinkHistory this[DateTime Index]
    {
      get { return this.TimeStamp(Index); }
    }

    private VisualFrameworkIconSubsystemLinkHistory TimeStamp(DateTime TimeStamp)
    {
      VisualFrameworkIconSubsystemLinkHistory obj = null;
      VisualFrameworkIconSubsystemLinkHistoriesEnumerator enumobj = GetEnumerator();
      while (enumobj.MoveNext())
      {
        obj = enumobj.Current;
        if (obj != null)
        {
          // Only an exact DateTime match counts, and the first match in enumeration order is
          // returned.
          if (obj.StampTime.Equals(TimeStamp))
          {
            return obj;
          }
        }
      }
      return null;
    }

    public VisualFrameworkIconSubsystemLinkHistory GetHistoryByVersion(int Version)
    {
      VisualFrameworkIconSubsystemLinkHistory obj = null;
      VisualFrameworkIconSubsystemLinkHistoriesEnumerator enumobj = GetEnumerator();
      while (enumobj.MoveNext())
      {
        obj = enumobj.Current;
        if (obj.StampVersion == Version)
        {
          return obj;
        }
      }
      return null;
    }

    protected internal VisualFrameworkIconSubsystemLinkHistory CreateMember(DataRow dr)
    {
      // When the factory returns null, no stamp is read and GetMembers skips that row.
      VisualFrameworkIconSubsystemLinkHistory obj = m_Root.Factory.CreateVisualFrameworkIconSubsystemLinkHistory(m_Root, m_Parent);
      if (obj != null)
      {
        obj.RefreshStamp(dr);
      }
      return obj;
    }

    #endregion



    public class VisualFrameworkIconSubsystemLinkHistoriesEnumerator
    {
      private System.Collections.IEnumerator baseEnumerator;

      public VisualFrameworkIconSubsystemLinkHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
      {
        baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return baseEnumerator.MoveNext();
      }

      public VisualFrameworkIconSubsystemLinkHistory Current
      {
        get
        {
          object obj = baseEnumerator.Current;
          // The base enumerator yields DictionaryEntry pairs, and the record is the entry's Value.
          return (VisualFrameworkIconSubsystemLinkHistory)((System.Collections.DictionaryEntry)obj).Value;
        }
      }

      public void Reset()
      {
        baseEnumerator.Reset();
      }
    }
  }
}
