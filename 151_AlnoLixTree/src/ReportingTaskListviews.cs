/*
 * A typed collection of ReportingTaskListview objects under a ReportingTaskReport, built on
 * DataCollectionBase's dictionary keyed by Guid. Members come either from data rows through
 * CreateMember, which builds each one through the root factory and applies the row's StampStatus,
 * or from Add, which creates a new inserted member linked to the parent's ID. Lookups by Guid and
 * enumeration call CheckTimeStamp and OnAccess first, and the positional indexer goes through one
 * of them. The nested enumerator unwraps dictionary entries into typed members. RummageTrashcan
 * returns deleted members in a separate read-only collection.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections;
	
	public class ReportingTaskListviews : DataCollectionBase
	{
        protected internal ReportingTaskListviews(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        public ReportingTaskListview this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// A missing key gives null, unless the root sets IndexerThrowsException, in which
				// case it throws.
				object member = m_diction[key];
				if (member == null && Root().IndexerThrowsException)
				{
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
                return (ReportingTaskListview)member;
			}
		}

        public ReportingTaskListview this[int Index]
		{
            get
            {
                // Starting at -1 makes the first enumerated member index 0; an index past the end
                // falls through to null.
                int i = -1;
                ReportingTaskListview t = null;
                if (m_orderlist == null)
                {
                    ReportingTaskListviewsEnumerator e = GetEnumerator();
                    while (e.MoveNext())
                    {
                        ++i;
                        t = e.Current;
                        if (i == Index)
                        {
                            return t;
                        }
                    }
                }
                else
                {
                    // Members not yet in the order list are added at the end, keyed by the current
                    // count. For example, with 2 listed entries and a third member in the
                    // dictionary, that member is added under key 2, in dictionary enumeration
                    // order.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry de in m_diction)
                        {
                            DataObjectBase dob = (DataObjectBase)de.Value;
                            Guid objId = dob.Identification();
                            if (!m_orderlist.ContainsValue(objId))
                            {
                                m_orderlist.Add(m_orderlist.Count, dob.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid orderedId = m_orderlist[Index];
                        // The ordered Guid is resolved through the Guid indexer, so the same
                        // null-or-throw rule applies.
                        return this[orderedId];
                    }
                }
                return null;
            }
		}

        public ReportingTaskListviewsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
            // The base enumerator must yield DictionaryEntry items, because the wrapper's Current
            // casts them.
            return new ReportingTaskListviewsEnumerator(base.GetEnumerator());
		}

        public ReportingTaskListviews RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
            // A parentless, read-only collection marked as trash that shares this collection's
            // root and where clause.
            ReportingTaskListviews coll = new ReportingTaskListviews(null, true);
			coll.m_isTrash = true;
			coll.Root(Root());
			coll.m_WhereClause = m_WhereClause;
            foreach (DictionaryEntry member in (IDictionary)m_trashcan)
			{
                ReportingTaskListview md = (ReportingTaskListview)member.Value;
				if (md != null)
				{
					coll.m_diction.Add(md.Identification(), md);
				}
			}
			// With an empty trashcan, the deleted members are loaded from storage and stored back
			// into m_trashcan so later calls can reuse them.
			if (coll.Count == 0)
			{
				try
				{
					coll.Refresh(true);
					foreach (DataObjectBase sysObj in coll)
					{
						m_trashcan[sysObj.Identification()] = sysObj;
					}
				}
				catch (Exception ex)
				{
					// Load errors are logged and not rethrown, so the caller sees a null result.
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			// An empty result returns null rather than an empty collection.
			if (coll.Count == 0)
			{
				return null;
			}
			return coll;
		}
		
		public override string ObjectType()
		{
            return "ReportingTaskListview";
		}
		
		/// <summary>
		/// Contains the name of the identification columnname
		/// </summary>
		/// <returns>ID</returns>		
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
		
        internal new ReportingTaskReport Parent
		{
			get
			{
                return (ReportingTaskReport)m_Parent;
			}
		}
		
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column is parsed with new Guid outside the try block, so a malformed value
			// throws here.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ReportingTaskListview obj = Root().Factory.CreateReportingTaskListview(id, this, IsReadOnly);
			// Only members that are not yet valid and not checked out take their values from the
			// row, so a checked-out member keeps its own state.
			if ((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}
			// A missing or non-numeric StampStatus is swallowed, and the member is returned
			// without InitStatus and PostInitialize.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
				obj.PostInitialize();
			}
			catch (Exception)
			{
			}
			return obj;
		}
		
		/// <summary>
        /// Creates a new ReportingTaskListview object, and adds it to the collection.
		/// </summary>
        /// <returns>The new ReportingTaskListview.</returns>
        public ReportingTaskListview Add()
		{
			// Uses a new random Guid as the member's identification.
			return Add(Guid.NewGuid());
		}
		
		/// <summary>
        /// Creates a new ReportingTaskListview object, and adds it to the collection.
		/// </summary>
		/// <param name="id">The guid of the new object.</param>
        /// <returns>The new ReportingTaskListview.</returns>
        public ReportingTaskListview Add(Guid id)
		{
			OnAccess();
            ReportingTaskListview member = null;
			// A read-only collection throws; a factory result of null makes Add return null.
			if (!IsReadOnly)
			{
                ReportingTaskListview obj = Root().Factory.CreateReportingTaskListview(id, this, IsReadOnly);
				if (obj != null)
				{
					// The status is set to Inserted before the parent link and PostInitialize, and
					// the member is added to the collection last.
					obj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					obj.IDReportingTaskReport = m_Parent.Identification(); 
					obj.PostInitialize();
					AddMemberToCollection(obj);
					member = obj;
				}
			}
			else
			{
				throw new AlnoLix.Tree.CollectionIsReadOnlyException(ObjectType());
			}
			return member;
		}
		
        public class ReportingTaskListviewsEnumerator
		{
			private IEnumerator baseEnumerator;
			
            public ReportingTaskListviewsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
            public ReportingTaskListview Current
			{
				get
				{
					object value = baseEnumerator.Current;
					// Each entry's Value is cast to ReportingTaskListview; the key is ignored.
					return (ReportingTaskListview)((DictionaryEntry)value).Value;
				}
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		
	} // End of classes
} // End of namespace
