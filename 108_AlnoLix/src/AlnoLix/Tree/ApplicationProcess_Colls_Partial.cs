/*
 * Collection of ApplicationProcess members whose parent is a Project, with lookup by name,
 * creation of new members and a separate view of trashed members. Rows loaded from the database
 * become members through CreateMember, which gets each instance from the root's factory and fills
 * it from the row. Add also uses the factory, then marks the object inserted, links it to the
 * parent's identification and puts it in the collection. RummageTrashcan builds a read-only trash
 * collection, first from the cached TrashCan and otherwise by a refresh whose results it writes
 * back into TrashCan. A second collection type builds history entries through the factory.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
  public class ApplicationProcesss : DataCollectionBase<ApplicationProcess>
  {
    protected internal ApplicationProcesss(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Returns null instead of an empty collection when nothing is trashed; the new collection
    /// takes this collection's root and WhereClause before anything is loaded into it.
    /// </summary>
    public ApplicationProcesss RummageTrashcan()
    {
      CheckTimeStamp();
      OnAccess();
      var aNewInstance = new ApplicationProcesss(null, true)
      {
        IsTrash = true
      };
      aNewInstance.Root(this.Root());
      aNewInstance.WhereClause = this.WhereClause;

      // First get trashed members in collection
      foreach (var aDataObject in this.TrashCan)
      {
        // Null entries in TrashCan are skipped rather than copied.
        if (aDataObject.Value != null)
        {
          aNewInstance.InnerDictionary.Add(aDataObject.Value.Identification(), aDataObject.Value);
        }
      }

      // The refresh runs only when the cached TrashCan gave nothing, and its members are stored
      // back into TrashCan so a later call is answered from the cache.
      if (aNewInstance.Count == 0)
      {
        try
        {
          aNewInstance.Refresh(true);
          foreach (var aDataObject in aNewInstance)
          {
            this.TrashCan[aDataObject.Identification()] = aDataObject;
          }
        }
        catch (Exception exp)
        {
          // Errors are logged, not thrown, so a failed refresh ends with an empty collection and a
          // null result.
          ApplicationContext.Log.Error(this.GetType(), exp);
        }
      }
      if (aNewInstance.Count == 0)
      {
        return null;
      }
      else
      {
        return aNewInstance;
      }
    }

    /// <summary>
    /// Get a ApplicationProcess object by name. 
    /// </summary>
    public ApplicationProcess this[string memberName]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
        ApplicationProcess aObject = Name(memberName);
        // With no match this returns null unless the root's IndexerThrowsException is set, in
        // which case it throws.
        if (aObject == null && this.Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
        }
        return aObject;
      }
    }

    /// <summary>
    /// Test to see if an object with a specific name already exist in the current collection
    /// </summary>
    public bool ContainsName(string name)
    {
      return !(Name(name) == null);
    }

    /// <summary>
    /// Search for a ApplicationProcess by name
    /// </summary>
    private ApplicationProcess Name(string membername)
    {
      // Linear scan comparing upper-cased names, so "Import" finds "IMPORT"; the first match wins,
      // and a null name or a member without a name never matches.
      if (membername == null)
      {
        return null;
      }
      else
      {
        foreach (ApplicationProcess aObject in this)
        {
          if ((aObject != null) && aObject.Name != null && aObject.Name.ToUpper().Equals(membername.ToUpper()))
          {
            return aObject;
          }
        }
        return null;
      }
    }

    public override System.String ObjectType()
    {
      return "ApplicationProcess";
    }

    internal override System.String IdentificationColumn()
    {
      return "ID";
    }

    internal override System.Boolean IsSsoMember()
    {
      return false;
    }

    internal override System.Boolean MultipleParentType()
    {
      return true;
    }

    internal override System.Boolean CheckoutEnabled()
    {
      return true;
    }

    internal Project Parent
    {
      get
      {
        return (Project) this.ParentObject;
      }
    }

    protected internal override ApplicationProcess CreateMember(DataRow dr)
    {
      // The identification column is parsed as a Guid; a value that cannot be parsed throws here.
      Guid aId = new Guid(dr[IdentificationColumn()].ToString());
      ApplicationProcess aNewInstance = this.Root().Factory.CreateApplicationProcess(aId, this, this.IsReadOnly);
      if (aNewInstance != null)
      {
        // Row values are applied only to an instance that is neither valid nor checked out, so one
        // that is already valid or checked out keeps its current values.
        if (!aNewInstance.IsValid && !aNewInstance.IsCheckedout)
        {
          aNewInstance.Refresh(dr);
        }
        // Status comes from the StampStatus column; any failure in the conversion, InitStatus or
        // PostInitialize is swallowed and the instance is still returned.
        try
        {
          EObjectStatus eStatus = (EObjectStatus) (Convert.ToInt32((dr["StampStatus"])));
          aNewInstance.InitStatus(eStatus, false);
          aNewInstance.PostInitialize();
        }
        catch (Exception)
        {
        }
      }
      return aNewInstance;
    }

    public ApplicationProcess Add()
    {
      return this.Add(System.Guid.NewGuid());
    }

    /// <summary>
    /// Throws CollectionIsReadOnlyException on a read-only collection, and returns null when the
    /// factory gives no object.
    /// </summary>
    public ApplicationProcess Add(System.Guid id)
    {
      OnAccess();
      ApplicationProcess aNewObject = null;
      if (!this.IsReadOnly)
      {
        ApplicationProcess aObject = this.Root().Factory.CreateApplicationProcess(id, this, this.IsReadOnly);
        if (aObject != null)
        {
          aObject.InitStatus(EObjectStatus.Inserted, true);
          // The foreign key is taken from the parent object's identification.
          aObject.IDProject = this.ParentObject.Identification();
          aObject.PostInitialize();
          AddMemberToCollection(aObject);
          aNewObject = aObject;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(ObjectType());
      }
      return aNewObject;
    }
  }

  public class ApplicationProcessHistories : HistoryCollectionBase<ApplicationProcessHistory>
  {

    /// <summary>
    /// Each history entry is created by the factory from the root and the parent object.
    /// </summary>
    protected override ApplicationProcessHistory CreateHistory()
    {
      return this.Root.Factory.CreateApplicationProcessHistory(this.Root, Parent);
    }
  }
}
