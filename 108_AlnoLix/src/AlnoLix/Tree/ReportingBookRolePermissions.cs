using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingBookRolePermission objects of the application tree.
	/// </summary>
	public class ReportingBookRolePermissions : DataCollectionBase<ReportingBookRolePermission>
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="Parent">Corresponding parent object.</param>
		/// <param name="ReadOnly">True if the collection should be read-only.</param>
		protected internal ReportingBookRolePermissions( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
		
		/// <summary>
		/// Set contents of collection object to current content of trash can.
		/// Content of trash can will not be deleted.
		/// </summary>
		/// <returns>New collection object with current content of trash can or null if there are no objects moved to trash can.</returns>
		public ReportingBookRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();			

			// The copy has no parent and is read-only; it only gets the root so Refresh can reach
			// the database.
			ReportingBookRolePermissions rummageTrashcanCollection = new ReportingBookRolePermissions(null,true);
			rummageTrashcanCollection.IsTrash = true;
			rummageTrashcanCollection.Root(this.Root());

			rummageTrashcanCollection.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid,ReportingBookRolePermission> kVP in TrashCan)
			{
				if (kVP.Value != null) 
				{
					rummageTrashcanCollection.InnerDictionary.Add(kVP.Value.Identification(),kVP.Value);
				}
			}

			// The database is queried only when the in-memory trash can is empty, and the result
			// is cached back into TrashCan.
			if (rummageTrashcanCollection.Count == 0)
			{
				try
				{
			
					rummageTrashcanCollection.Refresh(true);

					foreach (ReportingBookRolePermission obj in rummageTrashcanCollection)
					{			
						TrashCan[obj.Identification()] = obj;
					}					
				}
				catch (Exception ex)
				{
					//Exception can be thrown if collection has not refed for example. Doesn't matter from user-
					//point of view.
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			}

			// Callers get null rather than an empty collection when nothing is in the trash.
			if (rummageTrashcanCollection.Count == 0) 
			{ 
				return null; 
			}
			return rummageTrashcanCollection;		
		}		
		
		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <returns>The allowable type of collection element.</returns>
		public override string ObjectType()
		{
			// This type string is the one used in CollectionIsReadOnlyException and differs from
			// the class name.
			return "ReportingObjectRolePermission";
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <returns>The identification database column name.</returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <returns>True if object may have multiple parent types.</returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <returns>True if object is a checkout/-in enabled object.</returns>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <param name="dr">DataRow to be used to create member.</param>
		/// <returns>The newly created member.</returns>
		protected internal override ReportingBookRolePermission CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold a parseable Guid; a bad value throws here, outside the try
			// block.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingBookRolePermission member = this.Root().Factory.CreateReportingBookRolePermission(id,this,IsReadOnly);

			// Valid or checked-out members keep their in-memory state.
			if (member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
			try
			{
				// A missing StampStatus column is swallowed; the member is then returned without
				// InitStatus or PostInitialize.
				EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(objectStatus, false); // stampcteate=false eftersom statusen ska nu i första hand kopieras från db
				member.PostInitialize();
			}
			catch {}

			return member;		
		}

		/// <summary>
		/// Creates new ReportingBookRolePermission and adds it to collection.
		/// </summary>
		public ReportingBookRolePermission Add()
		{
			return this.Add(System.Guid.NewGuid());
		}
		
		/// <summary>
		/// Creates new ReportingBookRolePermission and adds it to collection with given id.
		/// </summary>
		public ReportingBookRolePermission Add(Guid id)
		{
			OnAccess();

			ReportingBookRolePermission member = null;

			if (!IsReadOnly)
			{			
				
				ReportingBookRolePermission newMember = this.Root().Factory.CreateReportingBookRolePermission(id,this,IsReadOnly);

				if (newMember != null) 
				{					
					newMember.InitStatus(EObjectStatus.Inserted, true);	

					// The book reference is set only under a ReportingBook parent; under any other
					// parent the role permission stays unlinked.
					if (ParentObject is AlnoLix.Tree.ReportingBook)
					{
						newMember.ReportingBook = (AlnoLix.Tree.ReportingBook)ParentObject;
					}

					newMember.PostInitialize();

					AddMemberToCollection(newMember);
					
					member = newMember;	
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());		
			}
			return member;
		}

	
	}
}
