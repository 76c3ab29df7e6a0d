using System;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	///<summary>
	///Roles authorized for a specified ModelRoleAuthorizationObject
	///</summary>
	/// <remarks >
	/// Table Name: DW_MODELROLEAUTHORIZATIONO<br />
	/// Primary Keys: ID<br />
	/// </remarks>
	public class ApplicationBookingStoreRoleAuthorizationObjects : DataCollectionBase<ApplicationBookingStoreRoleAuthorizationObject>
	{
		///<summary>
		///Roles authorized for a specified ModelRoleAuthorizationObject
		///</summary>
		protected internal ApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		
		/// <summary>Gets a copy of the collection of objects in the Trashcan.</summary>
		/// <returns>A collection of objects in the trash.</returns>
		public ApplicationBookingStoreRoleAuthorizationObjects RummageTrashcan()
		{
			// Fails early if the collection's timestamp check rejects it, before any trash lookup
			// or database refresh.
			CheckTimeStamp();
			OnAccess();
			ApplicationBookingStoreRoleAuthorizationObjects copy = new ApplicationBookingStoreRoleAuthorizationObjects(null, true);
			// The copy is marked as trash and given the same root and filter, so a refresh below
			// loads trashed rows matching this collection's where clause.
			copy.IsTrash = true;
			copy.Root(Root());
			copy.WhereClause = this.WhereClause;
			// Null entries in the trash can are skipped, so the copy only ever holds live objects
			// keyed by their identification.
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, ApplicationBookingStoreRoleAuthorizationObject> kvp in this.TrashCan)
			{
				if (kvp.Value != null)
				{
					copy.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}
			// The database is queried only when the in-memory trash can held nothing; loaded
			// objects are cached back into it, so the next call skips the query.
			if (copy.Count == 0)
			{
				try
				{
					copy.Refresh(true);
					foreach (ApplicationBookingStoreRoleAuthorizationObject obj in copy)
					{
						this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch (Exception ex)
				{
					// A failed refresh is logged and swallowed, so callers see null rather than an
					// exception.
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex, null, new object[] {});
				}
			}
			// Callers get null, never an empty collection, when nothing is in the trash.
			return copy.Count == 0? null : copy;
		}
		/// <summary>
		/// /// Gets the name of the data type of the objects in the collection.
		/// </summary>
		/// <remarks>
		/// /// The SObject framework uses this to get information on the collection object.
		/// </remarks>
		/// <returns>The name of the data type the collection contains.</returns>
		public override string ObjectType()
		{
			return "ModelRoleAuthorizationObject";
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

		internal override bool CheckoutEnabled() { return true; }

		protected internal override ApplicationBookingStoreRoleAuthorizationObject CreateMember(System.Data.DataRow dr)
		{	
			System.Guid uuid = new System.Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingStoreRoleAuthorizationObject obj = Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObject(uuid, this, IsReadOnly);
			// Row data is applied only to a fresh object; a valid or checked-out instance from the
			// factory keeps its current state.
			if(obj != null && ! obj.IsValid && !obj.IsCheckedout)
			{
				obj.Refresh(dr);
			}
			EObjectStatus status;
			try 
			{
				// A missing or non-numeric StampStatus column skips status init and PostInitialize
				// silently, leaving the object with whatever status the factory gave it.
				status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
				obj.PostInitialize();
			}
			catch(Exception)
			{

			}
			return obj;
		}

		public ApplicationBookingStoreRoleAuthorizationObject Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public ApplicationBookingStoreRoleAuthorizationObject Add(System.Guid id)
		{	
			OnAccess();
			ApplicationBookingStoreRoleAuthorizationObject newChild = null;
			if(!IsReadOnly)
			{
				// New members start in Inserted status and are linked to the parent role only when
				// the collection hangs off an ApplicationBookingStoreRole; otherwise the role
				// stays unset.
				ApplicationBookingStoreRoleAuthorizationObject member = Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObject(id, this, IsReadOnly);
				if(member != null)
				{
					member.InitStatus(EObjectStatus.Inserted, true);
					if(ParentObject is ApplicationBookingStoreRole)
						member.ApplicationBookingStoreRole = (ApplicationBookingStoreRole)ParentObject;
					
					
					member.PostInitialize();
					AddMemberToCollection(member);
					newChild = member;
				}
			}
			else
			{
				// Read-only collections refuse inserts instead of returning null.
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newChild;
		}
	}
}
