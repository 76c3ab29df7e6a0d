/*
 * Holds the history entries of one parent data object in a hashtable keyed by each entry's
 * StampVersion. Init stores the Root and the parent and then fills the collection. The fill runs
 * only while it is empty: it asks m_Root.Data.SelectHistoryIDs for rows matching the parent's
 * object type and upper-case ID, and it turns each row into an entry through the factory. The
 * lookups by position, by exact timestamp and by version all walk the same typed enumerator from
 * the start, so each one costs time linear in the entry count.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkToolBarHistories: System.Collections.DictionaryBase
	{
        /// <summary>
        /// Points at this same instance through its IDictionary interface, so Add and Contains go
        /// through DictionaryBase's explicit implementation and its OnValidate/OnInsert hooks. A
        /// duplicate key there throws ArgumentException.
        /// </summary>
        private IDictionary m_diction;

        Root m_Root;
        DataObjectBase m_Parent;

        internal VisualFrameworkToolBarHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with an empty body, so calling Clear on this type leaves
        /// every entry in place.
        /// </summary>
        public new void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            // A null Parent keeps whatever parent an earlier Init stored.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Loads only when empty and returns true only in that case. Because Clear removes
            // nothing, a second Init on a filled collection does not query again.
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

                VisualFrameworkToolBarHistory Obj;

                foreach (DataRow dr in dt.Rows)
                {
                    Obj = this.CreateMember(dr);
                    // A null result from the factory is skipped rather than added.
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(VisualFrameworkToolBarHistory Obj)
        {
            // The key is the entry's StampVersion, so two rows with the same version make Add
            // throw.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public VisualFrameworkToolBarHistory this[int index]
        {
            get
            {
                // Counts enumerated entries from -1 so the first one is index 0. Hashtable order
                // is not insertion order, so index 0 is not necessarily the lowest version; a
                // negative or too-large index returns null.
                int i = -1;
                VisualFrameworkToolBarHistory Obj = null;

                VisualFrameworkToolBarHistoriesEnumerator Enumerator = this.GetEnumerator();

                while (Enumerator.MoveNext())
                {
                    i++;
                    Obj = Enumerator.Current;

                    if (i == index)
                    {
                        return Obj;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Being private, this typed wrapper is used only inside the class; a foreach from outside
        /// still gets the base enumerator's DictionaryEntry items.
        /// </summary>
        private new VisualFrameworkToolBarHistoriesEnumerator GetEnumerator()
        {
            return new VisualFrameworkToolBarHistoriesEnumerator(base.GetEnumerator());
        }

        public VisualFrameworkToolBarHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        VisualFrameworkToolBarHistory TimeStamp(DateTime TimeStamp)
		{
            VisualFrameworkToolBarHistory Obj = null;
            VisualFrameworkToolBarHistoriesEnumerator Enumerator = GetEnumerator();
			while(Enumerator.MoveNext()) 
				{
                Obj = Enumerator.Current;

                if (Obj != null)
				{
                    // Needs an exact DateTime match, down to the tick; the first match found is
                    // returned, and null if none.
                    if (Obj.StampTime.Equals(TimeStamp))
					{
						return Obj;
					}
				}
			}

			return null;
		}

        public VisualFrameworkToolBarHistory GetHistoryByVersion(int Version)
		{
            VisualFrameworkToolBarHistory Obj = null;
            VisualFrameworkToolBarHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                Obj = Enumerator.Current;
                // Linear scan; returns the first entry whose StampVersion equals Version, or null.
                if (Obj.StampVersion == Version)
				{
                    return Obj;
				}
            }

			return null;
		}


        /// <summary>Create an object (Member) of the collection dynamically based on a DataRow.</summary>
        /// <param name="dr">The DataRow used to create the object (Member)</param>
        /// <returns>Returns a object (Member) or null</returns>
        protected internal VisualFrameworkToolBarHistory CreateMember(DataRow dr)
        {
            VisualFrameworkToolBarHistory Obj = m_Root.Factory.CreateVisualFrameworkToolBarHistory(m_Root, m_Parent);

            if (Obj != null)
            {
                // RefreshStamp gets the row before the object is returned, and
                // AddMemberToCollection then reads StampVersion from it as the key.
                Obj.RefreshStamp(dr);
            }

            return Obj;

        }    
/// <summary>
/// Adapts the hashtable enumerator so Current yields the typed history object instead of a
/// DictionaryEntry.
/// </summary>
public class VisualFrameworkToolBarHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public VisualFrameworkToolBarHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public VisualFrameworkToolBarHistory Current
            {
                get
                {
                    // Reading Current before MoveNext, or after it returned false, throws
                    // InvalidOperationException from the underlying enumerator.
                    object o = baseEnumerator.Current;
                    return (VisualFrameworkToolBarHistory)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
