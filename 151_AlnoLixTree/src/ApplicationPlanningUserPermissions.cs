using System;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Defines the ApplicationPlanningUserPermissions collection class by inheriting from <see cref="DataCollectionBase"/>.
  /// Legt die ApplicationPlanningUserPermissions-Auflistung fest, indem diese von <see cref="DataCollectionBase"/> erbt.
  /// </summary>
  public class ApplicationPlanningUserPermissions : DataCollectionBase
  {
    #region Construction/methods


    /// <summary>
    /// The parent may be null, as for the trash copy built in RummageTrashcan. With ReadOnly set,
    /// Add throws CollectionIsReadOnlyException.
    /// </summary>
    protected internal ApplicationPlanningUserPermissions(DataObjectBase Parent, bool ReadOnly)
      :
      base(Parent, ReadOnly)
    {
    }
    #endregion

    #region Properties


    /// <summary>
    /// Implementation of the indexer with the key of the <see cref="ApplicationPlanningUserPermission"/>.<br/>
    /// Implementierung des Indexers mit dem Schlüssel der <see cref="ApplicationPlanningUserPermission"/>.
    /// </summary>
    /// <param name="key">The key/ID of the <see cref="ApplicationPlanningUserPermission"/>.<br/>Der Schlüssel/die ID der <see cref="ApplicationPlanningUserPermission"/>.</param>
    public ApplicationPlanningUserPermission this[System.Guid key]
    {
      get
      {
        this.CheckTimeStamp();
        this.OnAccess();
        object obj = this.m_diction[key];
        // A missing key yields null unless the root's IndexerThrowsException is set, in which case
        // it throws instead.
        if(obj == null && this.Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
        }
        return (ApplicationPlanningUserPermission)obj;
      }
    }

    /// <summary>
    /// Implementation of the indexer with the index of the <see cref="ApplicationPlanningUserPermission"/>.<br/>
    /// Implementierung des Indexers mit dem Index der <see cref="ApplicationPlanningUserPermission"/>.
    /// </summary>
    /// <param name="Index">The index of the <see cref="ApplicationPlanningUserPermission"/>.<br/>Der Index der <see cref="ApplicationPlanningUserPermission"/>.</param>
    public ApplicationPlanningUserPermission this[int Index]
    {
      get
      {
        int idx = -1;
        ApplicationPlanningUserPermission obj = null;
        // Without an order list, the position follows the enumerator, one step per skipped member.
        // An index past the end, or a negative one, returns null.
        if (this.m_orderlist == null)
        {
          ApplicationPlanningUserPermissions.ApplicationPlanningUserPermissionsEnumerator enumerator = this.GetEnumerator();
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
          // Members in m_diction that are not yet in the order list are appended after the
          // existing positions. Example: 3 ordered entries and 5 members give the two missing ones
          // positions 3 and 4.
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
            // This goes through the key indexer, so the timestamp check and IndexerThrowsException
            // apply here too.
            return this[key];
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Returns an enumerator for the <see cref="ApplicationPlanningUserPermission"/>.<br/>
    /// Gibt ein Enumerator für die  <see cref="ApplicationPlanningUserPermission"/> zurück.
    /// </summary>
    public ApplicationPlanningUserPermissions.ApplicationPlanningUserPermissionsEnumerator GetEnumerator()
    {
      this.CheckTimeStamp();
      this.OnAccess();
      return new ApplicationPlanningUserPermissions.ApplicationPlanningUserPermissionsEnumerator(base.GetEnumerator());
    }


    /// <summary>
    /// Returns the <see cref="ApplicationPlanningUserPermissions">deleted items</see> from this collection.<br/>
    /// Gibt die <see cref="ApplicationPlanningUserPermissions">gelöschten Elemente</see> dieser Auflistung zurück.
    /// </summary>
    public ApplicationPlanningUserPermissions RummageTrashcan()
    {
      this.CheckTimeStamp();
      this.OnAccess();
      // The trash copy is read-only and has no parent. It keeps this collection's where clause for
      // the reload below.
      ApplicationPlanningUserPermissions trashcan = new ApplicationPlanningUserPermissions(null, true)
      {
        m_isTrash = true,
        m_WhereClause = this.m_WhereClause
      };
      trashcan.Root(this.Root());
      foreach (System.Collections.DictionaryEntry dEntry in this.m_trashcan)
      {
        ApplicationPlanningUserPermission obj = (ApplicationPlanningUserPermission)dEntry.Value;
        // Null entries in m_trashcan are skipped.
        if (obj != null)
        {
          trashcan.m_diction.Add(obj.Identification(), obj);
        }
      }

      // The database is read only when no deleted items are cached, and whatever it loads is
      // cached in m_trashcan for later calls. A failure is logged, not thrown, and the method then
      // returns null.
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
      // Returns null, never an empty collection, when nothing is deleted.
      return trashcan.Count == 0 ? null : trashcan;
    }
    #endregion

    #region Overrides

    /// <summary>
    /// <inheritdoc cref="DataObjectBase.ObjectType()" /><br/>
    /// <inheritdoc cref="DataObjectBase.ObjectType()" />
    /// </summary>


    public override string ObjectType() { return "ProjectOrModelUserPermission"; }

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
      // The Guid constructor parses the ID text. An empty or malformed value throws, and no member
      // is created.
      System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
      ApplicationPlanningUserPermission obj = this.Root().Factory.CreateApplicationPlanningUserPermission(id, this, this.IsReadOnly);
      // An object that is already valid or checked out keeps its in-memory values rather than
      // taking the row's.
      if (obj != null && (obj.IsValid == false && obj.IsCheckedout == false))
      {
        obj.Refresh(dr);
      }

      // Any exception here is swallowed, such as a missing or null StampStatus column.
      // PostInitialize is then skipped for that member.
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
    public new ApplicationPlanningUserPermission Add()
    {
      return this.Add(System.Guid.NewGuid());
    }

    /// <summary>
    /// Adds a <see cref="ApplicationPlanningUserPermission"/> to the collection list.<br/>
    /// Fügt eine <see cref="ApplicationPlanningUserPermission"/> in die Auflistung ein.
    /// </summary>
    /// <param name="id">The ID of the <see cref="ApplicationPlanningUserPermission"/> with type <see cref="System.Guid"/>.<br/>Die ID der <see cref="ApplicationPlanningUserPermission"/> vom Typ <see cref="System.Guid"/>.</param>
    /// <returns><inheritdoc cref="DataCollectionBase.Add()" /><br/><inheritdoc cref="DataCollectionBase.Add()" /></returns>
    public ApplicationPlanningUserPermission Add(System.Guid id)
    {
      this.OnAccess();
      ApplicationPlanningUserPermission obj = null;

      // A read-only collection throws. A null from the factory returns null and adds nothing.
      if(IsReadOnly == false)
      {
        ApplicationPlanningUserPermission newObj = this.Root().Factory.CreateApplicationPlanningUserPermission(id, this, this.IsReadOnly);
        if (newObj != null)
        {
          // Status flags and the parent link are set before PostInitialize runs. The member joins
          // the collection only afterwards.
          newObj.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
          // The ApplicationPlanning link is set only when this collection belongs to one;
          // otherwise it stays unset.
          if (this.m_Parent is ApplicationPlanning)
            newObj.ApplicationPlanning = (ApplicationPlanning)this.m_Parent;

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
    /// Defines an enumerator for the <see cref="ApplicationPlanningUserPermission"/>.<br/>
    /// Legt ein Enumerator für die  <see cref="ApplicationPlanningUserPermission"/> fest.
    /// </summary>
    public class ApplicationPlanningUserPermissionsEnumerator
    {
      private System.Collections.IEnumerator baseEnumerator;

      public ApplicationPlanningUserPermissionsEnumerator(System.Collections.IEnumerator baseEnum)
      {
        this.baseEnumerator = baseEnum;
      }

      public bool MoveNext()
      {
        return this.baseEnumerator.MoveNext();
      }

      public ApplicationPlanningUserPermission Current
      {
        get
        {
          object obj = this.baseEnumerator.Current;
          // The base enumerator must yield DictionaryEntry items whose Value is a member; anything
          // else fails the cast.
          return (ApplicationPlanningUserPermission)((System.Collections.DictionaryEntry)obj).Value;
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
