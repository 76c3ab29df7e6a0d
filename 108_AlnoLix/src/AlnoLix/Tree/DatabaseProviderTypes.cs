using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  public class DatabaseProviderTypes : DataCollectionBase<DatabaseProviderType>
  {
    protected internal DatabaseProviderTypes(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
      
    }
    /// <summary>
    /// Returns deleted members visible through this collection's filter, or null when there are
    /// none, never an empty collection.
    /// </summary>
    public DatabaseProviderTypes RummageTrashcan()
    {
      // Check TimeStamp for Staleness
      // Note! Custom code are required to do something smart if stale!
      CheckTimeStamp();

      this.OnAccess();
      // Create collection 
      DatabaseProviderTypes coll = new DatabaseProviderTypes(null, true);
      // Set trashcan attributes on collection
      coll.IsTrash = true;
      // Root and filter must be set before Refresh, because Refresh initialises from WhereClause.
      coll.Root(this.Root());
      coll.WhereClause = this.WhereClause;

      // First check if we have members in TrashCan
      foreach (KeyValuePair<Guid, DatabaseProviderType> kvp in TrashCan)
      {
        if (kvp.Value != null)
        {
          coll.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
        }
      }
      // Check if we have retrieved any members from TrashCan, if not we have to read them from database
      if (coll.Count == 0)
      {
        // We fetch the members
        try
        {
          // Please note the Refresh routine will do a init whit parameter value "this.WhereClause"
          // Thats the reason why coll.WhereClause have to be set before this
          coll.Refresh(true);
          // We have to add the fetche members to TrashCan if they are initilized
          foreach (DatabaseProviderType member in coll)
          {
            // The fetched members are cached so the next call can skip the database.
            TrashCan[member.Identification()] = member;
          }
        }
        catch (Exception ex)
        {
          // A load failure is logged and swallowed, so the caller gets null just as for an empty
          // trashcan.
          ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
        }
      }
      // The collections should only return any members if it has some
      if (coll.Count == 0)
      {
        return null;
      }
      return coll;
    }

    #region Indexers

    public DatabaseProviderType this[string memberName]
    {
      get
      {
        // Check TimeStamp for Staleness
        // Note! Custom code are required to do something smart if stale!
        CheckTimeStamp();
        
        this.OnAccess();
        DatabaseProviderType member = Name(memberName);
        if (member == null && Root().IndexerThrowsException)
          throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
        return member;
      }
    }

    public bool ContainsName(string name)
    {
      return (Name(name) != null);
    }
    /// <summary>
    /// Matches names without regard to case by upper-casing both sides; the first match wins when
    /// names repeat.
    /// </summary>
    private DatabaseProviderType Name(string membername)
    {
      if (membername == null)
      {
        return null;
      }
      foreach (DatabaseProviderType member in this)
      {
        if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return member;
        }
      }
      return null;
    }
    #endregion Indexers


    #region Methods
    
    public override string ObjectType()
    {
      return "DatabaseProviderType";
    }

    internal override string IdentificationColumn()
    {
      return "ID";
    }

    internal override bool IsSsoMember()
    {
      // Returnera false då detta inte skall vara ett SSO-objekt
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    internal override bool CheckoutEnabled()
    {
      return true;
    }
    
    internal Project Parent
    {
      get { return (Project)ParentObject; }
    }

    /// <summary>
    /// The row's ID column must hold a GUID string, otherwise new Guid throws before a member is
    /// created.
    /// </summary>
    protected internal override DatabaseProviderType CreateMember(DataRow dr)
    {
      Guid id = new Guid(dr[IdentificationColumn()].ToString());
      DatabaseProviderType newMember = Root().Factory.CreateDatabaseProviderType(id, this, this.IsReadOnly);
      if (newMember != null)
      {
        // A member that is already valid or checked out keeps its state instead of being
        // overwritten by the row.
        if (!newMember.IsValid && !newMember.IsCheckedout)
        {
          newMember.Refresh(dr);
        }
      }
      try
      {
        // A missing or bad StampStatus column is ignored, and the member keeps its default status
        // without PostInitialize.
        EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
        newMember.InitStatus(objectStatus, false);
        newMember.PostInitialize();
      }
      catch (Exception) {}
      return newMember;
    }

    public DatabaseProviderType Add()
    {
      // New members get a fresh random GUID as their identity.
      return Add(Guid.NewGuid());
    }

    public DatabaseProviderType Add(Guid id)
    {
      OnAccess();
      DatabaseProviderType newObj = null;
      
      if (!IsReadOnly)
      {
        DatabaseProviderType obj = Root().Factory.CreateDatabaseProviderType(id, this, this.IsReadOnly);
        if (obj != null)
        {
          obj.InitStatus(EObjectStatus.Inserted, true);
          // Links the new member to the owning project through this collection's parent object.
          obj.IDProject = this.ParentObject.Identification();
          obj.PostInitialize();
          this.AddMemberToCollection(obj);
          newObj = obj;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(this.ObjectType());
      }
      return newObj;
    }    
    #endregion Methods
  }
}
