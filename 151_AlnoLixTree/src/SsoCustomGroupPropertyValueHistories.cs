/*
 * Keeps the stamp histories of one parent data object in a dictionary keyed by each entry's
 * StampVersion. Init stores the Root and parent, and loads entries only while the dictionary is
 * empty. GetMembers asks Root.Data.SelectHistoryIDs for the parent's rows. CreateMember turns each
 * row into an entry through the Root factory and RefreshStamp. The position indexer, the time
 * indexer and GetHistoryByVersion all scan the same typed enumerator from the start.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the SsoCustomGroupPropertyValueHistory in the DW.
	/// </summary>
	/// <remarks>
	/// History of SsoCustomGroupPropertyValue
	/// </remarks>
	public class SsoCustomGroupPropertyValueHistories : System.Collections.DictionaryBase
	{
		internal SsoCustomGroupPropertyValueHistories()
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
		/// <summary>
		/// A null Parent keeps whatever parent was stored before. GetMembers needs m_Parent to be
		/// set, because it calls ObjectType and Identification on it.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
				m_Parent = Parent;

			InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// Only an empty dictionary triggers the query, so a second Init on a filled collection
			// leaves the entries as they are and returns false.
			if (this.Count == 0)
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
                foreach (DataRow dr in dt.Rows)
				{
					SsoCustomGroupPropertyValueHistory t = CreateMember(dr);
					if (t != null)
						AddMemberToCollection(t);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(SsoCustomGroupPropertyValueHistory Obj)
		{
			// If two rows carry the same StampVersion, the second Add throws ArgumentException,
			// and that exception leaves GetMembers.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		public SsoCustomGroupPropertyValueHistory this[int index]
		{
			get
			{
				// The position follows the Hashtable's enumeration order, not version order. An
				// index below 0 or past the last entry returns null.
				int i = -1;
				SsoCustomGroupPropertyValueHistory obj = null;

				SsoCustomGroupPropertyValueHistoriesEnumerator enume = this.GetEnumerator();
				while (enume.MoveNext() )
				{
					i++;
					obj = enume.Current;
					if (i == index)
						return obj;
				}
				return null;
			}
		}
		private SsoCustomGroupPropertyValueHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomGroupPropertyValueHistoriesEnumerator(base.GetEnumerator());
		}
		public class SsoCustomGroupPropertyValueHistoriesEnumerator
		{
			#region Declarations
			private System.Collections.IEnumerator baseEnumerator;
			#endregion //Declarations

			#region Implementation
			public SsoCustomGroupPropertyValueHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomGroupPropertyValueHistory Current
			{
				get
				{
					object obj;
					obj = baseEnumerator.Current;
					// Each item of the base enumerator is a DictionaryEntry, and its Value holds
					// the history object.
					return (SsoCustomGroupPropertyValueHistory)(((System.Collections.DictionaryEntry)(obj)).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
			#endregion //Implementation
		}

		public SsoCustomGroupPropertyValueHistory this[System.DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private SsoCustomGroupPropertyValueHistory TimeStamp(System.DateTime TimeStamp)
		{
			SsoCustomGroupPropertyValueHistory obj;
			SsoCustomGroupPropertyValueHistoriesEnumerator enume = this.GetEnumerator();
			while (enume.MoveNext() )
			{
				obj = enume.Current;
				if (obj != null)
				{
					// DateTime.Equals compares ticks, so only an exact time matches, and the first
					// match found is returned.
					if (obj.StampTime.Equals(TimeStamp))
					{
						return obj;
					}
				}
			}
			return null;
		}

		public SsoCustomGroupPropertyValueHistory GetHistoryByVersion(int Version)
		{
			SsoCustomGroupPropertyValueHistory obj;
			SsoCustomGroupPropertyValueHistoriesEnumerator enume = this.GetEnumerator();
			while (enume.MoveNext())
			{
				obj = enume.Current;
				if (obj.StampVersion == Version)
				{
					return obj;
				}
			}
			return null;
		}

		protected internal SsoCustomGroupPropertyValueHistory CreateMember(DataRow dr)
		{
			// A null result from the factory is passed back unchanged, and GetMembers then skips
			// it.
			SsoCustomGroupPropertyValueHistory anSsoCustomGroupPropertyValue = m_Root.Factory.CreateSsoCustomGroupPropertyValueHistory(m_Root, m_Parent);

			if (anSsoCustomGroupPropertyValue != null)
				anSsoCustomGroupPropertyValue.RefreshStamp(dr);
			return anSsoCustomGroupPropertyValue;
		}

		#region Declarations
		private System.Collections.IDictionary m_diction;
		Root m_Root;
        DataObjectBase m_Parent;
		#endregion //Declarations
	}
}
