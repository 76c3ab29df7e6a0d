/*
 * Exposes the roles held under one parent as a typed collection over DataCollectionBase, with
 * lookup by Guid, by position and by case-insensitive name. Public reads first call CheckTimeStamp
 * and OnAccess and then read the shared m_diction map of Guid to member, and the positional
 * indexer also keeps m_orderlist in step with that map. Rows become members through CreateMember,
 * while Add builds new inserted members through the root factory. RummageTrashcan returns a
 * separate read-only collection of discarded members, taken from m_trashcan or loaded when that is
 * empty.
 */
using System;
using System.Collections;
using System.Data;


using AlnoLix.Tools;
 
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{ 
	public class ApplicationPlanningRoles : DataCollectionBase
	{
		protected internal ApplicationPlanningRoles(DataObjectBase Parent, bool ReadOnly) 
				: base(Parent, ReadOnly)
		{
		}

		#region "Properties"
		/// <summary>
		/// A missing key gives null unless the root sets IndexerThrowsException, in which case it
		/// throws instead.
		/// </summary>
		public ApplicationPlanningRole this[System.Guid key]
		{ 
			get
			{
				CheckTimeStamp();
				OnAccess();
				object member = m_diction[key];
				if (member == null)
				{
					if (Root().IndexerThrowsException)
					{
						throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
					}
				}
				return (ApplicationPlanningRole) member;

			}
		}

				
        /// <summary>
        /// Without an order list, position means enumeration order over m_diction; with one,
        /// position is the key into m_orderlist. An index past the end returns null in both paths.
        /// </summary>
        public ApplicationPlanningRole this[int Index]
		{
			get 
			{
                int i = -1;
                ApplicationPlanningRole m = null;

                if (m_orderlist == null)
                {
                    ApplicationPlanningRolesEnumerator it1 = GetEnumerator();

                    while (it1.MoveNext())
                    {
                        i += 1;
                        m = it1.Current;

                        if (i == Index)
                            return m;
                    }
                }
                else
                {
                    // Members in m_diction that are not yet in the order list are appended under
                    // keys Count, Count+1 and so on. For example, with 3 ordered ids and 5
                    // members, asking for index 4 appends the two missing ids at keys 3 and 4 and
                    // then returns the one at 4.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry t1 in m_diction)
                        {
                            DataObjectBase t = (DataObjectBase)t1.Value;
                            Guid t2 = t.Identification();
                            if (!m_orderlist.ContainsValue(t2))
                            {
                                m_orderlist.Add(m_orderlist.Count, t.Identification());
                            }
                        }
                    }

                    Guid t3;

                    if (Index < m_orderlist.Count)
                    {
                        t3 = m_orderlist[Index];
                        // This goes through the Guid indexer, so an id whose member is gone can
                        // still throw when IndexerThrowsException is set.
                        return this[t3];
                    }
                }

                return null;
			}
		}
		#endregion

		/// <summary>
		/// Wrapping the base enumerator lets callers walk typed roles instead of DictionaryEntry
		/// values.
		/// </summary>
		public ApplicationPlanningRolesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ApplicationPlanningRolesEnumerator(base.GetEnumerator());
		}

		public ApplicationPlanningRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The result has no parent and is read-only; it borrows this root and where clause so
			// that a refresh covers the same scope.
			ApplicationPlanningRoles members  = new ApplicationPlanningRoles(null, true);
			members.m_isTrash = true;
			members.Root(Root());

		    members.m_WhereClause = this.m_WhereClause;

		    foreach (DictionaryEntry p in m_trashcan)
		    {
		        ApplicationPlanningRole member = (ApplicationPlanningRole) p.Value;

		        if (member != null)
		            members.m_diction.Add(member.Identification(), member);
		    }

		    // A refresh is attempted only when the trashcan has nothing cached, and loaded members
		    // are written back into m_trashcan so the next call finds them there.
		    if (members.Count == 0)
		    {
		        try
		        {
		            members.Refresh(true);
		            foreach (DataObjectBase d in members)
		            {
		                m_trashcan[d.Identification()] = d;
		            }
		        }
		        catch (Exception e)
		        {
		            // A failed load is only logged and then treated like an empty result.
		            AlnoLix.Tools.Log.LOG.WriteError(e);
		        }
		    }

		    // Callers get null, not an empty collection, when no discarded member exists.
		    if (members.Count == 0)
		    {
		        return null;
		    }
		    return members;
		}



		//-------------------------------------------
		// Identification
		public ApplicationPlanningRole this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// Unlike the Guid indexer, this lookup scans every member until it finds a match.
				ApplicationPlanningRole member = Name(memberName) ;
				if (member == null)
				{
					if (Root().IndexerThrowsException)
					{
						throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
					}
				}
				return member;
			}
		}

		/// <summary>
		/// This does not throw even when IndexerThrowsException is set, because it calls Name
		/// directly.
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		private ApplicationPlanningRole Name(string membername)
		{
			if (membername == null) return null;

			ApplicationPlanningRole member = null;
			ApplicationPlanningRolesEnumerator it = this.GetEnumerator();
			while (it.MoveNext()) 
			{
				member = it.Current;
				if (member != null)
				{
					if (member.Name != null)
					{
						// Both sides are upper-cased, so "Admin" matches "ADMIN". The first match
						// in enumeration order wins, and members with a null Name are skipped.
						if (member.Name.ToUpper().Equals(membername.ToUpper()))
						{
							return member;
						}
					}
				}
			}
			return null;
		}


		public override string ObjectType()
		{
			return "ProjectOrModelRole";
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
			// The ID column must hold text that parses as a Guid, or the constructor throws before
			// any member is created.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationPlanningRole member = Root().Factory.CreateApplicationPlanningRole (id, this, IsReadOnly);
			if (member != null) 
			{
				// A member that is already valid or checked out keeps its current values instead
				// of being overwritten from the row.
				if ((!member.IsValid) && (!member.IsCheckedout))
				{
					member.Refresh(dr);
				}
			}


			// Any failure here is swallowed. If StampStatus is missing or not numeric, the member
			// is returned without InitStatus or PostInitialize having run.
			try 
            { 
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32 (dr["StampStatus"]); 
                member.InitStatus(status, false);
                member.PostInitialize();
            } 
            catch (Exception) 
            {

            }
  
			return member;
		
		}
		public ApplicationPlanningRole Add()
		{
			return Add(Guid.NewGuid());
		}
		public ApplicationPlanningRole Add(Guid id)
		{
			OnAccess();
			ApplicationPlanningRole member = null;
			// A read-only collection throws CollectionIsReadOnlyException. A null from the factory
			// makes Add return null without changing the collection.
			if (!this.IsReadOnly) 
			{
                ApplicationPlanningRole tmp = Root().Factory.CreateApplicationPlanningRole(id, this, IsReadOnly);
				if (tmp != null) 
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
                    // The back-reference is set only when the parent is an ApplicationPlanning.
                    if (m_Parent is ApplicationPlanning)
                        tmp.ApplicationPlanning = (ApplicationPlanning)m_Parent;
					tmp.PostInitialize();
					AddMemberToCollection(tmp);
					member = tmp;
				}
			} 
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return member;
		}


		//-------------------------------------------
		// Inner class
		public class ApplicationPlanningRolesEnumerator
		{
			private IEnumerator baseEnumerator;
			
			public ApplicationPlanningRolesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			
			public bool MoveNext() 
			{ 
				return baseEnumerator.MoveNext();
			}
			
			public ApplicationPlanningRole Current 
			{ 
				get 
				{
					object  o = baseEnumerator.Current;
					// Each base item is a DictionaryEntry whose Value holds the role.
					return (ApplicationPlanningRole) ((DictionaryEntry) o).Value;
				}
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		//-------------------------------------------
	}
}
