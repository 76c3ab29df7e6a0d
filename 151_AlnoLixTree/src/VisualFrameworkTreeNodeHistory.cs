/*
 * Holds the history entries of one tree node in a hashtable keyed by each entry's StampVersion.
 * Init records the Root and the parent, then fills the collection only while it is empty: each row
 * from m_Root.Data.SelectHistoryIDs, queried by the parent's object type and upper-case ID, is
 * turned into an entry through the factory. Lookups by position, exact timestamp or version each
 * rescan the entries with the typed enumerator, at linear cost.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkTreeNodeHistories: System.Collections.DictionaryBase
	{
        /// <summary>
        /// The same instance seen as IDictionary, so adds pass through DictionaryBase's explicit
        /// IDictionary members and its validation hooks; adding an existing key throws
        /// ArgumentException.
        /// </summary>
        private IDictionary m_diction;

        Root m_Root;
        DataObjectBase m_Parent;

        internal VisualFrameworkTreeNodeHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// The empty body hides DictionaryBase.Clear, so calling Clear on this type keeps all
        /// entries.
        /// </summary>
        public new void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            // Passing null keeps the parent stored by a previous Init.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Queries only when empty and returns true only then; with Clear removing nothing, a
            // repeated Init does not fetch again.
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

                VisualFrameworkTreeNodeHistory Obj;

                foreach (DataRow dr in dt.Rows)
                {
                    Obj = this.CreateMember(dr);
                    // Rows for which the factory returns null are left out.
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

        internal void AddMemberToCollection(VisualFrameworkTreeNodeHistory Obj)
        {
            // StampVersion is the key, so rows sharing a version make Add throw.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public VisualFrameworkTreeNodeHistory this[int index]
        {
            get
            {
                // Starts at -1 so the first enumerated entry is index 0. Order follows the
                // hashtable, not the versions or the query, and an index that is negative or past
                // the end yields null.
                int i = -1;
                VisualFrameworkTreeNodeHistory Obj = null;

                VisualFrameworkTreeNodeHistoriesEnumerator Enumerator = this.GetEnumerator();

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
        /// Private, so only code inside this class gets the typed wrapper; an outside foreach still
        /// enumerates DictionaryEntry items.
        /// </summary>
        private new VisualFrameworkTreeNodeHistoriesEnumerator GetEnumerator()
        {
            return new VisualFrameworkTreeNodeHistoriesEnumerator(base.GetEnumerator());
        }

        public VisualFrameworkTreeNodeHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        VisualFrameworkTreeNodeHistory TimeStamp(DateTime TimeStamp)
		{
            VisualFrameworkTreeNodeHistory Obj = null;
            VisualFrameworkTreeNodeHistoriesEnumerator Enumerator = GetEnumerator();
			while(Enumerator.MoveNext()) 
				{
                Obj = Enumerator.Current;

                if (Obj != null)
				{
                    // Matches the DateTime exactly, tick for tick, and returns the first hit or
                    // null.
                    if (Obj.StampTime.Equals(TimeStamp))
					{
						return Obj;
					}
				}
			}

			return null;
		}

        public VisualFrameworkTreeNodeHistory GetHistoryByVersion(int Version)
		{
            VisualFrameworkTreeNodeHistory Obj = null;
            VisualFrameworkTreeNodeHistoriesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                Obj = Enumerator.Current;
                // Scans every entry and returns the first whose StampVersion equals Version, or
                // null when none does.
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
        protected internal VisualFrameworkTreeNodeHistory CreateMember(DataRow dr)
        {
            VisualFrameworkTreeNodeHistory Obj = m_Root.Factory.CreateVisualFrameworkTreeNodeHistory(m_Root, m_Parent);

            if (Obj != null)
            {
                // The row reaches RefreshStamp first, and the caller then uses the object's
                // StampVersion as its dictionary key.
                Obj.RefreshStamp(dr);
            }

            return Obj;

        }    
/// <summary>
/// Wraps the hashtable enumerator so Current returns the typed history entry taken from each
/// DictionaryEntry's Value.
/// </summary>
public class VisualFrameworkTreeNodeHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public VisualFrameworkTreeNodeHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public VisualFrameworkTreeNodeHistory Current
            {
                get
                {
                    // As with any Hashtable enumerator, reading Current before MoveNext or past
                    // the end throws InvalidOperationException.
                    object o = baseEnumerator.Current;
                    return (VisualFrameworkTreeNodeHistory)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
