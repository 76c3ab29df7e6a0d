/*
 * Keeps the ApplicationBookingStoreRoleSetting objects that belong to one
 * ApplicationBookingStoreRole parent. Members are built from database rows through the root's
 * factory, and new members are created as inserted records tied to the parent's id.
 * RummageTrashcan returns a separate read-only collection of deleted items. It reads them from
 * this collection's TrashCan cache when that holds any, and otherwise loads them from the database
 * and writes them back into TrashCan so later calls can use the cache.
 */
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A bag of Project Role setting
	/// </summary>
	public class ApplicationBookingStoreRoleSettings : AlnoLix.Tree.DataCollectionBase<ApplicationBookingStoreRoleSetting>
	{
		#region Constructor
		/// <summary>
		/// Parent is the owning data object, whose Identification becomes the IDRole of members
		/// created by Add; ReadOnly is passed to the base and makes Add throw.
		/// </summary>
		protected internal ApplicationBookingStoreRoleSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns a new instance with the items that has been deleted or moved to trash
		/// </summary>
		public ApplicationBookingStoreRoleSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection is created read-only and without a parent, so Add on it throws,
			// and its root and filter are copied from this collection instead.
			ApplicationBookingStoreRoleSettings col = new ApplicationBookingStoreRoleSettings(null, true);
			col.IsTrash = true;
			col.Root(Root());
			col.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, ApplicationBookingStoreRoleSetting> kvp in this.TrashCan)
			{
				// Null cache entries are skipped; each kept item is keyed by its own
				// Identification.
				if (kvp.Value != null)
					col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
			// A database load happens only when the cache gave nothing; Refresh(true) fills col,
			// and each loaded item is stored in TrashCan by id, with the indexer overwriting any
			// entry that has the same id.
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach (ApplicationBookingStoreRoleSetting obj in col)
					{
						this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch (Exception ex)
				{
                    // A failed load is logged and swallowed, which leaves col empty, so the method
                    // returns null.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), ex);
				}
			}
			// Callers get null rather than an empty collection when there is no trash.
			if (col.Count == 0)
				return null;
			else
				return col;
		}
		#endregion

		#region Inherited methods
		/// <summary>
		/// This type string is used in the CollectionIsReadOnlyException message that Add throws.
		/// </summary>
		public override string ObjectType()
		{
			return "ProjectOrModelRoleSetting";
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
		#endregion

		#region instance properties
		/// <summary>
		/// The cast throws if ParentObject is of another type and yields null for a parentless
		/// collection such as the one RummageTrashcan returns.
		/// </summary>
		internal ApplicationBookingStoreRole Parent
		{
			get
			{
				return (ApplicationBookingStoreRole)ParentObject;
			}
		}
		#endregion

		#region Create member object
		/// <summary>
		/// The Guid constructor throws if the ID column text is not a GUID. A member is refreshed
		/// from the row only when it is not valid and not checked out, so a checked-out member
		/// keeps its local values.
		/// </summary>
		protected internal override ApplicationBookingStoreRoleSetting CreateMember(System.Data.DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingStoreRoleSetting member = this.Root().Factory.CreateApplicationBookingStoreRoleSetting(id, this, IsReadOnly);
			if (member != null && !member.IsValid && !member.IsCheckedout)
				member.Refresh(dr);
			try
			{
				// A missing or DBNull StampStatus column throws here and is swallowed, so
				// InitStatus and PostInitialize are skipped for that member but it is still
				// returned.
				AlnoLix.ServerAPI.Database.EObjectStatus stampStatus = (ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(stampStatus, false);
				member.PostInitialize();
			}
			catch (Exception) {}
			return member;
		}
		#endregion

		#region AddNew
		public ApplicationBookingStoreRoleSetting Add()
		{
			// Each call draws a fresh random id.
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection; otherwise it returns
		/// null if the factory gives no member. The status is set to Inserted and IDRole to the
		/// parent's id before PostInitialize runs and the member is added.
		/// </summary>
		public ApplicationBookingStoreRoleSetting Add(Guid id)
		{
			OnAccess();
			ApplicationBookingStoreRoleSetting obj = null;
			if (!IsReadOnly)
			{
				ApplicationBookingStoreRoleSetting member = this.Root().Factory.CreateApplicationBookingStoreRoleSetting(id, this, IsReadOnly);
				if (member != null)
				{
					member.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					member.IDRole = this.ParentObject.Identification();
					member.PostInitialize();
					AddMemberToCollection(member);
					obj = member;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return obj;
		}
		#endregion
	}
}
