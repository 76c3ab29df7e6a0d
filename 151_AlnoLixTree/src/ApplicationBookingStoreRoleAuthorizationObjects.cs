/*
 * Holds a typed collection of ApplicationBookingStoreRoleAuthorizationObject members, keyed by
 * Guid in the base class's shared m_diction. Key lookups, enumeration and trash rummaging first
 * call CheckTimeStamp and OnAccess. Positional lookups either walk the enumerator or use
 * m_orderlist, which they may extend. CreateMember turns data rows into members through the root's
 * factory, while Add creates new members marked as inserted. RummageTrashcan gathers removed
 * members into a separate read-only collection.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
// ReSharper disable once CheckNamespace
  public class ApplicationBookingStoreRoleAuthorizationObjects : DataCollectionBase
  {
    protected internal ApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly) :
      base(Parent, ReadOnly)
    {
    }

    public new ApplicationBookingStoreRoleAuthorizationObject this[Guid key]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
        object temp = m_diction[key];
        // A missing member yields null, which is turned into an exception only when the root's
        // IndexerThrowsException flag is set.
        if (temp == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
        }

        return ((ApplicationBookingStoreRoleAuthorizationObject)temp);

      }
    }

    /// <summary>
    /// Gets the element at the specified index in the collection. 
    /// </summary>
    /// <param name="Index">The zero-based index of the element to get. </param>
    public new ApplicationBookingStoreRoleAuthorizationObject this[int Index]
    {
      get
      {
        int FoundIdx = -1;
        ApplicationBookingStoreRoleAuthorizationObject FoundPtr = null;
        // Without an order list the position is found by counting enumerated members, e.g. Index 2
        // returns the third one; an index at or past the count returns null.
        if (m_orderlist == null)
        {
          // if the order list is not preset, this will not be faster than enumerating through the dictionary elements starting with index=0
          ApplicationBookingStoreRoleAuthorizationObjectsEnumerator Iterator = GetEnumerator();
          while (Iterator.MoveNext())
          {
            FoundIdx++;
            FoundPtr = Iterator.Current;
            if (FoundIdx == Index)
            {
              return FoundPtr;
            }
          }
        }
        else
        {
          // Members not yet in the order list are appended, each keyed by the list's current
          // count, so if the list has 3 entries and the dictionary 5, the two new members get
          // positions 3 and 4 in dictionary order.
          if (Index >= m_orderlist.Count)
          {
            DataObjectBase Ptr;
            Guid Key;
            foreach (DictionaryEntry CurrentObject in m_diction)
            {
              Ptr = (DataObjectBase)CurrentObject.Value;
              Key = Ptr.Identification();
              if (!m_orderlist.ContainsValue(Key))
                m_orderlist.Add(m_orderlist.Count, Ptr.Identification());
            }
          }
          if (Index < m_orderlist.Count)
          {
            Guid Key = m_orderlist[Index];
            // Going through the Guid indexer reapplies the timestamp check and the
            // IndexerThrowsException rule.
            return this[Key];
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Returns a strongly typed enumerator.
    /// </summary>
    /// <example> Using the enumerator in the following way:
    ///<code>
    /// foreach (ApplicationBookingStoreRoleAuthorizationObject e in aApplicationBookingStoreRoleAuthorizationObjects)
    /// {
    ///   Console.WriteLine(e);
    /// }
    ///</code>    
    ///</example>
    public new ApplicationBookingStoreRoleAuthorizationObjectsEnumerator GetEnumerator()
    {
      CheckTimeStamp();
      OnAccess();
      // The base enumerator yields DictionaryEntry items, which the wrapper unwraps into typed
      // members.
      return new ApplicationBookingStoreRoleAuthorizationObjectsEnumerator(base.GetEnumerator());
    }

    /// <summary>
    /// Repopulates the trashcan with members that are no longer part of the 
    /// collection because of SQL expressions. 
    /// </summary>
    /// <remarks>Example in the ApplicationBookingStoreRoleAuthorizationObjects Class Overview</remarks>
    public new ApplicationBookingStoreRoleAuthorizationObjects RummageTrashcan()
    {
      CheckTimeStamp();
      OnAccess();

      // The trash collection has no parent, is read-only and shares this root and where clause, so
      // a refresh uses the same filter.
      ApplicationBookingStoreRoleAuthorizationObjects result = new ApplicationBookingStoreRoleAuthorizationObjects(null, true);

      result.m_isTrash = true;

      result.Root(Root());
      result.m_WhereClause = m_WhereClause;
      foreach (object obj in m_trashcan)
      {
        ApplicationBookingStoreRoleAuthorizationObject ptr = (ApplicationBookingStoreRoleAuthorizationObject)((DictionaryEntry)obj).Value;
        if (ptr != null)
          result.m_diction.Add(ptr.Identification(), ptr);
      }

      // Only when the trashcan held nothing is the trash loaded by refresh, and the loaded members
      // are stored back in m_trashcan so later calls can reuse them; a failure is logged and
      // leaves the result empty.
      if (result.Count == 0)
      {
        try
        {
          result.Refresh(true);

          foreach (DataObjectBase member in result)
          {
            m_trashcan[member.Identification()] = member;
          }
        }
        catch (Exception ex)
        {
          LOG.WriteError(ex);
        }
      }
      // An empty trash gives null rather than an empty collection.
      if (result.Count == 0)
        return null;

      return result;
    }

    public override string ObjectType()
    {
      return "ModelRoleAuthorizationObject";
    }

    internal override string IdentificationColumn()
    {
      return "ID";
    }

    internal override bool IsSsoMember()
    {
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }
    internal override bool CheckoutEnabled()
    {
      // Only relevent to references.
      return true;
    }

    protected internal override DataObjectBase CreateMember(DataRow dr)
    {
      // A value in the ID column that is not a Guid throws here, before any member is created.
      Guid ID = new Guid(dr[IdentificationColumn()].ToString());
      ApplicationBookingStoreRoleAuthorizationObject member = Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObject(ID, this, IsReadOnly);
      // A member the factory returns already valid or checked out keeps its state rather than
      // being overwritten by the row.
      if (member != null && !member.IsValid && !member.IsCheckedout)
        member.Refresh(dr);

      // Any failure while applying StampStatus or PostInitialize is swallowed, so the member is
      // still returned, possibly without its status.
      try
      {
        EObjectStatus sStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
        member.InitStatus(sStatus, false);

        member.PostInitialize();
      }
      catch (Exception)
      {
      }

      return member;
    }

    public ApplicationBookingStoreRoleAuthorizationObject Add()
    {
      return Add(Guid.NewGuid());
    }

    public ApplicationBookingStoreRoleAuthorizationObject Add(Guid id)
    {
      OnAccess();
      ApplicationBookingStoreRoleAuthorizationObject result = null;

      // A read-only collection throws, and a null from the factory returns null without adding
      // anything.
      if (!IsReadOnly)
      {
        ApplicationBookingStoreRoleAuthorizationObject newKid = Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObject(id, this, IsReadOnly);
        if (newKid != null)
        {
          newKid.InitStatus(EObjectStatus.Inserted, true);

          // The new member is linked to the owning role only when this collection's parent is an
          // ApplicationBookingStoreRole.
          if (m_Parent is ApplicationBookingStoreRole) { newKid.ApplicationBookingStoreRole = (ApplicationBookingStoreRole)m_Parent; }

          newKid.PostInitialize();

          // Adding happens after PostInitialize, so the member is fully set up before it is placed
          // in the collection.
          AddMemberToCollection(newKid);
          result = newKid;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(ObjectType());
      }
      return result;
    }

    /// <summary>
    ///  The enumerator class. Example in the Creating an Object section.
    /// </summary>
    public class ApplicationBookingStoreRoleAuthorizationObjectsEnumerator
    {
      private IEnumerator baseEnumerator;

      public ApplicationBookingStoreRoleAuthorizationObjectsEnumerator(IEnumerator baseEnum)
      {
        baseEnumerator = baseEnum;
      }
      public bool MoveNext()
      {
        return baseEnumerator.MoveNext();
      }
      public ApplicationBookingStoreRoleAuthorizationObject Current
      {
        get
        {
          object obj = baseEnumerator.Current;
          // Each entry's value is cast to the member type, so a value of any other type would
          // throw here.
          return (ApplicationBookingStoreRoleAuthorizationObject)((DictionaryEntry)obj).Value;
        }
      }
      public void Reset()
      {
        baseEnumerator.Reset();
      }
    }

  }
}
