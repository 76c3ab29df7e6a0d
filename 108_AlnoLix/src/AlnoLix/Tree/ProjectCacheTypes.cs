#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;

using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree {
	#region Class: ProjectCacheTypes

	/// <summary>
	///This class represents a collection of ProjectCacheType members that can be loaded from the server.
	/// </summary>
	public class ProjectCacheTypes : DataCollectionBase<ProjectCacheType> {
		#region Constructor

		internal protected ProjectCacheTypes (DataObjectBase Parent, bool ReadOnly)
		: base(Parent, ReadOnly) {
		}
		#endregion

		#region Trashcan support

		/// <summary>
		/// Ensures the trash can member collection has been initiated
		 ///If it has not fetch is via a new ProjectCacheTypes instance.
		/// </summary>
		/// <remarks>By design the calling method must refresh via Refresh()</remarks>
		/// <returns>Returns a class cast version of the collection holding Trashcan members/data. Empty if no data exists in the trashcan</returns>
		public ProjectCacheTypes RummageTrashcan() {
			CheckTimeStamp ();
			OnAccess();

			// The trash collection has no parent and is read-only, so Add on it throws
			// CollectionIsReadOnlyException.
			ProjectCacheTypes d = new ProjectCacheTypes (null, true);
			d.IsTrash = true;
			d.Root (this.Root());
			d.WhereClause = WhereClause;

			// Members already cached in TrashCan are reused, so the server is only queried when
			// the cache is empty.
			foreach (KeyValuePair <Guid, ProjectCacheType>kvp in TrashCan) {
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
					foreach (ProjectCacheType memb in d) {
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
	  /// Gets the ProjectCacheType object with the matching name.
	  /// </summary>
		public ProjectCacheType this [string memberName] {
		  get {

			CheckTimeStamp ();
			OnAccess();

			ProjectCacheType dataItem = Name(memberName);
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
	/// Locates a ProjectCacheType object in the collection with the matching name.
	/// </summary>
	/// <param name="membername"> The method searches for ProjectCacheType object with this name</param>
	/// <returns>The ProjectCacheType matching name, otherwise null</returns>
	private ProjectCacheType Name(string membername) {
		if (membername == null) {
		  return null;
		}
		foreach (ProjectCacheType memb in this) {
			// The match ignores case through ToUpper and the first match wins.
			if (memb != null && memb.Name != null && memb.Name.ToUpper().Equals(membername.ToUpper())) {
				return memb;
		  }// if
		} // foreach
		return null;
	}

	#region Enum search

	  /// <summary>
	  /// Gets the ProjectCacheType object with the matching enum value. Expects also enumkey
	  /// containing EnumMetaIdentificationAttribute that has the Guid value of the object correspodning
	  /// to the given server settings.
	  /// </summary>
		public ProjectCacheType this [EProjectCacheType enumKey] {
		  get {

		Guid memberIDMetaType;
		// The enum value is mapped to its Guid, and the Guid indexer then does the lookup.
		memberIDMetaType = ProjectCacheType.GetEnumID(enumKey);
		return this[memberIDMetaType];
	  }// indexer
	}

	#endregion
	#endregion

	#region Protected

	/// <summary>
	/// Return the object type sample "User" or "Group" or "ProjectCacheType".
	/// </summary>
	/// <returns>The type name of the ProjectCacheType implementation <seealso cref="DataCollectionBase.ObjectType"/></returns>
	public override string ObjectType() { return "ProjectCacheType"; }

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
	internal override bool CheckoutEnabled() {return false;}

	/// <summary>
	/// Creates an Oid from a DataRow.
	/// </summary>
	/// <param name="dr">A DataRow that contains the columns for the Oid.</param>
	/// <returns>A new ProjectCacheType with the Oid values from the DataRow.</returns>
	protected internal override ProjectCacheType CreateMember(DataRow dr) {

	  // The ID cell is parsed through its string form, so a malformed value throws FormatException
	  // here.
	  Guid ID  = new Guid(dr[IdentificationColumn()].ToString());

	  ProjectCacheType memb = Root().Factory.CreateProjectCacheType(ID, this , IsReadOnly);

	  if (memb != null) {
				//Only when nothing is fetched or data was retrieved as a result of an identical refresh/get
			if (!memb.IsValid && !memb.IsCheckedout) {
			  memb.Refresh(dr);
		}//if
				try {
		// Cache types are always initialized as Normal, with no StampStatus column read, and
		// checkout is disabled for them.
		EObjectStatus objectstatus = EObjectStatus.Normal;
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
	/// Adds a new ProjectCacheType to the collection.
	/// The new ProjectCacheType.Identification is assigned a new Oid value.
	/// </summary>
	/// <returns>Returns an identified new ProjectCacheType with defaults and Oid assigned.</returns>
	public ProjectCacheType Add() {
	  return Add(Guid.NewGuid());
	}

	/// <summary>
	/// Adds a new ProjectCacheType to the collection.
	/// </summary>
	/// <returns>Returns an identified new ProjectCacheType with defaults and Oid assigned.</returns>
	public ProjectCacheType Add(Guid id) {

			OnAccess();

		ProjectCacheType member = null;

	  if (!IsReadOnly) {
		ProjectCacheType memb = Root().Factory.CreateProjectCacheType(id, this , IsReadOnly);

		if (memb != null) {
	  		// Unlike string hierarchy members, a new cache type gets no parent IDs before
	  		// PostInitialize.
	  		memb.InitStatus (EObjectStatus.Inserted,true);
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
  } // class ProjectCacheTypes

	#endregion
} //namespace
