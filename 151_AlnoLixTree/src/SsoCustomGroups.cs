using System;
using System.Data;
using System.Collections;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	#region SsoCustomGroups Collection
	/// <summary>
	/// Collection of custom groups keyed by GUID, with optional positional order and a trash can of
	/// deleted members.
	/// </summary>
	public class SsoCustomGroups : DataCollectionBase
	{
		#region SsoCustomGroups Collection's Enumerator
		public class SsoCustomGroupsEnumerator
		{
			private IEnumerator baseEnumerator;

			public SsoCustomGroupsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return (baseEnumerator.MoveNext());
			}

			public SsoCustomGroup Current
			{
				get
				{
					object tmp = baseEnumerator.Current;
					// The underlying enumerator yields dictionary entries; their Value must be a
					// SsoCustomGroup.
					return (SsoCustomGroup)((DictionaryEntry)tmp).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

		#region Constructors
		protected internal SsoCustomGroups(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
	}
		#endregion Constructors

		#region Indexers

        /// <summary>
		/// Returns a reference to SsoCustomGroup member of SsoCustomGroups corresponding to key.
		/// </summary>
		/// <remarks>
		/// SsoCustomGroup members of SsoCustomGroups are SsoCustomGroup objects.
		/// Key corresponds to identification of SsoCustomGroup.
		/// </remarks>
		public SsoCustomGroup this[System.Guid key] 
		{
			// A missing key returns null unless the root has IndexerThrowsException set.
			get 
			{
				CheckTimeStamp();
				OnAccess();
				object obj = m_diction[key];
				if (obj == null && Root().IndexerThrowsException) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}	
				return (SsoCustomGroup) obj;
			}
		}

        /// <summary>
		/// Returns a reference to SsoCustomGroup member of SsoCustomGroups at the specified index.
		/// </summary>
		/// <remarks>
		/// SsoCustomGroup members of SsoCustomGroups are SsoCustomGroup objects.
		/// </remarks>
		public SsoCustomGroup this[int Index]
		{
			get
			{
				// Without an order list, this walks the enumeration and costs one step per member
				// up to Index. An Index past the end returns null.
				int i = -1;
				SsoCustomGroup member = null;
				if (m_orderlist == null)
				{
					foreach (SsoCustomGroup tmp in this)
					{
						i++;
						member = tmp;
						if (i == Index)
							return member;
					}
				}
				else
				{
					// Members not yet in the order list are appended at the end in dictionary
					// order. Example: 3 ordered ids and 5 members, Index 4, gives two ids appended
					// at positions 3 and 4. ContainsValue scans the list, so the fill grows with
					// the square of the member count.
					if (Index >= m_orderlist.Count)
					{
						DataObjectBase tmp;
						System.Guid tmpID;

						foreach ( DictionaryEntry entry in m_diction ) 
						{
							tmp = (DataObjectBase) entry.Value;
							tmpID = tmp.Identification();
							if (m_orderlist.ContainsValue( tmpID ) == false)
								m_orderlist.Add(m_orderlist.Count, tmp.Identification()); 
						}
					}
					// An Index still out of range after filling returns null, without throwing.
					if (Index < m_orderlist.Count)
					{
						System.Guid tmpID = m_orderlist[Index];
						return this[tmpID];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the SsoCustomGroups.
		/// </summary>
		public SsoCustomGroups.SsoCustomGroupsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomGroups.SsoCustomGroupsEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Rummage trashcan.
		/// </summary>
		/// <remarks>
		/// This method is used when the caller needs to rummage the trashcan by using method CreateMember.
		/// </remarks>
		public SsoCustomGroups RummageTrashcan()
		{
			// The result is a read-only trash container with the same root and where clause, so a
			// reload uses the same filter.
			CheckTimeStamp();
			OnAccess();

			// Initialize Trashcan container
			SsoCustomGroups TrashcanContainer = new SsoCustomGroups(null, true);
			TrashcanContainer.m_isTrash = true;
			TrashcanContainer.Root(Root());
			TrashcanContainer.m_WhereClause = m_WhereClause;

			// Copies references from in-memory trashcan to the local container.
			SsoCustomGroup tmp = null;
			foreach(System.Collections.DictionaryEntry tmpI in m_trashcan) 
			{
				tmp = (SsoCustomGroup)tmpI.Value;
				if (tmp != null)
				{
					TrashcanContainer.m_diction.Add(tmp.Identification(), tmp);
				}
			}
			// Loads the trashcan when the in-memory trashcan has no member available.
			if (TrashcanContainer.Count==0) 
			{
				try 
				{
					TrashcanContainer.Refresh(true);
					foreach(DataObjectBase tmpDB in TrashcanContainer)	
					{
						m_trashcan[tmpDB.Identification()]=tmpDB;
					}
				} 
				catch (System.Exception e) 
				{
					AlnoLix.Tools.Log.LOG.WriteError(e);
				}
			}

			// An empty trash can gives null, not an empty container.
			if (TrashcanContainer.Count == 0)
				return null;
			return TrashcanContainer;
		}

        /// <summary>
		/// Returns a reference to SsoCustomGroups member of SsoCustomGroups with field Name equal to MemberName.
		/// </summary>
		/// <remarks>
		/// SsoCustomGroup members of SsoCustomGroups are SsoCustomGroup objects.
		/// MemberName corresponds to attribute Name of element SsoCustomGroup.
		/// </remarks>
		public SsoCustomGroup this[string memberName] 
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();
				SsoCustomGroup m = Name(memberName);
				if (m == null && Root().IndexerThrowsException) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}	
				return m;
			}
		}

		#endregion

		#region Methods

		public bool ContainsName(string name)
		{
			return this.Name(name) != null;
		}

		/// <summary>
		/// The match is case-insensitive through ToUpper with the current culture. The first match
		/// in enumeration order wins, and a null name gives null.
		/// </summary>
		private SsoCustomGroup Name(string membername) 
		{
			if (membername == null) 
			{
				return null;
			}

			SsoCustomGroup member = null;
			SsoCustomGroups.SsoCustomGroupsEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				member = enumerator.Current;
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) 
				{
					return member;
				}
			}
			return null;
		}

		/// <summary>
		/// The identifier must match case-insensitively and the SSOType must be equal. The same
		/// identifier under another type is not found.
		/// </summary>
		public SsoCustomGroup GetByIdentifier(string identifier, System.Guid SSOType)
		{
			if(identifier == null)
				return null;

			SsoCustomGroup member = null;
			SsoCustomGroups.SsoCustomGroupsEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				member = enumerator.Current;
				if(member != null && member.Identifier != null && member.Identifier.ToUpper().Equals(identifier.ToUpper()) && member.SSOType == SSOType)
				{
					return member;
				}
			}
			return null;
		}

		public bool ContainsIdentifier(string identifier, System.Guid SSOType)
		{
			return GetByIdentifier(identifier,SSOType) != null;
		}

		#endregion

		#region Other Properties

		/// <summary>
		/// Gets the type of collection.
		/// </summary>
		/// <returns>Returns the type of item in collection as string representation.</returns>
		/// <remarks>
		/// Each type of item has specific ObjectType.
		/// For example: the ObjectType of Server is "Server", the ObjectType of AllServers is "Server".
		/// </remarks>
		public override string ObjectType()
		{
			return "SsoCustomGroup";
		}

		/// <summary>
		/// Returns the name of the column in database that corresponds to the primary key of SsoCustomGroup.
		/// </summary>
		/// <remarks>
		/// Column's name is read-only.
		/// </remarks>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return true;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			// The GUID constructor throws when the identification column does not hold GUID text.
			System.Guid identification = new System.Guid(dr[this.IdentificationColumn()].ToString());

			SsoCustomGroup tmpMember = Root().Factory.CreateSsoCustomGroup(identification, this, this.IsReadOnly);
			// A member the factory already holds as valid or checked out is not refreshed, so its
			// in-memory state is kept over the row.
			if (tmpMember != null && (!tmpMember.IsValid && !tmpMember.IsCheckedout)) 
			{
				tmpMember.Refresh(dr);
			}
			try
			{
				// When StampStatus cannot be read or applied, the exception is discarded and the
				// status stays as the factory left it.
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				tmpMember.InitStatus(status,false);
				tmpMember.PostInitialize();
			}
			catch (System.Exception)
			{

			}
			return tmpMember;
		}

		/// <summary>
		/// Adds a new SsoCustomGroup in SsoCustomGroups.
		/// </summary>
		public SsoCustomGroup Add() 
		{
			// Each call creates a new random ID.
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new SsoCustomGroup in SsoCustomGroups.
		/// </summary>
		public SsoCustomGroup Add(System.Guid id) 
		{
			// A read-only collection throws. When the factory returns null, null is returned and
			// nothing is added.
			OnAccess();
			SsoCustomGroup item = null;

			if (!this.IsReadOnly) 
			{
				SsoCustomGroup obj = Root().Factory.CreateSsoCustomGroup(id, this, this.IsReadOnly);
				if (obj != null) 
				{
					// The status is set to New and post-initialised before the member joins the
					// collection.
					obj.InitStatus(EObjectStatus.Inserted,true);
					obj.PostInitialize();
					AddMemberToCollection(obj);
					item = obj;
				}
			}
			else 
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return item;
		}

		#endregion
	}
	#endregion
}
