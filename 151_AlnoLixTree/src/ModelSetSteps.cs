using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools.Log;
using AlnoLix.LogAPI;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of AlnoLix.Tree.ModelSetStep objects.
	/// </summary>
	/// <pdmg class="Collection" SupportsTransaction="true" MultipleParentType="true" PersistenceMechanism="RelationalDB" CheckStatusEnabled="false" CheckoutEnabled="true" OptMode="Batch">
	///		<language name="C#" kind="k_ReferenceType" />
	///		<SemanticENUM>True</SemanticENUM>
	/// </pdmg>
	public class ModelSetSteps : DataCollectionBase
	{


		/// <summary>
		/// Contructs a new ModelSetSteps object.
		/// </summary>
		/// <pdmg Adjunct="true" />
		protected internal ModelSetSteps(DataObjectBase Parent, bool ReadOnly):
				base(Parent, ReadOnly)
		{ 
		} // end ModelSetSteps constructor




		/// <summary>
		/// Indexer. Returns ModelSetStep object with specified ID.
		/// </summary>
		/// <exception cref="AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException">
		/// MemberDoesNotExistOrIsNotAccessibleException is thrown when the Collection indexer is invoked
		/// with an ID which is not a member of the Collection and IndexerThrowsException is true.
		/// </exception>
		public ModelSetStep this[System.Guid key]
		{
			// CheckTimeStamp and OnAccess run before the dictionary is read, so the lookup sees
			// whatever state they leave.
			get
			{
				CheckTimeStamp();
				OnAccess();
				Object o = m_diction[key];

				// A missing key gives null unless the root's IndexerThrowsException is set, so
				// callers must handle both outcomes.
				if (null == o  &&  Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}

				return (ModelSetStep)o;

			} // end get

		} // end indexer





		/// <summary>
		/// Indexer. Returns AlnoLix.Tree.ModelSetStep object at specified offset.
		/// </summary>
		/// <pdmg Adjunct="true" />
		public ModelSetStep this[int Index]
		{
			get
			{
				// offset starts at -1 so that the first MoveNext makes it 0, matching Index 0.
				int offset = -1;
				ModelSetStep member;


				// If no one has called for the Key property and ordering has not taken place
				// we should not waste our time sorting the data... :)
				// Just iterate and stop when you come to the correct position
				if (null == m_orderlist)
				{
					// With no order list, position follows the dictionary's enumeration order.
					// Reaching Index n walks n+1 entries, and an Index past the end falls through
					// to null.
					ModelSetStepsEnumerator msse = GetEnumerator();
					while (true == msse.MoveNext())
					{
						++offset;
						member = msse.Current;

						if (offset == Index)
						{
							return member;
						}
					}
				}
				else
				{
					// Here we have to make sure that the collection is ordered
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry de in m_diction)
						{
							DataObjectBase parent = (DataObjectBase)de.Value;
							Guid key = parent.Identification();
							if (false == m_orderlist.ContainsValue(key))
							{
								m_orderlist.Add(m_orderlist.Count, parent.Identification());
							} // end if we don't already have this key
						} // end foreach Parent
					} // end if

					if (Index < m_orderlist.Count)
					{
						// The stored Guid is resolved through the Guid indexer, so the
						// missing-member rule of that indexer applies here too.
						Guid key = m_orderlist[Index];
						return this[key];
					} 
				}


				// Reached when Index is beyond the last member, even after the order list has
				// caught up.
				return null;

			} // end get

		} // end indexer





		/// <summary>
		/// Returns an enumerator that can iterate through the AlnoLix.Tree.ModelSetStep objects.
		/// </summary>
		public ModelSetStepsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelSetStepsEnumerator(base.GetEnumerator());
		} // end GetEnumerator()




		/// <summary>
		/// Rummages in trashcan for old members
		/// </summary>
		/// <pdmg Adjunct="true" />
		public ModelSetSteps RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// This is a detached, read-only collection marked as trash. It shares this
			// collection's root and where-clause, so the refresh below reads the same scope.
			ModelSetSteps rummagedMembers = new ModelSetSteps(null, true);
			rummagedMembers.m_isTrash = true;

			rummagedMembers.Root(Root());
			rummagedMembers.m_WhereClause = m_WhereClause;

			// Members already held in the trashcan are reused, and null entries are skipped.
			foreach (DictionaryEntry de in m_trashcan)
			{
				ModelSetStep mm = (ModelSetStep)de.Value;
				if (null!=mm)
				{
					rummagedMembers.m_diction.Add(mm.Identification(), mm);
				}
			}

			// The store is queried only when the trashcan held nothing. The results are copied
			// back into the trashcan so the next call is served from memory.
			if (0==rummagedMembers.Count)
			{
				try
				{

					rummagedMembers.Refresh(true);

					foreach(DataObjectBase dob in rummagedMembers)
					{
						m_trashcan[dob.Identification()] = dob;
					}
				}
				catch(System.Exception ex)
				{
					// A failed refresh is logged and treated as an empty result.
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}

			// An empty result returns null, never an empty collection.
			if (0==rummagedMembers.Count)
				return null;

			return rummagedMembers;
		} // end RummageTrashcan





		/// <summary>
		/// Returns a string representing the type of the objects in the collection (i.e. ModelSetStep)
		/// </summary>
		public override string ObjectType()
		{
			return AlnoLix.Tree.ModelSetStep.ObjectName();
		} // end ObjectType




		/// <pdmg Adjunct="true" />
		internal override string IdentificationColumn()
		{
			return AlnoLix.Tree.ModelSetStep.Property_ID;
		}





		/// <pdmg Adjunct="true" />
		internal override bool IsSsoMember()
		{
			return ModelSetStep.OBJECTGROUP_SSO;
		}





		/// <pdmg Adjunct="true" />
		internal override bool MultipleParentType()
		{
			return true;
		}





		/// <pdmg Adjunct="true" />
		internal override bool CheckoutEnabled()
		{
			return true;
		}







		/// <summary>
		/// Parent attribute has the following meaning: 
		/// 1 if this collection is a MEMBER collection of a datamodel (i.e. member of a datamodel) for example ModelSet.ModelSetSteps as well as IDMT.Model.Tables  
		/// 2 if this collection refers to references by another collection (i.e. Project.ProjectServers) 
		/// or 3 if this collection references to a member of a specific collection (i.e. Application.ProjectServers.FirstOrDefault().Servers) 
		/// 4 Accessing the parent property could result to NULL if parent does not exist or null if collection is at root (no parent) OR if DO NOT exist 
		///   check function HasExternalReferenceParent to identify which is the case. 
		/// </summary>
		internal ModelSet Parent
		{
			get
			{
				return (ModelSet)m_Parent;
			} // end get
		}





		/// <pdmg Adjunct="true" />
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column is parsed by the Guid constructor, so a malformed value throws here.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ModelSetStep a = Root().Factory.CreateModelSetStep(id, this, IsReadOnly);
			// Only an object that is neither valid nor checked out is filled from the row.
			// Otherwise the factory's object keeps its in-memory state.
			if (null!=a && false==a.IsValid && false==a.IsCheckedout)
			{
				a.Refresh(dr);
			}



			// Status is read from the StampStatus column. If that read or the initialization
			// throws, the exception is dropped and the member is returned as it stands.
			try
			{
				EObjectStatus eStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				a.InitStatus(eStatus, false);
				a.PostInitialize();
			}
			catch (System.Exception)
			{
			}


			return a;
		}






		/// <summary>
		/// Adds a new member to the collection.
		/// </summary>
		public ModelSetStep Add()
		{
			return Add(Guid.NewGuid());
		} // end Add





		/// <summary>
		/// Adds a new member to the collection with specific ID.
		/// </summary>
		public ModelSetStep Add(Guid id)
		{
			OnAccess();

			ModelSetStep member = null;


			// A read-only collection throws instead of returning null. Null is returned only when
			// the factory yields no object.
			if(IsReadOnly == false)
			{
				//Create new Member
				ModelSetStep ms = Root().Factory.CreateModelSetStep(id, this, this.IsReadOnly);
				if (null!=ms)
				{
					// New members start as CheckedoutAndNew and take the parent model set's ID
					// before PostInitialize. Only then are they added to the collection.
					ms.InitStatus(EObjectStatus.Inserted, true);
					ms.IDModelSet = this.m_Parent.Identification();
					ms.PostInitialize();

					AddMemberToCollection(ms);
					member = ms;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return member;


		} // end Add






		#region IEnumerable support


		/// <summary>
		/// Class ModelSetStepsEnumerator. 
		/// This class is part of the IEnumerable support implementation
		/// </summary>
		/// <pdmg class="Enumerator" Enumerates="AlnoLix.Tree.ModelSetStep" Adjunct="true" />
		public class ModelSetStepsEnumerator
		{

			private IEnumerator baseEnumerator;

			/// <pdmg class="EnumeratorConstructor" Enumerates="AlnoLix.Tree.ModelSetStep" Adjunct="true" />
			public ModelSetStepsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <pdmg class="EnumeratorMoveNext" Enumerates="AlnoLix.Tree.ModelSetStep" Adjunct="true" />
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <pdmg class="EnumeratorCurrent" Enumerates="AlnoLix.Tree.ModelSetStep" Adjunct="true" />
			public ModelSetStep Current
			{
				get
				{
					// The base enumerator yields DictionaryEntry pairs, and the member is the
					// entry's value.
					DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
					return (ModelSetStep)de.Value;
				}
			}

			/// <pdmg class="EnumeratorReset" Enumerates="AlnoLix.Tree.ModelSetStep" Adjunct="true" />
			public void Reset()
			{
				baseEnumerator.Reset();
			}

		} // end ModelSetStepsEnumerator


		#endregion

	} // end class

} // end namespace
