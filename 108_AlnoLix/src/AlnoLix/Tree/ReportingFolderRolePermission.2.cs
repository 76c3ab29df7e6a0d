/*
 * Holds the role permissions of a parent object as a collection that builds members from rows,
 * adds new ones and offers a view of deleted members, plus a history collection whose entries come
 * from the root's factory. New members are bound to their parent folder when the collection
 * belongs to a ReportingFolder.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree{
/// <summary>
/// Represents a collection of ReportingFolderRolePermission.
/// </summary>
public class ReportingFolderRolePermissions : DataCollectionBase<ReportingFolderRolePermission>
{
	protected internal ReportingFolderRolePermissions(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly){}

	/// <summary>
	/// Creates a subset of ReportingFolderRolePermission which contains all the deleted members of this collection.
	/// Returns null, if there are no deleted members.
	/// </summary>
	public ReportingFolderRolePermissions RummageTrashcan()
	{
		CheckTimeStamp();
		OnAccess();
		ReportingFolderRolePermissions result = new ReportingFolderRolePermissions(null, true);	
		result.IsTrash = true;
		result.Root(Root());
		result.WhereClause = WhereClause;		
		foreach(KeyValuePair<Guid,ReportingFolderRolePermission> pair in TrashCan)
			if(pair.Value != null)
			{
				result.InnerDictionary.Add(pair.Value.Identification(),pair.Value);
			}
		if(result.Count == 0)
		{
			try
			{
				result.Refresh(true);
				foreach(ReportingFolderRolePermission member in result)	
				{
					TrashCan[member.Identification()] = member;
				}
			}
			catch(Exception e)
			{
				ApplicationContext.Log.Error(GetType(), e, null);
			}
		}
		return result.Count == 0 ? null : result;
	}

	public override string ObjectType()
	{
		return "ReportingObjectRolePermission";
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
	
	protected internal override ReportingFolderRolePermission CreateMember(DataRow dr)
	{
		Guid id = new Guid(dr[IdentificationColumn()].ToString());
		ReportingFolderRolePermission rfrp = Root().Factory.CreateReportingFolderRolePermission(id, this, this.IsReadOnly);
		// Refreshing from the row only when the member is neither valid nor checked out means a
		// member already valid or checked out keeps its current state instead of being overwritten
		// by the row.
		if(rfrp != null && !rfrp.IsValid && !rfrp.IsCheckedout)
			rfrp.Refresh(dr);

		// Any failure reading StampStatus is swallowed, which also skips PostInitialize for that
		// member.
		try
		{
			EObjectStatus stat = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
			rfrp.InitStatus(stat, false);
			rfrp.PostInitialize();
		}
		catch(Exception)
		{
		}
		
		return rfrp;
	}

	public ReportingFolderRolePermission Add()
	{
		return Add(Guid.NewGuid());
	}

	public ReportingFolderRolePermission Add(Guid id)
	{
		OnAccess();
		
		ReportingFolderRolePermission folderRolePermission = null;
		if(!IsReadOnly)
		{
			ReportingFolderRolePermission rfrp = this.Root().Factory.CreateReportingFolderRolePermission(id , this, this.IsReadOnly);
			if(rfrp != null)
			{
				rfrp.InitStatus(EObjectStatus.Inserted, true);						
				// The folder link is set only when the owning object is a ReportingFolder;
				// otherwise the new permission is added without it.
				if(this.ParentObject is ReportingFolder)
					rfrp.ReportingFolder = (ReportingFolder)this.ParentObject;
		
				rfrp.PostInitialize();
				AddMemberToCollection(rfrp);	
				folderRolePermission = rfrp;
			}
		}
		else
			throw new CollectionIsReadOnlyException(ObjectType());
		return folderRolePermission;
	}

}

public class ReportingFolderRolePermissionHistories: HistoryCollectionBase<ReportingFolderRolePermissionHistory>
{
	protected override ReportingFolderRolePermissionHistory CreateHistory()
	{
		return this.Root.Factory.CreateReportingFolderRolePermissionHistory(this.Root, this.Parent);
	}		
}}
