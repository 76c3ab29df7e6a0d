/*
 * Holds the history records of one parent object, keyed by stamp version, and fills itself from
 * the root's data layer. Init must run before any lookup: it stores the root and parent, and if
 * the collection is empty GetMembers selects history IDs by the parent's object type and
 * upper-cased identification. Each row is turned into a record by the root's factory, stamped from
 * the row and added. Lookups by position, time stamp or version all walk the entries through the
 * typed enumerator, so each costs time linear in the count.
 */
using System;
using AlnoLix.Tools;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	
	public class ApplicationPlanningRolePermissionHistories : DictionaryBase
	{
		System.Collections.IDictionary m_diction;
		Root m_Root;
		DataObjectBase m_Parent;
		
        internal ApplicationPlanningRolePermissionHistories()
        {
            // Aliases this so calls go through the IDictionary interface of DictionaryBase, which
            // forwards to its inner Hashtable.
            m_diction = this;
        }
    
        public bool Contains(long key)
		{
			 return m_diction.Contains(key);
		}

        public void Clear()
		{
		}

        /// <summary>
        /// This method is used to initialize the attributes of the Collection 
        /// </summary>
        /// <param name="root"> </param>
        /// <param name="Parent"> </param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set by an earlier Init, but GetMembers dereferences
			// m_Parent, so the first Init needs a non-null parent.
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
       }
	
        /// <summary>
        /// This method initializes the collection if it is not already initialized
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Only an empty collection loads, so a second Init on a filled collection returns
            // false and keeps the existing members.
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method gets all the associated members 
        /// </summary>
		private void GetMembers()
		{
		AlnoLix.Tree.ApplicationPlanningRolePermissionHistory the;
			try
			{
				DataTable itemTable = 
				 m_Root.Data.SelectHistoryIDs( 
					m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
	
				foreach (DataRow row in itemTable.Rows)
				{
					// CreateMember returns null when the factory yields nothing, and such rows are
					// skipped.
					the = CreateMember(row);
					if(the != null)
					{
						AddMemberToCollection(the);
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		
        internal void AddMemberToCollection(ApplicationPlanningRolePermissionHistory Obj)
		{
			// The key is StampVersion, and Hashtable.Add throws ArgumentException on a duplicate
			// key, so two rows with the same version stop the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}
	
        /// <summary>
        /// Positions follow hashtable enumeration order, not load order; for example, index 2
        /// returns the third entry enumerated, and a negative or too large index returns null.
        /// </summary>
        public ApplicationPlanningRolePermissionHistory this[int index]
        {
            get 
            {
				int i =-1;
				ApplicationPlanningRolePermissionHistory obj= null;
				ApplicationPlanningRolePermissionHistories.ApplicationPlanningRolePermissionHistoriesEnumerator enu=
					GetEnumerator();
				while (enu.MoveNext())
				{
					i++;
					obj =  enu.Current; 
					if ( i == index)
						return obj;
				}
				return null;
            }
        }
        
         private ApplicationPlanningRolePermissionHistories.ApplicationPlanningRolePermissionHistoriesEnumerator GetEnumerator() 
		{
            return new ApplicationPlanningRolePermissionHistories.ApplicationPlanningRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }
        
		public ApplicationPlanningRolePermissionHistory this[DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index);
			}
		}
		
		private ApplicationPlanningRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationPlanningRolePermissionHistory obj = null; 
			ApplicationPlanningRolePermissionHistories.ApplicationPlanningRolePermissionHistoriesEnumerator enu = this.GetEnumerator();
			while (enu.MoveNext()) 
			{
				obj = enu.Current; 
				if (obj != null)
				{
					// Matches only on exact DateTime equality, down to the tick.
					if (obj.StampTime.Equals(TimeStamp))
						return obj;
				}
			}
			return null;
		}

		public ApplicationPlanningRolePermissionHistory GetHistoryByVersion(int Version)
		{
			ApplicationPlanningRolePermissionHistory obj = null; 
			ApplicationPlanningRolePermissionHistories.ApplicationPlanningRolePermissionHistoriesEnumerator enu = this.GetEnumerator();
			while (enu.MoveNext())
			{
				obj = enu.Current; 
			    if (obj.StampVersion ==  Version)
				    return obj;
			}
			return null;
		}

        
        protected internal ApplicationPlanningRolePermissionHistory CreateMember(System.Data.DataRow dr)
        {
            ApplicationPlanningRolePermissionHistory item = m_Root.Factory.CreateApplicationPlanningRolePermissionHistory(m_Root, m_Parent);
            if (item != null)
            {
                // The new record takes its stamp values, including the version used as its key,
                // from this row.
                item.RefreshStamp(dr);
            }
            return item ;
        }


		//Dictionary enumerator 
		public class ApplicationPlanningRolePermissionHistoriesEnumerator 
		{
			private IEnumerator baseEnumerator;
			public ApplicationPlanningRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum; 
			} 
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext(); 
			} 
			public ApplicationPlanningRolePermissionHistory Current 
			{
				get 
				{ 
					object dictItem = baseEnumerator.Current;
					// Unwraps the DictionaryEntry value, so it is valid only after MoveNext has
					// returned true.
					return (ApplicationPlanningRolePermissionHistory)((System.Collections.DictionaryEntry)dictItem).Value;
				}
			} 
			public void Reset() 
			{ 
				this.baseEnumerator.Reset(); 
			}
		}
		
	}
}
