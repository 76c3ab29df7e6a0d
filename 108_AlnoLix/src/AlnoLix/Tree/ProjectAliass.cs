using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ProjectAlias"/> instances. </summary>
  public class ProjectAliass : DataCollectionBase<ProjectAlias>
  {
    protected internal ProjectAliass(DataObjectBase Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Rummages around the <see cref="Trashcan"/> for instances where the <see cref="WhereClause"/> is true and loads
    /// these instances into a new collection (which is returned) if the instances do not exist in the new collection.
    /// </summary>
    /// <returns>
    /// A collection with new instances or null if the are no instances in the Trashcan that
    /// satisfies the <see cref="WhereClause"/>.
    /// </returns>
    public ProjectAliass RummageTrashcan()
    {
      CheckTimeStamp();

      OnAccess();

      // Construct and fill the collection.
      ProjectAliass retcol = new ProjectAliass(null, true);
      retcol.IsTrash = true;
      retcol.Root(Root());
      retcol.WhereClause = WhereClause;

      foreach (KeyValuePair<Guid, ProjectAlias> pair in TrashCan)
      {
        if (pair.Value != null)
        {
          // The Guid key is unique in TrashCan, so Add does not hit a duplicate key here.
          retcol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
        }
      }

      // The database is read only when the cache is empty. Rows found are remembered in TrashCan
      // so later calls skip the query.
      if (retcol.Count == 0)
      {
        try
        {
          retcol.Refresh(true);
          foreach (var item1 in retcol)
          {
            TrashCan[item1.Identification()] = item1;
          }
        }
        catch (Exception ex)
        {
          ApplicationContext.Log.Error(GetType(), ex, null);
        }
      }

      // An empty result is reported as null rather than as an empty collection.
      if (retcol.Count > 0)
      {
        return retcol;
      }
      return null;
    }

    /// <summary>
    /// Gets the ProjectAlias with the specified name.
    /// </summary>
    public ProjectAlias this[String memberName]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();

        ProjectAlias retVal = Name(memberName);

        // A name that is not found returns null, unless the root is set to make the indexer throw.
        if (retVal == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
        }
        return retVal;
      }
    }

    public Boolean ContainsName(String name)
    {
      return Name(name) != null;
    }

    /// <summary>
    /// This is a linear scan that returns the first match. A null name always gives null.
    /// </summary>
    private ProjectAlias Name(String membername)
    {
      if (membername == null)
      {
        return null;
      }
      // Normally there is no case sensitivity here...
      foreach (var item in this)
      {
        // The comparison ignores case by using ToUpper, so with two names differing only in case
        // the first one found wins. Items with a null Name are skipped.
        if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
        {
          return item;
        }
      }
      return null;
    }

    public override String ObjectType()
    {
      return "ProjectAlias";
    }

    internal override String IdentificationColumn()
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
      return true;
    }

    internal ProjectDataSource Parent
    {
      get 
      {
        // The cast throws if the parent is not a ProjectDataSource.
        return (ProjectDataSource) ParentObject;
      }
    }

    protected internal override ProjectAlias CreateMember(DataRow dr)
    {
      // This throws if the ID column is null or not Guid text.
      System.Guid guid = new Guid(dr[IdentificationColumn()].ToString());

      //On demand comes here...
      ProjectAlias retMember = Root().Factory.CreateProjectAlias(guid, this, IsReadOnly);
      // A checked-out or already loaded instance keeps its state, so its local changes survive a
      // reload.
      if (retMember != null && !retMember.IsValid && !retMember.IsCheckedout)
      {
        retMember.Refresh(dr);
      }

      // When StampStatus is bad, both the status init and PostInitialize are silently skipped.
      try
      {
        EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
        retMember.InitStatus(status, false);
        retMember.PostInitialize();
      }
      catch (Exception)
      {
      }

      return retMember;
    }

    /// <summary>
    /// Creates a new (empty) instance of the <see cref="ProjectAlias"/> class initialized as a new member.
    /// </summary>
    /// <returns> The new instance. </returns>
    public ProjectAlias Add()
    {
      return Add(Guid.NewGuid());
    }

    /// <summary>
    /// Creates a new (empty) instance of the <see cref="ProjectAlias"/> class initialized as a new member
    /// with the specified identifier.
    /// </summary>
    /// <param name="id"> The id to use for the new member (the member _must_ be new in the database). </param>
    /// <returns> The new instance. </returns>
    public ProjectAlias Add(Guid id)
    {
      OnAccess();
      ProjectAlias newMember = null;

      if (!IsReadOnly)
      {
        // Init the member...
        ProjectAlias member = Root().Factory.CreateProjectAlias(id, this, IsReadOnly);

        if (member != null)
        {
          // The member is marked Inserted first, so the following assignments describe a new row.
          member.InitStatus(EObjectStatus.Inserted, true);

          member.IDProjectDataSource = ParentObject.Identification();
          // Project is copied from the data source, so the new alias belongs to the same project
          // as its parent. The cast throws if ParentObject is not a ProjectDataSource.
          member.Project = ((ProjectDataSource)ParentObject).Project;
          member.PostInitialize();
       
          AddMemberToCollection(member);
          newMember = member;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(ObjectType());
      }

      return newMember;
    }
  }
}
