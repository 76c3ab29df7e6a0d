/*
 * Collects the stored history versions of one parent object as RegisterredApplicationHistory items
 * keyed by StampVersion. Init stores Root and the parent and, only if nothing is loaded yet,
 * fetches rows via Root.Data.SelectHistoryIDs using the parent's object type and upper-cased ID.
 * Each row becomes an item created through the factory and filled with RefreshStamp. Index,
 * time-stamp and version lookups are linear scans over a typed wrapper of the dictionary
 * enumerator.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	public class RegisterredApplicationHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal RegisterredApplicationHistories()
		{
			this.m_diction = this;
		}

		public bool Contains(Int64 key)
		{
			return this.m_diction.Contains(key);
		}

		new public void Clear()
		{

		}

		/// <summary>
		/// Passing null keeps the earlier parent, which must already be set before loading runs.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root;

			if ((Parent != null))
				this.m_Parent = Parent;

			InitializeCollection();
		}

		/// <summary>
		/// A non-empty collection is left as is and false is returned, so repeated Init calls add
		/// nothing.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if ((this.Count == 0))
			{
				this.GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows)
				{
					RegisterredApplicationHistory obj = this.CreateMember(dr);
					if ((obj != null))
						this.AddMemberToCollection(obj);
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(RegisterredApplicationHistory Obj)
		{
			// Duplicate StampVersion values make the dictionary throw ArgumentException.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Position follows hash table enumeration order. For example, index 2 returns the third
		/// entry enumerated, and an index at or beyond Count returns null.
		/// </summary>
		new public RegisterredApplicationHistory this[int index]
		{
			get
			{
				int i = -1;
				RegisterredApplicationHistory obj = null;
				RegisterredApplicationHistoriesEnumerator en = this.GetEnumerator();

				while (en.MoveNext())
				{
					i = i + 1;
					obj = en.Current;
					if ((i == index))
						return obj;
				}
				return null;
			}
		}

		new private RegisterredApplicationHistoriesEnumerator GetEnumerator()
		{
			return new RegisterredApplicationHistoriesEnumerator(base.GetEnumerator());
		}

		public RegisterredApplicationHistory this[DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}

		private RegisterredApplicationHistory TimeStamp(DateTime TimeStamp)
		{
			RegisterredApplicationHistory objHistory = null;
			RegisterredApplicationHistoriesEnumerator en = this.GetEnumerator();

			while (en.MoveNext())
			{
				objHistory = en.Current;
				if (objHistory != null)
				{
					// Exact tick equality is required for a match.
					if ((objHistory.StampTime.Equals(TimeStamp)))
						return objHistory;
				}
			}
			return null;
		}

		public RegisterredApplicationHistory GetHistoryByVersion(int Version)
		{
			RegisterredApplicationHistory objHistory = null;
			RegisterredApplicationHistoriesEnumerator en = this.GetEnumerator();

			while (en.MoveNext())
			{
				objHistory = en.Current;
				if ((objHistory.StampVersion == Version))
					return objHistory;
			}
			return null;
		}

		protected internal RegisterredApplicationHistory CreateMember(DataRow dr)
		{
			RegisterredApplicationHistory obj = this.m_Root.Factory.CreateRegisterredApplicationHistory(this.m_Root, this.m_Parent);
			if ((obj != null))
				obj.RefreshStamp(dr);

			return obj;
		}

		public class RegisterredApplicationHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public RegisterredApplicationHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public RegisterredApplicationHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					// Base items are DictionaryEntry values; the history object is the entry's
					// Value, while its Key is the version.
					return (RegisterredApplicationHistory)((DictionaryEntry)obj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
