using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
// ReSharper disable once CheckNamespace
  public class AuthorizationObjects : DataCollectionBase
  {
    /// <summary>
    /// Creates a collection under the given parent; with ReadOnly set, Add throws
    /// CollectionIsReadOnlyException.
    /// </summary>
    protected internal AuthorizationObjects(DataObjectBase Parent, bool ReadOnly) :
      base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Looks up by key. A missing key yields null, or MemberDoesNotExistOrIsNotAccessibleException
    /// when the root's IndexerThrowsException is set.
    /// </summary>
    public new AuthorizationObject this[Guid key]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
        object temp = m_diction[key];
        if (temp == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
        }
        
        return ((AuthorizationObject)temp);

      }
    }

    /// <summary>
    /// Gets the element at the specified index in the collection. 
    /// </summary>
    /// <param name="Index">The zero-based index of the element to get. </param>
    public new AuthorizationObject this[int Index]
    {
      get
      {
        int FoundIdx = -1;
        AuthorizationObject FoundPtr = null;
        if (m_orderlist == null)
        {
          // if the order list is not preset, this will not be faster than enumerating through the dictionary elements starting with index=0
          AuthorizationObjectsEnumerator Iterator = GetEnumerator();
          // Without an order list, position follows dictionary enumeration order, and an index
          // past the end falls through to null without throwing.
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
          // Members not yet in the order list are appended in dictionary order, each at the next
          // free position. Example: 3 ordered keys and 5 members, Index 4 appends two keys at
          // positions 3 and 4.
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
          // Still out of range after appending gives null; in range, the key indexer may throw
          // instead when IndexerThrowsException is set.
          if (Index < m_orderlist.Count)
          {
            Guid Key = m_orderlist[Index];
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
    /// foreach (AuthorizationObject e in aAuthorizationObjects)
    /// {
    ///   Console.WriteLine(e);
    /// }
    ///</code>    
    ///</example>
    public new AuthorizationObjectsEnumerator GetEnumerator()
    {
      CheckTimeStamp();
      OnAccess();
      return new AuthorizationObjectsEnumerator(base.GetEnumerator());
    }

    /// <summary>
    /// Repopulates the trashcan with members that are no longer part of the 
    /// collection because of SQL expressions. 
    /// </summary>
    /// <remarks>Example in the AuthorizationObjects Class Overview</remarks>
    public new AuthorizationObjects RummageTrashcan()
    {
      CheckTimeStamp();
      OnAccess();

      // The trash view is read-only and parentless but shares the root and the where clause, so a
      // reload uses the same filter.
      AuthorizationObjects result = new AuthorizationObjects(null, true);

      result.m_isTrash = true;

      result.Root(Root());
      result.m_WhereClause = m_WhereClause;
      foreach (object obj in m_trashcan)
      {
        AuthorizationObject ptr = (AuthorizationObject)((DictionaryEntry)obj).Value;
        if (ptr != null)
          result.m_diction.Add(ptr.Identification(), ptr);
      }

      // The database is consulted only when the trashcan holds nothing; reloaded members are
      // written back into m_trashcan so the next call finds them there.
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
          // Reload failures are logged, not rethrown; the caller then gets null.
          LOG.WriteError(ex);
        }
      }
      // An empty result is returned as null, never as an empty collection.
      if (result.Count == 0)
        return null;

      return result;
    }

    public new AuthorizationObject  this[string memberName]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
  
        AuthorizationObject member = Name(memberName);
        if (member == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
        }
        return member;
      }
    }

    /// <summary>
    /// Determines whether a member with the given name is contained in the collection.
    /// </summary>
    /// <param name="name">The name of the member object to look for.</param>
    /// <example>Example in "Class Overview"
    ///</example>
    public bool ContainsName(string name)
    {
      return Name( name ) != null;
    }


    /// <summary>
    /// If contained, gets the single member with the given name. Otherwise
    /// returns null. If multiple members exist with the same Name property ( warning: that should not happen ),
    /// an active member is preferred.
    /// </summary>
    /// <param name="membername">The name of the member object to access.</param>
    private AuthorizationObject Name(string membername)
    {
      if (membername == null)
        return null;

      AuthorizationObject result = null;
      AuthorizationObject  ptr = null;

      AuthorizationObjectsEnumerator i = GetEnumerator();
      while (i.MoveNext())
      {
        ptr = i.Current;
        // Case-insensitive match through ToUpper; members with a null name never match.
        if (ptr != null && ptr.Name != null && ptr.Name.ToUpper().Equals(membername.ToUpper()))
        {
          // Among duplicates the first active match wins and ends the search; with none active,
          // the first match is kept. Example: inactive A, inactive B, active C gives C; inactive
          // A, inactive B gives A.
          if (result == null || ptr.Active)
            result = ptr;
          //CSBR-139086: if the AO is active then stop looking for more matches.
          if (result.Active)
            break;
        }

      }
      return result;

    }

    public override string ObjectType()
    {
      return "AuthorizationObject";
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
      Guid ID = new Guid(dr[IdentificationColumn()].ToString());
      AuthorizationObject member = Root().Factory.CreateAuthorizationObject(ID, this, IsReadOnly);
      // Row values are applied only to a member that is neither valid nor checked out, so a
      // checked-out member keeps its current values.
      if (member != null && !member.IsValid && !member.IsCheckedout)
        member.Refresh(dr);

      // If StampStatus is missing or not an integer, the exception is swallowed and the member is
      // returned without status and without PostInitialize.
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

    public AuthorizationObject Add()
    {
      return Add(Guid.NewGuid());
    }

    public AuthorizationObject Add(Guid id)
    {
      OnAccess();
      AuthorizationObject result = null;

      // Read-only collections throw; null comes back only when the factory yields no object.
      if (!IsReadOnly)
      {
        AuthorizationObject newKid = Root().Factory.CreateAuthorizationObject(id, this, IsReadOnly);
        if (newKid != null)
        {
          newKid.InitStatus(EObjectStatus.Inserted, true);

          newKid.PostInitialize();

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
    public class AuthorizationObjectsEnumerator
    {
      private IEnumerator baseEnumerator;

      public AuthorizationObjectsEnumerator(IEnumerator baseEnum)
      {
        baseEnumerator = baseEnum;
      }
      public bool MoveNext()
      {
        return baseEnumerator.MoveNext();
      }
      public AuthorizationObject Current
      {
        get
        {
          object obj = baseEnumerator.Current;
          // Each element of the base enumeration is a DictionaryEntry; Current unwraps its Value.
          return (AuthorizationObject)((DictionaryEntry)obj).Value;
        }
      }
      public void Reset()
      {
        baseEnumerator.Reset();
      }
    }

  }
}
