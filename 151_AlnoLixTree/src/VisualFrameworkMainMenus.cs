#region Using
using System;
using System.Collections;
using AlnoLix.Tools;
#endregion

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds VisualFrameworkMainMenu members keyed by Guid in m_diction.
	/// </summary>
	public class VisualFrameworkMainMenus : AlnoLix.Tree.DataCollectionBase
	{
		protected internal VisualFrameworkMainMenus(AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Indexer based on unique keys
		/// </summary>
		/// <param name="key">Unique key in Guid format stored in database</param>
		/// <returns>an instance of VisualFrameworkMainMenu if found; otherwise null, if <see cref="P:AlnoLix.Tree.ITree.IndexerThrowsException"/> has been set to false.
		/// </returns>
		public AlnoLix.Tree.VisualFrameworkMainMenu this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o = m_diction[key];
				// A missing key returns null, unless the root's IndexerThrowsException is set.
				if (o == null && Root().IndexerThrowsException)
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

				return (VisualFrameworkMainMenu) o;
			}
		}

		/// <summary>
		/// Indexer based on unique Index
		/// </summary>
		/// <param name="Index">Index in collection starting 0</param>
		/// <returns>an instance of VisualFrameworkMainMenu if found</returns>
		public AlnoLix.Tree.VisualFrameworkMainMenu this[int Index]
		{
			get
			{
				int i = -1;
				// Without an order list, position is the enumeration order. An Index past the end
				// returns null.
				if (m_orderlist == null)
				{
					foreach (VisualFrameworkMainMenu _item in this)
					{
						i++;
						if (i == Index)
							return _item;
					}
				}
				else
				{
					// An Index beyond the order list first appends the unlisted members. For
					// example, if the list has 2 entries and there are 5 members, the other 3 take
					// positions 2 to 4.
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
		/// Returns an <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenus.VisualFrameworkMainMenusEnumerator">enumerator</see> that allow you to enumerate all <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenu">VisualFrameworkMainMenus</see> in Collection.
		/// </summary>
		/// <returns>an enumerator (see <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenus.VisualFrameworkMainMenusEnumerator">VisualFrameworkMainMenusEnumerator</see>).</returns>
		public new VisualFrameworkMainMenusEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new VisualFrameworkMainMenusEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a new <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenus"/> instance containing all <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenu"/> that still exist in Trashcan but associated to this. The objects
		/// are available until the cache of the Trashcan is cleaned.
		/// </summary>
		/// <returns>collection of VisualFrameworkMainMenus objects.</returns>
		public VisualFrameworkMainMenus RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The read-only trash copy shares the root and where clause, so a reload reads the
			// same scope.
			VisualFrameworkMainMenus _collection = new VisualFrameworkMainMenus(null, true);
			_collection.m_isTrash = true;
			_collection.Root(Root());
			_collection.m_WhereClause = m_WhereClause;
			VisualFrameworkMainMenu item;
			foreach (System.Collections.DictionaryEntry dict in m_trashcan)
			{
				item = (VisualFrameworkMainMenu) dict.Value;
				if (item != null)
					_collection.m_diction.Add(item.Identification(), item);
			}

			// The database is queried only if the in-memory trashcan is empty for this collection.
			// Loaded rows are cached back, and failures are logged.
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

			// Null, not an empty collection, signals that nothing was found.
			if (_collection.Count == 0)
				return null;

			return _collection;
		}

		public override string ObjectType()
		{
			return "VisualFrameworkMainMenu";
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
			VisualFrameworkMainMenu _object = Root().Factory.CreateVisualFrameworkMainMenu(id, this, IsReadOnly);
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
		/// Adds a new unique <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenu"/> to the collection, by identifying it with an auto-generated id.
		/// </summary>
		/// <returns>new object if successfull; otherwise null</returns>
		public VisualFrameworkMainMenu Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new unique <see cref="T:AlnoLix.Tree.VisualFrameworkMainMenu"/> to the collection, so with a specific Id <paramref>id</paramref>
		/// </summary>
		/// <param name="id">Id of the new Object</param>
		/// <returns>new object if successfull; otherwise null</returns>
		public VisualFrameworkMainMenu Add(System.Guid id)
		{
			OnAccess();
			VisualFrameworkMainMenu _added = null;
			// A read-only collection throws; null means only that the factory gave no object.
			if (!IsReadOnly)
			{
				VisualFrameworkMainMenu _object = Root().Factory.CreateVisualFrameworkMainMenu(id, this, IsReadOnly);
				if (_object != null)
				{
					_object.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					// Only a VisualFramework parent is assigned; with any other parent,
					// VisualFramework stays unset.
					if (m_Parent is VisualFramework)
					{
						_object.VisualFramework= (VisualFramework)m_Parent;
					}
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
		/// Enumerator on VisualFrameworkMainMenu
		/// </summary>
		public class VisualFrameworkMainMenusEnumerator
		{
			private IEnumerator baseEnumerator;

			public VisualFrameworkMainMenusEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Advances the Current MoveNext to the next VisualFrameworkMainMenu;
			///  </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Current object in the collection;
			///  </summary>
			public VisualFrameworkMainMenu Current
			{
				get
				{
					object dictionary = baseEnumerator.Current;
					// Each base entry is a DictionaryEntry whose Value is the main menu.
					return (VisualFrameworkMainMenu)((DictionaryEntry)dictionary).Value;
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
