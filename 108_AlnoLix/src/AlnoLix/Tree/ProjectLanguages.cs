namespace AlnoLix.Tree {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using ZalneZa.Common.Application;
	
	/// <summary>
	/// Represents and handles a collection of the ProjectLanguage
	/// </summary>
	public class ProjectLanguages : DataCollectionBase<ProjectLanguage>
	{
		/// <summary>
		/// Constructor for the collection of the ProjectLanguage
		/// </summary>
		protected internal ProjectLanguages(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly) 
		{
		}
		
		/// <summary>
		/// Returns a collection of the deleted members from the trash can,
		/// or null if there are none
		/// </summary>
		public ProjectLanguages RummageTrashcan()
		{
			// The timestamp and access checks run before the trash is read.
			CheckTimeStamp();
			OnAccess();
			
			// The read-only trash copy takes this collection's root and filter so a reload looks
			// in the same scope.
			var trash = new ProjectLanguages(null, true);
			trash.IsTrash = true;
			trash.Root(Root());
			trash.WhereClause = WhereClause;
	
			foreach (KeyValuePair<Guid, ProjectLanguage> pair in TrashCan)
			{
				if (pair.Value != null)
				{
					trash.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
	
			// The database is queried only when cached TrashCan entries give nothing; loaded
			// members are cached back.
			if (trash.Count == 0)
			{
				try
				{
					trash.Refresh(true);		
					foreach (ProjectLanguage member in trash)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception ex)
				{
					// A failed reload is logged, and the empty result makes the method return
					// null.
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
		/// Item indexer for the collection ProjectLanguages.
		/// </summary>
		/// <param name="memberName">string</param>
		/// <returns>Returns the item specified by the string memberName.</returns>
		public ProjectLanguage this[string memberName]
		{
			get{
				CheckTimeStamp();
				OnAccess();
				// The lookup runs in Name so no exception message is built unless the root wants
				// the indexer to throw.
				ProjectLanguage member = Name(memberName);
				if ((member == null) && Root().IndexerThrowsException )  
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return member;
			}
		}
		
		/// <summary>
		/// Check if the name already exists in the collection.
		/// </summary>
		/// <param name="name">object name</param>
		/// <returns>Returns true if the name exists.</returns>
		public bool ContainsName(string name)
		{
			return !(Name(name) == null);
		}
		
		/// <summary>
		/// private accessor for the indexer to prevent building of the
		/// exception message if exception is thrown
		/// </summary>
		/// <param name="membername">string</param>
		/// <returns>Returns the item specified by the string membername.</returns>
		private ProjectLanguage Name(string membername) {
			if (membername ==null)
				return null;
			foreach (ProjectLanguage member in this)
			{
				// Name matching ignores case through ToUpper; a member with a null name never
				// matches.
				if(member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return member;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Get the name of the object (class)
		/// Used in the generation of exception messages
		/// </summary>
		/// <returns>Returns the object name</returns>
		public override string ObjectType() {
			return "ProjectLanguage";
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

		internal new Project Parent{ 
			get
			{
				return (Project)this.ParentObject;
			}
		}
		
		/// <summary>
		/// Factory method to create the item specified by the DataRow 
		/// </summary>
		/// <param name="dr">DataRow containing the data for the item to create</param>
		/// <returns>Returns the new object</returns>
		protected internal override ProjectLanguage CreateMember(DataRow dr) {
			
			// A null or malformed ID column makes the Guid constructor throw.
			Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
			ProjectLanguage member = Root().Factory.CreateProjectLanguage(Identification, this, IsReadOnly); 
			// Cached members that are valid or checked out are not refreshed from the row.
			if(member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
	     	// Without a readable StampStatus the status stays unchanged; the error is ignored on
	     	// purpose.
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
		/// Adds an ProjectLanguage to the collection ProjectLanguages.
		/// </summary>
		/// <returns>Returns the added item.</returns>
		public ProjectLanguage Add() {
			return Add(Guid.NewGuid());
		}
			
		/// <summary>
		/// Adds an ProjectLanguage with the given id to the collection ProjectLanguages.
		/// </summary>
		/// <param name="id">the id</param>
		/// <returns>Returns the added item.</returns>
		public ProjectLanguage Add(Guid id) {
			OnAccess();
			ProjectLanguage Member = null;
			
			if (!IsReadOnly)
			{
				ProjectLanguage projectlanguage;
				projectlanguage = Root().Factory.CreateProjectLanguage(id, this, IsReadOnly);
				// A null factory result adds nothing and returns null.
				if (projectlanguage != null) 
				{
					
					// The member is marked Inserted, then bound to the owning project before
					// PostInitialize.
					projectlanguage.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					projectlanguage.IDProject = ParentObject.Identification();
					projectlanguage.PostInitialize();
					AddMemberToCollection(projectlanguage);
					Member = projectlanguage;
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
