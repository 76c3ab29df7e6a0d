using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingSchedule objects of the application tree.
	/// </summary>
	public class ReportingSchedules : DataCollectionBase<ReportingSchedule>
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="Parent">Corresponding parent object.</param>
		/// <param name="ReadOnly">True if the collection should be read-only.</param>
		protected internal ReportingSchedules( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
		
		/// <summary>
		/// Set contents of collection object to current content of trash can.
		/// Content of trash can will not be deleted.
		/// </summary>
		/// <returns>New collection object with current content of trash can or null if there are no objects moved to trash can.</returns>
		public ReportingSchedules RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();			

			// The copy has no parent and is read-only, so Add on it throws; it only gets the root
			// so Refresh and the factory can still reach the tree.
			ReportingSchedules rummageTrashcanCollection = new ReportingSchedules(null,true);
			rummageTrashcanCollection.IsTrash = true;
			rummageTrashcanCollection.Root(this.Root());

			// The trash query reuses this collection's filter, so a reload from the database finds
			// only the rows that belong to the same selection.
			rummageTrashcanCollection.WhereClause = this.WhereClause;

			// Members already in the in-memory trash can win, and the database is read only when
			// none are cached.
			foreach (KeyValuePair<Guid,ReportingSchedule> kVP in TrashCan)
			{
				if (kVP.Value != null) 
				{
					rummageTrashcanCollection.InnerDictionary.Add(kVP.Value.Identification(),kVP.Value);
				}
			}

			// An exception here is logged and swallowed, and an empty result then leads to null
			// rather than a thrown error.
			if (rummageTrashcanCollection.Count == 0)
			{
				try
				{
			
					// The reload result is written back into TrashCan, so the next call is served
					// from memory without another query.
					rummageTrashcanCollection.Refresh(true);

					foreach (ReportingSchedule obj in rummageTrashcanCollection)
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

			// Callers get null rather than an empty collection, so they must check for null before
			// they enumerate.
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
			return "ReportingSchedule";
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
		internal DataObjectBase Parent
		{
			get
			{
				return base.ParentObject;
			}
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <param name="dr">DataRow to be used to create member.</param>
		/// <returns>The newly created member.</returns>
		protected internal override ReportingSchedule CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold text that Guid can parse; a DBNull or malformed value throws
			// here, outside the try block.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingSchedule member = this.Root().Factory.CreateReportingSchedule(id,this,IsReadOnly);

			// A member that is already valid or checked out keeps its in-memory state, so local
			// edits are not overwritten by the row.
			if (member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
			try
			{
				// A missing or non-numeric StampStatus column is swallowed by the empty catch; the
				// member is then returned without InitStatus or PostInitialize.
				EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				// The false flag takes the status from the database row instead of stamping a new
				// one.
				member.InitStatus(objectStatus, false); // stampcteate=false eftersom statusen ska nu i första hand kopieras från db
				member.PostInitialize();
			}
			catch {}

			return member;		
		}

		/// <summary>
		/// Creates new ReportingSchedule and adds it to collection.
		/// </summary>
		public ReportingSchedule Add()
		{
			return this.Add(System.Guid.NewGuid());
		}
		
		/// <summary>
		/// Creates new ReportingSchedule and adds it to collection with given id.
		/// </summary>
		public ReportingSchedule Add(Guid id)
		{
			OnAccess();

			ReportingSchedule member = null;

			if (!IsReadOnly)
			{			
				
				ReportingSchedule newMember = this.Root().Factory.CreateReportingSchedule(id,this,IsReadOnly);

				if (newMember != null) 
				{					
					newMember.InitStatus(EObjectStatus.Inserted, true);	
					// When the parent is itself a schedule, the new member inherits that
					// schedule's references; otherwise the parent's own id is used as both
					// IDReporting and IDReportingBook.
					if (newMember.GetType().Equals(ParentObject.GetType()))
					{
						newMember.IDReporting = ((ReportingSchedule) ParentObject).IDReporting;
					}
					else
					{
						newMember.IDReporting = ParentObject.Identification();
					}
					if (newMember.GetType().Equals(ParentObject.GetType()))
					{
						newMember.IDReportingBook = ((ReportingSchedule) ParentObject).IDReportingBook;
					}
					else
					{
						newMember.IDReportingBook = ParentObject.Identification();
					}

					// PostInitialize runs only after the status and the parent references are set,
					// so it sees the finished values.
					newMember.PostInitialize();

					AddMemberToCollection(newMember);
					
					member = newMember;	
				}
			}
			else
			{
				// A read-only collection, such as a trash copy, always throws here and never
				// returns null.
				throw new CollectionIsReadOnlyException(ObjectType());		
			}
			// Null is returned only when the factory itself produced no member.
			return member;
		}

	
	}
}
