/*
 * Keeps AleaRole members in a dictionary keyed by Guid, with an optional order list that supports
 * access by position. Public readers call CheckTimeStamp and OnAccess before touching the
 * dictionary. CreateMember builds members from DataRows through the root's factory, and Add
 * creates new members marked as inserted. RummageTrashcan returns a separate read-only collection
 * of trashed members and fills this collection's trashcan from the store when nothing is held yet.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class AleaRoles : DataCollectionBase
    {
        protected internal AleaRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns null for an unknown key, unless the root's IndexerThrowsException is set, in
		/// which case it throws.
		/// </summary>
		public AleaRole this[Guid key]
		{
			get
			{
				this.CheckTimeStamp();
				OnAccess();
				object obj = m_diction[key];
				if (obj == null && this.Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (AleaRole)obj;
			}
		}

		/// <summary>
		/// Without an order list, this walks the enumerator and counts positions. Indexes that are
		/// negative or past the end return null.
		/// </summary>
		public AleaRole this[int Index]
		{
			get 
			{
                int i = -1;
                AleaRole obj = null;
				if (m_orderlist == null)
				{
					AleaRolesEnumerator readableEnumerator = GetEnumerator();
					while (readableEnumerator.MoveNext())
					{
						i++;
						obj = readableEnumerator.Current;
						if (i == Index) return obj;
					}
				}
				else
				{
					// Dictionary members missing from the order list are appended at the end. For
					// example, with 3 ordered entries and 5 members, the two missing ones get
					// positions 3 and 4.
					if( Index >= m_orderlist.Count )
					{
						foreach(System.Collections.DictionaryEntry de in m_diction)
						{
							DataObjectBase tpo = (DataObjectBase) de.Value;
							System.Guid id = tpo.Identification();
							if (!m_orderlist.ContainsValue(id))
							{
								m_orderlist.Add(m_orderlist.Count, tpo.Identification());
							}
						}
					}

					if( Index < m_orderlist.Count )
					{
						System.Guid idx = m_orderlist[Index];

						// This goes through the Guid indexer, so the timestamp check and the
						// throwing rule apply here too.
						return this[idx];
					}
				}

				return null;
			}
		}

		public AleaRoles.AleaRolesEnumerator GetEnumerator()
		{
			this.CheckTimeStamp();
			OnAccess();
			return new AleaRoles.AleaRolesEnumerator(base.GetEnumerator());
		}

		public class AleaRolesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public AleaRolesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public AleaRole Current 
			{
				get 
				{
					object _obj = baseEnumerator.Current;
					// The base enumerator has to yield DictionaryEntry items; only the Value part
					// is returned.
					return (AleaRole) ((System.Collections.DictionaryEntry) _obj).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		public AleaRoles RummageTrashcan()
		{
			this.CheckTimeStamp();
			OnAccess();
			// The result has no parent and is read-only. It shares this collection's root and
			// where clause and is flagged as trash.
			AleaRoles manager = new AleaRoles(null, true);

			manager.m_isTrash = true;
			manager.Root(this.Root());
			manager.m_WhereClause = m_WhereClause;

			/* First, add objects falling into this frame, if any exist */
			foreach (System.Collections.DictionaryEntry de in m_trashcan)
			{
				AleaRole _tmpObjects = (AleaRole) de.Value;

				if (_tmpObjects != null)
				{
					manager.m_diction.Add(_tmpObjects.Identification(), _tmpObjects);
				}
			}


			/* If frame is empty, create an empty frame and start filling it with members from trashcan */
			if (manager.Count == 0)
			{
				try
				{
					manager.Refresh(true);

					/* Fill the trashcan of our parent from our parents view! */
					foreach (DataObjectBase newMember in manager)
					{
						m_trashcan[newMember.Identification()] = newMember;
					}
				}
				catch (System.Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}

			// An empty result comes back as null rather than as an empty collection.
			if (manager.Count == 0) return null;
			return manager;
		}

		/* Indexer of collection */
        public AleaRole this[string memberName]
		{
			get 
			{
				this.CheckTimeStamp();
				OnAccess();
                AleaRole obj = Name(memberName);
				if (obj == null && this.Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return obj;
			}
		}


		public new bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		/* Find AleaRole by name */
        private AleaRole Name(string membername)
		{
			// Matching ignores case. The second test removes spaces only from the searched name,
			// so "Alea Admin" finds a member named "AleaAdmin", but not the other way round.
			if( membername == null ) return null;
            AleaRole tpo = null;
			AleaRolesEnumerator readableEnumerator = GetEnumerator();
			while(readableEnumerator.MoveNext())
			{
				tpo = readableEnumerator.Current;
				if (tpo != null && tpo.Name != null && tpo.Name.ToUpper().Equals(membername.ToUpper())) 
					return tpo;

				if (tpo != null && tpo.Name != null && tpo.Name.ToUpper().Equals(membername.Replace(" ", string.Empty).ToUpper())) 
					return tpo;
			}
			return null;
		}

		/* Object type of collection */
		public override string ObjectType()
		{
			return "ProjectOrModelRole";
		}

		/* Where identification resides */
		internal override string IdentificationColumn()
		{
			return "ID";
		}


		/* Is member part of sso */
		internal override bool IsSsoMember()
		{
			return false;
		}


		/* Multiple parent types */
		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}


		/* Create a new collection of this type, with member m_table */
		protected override internal DataObjectBase CreateMember(DataRow dr)
		{
			// Throws FormatException if the ID cell is not a valid Guid string.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			AleaRole obj = Root().Factory.CreateAleaRole(id, this, this.IsReadOnly);

			/* If created from scratch, also refresh rights and attributes */
			if (obj != null && !obj.IsValid && !obj.IsCheckedout)
			{
				obj.Refresh(dr);
			}

			try
			{
				// A missing or non-numeric StampStatus is swallowed, and then InitStatus and
				// PostInitialize are both skipped.
				EObjectStatus est = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(est, false);
				obj.PostInitialize();
			}
			catch (System.Exception)
			{
			}

			return obj;
		}
		
		public AleaRole Add()
        {
            return this.Add(System.Guid.NewGuid());
		}

		public AleaRole Add(Guid id)
		{
			OnAccess();
			AleaRole obj = null;

			if( ! this.IsReadOnly )
			{
				obj = Root().Factory.CreateAleaRole(id, this, this.IsReadOnly);
				if (obj != null)
				{
					// The inserted status is set first, then the owning Alea is assigned only when
					// the parent is one, and the member is added after PostInitialize.
					obj.InitStatus(EObjectStatus.Inserted, true);
					if (this.m_Parent is Alea)
					{
						obj.Alea = (Alea)this.m_Parent;
					}
					obj.PostInitialize();

					AddMemberToCollection(obj);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return obj;
		}
	}
}
