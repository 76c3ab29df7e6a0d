/*
 * Holds a Guid-keyed collection of VisualFrameworkTreeNodeAction objects on top of
 * DataCollectionBase, offering lookup by key or by position, typed enumeration, creation of new
 * members and retrieval of trashed ones. Key lookup, enumeration and trash retrieval first call
 * CheckTimeStamp and OnAccess. Positional lookup either counts through the enumerator or maps
 * through m_orderlist, which it extends on demand. New members come from the root's factory, are
 * marked Inserted and linked to a parent tree node when there is one. Loaded rows become members
 * through CreateMember, which also applies the row's stamp status.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.Tree
{
	public class VisualFrameworkTreeNodeActions
		: DataCollectionBase
	{
		protected internal VisualFrameworkTreeNodeActions(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

#region "Public Members"
		/// <summary>
		/// Returns null for an unknown key, unless the root's IndexerThrowsException is set, in
		/// which case it throws.
		/// </summary>
		public VisualFrameworkTreeNodeAction this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object item = m_diction[key];
				if (item == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (VisualFrameworkTreeNodeAction)item;
			}
		}


		/// <summary>
		/// Without an order list, position follows the enumerator's order over the dictionary. With
		/// one, Index is mapped to a Guid and resolved through the key indexer. An out-of-range
		/// Index returns null.
		/// </summary>
		public VisualFrameworkTreeNodeAction this[int Index] {
			get {
				int i = -1;
				VisualFrameworkTreeNodeAction ao = null;
				if (m_orderlist == null) {
					foreach (VisualFrameworkTreeNodeAction nao in this) {
						i++;
						ao = nao;
						if (i == Index) {
							return ao;
						}
					}
				} else {
					// When Index lies beyond the list, each dictionary member not yet listed is
					// appended at the next position. For example, with two listed Guids and three
					// members, the third member is given position 2.
					if (Index >= m_orderlist.Count) {
						foreach (DictionaryEntry de in m_diction) {
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid gd = dob.Identification();
							if (m_orderlist.ContainsValue(gd) == false) {
								m_orderlist.Add(m_orderlist.Count, dob.Identification());
							}
						}
					}
					if (Index < m_orderlist.Count) {
						Guid gd = m_orderlist[Index];
						return this[gd];
					}
				}
				return null;
			}
		}
		

		public VisualFrameworkTreeNodeActionsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new VisualFrameworkTreeNodeActionsEnumerator( base.GetEnumerator());
		}

		/// <summary>
		/// Returns a read-only trash collection that shares this collection's root and where
		/// clause, or null when no trashed members are found.
		/// </summary>
		public VisualFrameworkTreeNodeActions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			VisualFrameworkTreeNodeActions ret = new VisualFrameworkTreeNodeActions(null, true);
			ret.m_isTrash = true;
			ret.Root(Root());
			ret.m_WhereClause = m_WhereClause;
			foreach (DictionaryEntry e in m_trashcan) {
				VisualFrameworkTreeNodeAction dob = (VisualFrameworkTreeNodeAction)e.Value;
				if (dob != null)
					ret.m_diction.Add(dob.Identification(), dob);
			}
			// When the trashcan cache is empty, trashed rows are reloaded with Refresh(true) and
			// stored back into m_trashcan. A load error is logged and leads to a null result.
			if (ret.Count == 0) {
				try {
					ret.Refresh(true);
					foreach (DataObjectBase dob in ret) {
						m_trashcan[dob.Identification()] = dob;
					}
				} catch (Exception ex) {
					LOG.WriteError(ex);
				}
			}
			if (ret.Count == 0) {
				return null;
			} else {
				return ret;
			}
		}

		public override String ObjectType()
		{
			return @"VisualFrameworkTreeNodeAction";
		}

		internal override String IdentificationColumn()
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
				// The object is refreshed from the row only when it is neither valid nor checked
				// out, so a checked-out object keeps its local state.
				Guid gd = new Guid(dr[IdentificationColumn()].ToString());
				VisualFrameworkTreeNodeAction ao = Root().Factory.CreateVisualFrameworkTreeNodeAction(gd, this, IsReadOnly);
				if (ao != null) {
					if (!ao.IsValid && !ao.IsCheckedout) {
						ao.Refresh(dr);
					}
				}
				// Any exception here, such as a missing or unconvertible StampStatus column, is
				// swallowed, and the member is returned without this initialisation.
				try {
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					ao.InitStatus(status, false);
					ao.PostInitialize();
				} catch (Exception) {
				}
				return ao;
		}

		public VisualFrameworkTreeNodeAction Add() {
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection, and returns null if the
		/// factory yields no object.
		/// </summary>
		public VisualFrameworkTreeNodeAction Add(Guid id)
		{
			OnAccess();
			VisualFrameworkTreeNodeAction ret = null;
			if (!IsReadOnly) {
				VisualFrameworkTreeNodeAction ao = Root().Factory.CreateVisualFrameworkTreeNodeAction(id, this,IsReadOnly);
				if (ao != null)
				{
					ao.InitStatus(EObjectStatus.Inserted, true);
					// The tree-node link is set only when this collection's parent is a
					// VisualFrameworkTreeNode.
					if (m_Parent is VisualFrameworkTreeNode)
						ao.VisualFrameworkTreeNode = (VisualFrameworkTreeNode)m_Parent;
                    ao.PostInitialize();
					AddMemberToCollection(ao);
					ret = ao;
				}
			} else {
				throw new CollectionIsReadOnlyException(ObjectType());
			} 
			return ret;
		}
#endregion

#region "Private and Protected member"

		/// <summary>
		/// Adapts the base enumerator, whose items are DictionaryEntry pairs, by unwrapping each
		/// Value to the typed action, which lets foreach yield typed members.
		/// </summary>
		public class VisualFrameworkTreeNodeActionsEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			public VisualFrameworkTreeNodeActionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext() ;
			}
			
			public VisualFrameworkTreeNodeAction Current
			{
				get{
					object o = baseEnumerator.Current;
					return (VisualFrameworkTreeNodeAction)((System.Collections.DictionaryEntry)o).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}

#endregion
	}

}
