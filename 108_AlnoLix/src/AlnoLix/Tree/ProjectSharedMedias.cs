namespace AlnoLix.Tree {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using ZalneZa.Common.Application;
	
	/// <summary>
	/// Represents and handles a collection of the ProjectSharedMedia
	/// </summary>
	public class ProjectSharedMedias : DataCollectionBase<ProjectSharedMedia>
	{
		/// <summary>
		/// Constructor for the collection of the ProjectSharedMedia
		/// </summary>
		protected internal ProjectSharedMedias(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly) 
		{
		}
		
		/// <summary>
		/// Returns a collection of the deleted members from the trash can,
		/// or null if there are none
		/// </summary>
		public ProjectSharedMedias RummageTrashcan()
		{
			// The timestamp and access checks run first so the trash reflects current state before
			// it is read.
			CheckTimeStamp();
			OnAccess();
			
			// The trash collection is read-only and parentless; it shares this collection's root
			// and filter so a reload queries the same scope.
			var trash = new ProjectSharedMedias(null, true);
			trash.IsTrash = true;
			trash.Root(Root());
			trash.WhereClause = WhereClause;
	
			foreach (KeyValuePair<Guid, ProjectSharedMedia> pair in TrashCan)
			{
				if (pair.Value != null)
				{
					trash.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
	
			// The database is queried only when the cached TrashCan has no members; the results
			// are cached back into TrashCan.
			if (trash.Count == 0)
			{
				try
				{
					trash.Refresh(true);		
					foreach (ProjectSharedMedia member in trash)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception ex)
				{
					// A failed reload is logged and treated as empty, so the caller gets null.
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
		/// Item indexer for the collection ProjectSharedMedias.
		/// </summary>
		/// <param name="memberName">string</param>
		/// <returns>Returns the item specified by the string memberName.</returns>
		public ProjectSharedMedia this[string memberName]
		{
			get{
				CheckTimeStamp();
				OnAccess();
				// Name does the lookup without building an exception message; this indexer throws
				// only when the root asks for it.
				ProjectSharedMedia member = Name(memberName);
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
		private ProjectSharedMedia Name(string membername) {
			// A null name is never found, and ContainsName then returns false.
			if (membername ==null)
				return null;
			foreach (ProjectSharedMedia member in this)
			{
				// Matching is case-insensitive through ToUpper on both sides; members with a null
				// name never match.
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
			return "ProjectSharedMedia";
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
		protected internal override ProjectSharedMedia CreateMember(DataRow dr) {
			
			Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
			// The media type ID is read from its own column, so rows without IDProjectMediaType
			// cannot be materialized.
			ProjectSharedMedia member = Root().Factory.CreateProjectSharedMedia(Identification, new Guid(dr["IDProjectMediaType"].ToString()), this, IsReadOnly); 
			// Valid or checked-out cached members are not overwritten by the row.
			if(member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
	     	// A missing or unreadable StampStatus leaves the status as it was; the exception is
	     	// swallowed on purpose.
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
		/// Adds an ProjectSharedMedia to the collection ProjectSharedMedias.
		/// </summary>
		/// <param name="idIDProjectMediaType">the idProjectMediaType</param>
		/// <returns>Returns the added item.</returns>
		public ProjectSharedMedia Add(Guid idIDProjectMediaType) {
			return Add(Guid.NewGuid(), idIDProjectMediaType);
		}
			
		/// <summary>
		/// Adds an ProjectSharedMedia with the given id to the collection ProjectSharedMedias.
		/// </summary>
		/// <param name="id">the id</param>
		/// <param name="idIDProjectMediaType">the idProjectMediaType</param>
		/// <returns>Returns the added item.</returns>
		public ProjectSharedMedia Add(Guid id, Guid idIDProjectMediaType) {
			OnAccess();
			ProjectSharedMedia Member = null;
			
			if (!IsReadOnly)
			{
				ProjectSharedMedia projectsharedmedia;
				projectsharedmedia = Root().Factory.CreateProjectSharedMedia(id, idIDProjectMediaType, this, IsReadOnly);
				if (projectsharedmedia != null) 
				{
					
					// The member is marked Inserted first, then given its media type and owning
					// project before PostInitialize runs.
					projectsharedmedia.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					projectsharedmedia.ProjectMediaTypeID = idIDProjectMediaType;
					projectsharedmedia.IDProject = ParentObject.Identification();
					projectsharedmedia.PostInitialize();
					AddMemberToCollection(projectsharedmedia);
					Member = projectsharedmedia;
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
