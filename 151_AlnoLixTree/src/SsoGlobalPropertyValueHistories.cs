using System;

using AlnoLix.Tools;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	#region Class SsoGlobalPropertyValueHistories
	/// <summary>
	/// 
	/// </summary>
	public class SsoGlobalPropertyValueHistories: System.Collections.DictionaryBase
	{
		/// <summary>
		/// 
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		/// <summary>
		/// m_diction is this same dictionary, seen through IDictionary. Entries are keyed by
		/// StampVersion.
		/// </summary>
		internal SsoGlobalPropertyValueHistories()
		{
			m_diction = this;
		}
		
		#region IDictionary Become
		/// <summary>
		/// 
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// 
		/// </summary>
		public new void Clear()
		{
		}
		#endregion IDictionary Become

		#region Interface
		/// <summary>
		/// Saves the Root and Parent
		/// </summary>
		/// <param name="root"></param>
		/// <param name="Parent"></param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps the parent from an earlier Init.
			if(Parent != null)
				m_Parent = Parent;
			InitializeCollection ();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		protected virtual bool InitializeCollection ()
		{
			// Loads only while the collection is empty. Calling Init again on a filled collection
			// does not reload it.
			if(Count==0)
			{
				GetMembers ();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try
			{
				// The parent's ID is passed as upper-case text. Each row becomes one history entry
				// through CreateMember, and a null result from the factory is skipped.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				foreach(DataRow dr in dt.Rows)
				{
					SsoGlobalPropertyValueHistory obj = CreateMember(dr);

					if(obj != null)
						AddMemberToCollection (obj);
				}
			}
			catch(Exception ex) {throw ex;}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Obj"></param>
		internal void AddMemberToCollection (SsoGlobalPropertyValueHistory Obj)
		{
			// Two entries with the same StampVersion make Add throw ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Gets the element with the specified key or index. In c# c.this is the Default property
		/// </summary>
		public SsoGlobalPropertyValueHistory this[int index]
		{
			get
			{
				// This walks the dictionary's enumeration order, which need not follow the version
				// order. An index that is negative or past the end returns null, and each lookup
				// costs O(n).
				int i = -1; 
				SsoGlobalPropertyValueHistory obj = null;
				
				SsoGlobalPropertyValueHistoriesEnumerator Enum;

				Enum=GetEnumerator();

				while(Enum.MoveNext())
				{
					i++;
					obj = Enum.Current;

					if(i==index)
					{ 
						return obj;
					}
				}
				return null;		
			}
		}

		/// <summary>
		/// returns MenuEnumerator
		/// </summary>
		/// <returns></returns>
		private SsoGlobalPropertyValueHistoriesEnumerator GetEnumerator()
		{
			return new SsoGlobalPropertyValueHistoriesEnumerator(
				((System.Collections.IEnumerable)this).GetEnumerator ());
		}

		/// <summary>
		/// Gets the element with the specified key or index. In c# c.this is the Default property
		/// </summary>
		public SsoGlobalPropertyValueHistory this[System.DateTime Index]
		{
			get
			{
				// Finds the entry whose StampTime equals the given time exactly, tick for tick.
				// The first match is returned, or null if none matches.
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="TimeStamp"></param>
		/// <returns></returns>
		private SsoGlobalPropertyValueHistory TimeStamp (System.DateTime TimeStamp)
		{
			SsoGlobalPropertyValueHistory obj = null;
			SsoGlobalPropertyValueHistoriesEnumerator Enum;
            
			Enum=GetEnumerator();

			while(Enum.MoveNext())
			{
				obj = Enum.Current;

				if(obj != null)
				{
					if(obj.StampTime.Equals (TimeStamp))
					{
						return obj;
					}
				}
			}
			return null;		
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="Version"></param>
		/// <returns></returns>
		public SsoGlobalPropertyValueHistory GetHistoryByVersion (int Version)
		{
			SsoGlobalPropertyValueHistory obj = null;
			SsoGlobalPropertyValueHistoriesEnumerator Enum;

			Enum=GetEnumerator();

			while(Enum.MoveNext())
			{
				obj = Enum.Current;

				// No null check is made here. Entries come only from AddMemberToCollection, and
				// GetMembers skips null entries.
				if(obj.StampVersion == Version)
				{
					return obj;
				}
			}
			return null;		
		}

		#region CreateMenber
		/// <summary>
		/// 
		/// </summary>
		/// <param name="dr"></param>
		protected internal SsoGlobalPropertyValueHistory CreateMember (DataRow dr)
		{
			SsoGlobalPropertyValueHistory Obj;

			Obj = m_Root.Factory.CreateSsoGlobalPropertyValueHistory (m_Root, m_Parent);
			if(Obj != null)
				Obj.RefreshStamp (dr);

			return Obj;
		}
		#endregion CreateMenber

		#region MenuEnumerator
		/// <summary>
		/// 
		/// </summary>
		public class SsoGlobalPropertyValueHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;

			/// <summary>
			/// 
			/// </summary>
			/// <param name="baseEnum"></param>
			public SsoGlobalPropertyValueHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public bool MoveNext ()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// 
			/// </summary>
			public SsoGlobalPropertyValueHistory Current 
			{
				get {
					// The base enumerator yields DictionaryEntry pairs, and the value part is the
					// history object.
					object test = baseEnumerator.Current;
					return (SsoGlobalPropertyValueHistory)((System.Collections.DictionaryEntry)test).Value;
				}
			}

			/// <summary>
			/// 
			/// </summary>
			/// <returns></returns>
			public void Reset ()
			{
				baseEnumerator.Reset();
			}
	
		}
		#endregion MenuEnumerator

		#endregion Interface
	}
	#endregion Class SsoGlobalPropertyValueHistories
}
