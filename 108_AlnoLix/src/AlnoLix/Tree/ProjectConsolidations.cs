/*
 * Keeps the project consolidations of one parent store, with name lookup, trash retrieval and
 * creation of members. CreateMember turns a store row into a member via the root's factory, and
 * Add creates an inserted member tied to the parent's identification. RummageTrashcan reads the
 * TrashCan dictionary shared with the base collection and fills it from the store when it is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ProjectConsolidations : DataCollectionBase<ProjectConsolidation>
	{

		protected internal ProjectConsolidations(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{

		}


		/// <summary>
		/// Returns a read-only collection of the trashed members, or null when there are none. The
		/// store is queried only when TrashCan yields nothing, and those results are written back
		/// into TrashCan. A failed query is logged.
		/// </summary>
		public ProjectConsolidations RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectConsolidations trashCollection = new ProjectConsolidations(null, true);
			trashCollection.IsTrash = true;
			trashCollection.Root(Root());
			// Copying the where clause keeps the trash query within the same scope as this
			// collection.
			trashCollection.WhereClause = this.WhereClause;
			foreach (KeyValuePair<System.Guid, ProjectConsolidation> pair in TrashCan)
			{
				if (pair.Value != null)
					trashCollection.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
			}
			if (trashCollection.Count == 0)
			{
				try
				{
					trashCollection.Refresh(true);
					foreach (ProjectConsolidation obj in trashCollection)
					{
						TrashCan[obj.Identification()] = obj;
					}

				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e);
				}
			}
			if (trashCollection.Count == 0)
				return null;

			return trashCollection;
		}
	
		public ProjectConsolidation this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ProjectConsolidation obj = Name(memberName);
				// A missing name returns null unless the root is set to make indexers throw.
				if (obj == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return obj;
			}
		}
		
		
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		
		/// <summary>
		/// Case-insensitive scan: "Alpha" matches "ALPHA". The first match wins on duplicate names,
		/// and members with a null name are skipped.
		/// </summary>
		private ProjectConsolidation Name(string membername)
		{
			if (membername == null)
				return null;
			foreach (ProjectConsolidation obj in this)
			{
				if (obj == null)
					continue;
				if (obj.Name == null)
					continue;
				if (obj.Name.ToUpper().Equals(membername.ToUpper()))
					return obj;
			}
			return null;
		}
		
		
		
		public override string ObjectType()
		{
			return ProjectConsolidation.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ProjectConsolidation.MEMBER_ID;
		}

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

		internal ApplicationBookingStore Parent
		{
			get
			{
				return (ApplicationBookingStore)ParentObject;
			}
		}


		protected internal override ProjectConsolidation CreateMember(DataRow dr)
		{
			Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			ProjectConsolidation newObj = Root().Factory.CreateProjectConsolidation(id, this, IsReadOnly);
			if (newObj != null)
			{
				// An object that is already valid or checked out keeps its current values instead
				// of being overwritten by the row.
				if(!(newObj.IsValid)
					&& !(newObj.IsCheckedout))
				{
					newObj.Refresh(dr);
				}
                

				// Needs an integer StampStatus column. Any exception here is ignored, and the
				// object is still returned.
				try
				{
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					newObj.InitStatus(status, false);
					newObj.PostInitialize();
				}
				catch (Exception)
				{
				}

			}
			return newObj;
		}

		
		public ProjectConsolidation Add()
		{
			return Add(Guid.NewGuid());
		}
		
		/// <summary>
		/// A read-only collection throws. A null from the factory adds nothing and returns null.
		/// </summary>
		public ProjectConsolidation Add(System.Guid id)
		{
			OnAccess();
			ProjectConsolidation obj = null;
			if (!IsReadOnly)
			{
				ProjectConsolidation newObj = Root().Factory.CreateProjectConsolidation(id, this, IsReadOnly);
				if (newObj != null)
				{
					newObj.InitStatus(EObjectStatus.Inserted, true);
					newObj.IDApplicationBookingStore = ParentObject.Identification();
					newObj.PostInitialize();
					AddMemberToCollection(newObj);
					obj = newObj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return obj;
		}
	
	}
}
