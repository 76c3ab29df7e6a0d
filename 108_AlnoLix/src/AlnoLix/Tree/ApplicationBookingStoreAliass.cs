using System;
using System.Data;
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
			
	/// <summary>
	/// Collection class for application_booking_store_alias.
	/// </summary>
	public class ApplicationBookingStoreAliass : DataCollectionBase<ApplicationBookingStoreAlias>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Parent">The Parent object.</param>
		/// <param name="ReadOnly">Indicates a read-only list.</param>
		protected internal ApplicationBookingStoreAliass(DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Loads the objects that are presently in the Trash Can.
		/// </summary>
		/// <returns>A list populated with the objects from the Trash Can if any; null otherwise.</returns>
		public ApplicationBookingStoreAliass RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// Initialize a shallow copy of this list. 
			ApplicationBookingStoreAliass lp = new ApplicationBookingStoreAliass(null, true);
			lp.IsTrash = true;
			lp.Root(this.Root());
			lp.WhereClause = this.WhereClause;
			
			// Add any objects that are presently in the trash can.
			foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationBookingStoreAlias> kvp in this.TrashCan)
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
						// The indexer overwrites existing keys, so repeated loads do not fail on a
						// duplicate.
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
			return "ApplicationBookingStoreAlias";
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

		protected internal override ApplicationBookingStoreAlias CreateMember(DataRow dr)
		{
			// Get ID of new object.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
	
			// Create new object and check if object needed to be created as new because not created already.
			ApplicationBookingStoreAlias obj = this.Root().Factory.CreateApplicationBookingStoreAlias(id, this, this.IsReadOnly);
			
			// Refresh new object.
			if((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}

			// Initialize status.
			try
			{
	
				/// The try|catch is to support temporary creation of Model objects from dbo.ApplicationBookingStoreAlias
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
		public ApplicationBookingStoreAlias Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Add a new object for the collection accepting a ID as default ID.
		/// </summary>
		/// <param name="id">Uniqueue ID used for identification.</param>
		public ApplicationBookingStoreAlias Add(Guid id)
		{
			OnAccess();
			
			ApplicationBookingStoreAlias newobj = null;
			if(false == IsReadOnly)
			{
				// Create brand new object and set its status.
				ApplicationBookingStoreAlias obj = this.Root().Factory.CreateApplicationBookingStoreAlias(id, this, this.IsReadOnly);
				if(obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The store link is set only when the parent is an ApplicationBookingStore.
					if(ParentObject is ApplicationBookingStore)
					{
						obj.ApplicationBookingStore = (ApplicationBookingStore)ParentObject;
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
