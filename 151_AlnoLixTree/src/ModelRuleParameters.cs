/*
 * Holds the ModelRuleParameter objects of one parent in a keyed collection, which can be read by
 * Guid, by position or through a typed enumerator. CreateMember turns rows from the data store
 * into members through the root's factory. Add builds new members marked as inserted and attaches
 * them to a ModelRule parent when there is one. RummageTrashcan returns removed members as a
 * separate read-only collection and falls back to a store load when none are held in memory.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	public class ModelRuleParameters : DataCollectionBase 
	{
		protected internal ModelRuleParameters(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) 
		{
		}
		
		public ModelRuleParameter this[Guid key] 
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();
				// Looking up an absent Guid gives null, unless the root's IndexerThrowsException
				// is on, in which case it throws.
				object val = m_diction[key];
				if(val == null && this.Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}

				return (ModelRuleParameter)val;
			}
		}

		/// <summary>
		/// Without an order list, the Index-th enumerated member is returned, or null when Index is
		/// negative or out of range. With an order list, a request past its end first appends every
		/// unlisted member at the next position. For example, with positions 0 and 1 filled and
		/// four members held, Index 3 lists the other two as 2 and 3 and returns the one at 3.
		/// </summary>
		public ModelRuleParameter this[int Index]
		{
			get 
			{
				int count = -1;
				ModelRuleParameter retObj = null;
				if(m_orderlist == null)
				{
					ModelRuleParametersEnumerator myEnumerator = this.GetEnumerator();
					while(myEnumerator.MoveNext()) 
					{
						count ++;
						retObj = myEnumerator.Current;
						if(count == Index)
						{
							return retObj;
						}
					}
				}
				else
				{
					if(Index >= m_orderlist.Count)
					{
						foreach(DictionaryEntry dict in m_diction)
						{
							DataObjectBase dataObject = (DataObjectBase)dict.Value;
							Guid dataGuid = dataObject.Identification();
							if(!m_orderlist.ContainsValue(dataGuid))
							{
								m_orderlist.Add(m_orderlist.Count,dataObject.Identification());
							}
						}
					}
					if(Index < m_orderlist.Count)
					{
						Guid dGuid = m_orderlist[Index];
						return (this[dGuid]);
					}
				}
				return null;
			}
		}
		
		public ModelRuleParametersEnumerator GetEnumerator() 
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelRuleParametersEnumerator(base.GetEnumerator());
		}

		public ModelRuleParameters RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection is parentless, read-only and flagged as trash, but it shares
			// the root and where clause of this collection.
			ModelRuleParameters Collection = new ModelRuleParameters(null, true);
			Collection.m_isTrash = true;
			Collection.Root(this.Root());
			Collection.m_WhereClause = m_WhereClause;
			foreach(DictionaryEntry dict in m_trashcan)
			{
				ModelRuleParameter obj = (ModelRuleParameter)dict.Value;
				if(obj != null)
					Collection.m_diction.Add(obj.Identification(), obj);
			}
			// Falls back to a store load only when the in-memory trashcan held nothing. Loaded
			// members are put into m_trashcan, and any failure is logged and swallowed.
			if(Collection.Count == 0)
			{
				try
				{
					Collection.Refresh(true);
					foreach(DataObjectBase dataObject in Collection)
					{
						m_trashcan[dataObject.Identification()] = dataObject;
					}
				}
				catch (Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			// Callers get null rather than an empty collection.
			if(Collection.Count == 0)
				return null;
			return Collection;
		}

		public override String ObjectType() 
		{
			return "ModelRuleParameter";
		}

		internal override String IdentificationColumn() 
		{
			return "ID";
		}

		internal override Boolean IsSsoMember() 
		{
			return false;
		}

		internal override Boolean MultipleParentType() 
		{
			return true;
		}
		
		internal override Boolean CheckoutEnabled() 
		{
			return true;
		}
		protected internal override DataObjectBase CreateMember(DataRow dr) 
		{
			Guid dataObjectID = new Guid(dr[IdentificationColumn()].ToString());
			ModelRuleParameter dataObject = this.Root().Factory.CreateModelRuleParameter(dataObjectID, this, IsReadOnly);
			// Only an object that is neither valid nor checked out is filled from the row.
			if(dataObject != null && !dataObject.IsValid && !dataObject.IsCheckedout)
			{
				dataObject.Refresh(dr);
			}
			// If StampStatus is missing or cannot be converted, the empty catch silently skips the
			// status and post-initialisation steps.
			try{
				AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				dataObject.InitStatus(status, false);
				dataObject.PostInitialize();
			}catch{}
			return dataObject;
		}

		public ModelRuleParameter Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// A read-only collection throws, and a null from the factory gives a null return without
		/// adding anything. InitStatus and the parent link come before PostInitialize, which comes
		/// before the member joins the collection.
		/// </summary>
		public ModelRuleParameter Add(Guid id)
		{
			OnAccess();
			ModelRuleParameter Item = null;
			if(!IsReadOnly)
			{
				ModelRuleParameter obj = this.Root().Factory.CreateModelRuleParameter(id, this, IsReadOnly);
				if(obj != null)
				{
					obj.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					if(m_Parent is ModelRule) 
					{
						obj.ModelRule = (ModelRule)m_Parent;
					}	

					obj.PostInitialize();
					AddMemberToCollection(obj);
					Item = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return Item;
		}

		/// <summary>
		/// Unwraps each DictionaryEntry from the base enumerator and returns its value as a
		/// ModelRuleParameter.
		/// </summary>
		public class ModelRuleParametersEnumerator 
		{
			IEnumerator baseEnumerator;

			public ModelRuleParametersEnumerator(IEnumerator baseEnum) 
			{
				baseEnumerator = baseEnum;
			}

			public Boolean MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public ModelRuleParameter Current 
			{
				get 
				{
					object obj = baseEnumerator.Current;
					return (ModelRuleParameter)((DictionaryEntry)obj).Value;
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
