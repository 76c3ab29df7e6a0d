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
/// <b>Object Group:</b> Project<br/>
/// <b>This Object Type:</b> ProjectContentConnection<br/>
/// <b>Parent Type:</b> Project<br/>
/// <b>Child Type:</b> none<br/>
/// <b>Aggregated Type:</b> none<br/>
/// <b>Referenced Type:</b> none<br/>
/// <b>Supported Actions:</b> Add, Remove, Move off list, RummageTrashcan<br/>
/// <br/>
///
/// </summary>
/// <seealso cref="AlnoLix.Tree.ProjectContentConnection">ProjectContentConnection</seealso>
///
public class ProjectContentConnections  : DataCollectionBase<AlnoLix.Tree.ProjectContentConnection>
{
	#region Supportive Methods

    ///<summary>
    /// Returns a collection of deleted Collection members.<br/>
    ///<br/>
	/// Deleted members are kept in a trashcan as long the current instance of the
	/// owner of the members is alive. Normally this will not be needed, but sometimes
	/// it is required to undo the deletion of a member and get it back alive and kicking.
    ///</summary>
	public AlnoLix.Tree.ProjectContentConnections RummageTrashcan()
	{
		// Runs before the trashcan is read, so the bag reflects the collection's current state.
		CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
		OnAccess(); // inform the load balancer
		// A parentless read-only bag; members cannot be changed through it.
		AlnoLix.Tree.ProjectContentConnections _bag = new AlnoLix.Tree.ProjectContentConnections(null, true);  // create a read-only bag
		_bag.IsTrash = true;  // set is trash flag
		_bag.Root(this.Root());  // assign the Factory
		// Shares this collection's where clause, so a reload selects the same rows.
		_bag.WhereClause = WhereClause;   // assign the where clause
		foreach ( System.Collections.Generic.KeyValuePair<System.Guid, ProjectContentConnection> kv in TrashCan)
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
				foreach( AlnoLix.Tree.ProjectContentConnection member in _bag)
				{
					// Indexer assignment, so a repeated identification overwrites instead of
					// throwing.
					TrashCan[member.Identification()] = member;
				}
			}
			catch( Exception ex)   // if there is some excepition, return null (this is a very special case and requires that the exception is not catched in the logic)
			{
				// A logged failure leaves the bag empty, so the method returns null.
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		if ( _bag.Count==0)
			return null;
		return _bag;
	}

	/// <summary>
	/// Returns an instance from a collection by its name (case-insensitive). If no member matches, null will be returned,
	/// unless the root is set to throw an exception in that case.
	/// </summary>
	/// <param name="memberName" >Collection member name</param>
	/// <returns>Collection member, if found, otherwise null</returns>
	public AlnoLix.Tree.ProjectContentConnection this[string memberName]
	{
		get
		{
			CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
			OnAccess(); // inform the load balancer

			AlnoLix.Tree.ProjectContentConnection obj = Name(memberName);

			// With no match, the root setting decides between returning null and throwing.
			if ( obj == null && Root().IndexerThrowsException)  
				throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
			return obj;
		}
	}

	/// <summary>
	///  Determines if the ProjectContentConnections contains a member with the provided Name.
	/// </summary>
	/// <param name="name">The name of the ProjectContentConnection to find.</param>
	/// <returns>True if a ProjectContentConnection member with the provided name exists in the collection; otherwise, false.</returns>
	public bool ContainsName( string name)
	{
	  return !(Name(name)==null);
	}
	
	
	private AlnoLix.Tree.ProjectContentConnection Name( string membername)
	{
		// A null name never matches, and members with a null Name are skipped.
		if ( membername==null)
			return null;
		foreach( AlnoLix.Tree.ProjectContentConnection member in this)
		{
		  if ( member!=null && member.Name!=null)
		  {
			  // Upper-casing uses the current culture; the first match wins among names that
			  // collide after upper-casing.
			  if ( member.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return member;
				}
			}
		}
		return null;
	}
	
	
	#endregion

	public override string ObjectType() { return "ProjectContentConnection"; }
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

	internal AlnoLix.Tree.Project Parent { get { return (AlnoLix.Tree.Project)ParentObject; } }


	/// <summary>
	/// Constructor for creating a collection of ProjectContentConnections
	/// </summary>
	protected internal ProjectContentConnections(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
	{
	}
	
	protected internal override AlnoLix.Tree.ProjectContentConnection CreateMember( DataRow dr)
	{
		// A null or malformed ID column throws before any object is created.
		Guid newId = new Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ProjectContentConnection obj = this.Root().Factory.CreateProjectContentConnection(newId, this, IsReadOnly);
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
				// If the optional status column is missing, InitStatus and PostInitialize are
				// skipped.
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
	/// Adding a new instance of ProjectContentConnection to collection
	/// </summary>
	/// <returns>
	/// The new added instance with a new GUID.
	/// </returns>
	public ProjectContentConnection Add()
	{
		return Add(System.Guid.NewGuid());
	}


	/// <summary>
	/// Adding a new instance of ProjectContentConnection to collection
	/// </summary>
	/// <returns>
	/// The new added instance (null, if Add wasn't successfull).
	/// </returns>
	public ProjectContentConnection Add(System.Guid id)
	{
		OnAccess(); // inform the load balancer
		AlnoLix.Tree.ProjectContentConnection NewItem=null;
		if(!IsReadOnly)
		{
			AlnoLix.Tree.ProjectContentConnection obj = this.Root().Factory.CreateProjectContentConnection(id, this ,IsReadOnly);
			if (obj!=null)
			{
				obj.InitStatus(  AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, /*forceInnerStatus*/ true);
				// The project's ID is set as the foreign key before PostInitialize.
				obj.IDProject = ParentObject.Identification();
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
