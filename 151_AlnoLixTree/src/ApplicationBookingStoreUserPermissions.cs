using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{

	/// <summary>This class is a strongly typed collection of <see cref="ApplicationBookingStoreUserPermission" /> data objects. Objects can be iterated and indexed using the collections enumerator class.</summary>
	/// <include file="Classes.xml" path="ApplicationBookingStoreUserPermissions/ApplicationBookingStoreUserPermissions" />
	public class ApplicationBookingStoreUserPermissions : DataCollectionBase
	{
		protected internal ApplicationBookingStoreUserPermissions(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>This indexer returns the data object with the supplied key, if it is part of the collection.</summary>
		public ApplicationBookingStoreUserPermission this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// A key with no item yields null, unless the root is configured to throw for
				// missing indexer entries.
				object item = m_diction[key];
				if (item == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ApplicationBookingStoreUserPermission)item;
			}
		}

		/// <summary>This indexer returns the data object at the supplied position of the collection.</summary>
		public ApplicationBookingStoreUserPermission this[int Index]
		{
			get
			{
				if (m_orderlist == null)
				{
					int position = -1;
					ApplicationBookingStoreUserPermissionsEnumerator it = GetEnumerator();
					while (it.MoveNext())
					{
						position++;
						ApplicationBookingStoreUserPermission item = it.Current;
						if (position == Index)
							return item;
					}
				}
				else
				{
					// Before indexing past the order list, ids of items not yet listed are
					// appended, in dictionary order, at the next free positions.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry de in m_diction)
						{
							DataObjectBase item = (DataObjectBase)de.Value;
							if (!m_orderlist.ContainsValue(item.Identification()))
								m_orderlist.Add(m_orderlist.Count, item.Identification());
						}
					}
					if (Index < m_orderlist.Count)
						return this[m_orderlist[Index]];
				}
				// A negative index, or one still beyond the item count, yields null.
				return null;
			}
		}

		/// <summary>This method returns an enumerator, that can be used to iterate through the <see cref="ApplicationBookingStoreUserPermission" /> data objects, which are part of this collection.</summary>
		/// <include file="Classes.xml" path="ApplicationBookingStoreUserPermissions/GetEnumerator" />
		public ApplicationBookingStoreUserPermissionsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ApplicationBookingStoreUserPermissionsEnumerator(base.GetEnumerator());
		}

		/// <summary>This method retrieves all <see cref="ApplicationBookingStoreUserPermission" /> data objects, which are part of this collection but have been deleted through the trash can property.</summary>
		/// <include file="Classes.xml" path="ApplicationBookingStoreUserPermissions/RummageTrashcan" />
		public ApplicationBookingStoreUserPermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view is a read-only, parentless collection that shares this root and where
			// clause.
			ApplicationBookingStoreUserPermissions node = new ApplicationBookingStoreUserPermissions(null, true);
			node.m_isTrash = true;
			node.Root(Root());
			node.m_WhereClause = m_WhereClause;
			foreach (DictionaryEntry de in m_trashcan)
			{
				ApplicationBookingStoreUserPermission itemi = (ApplicationBookingStoreUserPermission)de.Value;
				if (itemi != null)
					node.m_diction.Add(itemi.Identification(), itemi);
			}
			// The data layer is consulted only when the trash can is empty, and its results are
			// cached in m_trashcan for later calls.
			if (node.Count == 0)
			{
				try
				{
					node.Refresh(true);
					foreach (DataObjectBase itemi in node)
						m_trashcan[itemi.Identification()] = itemi;
				}
				catch (Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}
			// No trashed items gives null rather than an empty collection.
			if (node.Count == 0) return null;
			return node;
		}

		public override string ObjectType()
		{
			// The reported type string differs from the class name, and exceptions from this
			// collection use it.
			return "ProjectOrModelUserPermission";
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
			// Unlike booking types, these permissions support checkout.
			return true;
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingStoreUserPermission item = Root().Factory.CreateApplicationBookingStoreUserPermission(id, this, IsReadOnly);
			// Row values are applied only to an item that is not yet valid and not checked out.
			if (item != null && !item.IsValid && !item.IsCheckedout)
			{
				item.Refresh(dr);
			}
			try
			{
				// The row's integer StampStatus column is cast directly to EObjectStatus.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				item.InitStatus(status, false);
				item.PostInitialize();
			}
			catch (Exception)
			{
			}
			return item;
		}

		/// <summary>This method adds a new <see cref="ApplicationBookingStoreUserPermission" /> data object with a new ID to the collection.</summary>
		public ApplicationBookingStoreUserPermission Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>This method adds a new <see cref="ApplicationBookingStoreUserPermission" /> data object with the supplied ID to the collection.</summary>
		public ApplicationBookingStoreUserPermission Add(Guid id)
		{
			// Add() reaches this with a fresh guid. A read-only collection throws instead of
			// creating an item.
			OnAccess();
			ApplicationBookingStoreUserPermission ret = null;
			if (!IsReadOnly)
			{
				ApplicationBookingStoreUserPermission item = Root().Factory.CreateApplicationBookingStoreUserPermission(id, this, IsReadOnly);
				if (item != null)
				{
					item.InitStatus(EObjectStatus.Inserted, true);
					// The store is linked only when this collection hangs under an
					// ApplicationBookingStore, and the link is made before PostInitialize and
					// before the item joins the collection.
					if (m_Parent is ApplicationBookingStore)
					{
						item.ApplicationBookingStore = (ApplicationBookingStore)m_Parent;
					}
					item.PostInitialize();
					AddMemberToCollection(item);
					ret = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return ret;
		}

		/// <summary>Strongly typed enumerator for the <see cref="ApplicationBookingStoreUserPermission" /> data objects of the collection.</summary>
		public class ApplicationBookingStoreUserPermissionsEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationBookingStoreUserPermissionsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationBookingStoreUserPermission Current
			{
				get
				{
					return (ApplicationBookingStoreUserPermission)((DictionaryEntry)baseEnumerator.Current).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
