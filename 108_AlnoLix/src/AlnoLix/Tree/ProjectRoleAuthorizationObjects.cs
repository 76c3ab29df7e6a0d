/*
 * Manages the ProjectRoleAuthorizationObject entries of a parent object, which is typically a
 * ProjectRole. Members loaded from rows take their status from the row's StampStatus column. New
 * members created by Add are marked Inserted and, when the parent is a ProjectRole, linked back to
 * it. RummageTrashcan builds a read-only collection of deleted entries, taken from the TrashCan
 * cache or, when that is empty, from one refresh that also fills the cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{  
    public partial class ProjectRoleAuthorizationObjects : DataCollectionBase< AlnoLix.Tree.ProjectRoleAuthorizationObject>
	{
#region Constructor
protected internal ProjectRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

            // End of initialization 
		}
#endregion
		
#region Trashcan
		/// <summary>
		/// Creates a detached read-only trash collection using this collection's root and where
		/// clause, and seeds it from TrashCan. If the cache is empty, the trash collection
		/// refreshes and every member found is stored in TrashCan by its identification. Refresh
		/// exceptions are logged, and null is returned when no deleted entries exist.
		/// </summary>
		public ProjectRoleAuthorizationObjects RummageTrashcan()
		{
		
			CheckTimeStamp();
            OnAccess();

            AlnoLix.Tree.ProjectRoleAuthorizationObjects members = new AlnoLix.Tree.ProjectRoleAuthorizationObjects(null, true);
			members.IsTrash = true;
            members.Root(Root());
			members.WhereClause = this.WhereClause;
            //Add any caches that are already in the trashbin
            foreach (KeyValuePair<System.Guid, AlnoLix.Tree.ProjectRoleAuthorizationObject> pair in this.TrashCan)
            {
                if (pair.Value != null)
                    members.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
            }

            //Refresh if we have no cache
            if (members.Count == 0)
            {
                try
                {
                    members.Refresh(true);
                    foreach (AlnoLix.Tree.ProjectRoleAuthorizationObject member in members)
                    {
                        //Add to collection
                        this.TrashCan[member.Identification()] = member;
                    }
                }
                catch (Exception ex)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }

            //Do not return empty collection
            if (members.Count == 0)
                return null;

            return members;
		}
#endregion
	#region overide

	/// <summary>
	/// This type name is what MemberDoesNotExistOrIsNotAccessibleException and
	/// CollectionIsReadOnlyException report for this collection.
	/// </summary>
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
        return true;
    }
 
	/// <summary>
	/// Builds the member from the row's ID Guid through the factory and refreshes it from the row
	/// only if it is not valid and not checked out. The status is taken from the integer
	/// StampStatus column cast to EObjectStatus. A missing column, a conversion error, or a failure
	/// in InitStatus or PostInitialize is caught and ignored, and the member is still returned.
	/// </summary>
	protected internal override AlnoLix.Tree.ProjectRoleAuthorizationObject  CreateMember(System.Data.DataRow dr)
	{
		System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ProjectRoleAuthorizationObject newMember = Root().Factory.CreateProjectRoleAuthorizationObject(id, this, IsReadOnly);
		if (newMember != null && !newMember.IsValid && !newMember.IsCheckedout)
			newMember.Refresh(dr);
			
		try	{

            AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
            newMember.InitStatus(status, false);

            newMember.PostInitialize();
		
			}
		catch(Exception)
		{}
		
		return newMember;
	}
	#endregion
	#region O/R mapper API
	public AlnoLix.Tree.ProjectRoleAuthorizationObject Add()
	{
  	    return this.Add(System.Guid.NewGuid());
	}
	
	/// <summary>
	/// Throws on a read-only collection and returns null when the factory produces no object. The
	/// ProjectRole link is set before PostInitialize, so initialization already sees the owning
	/// role.
	/// </summary>
	public AlnoLix.Tree.ProjectRoleAuthorizationObject Add(System.Guid id)
	{
		OnAccess();
 
		AlnoLix.Tree.ProjectRoleAuthorizationObject newMember = null;
		
		if (!IsReadOnly)
			{		
                AlnoLix.Tree.ProjectRoleAuthorizationObject newobj = Root().Factory.CreateProjectRoleAuthorizationObject(id, this, IsReadOnly);
                if (newobj != null)
                {
                    newobj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

                    if (ParentObject is ProjectRole)
                        newobj.ProjectRole = (AlnoLix.Tree.ProjectRole)ParentObject;
        			
					newobj.PostInitialize();
					AddMemberToCollection(newobj);
					newMember = newobj;
				}
			}
			else
                throw new CollectionIsReadOnlyException(this.ObjectType());

		return newMember;
	}
	#endregion
	}
}
