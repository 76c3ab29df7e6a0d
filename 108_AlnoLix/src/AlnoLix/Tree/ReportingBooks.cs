using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingBook objects of the application tree.
	/// </summary>
	public class ReportingBooks : DataCollectionBase<ReportingBook>
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="Parent">Corresponding parent object.</param>
		/// <param name="ReadOnly">True if the collection should be read-only.</param>
		protected internal ReportingBooks( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
		
		/// <summary>
		/// Set contents of collection object to current content of trash can.
		/// Content of trash can will not be deleted.
		/// </summary>
		/// <returns>New collection object with current content of trash can or null if there are no objects moved to trash can.</returns>
		public ReportingBooks RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();			

			// The copy has no parent and is read-only; it only gets the root so Refresh can reach
			// the database.
			ReportingBooks rummageTrashcanCollection = new ReportingBooks(null,true);
			rummageTrashcanCollection.IsTrash = true;
			rummageTrashcanCollection.Root(this.Root());

			rummageTrashcanCollection.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid,ReportingBook> kVP in TrashCan)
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

					foreach (ReportingBook obj in rummageTrashcanCollection)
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
		/// Gets the reporting book from the collection with the specific name.
		/// </summary>
		/// <param name="memberName">The reporting book name.</param>
		/// <returns>Reporting book object by name.</returns>
		public ReportingBook this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();			
				ReportingBook result = this.Name(memberName);
				// A missing name returns null unless the root is set to throw; callers must handle
				// both behaviours.
				if (result == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
				}
				return result;
			}
		}		
		
		/// <summary>
		/// Checks if collection contains the specific reporting book name.
		/// </summary>
		/// <param name="name">The reporting book name.</param>
		/// <returns>True if collection contains the reporting book.</returns>
		public bool ContainsName(string name)
		{
			return this.Name(name) != null;
		}
		
		/// <summary>
		/// Identifies reporting books by unique case insensitive name. 
		/// </summary>
		/// <param name="membername">The name of the reporting book.</param>
		/// <returns>Reporting book in this collection by unique name.</returns>
		private ReportingBook Name(string membername)
		{			
			// A null name never matches, even a member whose Name is null.
			if (membername == null)
			{
				return null;
			}

			// The search is a linear scan that returns the first case-insensitive match, so
			// duplicate names resolve to whichever is enumerated first.
			foreach (ReportingBook ex in this)
			{
				// ToUpper uses the current culture, so matching can differ between locales.
				if (ex != null && ex.Name != null && ex.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return ex;
				}
			}			
			return null;
		}
		
		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <returns>The allowable type of collection element.</returns>
		public override string ObjectType()
		{
			return "ReportingBook";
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
		/// 	Gets the parent object 
		/// </summary>
		internal ReportingBookFolder Parent
		{
			get
			{
				// The cast throws InvalidCastException if the collection hangs under anything
				// other than a ReportingBookFolder.
				return (ReportingBookFolder)base.ParentObject;
			}
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <param name="dr">DataRow to be used to create member.</param>
		/// <returns>The newly created member.</returns>
		protected internal override ReportingBook CreateMember(System.Data.DataRow dr)
		{
			// The ID and IDReportingBookType columns must both hold parseable Guids; either one
			// failing throws here, outside the try block.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingBook member = this.Root().Factory.CreateReportingBook(id,new Guid(dr["IDReportingBookType"].ToString()),this,IsReadOnly);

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
		/// Creates new ReportingBook and adds it to collection.
		/// </summary>
		public ReportingBook Add( Guid idIDReportingBookType)
		{
			return this.Add(System.Guid.NewGuid(),idIDReportingBookType);
		}
		
		/// <summary>
		/// Creates new ReportingBook and adds it to collection with given id.
		/// </summary>
		public ReportingBook Add(Guid id, Guid idIDReportingBookType)
		{
			OnAccess();

			ReportingBook member = null;

			if (!IsReadOnly)
			{			
				
				ReportingBook newMember = this.Root().Factory.CreateReportingBook(id,idIDReportingBookType, this, IsReadOnly);

				if (newMember != null) 
				{					
					newMember.InitStatus(EObjectStatus.Inserted, true);	
					// The type id is passed to the factory and also set on the member, so both
					// hold the same value.
					newMember.ReportingBookTypeID = idIDReportingBookType;
					// The book is always linked to the parent's id as its folder, whatever type
					// the parent has.
					newMember.IDReportingParentBookFolder = ParentObject.Identification();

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
