/*
 * Manages a ReportingFolder collection whose parent is either a Reporting or another
 * ReportingFolder, so folders can nest. Members need a folder type ID both when loaded from rows,
 * where it comes from the IDReportingFolderType column, and when created through Add. Add derives
 * the new folder's reporting ID and parent folder ID from the kind of parent. Lookup by
 * case-insensitive name and a read-only trash view backed by the TrashCan cache are also provided.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Factory;
using AlnoLix.Tree;
using AlnoLix.Query;
using AlnoLix.Diagnostics;
using AlnoLix.DataPersistence;
using AlnoLix.Helpers;
using AlnoLix.Tools;
using AlnoLix.License;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Model.References.BaseReferenceClasses;

namespace AlnoLix.Tree
{  
    public partial class ReportingFolders : DataCollectionBase< AlnoLix.Tree.ReportingFolder>
	{
#region Constructor
protected internal ReportingFolders(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

            // End of initialization 
		}
#endregion
		
#region Trashcan
		/// <summary>
		/// Returns deleted folders in a detached read-only collection that shares this collection's
		/// root and where clause. Cached TrashCan entries are copied first. When none exist, one
		/// refresh runs and each folder it finds is stored in TrashCan. A failed refresh is logged,
		/// and an empty result comes back as null.
		/// </summary>
		public ReportingFolders RummageTrashcan()
		{
		
			CheckTimeStamp();
            OnAccess();

            AlnoLix.Tree.ReportingFolders members = new AlnoLix.Tree.ReportingFolders(null, true);
			members.IsTrash = true;
            members.Root(Root());
			members.WhereClause = this.WhereClause;
            //Add any caches that are already in the trashbin
            foreach (KeyValuePair<System.Guid, AlnoLix.Tree.ReportingFolder> pair in this.TrashCan)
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
                    foreach (AlnoLix.Tree.ReportingFolder member in members)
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
    /// Gives null for an unknown name, unless the root's IndexerThrowsException flag makes the
    /// lookup throw instead.
    /// </summary>
    public ReportingFolder this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

                ReportingFolder member = Name(memberName);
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
		/// Compares upper-cased names, so "Sales" matches "SALES". The first match in enumeration
		/// order is returned, and a null name or a member with a null Name never matches.
		/// </summary>
		private ReportingFolder Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ReportingFolder member in this)
			{
				if (member != null && member.Name!= null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;
			}
			return null;
		}
		
	
	
#region overide

	public override string ObjectType()
	{
		    return "ReportingFolder"; 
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
	/// <summary>
	/// Exposes the owning object internally. It can be either a Reporting or a ReportingFolder.
	/// </summary>
	internal DataObjectBase Parent
	{
		get
		{
            return this.ParentObject;
		}
	}

    internal override bool CheckoutEnabled()
    {
        return true;
    }
 
	/// <summary>
	/// Besides ID, the row must carry IDReportingFolderType, because the factory needs the folder
	/// type to build the member. The row is applied only if the member is neither valid nor checked
	/// out. The StampStatus cast and the initialization steps run inside a catch that discards
	/// errors.
	/// </summary>
	protected internal override AlnoLix.Tree.ReportingFolder  CreateMember(System.Data.DataRow dr)
	{
		System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ReportingFolder newMember = Root().Factory.CreateReportingFolder(id,  new System.Guid(dr["IDReportingFolderType"].ToString()), this, IsReadOnly);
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
	/// <summary>
	/// Creates a folder with a new random Guid and the given folder type.
	/// </summary>
	public AlnoLix.Tree.ReportingFolder Add(System.Guid idIDReportingFolderType)
	{
  	    return this.Add(System.Guid.NewGuid(), idIDReportingFolderType);
	}
	
	/// <summary>
	/// Throws CollectionIsReadOnlyException when read-only and returns null if the factory yields
	/// nothing. Otherwise the folder is marked Inserted, its type is set, and its reporting and
	/// parent folder IDs are derived from the parent before post-initialization and insertion.
	/// </summary>
	public AlnoLix.Tree.ReportingFolder Add( System.Guid id, System.Guid idIDReportingFolderType)
	{
		OnAccess();
 
		AlnoLix.Tree.ReportingFolder newMember = null;
		
		if (!IsReadOnly)
			{		
                AlnoLix.Tree.ReportingFolder newobj = Root().Factory.CreateReportingFolder(id,  idIDReportingFolderType,this, IsReadOnly);
                if (newobj != null)
                {
                    newobj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

				    newobj.ReportingFolderTypeID = idIDReportingFolderType;

                    // Both of these checks compare exact runtime types, so only a parent of the
                    // same concrete type as the new folder counts as a parent folder.
                    if (newobj.GetType() == this.ParentObject.GetType())
					    ((AlnoLix.Tree.ReportingFolder)newobj).IDReportingParentFolder = this.ParentObject.Identification();

                    // Example: under folder F, which belongs to reporting R, the new folder gets
                    // IDReportingParentFolder F and IDReporting R copied from F. Directly under
                    // reporting R, IDReporting is R's own ID and the parent folder ID is left
                    // unset.
                    if (newobj.GetType() == this.ParentObject.GetType())
					    ((AlnoLix.Tree.ReportingFolder)newobj).IDReporting = ((AlnoLix.Tree.ReportingFolder)this.ParentObject).IDReporting;
				    else
                        ((AlnoLix.Tree.ReportingFolder)newobj).IDReporting = this.ParentObject.Identification();
				    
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
