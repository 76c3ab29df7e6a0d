using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{

public class SsoProviders : DataCollectionBase
{
	#region methods
				protected internal SsoProviders(DataObjectBase Parent, bool ReadOnly):base(Parent,ReadOnly)
		{
			
		}

		/// <summary>
		/// friendly indexer:
		/// returns a child object by ID
		/// </summary>
		public SsoProvider this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o = m_diction[key];
				// A missing ID returns null unless the root is set to make indexers throw.
				if (o == null && Root().IndexerThrowsException) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoProvider)o;
			}
		}
		
		/// <summary>
		/// returns a child object by position
		/// NOTE: may cross the borders of the cached objects
		/// </summary>
		public SsoProvider this[int Index]
		{
			get
			{
				int pos = -1;
				SsoProvider o=null;
				// Without an order list the position is found by walking the enumerator, so the
				// cost grows with Index.
				if (m_orderlist==null) {
					SsoProviders.SsoProvidersEnumerator enumerator = GetEnumerator(); 
					while (enumerator.MoveNext())
					{
						pos++;
						o = enumerator.Current;
						if (pos == Index)
							return o;
					}
				}
				else {
					// Positions past the order list are filled by appending cached IDs not yet
					// listed, in dictionary enumeration order, so later positions depend on what
					// is cached.
					if (Index >= m_orderlist.Count)
						{
						foreach (System.Collections.DictionaryEntry de in m_diction)
							{
							 DataObjectBase d=(DataObjectBase) de.Value; System.Guid g=d.Identification();
							 if (!m_orderlist.ContainsValue(g)) m_orderlist.Add(m_orderlist.Count, d.Identification());
							}
						}
					
					if (Index < m_orderlist.Count) {
						System.Guid guid = m_orderlist[Index];
						return this[guid];
					}
				}
				// Out-of-range and negative positions end here and yield null.
				return null;
			}
		}
		
		
		
		/// <summary>
		/// a fast but forward only array enumerator
		/// customized for our environment
		/// </summary>
		public class SsoProvidersEnumerator
		{
				System.Collections.IEnumerator baseEnumerator;
				public SsoProvidersEnumerator(System.Collections.IEnumerator baseEnum)
				{
					baseEnumerator = baseEnum;
				}
				
				public bool MoveNext()
				{
					return baseEnumerator.MoveNext();
				}
				
				public SsoProvider Current
				{
					get
					{
						object de= baseEnumerator.Current;
						return (SsoProvider)((System.Collections.DictionaryEntry) de).Value;
					}
				}
	
				public void Reset()
				{
					baseEnumerator.Reset();
				}
		}

		
		/// <summary>
		/// get the array enumerator
		/// </summary>
		public SsoProvidersEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoProvidersEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// get refreshed trashcan so that one can Undelete other objects than he/she objects?
		/// </summary>
		public SsoProviders RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			
			// The trash view has no parent and is read-only, so Add on it throws.
			SsoProviders objs=new SsoProviders(null, true); 
			objs.m_isTrash = true;
			objs.Root(Root());
			objs.m_WhereClause = m_WhereClause;

			foreach (System.Collections.DictionaryEntry dn in m_trashcan)
			{
				SsoProvider dw = (SsoProvider) dn.Value;
				if (dw!=null) {
					objs.m_diction.Add(dw.Identification(), dw);
				}
			}
		
			// Only when nothing is cached in the trash is the database queried; the results are
			// cached in m_trashcan for later calls, and query errors are logged and treated as
			// empty.
			if (objs.Count == 0) { 
				try {
					objs.Refresh(true);
					foreach (DataObjectBase nb in objs)
					{
						m_trashcan[nb.Identification()] = nb;
					}
				} catch (System.Exception e){Tools.Log.LOG.WriteError(e);}
			}

			// An empty trash gives null, not an empty collection.
			if (objs.Count == 0) return null;
			
			
			return objs;
		}


		override public string ObjectType()
		{
			return "SsoProvider";
		}

		
		/// <summary>
		/// default SQL identification column in sql
		/// </summary>
		internal override string IdentificationColumn()
		{
			return "ID";
		}


		/// <summary>
		/// members are single sign-on members
		/// </summary>
		internal override bool IsSsoMember()
		{ 
			return true;
		}

		/// <summary>
		/// memberobject are not only from one table, but as subclasses we have more tables to check
		/// </summary>
		internal override bool MultipleParentType()
		{ 
			return true;
		}

		/// <summary>
		/// may checkout members or parent
		/// </summary>
		internal override bool CheckoutEnabled()
		{ 
			return true;
		}

		/// <summary>
		/// creates a single member with the given reader information
		/// </summary>
		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold Guid text; otherwise the Guid constructor throws.
			System.Guid id=new System.Guid(dr[IdentificationColumn()].ToString());
			SsoProvider c = Root().Factory.CreateSsoProvider(id, this, IsReadOnly);
			// A checked-out member keeps its state instead of being overwritten by the row.
			if (c !=null && (!c.IsValid && !c.IsCheckedout)) {
				c.Refresh(dr);
			}
			
			// Any failure in setting the status, such as a missing StampStatus column, is ignored
			// and the member is still returned.
			try {
				EObjectStatus eStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				c.InitStatus(eStatus, false);
				c.PostInitialize();
			} catch(System.Exception){
			}
			
			return c;
		}

		/// <summary>
		/// creates a new member object and adds it to the collection
		/// </summary>
		public SsoProvider Add()
		{
			return Add(System.Guid.NewGuid());
		}
		
		/// <summary>
		/// creates a new member object with the given ID and adds it to the collection
		/// if the ID doesn't exist anywhere, otherwise the member
		/// with this ID is returned
		/// typically only used for replications
		/// </summary>
		public SsoProvider Add(System.Guid id)
		{
			OnAccess();
			SsoProvider f = null;
			// A read-only collection throws; null is returned only when the factory yields no
			// object.
			if (!IsReadOnly)
			{
				SsoProvider a = Root().Factory.CreateSsoProvider(id, this, IsReadOnly); 
				if (a!=null) { 
					a.InitStatus(EObjectStatus.Inserted, true);
					a.PostInitialize();
					// AddMemberToCollection also adds the guid-access entry for the object
					AddMemberToCollection(a);
					f = a;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return f;
		}

		#endregion

}


}
