using System;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Defines the ApplicationPlanningRolePermissions collection class by inheriting from <see cref="DataCollectionBase"/>.
  /// Legt die ApplicationPlanningRolePermissions-Auflistung fest, indem diese von <see cref="DataCollectionBase"/> erbt.
  /// </summary>
  public class ApplicationPlanningRolePermissions : DataCollectionBase
  {
    #region Construction/methods


    /// <summary>
    /// The parent may be null, as for the trash copy built in RummageTrashcan. With ReadOnly set,
    /// Add throws instead of adding.
    /// </summary>
    protected internal ApplicationPlanningRolePermissions(DataObjectBase Parent, bool ReadOnly)
      :
      base(Parent, ReadOnly)
    {
    }
    #endregion

    #region Properties


    /// <summary>
    /// Implementation of the indexer with the key of the <see cref="ApplicationPlanningRolePermission"/>.<br/>
    /// Implementierung des Indexers mit dem Schlüssel der <see cref="ApplicationPlanningRolePermission"/>.
    /// </summary>
    /// <param name="key">The key/ID of the <see cref="ApplicationPlanningRolePermission"/>.<br/>Der Schlüssel/die ID der <see cref="ApplicationPlanningRolePermission"/>.</param>
    public ApplicationPlanningRolePermission this[System.Guid key]
    {
      get
      {
        this.CheckTimeStamp();
        this.OnAccess();
        object obj = this.m_diction[key];
        // A key with no member returns null, unless the root's IndexerThrowsException makes it
        // throw.
        if(obj == null && this.Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
        }
        return (ApplicationPlanningRolePermission)obj;
      }
    }

    /// <summary>
    /// Implementation of the indexer with the index of the <see cref="ApplicationPlanningRolePermission"/>.<br/>
    /// Implementierung des Indexers mit dem Index der <see cref="ApplicationPlanningRolePermission"/>.
    /// </summary>
    /// <param name="Index">The index of the <see cref="ApplicationPlanningRolePermission"/>.<br/>Der Index der <see cref="ApplicationPlanningRolePermission"/>.</param>
    public ApplicationPlanningRolePermission this[int Index]
    {
      get
      {
        int idx = -1;
        ApplicationPlanningRolePermission obj = null;
        // With no order list, the position is counted along the enumerator. An out-of-range or
        // negative index falls through to null.
        if (this.m_orderlist == null)
        {
          ApplicationPlanningRolePermissions.ApplicationPlanningRolePermissionsEnumerator enumerator = this.GetEnumerator();
          while (enumerator.MoveNext())
          {
            ++idx;
            obj = enumerator.Current;
            if (idx == Index)
            {
              return obj;
            }
          }
        }
        else
        {
          // Members missing from the order list are appended after the existing positions.
          // Example: with 2 ordered entries and 4 members, the two others become positions 2 and
          // 3.
          if (Index >= this.m_orderlist.Count)
          {
            foreach (System.Collections.DictionaryEntry entry in this.m_diction)
            {
              DataObjectBase member = (DataObjectBase)entry.Value;
              System.Guid memberID = member.Identification();
              if (!this.m_orderlist.ContainsValue(memberID))
              {
                this.m_orderlist.Add(this.m_orderlist.Count, member.Identification());
              }
            }
          }
          System.Guid key;
          if (Index < this.m_orderlist.Count)
          {
            key = this.m_orderlist[Index];
            // The lookup is delegated to the key indexer, so its checks and its missing-key rule
            // apply here too.
            return this[key];
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Returns an enumerator for the <see cref="ApplicationPlanningRolePermission"/>.<br/>
    /// Gibt ein Enumerator für die  <see cref="ApplicationPlanningRolePermission"/> zurück.
    /// </summary>
    public ApplicationPlanningRolePermissions.ApplicationPlanningRolePermissionsEnumerator GetEnumerator()
    {
      this.CheckTimeStamp();
      this.OnAccess();
      return new ApplicationPlanningRolePermissions.ApplicationPlanningRolePermissionsEnumerator(base.GetEnumerator());
    }


    /// <summary>
    /// Returns the <see cref="ApplicationPlanningRolePermissions">deleted items</see> from this collection.<br/>
    /// Gibt die <see cref="ApplicationPlanningRolePermissions">gelöschten Elemente</see> dieser Auflistung zurück.
    /// </summary>
    public ApplicationPlanningRolePermissions RummageTrashcan()
    {
      this.CheckTimeStamp();
      this.OnAccess();
      // The trash copy is read-only and parentless. It keeps this collection's where clause for
      // the reload below.
      ApplicationPlanningRolePermissions trashcan = new ApplicationPlanningRolePermissions(null, true)
      {
        m_isTrash = true,
        m_WhereClause = this.m_WhereClause
      };
      trashcan.Root(this.Root());
      foreach (System.Collections.DictionaryEntry dEntry in this.m_trashcan)
      {
        ApplicationPlanningRolePermission obj = (ApplicationPlanningRolePermission)dEntry.Value;
        // Null entries in m_trashcan are ignored.
        if (obj != null)
        {
          trashcan.m_diction.Add(obj.Identification(), obj);
        }
      }

      // The database is queried only when the cached trash is empty, and loaded items are cached
      // in m_trashcan. Errors are logged rather than thrown, which leads to a null result.
      if (trashcan.Count == 0)
      {
        try
        {
          trashcan.Refresh(true);
          foreach (DataObjectBase dLet in trashcan)
          {
            this.m_trashcan[dLet.Identification()] = dLet;
          }
        }
        catch (Exception ex)
        {
          LOG.WriteError(ex);
        }
      }
      // Callers get null, not an empty collection, when there is nothing deleted.
      return trashcan.Count == 0 ? null : trashcan;
    }
    #endregion

    #region Overrides

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.ObjectType()" /><br/>
    /// <inheritdoc cref="DataObjectBase.ObjectType()" />
    /// </summary>


    public override string ObjectType() { return "ProjectOrModelRolePermission"; }

    internal override string IdentificationColumn()
    {
      return ("ID");
    }


    internal override bool IsSsoMember()
    {
      return (false);
    }

    internal override bool MultipleParentType() { return (true); }

    internal override bool CheckoutEnabled()
    {
      return (true);
    }

    /// <summary>
    /// <inheritdoc cref="DataCollectionBase.CreateMember" /><br/>
    /// <inheritdoc cref="DataCollectionBase.CreateMember" />
    /// </summary>
    /// <param name="dr"><inheritdoc cref="DataCollectionBase.CreateMember" /></param>
    protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
    {
      // The ID column text is parsed by the Guid constructor. An empty or malformed value throws
      // before any member exists.
      System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
      ApplicationPlanningRolePermission obj = this.Root().Factory.CreateApplicationPlanningRolePermission(id, this, this.IsReadOnly);
      // The row is applied only to an object that is neither valid nor checked out, so pending
      // local values are not replaced.
      if (obj != null && (obj.IsValid == false && obj.IsCheckedout == false))
      {
        obj.Refresh(dr);
      }

      // Exceptions here are swallowed, for example from a missing or null StampStatus column.
      // PostInitialize is then skipped.
      try
      {
        ServerAPI.Database.EObjectStatus status = (ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
        obj.InitStatus(status, false);
        obj.PostInitialize();
      }
      catch (Exception)
      {
      }

      return obj;
    }
    #endregion
    #region Members


    /// <summary>
    /// <inheritdoc cref="DataCollectionBase.Add()" />
    /// </summary>
    public new ApplicationPlanningRolePermission Add()
    {
      return this.Add(System.Guid.NewGuid());
    }

    /// <summary>
    /// Adds a <see cref="ApplicationPlanningRolePermission"/> to the collection list.<br/>
    /// Fügt eine <see cref="ApplicationPlanningRolePermission"/> in die Auflistung ein.
    /// </summary>
    /// <param name="id">The ID of the <see cref="ApplicationPlanningRolePermission"/> with type <see cref="System.Guid"/>.<br/>Die ID der <see cref="ApplicationPlanningRolePermission"/> vom Typ <see cref="System.Guid"/>.</param>
    /// <returns><inheritdoc cref="DataCollectionBase.Add()" /><br/><inheritdoc cref="DataCollectionBase.Add()" /></returns>
    public ApplicationPlanningRolePermission Add(System.Guid id)
    {
      this.OnAccess();
      ApplicationPlanningRolePermission obj = null;

      // A read-only collection throws. If the factory returns null, null is returned and nothing
      // is added.
      if(IsReadOnly == false)
      {
        ApplicationPlanningRolePermission newObj = this.Root().Factory.CreateApplicationPlanningRolePermission(id, this, this.IsReadOnly);
        if (newObj != null)
        {
          // Flags and the role link are set before PostInitialize. The member is added to the
          // collection only after it.
          newObj.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
          // The ApplicationPlanningRole link is set only when the parent is such a role.
          if (this.m_Parent is ApplicationPlanningRole)
            newObj.ApplicationPlanningRole = (ApplicationPlanningRole)this.m_Parent;

          newObj.PostInitialize();
          this.AddMemberToCollection(newObj);
          obj = newObj;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(this.ObjectType());
      }

      return obj;
    }
    #endregion

    #region Inner classes


    /// <summary>
    /// Defines an enumerator for the <see cref="ApplicationPlanningRolePermission"/>.<br/>
    /// Legt ein Enumerator für die  <see cref="ApplicationPlanningRolePermission"/> fest.
    /// </summary>
    public class ApplicationPlanningRolePermissionsEnumerator
    {
      private System.Collections.IEnumerator baseEnumerator;

      public ApplicationPlanningRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
      {
        this.baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      public ApplicationPlanningRolePermission Current
      {
        get
        {
          object obj = this.baseEnumerator.Current;
          // Each enumerated item must be a DictionaryEntry whose Value is a member; otherwise the
          // cast fails.
          return (ApplicationPlanningRolePermission)((System.Collections.DictionaryEntry)obj).Value;
        }
      }

      public void Reset()
      {
        this.baseEnumerator.Reset();
      }
    }
    #endregion
  }
}
