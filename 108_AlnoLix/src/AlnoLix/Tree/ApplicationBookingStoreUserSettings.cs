/*
 * Holds the user-setting members of an ApplicationBookingStore parent as a typed
 * DataCollectionBase. Objects come in through CreateMember, which turns a DataRow into an object
 * via the root's factory, or through Add, which creates an Inserted object stamped with the
 * parent's ID. RummageTrashcan builds a separate read-only trash collection from the TrashCan
 * dictionary. When that dictionary is empty it refreshes instead and feeds what it loads back into
 * TrashCan.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Server;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree 
{
	/// <summary>
	/// Collection of ProjectOrModelUserSettings
	/// </summary>
    public class ApplicationBookingStoreUserSettings : DataCollectionBase<ApplicationBookingStoreUserSetting> 
    {
		#region Constructors
		

		protected internal ApplicationBookingStoreUserSettings(DataObjectBase Parent, bool ReadOnly):
		base(Parent, ReadOnly){}
		#endregion
		#region Trashcan
		
		/// <summary>
		/// Get a new collection with all the ProjectOrModelUserSettings that previously
		/// where deleted from the original collection.
		/// </summary>
		/// <returns>Collection of ProjectOrModelUserSettings</returns>
		public ApplicationBookingStoreUserSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash copy is created parentless and read-only, then given IsTrash, this root
			// and this collection's WhereClause before anything is loaded.
			ApplicationBookingStoreUserSettings col = new ApplicationBookingStoreUserSettings(null, true);
			col.IsTrash = true;  
			col.Root(Root());
			col.WhereClause = this.WhereClause;
			// Null TrashCan entries are skipped, and each remaining object is keyed by its
			// Identification.
			foreach (KeyValuePair<Guid, ApplicationBookingStoreUserSetting> pair in this.TrashCan)
			{
				if (pair.Value != null)
				{
					col.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
			// The trash collection refreshes only when memory held nothing. Each loaded object is
			// stored in TrashCan by ID, replacing any same-ID entry, so the next call can answer
			// from memory. A failure is logged rather than thrown.
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach ( ApplicationBookingStoreUserSetting obj in col)
					{
						TrashCan[obj.Identification()]=obj;
					}
				}
				catch( Exception ex)
				{ 
					ApplicationContext.Log.Error(GetType(), ex,null);		
				}
			}
			// An empty trash is returned as null, not as an empty collection, so callers must test
			// for null.
			if (col.Count == 0)
			{
				return null;
			}
			else
			{
				return col;
			}
		}
		#endregion
		#region IDataObject
		public override string ObjectType()
		{
			return "ProjectOrModelUserSetting";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}
		#region Key Type
		internal override bool IsSsoMember()
		{
		   return false;
		}
		#endregion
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
		
		
		
		protected internal override ApplicationBookingStoreUserSetting CreateMember(DataRow dr)
		{
			// The ID column is parsed through its string form. Only an object that is neither
			// valid nor checked out is filled from the row, so one that is already valid or
			// checked out keeps its current values.
			Guid Id = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationBookingStoreUserSetting obj = Root().Factory.CreateApplicationBookingStoreUserSetting(Id, this, IsReadOnly);
			if (obj != null && !obj.IsValid && !obj.IsCheckedout)
			{
				obj.Refresh(dr);
			}
			try
			{
				EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(stampStatus,false);
				obj.PostInitialize();
			}
			catch (Exception )
			{
			} 
			return obj;
		}
		#endregion

		#region Factory Methods
        
		/// <summary>
		/// Adds a new ProjectOrModelUserSetting with dynamically created GUID  to the collection
		/// </summary>
		/// <returns>The newly created ProjectOrModelUserSetting object</returns>
		public ApplicationBookingStoreUserSetting Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new ProjectOrModelUserSetting with supplied Id to the collection
		/// </summary>
		/// <returns>The newly created ProjectOrModelUserSetting object</returns>
		public ApplicationBookingStoreUserSetting Add(System.Guid id)
		{
			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// makes the method return null without adding anything. The new object is marked
			// Inserted and given the parent's ID before PostInitialize and before it joins the
			// collection.
			OnAccess();
			ApplicationBookingStoreUserSetting returnObject = null;
			if (!IsReadOnly)
			{
				ApplicationBookingStoreUserSetting obj = Root().Factory.CreateApplicationBookingStoreUserSetting(id, this, IsReadOnly);
	            if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					obj.IDProjectOrModel = ParentObject.Identification();
					obj.PostInitialize();
					AddMemberToCollection(obj);
					returnObject = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return returnObject;
		}
		
		#endregion
		
	}
}
