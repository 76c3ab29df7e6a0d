/*
 * Keyed collection of ModelPreferredRole objects that can be looked up by Guid or by position,
 * that builds members from data rows, and that creates new members. Lookups and enumeration first
 * call CheckTimeStamp and OnAccess. Members live in the base dictionary m_diction, and
 * m_orderlist, when present, maps positions to Guids. RummageTrashcan returns a separate read-only
 * collection of deleted members. It fills that collection from m_trashcan, or, when nothing is
 * cached there, from a refresh that also repopulates m_trashcan.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log; 


namespace AlnoLix.Tree
{
	public class ModelPreferredRoles : DataCollectionBase
	{
		protected internal  ModelPreferredRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		

		/// <summary>
		/// Returns null for an unknown key, unless the root's IndexerThrowsException flag is set,
		/// in which case it throws.
		/// </summary>
		public ModelPreferredRole this[Guid key]
		{
			get
			{
				CheckTimeStamp();	OnAccess();	object val = m_diction[key];
				if (val == null && Root().IndexerThrowsException)
				    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				
				return (ModelPreferredRole)val;
			}
		}
		
		
		public ModelPreferredRole this[int Index]
		{
			get
			{
				int i = -1;
				ModelPreferredRole obj = null;
				
				// Without an order list, the position is the dictionary's enumeration order, and
				// an Index below zero or past the end falls through to return null.
				if (m_orderlist == null)
				{
					ModelPreferredRolesEnumerator enm = GetEnumerator();
					while (enm.MoveNext())
					{
						i++;
						obj = enm.Current;
						if (i == Index)  return obj;
					}
				}
				else
				{
					// new member may be added after import
					if (Index >= m_orderlist.Count)
					{
						// Appends the ids of members not yet in the order list at the next free
						// positions. For example, with three ordered ids and a fourth member in
						// the dictionary, Index 3 appends that member's id at position 3 and then
						// returns it.
						foreach(System.Collections.DictionaryEntry de in m_diction)
						{	
							DataObjectBase mem = (DataObjectBase)de.Value;
							Guid id = mem.Identification(); 
							if (!m_orderlist.ContainsValue(id))  m_orderlist.Add(m_orderlist.Count, mem.Identification());
						}
					}
					if (Index < m_orderlist.Count)
					{
						// Resolves through the Guid indexer, so the same null-or-throw rule
						// applies.
						Guid id = m_orderlist[Index];
						return this[id];
					}
				}
				return null;
			}
		}
		
		
		public ModelPreferredRolesEnumerator GetEnumerator()
		{
			CheckTimeStamp();	OnAccess(); 
			return new ModelPreferredRolesEnumerator(base.GetEnumerator());
		}
		
		public class ModelPreferredRolesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public ModelPreferredRolesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()	{		return baseEnumerator.MoveNext();	    }

			public ModelPreferredRole Current
			{
				get
				{
					object curr = baseEnumerator.Current;
					// The base enumeration yields DictionaryEntry pairs, and the member is the
					// entry's Value.
					return (ModelPreferredRole)((System.Collections.DictionaryEntry)curr).Value; 
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

        
		public ModelPreferredRoles RummageTrashcan()
		{
			CheckTimeStamp();	OnAccess();
			
			// The trash view has no parent, is read-only, and shares this collection's root and
			// where clause.
			ModelPreferredRoles col = new ModelPreferredRoles(null, true);
    		col.m_isTrash = true;
			col.Root(Root());
            col.m_WhereClause = m_WhereClause;
			
			foreach (DictionaryEntry de in m_trashcan)
			{
				ModelPreferredRole mem = (ModelPreferredRole)de.Value;
				if (mem != null)
				{
					col.m_diction.Add(mem.Identification(), mem);
				}
			}
			
			// Nothing was cached, so deleted members are loaded with Refresh(true) and remembered
			// in m_trashcan, which lets the next call skip the reload. A failure here is only
			// logged.
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach (DataObjectBase mem in col)
					{
						m_trashcan[mem.Identification()] = mem;
					}
				}
				catch(Exception e)
				{
				    LOG.WriteError(e);
				}
			}
			
			// Callers get null rather than an empty collection.
			if (col.Count == 0) return null;
			return col;
		}

		public override string ObjectType()
		{
			return "PreferredModelRoleAuthorizationObject";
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
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			ModelPreferredRole obj = Root().Factory.CreateModelPreferredRole(ID, this, IsReadOnly);
			// Row values are applied only to an object that is neither valid yet nor checked out,
			// so an object that is already loaded or being edited keeps its values.
			if (obj != null  &&  !obj.IsValid  &&  !obj.IsCheckedout)
			{
				obj.Refresh(dr);
			}
			try
			{
				// Status comes from the integer StampStatus column. If reading or applying it
				// throws, the exception is ignored and PostInitialize is not reached.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]); 
				obj.InitStatus(status, false);
				obj.PostInitialize();
			}
			catch(Exception)
			{
			}
			return obj;
		}
        
		public ModelPreferredRole Add()
		{
			return Add(Guid.NewGuid());

		}
		/// <summary>
		/// Creates a member with the given id, marks it Inserted and adds it to the collection.
		/// Returns null if the factory returns null.
		/// </summary>
		public ModelPreferredRole Add(Guid id)
		{
			OnAccess();
			ModelPreferredRole newMem = null;
			
			if (!(IsReadOnly))
			{
				ModelPreferredRole new_mem = Root().Factory.CreateModelPreferredRole(id, this, IsReadOnly);
				if (new_mem != null)
				{
					new_mem.InitStatus(EObjectStatus.Inserted, true);

					// Links the new member to the owning model only when this collection's parent
					// is a Model.
					if (m_Parent is Model) new_mem.Model = (Model)m_Parent;

					new_mem.PostInitialize();
					AddMemberToCollection(new_mem);
					newMem = new_mem;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newMem;
		}
	}
}
