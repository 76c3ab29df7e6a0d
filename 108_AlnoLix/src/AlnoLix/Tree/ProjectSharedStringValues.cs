namespace AlnoLix.Tree {
	using System;
	using AlnoLix.Common;
	using System.Collections.Generic;
	using System.Data;
	using ZalneZa.Common.Application;
	
	/// <summary>
	/// Represents and handles a collection of the ProjectSharedStringValue
	/// </summary>
	public class ProjectSharedStringValues : DataCollectionBase<ProjectSharedStringValue>
	{
		/// <summary>
		/// Constructor for the collection of the ProjectSharedStringValue
		/// </summary>
		protected internal ProjectSharedStringValues(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly) 
		{
		}
		
		/// <summary>
		/// Returns a collection of the deleted members from the trash can,
		/// or null if there are none
		/// </summary>
		public ProjectSharedStringValues RummageTrashcan()
		{
			// The timestamp and access checks run first so the trash reflects current state before
			// it is read.
			CheckTimeStamp();
			OnAccess();
			
			// The trash collection is read-only and parentless; it borrows this collection's root
			// and filter so a reload queries the same scope.
			var trash = new ProjectSharedStringValues(null, true);
			trash.IsTrash = true;
			trash.Root(Root());
			trash.WhereClause = WhereClause;
	
			// Members already cached in TrashCan are used first; null entries are skipped.
			foreach (KeyValuePair<Guid, ProjectSharedStringValue> pair in TrashCan)
			{
				if (pair.Value != null)
				{
					trash.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
	
			// Only when the cache yields nothing is the database asked, and the loaded members are
			// put back into TrashCan so later calls skip the query.
			if (trash.Count == 0)
			{
				try
				{
					trash.Refresh(true);		
					foreach (ProjectSharedStringValue member in trash)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception ex)
				{
					// A failed reload is logged and treated as an empty trash, so the caller gets
					// null instead of an exception.
					ApplicationContext.Log.Error(GetType(), ex);
				}
			}
			
			if (trash.Count == 0)
			{
				return null;
			}
			return trash;	
		}
		/// <summary>
		/// Item indexer for the collection ProjectSharedStringValues.
		/// </summary>
		/// <param name="Culture">string</param>
		/// <returns>Returns the item specified by the string Culture.</returns>
		public ProjectSharedStringValue this[string Culture]
		{
			get
			{
				// The culture is resolved through a separate language query, so each lookup costs
				// a database round trip.
				ProjectLanguages languages = Root().Factory.CreateProjectLanguages(null, IsReadOnly);
				string columnName = "Culture";
				// Single quotes are doubled to keep the culture inside the SQL literal; a null
				// culture becomes an empty string. For example, "fr'x" becomes 'fr''x'.
				string sql = WC_PREFIX + columnName +
					" = '" + (Culture ?? string.Empty).Replace("'", "''") +  
					"'";
					
				languages.Init(sql);
				if (languages.Count > 0)
				{
					ProjectLanguage language = languages[0];
					foreach (ProjectSharedStringValue member in this)
					{
						// Members are matched on the culture of the first language found, not on
						// the argument string itself.
						if (member.ProjectLanguage.Culture == language.Culture)
						{
							return member;
						}
					}
				}
				// No match returns null unless the root is set to throw from indexers.
				if ( Root().IndexerThrowsException )  
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), Culture);
				}
				return null;
			}
		}
		
		/// <summary>
		/// Get the name of the object (class)
		/// Used in the generation of exception messages
		/// </summary>
		/// <returns>Returns the object name</returns>
		public override string ObjectType() {
			return "ProjectSharedStringValue";
		}
		
		internal override string IdentificationColumn() {
			return "ID";
		}

		internal override bool IsSsoMember() {
			return false;
		}

		internal override bool MultipleParentType() {
			return true;
		}

		internal override bool CheckoutEnabled() {
			return true;
		}

		internal new ProjectSharedString Parent{ 
			get
			{
				return (ProjectSharedString)this.ParentObject;
			}
		}
		
		/// <summary>
		/// Factory method to create the item specified by the DataRow 
		/// </summary>
		/// <param name="dr">DataRow containing the data for the item to create</param>
		/// <returns>Returns the new object</returns>
		protected internal override ProjectSharedStringValue CreateMember(DataRow dr) {
			
			// The ID column is parsed through its string form, so a null or malformed value throws
			// here.
			Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
			ProjectSharedStringValue member = Root().Factory.CreateProjectSharedStringValue(Identification, this, IsReadOnly); 
			// Cached members that are already valid or checked out keep their state; only stale
			// ones are refreshed from the row.
			if(member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
	     	// Rows without a usable StampStatus column leave the member's status untouched; the
	     	// exception is deliberately swallowed.
	     	try
			{
	     		ServerAPI.Database.EObjectStatus  stamp = (ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);	
				member.InitStatus(stamp, false);
				member.PostInitialize();
	     	}
	     	catch(Exception)
	     	{//ok, loaded before, so it will load later
	     	}
			return member;
		}
		/// <summary>
		/// Adds an ProjectSharedStringValue to the collection ProjectSharedStringValues.
		/// </summary>
		/// <returns>Returns the added item.</returns>
		public ProjectSharedStringValue Add() {
			return Add(Guid.NewGuid());
		}
			
		/// <summary>
		/// Adds an ProjectSharedStringValue with the given id to the collection ProjectSharedStringValues.
		/// </summary>
		/// <param name="id">the id</param>
		/// <returns>Returns the added item.</returns>
		public ProjectSharedStringValue Add(Guid id) {
			// The read-only check comes after OnAccess, so a read-only collection still runs the
			// access check before throwing.
			OnAccess();
			ProjectSharedStringValue Member = null;
			
			if (!IsReadOnly)
			{
				ProjectSharedStringValue projectsharedstringvalue;
				projectsharedstringvalue = Root().Factory.CreateProjectSharedStringValue(id, this, IsReadOnly);
				// A null from the factory means nothing is added and null is returned.
				if (projectsharedstringvalue != null) 
				{
					
					// The member is marked Inserted before its parent key is set, so the next save
					// writes it as a new row.
					projectsharedstringvalue.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					// The new value is bound to the owning shared string through the parent's
					// identification.
					projectsharedstringvalue.IDProjectSharedString = ParentObject.Identification();
					projectsharedstringvalue.PostInitialize();
					AddMemberToCollection(projectsharedstringvalue);
					Member = projectsharedstringvalue;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return Member;
		}
		
	}
}
