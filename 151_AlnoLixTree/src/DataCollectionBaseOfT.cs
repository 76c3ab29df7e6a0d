/*
 * Lets a collection class expose a typed CreateMember(DataRow) returning T while the untyped
 * DataCollectionBase still calls its own CreateMember. TypedDataCollectionBase seals the base
 * override and forwards to CreateTypedMember. DataCollectionBase<T> hides CreateMember with a new
 * abstract typed one and seals CreateTypedMember so that it forwards there, so a base call ends in
 * the subclass's typed method. DataCollectionBase<T> also adds typed indexers, Replace, an
 * enumerator, and typed views over the base's member and trash dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Turns this version's CreateMember into the typed one of DataCollectionBase&lt;T&gt;.
	/// </summary>
	public abstract class TypedDataCollectionBase<T> : DataCollectionBase where T : DataObjectBase
	{
		protected TypedDataCollectionBase(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		protected internal sealed override DataObjectBase CreateMember(DataRow dr)
		{
			return CreateTypedMember(dr);
		}

		internal abstract T CreateTypedMember(DataRow dr);
	}

	/// <summary>
	/// The typed collection base of the collections whose only copies stand in 108_AlnoLix (Aleas, Models, ...), over
	/// this version's DataCollectionBase, so that their members and the factories see them as any other collection.
	/// </summary>
	public abstract class DataCollectionBase<T> : TypedDataCollectionBase<T>, IEnumerable<T> where T : DataObjectBase
	{
		protected DataCollectionBase(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		protected internal new abstract T CreateMember(DataRow dr);

		internal sealed override T CreateTypedMember(DataRow dr)
		{
			return CreateMember(dr);
		}

		protected TypedDictionary InnerDictionary
		{
			// Each get wraps the same m_diction anew, so writes through the view change the
			// collection itself.
			get { return new TypedDictionary(m_diction); }
		}

		protected TypedDictionary TrashCan
		{
			get { return new TypedDictionary(m_trashcan); }
		}

		protected bool IsTrash
		{
			get { return m_isTrash; }
			set { m_isTrash = value; }
		}

		protected virtual DataObjectBase ParentObject
		{
			get { return m_Parent; }
		}

		public Root Metadata
		{
			get { return Root(); }
		}

		public T this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				T member = (T)m_diction[key];
				// A missing member gives null, or throws when Root().IndexerThrowsException is
				// set.
				if (member == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return member;
			}
		}

		public T this[int Index]
		{
			get
			{
				// Walks the enumeration, so the cost grows with the index. Index 2 gives the third
				// member, and a negative or too large index gives null.
				int counter = -1;
				foreach (T member in this)
				{
					counter++;
					if (counter == Index)
						return member;
				}
				return null;
			}
		}

		public bool Replace(T original, T clone)
		{
			// Fails on a read-only collection, on a null argument, and when original's id is not a
			// key. The clone is stored under its own id, which may differ from the removed one.
			if (IsReadOnly || original == null || clone == null || !m_diction.Contains(original.Identification()))
				return false;
			m_diction.Remove(original.Identification());
			m_diction.Add(clone.Identification(), clone);
			return true;
		}

		public new IEnumerator<T> GetEnumerator()
		{
			// Because this is an iterator, the body, including the time stamp check and OnAccess,
			// first runs on the first MoveNext, not when GetEnumerator is called.
			CheckTimeStamp();
			OnAccess();
			foreach (DictionaryEntry entry in m_diction)
				yield return (T)entry.Value;
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>The typed view of the members (or of the trash can) by their ids.</summary>
		protected sealed class TypedDictionary : IEnumerable<KeyValuePair<Guid, T>>
		{
			private readonly IDictionary m_Items;

			internal TypedDictionary(IDictionary items)
			{
				m_Items = items;
			}

			public int Count
			{
				get { return m_Items.Count; }
			}

			public T this[Guid key]
			{
				get { return (T)m_Items[key]; }
				set { m_Items[key] = value; }
			}

			public void Add(Guid key, T value)
			{
				m_Items.Add(key, value);
			}

			public bool TryGetValue(Guid key, out T value)
			{
				// The value is read before the key check; only the return value tells whether the
				// key is present.
				value = (T)m_Items[key];
				return m_Items.Contains(key);
			}

			public IEnumerator<KeyValuePair<Guid, T>> GetEnumerator()
			{
				foreach (DictionaryEntry entry in m_Items)
					yield return new KeyValuePair<Guid, T>((Guid)entry.Key, (T)entry.Value);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	}
}
