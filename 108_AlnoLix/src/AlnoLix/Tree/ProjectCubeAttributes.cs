using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary> Contains a collection of <see cref="ProjectCubeAttribute"/> instances. </summary>
  public class ProjectCubeAttributes : DataCollectionBase<ProjectCubeAttribute>
  {
    protected internal ProjectCubeAttributes(DataObjectBase Parent, bool ReadOnly)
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
    public ProjectCubeAttributes RummageTrashcan()
    {
      // The timestamp is checked before access so a stale collection is caught before its trash is
      // read or refreshed.
      CheckTimeStamp();

      OnAccess();

      // Construct and fill the collection.
      ProjectCubeAttributes retcol = new ProjectCubeAttributes(null, true);
      retcol.IsTrash = true;
      retcol.Root(Root());
      retcol.WhereClause = WhereClause;

      foreach (KeyValuePair<Guid, ProjectCubeAttribute> pair in TrashCan)
      {
        if (pair.Value != null)
        {
          // InnerDictionary.Add throws on a duplicate key. TrashCan is keyed by Guid, so each
          // member should appear only once.
          retcol.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
        }
      }

      // The database is queried only when nothing is cached. Any rows found are kept in TrashCan
      // so the next call is served from memory.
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

      // Callers get null rather than an empty collection when the trash holds no matching rows.
      if (retcol.Count > 0)
      {
        return retcol;
      }
      return null;
    }

    public override String ObjectType()
    {
      return "ProjectCubeAttribute";
    }

    internal override String IdentificationColumn()
    {
      return "ID";
    }

    internal override bool IsSsoMember()
    {
      return false;
    }

    /// <summary>
    /// True means cube attributes can hang under more than one parent type, so the parent is not
    /// fixed by the collection alone.
    /// </summary>
    internal override bool MultipleParentType()
    {
      return true;
    }

    internal override bool CheckoutEnabled()
    {
      return true;
    }

    internal ProjectAlias Parent
    {
      get 
      {
        // The cast throws if this collection was built under something other than a ProjectAlias.
        return (ProjectAlias) ParentObject;
      }
    }

    protected internal override ProjectCubeAttribute CreateMember(DataRow dr)
    {
      // This throws if the ID column holds null or a value that is not a Guid.
      System.Guid guid = new Guid(dr[IdentificationColumn()].ToString());

      //On demand comes here...
      ProjectCubeAttribute retMember = Root().Factory.CreateProjectCubeAttribute(guid, this, IsReadOnly);
      // The factory may hand back a shared instance. The row is applied only when that instance is
      // not yet loaded and not checked out, so local edits on a checked-out member are not
      // overwritten.
      if (retMember != null && !retMember.IsValid && !retMember.IsCheckedout)
      {
        retMember.Refresh(dr);
      }

      // A missing or non-numeric StampStatus column leaves the member with its default status.
      // PostInitialize is then skipped, because the exception is swallowed.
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
    /// Creates a new (empty) instance of the <see cref="ProjectCubeAttribute"/> class initialized as a new member.
    /// </summary>
    /// <returns> The new instance. </returns>
    public ProjectCubeAttribute Add()
    {
      return Add(Guid.NewGuid());
    }

    /// <summary>
    /// Creates a new (empty) instance of the <see cref="ProjectCubeAttribute"/> class initialized as a new member
    /// with the specified identifier.
    /// </summary>
    /// <param name="id"> The id to use for the new member (the member _must_ be new in the database). </param>
    /// <returns> The new instance. </returns>
    public ProjectCubeAttribute Add(Guid id)
    {
      // OnAccess runs before the read-only check, so the collection is loaded even if the add is
      // then refused.
      OnAccess();
      ProjectCubeAttribute newMember = null;

      if (!IsReadOnly)
      {
        // Init the member...
        ProjectCubeAttribute member = Root().Factory.CreateProjectCubeAttribute(id, this, IsReadOnly);

        if (member != null)
        {
          // The member is marked Inserted before the parent ID is set, so the next update writes
          // it as a new row.
          member.InitStatus(EObjectStatus.Inserted, true);

          // The foreign key links the member to the owning alias. Only ParentObject.Identification
          // is used, so ParentObject is not required to be a ProjectAlias here.
          member.IDProjectAlias = ParentObject.Identification();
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
