/*
 * Loads and holds the history entries of one parent object, keyed by version stamp. Init stores
 * the root and parent, then fills the collection only while it is empty. Each history row fetched
 * for the parent becomes an entry through the root's factory. Lookups by position, time and
 * version all scan the typed enumerator. Init must run first, because loading reads the stored
 * root and parent.
 */
#region Using
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tree;
#endregion

namespace AlnoLix.Tree
{
	public class SsoCustomGroupManualGroupHistories: System.Collections.DictionaryBase
	{

		#region Variables
		
		/// <summary>
		/// Points at this instance, so Add and Contains go through DictionaryBase's IDictionary
		/// implementation and its inner hashtable.
		/// </summary>
		System.Collections.IDictionary m_diction;

		private Root m_Root;
		private DataObjectBase m_Parent;

		#endregion
		
		#region Constructor
		internal SsoCustomGroupManualGroupHistories()
		{
			m_diction = this;
		}
		
		#endregion
		
		#region Public attributes
		public bool Contains(Int64 key)
		{
			return this.m_diction.Contains(key);
		}

		public void Clear()
		{
        }

		#endregion
		
		#region Private& Protected Function
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps whatever parent was stored before.
			if(Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}
		
		protected virtual bool InitializeCollection()
		{
			// Loads only into an empty collection, so a repeated Init on a filled one does not
			// reload or duplicate; returns whether a load ran.
			if (this.Count ==0)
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
				// The parent's identification is upper-cased before the query; every returned row
				// is turned into one entry.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				SsoCustomGroupManualGroupHistory Obj;
				foreach(DataRow dr in dt.Rows)
				{
					Obj = CreateMember(dr);
					if(Obj != null)
					{
						AddMemberToCollection(Obj);
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		
		internal void AddMemberToCollection(SsoCustomGroupManualGroupHistory Obj)
		{
			// A second entry with the same StampVersion makes the hashtable throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}
		
		#endregion
		
		#region Indexers
		public SsoCustomGroupManualGroupHistory this[int index]
		{
			get
			{
				// Counting starts at -1 so the first visited entry is position 0; index 2 returns
				// the third entry visited. Order follows the hashtable, not insertion or version,
				// and a negative or too-large index returns null.
				int i = -1;
				SsoCustomGroupManualGroupHistory result = null;
				SsoCustomGroupManualGroupHistoriesEnumerator objenum = this.GetEnumerator();
				while(objenum.MoveNext())
				{
					i++;
					result = objenum.Current;
					if(i == index)
					{
						return result;
					}
				}
				return null;
			}
		}

		private SsoCustomGroupManualGroupHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomGroupManualGroupHistoriesEnumerator(base.GetEnumerator());
		}

		public class SsoCustomGroupManualGroupHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public SsoCustomGroupManualGroupHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public SsoCustomGroupManualGroupHistory Current
			{
				get 
				{
					// Base dictionary enumeration yields DictionaryEntry pairs; only the value is
					// exposed.
					System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)this.baseEnumerator.Current;
					return (SsoCustomGroupManualGroupHistory)entry.Value;
				} 
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
		#endregion

		#region History
		public SsoCustomGroupManualGroupHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private SsoCustomGroupManualGroupHistory TimeStamp(DateTime TimeStamp)
		{
			SsoCustomGroupManualGroupHistory result = null;
			SsoCustomGroupManualGroupHistoriesEnumerator objenum = this.GetEnumerator();
			while(objenum.MoveNext())
			{
				result = objenum.Current;
				if(result != null)
				{
					// Requires an exact match on StampTime and returns the first one found, or
					// null.
					if(result.StampTime.Equals(TimeStamp))
					{
						return result;
					}
				}
			}
			return null;
		}

		public SsoCustomGroupManualGroupHistory GetHistoryByVersion(int Version)
		{
			SsoCustomGroupManualGroupHistory result = null;
			SsoCustomGroupManualGroupHistoriesEnumerator objenum = this.GetEnumerator();
			while(objenum.MoveNext())
			{
				result = objenum.Current;
				// Scans values rather than looking up the key.
				if(result.StampVersion == Version)
				{
					return result;
				}
			}
			return null;
		}

		protected internal SsoCustomGroupManualGroupHistory CreateMember(DataRow dr)
		{
			SsoCustomGroupManualGroupHistory obj =  m_Root.Factory.CreateSsoCustomGroupManualGroupHistory(m_Root,m_Parent);
			if(obj != null)
			{
				// The new entry takes its stamp data from the row; a null from the factory is
				// passed back and skipped by the loader.
				obj.RefreshStamp(dr);
			}
			return obj;
		}

		#endregion
	}
}
