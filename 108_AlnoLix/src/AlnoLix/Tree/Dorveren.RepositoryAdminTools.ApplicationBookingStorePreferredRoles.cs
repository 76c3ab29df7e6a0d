/*
 * A collection of ApplicationBookingStorePreferredRole objects keyed by Guid. RummageTrashcan
 * collects deleted members, first from the in-memory TrashCan and then from storage, and caches
 * what storage returns back into TrashCan. CreateMember builds one member from a DataRow and sets
 * its status from the StampStatus column. Add creates a new member marked Inserted, binds it to
 * the owning store when there is one, and puts it in the collection.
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
	/// The ApplicationBookingStorePreferredRoles collection is a container for ApplicationBookingStorePreferredRole objects (IEnumerables).
	/// </summary>
	/// <remarks>ApplicationBookingStorePreferredRoles objects are IEnumberables.</remarks>
	[Serializable()]
	public class ApplicationBookingStorePreferredRoles : DataCollectionBase<ApplicationBookingStorePreferredRole> 
	{
		#region Constructors

		protected internal ApplicationBookingStorePreferredRoles(DataObjectBase Parent, bool ReadOnly)
				: base(Parent, ReadOnly)
		{}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Method to find ApplicationBookingStorePreferredRoles in the TrashCan.
		/// </summary>
		/// <remarks>This method returns deleted ApplicationBookingStorePreferredRoles in the current collection.</remarks>
		/// <returns>ApplicationBookingStorePreferredRoles</returns>
		public ApplicationBookingStorePreferredRoles RummageTrashcan()
		{
			// Builds a separate read-only trash collection. It has no parent but shares this
			// collection's root and WhereClause, so a reload applies the same filter.
			CheckTimeStamp();

			OnAccess();

			ApplicationBookingStorePreferredRoles toReturn = new ApplicationBookingStorePreferredRoles(null, true);
			toReturn.IsTrash = true;
			toReturn.Root(this.Root());
			toReturn.WhereClause = WhereClause;

			// Null entries in TrashCan are skipped; the rest are copied under their own IDs.
			foreach (KeyValuePair<System.Guid, ApplicationBookingStorePreferredRole> i in TrashCan)
			{
				if (i.Value != null)
				{
					toReturn.InnerDictionary.Add(i.Value.Identification(), i.Value);
				}
			}

			// When memory holds no deleted members, they are loaded from storage and cached into
			// TrashCan. A failure is logged and leaves the result empty.
			if (toReturn.Count == 0)
			{
				try
				{
					toReturn.Refresh(true);

					foreach (ApplicationBookingStorePreferredRole modelroleauthorizationobject in toReturn)
					{
						TrashCan[modelroleauthorizationobject.Identification()] = modelroleauthorizationobject;
					}
				}
				catch (System.Exception ex)
				{
					ApplicationContext.Log.Error(GetType(), ex);
				}
			}

			// An empty result is returned as null, not as an empty collection.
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
		/// Method to access ObjectType.
		/// </summary>
		public override string ObjectType()
		{
			return "PreferredModelRoleAuthorizationObject";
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
		/// The ID column must parse as a Guid, or the Guid constructor throws FormatException. An
		/// existing member is refreshed from the row only when it is not valid and not checked out,
		/// so checked-out local edits survive.
		/// </summary>
		protected internal override ApplicationBookingStorePreferredRole CreateMember(DataRow dr)
		{
			// Get the object's guid
			System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			// Get the object
			ApplicationBookingStorePreferredRole modelroleauthorizationobject = this.Root().Factory.CreateApplicationBookingStorePreferredRole(id, this, this.IsReadOnly);
			if (modelroleauthorizationobject != null)
			{
				if (!modelroleauthorizationobject.IsValid && !modelroleauthorizationobject.IsCheckedout)
					// refresh
					modelroleauthorizationobject.Refresh(dr);
			}
			// tell member object what state it is in
			try
			{
				// StampStatus is read as an integer and cast to EObjectStatus. If any step fails,
				// for example a missing column or a null member, the exception is ignored and the
				// member is returned without that status.
				AlnoLix.ServerAPI.Database.EObjectStatus _stampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"]));
				modelroleauthorizationobject.InitStatus(_stampStatus, false);
				modelroleauthorizationobject.PostInitialize();
			}
			catch (Exception)
			{
			}

			// done
			return modelroleauthorizationobject;
		}

		public ApplicationBookingStorePreferredRole Add()
		{
			// A new random Guid is used as the member's ID.
			return Add(System.Guid.NewGuid());
		}

		public ApplicationBookingStorePreferredRole Add(System.Guid id)
		{
			OnAccess();

			ApplicationBookingStorePreferredRole toReturn = null;

			// A read-only collection throws CollectionIsReadOnlyException. When the factory
			// returns null, nothing is added and null is returned.
			if (!IsReadOnly)
			{
				ApplicationBookingStorePreferredRole modelroleauthorizationobject = this.Root().Factory.CreateApplicationBookingStorePreferredRole(id, this, this.IsReadOnly);
				if (modelroleauthorizationobject != null)
				{
					modelroleauthorizationobject.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

					// The store reference is set only when the collection's owner is an
					// ApplicationBookingStore. Otherwise the new member is left without one.
					if (ParentObject is ApplicationBookingStore)
						modelroleauthorizationobject.ApplicationBookingStore = (ApplicationBookingStore)ParentObject;

					modelroleauthorizationobject.PostInitialize();

					// The member is added only after its status and owner are set and
					// PostInitialize has run.
					AddMemberToCollection(modelroleauthorizationobject);

					toReturn = modelroleauthorizationobject;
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
