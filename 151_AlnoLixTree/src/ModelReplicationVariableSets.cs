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
	/// Collection of AlnoLix.Tree.ModelReplicationVariableSet objects.
	/// </summary>
	/// <pdmg class="Collection" SupportsTransaction="true" MultipleParentType="true" PersistenceMechanism="RelationalDB" CheckStatusEnabled="false" CheckoutEnabled="true" OptMode="Batch">
	///		<language name="C#" kind="k_ReferenceType" />
	///		<SemanticENUM>True</SemanticENUM>
	/// </pdmg>
	public class ModelReplicationVariableSets : DataCollectionBase
	{


		/// <summary>
		/// Contructs a new ModelReplicationVariableSets object.
		/// </summary>
		/// <pdmg Adjunct="true" />
		protected internal ModelReplicationVariableSets(DataObjectBase Parent, bool ReadOnly):
				base(Parent, ReadOnly)
		{ 
		} // end ModelReplicationVariableSets constructor




		/// <summary>
		/// Indexer. Returns ModelReplicationVariableSet object with specified ID.
		/// </summary>
		/// <exception cref="AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException">
		/// MemberDoesNotExistOrIsNotAccessibleException is thrown when the Collection indexer is invoked
		/// with an ID which is not a member of the Collection and IndexerThrowsException is true.
		/// </exception>
		public ModelReplicationVariableSet this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// The lookup follows CheckTimeStamp and OnAccess. A missing key gives null unless
				// IndexerThrowsException is set.
				Object o = m_diction[key];

				if (null == o  &&  Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}

				return (ModelReplicationVariableSet)o;

			} // end get

		} // end indexer





		/// <summary>
		/// Indexer. Returns AlnoLix.Tree.ModelReplicationVariableSet object at specified offset.
		/// </summary>
		/// <pdmg Adjunct="true" />
		public ModelReplicationVariableSet this[int Index]
		{
			get
			{
				int offset = -1;
				ModelReplicationVariableSet member;


				// If no one has called for the Key property and ordering has not taken place
				// we should not waste our time sorting the data... :)
				// Just iterate and stop when you come to the correct position
				if (null == m_orderlist)
				{
					// With no order list, Index counts entries in enumeration order from 0. An
					// Index past the end returns null.
					ModelReplicationVariableSetsEnumerator mrvse = GetEnumerator();
					while (true == mrvse.MoveNext())
					{
						++offset;
						member = mrvse.Current;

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
						Guid key = m_orderlist[Index];
						// Resolved through the Guid indexer, so an absent member gives null or
						// throws according to IndexerThrowsException.
						return this[key];
					} 
				}


				return null;

			} // end get

		} // end indexer





		/// <summary>
		/// Returns an enumerator that can iterate through the AlnoLix.Tree.ModelReplicationVariableSet objects.
		/// </summary>
		public ModelReplicationVariableSetsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelReplicationVariableSetsEnumerator(base.GetEnumerator());
		} // end GetEnumerator()




		/// <summary>
		/// Rummages in trashcan for old members
		/// </summary>
		/// <pdmg Adjunct="true" />
		public ModelReplicationVariableSets RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// This is a read-only trash collection on this root and where-clause. It is filled
			// from the trashcan first and from the store only if the trashcan is empty.
			ModelReplicationVariableSets rummagedMembers = new ModelReplicationVariableSets(null, true);
			rummagedMembers.m_isTrash = true;

			rummagedMembers.Root(Root());
			rummagedMembers.m_WhereClause = m_WhereClause;

			foreach (DictionaryEntry de in m_trashcan)
			{
				ModelReplicationVariableSet mm = (ModelReplicationVariableSet)de.Value;
				if (null!=mm)
				{
					rummagedMembers.m_diction.Add(mm.Identification(), mm);
				}
			}

			if (0==rummagedMembers.Count)
			{
				try
				{

					rummagedMembers.Refresh(true);

					foreach(DataObjectBase dob in rummagedMembers)
					{
						// Refreshed members are cached in the trashcan so later calls skip the
						// store.
						m_trashcan[dob.Identification()] = dob;
					}
				}
				catch(System.Exception ex)
				{
					// Errors are logged and swallowed, and an empty result is returned as null.
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}

			if (0==rummagedMembers.Count)
				return null;

			return rummagedMembers;
		} // end RummageTrashcan





		/// <summary>
		/// Indexer. Returns the AlnoLix.Tree.ModelReplicationVariableSet object containing the member specified by name.
		/// </summary>
		/// <exception cref="AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException">
		/// MemberDoesNotExistOrIsNotAccessibleException is thrown if the Collection indexer is invoked
		/// with a name that is not a member of the Collection and IndexerThrowsException is true.
		/// </exception>
		public ModelReplicationVariableSet this[string memberName] 
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				// Name lookup scans every member, so its cost grows with the collection size.
				ModelReplicationVariableSet o = Name(memberName);

				if(null==o  &&  Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}

				return o;
			} // end get


		} // end indexer





		/// <summary>
		/// Returns true if the specified name is present in the collection.
		/// </summary>
		public bool ContainsName(string name)
		{
			// true only when Name finds a member. A null name gives false.
			return (null != Name(name));
		}






		
		private ModelReplicationVariableSet Name(string membername)
		{
			// A null name never matches anything.
			if (null == membername)
			{
				return null;
			}



			ModelReplicationVariableSet obj = null;
			ModelReplicationVariableSetsEnumerator mrvse = GetEnumerator();
			while (mrvse.MoveNext())
			{
				obj = mrvse.Current;
				// Members with a null name are skipped. Both sides are upper-cased with the
				// current culture, so "abc" matches "ABC". When names repeat, the first match in
				// enumeration order wins.
				if (null!=obj && null!=obj.Name && true == obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			return null;

		} // end Name








		/// <summary>
		/// Returns a string representing the type of the objects in the collection (i.e. ModelReplicationVariableSet)
		/// </summary>
		public override string ObjectType()
		{
			return AlnoLix.Tree.ModelReplicationVariableSet.ObjectName();
		} // end ObjectType




		/// <pdmg Adjunct="true" />
		internal override string IdentificationColumn()
		{
			return AlnoLix.Tree.ModelReplicationVariableSet.Property_ID;
		}





		/// <pdmg Adjunct="true" />
		internal override bool IsSsoMember()
		{
			return ModelReplicationVariableSet.OBJECTGROUP_SSO;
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
		internal Model Parent
		{
			get
			{
				return (Model)m_Parent;
			} // end get
		}





		/// <pdmg Adjunct="true" />
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// A malformed ID value makes the Guid constructor throw before the factory is called.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			ModelReplicationVariableSet a = Root().Factory.CreateModelReplicationVariableSet(id, this, IsReadOnly);
			// Only an object that is neither valid nor checked out is filled from this row.
			if (null!=a && false==a.IsValid && false==a.IsCheckedout)
			{
				a.Refresh(dr);
			}



			// If reading StampStatus or initializing the status throws, the exception is ignored
			// and the member is still returned.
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
		public ModelReplicationVariableSet Add()
		{
			return Add(Guid.NewGuid());
		} // end Add





		/// <summary>
		/// Adds a new member to the collection with specific ID.
		/// </summary>
		public ModelReplicationVariableSet Add(Guid id)
		{
			OnAccess();

			ModelReplicationVariableSet member = null;


			// A read-only collection throws CollectionIsReadOnlyException. A null return means
			// only that the factory produced nothing.
			if(IsReadOnly == false)
			{
				//Create new Member
				ModelReplicationVariableSet mrvs = Root().Factory.CreateModelReplicationVariableSet(id, this, this.IsReadOnly);
				if (null!=mrvs)
				{
					// The new set is marked CheckedoutAndNew and linked to the parent model's ID
					// before PostInitialize and before it joins the collection.
					mrvs.InitStatus(EObjectStatus.Inserted, true);
					mrvs.IDModel = this.m_Parent.Identification();
					mrvs.PostInitialize();

					AddMemberToCollection(mrvs);
					member = mrvs;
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
		/// Class ModelReplicationVariableSetsEnumerator. 
		/// This class is part of the IEnumerable support implementation
		/// </summary>
		/// <pdmg class="Enumerator" Enumerates="AlnoLix.Tree.ModelReplicationVariableSet" Adjunct="true" />
		public class ModelReplicationVariableSetsEnumerator
		{

			private IEnumerator baseEnumerator;

			/// <pdmg class="EnumeratorConstructor" Enumerates="AlnoLix.Tree.ModelReplicationVariableSet" Adjunct="true" />
			public ModelReplicationVariableSetsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <pdmg class="EnumeratorMoveNext" Enumerates="AlnoLix.Tree.ModelReplicationVariableSet" Adjunct="true" />
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <pdmg class="EnumeratorCurrent" Enumerates="AlnoLix.Tree.ModelReplicationVariableSet" Adjunct="true" />
			public ModelReplicationVariableSet Current
			{
				get
				{
					// Entries of the base enumerator are DictionaryEntry pairs, and the value is
					// the member.
					DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
					return (ModelReplicationVariableSet)de.Value;
				}
			}

			/// <pdmg class="EnumeratorReset" Enumerates="AlnoLix.Tree.ModelReplicationVariableSet" Adjunct="true" />
			public void Reset()
			{
				baseEnumerator.Reset();
			}

		} // end ModelReplicationVariableSetsEnumerator


		#endregion

	} // end class

} // end namespace
