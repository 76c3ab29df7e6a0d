/*
 * Manages the ProjectMediaType objects of a parent data object. Lookups work either by name,
 * ignoring case, or by EProjectMediaType enum key. Rows loaded from the database become members in
 * Normal status through CreateMember, and Add creates new members in Inserted status.
 * RummageTrashcan exposes deleted members as a read-only trash collection, reusing the TrashCan
 * cache and falling back to one refresh when that cache is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{  
    public partial class ProjectMediaTypes : DataCollectionBase< AlnoLix.Tree.ProjectMediaType>
	{
#region Constructor
protected internal ProjectMediaTypes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

            // End of initialization 
		}
#endregion
		
#region Trashcan
		/// <summary>
		/// Returns deleted members in a new read-only collection flagged IsTrash, which inherits
		/// this collection's root and where clause. The TrashCan cache is copied first. Only when
		/// the cache is empty does a refresh query for deleted rows, and every result is written
		/// back into TrashCan so later calls skip the query. Refresh errors are logged and not
		/// rethrown, and an empty outcome yields null.
		/// </summary>
		public ProjectMediaTypes RummageTrashcan()
		{
		
			CheckTimeStamp();
            OnAccess();

            AlnoLix.Tree.ProjectMediaTypes members = new AlnoLix.Tree.ProjectMediaTypes(null, true);
			members.IsTrash = true;
            // A collection built with a null parent has no root of its own, so the root is handed
            // over before the refresh.
            members.Root(Root());
			members.WhereClause = this.WhereClause;
            //Add any caches that are already in the trashbin
            foreach (KeyValuePair<System.Guid, AlnoLix.Tree.ProjectMediaType> pair in this.TrashCan)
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
                    foreach (AlnoLix.Tree.ProjectMediaType member in members)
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
    /// <summary>
    /// Yields null for an unknown name, unless the root's IndexerThrowsException flag requests an
    /// exception instead.
    /// </summary>
    public ProjectMediaType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

                ProjectMediaType member = Name(memberName);
                if (member == null && this.Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return member;
			}
		}
		
		public bool ContainsName(string name)
		{
			return (Name(name) == null) ? false : true;
		}
	
		
		/// <summary>
		/// Matches names by comparing their upper-cased forms, so "Video" and "VIDEO" are treated
		/// as equal. The first matching member is returned, members without a Name are ignored, and
		/// a null argument gives null.
		/// </summary>
		private ProjectMediaType Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ProjectMediaType member in this)
			{
				if (member != null && member.Name!= null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;
			}
			return null;
		}
		/// <summary>
		/// Converts the enum key to its Guid with GetEnumID and uses the inherited Guid indexer.
		/// </summary>
		public new  ProjectMediaType this[EProjectMediaType enumKey] 
        {
            get 
            { 			
	            System.Guid enumId = ProjectMediaType.GetEnumID(enumKey);
	            return base[enumId];
			}
	    }
	
#region overide

	public override string ObjectType()
	{
		    return "ProjectMediaType"; 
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
        return false;
    }
 
	/// <summary>
	/// Turns the row's ID text into a Guid, obtains the member from the factory, and copies the row
	/// into it only when the member is neither valid nor checked out. The status is fixed at
	/// Normal, not read from the row. A failure in InitStatus or PostInitialize is swallowed, and
	/// the member is returned as it stands.
	/// </summary>
	protected internal override AlnoLix.Tree.ProjectMediaType  CreateMember(System.Data.DataRow dr)
	{
		System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ProjectMediaType newMember = Root().Factory.CreateProjectMediaType(id, this, IsReadOnly);
		if (newMember != null && !newMember.IsValid && !newMember.IsCheckedout)
			newMember.Refresh(dr);
			
		try	{

            AlnoLix.ServerAPI.Database.EObjectStatus status = AlnoLix.ServerAPI.Database.EObjectStatus.Normal;
            newMember.InitStatus(status, false);

            newMember.PostInitialize();
		
			}
		catch(Exception)
		{}
		
		return newMember;
	}
	#endregion
	#region O/R mapper API
	public AlnoLix.Tree.ProjectMediaType Add()
	{
  	    return this.Add(System.Guid.NewGuid());
	}
	
	/// <summary>
	/// Read-only collections throw CollectionIsReadOnlyException here. If the factory returns null,
	/// nothing is added and null is returned. Otherwise the object is marked Inserted,
	/// post-initialized and then added.
	/// </summary>
	public AlnoLix.Tree.ProjectMediaType Add(System.Guid id)
	{
		OnAccess();
 
		AlnoLix.Tree.ProjectMediaType newMember = null;
		
		if (!IsReadOnly)
			{		
                AlnoLix.Tree.ProjectMediaType newobj = Root().Factory.CreateProjectMediaType(id, this, IsReadOnly);
                if (newobj != null)
                {
                    newobj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
        			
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
