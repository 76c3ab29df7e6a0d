/*
 * Loads and serves the history records of one parent data object, keyed by StampVersion. Init
 * records the root and parent and triggers a single load while the collection is empty. Each
 * history row returned by the root's data layer becomes a member built by the root's factory and
 * filled from that row. Callers then read members by enumeration position, exact stamp time or
 * version, each lookup walking every entry in turn.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkMenuActionHistories : DictionaryBase
	{
		/// <summary>
		/// Refers to this object through IDictionary, so Add and Contains use DictionaryBase's
		/// explicit implementation over its inner hashtable.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
	    internal VisualFrameworkMenuActionHistories()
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
			// A null Parent leaves any earlier parent in place; both fields are needed by
			// GetMembers.
			m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
           // Loading runs only on an empty collection; a later Init on a filled one keeps its
           // entries.
           if (Count == 0)
            {
				GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get all instances objects and populate the instances collection with them.
		/// </summary>
		private void GetMembers()
		{
    		try
            {
				// Asks for history rows by the parent's object type and its identification text in
				// upper case; each row yields one member through CreateMember, and a null member
				// is skipped.
				DataTable allItems = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in allItems.Rows)
                {
					VisualFrameworkMenuActionHistory newObject = CreateMember(dr);
                    if (newObject != null)
                    {
                        AddMemberToCollection(newObject);
                    }
				}
			}
            catch (Exception ex)
            {
				throw ex;
			}
		}
		
		/// <summary>
		/// Adds a member to the internal collection.
		/// </summary>
        internal void AddMemberToCollection(VisualFrameworkMenuActionHistory Obj)
		{
			// StampVersion is the key, so two rows with the same version make the inner hashtable
			// throw ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		
		/// <summary>
		/// Gets the type VisualFrameworkMenuActionHistory at the specified index.
		/// </summary>
        public VisualFrameworkMenuActionHistory this[int index]
		{
			get
			{
				// Position 0 is the first entry the hashtable enumerator yields, which need not be
				// the first added; negative or too large indexes return null.
				int i = -1;
				VisualFrameworkMenuActionHistory rValue = null;

				VisualFrameworkMenuActionHistoriesEnumerator en = GetEnumerator();
				while (en.MoveNext())
				{
					i++;
					rValue = en.Current;
					if (i == index)
					{
						return rValue;
					}
				}
				return null;
			}
		}

		private VisualFrameworkMenuActionHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkMenuActionHistoriesEnumerator(base.GetEnumerator());
		}
		public VisualFrameworkMenuActionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		private VisualFrameworkMenuActionHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkMenuActionHistory rValue = null;

			VisualFrameworkMenuActionHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				rValue = en.Current;
				if (rValue != null)
				{
					// Equality is by ticks, so only an exact stamp matches, and the first matching
					// entry is returned.
					if (rValue.StampTime.Equals(TimeStamp))
					{
						return rValue;
					}
				}
			}

			return null;
		}
		public VisualFrameworkMenuActionHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkMenuActionHistory rValue = null;

			VisualFrameworkMenuActionHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				rValue = en.Current;
				if (rValue.StampVersion == Version)
				{
					return rValue;
				}
			}
			return null;
		}
		protected internal VisualFrameworkMenuActionHistory CreateMember(DataRow dr)
		{
			VisualFrameworkMenuActionHistory newObject = m_Root.Factory.CreateVisualFrameworkMenuActionHistory(m_Root,m_Parent);
			if( newObject != null )
			{
				// RefreshStamp fills the member's stamp data from the row; a null from the factory
				// is passed back unchanged.
				newObject.RefreshStamp(dr);
			}
			return newObject;
		}
		public class VisualFrameworkMenuActionHistoriesEnumerator 
		{
			private IEnumerator baseEnumerator;
			public VisualFrameworkMenuActionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
            public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkMenuActionHistory Current
			{
				get
				{
					// Hashtable enumeration yields DictionaryEntry items whose Value holds the
					// stored member.
					var rValue = (DictionaryEntry)baseEnumerator.Current;
					return (VisualFrameworkMenuActionHistory)(rValue.Value);
				}
            }
            public void Reset()
            {
            	baseEnumerator.Reset();
			}
		}
	}
}
