/*
 * A collection of ApplicationBookingStore objects that belongs to a Project. It supports trash
 * lookup, case-insensitive lookup by Name, creation of members from DataRows, and adding new
 * stores. RummageTrashcan checks the in-memory TrashCan first and falls back to a storage reload,
 * whose results it caches. Add sets the new store's IDProject from the owning object, so the
 * collection needs a parent before Add is called.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using AlnoLix.Tree;
using AlnoLix.Tree.Base;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.Entity;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The ApplicationBookingStores collection is a container for ApplicationBookingStore objects (IEnumerables).
	/// </summary>
	/// <remarks>ApplicationBookingStores objects are IEnumberables.</remarks>
	[Serializable()]
	public class ApplicationBookingStores : DataCollectionBase<ApplicationBookingStore> 
	{
		#region Constructors

		protected internal ApplicationBookingStores(DataObjectBase Parent, bool ReadOnly)
				: base(Parent, ReadOnly)
		{}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Method to find ApplicationBookingStores in the TrashCan.
		/// </summary>
		/// <remarks>This method returns deleted ApplicationBookingStores in the current collection.</remarks>
		/// <returns>ApplicationBookingStores</returns>
		public ApplicationBookingStores RummageTrashcan()
		{
			// A read-only, parentless trash collection is created with this collection's root and
			// WhereClause; non-null TrashCan entries are copied into it by ID.
			CheckTimeStamp();

			OnAccess();

			ApplicationBookingStores toReturn = new ApplicationBookingStores(null, true);
			toReturn.IsTrash = true;
			toReturn.Root(this.Root());
			toReturn.WhereClause = WhereClause;

			foreach (KeyValuePair<System.Guid, ApplicationBookingStore> i in TrashCan)
			{
				if (i.Value != null)
				{
					toReturn.InnerDictionary.Add(i.Value.Identification(), i.Value);
				}
			}

			// With nothing deleted in memory, deleted stores are reloaded from storage and cached
			// into TrashCan; errors are only logged.
			if (toReturn.Count == 0)
			{
				try
				{
					toReturn.Refresh(true);

					foreach (ApplicationBookingStore applicationbookingstore in toReturn)
					{
						TrashCan[applicationbookingstore.Identification()] = applicationbookingstore;
					}
				}
				catch (System.Exception ex)
				{
					ApplicationContext.Log.Error(GetType(), ex);
				}
			}

			// An empty trash result is returned as null.
			if (toReturn.Count == 0)
			{
				return null;
			}
			else
			{
				return toReturn;
			}
		}

		/// <summary>
		/// Looks a store up by name; a missing name returns null unless the root's
		/// IndexerThrowsException is set, in which case
		/// MemberDoesNotExistOrIsNotAccessibleException is thrown.
		/// </summary>
		public ApplicationBookingStore this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ApplicationBookingStore toReturn = this.Name(memberName);
				if (toReturn == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);

				return toReturn;
			}
		}

		public bool ContainsName(string name)
		{
			return (this.Name(name) != null);
		}

		/// <summary>
		/// A linear scan that compares upper-cased names, so "main" matches a store named "Main".
		/// The first match wins, and a null name or a member with a null Name never matches.
		/// </summary>
		private ApplicationBookingStore Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ApplicationBookingStore i in this)
			{
				if (i != null && i.Name != null && i.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return i;
				}
			}

			return null;
		}


		/// <summary>
		/// Method to access ObjectType.
		/// </summary>
		public override string ObjectType()
		{
			return "ApplicationBookingStore";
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

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>
		/// Method to access ObjectParent of the current collection.
		/// </summary>
		internal Project Parent
		{
			// Casts ParentObject to Project: a null owner gives null, and any non-Project owner
			// throws InvalidCastException.
			get
			{
				return (Project)ParentObject;
			}
		}

		/// <summary>
		/// The ID column must hold a Guid string. A store that is not valid and not checked out is
		/// refreshed from the row; a checked-out store keeps its local state.
		/// </summary>
		protected internal override ApplicationBookingStore CreateMember(DataRow dr)
		{
			// Get the object's guid
			System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			// Get the object
			ApplicationBookingStore applicationbookingstore = this.Root().Factory.CreateApplicationBookingStore(id, this, this.IsReadOnly);
			if (applicationbookingstore != null)
			{
				if (!applicationbookingstore.IsValid && !applicationbookingstore.IsCheckedout)
					// refresh
					applicationbookingstore.Refresh(dr);
			}
			// tell member object what state it is in
			try
			{
				// A failure while reading StampStatus or initializing status is ignored, and the
				// store is returned anyway.
				AlnoLix.ServerAPI.Database.EObjectStatus _stampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"]));
				applicationbookingstore.InitStatus(_stampStatus, false);
				applicationbookingstore.PostInitialize();
			}
			catch (Exception)
			{
			}

			// done
			return applicationbookingstore;
		}

		public ApplicationBookingStore Add()
		{
			// Creates the store under a freshly generated Guid.
			return Add(System.Guid.NewGuid());
		}

		public ApplicationBookingStore Add(System.Guid id)
		{
			OnAccess();

			ApplicationBookingStore toReturn = null;

			// Read-only collections throw CollectionIsReadOnlyException; a null from the factory
			// makes Add return null without adding anything.
			if (!IsReadOnly)
			{
				ApplicationBookingStore applicationbookingstore = this.Root().Factory.CreateApplicationBookingStore(id, this, this.IsReadOnly);
				if (applicationbookingstore != null)
				{
					applicationbookingstore.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

					// The owner's ID is copied into IDProject; when ParentObject is null this line
					// throws NullReferenceException.
					applicationbookingstore.IDProject = ParentObject.Identification();

					applicationbookingstore.PostInitialize();

					// The store joins the collection only after its status, project ID and
					// PostInitialize are set.
					AddMemberToCollection(applicationbookingstore);

					toReturn = applicationbookingstore;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return toReturn;
		}

		#endregion


	}
}
