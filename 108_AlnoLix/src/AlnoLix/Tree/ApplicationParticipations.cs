using System;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ApplicationParticipation objects.
	/// This is a file generated file. All changes will be lost
	/// </summary>
	public class ApplicationParticipations : DataCollectionBase<ApplicationParticipation>
	{
		#region constructors

		protected internal ApplicationParticipations(DataObjectBase Parent, bool ReadOnly) :
		   base(Parent, ReadOnly)
		{ }
		#endregion

		/// <summary>
		/// Searches the trash can for dirty objects. If no dirty objects are found the trashcan is refreshed
		/// and searched agin for dirty objects. If still no members has been found null (Nothing) is returned.
		/// </summary>
		/// <returns></returns>
		public ApplicationParticipations RummageTrashcan()
		{
			// The timestamp check and OnAccess run before the trash can is read, so the search
			// sees the current state of this collection.
			CheckTimeStamp();
			this.OnAccess();
			// The result is a separate read-only collection with no parent. It needs this root so
			// factory methods work, and this where clause so a later Refresh selects the same
			// rows.
			var trashList = new ApplicationParticipations(null, true); // create a subset that will be returned
			trashList.IsTrash = true;
			trashList.Root(this.Root()); // sets the root to enable building on factory methods
			trashList.WhereClause = this.WhereClause; // set where clause

			foreach (var member in this.TrashCan)
			{
				if (member.Value != null)
				{
					trashList.InnerDictionary.Add(member.Value.Identification(), member.Value); // add to result subset
				}
			}

			if (trashList.Count == 0) // no dirty members found
			{
				//refresh the trash can  and try search again
				try
				{
					// Reached only when the in-memory trash can gave nothing. The subset reloads
					// from the database, and each loaded member is written back into this
					// collection's trash can.
					trashList.Refresh(true);
					foreach (var member in trashList)
					{
						// The indexer replaces an existing entry with the same identification
						// instead of throwing as Add would.
						this.TrashCan[member.Identification()] = member; // use the indexer because localbaseclass might have changed the member
					}
				}
				catch (Exception Error)
				{
                    // A failed reload is logged and the subset stays empty, so the method returns
                    // null rather than throwing.
                    ApplicationContext.Log.Error(this.GetType(), Error, null);
				}
			}
			// Callers get either a non-empty collection or null, never an empty one.
			if (trashList.Count == 0)
			{
				return null;
			}
			else
			{
				return trashList;
			}
		}

		/// <summary>
		/// must overrride, returns the object type for this collection of objects, for example eWParameter or eWMember
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return "ApplicationParticipation";
		}

		/// <summary>
		/// Must be overridden, returns the name of column that holds the identification for this dataobject
		/// For example eWUsers.ID or eWMembers.Name
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// tells whether the object is a SSO object or not
		/// </summary>
		/// <returns></returns>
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
			get { return ((ApplicationBookingStore)this.ParentObject); }
		}

		/// <summary>
		/// Creates a new object for the member list
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override ApplicationParticipation CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold a Guid string, or the Guid constructor throws.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationParticipation newItem = this.Root().Factory.CreateApplicationParticipation(id, this, this.IsReadOnly);
			if (newItem != null)
			{
				// A member that is already valid or checked out keeps its in-memory state instead
				// of being overwritten by the row.
				if (!(newItem.IsValid) && !(newItem.IsCheckedout))
					newItem.Refresh(dr); // refresh the new collection member from dataRow if not already done

				try
				{
					EObjectStatus status = ((EObjectStatus)(Convert.ToInt32(dr["StampStatus"])));
					newItem.InitStatus(status, false);
					newItem.PostInitialize();
				}
				catch (Exception)
				{

				}
			}
			return newItem;
		}

		/// <summary>
		/// Adds a new ApplicationParticipation to this collection.
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns>The new added ApplicationParticipation</returns>
		public ApplicationParticipation Add()
		{
			return this.Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new ApplicationParticipation to this collection.
		/// </summary>
		/// <param name="id">Guid id to be used when creating a new ApplicationParticipation object</param>
		/// <returns>The new added ApplicationParticipation</returns>
		public ApplicationParticipation Add(Guid id)
		{
			this.OnAccess();
			ApplicationParticipation newItem = null; // set to nothing as a default
			if (this.IsReadOnly == false)
			{
				newItem = this.Root().Factory.CreateApplicationParticipation(id, this, this.IsReadOnly);
				if (newItem != null)
				{
					// Order: the Inserted status is set first, then the link to the parent booking
					// store, then PostInitialize, and only then is the member added to the
					// collection.
					newItem.InitStatus(EObjectStatus.Inserted, true);
					newItem.IDBookingStore = this.ParentObject.Identification(); // Set the identification to the book store
					newItem.PostInitialize();
					this.AddMemberToCollection(newItem);
				}
			}
			else
			{
				// A read-only collection throws here instead of returning null.
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return newItem;
		}
	}
}
