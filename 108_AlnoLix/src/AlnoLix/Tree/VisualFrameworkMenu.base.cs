using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#pragma warning disable 1591
#pragma warning disable 1592

namespace AlnoLix.Tree {
	/// <summary>
	/// Collection class representing the list of VisualFrameworkMenu objects.
	/// </summary>
	[Serializable]
	public class VisualFrameworkMenus : DataCollectionBase<VisualFrameworkMenu> {
		protected internal VisualFrameworkMenus(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

		/// <summary>
		/// This method loads all VisualFrameworkMenu objects that have been removed
		/// previously. The objects are loaded from the database. If some or all of
		/// the objects have already been loaded they will be refreshed.
		/// </summary>
		public VisualFrameworkMenus RummageTrashcan() {
			// CheckTimeStamp and OnAccess run before the trash is read, so the collection is
			// current when its removed members are gathered.
			CheckTimeStamp();
			OnAccess();

			// The trash view has no parent and is read-only, so Add on it throws
			// CollectionIsReadOnlyException.
			VisualFrameworkMenus newCollection = new VisualFrameworkMenus(null, true);
			newCollection.IsTrash = true;
			newCollection.Root(this.Root());
			// The trash view reuses this collection's where clause, so it loads only removed
			// members of the same parent.
			newCollection.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, VisualFrameworkMenu> member in this.TrashCan) {
				if (member.Value != null) {
					// Only add members to the collection that have been loaded already.
					newCollection.InnerDictionary.Add(member.Value.Identification(), member.Value);
				}
			}

			// Only load trash the first time.
			if (newCollection.Count == 0) {
				// A failed trash load is only logged; the caller then gets null, the same as for
				// an empty trash.
				try {
					newCollection.Refresh(true);
					
					foreach (VisualFrameworkMenu member in newCollection) {
						// Loaded members are kept in TrashCan, so later calls take them from
						// memory and skip the database.
						this.TrashCan[member.Identification()] = member;
					}
				} catch (Exception e) {
					ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}

			// An empty trash returns null, not an empty collection, so callers must check for
			// null.
			if (newCollection.Count == 0) return null;
			return newCollection;
		}

		/// <summary>
		/// Gets the VisualFrameworkMenu member from this collection having the given name.
		/// </summary>
		/// <param name="memberName">name of the member</param>
		public VisualFrameworkMenu this[string memberName] {
			get {
				CheckTimeStamp();
				OnAccess();

				VisualFrameworkMenu member = this.Name(memberName);
				// A missing name returns null unless the root is set to throw; the same exception
				// covers members that do not exist and members that cannot be reached.
				if (member == null && this.Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return member;
			}
		}

		/// <summary>
		/// Returns true if this collection contains a VisualFrameworkMenu member with the given name.
		/// </summary>
		public bool ContainsName(string name) {
			return (Name(name) != null);
		}

		/// <summary>
		/// Returns the first VisualFrameworkMenu member with the given name.
		/// </summary>
		/// <param name="membername">name</param>
		/// <returns>VisualFrameworkMenu</returns>
		private VisualFrameworkMenu Name(string membername) {
			// A null name never matches, even a member whose name is null.
			if (membername == null) return null;

			foreach (VisualFrameworkMenu member in this) {
				// Names match case-insensitively through ToUpper, and the first match wins, so a
				// duplicate name hides any later member.
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) {
					return member;
				}
			}

			return null;
		}

		/// <summary>
		/// This method returns the type/class name of the object
		/// that is represented by this DWObject. 
		/// Example: "AttributeElement"
		/// </summary>
		public override string ObjectType() { return "VisualFrameworkMenu"; }

		/// <summary>
		/// This method returns the name of the column that holds the ID
		/// (the Identification() value) of the objects in the result set returned
		/// by an READ Stored Procedure. 
		/// In normal cases it is "ID".
		/// </summary>
		internal override string IdentificationColumn() { return "ID"; }

		internal override bool IsSsoMember() { return false; }

		// Determines, if this object type has multiple parent types.
		internal override bool MultipleParentType() { return true; }

		internal override bool CheckoutEnabled() { return true; }

		// This property returns the parent object cast to correct type.
		internal new VisualFramework Parent {
			get {return (VisualFramework)(object)ParentObject;}
		}

		/// <summary>
		/// This method creates the member object for the given data row
		/// and initializes its status.
		/// </summary>
		protected internal override VisualFrameworkMenu CreateMember(DataRow dr) {
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			VisualFrameworkMenu obj = Root().Factory.CreateVisualFrameworkMenu(id, this, this.IsReadOnly);
			// An object that is already valid or checked out keeps its in-memory state; the row
			// does not overwrite its pending edits.
			if (obj != null && !obj.IsValid && !obj.IsCheckedout) { // Only refresh if not already refreshed.
				obj.Refresh(dr);
			}

			// A missing or bad StampStatus column is swallowed, which leaves the member without
			// InitStatus and PostInitialize.
			try {
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
				obj.PostInitialize();
			} catch (Exception) {}

			return obj;
		}

		/// <summary>
		/// This method adds a new VisualFrameworkMenu object to the collection.
		/// </summary>
		public VisualFrameworkMenu Add() {
			return Add(Guid.NewGuid());
		}

		public VisualFrameworkMenu Add(Guid id) {
		    VisualFrameworkMenu newObj;
		    this.OnAccess();
		    
		    newObj = null;
            // A read-only collection throws instead of returning null; null is returned only when
            // the factory makes no object.
            if (!IsReadOnly) {
				// Create new child object.
			    VisualFrameworkMenu obj = Root().Factory.CreateVisualFrameworkMenu(id, this, IsReadOnly);
                if (obj != null) {
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The parent id must be set before PostInitialize so that initialization sees
					// the owning framework.
					obj.IDVisualFramework = ParentObject.Identification();
					obj.PostInitialize();
					
					AddMemberToCollection(obj);
					newObj = obj;
				}
			}
			else throw new CollectionIsReadOnlyException(this.ObjectType());

			return newObj;
		}
	} // Class
} // Namespace
