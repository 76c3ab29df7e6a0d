using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

using AlnoLix.Tree.Attributes;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of members of type RegisterredApplication.
	/// RegisterredApplications is created by RegisterredApplicationFactory
	/// </summary>
	/// <CreateDate>10-06-2015</CreateDate>
	public class RegisterredApplications: DataCollectionBase<RegisterredApplication>
	{
		/// <summary>
		/// Constructor for internal use only.
		/// Parent and ReadOnly must be set before the collection will work properly.
		/// </summary>
		protected internal RegisterredApplications(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		
		
		/// <summary>
		/// Returns a new collection containing the contents of the trash can. If only old 
		/// versions of objects checked out by one application is requested,
		/// don't call this method. Instead, get a new collection with the
		/// correct items in the correct order from the from Factory.The 
		/// method returns null if nothing was cached in the trashcan.
		/// </summary>
		public RegisterredApplications RummageTrashcan()
		{
			// The timestamp is checked and access recorded before the trash is read, so the cached
			// trash content is compared against current state first.
			CheckTimeStamp();
			OnAccess();
			// The result is a read-only trash collection with no parent that shares this
			// collection's root and filter.
			RegisterredApplications list = new RegisterredApplications(null, true);
			list.IsTrash = true;
			list.Root(this.Root());
			list.WhereClause = this.WhereClause;

			// Null entries in the trash cache are skipped, so only real objects reach the result.
			foreach (KeyValuePair<Guid, RegisterredApplication> obj in TrashCan)
			{
				if (obj.Value != null)
					list.InnerDictionary.Add(obj.Value.Identification(), obj.Value);
			}

			// Only when the cache yields nothing is the trash loaded from the database, and every
			// loaded item is written back to the cache for the next call.
			if (list.Count == 0)
			{
				try
				{
					list.Refresh(true);
					
					foreach (RegisterredApplication m in list)
						TrashCan[m.Identification()] = m;
				} 
				catch(Exception exc)
				{
					// A failed load is logged and not rethrown, so callers see it as an empty
					// trash and get null.
					ApplicationContext.Log.Error(GetType(), exc, null);
				}
			}

			if (list.Count == 0)
				return null;
			else
				return list;
		}
		
		/// <summary>
		/// Gets a specific RegisterredApplication using the name as key. 
		/// Name is not the primary key in this collection. 
		/// In case of more than one item with the same name the first one found will be retrieved.
		/// </summary>
		/// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">thrown when no object with identification memberName exists in the collection</exception> 
		/// <exception cref="System.ObjectDisposedException">thrown if updates to the database is made and this object is no longer valid</exception> 
		public RegisterredApplication this[string memberName]
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();
				// Name matching is case-insensitive and returns the first match, because names are
				// not unique in this collection.
				RegisterredApplication m = Name(memberName);
				
				// A missing name throws only when the root asks indexers to throw; otherwise the
				// caller gets null.
				if (m == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return m;
			}
		}
		
		/// <summary>
		/// Predicate for if a member with the specified name exists in the collection.
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		
		RegisterredApplication Name(string membername)
		{
			// A null name never matches, so ContainsName(null) is false.
			if (membername == null)
				return null;
			
			foreach (RegisterredApplication m in this)
			{
				// Both sides are upper-cased, so "app" and "APP" match; members or names that are
				// null are passed over.
				if (m != null && m.Name != null && m.Name.ToUpper().Equals(membername.ToUpper()))
					return m;
			}
			return null;
		}

		
		//        	+-------------------+
		//			|   Core functions  |
		//			+-------------------+
		
		
		/// <summary> object type id</summary>
		public override string ObjectType()
		{
			return "RegisterredApplication";
		}
		
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		
		internal override bool IsSsoMember()
		{
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		
		/// <summary>
		/// This collection is populated by refreshing this object.
		/// Normally the Fill method is called by the Refresh method in this 
		/// or a parent (TreeBase) to the collection. The method is executed by 
		/// each object in this collection and given a reader pointing to the 
		/// data stored for the object.
		/// @see Fill(object reader, int offset)
		/// @see Refresh()
		/// </summary>
		protected internal override RegisterredApplication CreateMember(DataRow dr)
		{
			// The ID column is parsed from its text form, so a DBNull or malformed value throws
			// here before any member is created.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			RegisterredApplication member = Root().Factory.CreateRegisterredApplication(id, this, this.IsReadOnly);
			if (member != null)
			{
				// Row data is applied only to members that are not yet valid and not checked out,
				// so a factory-returned instance with local edits keeps them.
				if (!member.IsValid && !member.IsCheckedout)
					member.Refresh(dr);
			}
			
			// Errors here are swallowed, including the one raised when the factory returned null,
			// so the member may be returned with its default status and without
			// post-initialisation.
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(status, false);
				member.PostInitialize();
			}
			catch (Exception)
			{
			}
			
			return member;
		}
		
		/// <summary>
		/// Create a new unsubmitted RegisterredApplication and add it to the collection.
		/// </summary>
		public RegisterredApplication Add()
		{
			return Add(Guid.NewGuid());
		}
		
		/// <summary>
		/// Create a new unsubmitted RegisterredApplication with specified id and add it to the collection.
		/// </summary>
		
		public RegisterredApplication Add(Guid id)
		{
			OnAccess();
			RegisterredApplication member = null;
			
			// Read-only collections reject additions with an exception instead of returning null.
			if (!this.IsReadOnly)
			{
					RegisterredApplication newMember = Root().Factory.CreateRegisterredApplication(id, this, this.IsReadOnly);
					if (newMember != null)
					{
						// The new member is marked Inserted before being added, so it is treated
						// as unsubmitted until it is saved.
						newMember.InitStatus(EObjectStatus.Inserted, true);
						newMember.PostInitialize();
						this.AddMemberToCollection(newMember);
						member = newMember;
					}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return member;
		}
	} // RegisterredApplications

} // AlnoLix.Tree
