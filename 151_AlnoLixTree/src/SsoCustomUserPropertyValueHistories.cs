using System;

using AlnoLix.Tools;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	#region Class SsoCustomUserPropertyValueHistories
	/// <summary>
	/// 
	/// </summary>
	public class SsoCustomUserPropertyValueHistories: System.Collections.DictionaryBase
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
		internal SsoCustomUserPropertyValueHistories()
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
			// A null Parent leaves the parent from an earlier Init in place.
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
			// Only an empty collection is loaded. A repeated Init on a filled one returns false
			// and keeps the entries it already has.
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
				// History rows are selected by the parent's object type and its upper-case ID
				// text. Factory results that are null are not added.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				foreach(DataRow dr in dt.Rows)
				{
					SsoCustomUserPropertyValueHistory obj = CreateMember(dr);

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
		internal void AddMemberToCollection (SsoCustomUserPropertyValueHistory Obj)
		{
			// A second entry with the same StampVersion makes Add throw ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Gets the element with the specified key or index. In c# c.this is the Default property
		/// </summary>
		public SsoCustomUserPropertyValueHistory this[int index]
		{
			get
			{
				// The position counts in dictionary enumeration order, not in version order. An
				// out-of-range index gives null, and each call rescans from the start.
				int i = -1; 
				SsoCustomUserPropertyValueHistory obj = null;
				
				SsoCustomUserPropertyValueHistoriesEnumerator Enum;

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
		private SsoCustomUserPropertyValueHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomUserPropertyValueHistoriesEnumerator(
				((System.Collections.IEnumerable)this).GetEnumerator ());
		}

		/// <summary>
		/// Gets the element with the specified key or index. In c# c.this is the Default property
		/// </summary>
		public SsoCustomUserPropertyValueHistory this[System.DateTime Index]
		{
			get
			{
				// Matching uses DateTime.Equals, so the time must agree to the tick. The first
				// match is returned, otherwise null.
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="TimeStamp"></param>
		/// <returns></returns>
		private SsoCustomUserPropertyValueHistory TimeStamp (System.DateTime TimeStamp)
		{
			SsoCustomUserPropertyValueHistory obj = null;
			SsoCustomUserPropertyValueHistoriesEnumerator Enum;
            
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
		public SsoCustomUserPropertyValueHistory GetHistoryByVersion (int Version)
		{
			SsoCustomUserPropertyValueHistory obj = null;
			SsoCustomUserPropertyValueHistoriesEnumerator Enum;

			Enum=GetEnumerator();

			while(Enum.MoveNext())
			{
				obj = Enum.Current;

				// Entries are never null, because GetMembers filters null entries before adding,
				// so no check is made here.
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
		protected internal SsoCustomUserPropertyValueHistory CreateMember (DataRow dr)
		{
			SsoCustomUserPropertyValueHistory Obj;

			Obj = m_Root.Factory.CreateSsoCustomUserPropertyValueHistory (m_Root, m_Parent);
			if(Obj != null)
				Obj.RefreshStamp (dr);

			return Obj;
		}
		#endregion CreateMenber

		#region MenuEnumerator
		/// <summary>
		/// 
		/// </summary>
		public class SsoCustomUserPropertyValueHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;

			/// <summary>
			/// 
			/// </summary>
			/// <param name="baseEnum"></param>
			public SsoCustomUserPropertyValueHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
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
			public SsoCustomUserPropertyValueHistory Current 
			{
				get {
					// Each enumerated item is a DictionaryEntry, and its Value holds the history
					// object.
					object test = baseEnumerator.Current;
					return (SsoCustomUserPropertyValueHistory)((System.Collections.DictionaryEntry)test).Value;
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
	#endregion Class SsoCustomUserPropertyValueHistories
}
