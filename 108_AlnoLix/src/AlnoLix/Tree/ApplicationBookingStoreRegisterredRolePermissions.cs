using System;
using System.Data;
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
			
	/// <summary>
	/// Collection class for application_booking_store_register_role.
	/// </summary>
	public class ApplicationBookingStoreRegisterredRolePermissions : DataCollectionBase<ApplicationBookingStoreRegisterredRolePermission>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Parent">The Parent object.</param>
		/// <param name="ReadOnly">Indicates a read-only list.</param>
		protected internal ApplicationBookingStoreRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Loads the objects that are presently in the Trash Can.
		/// </summary>
		/// <returns>A list populated with the objects from the Trash Can if any; null otherwise.</returns>
		public ApplicationBookingStoreRegisterredRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// Initialize a shallow copy of this list. 
			ApplicationBookingStoreRegisterredRolePermissions lp = new ApplicationBookingStoreRegisterredRolePermissions(null, true);
			lp.IsTrash = true;
			lp.Root(this.Root());
			lp.WhereClause = this.WhereClause;
			
			// Add any objects that are presently in the trash can.
			foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationBookingStoreRegisterredRolePermission> kvp in this.TrashCan)
			{
				if (null != kvp.Value)
				{
					lp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			// Retrieve objects from the repository if necessary.
			if (lp.Count == 0)
				try
				{
					lp.Refresh(true);

					// Populate Trash Can with retrieved objects for future loads.
					foreach (var kfp in lp)
					{
						// Assigning through the indexer means IDs already present are overwritten
						// rather than raising an error.
						TrashCan[kfp.Identification()] = kfp;
					}
				}
				catch (Exception ex)
				{
					// Problems while attempting LoadAllInTrash
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}

			if (lp.Count == 0)
			{
				return null;
			}

			return lp;
		}
		public override string ObjectType()
		{
			// This string differs from the class name, so type checks on this collection must use
			// "RegisterredModelRolePermission".
			return "RegisterredModelRolePermission";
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

		protected internal override ApplicationBookingStoreRegisterredRolePermission CreateMember(DataRow dr)
		{
			// Get ID of new object.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
	
			// Create new object and check if object needed to be created as new because not created already.
			ApplicationBookingStoreRegisterredRolePermission obj = this.Root().Factory.CreateApplicationBookingStoreRegisterredRolePermission(id, this, this.IsReadOnly);
			
			// Refresh new object.
			if((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}

			// Initialize status.
			try
			{
	
				/// The try|catch is to support temporary creation of Model objects from dbo.ApplicationBookingStoreRegisterredRolePermission
				/// when creating a single Model. The temporary Model objects are then removed because the queried
				/// Model object is the outermost object of these temporary objects. In other words when a Model
				/// object is requested only this Model object is returned - not its children.
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
	
				// Call postinitialize.
				obj.PostInitialize();
			}
			catch (Exception)
			{
			}

			return obj;
		}

		/// <summary>
		/// Add a new object to the collection.
		/// </summary>
		public ApplicationBookingStoreRegisterredRolePermission Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Add a new object for the collection accepting a ID as default ID.
		/// </summary>
		/// <param name="id">Uniqueue ID used for identification.</param>
		public ApplicationBookingStoreRegisterredRolePermission Add(Guid id)
		{
			OnAccess();
			
			ApplicationBookingStoreRegisterredRolePermission newobj = null;
			if(false == IsReadOnly)
			{
				// Create brand new object and set its status.
				ApplicationBookingStoreRegisterredRolePermission obj = this.Root().Factory.CreateApplicationBookingStoreRegisterredRolePermission(id, this, this.IsReadOnly);
				if(obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The parent link is set only when the collection's parent is an
					// ApplicationBookingStoreRolePermission; otherwise the new object has none.
					if(ParentObject is ApplicationBookingStoreRolePermission)
					{
						obj.ApplicationBookingStoreRolePermission = (ApplicationBookingStoreRolePermission)ParentObject;
					}

					// Call postinitialize.
					obj.PostInitialize();

					// Add new object to the list.
					this.AddMemberToCollection(obj);
					newobj = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return newobj;
		}
	}
}
