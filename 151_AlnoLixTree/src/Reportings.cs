namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections;
	
    /// <summary>
    /// Typed collection of Reporting members under a Project parent, keyed by Guid and reachable by
    /// name.
    /// </summary>
    public class Reportings : DataCollectionBase
	{
        protected internal Reportings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        public Reporting this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// A missing key yields null unless the root is set to throw from indexers.
				object member = m_diction[key];
				if (member == null && Root().IndexerThrowsException)
				{
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
                return (Reporting)member;
			}
		}

        public Reporting this[int Index]
		{
            get
            {
                // Lookup by position. Without an order list, the position follows the enumeration
                // order of the dictionary, and an index past the end returns null.
                int i = -1;
                Reporting t = null;
                if (m_orderlist == null)
                {
                    ReportingsEnumerator e = GetEnumerator();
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
                    // Members not yet in the order list are appended in dictionary order, so
                    // existing positions do not move. Example: an order list of 2 with 4 members
                    // grows to 4, and index 3 resolves.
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
                        // Goes through the Guid indexer, so a member missing here can still throw
                        // if the root is set to.
                        return this[orderedId];
                    }
                }
                return null;
            }
		}

        public ReportingsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
            return new ReportingsEnumerator(base.GetEnumerator());
		}

        /// <summary>
        /// Returns a read-only collection of trashed members, or null when there are none.
        /// </summary>
        public Reportings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
            Reportings coll = new Reportings(null, true);
			coll.m_isTrash = true;
			coll.Root(Root());
			coll.m_WhereClause = m_WhereClause;
            foreach (DictionaryEntry member in (IDictionary)m_trashcan)
			{
                Reporting md = (Reporting)member.Value;
				if (md != null)
				{
					coll.m_diction.Add(md.Identification(), md);
				}
			}
			// The database is queried only when the local trashcan gave nothing. The results are
			// cached into the trashcan for later calls. Errors are logged and end in null.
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
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			if (coll.Count == 0)
			{
				return null;
			}
			return coll;
		}
		
		/// <summary>
        /// Gets a Reporting member of the collection that has the specified name.
		/// </summary>
        /// <param name="memberName">The name of the Reporting member.</param>
		/// <returns>
        /// Reporting object.
		/// Returns null if no member with the specified name is found or this element of the collection is not accessible.
		/// </returns>
        public Reporting this[System.String memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
                Reporting member = Name(memberName);
				if (member == null && Root().IndexerThrowsException)
				{
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return member;
			}
		}
		
		/// <summary>
		/// Determines weither the collection contains a member with the specified name.
		/// </summary>
		/// <param name="name">The name of the member.</param>
		/// <returns>true if a member is found with the specified name.</returns>
		public bool ContainsName(String name)
		{
			return Name(name) != null;
		}
		
		/// <summary>
        /// Gets a Reporting member of the collection that has the specified name.
		/// </summary>
        /// <param name="membername">The name of the Reporting object.</param>
		/// <returns>
        /// Reporting object.
		/// Returns null if no member with the specified name is found or this element of the collection is not accessible.
		/// </returns>
        private Reporting Name(String membername)
		{
			// A null name matches nothing instead of throwing.
			if (membername == null)
			{
				return null;
			}
            Reporting member = null;
            // Every name lookup scans all members in order.
            ReportingsEnumerator i = GetEnumerator();
			while (i.MoveNext())
			{
				member = i.Current;
				// Members without a name are skipped.
				if (member != null && member.Name != null)
				{
					// The match ignores case because both sides go through ToUpper, which uses the
					// current culture. The first match in enumeration order wins, so with
					// duplicate names only one member is returned.
					if (member.Name.ToUpper().Equals(membername.ToUpper()))
					{
						return member;
					}
				}
			}
			return null;
		}
		
		public override string ObjectType()
		{
            return "Reporting";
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
		
        internal new Project Parent
		{
			get
			{
                return (Project)m_Parent;
			}
		}
		
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
            // The Type column must also hold a Guid string. It is passed to the factory as the
            // member type.
            Reporting obj = Root().Factory.CreateReporting(id, new Guid(dr["Type"].ToString()), this, IsReadOnly);
			if ((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}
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
        /// Creates a new Reporting object, and adds it to the collection.
		/// </summary>
		/// <param name="idType">Globally unique identification of the member type.</param>
        /// <returns>The new Reporting.</returns>
        public Reporting Add(System.Guid idType)
		{
			return Add(Guid.NewGuid(), idType);
		}
		
		/// <summary>
        /// Creates a new Reporting object, and adds it to the collection.
		/// </summary>
		/// <param name="id">The guid of the new object.</param>
		/// <param name="idType">Globally unique identification of the member type.</param>
        /// <returns>The new Reporting.</returns>
        public Reporting Add(Guid id, System.Guid idType)
		{
			OnAccess();
            Reporting member = null;
			// A read-only collection throws instead of returning null. A null from the factory
			// returns null and adds nothing.
			if (!IsReadOnly)
			{
                Reporting obj = Root().Factory.CreateReporting(id, idType, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					// The type is set on the object as well as passed to the factory.
					obj.TypeID = idType;
					obj.IDProject = m_Parent.Identification(); 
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
		
        public class ReportingsEnumerator
		{
			private IEnumerator baseEnumerator;
			
            public ReportingsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
            public Reporting Current
			{
				get
				{
					object value = baseEnumerator.Current;
					return (Reporting)((DictionaryEntry)value).Value;
				}
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		
	} // End of classes
} // End of namespace
