/*
 * Gathers the history records belonging to one parent data object into a dictionary keyed by
 * StampVersion. Init sets the root and parent, and the collection loads only while empty. The
 * loaded rows come from the root's data layer, and the root's factory builds one member per row.
 * Members are found by enumeration position, exact stamp time or version through the nested
 * enumerator, which unwraps each hashtable entry.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkMenuHistories : DictionaryBase
	{
		/// <summary>
		/// Self-reference typed as IDictionary, so Add and Contains pass through DictionaryBase's
		/// explicit interface members to the inner hashtable.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
	    internal VisualFrameworkMenuHistories()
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
			// Passing null for Parent keeps any parent set before; GetMembers needs both fields
			// set.
			m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
           // A collection that already holds entries is not reloaded, and this returns false.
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
				DataTable allItems = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in allItems.Rows)
                {
					VisualFrameworkMenuHistory newObject = CreateMember(dr);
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
        internal void AddMemberToCollection(VisualFrameworkMenuHistory Obj)
		{
			// Adding a second member with an existing StampVersion makes the inner hashtable throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		
		/// <summary>
		/// Gets the type VisualFrameworkMenuHistory at the specified index.
		/// </summary>
        public VisualFrameworkMenuHistory this[int index]
		{
			get
			{
				// Counting from -1 gives the first enumerated entry position 0; order is the
				// hashtable's, not insertion or version order, and an index past the end returns
				// null.
				int i = -1;
				VisualFrameworkMenuHistory rValue = null;

				VisualFrameworkMenuHistoriesEnumerator en = GetEnumerator();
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

		private VisualFrameworkMenuHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkMenuHistoriesEnumerator(base.GetEnumerator());
		}
		public VisualFrameworkMenuHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		private VisualFrameworkMenuHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkMenuHistory rValue = null;

			VisualFrameworkMenuHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				rValue = en.Current;
				if (rValue != null)
				{
					// Matches by DateTime ticks, so stamps differing by one tick do not match.
					if (rValue.StampTime.Equals(TimeStamp))
					{
						return rValue;
					}
				}
			}

			return null;
		}
		public VisualFrameworkMenuHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkMenuHistory rValue = null;

			VisualFrameworkMenuHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				rValue = en.Current;
				// Walks every entry and returns null when no member carries the requested version.
				if (rValue.StampVersion == Version)
				{
					return rValue;
				}
			}
			return null;
		}
		protected internal VisualFrameworkMenuHistory CreateMember(DataRow dr)
		{
			VisualFrameworkMenuHistory newObject = m_Root.Factory.CreateVisualFrameworkMenuHistory(m_Root,m_Parent);
			if( newObject != null )
			{
				newObject.RefreshStamp(dr);
			}
			return newObject;
		}
		public class VisualFrameworkMenuHistoriesEnumerator 
		{
			private IEnumerator baseEnumerator;
			public VisualFrameworkMenuHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
            public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkMenuHistory Current
			{
				get
				{
					// Each hashtable item is a DictionaryEntry whose Value is the stored member.
					var rValue = (DictionaryEntry)baseEnumerator.Current;
					return (VisualFrameworkMenuHistory)(rValue.Value);
				}
            }
            public void Reset()
            {
            	baseEnumerator.Reset();
			}
		}
	}
}
