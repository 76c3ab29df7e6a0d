/*
 * Holds the history stamps of one tree object in a DictionaryBase keyed by StampVersion. Init
 * stores the root and the parent. When nothing is loaded yet, GetMembers calls SelectHistoryIDs
 * with the parent's object type and upper-case ID, builds one ModelHistory per row through the
 * factory and RefreshStamp, and adds it. Lookups by position, time stamp or version walk the
 * entries through a typed enumerator.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	#region ModelHistories

	public class ModelHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent = null;

		internal ModelHistories()
		{
			// m_diction is this same object seen as IDictionary, so Add and Contains act on the
			// DictionaryBase's own storage.
			m_diction = this;
		}

		/// <summary >
		/// Test if stamp for key exists
		/// </summary >
		/// <param name="key">Key to check</param>
		/// <returns>True when exists, false else</returns>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{}

		/// <summary>
		/// A null Parent keeps any parent set earlier. GetMembers uses m_Parent, so the first load
		/// needs a non-null parent.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		/// <summary>
		/// Load the Collection the first time 
		/// </summary>
		/// <returns>
		/// True if executed correctly. False if no Loading necessary because Collection already loaded
		/// </returns>
		protected virtual bool InitializeCollection()
		{
			// Loads only while the collection is empty. If the query returned no rows, the next
			// Init queries again.
			if (Count == 0)
			{	
				GetMembers();
				return true;
			}
			else
				return false;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				ModelHistory history;
				foreach(DataRow dr in dt.Rows)
				{
					history = CreateMember(dr);
					if (history != null)
					{
						this.AddMemberToCollection(history);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(ModelHistory Obj)
		{
			// Keys are StampVersion values, so two rows with the same version make Add throw.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Position follows the enumeration order of the underlying hashtable, not version order. A
		/// negative index, or one at or past Count, returns null. With three entries, index 2 gives
		/// the third one enumerated and index 3 gives null.
		/// </summary>
		public ModelHistory this[int index]
		{
			get 
			{
				int curIndex = -1;
				
				ModelHistory history = null;
				ModelHistoriesEnumerator enumerator = this.GetEnumerator();

				while (enumerator.MoveNext())
				{
					curIndex++;
					history = enumerator.Current;
					if (curIndex == index)
						return history;
				}

				return null;
			}
		}

		private ModelHistoriesEnumerator GetEnumerator()
		{
			return new ModelHistoriesEnumerator(base.GetEnumerator());
		}

		public ModelHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ModelHistory TimeStamp(DateTime TimeStamp)
		{
			ModelHistory history = null;
			ModelHistoriesEnumerator enumerator = this.GetEnumerator();

			while (enumerator.MoveNext())
			{
				history = enumerator.Current;
				if (history != null)
				{
					// DateTime.Equals needs the exact same tick value, so a time stamp that
					// differs only by milliseconds finds nothing.
					if (history.StampTime.Equals(TimeStamp))
						return history;
				}
			}

			return null;
		}

		/// <summary >
		/// Get a Version back by its version number
		/// </summary >
		/// <param name="Version">Version number of a History<see cref="AlnoLix.Tree.ModelHistory" /></param>
		/// <returns><see cref="AlnoLix.Tree.ModelHistory" /></returns>
		public ModelHistory GetHistoryByVersion(int Version)
		{
			ModelHistory history = null;
			ModelHistoriesEnumerator enumerator = this.GetEnumerator();

			while (enumerator.MoveNext())
			{
				history = enumerator.Current;
				// Walks every entry comparing StampVersion with the int argument, and returns null
				// when no entry matches.
				if (history.StampVersion == Version)
					return history;
			}

			return null;
		}

		protected internal ModelHistory CreateMember(DataRow dr)
		{
			ModelHistory history = m_Root.Factory.CreateModelHistory( m_Root, m_Parent );

			if (history != null)
				history.RefreshStamp( dr );

			return history;
		}

		#region Enumerator
		/// <summary >
		/// Enumerator for the <see cref="AlnoLix.Tree.ModelHistories" />.
		/// </summary >
		public class ModelHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ModelHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ModelHistory Current
			{
				get
				{
					object o = this.baseEnumerator.Current;
					return (ModelHistory) ((System.Collections.DictionaryEntry) o).Value;
				}
			}

			public void Reset() 
			{
				this.baseEnumerator.Reset();
			}
		}

		#endregion
	}
	#endregion
}
