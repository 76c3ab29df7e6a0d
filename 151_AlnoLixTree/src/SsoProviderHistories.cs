/*
 * Loads the history records of one parent object into a dictionary keyed by stamp version, and
 * offers lookup by position, timestamp or version. Init stores the root and parent, then fills the
 * collection from rows returned by the root's data layer, but only while it is still empty. Each
 * row becomes an item through the root's factory. All lookups walk the entries with a typed
 * enumerator that unwraps each DictionaryEntry value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
  public class SsoProviderHistories : DictionaryBase
  {
    /// <summary>
    /// Points at this instance itself, so Contains and Add go through the IDictionary interface of
    /// the base class.
    /// </summary>
    IDictionary m_diction;

    Root m_Root;
    DataObjectBase m_Parent;

    internal SsoProviderHistories()
      : base()
    {
      m_diction = this;
    }

    public bool Contains(long key)
    {
      return m_diction.Contains(key);
    }

    public void Clear()
    {
    }

    public void Init(Root root, DataObjectBase Parent)
    {
      m_Root = root;
      // A null parent leaves any earlier parent in place, and GetMembers then queries with that
      // one.
      if (Parent != null)
        m_Parent = Parent;
      InitializeCollection();
    }

    protected virtual bool InitializeCollection()
    {
      // Loads only into an empty collection, so a repeated Init does not add rows twice; the
      // result tells whether a load ran.
      if (Count == 0)
      {
        GetMembers();
        return true;
      }
      return false;
    }

    private void GetMembers()
    {
      try
      {
        //use connection from root
        DataTable selectResult = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

        SsoProviderHistory historyItem = null;
        foreach (DataRow dr in selectResult.Rows)
        {
          historyItem = CreateMember(dr);
          if (historyItem != null)
            AddMemberToCollection(historyItem);
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    internal void AddMemberToCollection(SsoProviderHistory Obj)
    {
      // Keyed by StampVersion, so two rows with the same version make the dictionary Add throw an
      // ArgumentException.
      m_diction.Add(Obj.StampVersion, Obj);
    }

    public SsoProviderHistory this[int index]
    {
      get
      {
        // Counts entries in enumeration order, which need not match the order rows were added; a
        // negative index or one past the end returns null.
        int i = -1;
        SsoProviderHistory current = null;
        SsoProviderHistoriesEnumerator enumerator = GetEnumerator();
        while (enumerator.MoveNext())
        {
          i++;
          current = enumerator.Current;
          if (i == index)
          {
            return current;
          }
        }
        return null;
      }
    }

    private SsoProviderHistoriesEnumerator GetEnumerator()
    {
      return new SsoProviderHistoriesEnumerator(base.GetEnumerator());
    }

    public SsoProviderHistory this[DateTime Index]
    {
      get
      {
        return TimeStamp(Index);
      }
    }

    private SsoProviderHistory TimeStamp(DateTime TimeStamp)
    {
      SsoProviderHistory result = null;
      SsoProviderHistoriesEnumerator enumerator = GetEnumerator();
      while (enumerator.MoveNext())
      {
        result = enumerator.Current;
        if (result != null)
        {
          // Needs an exact DateTime match, ticks included; the first matching entry is returned.
          if (result.StampTime.Equals(TimeStamp))
            return result;
        }
      }
      return null;
    }

    public SsoProviderHistory GetHistoryByVersion(int Version)
    {
      SsoProviderHistory result = null;
      SsoProviderHistoriesEnumerator enumerator = GetEnumerator();
      while (enumerator.MoveNext())
      {
        result = enumerator.Current;
        if (result.StampVersion == Version)
          return result;
      }
      return null;
    }

    #region Diction Class
    public class SsoProviderHistoriesEnumerator
    {
      IEnumerator baseEnumerator;

      public SsoProviderHistoriesEnumerator(IEnumerator baseEnum)
      {
        baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return baseEnumerator.MoveNext();
      }

      public SsoProviderHistory Current
      {
        get
        {
          // Each base entry is a DictionaryEntry whose Value holds the history item.
          DictionaryEntry kvp = (DictionaryEntry)baseEnumerator.Current;
          return (SsoProviderHistory)kvp.Value;
        }
      }

      public void Reset()
      {
        baseEnumerator.Reset();
      }
    }

    #endregion

    #region internal

    protected internal SsoProviderHistory CreateMember(DataRow dr)
    {
      // The factory may return null; then no stamp is loaded and GetMembers skips the row.
      SsoProviderHistory member = m_Root.Factory.CreateSsoProviderHistory(m_Root, m_Parent);
      if (member != null)
        member.RefreshStamp(dr);

      return member;
    }
    #endregion
  }
}
