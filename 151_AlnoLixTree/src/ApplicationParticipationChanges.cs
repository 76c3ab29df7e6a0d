/*
 * Holds ApplicationParticipationChange objects in a dictionary keyed by their Guid and exposes
 * typed lookup, ordered access, enumeration and creation. Reads pass through CheckTimeStamp and
 * OnAccess before touching the members. Rows become members through CreateMember, which asks the
 * root factory for the object and applies the row's StampStatus. Add creates an inserted member
 * tied to the parent's ID. RummageTrashcan gives a separate read-only view of deleted members,
 * loading them when none are held yet.
 */
#region []
using System;
using System.Data;
using System.Collections;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
#endregion

namespace AlnoLix.Tree {
	using ServerAPI = AlnoLix.ServerAPI;

	#region ApplicationParticipationChanges
	/// <summary>
	/// کسب اجازه برای ورود به برنامه های دار تغییرات
	/// </summary>
	#region ApplicationParticipationChanges
	public class ApplicationParticipationChanges : DataCollectionBase
	{
		protected internal ApplicationParticipationChanges(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{}
		
		public ApplicationParticipationChange this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object member = m_diction[key];
				// A missing key yields null unless the root has IndexerThrowsException set.
				if(member == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ApplicationParticipationChange)member;
			}
		}

		public ApplicationParticipationChange this[int Index]
		{
			get
			{
				int i = -1;
				ApplicationParticipationChange iValue = null;
				// Without an order list, the position is found by walking the enumerator and
				// counting; an index past the end falls through to null.
				if(m_orderlist == null)
				{
					ApplicationParticipationChangesEnumerator eumerator = GetEnumerator();
					while(eumerator.MoveNext())
					{
						i++;
						iValue = eumerator.Current;
						if(i == Index)
						{
							return iValue;
						}
					}
				}
				else
				{
					// Members absent from the order list are appended in dictionary order before
					// the lookup. Example: two ordered IDs, three members, Index 2 appends the
					// third member's ID at position 2 and returns it.
					if(Index >= m_orderlist.Count)
					{
						foreach(System.Collections.DictionaryEntry entry in m_diction)
						{
							DataObjectBase temp = (DataObjectBase)entry.Value;
							System.Guid oidTemp = temp.Identification();
							if(!m_orderlist.ContainsValue(oidTemp))
							{
								m_orderlist.Add(m_orderlist.Count, temp.Identification());
							}
						}
					}
					if(Index < m_orderlist.Count)
					{
						System.Guid oid = m_orderlist[Index];
						return this[oid];
					}
				}
				return null;
			}
		}

		public ApplicationParticipationChangesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ApplicationParticipationChangesEnumerator(base.GetEnumerator());
		}

		public class ApplicationParticipationChangesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ApplicationParticipationChangesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationParticipationChange Current
			{
				get
				{
					object member = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items, so the member is the
					// entry's Value.
					return (ApplicationParticipationChange)(((System.Collections.DictionaryEntry)member).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		public ApplicationParticipationChanges RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
		
			// The view is read-only and flagged as trash, and it shares this collection's root and
			// where clause so a refresh loads the matching deleted rows.
			ApplicationParticipationChanges tempCollection = new ApplicationParticipationChanges(null, true);
			tempCollection.m_isTrash = true;
			tempCollection.Root(this.Root());
			tempCollection.m_WhereClause = m_WhereClause;
		
			foreach (object current in m_trashcan)
			{
				ApplicationParticipationChange objectGroup = (ApplicationParticipationChange)((System.Collections.DictionaryEntry)current).Value;
				if(objectGroup != null)
				{
					tempCollection.m_diction.Add(objectGroup.Identification(), objectGroup);
				}
			}
		
			// If nothing was cached, Refresh(true) loads the trash and each loaded member is
			// stored back into m_trashcan; failures are logged and the method returns null.
			if (tempCollection.Count == 0)
			{
				try
				{
					tempCollection.Refresh(true);
					foreach (DataObjectBase colled in tempCollection)
					{
						m_trashcan[colled.Identification()] = colled;
					}
				}
				catch (Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			if (tempCollection.Count == 0)
				return null;
			else
				return tempCollection;
		}
		public override string ObjectType()
		{ return "ApplicationParticipationChange";}
		internal override string IdentificationColumn() { return "ID"; }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true; }
		internal override bool CheckoutEnabled() { return true; }

		internal ApplicationParticipation Parent
		{
			get
			{
				return (ApplicationParticipation)m_Parent;
			}
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column must hold Guid text, otherwise the Guid constructor throws.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			ApplicationParticipationChange colledApplicationParticipationChange = Root().Factory.CreateApplicationParticipationChange(id, this, IsReadOnly);
			// The row is applied only to an object that is not yet valid and not checked out, so
			// checked-out local edits are kept.
			if (colledApplicationParticipationChange != null && !colledApplicationParticipationChange.IsValid && !colledApplicationParticipationChange.IsCheckedout)
				colledApplicationParticipationChange.Refresh(dr);

			// Any failure here, such as a missing StampStatus column, is swallowed and also skips
			// PostInitialize.
			try
			{
				EObjectStatus dcss = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				colledApplicationParticipationChange.InitStatus(dcss, false);
				colledApplicationParticipationChange.PostInitialize();
			}
			catch (Exception) { }
			return colledApplicationParticipationChange;
		}
		public ApplicationParticipationChange Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// A read-only collection throws; otherwise the new member is marked Inserted and linked to
		/// the parent's ID before PostInitialize and before it joins the collection.
		/// </summary>
		public ApplicationParticipationChange Add(System.Guid id)
		{
			OnAccess();
			ApplicationParticipationChange colledApplicationParticipationChange = null;
			if (!IsReadOnly)
			{
				colledApplicationParticipationChange = Root().Factory.CreateApplicationParticipationChange(id, this, IsReadOnly);
				if (colledApplicationParticipationChange != null)
				{
					colledApplicationParticipationChange.InitStatus(EObjectStatus.Inserted, true);
					colledApplicationParticipationChange.IDParticipation = m_Parent.Identification();
					colledApplicationParticipationChange.PostInitialize();
					AddMemberToCollection(colledApplicationParticipationChange);
				}
			}
			else
			throw new CollectionIsReadOnlyException(ObjectType());
			return colledApplicationParticipationChange;
		}
	}
	#endregion
	#endregion
}
