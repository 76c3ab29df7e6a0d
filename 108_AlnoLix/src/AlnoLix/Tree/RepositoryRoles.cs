using System;
using System.Data;
using System.Collections;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of RepositoryRole objects.
	/// </summary>
	public class RepositoryRoles: DataCollectionBase <RepositoryRole>
	{
        protected internal RepositoryRoles(DataObjectBase Parent, bool ReadOnly):
            base(Parent, ReadOnly) { }
		
		/// <summary>
		/// Returns cached trash when present, otherwise queries once; returns null when nothing is
		/// found or the query fails.
		/// </summary>
		public RepositoryRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			RepositoryRoles throwawayList = new RepositoryRoles(null, true);
			throwawayList.IsTrash = true;
			throwawayList.Root(Root());
			throwawayList.WhereClause = WhereClause;
			
			foreach(System.Collections.Generic.KeyValuePair<Guid, RepositoryRole> tupel in TrashCan)
			{
				if (tupel.Value != null)
					throwawayList.InnerDictionary.Add(tupel.Value.Identification(), tupel.Value);
			}

			if (throwawayList.Count == 0)
			{
				try {
				    throwawayList.Refresh(true);
			
				    foreach (RepositoryRole member in throwawayList)
					    TrashCan[member.Identification()] = member;
				}
				catch (Exception ex) {
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex, null);
				}
			}
			
			if ( throwawayList.Count == 0)
				return null;
			else
				return throwawayList;
		}
		
		
		/// <summary>		
		/// Set the indexer with a membername. The member will be returned.
		/// </summary>
		/// <value>Sets a member of the collection with a memberindex.</value>
		public RepositoryRole this [string memberName]
		{
			get
			{
	
			
				CheckTimeStamp();
				OnAccess();


				// The name match ignores case, so "Admin" and "ADMIN" find the same role.
				RepositoryRole member = Name(memberName);


				// A missing name returns null unless the root is set to throw.
				if (member == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
		

				return member;
			}
		}

		public bool ContainsName(string name)
		{
			return Name(name)==null?false:true;
		}
	
		/// <summary>
		/// Linear search by name; the first match wins if names repeat. Null input gives null.
		/// </summary>
		private RepositoryRole Name(string membername)
		{
			if (membername == null) 
				return null;



			foreach (RepositoryRole member in this)
			{
				if (member != null &&
					member.Name !=null &&
					member.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return member;
				}
			}


			return null;
		
		
		}

		
		#region Implementation of abstract Methods

		public override String ObjectType() { return "RepositoryRole"; }

		internal override String IdentificationColumn() { return "ID"; }

		internal override bool  IsSsoMember() { return false; }
		
		internal override bool  MultipleParentType() { return true; }

		internal override bool CheckoutEnabled() { return true; }

		protected internal override RepositoryRole CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			
			RepositoryRole member = Root().Factory.CreateRepositoryRole(id, this, IsReadOnly);

			// The row does not overwrite members that are already valid or checked out.
			if (member != null && member.IsValid == false && member.IsCheckedout == false)
				member.Refresh(dr);

			try {
				EObjectStatus ObjectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(ObjectStatus, false);
				member.PostInitialize();
			}
			catch(Exception) {}

			return member;
		}

		#endregion

		
		#region ICollection pattern

		public RepositoryRole Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new RepositoryRole with a custom identification
		/// </summary>
		/// <returns> Returns the RepositoryRole with custom identification</returns>
		/// <remarks>	
		/// This function should be used to create new member(DatabaseObject) objects with
		/// custom identification
		/// <p>Example:</p>
		///  <code> 	public void CreateObjectSample()
		///  {
		///      Root root = Root.CreateObject("MyConnectionString");
		///      DatabaseObjects mydbos = root.DatabaseObjects;
		///      DatabaseObject dbo = mydbos.Add(System.Guid.NewGuid());
		///      dbo.Name = "Some Name";
		///      dbo.Description = "Some Description";
		///      // ..or simply..
		///      dbo.Name = "Some Name";
		///      dbo.Parent = someFolder;
		///      dbo.Datasource = someDatasource;
		///      mydbos.Update();
		///  }</code>
		/// </remarks>
		public RepositoryRole Add(Guid id)
		{
			OnAccess();


			RepositoryRole member = null;

			if (IsReadOnly == false)
			{
				RepositoryRole newMember = Root().Factory.CreateRepositoryRole(id, this, IsReadOnly);

				if (newMember != null)
				{
					// New roles get no parent link, unlike the other collections, because roles
					// are not tied to an owner here.
					newMember.InitStatus(EObjectStatus.Inserted, true);

					newMember.PostInitialize();


                    AddMemberToCollection(newMember);
					member = newMember;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
		
		 
			return member;
		}

		#endregion 


	}
}
