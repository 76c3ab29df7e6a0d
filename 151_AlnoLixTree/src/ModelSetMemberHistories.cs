/*
 * Gathers the history entries stored for one parent object into a dictionary keyed by
 * StampVersion. Init records the root and parent; then, if nothing is loaded yet, it fetches the
 * parent's history rows from the root's Data by object type and upper-case identification. For
 * each row, the factory builds an entry and RefreshStamp fills it. Position, time and version
 * lookups all walk the values through a typed enumerator over DictionaryBase, so each is a linear
 * scan.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree{
    public class ModelSetMemberHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Points at this same instance, so Add runs through DictionaryBase's IDictionary
        /// implementation with its validation and insert hooks.
        /// </summary>
        System.Collections.IDictionary m_diction;				
        AlnoLix.Tree.Root m_Root;
        DataObjectBase m_Parent;

	    internal ModelSetMemberHistories()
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
            // Passing null leaves the previously stored parent in place; the load below needs
            // m_Parent set, or it throws on the first call.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // Only an empty dictionary is loaded, which keeps a second Init from re-adding keys;
            // an empty history means the query repeats on every call.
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
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ModelSetMemberHistory obj;	
                foreach (DataRow dr in dt.Rows)
                {
                    // A null result from CreateMember is not added.
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (System.Exception e)
            {				
                throw e;
            }
        }
        internal void AddMemberToCollection(ModelSetMemberHistory Obj)
        {
            // StampVersion is the key; a duplicate version throws ArgumentException and stops the
            // load, keeping the entries already added.
            m_diction.Add(Obj.StampVersion, Obj);									
        }
        /// <summary>
        /// Counts entries in hashtable enumeration order and returns the one at the zero-based
        /// index; that order is not tied to version. Out-of-range indexes return null, e.g. index 5
        /// on a two-entry collection.
        /// </summary>
        public ModelSetMemberHistory this[int index]
        {
            get
            {
                // The first MoveNext brings this from -1 to 0.
                int counter = -1;
                AlnoLix.Tree.ModelSetMemberHistory obj = null;
                ModelSetMemberHistories.ModelSetMemberHistoriesEnumerator enumObj = GetEnumerator();
                while(enumObj.MoveNext())
                {
                    counter ++;
                    obj = enumObj.Current;
                    if (counter == index)
                    {
                        return obj;
                    }
                }
                return null;
            }
        }
        private ModelSetMemberHistories.ModelSetMemberHistoriesEnumerator GetEnumerator()
        {
            return new ModelSetMemberHistories.ModelSetMemberHistoriesEnumerator(base.GetEnumerator());
        }
        public ModelSetMemberHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Returns the first entry whose StampTime is equal to the given time, otherwise null.
        /// </summary>
        private ModelSetMemberHistory TimeStamp(DateTime TimeStamp)
        {
            ModelSetMemberHistory dwobj = null;
            ModelSetMemberHistories.ModelSetMemberHistoriesEnumerator enumObj = GetEnumerator();
            while (enumObj.MoveNext())
            {
                dwobj = enumObj.Current;

                 if (dwobj!= null)
                 {
                     if (dwobj.StampTime.Equals(TimeStamp))
                     {
                         return dwobj;
                     }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry found whose StampVersion matches, otherwise null.
        /// </summary>
        public ModelSetMemberHistory GetHistoryByVersion(int Version)
        {
            ModelSetMemberHistory dwobj = null;
            ModelSetMemberHistories.ModelSetMemberHistoriesEnumerator enumObj = GetEnumerator();
            while (enumObj.MoveNext())
            {
                dwobj = enumObj.Current;

                if (dwobj.StampVersion == Version)
                {
                    return dwobj;
                }
            }
            return null;
        }
        protected internal ModelSetMemberHistory CreateMember(DataRow dr)
        {
            ModelSetMemberHistory obj = m_Root.Factory.CreateModelSetMemberHistory(m_Root, m_Parent);
            if (obj != null)
            {
                // Fills the stamp from the row; GetMembers then uses its StampVersion as the key.
                obj.RefreshStamp(dr);
            }
            return obj;
        }
        /// <summary>
        /// Typed view over the dictionary enumerator: Current unwraps the DictionaryEntry value,
        /// and MoveNext must have returned true first.
        /// </summary>
        public class ModelSetMemberHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ModelSetMemberHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ModelSetMemberHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // The Value of the DictionaryEntry is cast to the history type.
                    return ((ModelSetMemberHistory)((System.Collections.DictionaryEntry)(obj)).Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
