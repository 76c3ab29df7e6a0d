using AlnoLix.Tools;

namespace AlnoLix.Tree
{

	/// <summary>
	/// Holds VisualFrameworkMenuItem members keyed by Guid in m_diction. The parent is either
	/// another menu item or the object whose ID becomes the item's IDVisualFrameworkMenu.
	/// </summary>
	public class VisualFrameworkMenuItems : AlnoLix.Tree.DataCollectionBase
	{
		protected internal VisualFrameworkMenuItems(AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Indexer based on unique keys
		/// </summary>
		/// <param name="key">Unique key in Guid format stored in database</param>
		/// <returns>an instance of VisualFrameworkMenuItem if found; otherwise null, if <see cref="P:AlnoLix.Tree.ITree.IndexerThrowsException"/> has been set to false.
		/// </returns>
		public AlnoLix.Tree.VisualFrameworkMenuItem this[System.Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				object o = m_diction[key];
				// A missing key returns null, unless the root's IndexerThrowsException is set, in
				// which case it throws.
				if (o == null && Root().IndexerThrowsException)
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);

				return (VisualFrameworkMenuItem) o;
			}
		}

		/// <summary>
		/// Indexer based on unique Index
		/// </summary>
		/// <param name="Index">Index in collection starting 0</param>
		/// <returns>an instance of VisualFrameworkMenuItem if found</returns>
		public AlnoLix.Tree.VisualFrameworkMenuItem this[int Index]
		{
			get
			{
				int i = -1;
				// Without an order list, position follows enumeration order, so this is a linear
				// walk. An Index past the end returns null.
				if (m_orderlist == null)
				{
					foreach (VisualFrameworkMenuItem _item in this)
					{
						i++;
						if (i == Index)
							return _item;
					}
				}
				else
				{
					// The order list is extended only when Index is beyond it. For example, if it
					// holds 3 IDs and Index is 4, members of m_diction not yet listed are appended
					// at positions 3, 4, ... in dictionary order.
					if (Index >= m_orderlist.Count)
					{
						foreach (System.Collections.DictionaryEntry dict in m_diction)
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
		/// Returns an <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItems.VisualFrameworkMenuItemsEnumerator">enumerator</see> that allow you to enumerate all <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItem">VisualFrameworkMenuItems</see> in Collection.
		/// </summary>
		/// <returns>an enumerator (see <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItems.VisualFrameworkMenuItemsEnumerator">VisualFrameworkMenuItemsEnumerator</see>).</returns>
		public new VisualFrameworkMenuItemsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new VisualFrameworkMenuItemsEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a new <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItems"/> instance containing all <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItem"/> that still exist in Trashcan but associated to this. The objects
		/// are available until the cache of the Trashcan is cleaned.
		/// </summary>
		/// <returns>collection of VisualFrameworkMenuItems objects.</returns>
		public VisualFrameworkMenuItems RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view is read-only and has no parent. It shares this root and where clause,
			// so a reload selects the same scope, with m_isTrash set.
			VisualFrameworkMenuItems _collection = new VisualFrameworkMenuItems(null, true);
			_collection.m_isTrash = true;
			_collection.Root(Root());
			_collection.m_WhereClause = m_WhereClause;
			VisualFrameworkMenuItem item;
			foreach (System.Collections.DictionaryEntry dict in m_trashcan)
			{
				item = (VisualFrameworkMenuItem) dict.Value;
				if (item != null)
					_collection.m_diction.Add(item.Identification(), item);
			}

			// The database is queried only when the in-memory trashcan holds nothing. Rows loaded
			// here are stored back into m_trashcan, so the next call is served from memory. A
			// failed refresh is logged and leaves the collection empty.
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

			// Callers receive null, never an empty collection.
			if (_collection.Count == 0)
				return null;

			return _collection;
		}

		public override string ObjectType()
		{
			return "VisualFrameworkMenuItem";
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

		internal AlnoLix.Tree.DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}

		/// <summary>
		/// Method overrided lib
		/// </summary>
		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold a Guid string; otherwise the Guid constructor throws before
			// any member is created.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkMenuItem _object = Root().Factory.CreateVisualFrameworkMenuItem(id, this, IsReadOnly);
			if (_object != null)
			{
				// An object that is already valid or checked out keeps its in-memory state instead
				// of being overwritten from the row.
				if (!_object.IsValid && !_object.IsCheckedout)
					_object.Refresh(dr);
			}
			try
			{
				// StampStatus is read as an int and cast to EObjectStatus. Any exception from this
				// step or from PostInitialize is discarded, and the object is still returned.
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
		/// Adds a new unique <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItem"/> to the collection, by identifying it with an auto-generated id.
		/// </summary>
		/// <returns>new object if successfull; otherwise null</returns>
		public VisualFrameworkMenuItem Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Adds a new unique <see cref="T:AlnoLix.Tree.VisualFrameworkMenuItem"/> to the collection, so with a specific Id <paramref>id</paramref>
		/// </summary>
		/// <param name="id">Id of the new Object</param>
		/// <returns>new object if successfull; otherwise null</returns>
		public VisualFrameworkMenuItem Add(System.Guid id)
		{
			OnAccess();
			VisualFrameworkMenuItem _added = null;
			// A read-only collection throws. Null is returned only when the factory yields no
			// object.
			if (!IsReadOnly)
			{
				VisualFrameworkMenuItem _object = Root().Factory.CreateVisualFrameworkMenuItem(id, this, IsReadOnly);
				if (_object != null)
				{
					_object.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					// A menu-item parent passes on its own menu ID and becomes IDParentMenuItem.
					// Any other parent's ID is used as the menu ID, and IDParentMenuItem is left
					// unset.
					_object.IDVisualFrameworkMenu = m_Parent.GetType() == _object.GetType()? ((VisualFrameworkMenuItem)m_Parent).IDVisualFrameworkMenu : m_Parent.Identification();
					if (m_Parent.GetType() == _object.GetType())
						_object.IDParentMenuItem = m_Parent.Identification();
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
		/// Enumerator on VisualFrameworkMenuItem
		/// </summary>
		public class VisualFrameworkMenuItemsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public VisualFrameworkMenuItemsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Advances the Current MoveNext to the next VisualFrameworkMenuItem;
			///  </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Current object in the collection;
			///  </summary>
			public VisualFrameworkMenuItem Current
			{
				get
				{
					object dictionary = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry pairs; the member is the entry's
					// Value.
					return (VisualFrameworkMenuItem)((System.Collections.DictionaryEntry)dictionary).Value;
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
