/* DO NOT MODIFY THIS CODE!
 * Changes to this file may cause incorrect behavior and will be lost if the code is regenerated.
 *
 * THERE ARE NO USER MODIFIABLE PARTS IN THIS FILE. GENERATION GAP INTERFACES
 * ARE NO LONGER USED, INSTEAD WE USE PARTIAL CLASSES TO DEFINE BUSINESS OBJECT LOGIC
 */
using System;
using System.Data;
using AlnoLix.Tools;

using System.ComponentModel;
using AlnoLix.Localization;
using AlnoLix.Session;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
/// <summary>
/// <b>Object Group:</b> ReportingBookFolder<br/>
/// <b>This Object Type:</b> ReportingBookFolderUserSetting<br/>
/// <b>Parent Type:</b> ReportingBookFolder<br/>
/// <b>Child Type:</b> none<br/>
/// <b>Aggregated Type:</b> none<br/>
/// <b>Referenced Type:</b> none<br/>
/// <b>Supported Actions:</b> Add, Remove, Move off list, RummageTrashcan<br/>
/// <br/>
///
/// <b>Localized Description:</b><br/>
/// User settings for reporting objects<br/>
///
/// </summary>
/// <seealso cref="AlnoLix.Tree.ReportingBookFolderUserSetting">ReportingBookFolderUserSetting</seealso>
///
public class ReportingBookFolderUserSettings  : DataCollectionBase<AlnoLix.Tree.ReportingBookFolderUserSetting>
{
	#region Supportive Methods

    ///<summary>
    /// Returns a collection of deleted Collection members.<br/>
    ///<br/>
	/// Deleted members are kept in a trashcan as long the current instance of the
	/// owner of the members is alive. Normally this will not be needed, but sometimes
	/// it is required to undo the deletion of a member and get it back alive and kicking.
    ///</summary>
	public AlnoLix.Tree.ReportingBookFolderUserSettings RummageTrashcan()
	{
		// Runs before the trashcan is read, so the bag is built from the collection's current
		// state rather than from stale members.
		CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
		OnAccess(); // inform the load balancer
		// The bag has no parent and is read-only, so members restored into it cannot be added to
		// or changed through it.
		AlnoLix.Tree.ReportingBookFolderUserSettings _bag = new AlnoLix.Tree.ReportingBookFolderUserSettings(null, true);  // create a read-only bag
		_bag.IsTrash = true;  // set is trash flag
		_bag.Root(this.Root());  // assign the Factory
		// The bag shares this collection's where clause, so a reload from the database selects the
		// same rows.
		_bag.WhereClause = WhereClause;   // assign the where clause
		foreach ( System.Collections.Generic.KeyValuePair<System.Guid, ReportingBookFolderUserSetting> kv in TrashCan)
		{
			if ( kv.Value!=null)
			{
				// Members are keyed by their own identification; a null entry in the trashcan is
				// skipped.
				_bag.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
			}
		}
		// fill the collection
		if ( _bag.Count==0)  // if the count of members is null from trashcan, try to load something from DB
		{
			try   // try to init the collection again
			{
				_bag.Refresh(true);  // if the chache is empty, refresh the collection with force
				// load the members to the trashcan for next time
				foreach( AlnoLix.Tree.ReportingBookFolderUserSetting member in _bag)
				{
					// Indexer assignment rather than Add, so an identification already in the
					// trashcan is overwritten instead of throwing.
					TrashCan[member.Identification()] = member;
				}
			}
			catch( Exception ex)   // if there is some excepition, return null (this is a very special case and requires that the exception is not catched in the logic)
			{
				// A failed load is logged and swallowed; the caller then sees null, the same as
				// for an empty trashcan.
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		// Callers must handle null: an empty result never comes back as an empty collection.
		if ( _bag.Count==0)
			return null;
		return _bag;
	}

	#endregion

	public override string ObjectType() { return "ReportingObjectUserSetting"; }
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

	internal AlnoLix.Tree.ReportingBookFolder Parent { get { return (AlnoLix.Tree.ReportingBookFolder)ParentObject; } }


	/// <summary>
	/// Constructor for creating a collection of ReportingBookFolderUserSettings
	/// </summary>
	protected internal ReportingBookFolderUserSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
	{
	}
	
	protected internal override AlnoLix.Tree.ReportingBookFolderUserSetting CreateMember( DataRow dr)
	{
		// The ID column is parsed through its string form; a null or malformed value throws here
		// before any object is created.
		Guid newId = new Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ReportingBookFolderUserSetting obj = this.Root().Factory.CreateReportingBookFolderUserSetting(newId, this, IsReadOnly);
		if ( obj!=null)
		{
			// refresh the status of the instance
			// if refresh of members is requested and the instance is new, then refresh it
			if ( obj.IsValid==false && obj.IsCheckedout==false)
			{
				obj.Refresh(dr);
			}
			// init the status of the instance from the row in the list
			try
			{
				// StampStatus may be absent from the row; the empty catch then skips both
				// InitStatus and PostInitialize for this member.
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]); // the object status column is an optional column (SELECT *)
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
	/// Adding a new instance of ReportingBookFolderUserSetting to collection
	/// </summary>
	/// <returns>
	/// The new added instance with a new GUID.
	/// </returns>
	public ReportingBookFolderUserSetting Add()
	{
		return Add(System.Guid.NewGuid());
	}


	/// <summary>
	/// Adding a new instance of ReportingBookFolderUserSetting to collection
	/// </summary>
	/// <returns>
	/// The new added instance (null, if Add wasn't successfull).
	/// </returns>
	public ReportingBookFolderUserSetting Add(System.Guid id)
	{
		OnAccess(); // inform the load balancer
		AlnoLix.Tree.ReportingBookFolderUserSetting NewItem=null;
		if(!IsReadOnly)
		{
			// The new member inherits the collection's read-only flag, which is false here because
			// a read-only collection throws below.
			AlnoLix.Tree.ReportingBookFolderUserSetting obj = this.Root().Factory.CreateReportingBookFolderUserSetting(id, this ,IsReadOnly);
			if (obj!=null)
			{
				obj.InitStatus(  AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, /*forceInnerStatus*/ true);
				// The foreign key is taken from the owning folder; it must be set before
				// PostInitialize so that it sees a complete object.
				obj.IDFolderReport = ParentObject.Identification();
				obj.PostInitialize();
				AddMemberToCollection(obj);
				NewItem = obj;
			}
		}
		else
		{
			throw new CollectionIsReadOnlyException(this.ObjectType()); 
		}
		return NewItem;
	}
}
}
