/*
 * Holds the stamped history records of one parent data object, loaded from the root's data layer
 * and keyed by each record's StampVersion. Init stores the root and parent, and while the
 * collection is empty GetMembers asks the data layer for the parent's history rows, builds a
 * record for each row through the root's factory and adds it. Lookups by position, by timestamp
 * and by version each walk the underlying dictionary through the nested typed enumerator.
 */
using System;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ApplicationParticipationHistories.
	/// </summary>
	public class ApplicationParticipationHistories : System.Collections.DictionaryBase
	{
		//internal API
		internal ApplicationParticipationHistories()
		{
			// Routes Contains and Add through DictionaryBase's IDictionary view of this same
			// instance, so the records land in the inner hashtable.
			m_diction = this;
		}
		//Public members
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any earlier parent; on a first Init it leaves m_Parent null, and
			// GetMembers then fails when it reads the parent.
			if(Parent!=null)
			{
				m_Parent =Parent;
			}
			InitializeCollection();
		}
		/// <summary>
		/// 初始化Collection
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Loads only when empty, so a repeated Init neither reloads nor duplicates records.
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		/// <summary>
		/// 向data调用数据获取链表类型的数据
		/// </summary>
		private void GetMembers()
		{
			try
			{
				// The parent's identification is upper-cased before it goes into the query.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ApplicationParticipationHistory Obj;		
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					Obj = CreateMember(dr);
					// Rows for which the factory returns no record are skipped.
					if (Obj != null)
						AddMemberToCollection(Obj);
				}	
	
			}
			catch(System.Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// Adds item to a dictionary. Called from GetMembers.
		/// </summary>
		/// <param name="Obj"></param>
		internal void AddMemberToCollection(ApplicationParticipationHistory Obj)
		{
			// A second record with the same StampVersion makes the hashtable's Add throw
			// ArgumentException.
			m_diction.Add (Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Item.
		/// </summary>
		public ApplicationParticipationHistory this[int index]
		{
			get
			{
				// Position follows the hashtable's enumeration order, not load order: index 2
				// returns the third record yielded, and a negative or too large index returns
				// null.
				int i = -1;
				ApplicationParticipationHistory historyRef = null;
				ApplicationParticipationHistoriesEnumerator enumerator = GetEnumerator();

				while (enumerator.MoveNext())
				{
					i++;
					historyRef = enumerator.Current;
					if (i == index)
					{
						return historyRef;
					}
				}
				return null;
			}
		}

		//private
		private ApplicationParticipationHistoriesEnumerator GetEnumerator()
		{
			return new  ApplicationParticipationHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Strongly-typed and parameterized accessor. Returns the value associated
		///	with the given key or null if the key does not exist.
		/// </summary>
		public ApplicationParticipationHistory this[DateTime Index]
		{
			get {
				return TimeStamp(Index); 
			} 
		}

		/// <summary>
		/// Retrieve object contained in this collection whith 
		/// equal Timestamp value.
		/// </summary>
		private ApplicationParticipationHistory TimeStamp(DateTime TimeStamp)
		{ 
			ApplicationParticipationHistory member = null;
			ApplicationParticipationHistoriesEnumerator iter = GetEnumerator();
			while (iter.MoveNext())
			{
				member = iter.Current;	
				if(member != null)
				{
					// The first record whose StampTime equals the argument is returned; with no
					// match the result is null.
					if(member.StampTime.Equals(TimeStamp))
					{
						return member;
					}
				}
			}
			return null;
		}
		public ApplicationParticipationHistory GetHistoryByVersion(int Version)
		{
			ApplicationParticipationHistory member = null;
			ApplicationParticipationHistoriesEnumerator iter = GetEnumerator();
			while (iter.MoveNext())
			{
				member = iter.Current;	
				if(member.StampVersion == Version)
				{
					return member;
				}
			}
			return null;
		}
		protected internal ApplicationParticipationHistory CreateMember(System.Data.DataRow dr)
		{
			// The factory builds an empty record for this root and parent, and RefreshStamp then
			// fills its stamp from the row.
			ApplicationParticipationHistory phRef = m_Root.Factory.CreateApplicationParticipationHistory(m_Root,m_Parent) ;
			if(phRef!=null)
				phRef.RefreshStamp(dr);
			return phRef;
		}
		public class ApplicationParticipationHistoriesEnumerator
		{
			public ApplicationParticipationHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationParticipationHistory Current
			{
				get { object o = baseEnumerator.Current;
						// Base entries are DictionaryEntry pairs, and the record is their Value.
						return (ApplicationParticipationHistory)((DictionaryEntry)o).Value;}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
			IEnumerator baseEnumerator;
		}
	}
	
}
