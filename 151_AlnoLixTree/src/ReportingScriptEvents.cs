using System;
using AlnoLix.Tools.Log;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Typed collection of ReportingScriptEvent objects. Members are held in m_diction keyed by GUID,
  /// and m_orderlist, when present, fixes their positions.
  /// </summary>
  public class ReportingScriptEvents : DataCollectionBase
  {
    protected internal ReportingScriptEvents(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

    /// <summary>
    /// Returns a ReportingScriptEvent by its identification
    /// </summary>
    /// <param name="key">The object's identification (GUID)</param>
    /// <returns>ReportingScriptEvent</returns>
    public ReportingScriptEvent this[System.Guid key]
    {
      get 
      {
        CheckTimeStamp();
        OnAccess();
        // A missing key gives null here; it only becomes an exception when the root's
        // IndexerThrowsException is set.
        object obj = m_diction[key];
        if (obj == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
        }
        return (ReportingScriptEvent)obj;
      }
    }

    public ReportingScriptEvent this[int Index] // Not very efficient, if the collection is big
    {
      get
      {
        // Without an ordering list, the position is the dictionary's enumeration order, so every
        // call walks from the start. An Index out of range, negative included, returns null.
        int i = -1;
        ReportingScriptEvent rplmp = null;
        if (m_orderlist == null)
        {
          foreach (ReportingScriptEvent rpls in this)
          {
            i++;
            rplmp = rpls;
            if (i == Index)
            {
              return rplmp;
            }
          }
        }
        else
        {
          // When the position lies past the known order, members not yet listed are appended in
          // dictionary order. Positions already handed out stay the same.
          if (Index >= m_orderlist.Count)
          {
            //Fill in the ordering array
            DataObjectBase dob; Guid ID;
            foreach (DictionaryEntry rplsp in m_diction)
            {
              dob = (DataObjectBase)rplsp.Value;
              ID = dob.Identification();

              if (!m_orderlist.ContainsValue(ID))
              {
                m_orderlist.Add(m_orderlist.Count, dob.Identification());
              }
            }
          }
          // Use the ordering array
          if (Index < m_orderlist.Count)
          {
            Guid guidKey = m_orderlist[Index];

            // Goes through the GUID indexer, so the timestamp check and the throw setting apply
            // here too.
            return this[guidKey];
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Returns an enumerator for the ReportingScriptEvents
    /// </summary>
    /// <returns></returns>
    public ReportingScriptEventsEnumerator GetEnumerator()
    {
      CheckTimeStamp();
      OnAccess();
      return new ReportingScriptEventsEnumerator(base.GetEnumerator());
    }

    /// <summary>
    /// <para> Returns a collection object of deleted ReportingScriptEvent objects (a trash can) available for undeleting
    /// </para>
    /// <para> Returns NULL if there are no deleted ReportingScriptEvent objects available for undeleting
    /// </para>
    /// </summary>
    public ReportingScriptEvents RummageTrashcan()
    {
      CheckTimeStamp();
      OnAccess();
      // The trash collection has no parent and is read-only. It shares the root and the where
      // clause, so Refresh loads deleted items for the same filter.
      ReportingScriptEvents rplss = new ReportingScriptEvents(null, true);
      rplss.m_isTrash = true;
      rplss.Root(Root());
      rplss.m_WhereClause = m_WhereClause;
      foreach (object rplssp in m_trashcan)
      {
        ReportingScriptEvent rplso = (ReportingScriptEvent)((DictionaryEntry)rplssp).Value;
        if (rplso != null)
          rplss.m_diction.Add(rplso.Identification(), rplso);
      }
      // The database is only queried when the in-memory trashcan is empty. What it returns is kept
      // in m_trashcan, so a later call does not query again.
      if (rplss.Count == 0)
      {
        try
        {
          rplss.Refresh(true);
          foreach (ReportingScriptEvent rplsl in rplss)
          {
            m_trashcan[rplsl.Identification()] = rplsl;
          }
        }
        catch (Exception e)
        {
          // A failed refresh is only logged; the collection stays empty and the method returns
          // null.
          LOG.WriteError(e);
        }
      }
      if (rplss.Count == 0)
        return null;
      return rplss;
    }

    /// <summary>
    /// <para> Returns a ReportingScriptEvent by its name, case non sensitive.
    /// </para>
    /// <para> You should avoid using similar names for ReportingScriptEvent objects of same type. If this function encounter similar names, the current implementation returns the first member found with a similar name
    /// </para>
    /// </summary>
    /// <param name="memberName">The name of the object to be returned</param>
    public ReportingScriptEvent this[string memberName]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
        ReportingScriptEvent obj = Name(memberName);
        if (obj == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
        }
        return obj;
      }
    }

    /// <summary>
    /// Returns true if a ReportingScriptEvent object matching a name, case non sensitive.
    /// </summary>
    /// <param name="name">ReportingScriptEvent name to match</param>
    /// <returns>true/false</returns>
    public bool ContainsName(string name)
    {
      return (Name(name) != null);
    }

    private ReportingScriptEvent Name(string membername)
    {
      if (membername == null)
        return null;

      ReportingScriptEvent rplsp = null;

      foreach (ReportingScriptEvent rpls in this)
      {
        rplsp = rpls;
        // Case is ignored by comparing upper-cased names. The first match in enumeration order
        // wins, and members with a null name never match.
        if (rplsp != null && rplsp.Name != null && rplsp.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return rplsp;
        }
      }
      return null;
    }



    #region !GENERATED!SyDnamicConstantEnumCollectionIndexer!
    /// <summary>
    /// Returns an item from collection by its key enumeration
    /// </summary>
    /// <param name="enumKey"></param>
    public ReportingScriptEvent this[EReportingScriptEvent enumKey]
    {
      get
      {
        // The enum maps to a fixed GUID, so the GUID indexer's rules on missing members apply.
        Guid itemId = ReportingScriptEvent.GetEnumID(enumKey);

        return this[itemId];
      }
    }
    #endregion

    /// <summary>
    /// Returns the type of the reportingscriptevent collection.
    /// </summary>
    public override string ObjectType() { return "ReportingScriptEvent"; }

    /// <summary>
    /// Returns the name of anonymous identification member of reportingscriptevents
    /// </summary>
    internal override string IdentificationColumn() { return "ID"; }
    internal override bool IsSsoMember() { return false; }
    internal override bool MultipleParentType() { return true; }
    internal override bool CheckoutEnabled() { return false; }


    /// <summary>
    /// This method instantiates a new ReportingScriptEvent object.
    /// </summary>
    /// <param name="dr">dataRow</param>
    /// <returns>A reportingscriptevent object</returns>
    protected internal override DataObjectBase CreateMember(DataRow dr)
    {
      Guid ID = new Guid(dr[IdentificationColumn()].ToString());
      ReportingScriptEvent obj = Root().Factory.CreateReportingScriptEvent(ID, this, IsReadOnly);

      // An object that is already valid or checked out keeps its state; only other objects are
      // loaded from the row.
      if (obj != null && !obj.IsValid && !obj.IsCheckedout)
      {
        obj.Refresh(dr);
      }

      try
      {
        // Status starts at the enum's default value. An exception from initialization does not
        // stop the member from being returned.
        AlnoLix.ServerAPI.Database.EObjectStatus eStatus = default(AlnoLix.ServerAPI.Database.EObjectStatus);
        obj.InitStatus(eStatus, false);
        obj.PostInitialize();
      }
      catch (Exception)
      {
      }

      return obj;
    }

    /// <summary> 
    /// This method defines and returns a new ReportingScriptEvent object.
    /// </summary>
    public ReportingScriptEvent Add() { return Add(Guid.NewGuid()); }

    /// <summary>
    /// This method creates and returns a new ReportingScriptEvent object by its identification number (GUID).
    /// </summary>
    /// <param name="id">ReportingScriptEvent identification. You should make sure the ID number does not already exist</param>
    /// <returns>A reportingscriptevent object</returns>
    public ReportingScriptEvent Add(Guid id)
    {
      OnAccess();
      ReportingScriptEvent rpls = null;
      // A read-only collection throws here; null is returned only when the factory yields no
      // object.
      if (!IsReadOnly)
      {
        ReportingScriptEvent obj = Root().Factory.CreateReportingScriptEvent(id, this, IsReadOnly);
        if (obj != null)
        {
          obj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
          obj.PostInitialize();
          AddMemberToCollection(obj);
          rpls = obj;
        }
      }
      else
        throw new CollectionIsReadOnlyException(ObjectType());
      return rpls;
    }

    /// <summary>
    /// Enumerator over the ReportingScriptEvent objects of the collection
    /// </summary>
    public class ReportingScriptEventsEnumerator
    {
      private IEnumerator baseEnumerator;

      public ReportingScriptEventsEnumerator(IEnumerator baseEnum)
      {
        baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return baseEnumerator.MoveNext();
      }

      public ReportingScriptEvent Current
      {
        get
        {
          object entry = baseEnumerator.Current;
          // The base enumerator yields DictionaryEntry items whose Value is the member.
          return (ReportingScriptEvent)((DictionaryEntry)entry).Value;
        }
      }

      public void Reset()
      {
        baseEnumerator.Reset();
      }
    }

  }
}
