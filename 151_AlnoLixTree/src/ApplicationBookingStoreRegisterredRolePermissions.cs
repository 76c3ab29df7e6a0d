/*
 * Holds a typed collection of ApplicationBookingStoreRegisterredRolePermission members on top of
 * DataCollectionBase, keyed by Guid in m_diction. The key indexer and GetEnumerator call
 * CheckTimeStamp and OnAccess before reading. The position indexer either walks the enumerator or
 * uses m_orderlist, appending members it lacks. Members are built from a DataRow in CreateMember
 * or created through the root factory in Add. RummageTrashcan returns a separate trash collection,
 * and the nested enumerator unwraps DictionaryEntry values into typed members.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Runtime;
	using AlnoLix.Tools;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;

    public class ApplicationBookingStoreRegisterredRolePermissions : DataCollectionBase
    {
        protected internal ApplicationBookingStoreRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{}

		new public ApplicationBookingStoreRegisterredRolePermission this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				Object obj = m_diction[key];
				// A missing key throws only when the root's IndexerThrowsException flag is set.
				// Otherwise the null lookup result is cast and returned as null.
				if (obj==null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				else
				{
					return (ApplicationBookingStoreRegisterredRolePermission)obj;
				}
			}
		}

		new public ApplicationBookingStoreRegisterredRolePermission this[int Index]
		{
			get 
			{ 
				// Without m_orderlist, the counter starts at -1 so that Index 0 matches the first
				// enumerated member. A negative or too large Index falls through and returns null.
				int i = -1;
				ApplicationBookingStoreRegisterredRolePermission tc = null;
				
				if (m_orderlist == null)
				{
					ApplicationBookingStoreRegisterredRolePermissionsEnumerator enumList = GetEnumerator();
					while (enumList.MoveNext())
					{
						i++;
						tc = enumList.Current;
						if (i == Index)
						{
							return tc;
						}
					}
				}
				else
				{
					// When Index is past the known order, each dictionary member whose Guid is not
					// yet listed is appended, numbered from the current Count. For example, with
					// Count 3 and two unlisted members, those members get positions 3 and 4, and
					// existing positions stay unchanged.
					if (Index >= m_orderlist.Count)
					{
						DataObjectBase dob;
						Guid gid;
						foreach (DictionaryEntry de in m_diction)
						{
							dob = (DataObjectBase)de.Value;
							gid = dob.Identification();
							if (!m_orderlist.ContainsValue(gid))
							{
								m_orderlist.Add(m_orderlist.Count,dob.Identification());
							}
						}
					}

					if (Index < m_orderlist.Count)
					{
						Guid gd = m_orderlist[Index];
						// The lookup goes through the Guid indexer, so the timestamp check and the
						// throw rule apply here as well.
						return this[gd];
					}
				}

				return null;
			}
		}
		
		new public ApplicationBookingStoreRegisterredRolePermissionsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ApplicationBookingStoreRegisterredRolePermissionsEnumerator(base.GetEnumerator());
		}

		new public ApplicationBookingStoreRegisterredRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection is read-only and has no parent. It shares this collection's
			// root and where clause so that Refresh can query the same set.
			ApplicationBookingStoreRegisterredRolePermissions collection = new ApplicationBookingStoreRegisterredRolePermissions(null, true);
			collection.m_isTrash=true;
			collection.Root(Root());
			collection.m_WhereClause=m_WhereClause;
			ApplicationBookingStoreRegisterredRolePermission tc;

			foreach (DictionaryEntry de in m_trashcan)
			{
				tc = (ApplicationBookingStoreRegisterredRolePermission)de.Value;
				if (tc!=null) 
				{
					collection.m_diction.Add(tc.Identification(), tc);
				}
			}

			// If no trashed members are held locally, the trash collection refreshes from the
			// store, and each result is cached into m_trashcan for later calls. Any failure is
			// logged and swallowed.
			if (collection.Count==0)
			{
				try
				{
					collection.Refresh(true);
					foreach (DataObjectBase dob in collection)
					{
						m_trashcan[dob.Identification()]= dob;
					}
				}
				catch (Exception exp)
				{
					AlnoLix.Tools.Log.LOG.WriteError(exp);
				}
			}

			// An empty trash yields null, not an empty collection.
			if (collection.Count==0)
			{
				return null;
			}
			else
			{
				return collection;
			}
		}
               
        public override string ObjectType()
        {
            return "RegisterredModelRolePermission";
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

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column is parsed as a Guid, and a malformed value throws here uncaught.
            Guid gd = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationBookingStoreRegisterredRolePermission obj = Root().Factory.CreateApplicationBookingStoreRegisterredRolePermission(gd, this, IsReadOnly);
            if (obj!=null && !obj.IsValid)
            {
                // A checked-out member is never refreshed from the row, even when it is not valid.
                if (!obj.IsCheckedout) obj.Refresh(dr);
			}
            try
            {
                // If StampStatus is missing or not numeric, the exception is swallowed, so both
                // InitStatus and PostInitialize are skipped.
                EObjectStatus eos = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(eos, false);
                obj.PostInitialize();
            }
            catch (Exception)
            { }
            return obj;
        }
    
        public new ApplicationBookingStoreRegisterredRolePermission Add() 
        {
			return Add(System.Guid.NewGuid());
        }

		public new ApplicationBookingStoreRegisterredRolePermission Add(Guid id) 
		{
			// A read-only collection throws, while a null factory result makes Add return null.
			// The parent link is set only when the parent is an
			// ApplicationBookingStoreRolePermission, and PostInitialize runs before the member
			// joins the collection.
			OnAccess();
			ApplicationBookingStoreRegisterredRolePermission obj = null;
			if (!IsReadOnly)
			{
				ApplicationBookingStoreRegisterredRolePermission tmp = Root().Factory.CreateApplicationBookingStoreRegisterredRolePermission(id, this, IsReadOnly);
				if (tmp!=null)
				{
					tmp.InitStatus(EObjectStatus.Inserted,true);

					if (m_Parent is ApplicationBookingStoreRolePermission)
					{
						tmp.ApplicationBookingStoreRolePermission =	(ApplicationBookingStoreRolePermission)m_Parent;
					}
					tmp.PostInitialize();

					AddMemberToCollection(tmp);
					obj = tmp;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return obj;
		}
		
        public class ApplicationBookingStoreRegisterredRolePermissionsEnumerator
        {
            private IEnumerator baseEnumerator;

            public ApplicationBookingStoreRegisterredRolePermissionsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
    
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
    
            public ApplicationBookingStoreRegisterredRolePermission Current
            {
                get 
				{
					object o = baseEnumerator.Current;
					// The base enumerator must yield DictionaryEntry items whose Value is a
					// permission member, otherwise the cast throws.
					return (ApplicationBookingStoreRegisterredRolePermission)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
	}
}
