#pragma warning disable

using System;
using System.Collections.Generic;

using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of AuthorizationObject items keyed by ID, with lookups by name and recycle-bin
	/// access.
	/// </summary>
	public class AuthorizationObjects : DataCollectionBase<AuthorizationObject>
	{
		protected internal AuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        /// <summary>
		/// Returns all AuthorizationObjects which are in the recycle bin. Server only.
		/// </summary>
		/// <returns>Type: AlnoLix.Tree.AuthorizationObjects</returns>
		public AuthorizationObjects RummageTrashcan()
		{
			this.CheckTimeStamp();
			this.OnAccess();

			// A separate read-only collection flagged as trash; it shares the same Root and
			// filter, so the live collection is not changed.
			AuthorizationObjects ls = new AuthorizationObjects(null, true);
			ls.IsTrash = true;
			ls.Root(this.Root());
			ls.WhereClause = this.WhereClause;
			foreach (KeyValuePair<Guid, AuthorizationObject> ObjectType in this.TrashCan)
			{
				if (ObjectType.Value != null)
					ls.InnerDictionary.Add(ObjectType.Value.Identification(), (AuthorizationObject)ObjectType.Value);
			}
			// The cached TrashCan is used when it has entries; only an empty cache triggers a
			// reload from the store, which then refills the cache.
			if (0 == ls.Count)
			{
				try
				{
					ls.Refresh(true);
					foreach (AuthorizationObject AuthorizationObject in ls)
					{
						this.TrashCan[AuthorizationObject.Identification()] = AuthorizationObject;
					}
				}
				catch (Exception e)
				{
					// A failed reload is logged rather than thrown, and the caller then gets null.
					ApplicationContext.Log.Error(GetType(), e);
				}
			}
			// An empty recycle bin yields null, not an empty collection.
			if (0 == ls.Count)
				return null;
			return ls;
		}

		/// <summary>
		/// Gets the AuthorizationObject by its Name. If multiple objects have the identical name, only a random one is returned.
		/// </summary>
		/// <param name="memberName">ID: ObjectType AuthorizationObject</param>
		/// <returns>class AuthorizationObject</returns>
		public AuthorizationObject this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				this.OnAccess();
				AuthorizationObject ret = this.Name(memberName);
				// A missing name only throws when the Root has IndexerThrowsException set;
				// otherwise it returns null.
				if (ret == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return ret;
			}
		}

		/// <summary>
		/// Checks whether an element with a certain Name exists in the collection.
		/// </summary>
		/// <param name="name">Type: System.String</param>
		/// <returns>Type: System.Boolean</returns>
		public Boolean ContainsName(string name)
		{
			return null != this.Name(name);
		}

		/// <summary>
		/// Gets the AuthorizationObject by its Name. If multiple objects have the identical Name, only a random one is returned.
		/// Case-insensitive
		/// </summary>
		/// <param name="membername">Type: System.String</param>
		/// <returns>class AuthorizationObject</returns>
		private AuthorizationObject Name(string membername)
		{
			if (membername == null)
				return null;
			AuthorizationObject ret = null;
			// The match ignores case. The first match is kept, but an active match replaces it and
			// ends the search, so active objects are preferred over inactive ones with the same
			// name.
			foreach (AuthorizationObject item in this)
			{
				if (item != null)
				{
					if (item.Name != null)
					{
						if (item.Name.ToUpper().Equals(membername.ToUpper()))
						{
							if (ret == null || item.Active == true) ret = item;
							if (ret.Active == true) break;
						}
					}
				}
			}
			return ret;
		}


		/// <summary>
		/// (Dev-API) Returns the ObjectType of the Tree element
		/// Used in the Dev-API.
		/// </summary>
		/// <returns>Type: string</returns>
		public override string ObjectType()
		{
			return "AuthorizationObject";
		}

		internal override string IdentificationColumn()
		{
			return AuthorizationObject.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return AuthorizationObject.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override AuthorizationObject CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold GUID text, or the Guid constructor throws.
			System.Guid ID = new System.Guid(dr[this.IdentificationColumn()].ToString());
			AuthorizationObject ret = this.Root().Factory.CreateAuthorizationObject(ID, this, IsReadOnly);
			// Existing objects that are already valid or checked out are not overwritten from the
			// row.
			if ((null != ret) && (!ret.IsValid) && (!ret.IsCheckedout))
				ret.Refresh(dr);
			// Rows without a StampStatus column land in the catch, so the status stays unset and
			// PostInitialize is skipped.
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				ret.InitStatus(status);
				ret.PostInitialize();
			}
			catch (Exception)
			{
				//stampstatus not set
			}
			return ret;
		}

		public AuthorizationObject Add()
		{
			return this.Add(Guid.NewGuid());
		}

		public AuthorizationObject Add(Guid id)
		{
			this.OnAccess();
			AuthorizationObject ret = null;

			// A read-only collection throws instead of adding; when the factory returns null, null
			// is returned.
			if (false == this.IsReadOnly)
			{
				AuthorizationObject member = this.Root().Factory.CreateAuthorizationObject(id, this, IsReadOnly);
				if (member != null)
				{
					// New members start as Inserted, so the next update writes them as new rows.
					member.InitStatus(EObjectStatus.Inserted, true);
					member.PostInitialize();
					this.AddMemberToCollection(member);
					ret = member;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return ret;
		}
	}
}
