/*
 * Manages the commands of one project: rows become members through the root's factory, members are
 * found by name, new ones are inserted with fresh ids, and deleted ones can be gathered from the
 * trash can, with each added member taking its project id from the parent object.
 */
namespace AlnoLix.Tree
{
  using System;
  using System.Data;
  using System.Collections.Generic;
  using AlnoLix;
  using AlnoLix.Tools;
  using ZalneZa.Common.Application;
  using AlnoLix.ServerAPI.Database;

	public class ProjectCommands: DataCollectionBase<ProjectCommand>
	{
		// Code-O-Matic
    protected internal ProjectCommands(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
    
    /// <summary>
    /// Copies the non-null entries cached in TrashCan into a new read-only collection flagged as
    /// trash, sharing this root and where clause; two cached entries with one null give a
    /// collection of one member.
    /// </summary>
    public ProjectCommands RummageTrashcan()
    {
      CheckTimeStamp();
      OnAccess();
    
      ProjectCommands coll = new ProjectCommands(null, true);
      coll.IsTrash = true;
      coll.Root(this.Root());
      coll.WhereClause = this.WhereClause;
    
      foreach (KeyValuePair<System.Guid,ProjectCommand> value in this.TrashCan)
      {
        if (value.Value != null)
          coll.InnerDictionary.Add(value.Value.Identification(), value.Value);
      }
    
      // Only an empty cache triggers Refresh(true); loaded members are stored back in TrashCan by
      // id, and a load error is logged, leaving the result empty.
      if (coll.Count == 0)
      {
        try
        {
          coll.Refresh(true);
          foreach (ProjectCommand trcol in coll)
          {
            this.TrashCan[trcol.Identification()] = trcol;
          }
        }
        catch (Exception exc)
        {
          global::ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), exc, null);
        }
      }
      // An empty trash comes back as null, not as an empty collection, so callers must check for
      // null.
      if (coll.Count == 0)
        return null;
      return coll;
    }
		
    public ProjectCommand this[string memberName]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
        ProjectCommand result = this.Name(memberName);
        // A missing name gives null unless the root is set to throw, in which case
        // MemberDoesNotExistOrIsNotAccessibleException is raised.
        if (result == null && this.Root().IndexerThrowsException)
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
        return result;
      }
    }
    
    public bool ContainsName(string name)
    {
      return this.Name(name) != null;
    }
    
    private ProjectCommand Name(string membername)
    {
      if (membername == null)
        return null;
      // Names match case-insensitively by upper-casing both sides; the first match in enumeration
      // order wins and members with a null name never match.
      foreach (ProjectCommand member in this)
      {
        if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
          return member;
      }
    
      // Do not attempt to load the object into cache
    
      return null;
    }

    public override string ObjectType()
    {
      return "ProjectCommand";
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
      return true;
    }
    
    internal Project Parent
    {
      get
      {
        return (Project) this.ParentObject;
      }
    }
    
    // UPDATE INSTRUCTIONS
    protected internal override ProjectCommand CreateMember(DataRow dr)
    {
      // The row's ID value must parse as a Guid in its string form.
      System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
    
      ProjectCommand member = this.Root().Factory.CreateProjectCommand(id, this, this.IsReadOnly);
    
      // Only a member that is neither valid nor checked out is filled from the row, so loaded or
      // edited members keep their values.
      if (member != null && !member.IsValid && !member.IsCheckedout)
      {
        member.Refresh(dr);
      }
    
      // Errors while initializing the status are ignored
      try
      {
        // Intitialize status
        EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
        member.InitStatus(status, false);
    
        member.PostInitialize();
      }
      catch (Exception)
      {
       
      }
    
      return member;
    }
    public ProjectCommand Add()
    {
      return this.Add(System.Guid.NewGuid());
    }
    
    public ProjectCommand Add(System.Guid id)
    {
      // Read-only collections reject additions with CollectionIsReadOnlyException; if the factory
      // returns null, nothing is added and null is returned.
      OnAccess();
    
      ProjectCommand member = null;
      if (!this.IsReadOnly)
      {
        member = this.Root().Factory.CreateProjectCommand(id, this, this.IsReadOnly);
        if (member != null)
        {
          // Status has to be set as first action
          member.InitStatus(EObjectStatus.Inserted, true);
          member.IDProject = this.ParentObject.Identification();
          member.PostInitialize();
          this.AddMemberToCollection(member);
        }
      }
      else
        throw new CollectionIsReadOnlyException(this.ObjectType());
      return member;
    }
	}
}
