using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Type;
using AlnoLix.EntityFramework;
using AlnoLix.EntityFramework.Deployment;
using AlnoLix.ServerAPI.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#pragma warning disable 1591
#pragma warning disable 1592

namespace AlnoLix.Tree {
	/// <summary>
	/// Collection class representing the list of VisualFrameworkIconSubsystemLink objects.
	/// </summary>
	[Serializable]
	public class VisualFrameworkIconSubsystemLinks : DataCollectionBase<VisualFrameworkIconSubsystemLink> {
		protected internal VisualFrameworkIconSubsystemLinks(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

		/// <summary>
		/// This method loads all VisualFrameworkIconSubsystemLink objects that have been removed
		/// previously. The objects are loaded from the database. If some or all of
		/// the objects have already been loaded they will be refreshed.
		/// </summary>
		public VisualFrameworkIconSubsystemLinks RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();

			// The trash view has no parent and is read-only, so Add on it throws
			// CollectionIsReadOnlyException.
			VisualFrameworkIconSubsystemLinks newCollection = new VisualFrameworkIconSubsystemLinks(null, true);
			newCollection.IsTrash = true;
			newCollection.Root(this.Root());
			// The trash view reuses this collection's where clause, so it loads only removed links
			// of the same parent.
			newCollection.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, VisualFrameworkIconSubsystemLink> member in this.TrashCan) {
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
					
					foreach (VisualFrameworkIconSubsystemLink member in newCollection) {
						// Loaded links are kept in TrashCan, so later calls take them from memory
						// and skip the database.
						this.TrashCan[member.Identification()] = member;
					}
				} catch (Exception e) {
					ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}

			// An empty trash returns null, not an empty collection.
			if (newCollection.Count == 0) return null;
			return newCollection;
		}

		/// <summary>
		/// This method returns the type/class name of the object
		/// that is represented by this DWObject. 
		/// Example: "AttributeElement"
		/// </summary>
		public override string ObjectType() { return "VisualFrameworkIconSubsystemLink"; }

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
		internal new  DataObjectBase Parent {
			// Links can belong to either a subsystem or an action, so the parent stays untyped.
			get {return ParentObject;}
		}

		/// <summary>
		/// This method creates the member object for the given data row
		/// and initializes its status.
		/// </summary>
		protected internal override VisualFrameworkIconSubsystemLink CreateMember(DataRow dr) {
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			VisualFrameworkIconSubsystemLink obj = Root().Factory.CreateVisualFrameworkIconSubsystemLink(id, this, this.IsReadOnly);
			// An object that is already valid or checked out keeps its in-memory state; the row
			// does not overwrite pending edits.
			if (obj != null && !obj.IsValid && !obj.IsCheckedout) { // Only refresh if not already refreshed.
				obj.Refresh(dr);
			}

			// A missing or bad StampStatus column is swallowed, which leaves the link without
			// InitStatus and PostInitialize.
			try {
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
				obj.PostInitialize();
			} catch (Exception) {}

			return obj;
		}

		/// <summary>
		/// This method adds a new VisualFrameworkIconSubsystemLink object to the collection.
		/// </summary>
		public VisualFrameworkIconSubsystemLink Add() {
			return Add(Guid.NewGuid());
		}

		public VisualFrameworkIconSubsystemLink Add(Guid id) {
		    VisualFrameworkIconSubsystemLink newObj;
		    this.OnAccess();
		    
		    newObj = null;
            if (!IsReadOnly) {
				// Create new child object.
			    VisualFrameworkIconSubsystemLink obj = Root().Factory.CreateVisualFrameworkIconSubsystemLink(id, this, IsReadOnly);
                if (obj != null) {
					obj.InitStatus(EObjectStatus.Inserted, true);
					// Only the reference that matches the parent's type is set; under any other
					// parent, both stay unset.
					if (this.ParentObject is VisualFrameworkSubSystem) obj.VisualFrameworkSubSystem = (VisualFrameworkSubSystem) this.ParentObject;
					if (this.ParentObject is VisualFrameworkAction) obj.VisualFrameworkAction = (VisualFrameworkAction) this.ParentObject;
					// The parent reference must be set before PostInitialize so that
					// initialization sees it.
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
