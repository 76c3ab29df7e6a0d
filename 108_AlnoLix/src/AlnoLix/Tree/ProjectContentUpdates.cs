/* DO NOT MODIFY THIS CODE!
 * Changes to this file may cause incorrect behavior and will be lost if the code is regenerated.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;
using System.Collections.Generic;

namespace AlnoLix.Tree
{

/// <summary>
/// <b>Object Group:</b> Project<br/>
/// <b>This Object Type:</b> ProjectContentUpdate<br/>
/// <b>Parent Type:</b> ProjectContent<br/>
/// <b>Supported Actions:</b> Add, Remove, Move off list, RummageTrashcan<br/>
/// </summary>
/// <seealso cref="AlnoLix.Tree.ProjectContentUpdate">ProjectContentUpdate</seealso>
///
public class ProjectContentUpdates  : DataCollectionBase<AlnoLix.Tree.ProjectContentUpdate>
{
	#region Supportive Methods

    ///<summary>
    /// Returns a collection of deleted Collection members, or null if there are none.
    ///</summary>
	public AlnoLix.Tree.ProjectContentUpdates RummageTrashcan()
	{
		// Runs before the trashcan is read, so the bag reflects the collection's current state.
		CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
		OnAccess(); // inform the load balancer
		// The bag has no parent, so it cannot become a live child collection.
		AlnoLix.Tree.ProjectContentUpdates _bag = new AlnoLix.Tree.ProjectContentUpdates(null, true);  // create a read-only bag
		_bag.IsTrash = true;
		_bag.Root(this.Root());
		_bag.WhereClause = WhereClause;
		foreach ( KeyValuePair<System.Guid, ProjectContentUpdate> kv in TrashCan)
		{
			if ( kv.Value!=null)
			{
				// A null entry in the trashcan is skipped.
				_bag.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
			}
		}
		if ( _bag.Count==0)  // nothing in the trashcan, try to load something from DB
		{
			try
			{
				_bag.Refresh(true);
				// keep the loaded members in the trashcan for next time
				foreach( AlnoLix.Tree.ProjectContentUpdate member in _bag)
				{
					// Indexer assignment, so a repeated identification is overwritten.
					TrashCan[member.Identification()] = member;
				}
			}
			catch( Exception ex)
			{
				// The error is swallowed; the caller then receives null.
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		if ( _bag.Count==0)
			return null;
		return _bag;
	}

	#endregion

	public override string ObjectType() { return "ProjectContentUpdate"; }
	internal override string IdentificationColumn() { return "ID"; }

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

	internal AlnoLix.Tree.ProjectContent Parent { get { return (AlnoLix.Tree.ProjectContent)ParentObject; } }


	/// <summary>
	/// Constructor for creating a collection of ProjectContentUpdates
	/// </summary>
	protected internal ProjectContentUpdates(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
	{
	}
	
	protected internal override AlnoLix.Tree.ProjectContentUpdate CreateMember( DataRow dr)
	{
		Guid newId = new Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ProjectContentUpdate obj = this.Root().Factory.CreateProjectContentUpdate(newId, this, IsReadOnly);
		if ( obj!=null)
		{
			if ( obj.IsValid==false && obj.IsCheckedout==false)
			{
				obj.Refresh(dr);
			}
			try
			{
				// If the status column is missing, InitStatus and PostInitialize are both skipped.
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]); // optional column
				obj.InitStatus(status, /*forceInnerStatus*/ false);
				obj.PostInitialize();
			}
			catch(Exception)
			{
			}
		}
		return obj;
	}

	/// <summary>
	/// Adding a new instance of ProjectContentUpdate with a new GUID to collection
	/// </summary>
	public ProjectContentUpdate Add()
	{
		return Add(System.Guid.NewGuid());
	}


	/// <summary>
	/// Adding a new instance of ProjectContentUpdate to collection
	/// </summary>
	/// <returns>
	/// The new added instance (null, if Add wasn't successfull).
	/// </returns>
	public ProjectContentUpdate Add(System.Guid id)
	{
		OnAccess(); // inform the load balancer
		AlnoLix.Tree.ProjectContentUpdate NewItem=null;
		// The read-only check comes first, so a read-only collection always throws and never
		// returns null.
		if(IsReadOnly)
			throw new CollectionIsReadOnlyException(this.ObjectType()); 

		AlnoLix.Tree.ProjectContentUpdate obj = this.Root().Factory.CreateProjectContentUpdate(id, this ,IsReadOnly);
		if (obj!=null)
		{
			obj.InitStatus(  AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, /*forceInnerStatus*/ true);
			// The parent content's ID becomes the foreign key before PostInitialize.
			obj.IDProjectContent = ParentObject.Identification();
			obj.PostInitialize();
			AddMemberToCollection(obj);
			NewItem = obj;
		}
		return NewItem;
	}
}
}
