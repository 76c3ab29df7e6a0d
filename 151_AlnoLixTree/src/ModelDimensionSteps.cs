/*
 * Holds the steps of one model dimension as a typed collection over DataCollectionBase, keyed by
 * Guid in m_diction and optionally ordered by m_orderlist. Reads call CheckTimeStamp and OnAccess
 * before touching the map. Rows become members through CreateMember, and Add creates new inserted
 * steps linked to the parent dimension by its id. RummageTrashcan gives a separate read-only view
 * of discarded steps and loads them when the cached trashcan is empty.
 */
using System;
using System.Collections;
using System.Data;


using AlnoLix.Tools;
 
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{ 
	public class ModelDimensionSteps : DataCollectionBase
	{
		protected internal ModelDimensionSteps(DataObjectBase Parent, bool ReadOnly) 
				: base(Parent, ReadOnly)
		{
		}

		#region "Properties"
		/// <summary>
		/// Returns null for an unknown key unless the root's IndexerThrowsException makes it throw.
		/// </summary>
		public ModelDimensionStep this[System.Guid key]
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
				return (ModelDimensionStep) member;

			}
		}

				
        public ModelDimensionStep this[int Index]
		{
			get 
			{
                int i = -1;
                ModelDimensionStep m = null;

                // With no order list, position follows enumeration order, and an index that is
                // negative or too large falls through to null.
                if (m_orderlist == null)
                {
                    ModelDimensionStepsEnumerator it1 = GetEnumerator();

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
                    // Asking past the end first appends the ids of unordered members under
                    // consecutive keys. For example, 2 ordered ids plus 1 new member lets index 2
                    // resolve to the new member.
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
                        return this[t3];
                    }
                }

                return null;
			}
		}
		#endregion

		public ModelDimensionStepsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelDimensionStepsEnumerator(base.GetEnumerator());
		}

		public ModelDimensionSteps RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent but shares this root and where clause.
			ModelDimensionSteps members  = new ModelDimensionSteps(null, true);
			members.m_isTrash = true;
			members.Root(Root());

		    members.m_WhereClause = this.m_WhereClause;

		    foreach (DictionaryEntry p in m_trashcan)
		    {
		        ModelDimensionStep member = (ModelDimensionStep) p.Value;

		        if (member != null)
		            members.m_diction.Add(member.Identification(), member);
		    }

		    if (members.Count == 0)
		    {
		        try
		        {
		            // This is reached only when m_trashcan held nothing. Loaded steps are cached
		            // back into m_trashcan, and a failure is only logged.
		            members.Refresh(true);
		            foreach (DataObjectBase d in members)
		            {
		                m_trashcan[d.Identification()] = d;
		            }
		        }
		        catch (Exception e)
		        {
		            AlnoLix.Tools.Log.LOG.WriteError(e);
		        }
		    }

		    // No discarded steps gives null rather than an empty collection.
		    if (members.Count == 0)
		    {
		        return null;
		    }
		    return members;
		}



		public override string ObjectType()
		{
			return "ModelDimensionStep";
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
		internal ModelDimension Parent
		{
			get
			{
				// The cast throws InvalidCastException if the collection's parent is not a
				// ModelDimension.
				return (ModelDimension) m_Parent;
			}
		}
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
            ModelDimensionStep member = Root().Factory.CreateModelDimensionStep (id, this, IsReadOnly);
			if (member != null) 
			{
				// Row data is applied only to members that are neither valid nor checked out, so
				// the state of a checked-out member is not replaced.
				if ((!member.IsValid) && (!member.IsCheckedout))
				{
					member.Refresh(dr);
				}
			}


			// Errors are swallowed, so a missing or non-numeric StampStatus leaves the member
			// without InitStatus and PostInitialize.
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
		public ModelDimensionStep Add()
		{
			return Add(Guid.NewGuid());
		}
		public ModelDimensionStep Add(Guid id)
		{
			OnAccess();
			ModelDimensionStep member = null;
			if (!this.IsReadOnly) 
			{
                ModelDimensionStep tmp = Root().Factory.CreateModelDimensionStep(id, this, IsReadOnly);
				if (tmp != null) 
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
                    // Copies the parent's id as the step's dimension key before PostInitialize and
                    // before the step joins the collection.
                    tmp.IDModelDimension =  m_Parent.Identification();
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
		public class ModelDimensionStepsEnumerator
		{
			private IEnumerator baseEnumerator;
			
			public ModelDimensionStepsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			
			public bool MoveNext() 
			{ 
				return baseEnumerator.MoveNext();
			}
			
			public ModelDimensionStep Current 
			{ 
				get 
				{
					object  o = baseEnumerator.Current;
					// Base items are DictionaryEntry pairs, and Value carries the step.
					return (ModelDimensionStep) ((DictionaryEntry) o).Value;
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
