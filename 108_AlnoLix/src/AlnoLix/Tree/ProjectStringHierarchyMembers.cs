#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;

using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using ZalneZa.Security;
using ZalneZa.Security.DataService;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Configuration;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree {
	#region Class: ProjectStringHierarchyMembers

	/// <summary>
	///This class represents a collection of ProjectStringHierarchyMember members that can be loaded from the server.
	/// </summary>
	public class ProjectStringHierarchyMembers : DataCollectionBase<ProjectStringHierarchyMember> {
		#region Constructor

		internal protected ProjectStringHierarchyMembers (DataObjectBase Parent, bool ReadOnly)
		: base(Parent, ReadOnly) {
		}
		#endregion

		#region Trashcan support

		/// <summary>
		/// Ensures the trash can member collection has been initiated
		 ///If it has not fetch is via a new ProjectStringHierarchyMembers instance.
		/// </summary>
		/// <remarks>By design the calling method must refresh via Refresh()</remarks>
		/// <returns>Returns a class cast version of the collection holding Trashcan members/data. Empty if no data exists in the trashcan</returns>
		public ProjectStringHierarchyMembers RummageTrashcan() {
			CheckTimeStamp ();
			OnAccess();

			// The trash collection has no parent and is read-only, so Add on it throws
			// CollectionIsReadOnlyException.
			ProjectStringHierarchyMembers d = new ProjectStringHierarchyMembers (null, true);
			d.IsTrash = true;
			// It shares this collection's root and where clause, so a refresh fetches the deleted
			// rows that match the same filter.
			d.Root (this.Root());
			d.WhereClause = WhereClause;

			// Members already cached in TrashCan are reused, so the server is only queried when
			// the cache is empty.
			foreach (KeyValuePair <Guid, ProjectStringHierarchyMember>kvp in TrashCan) {
				if (kvp.Value != null) {
					d.InnerDictionary.Add (kvp.Value.Identification(), kvp.Value);
				}//if
			}//foreach
			// A failed refresh is logged and swallowed, and the method then returns null as if the
			// trash were empty.
			if (d.Count == 0) {
				try {
					d.Refresh(true);
				//Dump to all
					foreach (ProjectStringHierarchyMember memb in d) {
						// The indexer assignment overwrites duplicates, so a member fetched twice
						// keeps only its latest instance.
						this.TrashCan[memb.Identification()] = memb;
					}//foreach
				}
				catch (Exception e) {
					ApplicationContext.Log.Error (this.GetType (), e, null);
				}
			}//if
			// Null is returned instead of an empty collection, so callers must check for null.
			return (d.Count > 0) ?  d : null;
		}

		#endregion

		#region Public Methods

	  /// <summary>
	  /// Gets the ProjectStringHierarchyMember object with the matching name.
	  /// </summary>
		public ProjectStringHierarchyMember this [string memberName] {
		  get {

			CheckTimeStamp ();
			OnAccess();

			ProjectStringHierarchyMember dataItem = Name(memberName);
			// A missing name returns null unless the root is set to throw on a miss.
			if (dataItem == null && Root().IndexerThrowsException) {
			  throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
			}//if

			return dataItem;
	  }// indexer
	}


	/// <summary>
	/// Check if a member with the given name exists in the collection
	/// </summary>
	/// <param name="name">Name of the member</param>
	/// <returns>True if the member exists</returns>
	public bool ContainsName(string name) {
		return (Name(name) != null);
	}


	/// <summary>
	/// Locates a ProjectStringHierarchyMember object in the collection with the matching name.
	/// </summary>
	/// <param name="membername"> The method searches for ProjectStringHierarchyMember object with this name</param>
	/// <returns>The ProjectStringHierarchyMember matching name, otherwise null</returns>
	private ProjectStringHierarchyMember Name(string membername) {
		// A null name never matches, even a member whose Name is null.
		if (membername == null) {
		  return null;
		}
		foreach (ProjectStringHierarchyMember memb in this) {
			// The match ignores case through ToUpper and the first match wins, so two members that
			// differ only in case cannot both be found by name.
			if (memb != null && memb.Name != null && memb.Name.ToUpper().Equals(membername.ToUpper())) {
				return memb;
		  }// if
		} // foreach
		return null;
	}
	#endregion

	#region Protected

	/// <summary>
	/// Return the object type sample "User" or "Group" or "ProjectStringHierarchyMember".
	/// </summary>
	/// <returns>The type name of the ProjectStringHierarchyMember implementation <seealso cref="DataCollectionBase.ObjectType"/></returns>
	public override string ObjectType() { return "ProjectStringHierarchyMember"; }

	/// <summary>
	/// Gets the unique column name used as ID.
	/// </summary>
	/// <returns>Value for IdentificationColumn <seealso cref="DataCollectionBase.IdentificationColumn"/></returns>
	internal override string IdentificationColumn () {return "ID";}

	/// <summary>
	/// returns True if it's a security object
	/// </summary>
	/// <returns>true if IsSystem <seealso cref="DataCollectionBase.IsSsoMember"/></returns>
	internal override bool IsSsoMember() { return false; }

	/// <summary>
	/// This class is always true (Member can be binding to more than one parent type (collection = parent type)!
	/// </summary>
	/// <returns>true</returns>
	internal override bool MultipleParentType() { return true; }

	/// <summary>
	/// True if the Member objects has checkout/checking available
	/// </summary>
	internal override bool CheckoutEnabled() {return true;}

	/// <summary>
	/// Holds the parent object <seealso cref="ProjectStringHierarchyMember"/>
	/// </summary>
	internal DataObjectBase Parent {
		 get {
			 return this.ParentObject;
		 }
	 }

	/// <summary>
	/// Creates an Oid from a DataRow.
	/// </summary>
	/// <param name="dr">A DataRow that contains the columns for the Oid.</param>
	/// <returns>A new ProjectStringHierarchyMember with the Oid values from the DataRow.</returns>
	protected internal override ProjectStringHierarchyMember CreateMember(DataRow dr) {

	  // The ID cell is parsed through its string form, so a malformed value throws FormatException
	  // here.
	  Guid ID  = new Guid(dr[IdentificationColumn()].ToString());

	  ProjectStringHierarchyMember memb = Root().Factory.CreateProjectStringHierarchyMember(ID, this , IsReadOnly);

	  if (memb != null) {
				//Only when nothing is fetched or data was retrieved as a result of an identical refresh/get
			if (!memb.IsValid && !memb.IsCheckedout) {
			  memb.Refresh(dr);
		}//if
				try {
		// The StampStatus cell is cast straight to EObjectStatus; any failure in this block is
		// ignored, and the member is returned without status or post-initialization.
		EObjectStatus objectstatus = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
		memb.InitStatus(objectstatus, false);
		memb.PostInitialize();
				}
	  catch (System.Exception) {
		  //The stamp check source, the object is deceased or "isolated" so don't mix future updates from server (no such support in server core)
		  }
		}// if (member

	  return memb;
	}

	/// <summary>
	/// Adds a new ProjectStringHierarchyMember to the collection.
	/// The new ProjectStringHierarchyMember.Identification is assigned a new Oid value.
	/// </summary>
	/// <returns>Returns an identified new ProjectStringHierarchyMember with defaults and Oid assigned.</returns>
	public ProjectStringHierarchyMember Add() {
	  return Add(Guid.NewGuid());
	}

	/// <summary>
	/// Adds a new ProjectStringHierarchyMember to the collection.
	/// </summary>
	/// <returns>Returns an identified new ProjectStringHierarchyMember with defaults and Oid assigned.</returns>
	public ProjectStringHierarchyMember Add(Guid id) {

			// OnAccess runs even when the collection is read-only, before the exception is thrown.
			OnAccess();

		ProjectStringHierarchyMember member = null;

	  if (!IsReadOnly) {
		ProjectStringHierarchyMember memb = Root().Factory.CreateProjectStringHierarchyMember(id, this , IsReadOnly);

		if (memb != null) {
	  		memb.InitStatus (EObjectStatus.Inserted,true);

		  	// When the parent is itself a member, the new member inherits the parent's hierarchy
		  	// and records the parent as its parent member. Otherwise the parent is taken to be the
		  	// hierarchy and has no parent member.
		  	if (memb.GetType() == this.ParentObject.GetType())
			{
				// The cast is valid only because the type test above shows the parent is a
				// ProjectStringHierarchyMember.
				memb.IDProjectStringHierarchy = ((ProjectStringHierarchyMember)ParentObject).IDProjectStringHierarchy;
			}
			else
			{
				memb.IDProjectStringHierarchy = ParentObject.Identification();
			}
						if (memb.GetType() == this.ParentObject.GetType())
		  		memb.IDParentStringHierarchyMember = ParentObject.Identification();
				// The IDs are set before PostInitialize and before the member is added, so both
				// steps see a complete member.
				memb.PostInitialize();
			AddMemberToCollection(memb);
		  		member = memb;
	  	}//if - memb ok
	  }
	  else {
			throw new CollectionIsReadOnlyException(ObjectType());
	  }//if

			return member;
}
	#endregion
  } // class ProjectStringHierarchyMembers

	#endregion
} //namespace
