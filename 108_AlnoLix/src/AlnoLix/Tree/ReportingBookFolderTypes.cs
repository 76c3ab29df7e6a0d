/* DO NOT MODIFY THIS CODE!
 * Changes to this file may cause incorrect behavior and will be lost if the code is regenerated.
 *
 * THERE ARE NO USER MODIFIABLE PARTS IN THIS FILE. GENERATION GAP INTERFACES
 * ARE NO LONGER USED, INSTEAD WE USE PARTIAL CLASSES TO DEFINE BUSINESS OBJECT LOGIC
 *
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
/// <b>This Object Type:</b> ReportingBookFolderType<br/>
/// <b>Parent Type:</b> none<br/>
/// <b>Child Type:</b> none<br/>
/// <b>Aggregated Type:</b> none<br/>
/// <b>Referenced Type:</b> none<br/>
/// <b>Supported Actions:</b> Add, Remove, Move off list, RummageTrashcan<br/>
/// <br/>
///
/// </summary>
/// <seealso cref="AlnoLix.Tree.ReportingBookFolderType">ReportingBookFolderType</seealso>
///
public class ReportingBookFolderTypes  : DataCollectionBase<AlnoLix.Tree.ReportingBookFolderType>
{
	#region Supportive Methods

    ///<summary>
    /// Returns a collection of deleted Collection members.<br/>
    ///<br/>
	/// Deleted members are kept in a trashcan as long the current instance of the
	/// owner of the members is alive. Normally this will not be needed, but sometimes
	/// it is required to undo the deletion of a member and get it back alive and kicking.
    ///</summary>
	public AlnoLix.Tree.ReportingBookFolderTypes RummageTrashcan()
	{
		// Runs before the trashcan is read, so the bag reflects the collection's current state.
		CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
		OnAccess(); // inform the load balancer
		// The bag has no parent and is read-only; members cannot be added to or changed through
		// it.
		AlnoLix.Tree.ReportingBookFolderTypes _bag = new AlnoLix.Tree.ReportingBookFolderTypes(null, true);  // create a read-only bag
		_bag.IsTrash = true;  // set is trash flag
		_bag.Root(this.Root());  // assign the Factory
		// Shares this collection's where clause, so a reload selects the same rows.
		_bag.WhereClause = WhereClause;   // assign the where clause
		foreach ( System.Collections.Generic.KeyValuePair<System.Guid, ReportingBookFolderType> kv in TrashCan)
		{
			if ( kv.Value!=null)
			{
				// A null entry in the trashcan is skipped; the rest are keyed by their
				// identification.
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
				foreach( AlnoLix.Tree.ReportingBookFolderType member in _bag)
				{
					// Indexer assignment, so a repeated identification overwrites instead of
					// throwing.
					TrashCan[member.Identification()] = member;
				}
			}
			catch( Exception ex)   // if there is some excepition, return null (this is a very special case and requires that the exception is not catched in the logic)
			{
				// A failed load is logged and swallowed, and the method then returns null.
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		// Callers must handle null; an empty result is never returned as an empty collection.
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
	public AlnoLix.Tree.ReportingBookFolderType this[string memberName]
	{
		get
		{
			CheckTimeStamp();  // check if the collection and its members have been changed meanwhile
			OnAccess(); // inform the load balancer

			AlnoLix.Tree.ReportingBookFolderType obj = Name(memberName);

			// With no match, the root setting decides between returning null and throwing.
			if ( obj == null && Root().IndexerThrowsException)  
				throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
			return obj;
		}
	}

	/// <summary>
	///  Determines if the ReportingBookFolderTypes contains a member with the provided Name.
	/// </summary>
	/// <param name="name">The name of the ReportingBookFolderType to find.</param>
	/// <returns>True if a ReportingBookFolderType member with the provided name exists in the collection; otherwise, false.</returns>
	public bool ContainsName( string name)
	{
	  return !(Name(name)==null);
	}
	
	
	private AlnoLix.Tree.ReportingBookFolderType Name( string membername)
	{
		// A null name never matches, and members with a null Name are skipped.
		if ( membername==null)
			return null;
		foreach( AlnoLix.Tree.ReportingBookFolderType member in this)
		{
		  if ( member!=null && member.Name!=null)
		  {
			  // The comparison upper-cases both sides under the current culture; the first match
			  // in enumeration order wins, so duplicate names after upper-casing hide each other.
			  if ( member.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return member;
				}
			}
		}
		return null;
	}
	
	
	#endregion

	#region Key Methods

	/// <summary>
	/// Indexer to return an item in the collection by its key.
	/// The ID used to access the item is the unique ID inside the collection.
	/// </summary>
	public AlnoLix.Tree.ReportingBookFolderType this[EReportingBookFolderType enumKey]
	{
		get
		{
			// The enum is mapped to a fixed Guid and looked up through the Guid indexer.
			System.Guid id = ReportingBookFolderType.GetEnumID(enumKey);
			return this[id];
		}
	}
	#endregion
	public override string ObjectType() { return "ReportingBookFolderType"; }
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
		// Types are not checked out, unlike the settings collections.
		return false;
	}

	/// <summary>
	/// Constructor for creating a collection of ReportingBookFolderTypes
	/// </summary>
	protected internal ReportingBookFolderTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
	{
	}
	
	protected internal override AlnoLix.Tree.ReportingBookFolderType CreateMember( DataRow dr)
	{
		Guid newId = new Guid(dr[IdentificationColumn()].ToString());
		AlnoLix.Tree.ReportingBookFolderType obj = this.Root().Factory.CreateReportingBookFolderType(newId, this, IsReadOnly);
		if ( obj!=null)
		{
			// refresh the status of the instance
			// if refresh of members is requested and the instance is new, then refresh it
			if ( obj.IsValid==false && obj.IsCheckedout==false)
			{
				// Only an object that is not yet valid and not checked out takes the row's values.
				obj.Refresh(dr);
			}
			// init the status of the instance
			try
			{
				// Status is always Normal here; no StampStatus column is read for types.
				AlnoLix.ServerAPI.Database.EObjectStatus status = AlnoLix.ServerAPI.Database.EObjectStatus.Normal;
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
	/// Adding a new instance of ReportingBookFolderType to collection
	/// </summary>
	/// <returns>
	/// The new added instance with a new GUID.
	/// </returns>
	public ReportingBookFolderType Add()
	{
		return Add(System.Guid.NewGuid());
	}


	/// <summary>
	/// Adding a new instance of ReportingBookFolderType to collection
	/// </summary>
	/// <returns>
	/// The new added instance (null, if Add wasn't successfull).
	/// </returns>
	public ReportingBookFolderType Add(System.Guid id)
	{
		OnAccess(); // inform the load balancer
		AlnoLix.Tree.ReportingBookFolderType NewItem=null;
		if(!IsReadOnly)
		{
			// Types get no parent key, because the type collection has no parent type.
			AlnoLix.Tree.ReportingBookFolderType obj = this.Root().Factory.CreateReportingBookFolderType(id, this ,IsReadOnly);
			if (obj!=null)
			{
				obj.InitStatus(  AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, /*forceInnerStatus*/ true);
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
