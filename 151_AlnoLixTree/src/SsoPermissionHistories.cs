/*
 * Loads and indexes the stamp histories of the parent object passed to Init, storing them under
 * their StampVersion. The first Init on an empty collection runs GetMembers. GetMembers reads
 * history rows for the parent's type and upper-cased ID and has CreateMember build each entry
 * through the Root factory. Entries are then found by enumeration position, exact stamp time or
 * version number.
 */
using System;
using System.Data;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the SsoPermissionHistory in the TORVODEX Domain Framework.
	/// </summary>
	/// <remarks>
	/// History of SsoPermission
	/// </remarks>
	public class SsoPermissionHistories : System.Collections.DictionaryBase
	{
		internal SsoPermissionHistories()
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
				m_Parent = Parent;

			InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// Loading happens only while the dictionary is empty; a repeated Init returns false
			// and keeps the existing entries.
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
                // m_Parent must have been given to Init at some point. Otherwise the calls on it
                // throw NullReferenceException.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
				{
					SsoPermissionHistory t = CreateMember(dr);
					if (t != null)
						AddMemberToCollection(t);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(SsoPermissionHistory Obj)
		{
			// Adding a second entry with an existing StampVersion throws ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		public SsoPermissionHistory this[int index]
		{
			get
			{
				// For example, index 0 returns the first entry in Hashtable enumeration order. A
				// negative index or one past the end returns null.
				int i = -1;
				SsoPermissionHistory obj = null;

				SsoPermissionHistoriesEnumerator enume = this.GetEnumerator();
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
		private SsoPermissionHistoriesEnumerator GetEnumerator()
		{
			return new SsoPermissionHistoriesEnumerator(base.GetEnumerator());
		}
		public class SsoPermissionHistoriesEnumerator
		{
			#region Declarations
			private System.Collections.IEnumerator baseEnumerator;
			#endregion //Declarations

			#region Implementation
			public SsoPermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoPermissionHistory Current
			{
				get
				{
					object obj;
					obj = baseEnumerator.Current;
					// Current unwraps the DictionaryEntry from the base enumerator and returns its
					// Value as the history.
					return (SsoPermissionHistory)(((System.Collections.DictionaryEntry)(obj)).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
			#endregion //Implementation
		}

		public SsoPermissionHistory this[System.DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private SsoPermissionHistory TimeStamp(System.DateTime TimeStamp)
		{
			SsoPermissionHistory obj;
			SsoPermissionHistoriesEnumerator enume = this.GetEnumerator();
			while (enume.MoveNext() )
			{
				obj = enume.Current;
				if (obj != null)
				{
					// Only an exact tick match counts; the first hit is returned, or null if none
					// matches.
					if (obj.StampTime.Equals(TimeStamp))
					{
						return obj;
					}
				}
			}
			return null;
		}

		public SsoPermissionHistory GetHistoryByVersion(int Version)
		{
			SsoPermissionHistory obj;
			SsoPermissionHistoriesEnumerator enume = this.GetEnumerator();
			while (enume.MoveNext())
			{
				obj = enume.Current;
				// Entries can never be null here, since adding one reads its StampVersion first.
				if (obj.StampVersion == Version)
				{
					return obj;
				}
			}
			return null;
		}

		protected internal SsoPermissionHistory CreateMember(DataRow dr)
		{
			SsoPermissionHistory anSsoPermission = m_Root.Factory.CreateSsoPermissionHistory(m_Root, m_Parent);

			if (anSsoPermission != null)
				anSsoPermission.RefreshStamp(dr);
			return anSsoPermission;
		}

		#region Declarations
		private System.Collections.IDictionary m_diction;
		Root m_Root;
        DataObjectBase m_Parent;
		#endregion //Declarations
	}
}
