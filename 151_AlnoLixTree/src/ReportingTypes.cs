using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingTypes.
	/// </summary>
	public class ReportingTypes : DataCollectionBase
	{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReportingTypes"/> class.
    /// </summary>
    /// <param name="Parent">The parent.</param>
    /// <param name="ReadOnly">If set to <c>true</c> [read only].</param>
		protected internal ReportingTypes(DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly) {}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingType"/> at the specified key.
    /// </summary>
    /// <value></value>
    public ReportingType this[Guid key]
		{
			get
			{
                CheckTimeStamp();
				OnAccess();

				// A missing key gives null. It becomes an exception only when the root's
				// IndexerThrowsException is set.
				object diction_obj = m_diction[key];
				if ( (diction_obj == null) && (this.Root().IndexerThrowsException) )//if not exist exception
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				else
				{
					return (ReportingType)diction_obj;
				}
			}
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingType"/> at the specified index.
    /// </summary>
    /// <value></value>
    public ReportingType this[int Index]
		{
			get
			{
				// Starts at -1 so the first MoveNext makes it 0. Out-of-range Index values return
				// null without an order list.
				int index = -1;
				ReportingType return_value = null;

				if (m_orderlist == null)
				{
					ReportingTypes.ReportingTypesEnumerator thisEnum = GetEnumerator();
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
						// Unlisted members get the next free positions in dictionary order.
						// Example: three listed and one new member, the new one becomes position
						// 3.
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
						Guid id = m_orderlist[Index];
						// Goes through the Guid indexer, so a stale id yields null or throws.
						return this[id];
					}
				}

				return null;
			}
		}

    /// <summary>
    /// Gets an enumerator that can iterate through the <see cref="AlnoLix.Tree.ReportingTypes"/>.
    /// </summary>
    /// <returns>An <see cref="AlnoLix.Tree.ReportingTypes.ReportingTypesEnumerator"/> for the <see cref="AlnoLix.Tree.ReportingTypes"/>.</returns>
		public ReportingTypes.ReportingTypesEnumerator GetEnumerator()
		{
            CheckTimeStamp();
			OnAccess();

			return new ReportingTypes.ReportingTypesEnumerator(base.GetEnumerator());
		}

    /// <summary>
    /// Searches the trashcan for previously deleted objects and returns a
    /// collection of such objects.
    /// </summary>
    /// <returns></returns>
		public ReportingTypes RummageTrashcan()
		{
            CheckTimeStamp();
			OnAccess();

			// The trash view is parentless and read-only. It reuses this root and where clause, so
			// a reload covers the same scope.
			ReportingTypes trash = new ReportingTypes(null, true);

			trash.m_isTrash = true;
			trash.Root(this.Root());
			trash.m_WhereClause = this.m_WhereClause;

			//copy deleted objects currently in trashcan collection (like dataobjectbase prop. lazy load)
			foreach (System.Collections.DictionaryEntry Entry in m_trashcan)
			{
				ReportingType buff = (ReportingType)Entry.Value;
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
						// Caches loaded rows in m_trashcan, so later calls skip the query.
						m_trashcan[dObjBase.Identification()] = dObjBase;
					}
				}
				catch (Exception exc)
				{
					// Load errors are logged and swallowed, and the caller then gets null.
					AlnoLix.Tools.Log.LOG.WriteError(exc);
					//do nothing, empty collection of deleted objects will be returned
				}
			}

			// Null, never an empty collection, signals no deleted members.
			if (trash.Count == 0)
			{
				return null;
			}

			return trash;
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingType"/> with the specified member name.
    /// </summary>
    /// <value></value>
    public ReportingType this[String memberName]
		{
			get
			{
                CheckTimeStamp();
				OnAccess();

				ReportingType o = this.Name(memberName);
				if ( (o == null) && (this.Root().IndexerThrowsException) ) //if not exist exception
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}

				return o;

			}
		}
		/// <summary>
		/// Never throws for a missing name, unlike the string indexer. A null name gives false.
		/// </summary>
		public bool ContainsName(string name)
		{
			return !(this.Name(name) == null);
		}

    /// <summary>
    /// Gets the <see cref="AlnoLix.Tree.ReportingType"/> with the specified Name or Enum depending on the type of the collection.
    /// </summary>
    /// <value></value>
		ReportingType Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}

			ReportingType return_value = null;

			// Case-insensitive match through ToUpper in the current culture. Members with a null
			// Name are skipped, and the first match wins.
			ReportingTypes.ReportingTypesEnumerator iter = this.GetEnumerator();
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
		public ReportingType this [EReportingType enumKey]
		{
			get 
			{
				// Resolves the enum through GetEnumID, then behaves as the Guid indexer for
				// missing members.
				Guid id = ReportingType.GetEnumID(enumKey);
				return this[id];
			}
		}

    /// <summary>
    /// Object collection type - use this string when referencing this collection object type.
    /// </summary>
    /// <returns></returns>
		public override string ObjectType()
		{
      return "ReportingType";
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
      // The id column must parse as a Guid, or FormatException leaves this method.
      Guid id = new Guid(dr[IdentificationColumn()].ToString());

      ReportingType newMember = this.Root().Factory.CreateReportingType(id, this, IsReadOnly);
			// A member the factory returns already valid or checked out keeps its state.
			if ( (newMember != null) && !newMember.IsValid && !newMember.IsCheckedout)
			{
				newMember.Refresh(dr);
			}

			// Initialisation errors are swallowed, and the member is still returned.
			try
			{
				// No status column is read. Loaded members always start from the zero value of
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
    /// Creates a new ReportingType object and appends it to this collection.
    /// </summary>
    /// <returns></returns>
		public ReportingType Add()
		{
			return Add(System.Guid.NewGuid());
		}

    /// <summary>
    /// Creates a new ReportingType object and appends it to this collection.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ReportingType Add(Guid id)
		{
			OnAccess();

			ReportingType return_value=null;

			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// returns null.
			if (!this.IsReadOnly)
			{
        ReportingType newMember = this.Root().Factory.CreateReportingType(id, this, IsReadOnly);
				if (newMember != null)
				{
					// Marked NEW before PostInitialize and before it joins the collection.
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
		/// Summary description for ReportingTypesEnumerator.
		/// </summary>
		public class ReportingTypesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public ReportingTypesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingType Current
			{
				get
				{
					object entry = baseEnumerator.Current;
					// Base items must be DictionaryEntry values holding a ReportingType.
					return (ReportingType)((System.Collections.DictionaryEntry)entry).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
	}

}
