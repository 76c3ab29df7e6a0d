/*
 * Holds the history entries of one parent object, keyed by stamp version, and loads them lazily
 * from the root's data layer. Init stores the root and parent and, while the collection is empty,
 * queries history rows by the parent's object type and upper-cased identification. Each row
 * becomes a factory-made entry filled by RefreshStamp. Lookups by position, time stamp or version
 * scan the entries through a typed enumerator that unwraps dictionary values.
 */
using System.Collections;
using System;
using System.Data;

namespace AlnoLix.Tree
{

	public class ModelDocumentationWordHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ModelDocumentationWordHistories()
		{
			// This is the dictionary view of this instance itself, so adds and lookups go through
			// DictionaryBase's inner hashtable.
			m_diction = this;
		}


		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{

		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			// Init must run before any lookup; rows load only while the collection is empty, so a
			// second call does not reload.
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),
															m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows)
				{
					ModelDocumentationWordHistory Object = CreateMember(dr);
					if (Object != null)
					{
						AddMemberToCollection(Object);
					}
				}
			}
			catch(Exception ex) { throw ex; }
		}

		/// <param name="Obj"></param>
		internal void AddMemberToCollection(ModelDocumentationWordHistory Obj)
		{
			// Keys are stamp versions, so a row whose version is already present makes Add throw.
			m_diction.Add(Obj.StampVersion, Obj);
		}


		public ModelDocumentationWordHistory this[int index]
		{
			get
			{
				// Position follows hashtable order, not row order; a negative index or one past
				// the end yields null.
				int i = -1;
				ModelDocumentationWordHistory tempObj = null;
				ModelDocumentationWordHistoriesEnumerator en = GetEnumerator();
				while (en.MoveNext())
				{
					i++;
					tempObj =  en.Current;
					if (i == index)
					{
						return tempObj;
					}
				}
				return null;
			}
		}

		private ModelDocumentationWordHistoriesEnumerator GetEnumerator()
		{
			return new ModelDocumentationWordHistoriesEnumerator(base.GetEnumerator());
		}

		public ModelDocumentationWordHistory this[DateTime Index]
		{
			get { return TimeStamp(Index); }
		}

		private ModelDocumentationWordHistory TimeStamp(DateTime TimeStamp)
		{
			ModelDocumentationWordHistory tempObj = null;
			ModelDocumentationWordHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				tempObj = en.Current;
				if (tempObj != null)
				{
					if (tempObj.StampTime.Equals(TimeStamp))
					{
						return tempObj;
					}
				}
			}
			return null;
		}

		public ModelDocumentationWordHistory GetHistoryByVersion(int Version)
		{
			ModelDocumentationWordHistory tempObj = null;
			ModelDocumentationWordHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				tempObj = en.Current;
				if (tempObj.StampVersion == Version)
				{
					return tempObj;
				}
			}
			return null;
		}

		protected internal ModelDocumentationWordHistory CreateMember(DataRow dr)
		{
			ModelDocumentationWordHistory Object = null;
			// The factory may return null, and GetMembers then skips that row.
			Object = m_Root.Factory.CreateModelDocumentationWordHistory(m_Root, m_Parent);
			if (Object != null)
			{
				Object.RefreshStamp(dr);
			}
			return Object;
		}

		public class ModelDocumentationWordHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ModelDocumentationWordHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelDocumentationWordHistory Current
			{
				get
				{
					object tempObj = baseEnumerator.Current;
					// Each hashtable item is a DictionaryEntry, and only its Value, the history
					// entry, is exposed.
					return (ModelDocumentationWordHistory)((System.Collections.DictionaryEntry)tempObj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
