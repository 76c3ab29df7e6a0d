namespace AlnoLix.Tree {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using ZalneZa.Common.Application;
	
	/// <summary>
	/// Represents and handles a collection of the ProjectDataSource
	/// </summary>
	public class ProjectDataSources : DataCollectionBase<ProjectDataSource>
	{
		/// <summary>
		/// Constructor for the collection of the ProjectDataSource
		/// </summary>
		protected internal ProjectDataSources(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly) 
		{
		}
		
		/// <summary>
		/// Returns a collection of the deleted members from the trash can,
		/// or null if there are none
		/// </summary>
		public ProjectDataSources RummageTrashcan()
		{
			// The timestamp and access checks run before the trash is read.
			CheckTimeStamp();
			OnAccess();
			
			// The read-only trash collection reuses this root and filter for any reload.
			var trash = new ProjectDataSources(null, true);
			trash.IsTrash = true;
			trash.Root(Root());
			trash.WhereClause = WhereClause;
	
			foreach (KeyValuePair<Guid, ProjectDataSource> pair in TrashCan)
			{
				if (pair.Value != null)
				{
					trash.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
	
			// The database is read only when the cache gives nothing; results are cached back into
			// TrashCan.
			if (trash.Count == 0)
			{
				try
				{
					trash.Refresh(true);		
					foreach (ProjectDataSource member in trash)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception ex)
				{
					// Failures are logged and turned into a null result.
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
		/// Item indexer for the collection ProjectDataSources.
		/// </summary>
		/// <param name="memberName">string</param>
		/// <returns>Returns the item specified by the string memberName.</returns>
		public ProjectDataSource this[string memberName]
		{
			get{
				CheckTimeStamp();
				OnAccess();
				// Name searches without building the exception message; throwing depends on the
				// root's setting.
				ProjectDataSource member = Name(memberName);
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
		private ProjectDataSource Name(string membername) {
			if (membername ==null)
				return null;
			foreach (ProjectDataSource member in this)
			{
				// The comparison is case-insensitive; null names on either side never match.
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
			return "ProjectDataSource";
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
		protected internal override ProjectDataSource CreateMember(DataRow dr) {
			
			Guid Identification = new Guid(dr[IdentificationColumn()].ToString());
			// The provider ID comes from its own column, so every row must carry
			// IDDatabaseProvider.
			ProjectDataSource member = Root().Factory.CreateProjectDataSource(Identification, new Guid(dr["IDDatabaseProvider"].ToString()), this, IsReadOnly); 
			// Valid or checked-out cached members keep their state instead of being refreshed from
			// the row.
			if(member != null && !member.IsValid && !member.IsCheckedout)
			{
				member.Refresh(dr);
			}
	     	// A missing StampStatus leaves the status as it was; the exception is swallowed.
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
		/// Adds an ProjectDataSource to the collection ProjectDataSources.
		/// </summary>
		/// <param name="idIDDatabaseProvider">the idDatabaseProvider</param>
		/// <returns>Returns the added item.</returns>
		public ProjectDataSource Add(Guid idIDDatabaseProvider) {
			return Add(Guid.NewGuid(), idIDDatabaseProvider);
		}
			
		/// <summary>
		/// Adds an ProjectDataSource with the given id to the collection ProjectDataSources.
		/// </summary>
		/// <param name="id">the id</param>
		/// <param name="idIDDatabaseProvider">the idDatabaseProvider</param>
		/// <returns>Returns the added item.</returns>
		public ProjectDataSource Add(Guid id, Guid idIDDatabaseProvider) {
			OnAccess();
			ProjectDataSource Member = null;
			
			if (!IsReadOnly)
			{
				ProjectDataSource projectdatasource;
				projectdatasource = Root().Factory.CreateProjectDataSource(id, idIDDatabaseProvider, this, IsReadOnly);
				if (projectdatasource != null) 
				{
					
					// The member is marked Inserted, then given its provider and owning project
					// before PostInitialize.
					projectdatasource.InitStatus(ServerAPI.Database.EObjectStatus.Inserted, true);
					projectdatasource.DatabaseProviderID = idIDDatabaseProvider;
					projectdatasource.IDProject = ParentObject.Identification();
					projectdatasource.PostInitialize();
					AddMemberToCollection(projectdatasource);
					Member = projectdatasource;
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
