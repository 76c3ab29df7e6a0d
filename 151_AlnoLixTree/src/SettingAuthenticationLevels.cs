using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for SettingAuthenticationLevels.
	/// </summary>
	public class SettingAuthenticationLevels : DataCollectionBase
	{
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingAuthenticationLevels"/> class.
    /// </summary>
    /// <param name="Parent">The parent.</param>
    /// <param name="ReadOnly">If set to <c>true</c> [read only].</param>
		protected internal SettingAuthenticationLevels(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.SettingAuthenticationLevel"/> at the specified key.
    /// </summary>
    /// <value></value>
    public SettingAuthenticationLevel this[Guid key]
		{
			get
			{
                // CheckTimeStamp and OnAccess both run before m_diction is read. Every read path
                // in this class calls them, directly or through GetEnumerator.
                CheckTimeStamp();
				OnAccess();

				object diction_obj = m_diction[key];
				// A missing key gives null. It becomes an exception only when the root's
				// IndexerThrowsException is set, so callers must handle both outcomes.
				if ( (diction_obj == null) && (this.Root().IndexerThrowsException) )//if not exist exception
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				else
				{
					return (SettingAuthenticationLevel)diction_obj;
				}
			}
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.SettingAuthenticationLevel"/> at the specified index.
    /// </summary>
    /// <value></value>
    public SettingAuthenticationLevel this[int Index]
		{
			get
			{
				// Starts at -1 so the first MoveNext makes it 0. A negative or too large Index
				// never matches and returns null on this path.
				int index = -1;
				SettingAuthenticationLevel return_value = null;

				if (m_orderlist == null)
				{
					SettingAuthenticationLevels.SettingAuthenticationLevelsEnumerator thisEnum = GetEnumerator();
					while (thisEnum.MoveNext())
					{
						index += 1;
						return_value = thisEnum.Current;
						if (index == Index) 
						{
							return return_value;
						}
					}
				}
				else
				{					
					//check if ordered list need to be Updated
					if (Index >= m_orderlist.Count)
					{						
						// Members with no position yet are appended under the next free position,
						// so positions stay 0..Count-1 without gaps. Example: with 0 to 2 taken
						// and two unlisted members, these get 3 and 4 in dictionary enumeration
						// order.
						foreach (System.Collections.DictionaryEntry Entry in m_diction)
						{
							DataObjectBase buff = (DataObjectBase)Entry.Value;
							Guid ID = buff.Identification();
							if (!m_orderlist.ContainsValue(ID))
							{
								m_orderlist.Add(m_orderlist.Count, buff.Identification());
							}
						}
					}
				
					if (Index < m_orderlist.Count)
					{
						// Resolved through the Guid indexer, so an id no longer in m_diction gives
						// null or throws under IndexerThrowsException.
						Guid id = m_orderlist[Index];
						return this[id];
					}
				}

				return null;
			}
		}

    /// <summary>
    /// Gets an enumerator that can iterate through the <see cref="AlnoLix.Tree.SettingAuthenticationLevels"/>.
    /// </summary>
    /// <returns>An <see cref="AlnoLix.Tree.SettingAuthenticationLevels.SettingAuthenticationLevelsEnumerator"/> for the <see cref="AlnoLix.Tree.SettingAuthenticationLevels"/>.</returns>
		public SettingAuthenticationLevels.SettingAuthenticationLevelsEnumerator GetEnumerator()
		{
            CheckTimeStamp();
			OnAccess();

			return new SettingAuthenticationLevels.SettingAuthenticationLevelsEnumerator(base.GetEnumerator());
		}

    /// <summary>
    /// Searches the trashcan for previously deleted objects and returns a
    /// collection of such objects.
    /// </summary>
    /// <returns></returns>
		public SettingAuthenticationLevels RummageTrashcan()
		{
            CheckTimeStamp();
			OnAccess();

			// The trash view has no parent and is always read-only. It shares this root and where
			// clause, so a reload covers the same scope.
			SettingAuthenticationLevels trash = new SettingAuthenticationLevels(null, true);

			trash.m_isTrash = true;
			trash.Root(this.Root());
			trash.m_WhereClause = this.m_WhereClause;

			//copy deleted objects currently in trashcan collection (like dataobjectbase prop. lazy load)
			foreach (System.Collections.DictionaryEntry Entry in m_trashcan)
			{
				SettingAuthenticationLevel buff = (SettingAuthenticationLevel)Entry.Value;
				if (buff != null)
				{
					trash.m_diction.Add(buff.Identification(), buff); 
				}
			}

			if (trash.Count == 0)	//no deleted objects in trashcan collection => try pull them from source
			{
				try
				{
					trash.Refresh(true);//cos ref vars: where clause,sort
					
					foreach(DataObjectBase dObjBase in trash)
					{
						// Caches what was loaded, so the next call answers from m_trashcan without
						// querying again.
						m_trashcan[dObjBase.Identification()] = dObjBase;
					}
				}
				catch (Exception exc)
				{
					// Load failures are logged and swallowed. The caller then gets null, exactly
					// as for an empty trashcan.
					AlnoLix.Tools.Log.LOG.WriteError(exc);
					//do nothing, empty collection of deleted objects will be returned
				}
			}

			// Callers get null, never an empty collection, when nothing is found.
			if (trash.Count == 0)
			{
				return null;
			}

			return trash;
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.SettingAuthenticationLevel"/> with the specified member name.
    /// </summary>
    /// <value></value>
    public SettingAuthenticationLevel this[String memberName]
		{
			get
			{
                CheckTimeStamp();
				OnAccess();

				SettingAuthenticationLevel o = this.Name(memberName);
				if ( (o == null) && (this.Root().IndexerThrowsException) ) //if not exist exception
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}

				return o;

			}
		}
		/// <summary>
		/// Unlike the string indexer this never throws for a missing name, whatever
		/// IndexerThrowsException says. A null name gives false.
		/// </summary>
		public bool ContainsName(string name)
		{
			return !(this.Name(name) == null);
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.SettingAuthenticationLevel"/> with the specified Name or Enum depending on the type of the collection.
    /// </summary>
    /// <value></value>
		SettingAuthenticationLevel Name(string membername)
		{
			// A null name finds nothing, so the string indexer treats it like any missing name.
			if (membername == null)
			{
				return null;
			}

			SettingAuthenticationLevel return_value = null;

			// Matching is case-insensitive through ToUpper in the current culture. Members with a
			// null Name are skipped, and the first match in enumeration order wins.
			SettingAuthenticationLevels.SettingAuthenticationLevelsEnumerator iter = this.GetEnumerator();
			while ( iter.MoveNext() )
			{
				return_value = iter.Current;
				if (return_value != null) 
				{
					if (return_value.Name!=null)
					{
            if ((return_value.Name.ToUpper()!=null)
              && (return_value.Name.ToUpper().Equals(membername.ToUpper()))
              )
            {
              return return_value;
            }
					}
				}
			}

			return null;
		}
		public SettingAuthenticationLevel this [ESettingAuthenticationLevel enumKey]
		{
			get 
			{
				// Maps the enum value to an id through GetEnumID, then behaves exactly like the
				// Guid indexer for a missing member.
				Guid id = SettingAuthenticationLevel.GetEnumID(enumKey);
				return this[id];
			}
		}

    /// <summary>
    /// Object collection type - use this string when referencing this collection object type.
    /// </summary>
    /// <returns></returns>
		public override string ObjectType()
		{
      return "SettingAuthenticationLevel";
		}

    /// <summary>
    /// Identification column name - used when iterating the data rows returned in queries.
    /// </summary>
    /// <returns></returns>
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
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
      // The id column must hold Guid text. Anything else makes the Guid constructor throw
      // FormatException before any member is created.
      Guid id = new Guid(dr[IdentificationColumn()].ToString());

      SettingAuthenticationLevel newMember = this.Root().Factory.CreateSettingAuthenticationLevel(id, this, IsReadOnly);
			// An instance the factory returns already valid or checked out keeps its state. Only
			// one that is neither takes the row's values.
			if ( (newMember != null) && !newMember.IsValid && !newMember.IsCheckedout)
			{
				newMember.Refresh(dr);
			}

			// Errors while initialising are swallowed, so the member is returned even if
			// InitStatus or PostInitialize failed partway.
			try
			{
				// No status column is read here. Every loaded member starts from the zero value of
				// EObjectStatus.
				EObjectStatus status = 0;
				newMember.InitStatus(status, false);
				newMember.PostInitialize();
			}
			catch (Exception)
			{
			}

			return newMember;
		}

    /// <summary>
    /// Creates a new SettingAuthenticationLevel object and appends it to this collection.
    /// </summary>
    /// <returns></returns>
		public SettingAuthenticationLevel Add()
		{
			return Add(System.Guid.NewGuid());
		}

    /// <summary>
    /// Creates a new SettingAuthenticationLevel object and appends it to this collection.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public SettingAuthenticationLevel Add(Guid id)
		{
			// OnAccess runs even when the collection turns out to be read-only.
			OnAccess();

			SettingAuthenticationLevel return_value=null;

			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// returns null and adds nothing.
			if (!this.IsReadOnly)
			{
        SettingAuthenticationLevel newMember = this.Root().Factory.CreateSettingAuthenticationLevel(id, this, IsReadOnly);
				if (newMember != null)
				{
					// Status is set to NEW before PostInitialize and before the member joins the
					// collection.
					newMember.InitStatus(EObjectStatus.Inserted, true);
					newMember.PostInitialize();

					//add object to collection make it a member of the collection
					this.AddMemberToCollection(newMember);

					return_value = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return return_value;
		}

		/// <summary>
		/// Summary description for SettingAuthenticationLevelsEnumerator.
		/// </summary>
		public class SettingAuthenticationLevelsEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public SettingAuthenticationLevelsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SettingAuthenticationLevel Current
			{
				get
				{
					object entry = baseEnumerator.Current;
					// The base enumerator must yield DictionaryEntry items whose Value is a
					// SettingAuthenticationLevel, or this cast throws.
					return (SettingAuthenticationLevel)((System.Collections.DictionaryEntry)entry).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
	}

}
