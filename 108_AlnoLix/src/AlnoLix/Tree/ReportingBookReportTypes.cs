using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingBookReportType objects of the application tree.
	/// </summary>
	public class ReportingBookReportTypes : DataCollectionBase<ReportingBookReportType>
	{
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="Parent">Corresponding parent object.</param>
		/// <param name="ReadOnly">True if the collection should be read-only.</param>
		protected internal ReportingBookReportTypes( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
		
		/// <summary>
		/// Set contents of collection object to current content of trash can.
		/// Content of trash can will not be deleted.
		/// </summary>
		/// <returns>New collection object with current content of trash can or null if there are no objects moved to trash can.</returns>
		public ReportingBookReportTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();			

			// The copy has no parent and is read-only; it only gets the root so Refresh can reach
			// the database.
			ReportingBookReportTypes rummageTrashcanCollection = new ReportingBookReportTypes(null,true);
			rummageTrashcanCollection.IsTrash = true;
			rummageTrashcanCollection.Root(this.Root());

			rummageTrashcanCollection.WhereClause = this.WhereClause;

			foreach (KeyValuePair<Guid,ReportingBookReportType> kVP in TrashCan)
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

					foreach (ReportingBookReportType obj in rummageTrashcanCollection)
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
		/// Gets the report type from the collection with the specific name.
		/// </summary>
		/// <param name="memberName">The report type name.</param>
		/// <returns>Report type object by name.</returns>
		public ReportingBookReportType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();			
				ReportingBookReportType result = this.Name(memberName);
				// A missing name returns null unless the root is set to throw.
				if (result == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
				}
				return result;
			}
		}		
		
		/// <summary>
		/// Checks if collection contains the specific report type name.
		/// </summary>
		/// <param name="name">The report type name.</param>
		/// <returns>True if collection contains the report type.</returns>
		public bool ContainsName(string name)
		{
			return this.Name(name) != null;
		}
		
		/// <summary>
		/// Identifies report types by unique case insensitive name. 
		/// </summary>
		/// <param name="membername">The name of the report type.</param>
		/// <returns>Report type in this collection by unique name.</returns>
		private ReportingBookReportType Name(string membername)
		{			
			// A null name never matches, even a member whose Name is null.
			if (membername == null)
			{
				return null;
			}

			// The search is a linear scan that returns the first case-insensitive match, so
			// duplicate names resolve to whichever is enumerated first.
			foreach (ReportingBookReportType ex in this)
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
		/// Gets collection element from collection with given enumeration value.
		/// </summary>
		/// <param name="enumKey">The report type enumeration value.</param>
		/// <returns>The ReportingBookReportType element from the collection with given enumeration value</returns>
		public ReportingBookReportType this[AlnoLix.Tree.EReportingBookReportType enumKey]
		{
			get
			{			
				// The enum value is mapped to a fixed Guid, so this lookup works only for report
				// types stored under that Guid.
				Guid guidKey = ReportingBookReportType.GetEnumID(enumKey);
				// This lookup skips CheckTimeStamp and OnAccess, and it does not consult
				// IndexerThrowsException.
				return base[guidKey];
			}
		}
		
		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <returns>The allowable type of collection element.</returns>
		public override string ObjectType()
		{
			return "ReportingBookReportType";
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
			// Report types are not checkout-enabled, unlike the other collections here.
			return false;
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
		/// <param name="dr">DataRow to be used to create member.</param>
		/// <returns>The newly created member.</returns>
		protected internal override ReportingBookReportType CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold a parseable Guid; a bad value throws here, outside the try
			// block.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ReportingBookReportType member = this.Root().Factory.CreateReportingBookReportType(id,this,IsReadOnly);

			// Valid or checked-out members keep their in-memory state.
			if (member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
			try
			{
				// No StampStatus column is read for report types; every loaded member starts as
				// Normal.
				EObjectStatus objectStatus = EObjectStatus.Normal;
				member.InitStatus(objectStatus, false);
				// If InitStatus or PostInitialize throws, the empty catch hides it and the member
				// is still returned.
				member.PostInitialize();
			}
			catch {}

			return member;		
		}

		/// <summary>
		/// Creates new ReportingBookReportType and adds it to collection.
		/// </summary>
		public ReportingBookReportType Add()
		{
			return this.Add(System.Guid.NewGuid());
		}
		
		/// <summary>
		/// Creates new ReportingBookReportType and adds it to collection with given id.
		/// </summary>
		public ReportingBookReportType Add(Guid id)
		{
			OnAccess();

			ReportingBookReportType member = null;

			if (!IsReadOnly)
			{			
				
				ReportingBookReportType newMember = this.Root().Factory.CreateReportingBookReportType(id,this,IsReadOnly);

				if (newMember != null) 
				{					
					// Unlike the other collections, no parent reference is set on a new report
					// type.
					newMember.InitStatus(EObjectStatus.Inserted, true);	

					newMember.PostInitialize();

					AddMemberToCollection(newMember);
					
					member = newMember;	
				}
			}
			else
			{
				// A read-only collection, such as a trash copy, always throws here.
				throw new CollectionIsReadOnlyException(ObjectType());		
			}
			return member;
		}

	
	}
}
