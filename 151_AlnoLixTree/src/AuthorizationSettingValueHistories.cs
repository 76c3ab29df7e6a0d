/*
 * Keeps the history entries for one parent object in a dictionary keyed by StampVersion. Init
 * records the Root and parent and triggers a single load. In that load, each row returned by
 * Root.Data.SelectHistoryIDs for the parent's object type and upper-cased identification becomes
 * an entry, made by the Root's factory and stamped by RefreshStamp. Entries are then found by
 * position, by stamp time or by version, each time by scanning the typed enumerator from the
 * start.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.ServerLibrary ;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
		public class AuthorizationSettingValueHistories : DictionaryBase 
		{
			
			/// <summary>
			/// Same object as this, cast so the explicitly implemented IDictionary Add and Contains
			/// of DictionaryBase can be called.
			/// </summary>
			private IDictionary m_diction;
			
			private Root m_Root;
			
			private DataObjectBase m_Parent;
			
			internal AuthorizationSettingValueHistories()
			{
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
				InitializeCollection();
			}
			
			protected virtual bool InitializeCollection()
			{
				// A non-empty collection skips loading, which keeps repeated Init calls from
				// re-adding rows.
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
					DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
					AuthorizationSettingValueHistory obj;
					foreach (DataRow dr in dt.Rows)
					{
						// The factory may return null. Such rows are skipped rather than stored.
						obj = CreateMember(dr);
						if (obj != null)
						{
							AddMemberToCollection(obj);
						}
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			
			internal void AddMemberToCollection(AuthorizationSettingValueHistory Obj)
			{
				m_diction.Add(Obj.StampVersion, Obj);
			}
			
			/// <summary>
			/// Counts entries in hashtable order, starting from i = -1, so index 0 is the first
			/// entry enumerated. Any index outside the count gives null.
			/// </summary>
			public AuthorizationSettingValueHistory this[int index]
			{
				get
				{
					int i=-1;
					AuthorizationSettingValueHistory obj = null;
					AuthorizationSettingValueHistoriesEnumerator enumerator = GetEnumerator();
					while (enumerator.MoveNext())
					{
						i++;
						obj = enumerator.Current;
						if (i == index)
						{
							return obj;
						}
					}
					return null;
				}
			}

			private AuthorizationSettingValueHistoriesEnumerator GetEnumerator() 
			{
				return new AuthorizationSettingValueHistoriesEnumerator(base.GetEnumerator());
			}

			public AuthorizationSettingValueHistory this[DateTime Index]
			{
				get
				{
					return TimeStamp(Index);
				}
			}
			
			private AuthorizationSettingValueHistory TimeStamp(DateTime TimeStamp)
			{
				AuthorizationSettingValueHistory Obj = null;
				AuthorizationSettingValueHistoriesEnumerator enumerator = GetEnumerator();
				while (enumerator.MoveNext())
				{
					Obj = enumerator.Current;
					if (Obj != null)
					{
						if (Obj.StampTime.Equals(TimeStamp))
						{
							return Obj;
						}
					}
				}
				return null;
			}
			
			public AuthorizationSettingValueHistory GetHistoryByVersion(int Version)
			{
				AuthorizationSettingValueHistory Obj = null;
				AuthorizationSettingValueHistoriesEnumerator enumerator = GetEnumerator();
				// No null check is needed here. Every stored entry passed through
				// AddMemberToCollection, which reads StampVersion, so it never stores null.
				while (enumerator.MoveNext())
				{
					Obj =enumerator.Current;
					if (Obj.StampVersion == Version)
					{
						return Obj;
					}
				}
				return null;
			}
			
			protected internal AuthorizationSettingValueHistory CreateMember(DataRow dr)
			{
				AuthorizationSettingValueHistory Obj = m_Root.Factory.CreateAuthorizationSettingValueHistory(m_Root, m_Parent);
				if (Obj != null)
				{
					Obj.RefreshStamp(dr);
				}
				
				return Obj;
			}
			
			public class AuthorizationSettingValueHistoriesEnumerator 
			{
				private IEnumerator baseEnumerator;

				public AuthorizationSettingValueHistoriesEnumerator(IEnumerator baseEnum) 
				{
					this.baseEnumerator = baseEnum;
				}

				public bool MoveNext () 
				{
					return this.baseEnumerator.MoveNext ();
				}

				public AuthorizationSettingValueHistory Current 
				{
					get 
					{
						object obj = baseEnumerator.Current;
						// Each item from DictionaryBase's enumerator is a DictionaryEntry. Its
						// Value is the history entry and its Key is the version.
						return  (AuthorizationSettingValueHistory)((DictionaryEntry)obj).Value;
					}
				}

				public void Reset() 
				{
					baseEnumerator.Reset ();
				}

			}

		}
}
