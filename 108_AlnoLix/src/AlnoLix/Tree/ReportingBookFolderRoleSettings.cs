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
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common.Application;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
/// <summary>
/// <b>Object Group:</b> ReportingBookFolder<br/>
/// <b>This Object Type:</b> ReportingBookFolderRoleSetting<br/>
/// <b>Parent Type:</b> ReportingBookFolder<br/>
/// <b>Child Type:</b> none<br/>
/// <b>Aggregated Type:</b> none<br/>
/// <b>Referenced Type:</b> none<br/>
/// <b>Supported Actions:</b> Add, Remove, Move off list, RummageTrashcan<br/>
/// <br/>
///
/// <b>Localized Description:</b><br/>
/// Role settings for reporting objects<br/>
///
/// </summary>
/// <seealso cref="AlnoLix.Tree.ReportingBookFolderRoleSetting">ReportingBookFolderRoleSetting</seealso>
///
public class ReportingBookFolderRoleSettings  : DataCollectionBase<AlnoLix.Tree.ReportingBookFolderRoleSetting>
{
	#region Supportive Methods

    ///<summary>
    /// Returns a collection of deleted Collection members.<br/>
    ///<br/>
	/// Deleted members are kept in a trashcan as long the current instance of the
	/// owner of the members is alive. Normally this will not be needed, but sometimes
	/// it is required to undo the deletion of a member and get it back alive and kicking.
    ///</summary>
	public AlnoLix.Tree.ReportingBookFolderRoleSettings RummageTrashcan()
	{
		// Runs before the trashcan is read, so the bag reflects the collection's current state.
		CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
		OnAccess(); // inform the load balancer
		// A parentless read-only bag; members cannot be added to or changed through it.
		AlnoLix.Tree.ReportingBookFolderRoleSettings _bag = new AlnoLix.Tree.ReportingBookFolderRoleSettings(null, true);  // create a read-only bag
		_bag.IsTrash = true;  // set is trash flag
		_bag.Root(this.Root());  // assign the Factory
		// Shares this collection's where clause, so a reload selects the same rows.
		_bag.WhereClause = WhereClause;   // assign the where clause
		foreach ( System.Collections.Generic.KeyValuePair<System.Guid, ReportingBookFolderRoleSetting> kv in TrashCan)
		{
			if ( kv.Value!=null)
			{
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
				foreach( AlnoLix.Tree.ReportingBookFolderRoleSetting member in _bag)
				{
					// Indexer assignment, so a repeated identification overwrites instead of
					// throwing.
					TrashCan[member.Identification()] = member;
				}
			}
			catch( Exception ex)   // if there is some excepition, return null (this is a very special case and requires that the exception is not catched in the logic)
			{
				// A failed load is logged and swallowed; the caller then gets null.
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		if ( _bag.Count==0)
			return null;
		return _bag;
	}

	#endregion

	public override string ObjectType() { return "ReportingObjectRoleSetting"; }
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
	/// Constructor for creating a collection of ReportingBookFolderRoleSettings
	/// </summary>
	protected internal ReportingBookFolderRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
	{
	}
	
	protected internal override AlnoLix.Tree.ReportingBookFolderRoleSetting CreateMember( DataRow dr)
	{
		// A null or malformed ID column throws before any object is created.
		Guid newId = new Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ReportingBookFolderRoleSetting obj = this.Root().Factory.CreateReportingBookFolderRoleSetting(newId, this, IsReadOnly);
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
				// StampStatus is optional; when it is missing, the empty catch skips InitStatus
				// and PostInitialize.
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
	/// Adding a new instance of ReportingBookFolderRoleSetting to collection
	/// </summary>
	/// <returns>
	/// The new added instance with a new GUID.
	/// </returns>
	public ReportingBookFolderRoleSetting Add()
	{
		return Add(System.Guid.NewGuid());
	}


	/// <summary>
	/// Adding a new instance of ReportingBookFolderRoleSetting to collection
	/// </summary>
	/// <returns>
	/// The new added instance (null, if Add wasn't successfull).
	/// </returns>
	public ReportingBookFolderRoleSetting Add(System.Guid id)
	{
		OnAccess(); // inform the load balancer
		AlnoLix.Tree.ReportingBookFolderRoleSetting NewItem=null;
		if(!IsReadOnly)
		{
			AlnoLix.Tree.ReportingBookFolderRoleSetting obj = this.Root().Factory.CreateReportingBookFolderRoleSetting(id, this ,IsReadOnly);
			if (obj!=null)
			{
				obj.InitStatus(  AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, /*forceInnerStatus*/ true);
				// The owning folder's ID is set before PostInitialize runs.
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
