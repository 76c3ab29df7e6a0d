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
	/// Collection of ApplicationPlanningRoles
	/// </summary>
    public class ApplicationPlanningRoles : DataCollectionBase<ApplicationPlanningRole> 
    {
		#region Constructors
		

		protected internal ApplicationPlanningRoles(DataObjectBase Parent, bool ReadOnly):
		base(Parent, ReadOnly){}
		#endregion
		#region Trashcan
		
		/// <summary>
		/// Get a new collection with all the ApplicationPlanningRoles that previously
		/// where deleted from the original collection.
		/// </summary>
		/// <returns>Collection of ApplicationPlanningRoles</returns>
		public ApplicationPlanningRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection is read-only, shares this collection's root and where clause,
			// and is flagged IsTrash so a refresh loads deleted rows.
			ApplicationPlanningRoles col = new ApplicationPlanningRoles(null, true);
			col.IsTrash = true;  
			col.Root(Root());
			col.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, ApplicationPlanningRole> pair in this.TrashCan)
			{
				if (pair.Value != null)
				{
					// First uses the deleted members already held in memory; only when there are
					// none does it refresh from the database.
					col.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach ( ApplicationPlanningRole obj in col)
					{
						// Deleted members loaded from the database are kept in TrashCan, so later
						// calls find them in memory.
						TrashCan[obj.Identification()]=obj;
					}
				}
				catch( Exception ex)
				{ 
					// A failed load is logged and treated as an empty trash, so the method returns
					// null rather than throwing.
					ApplicationContext.Log.Error(GetType(), ex,null);		
				}
			}
			if (col.Count == 0)
			{
				// An empty trash gives null, never an empty collection.
				return null;
			}
			else
			{
				return col;
			}
		}
		#endregion

		#region Object
		#region Indexers

		/// <summary>
		/// Indexer to get a member from the collection by its Name
		/// </summary>
		/// <param name="memberName">The Name</param>
		/// <returns>The object</returns>
		public ApplicationPlanningRole this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				
				ApplicationPlanningRole obj = Name(memberName);
				// A missing name gives null, unless the root is set to make the indexer throw.
				if (obj == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), memberName);
				}
				return obj;
			}
		}

		/// <summary>
		/// Checks if a member with the given Name exists in the collection.
		/// </summary>
		/// <param name="name">The name to look for</param>
		/// <returns>True if object exists, else false</returns>
		public bool ContainsName(string name)
		{
			var member = Name(name);
			return member != null;
		}
		#endregion
		#region Methods

		private ApplicationPlanningRole Name(string membername)
		{
			if (membername == null) return null;
			foreach (ApplicationPlanningRole obj in this)
			{
				if (obj == null) continue;
					// Names are compared case-insensitively by upper-casing both sides; the first
					// match wins, and members with a null name are skipped.
					if (obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			return null;
		}
		#endregion
		#endregion

		#region IDataObject
		public override string ObjectType()
		{
			return "ProjectOrModelRole";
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
		
		protected internal override ApplicationPlanningRole CreateMember(DataRow dr)
		{
			Guid Id = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationPlanningRole obj = Root().Factory.CreateApplicationPlanningRole(Id, this, IsReadOnly);
			// A member that is already valid or checked out keeps its in-memory state instead of
			// being overwritten by the row.
			if (obj != null && !obj.IsValid && !obj.IsCheckedout)
			{
				obj.Refresh(dr);
			}
			try
			{
				// If the row has no StampStatus or it cannot be converted, the exception is
				// swallowed and the object is returned without its status or PostInitialize.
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
		/// Adds a new ApplicationPlanningRole with dynamically created GUID  to the collection
		/// </summary>
		/// <returns>The newly created ApplicationPlanningRole object</returns>
		public ApplicationPlanningRole Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new ApplicationPlanningRole with supplied Id to the collection
		/// </summary>
		/// <returns>The newly created ApplicationPlanningRole object</returns>
		public ApplicationPlanningRole Add(System.Guid id)
		{
			OnAccess();
			ApplicationPlanningRole returnObject = null;
			if (!IsReadOnly)
			{
				ApplicationPlanningRole obj = Root().Factory.CreateApplicationPlanningRole(id, this, IsReadOnly);
	            if (obj != null)
				{
					// New members start as Inserted; the link to the parent ApplicationPlanning is
					// set before PostInitialize and before the member joins the collection.
					obj.InitStatus(EObjectStatus.Inserted, true); 
					if (ParentObject is ApplicationPlanning )
					{
						obj.ApplicationPlanning = ((ApplicationPlanning)ParentObject);
					}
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
