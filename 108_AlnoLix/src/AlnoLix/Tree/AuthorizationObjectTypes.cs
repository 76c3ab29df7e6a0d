/*
 * Typed collection of AuthorizationObjectType members. Members are looked up by Guid in the base
 * class, by name ignoring case, or by an enum key that is mapped to a Guid. Database rows become
 * members through CreateMember and new members come from Add, both built by the root's factory.
 * RummageTrashcan collects deleted members into a separate read-only collection. Check-out is
 * turned off for this type.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using AlnoLix.Tree;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;

	public class  AuthorizationObjectTypes : DataCollectionBase<AuthorizationObjectType> 
	{
		//-------------------------------------------------------------------------------------

		protected internal AuthorizationObjectTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns null rather than an empty collection when no trashed member is found, either in
		/// memory or in the database.
		/// </summary>
		public AuthorizationObjectTypes RummageTrashcan()
		{
			// This can/will only rummage the Trashcan when this Indexer is actually a Trashcan
			CheckTimeStamp();
			OnAccess();

			// Builds a detached read-only collection marked as trash, with this collection's root
			// and where clause, so the later refresh uses the same filter.
			AuthorizationObjectTypes tempCollection = new AuthorizationObjectTypes(null, true);
			tempCollection.IsTrash = true;
			tempCollection.Root(this.Root());
			tempCollection.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, AuthorizationObjectType> trashcanEntry in this.TrashCan)
			{
				// Null trash entries are skipped, and each entry is keyed again by its own
				// Identification.
				if (trashcanEntry.Value != null)
					tempCollection.InnerDictionary.Add(trashcanEntry.Value.Identification(), trashcanEntry.Value);
			}

			if (tempCollection.Count == 0)
			{
				//  We didn't find anything, but let's try again (by refreshing from data base and see if there is something in there we dont already have)
				try
				{
					// Members found by the refresh are also stored in this collection's TrashCan,
					// so the next call finds them in memory. Failures are only logged.
					tempCollection.Refresh(true);
					foreach(AuthorizationObjectType member in tempCollection)
						this.TrashCan[member.Identification()] = member;
				}
				catch (Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}

			if (tempCollection.Count == 0)
				return null;

			return tempCollection;		
		}

		/// <summary>
		/// Upper-cases both sides, so "admin" finds a member named "Admin". The first match in
		/// enumeration order wins, and a null name finds nothing.
		/// </summary>
		private AuthorizationObjectType Name(string membername)
		{
			if (membername == null)
				return null;

			foreach(AuthorizationObjectType member in this)
				if(member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;

			return null;
		}

		public AuthorizationObjectType this[string memberName] 
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				AuthorizationObjectType result = Name(memberName);
				// A missing name returns null unless the root makes indexers throw.
				if (result == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);

				return result;
			}
		}

		public bool ContainsName(string name)
		{		
			return (Name(name) != null);
		}

		public AuthorizationObjectType this[EAuthorizationObjectType enumKey]
		{
			get
			{
				// The enum key is mapped to its Guid, then looked up through the Guid indexer.
				Guid guid = AuthorizationObjectType.GetEnumID(enumKey);
				return this[guid];
			}
		}

		//*************************************************************************************
		// Implementation and supporting stuff (normally not accessed from client code)
		//*************************************************************************************
		public override string ObjectType()
		{
			return "AuthorizationObjectType";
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
			return false;
		}

		protected internal override AuthorizationObjectType CreateMember(DataRow dr)
		{
			// The row's ID column must hold a Guid string, or the Guid constructor throws.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());

			AuthorizationObjectType member = Root().Factory.CreateAuthorizationObjectType(id, this, this.IsReadOnly);
			if(member != null)
			{
				// Row data is applied only to a member that is neither valid nor checked out, so a
				// checked-out member keeps its local edits.
				if (!member.IsValid && !member.IsCheckedout)
					member.Refresh(dr);
			}

			try{
				// Every member loaded here starts as Normal, whatever the row holds.
				EObjectStatus status = EObjectStatus.Normal;
				member.InitStatus(status, false);
				member.PostInitialize();
			} catch (Exception){
				// Problem with assignment so ignore (old version)
			}

			return member;
		}

		public AuthorizationObjectType Add()
		{
			return Add(Guid.NewGuid());
		}

		public AuthorizationObjectType Add(Guid id)
		{
			OnAccess();
			AuthorizationObjectType item = null;

			// A read-only collection throws instead of adding. If the factory returns null, Add
			// returns null.
			if (!IsReadOnly)
			{
				AuthorizationObjectType tmp = Root().Factory.CreateAuthorizationObjectType(id, this, this.IsReadOnly);
				if(tmp != null)
				{
					// The member is marked Inserted and initialized before it joins the
					// collection.
					tmp.InitStatus(EObjectStatus.Inserted, true);
					tmp.PostInitialize();
					AddMemberToCollection(tmp);
					item = tmp;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());

			return item;
		}
	}
}
