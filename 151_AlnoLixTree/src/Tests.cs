#region Using
using System;
using System.Collections;
using AlnoLix.Tools;
#endregion

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds Test members, addressable by Guid key, by position or by name.
	/// </summary>
	public class Tests : AlnoLix.Tree.DataCollectionBase
	{
		protected internal Tests(AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Indexer based on unique keys
		/// </summary>
		/// <param name="key">Unique key in Guid format stored in database</param>
		/// <returns>an instance of Test if found; otherwise null, if <see cref="P:AlnoLix.Tree.ITree.IndexerThrowsException"/> has been set to false.
		/// </returns>
		public AlnoLix.Tree.Test this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o = m_diction[key];
				// A missing key returns null, unless the root's IndexerThrowsException is set.
				if (o == null && Root().IndexerThrowsException)
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

				return (Test) o;
			}
		}

		/// <summary>
		/// Indexer based on unique Index
		/// </summary>
		/// <param name="Index">Index in collection starting 0</param>
		/// <returns>an instance of Test if found</returns>
		public AlnoLix.Tree.Test this[int Index]
		{
			get
			{
				int i = -1;
				// Without an order list, position is the enumeration order. An Index past the end
				// returns null.
				if (m_orderlist == null)
				{
					foreach (Test _item in this)
					{
						i++;
						if (i == Index)
							return _item;
					}
				}
				else
				{
					// Members not yet in the order list are appended when Index exceeds it. For
					// example, 1 listed and 3 members gives positions 1 and 2 to the rest.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry dict in m_diction)
						{
							AlnoLix.Tree.DataObjectBase _dataobject = (AlnoLix.Tree.DataObjectBase)dict.Value;
							if (!m_orderlist.ContainsValue(_dataobject.Identification()))
								m_orderlist.Add(m_orderlist.Count, _dataobject.Identification());
						}
					}
					if (Index < m_orderlist.Count)
						return this[m_orderlist[Index]];
				}
				return null;
			}
		}

		/// <summary>
		/// Returns an <see cref="T:AlnoLix.Tree.Tests.TestsEnumerator">enumerator</see> that allow you to enumerate all <see cref="T:AlnoLix.Tree.Test">Tests</see> in Collection.
		/// </summary>
		/// <returns>an enumerator (see <see cref="T:AlnoLix.Tree.Tests.TestsEnumerator">TestsEnumerator</see>).</returns>
		public new TestsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new TestsEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a new <see cref="T:AlnoLix.Tree.Tests"/> instance containing all <see cref="T:AlnoLix.Tree.Test"/> that still exist in Trashcan but associated to this. The objects
		/// are available until the cache of the Trashcan is cleaned.
		/// </summary>
		/// <returns>collection of Tests objects.</returns>
		public Tests RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The read-only trash copy shares this root and where clause, so a reload covers the
			// same scope.
			Tests _collection = new Tests(null, true);
			_collection.m_isTrash = true;
			_collection.Root(Root());
			_collection.m_WhereClause = m_WhereClause;
			Test item;
			foreach (System.Collections.DictionaryEntry dict in m_trashcan)
			{
				item = (Test) dict.Value;
				if (item != null)
					_collection.m_diction.Add(item.Identification(), item);
			}

			// The database is consulted only when the trashcan holds nothing. Results are cached
			// back into m_trashcan, and errors are logged.
			if (_collection.Count == 0)
			{
				try
				{
					_collection.Refresh(true);
					foreach (AlnoLix.Tree.DataObjectBase _dataobject in _collection)
						m_trashcan[_dataobject.Identification()] = _dataobject;
				}
				catch (System.Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}

			// An empty result yields null.
			if (_collection.Count == 0)
				return null;

			return _collection;
		}

		/// <summary>
		/// Indexer based on unique Name
		/// </summary>
		/// <param name="memberName">Name in the collection</param>
		/// <returns>an instance of Test if found; null in other cases</returns>
		public AlnoLix.Tree.Test this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				Test _result = Name(memberName);
				// A name lookup that finds nothing throws only when IndexerThrowsException is set;
				// a null name behaves as not found.
				if (_result == null && Root().IndexerThrowsException)
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

				return _result;
			}
		}
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		private Test Name(string membername)
		{
			// A null name matches nothing, so ContainsName(null) is false.
			if (membername == null)
				return null;
			
			Test _elem = null;
			// This is a linear scan, and the first match in enumeration order wins if names
			// repeat.
			foreach (Test elem in this)
			{
				// The comparison is case-insensitive through ToUpper under the current culture,
				// for example "main" matches "MAIN". Members with a null Name are skipped.
				if (elem != null && elem.Name != null && elem.Name.ToUpper().Equals(membername.ToUpper()))
				{
					_elem = elem;
					break;
				}
			}
			return _elem;
		}
		public override string ObjectType()
		{
			return "Test";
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

		/// <summary>
		/// Method overrided lib
		/// </summary>
		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			Test _object = Root().Factory.CreateTest(id, this, IsReadOnly);
			if (_object != null)
			{
				// Valid or checked-out objects keep their current state instead of being reloaded
				// from the row.
				if (!_object.IsValid && !_object.IsCheckedout)
					_object.Refresh(dr);
			}
			try
			{
				// A status conversion or PostInitialize failure is discarded, and the object is
				// still returned.
				AlnoLix.ServerAPI.Database.EObjectStatus objectstatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				_object.InitStatus(objectstatus, false);
				_object.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			
			return _object;
		}
		/// <summary>
		/// Adds a new unique <see cref="T:AlnoLix.Tree.Test"/> to the collection, by identifying it with an auto-generated id.
		/// </summary>
		/// <returns>new object if successfull; otherwise null</returns>
		public Test Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new unique <see cref="T:AlnoLix.Tree.Test"/> to the collection, so with a specific Id <paramref>id</paramref>
		/// </summary>
		/// <param name="id">Id of the new Object</param>
		/// <returns>new object if successfull; otherwise null</returns>
		public Test Add(System.Guid id)
		{
			OnAccess();
			Test _added = null;
			// A read-only collection throws; null means only that the factory gave no object.
			if (!IsReadOnly)
			{
				Test _object = Root().Factory.CreateTest(id, this, IsReadOnly);
				if (_object != null)
				{
					// Unlike menu items, a new Test receives no ID from the parent.
					_object.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					_object.PostInitialize();
					AddMemberToCollection(_object);
					_added = _object;
				}
			}
			else
				throw new AlnoLix.Tree.CollectionIsReadOnlyException(ObjectType());
			return _added;
		}

		/// <summary>
		/// Enumerator on Test
		/// </summary>
		public class TestsEnumerator
		{
			private IEnumerator baseEnumerator;

			public TestsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Advances the Current MoveNext to the next Test;
			///  </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Current object in the collection;
			///  </summary>
			public Test Current
			{
				get
				{
					object dictionary = baseEnumerator.Current;
					// Each base entry is a DictionaryEntry whose Value is the Test.
					return (Test)((DictionaryEntry)dictionary).Value;
				}
			}

			/// <summary>
			/// Resets the position of the enumerator
			///  </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}
}
