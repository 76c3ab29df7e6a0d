/*
 * Builds the history list of one parent object as a dictionary whose keys are StampVersion values.
 * Init saves the root and parent and fills the collection only when it is empty. It does this by
 * querying the root's Data with the parent's object type and upper-case identification, then
 * turning each row into an entry via the factory and RefreshStamp. Index, time and version lookups
 * go through a typed enumerator that unpacks DictionaryEntry values, scanning linearly.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree{
    public class ModelTableHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// The instance itself as IDictionary, so inserts run through DictionaryBase's hooks before
        /// reaching the inner Hashtable.
        /// </summary>
        System.Collections.IDictionary m_diction;				
        AlnoLix.Tree.Root m_Root;
        DataObjectBase m_Parent;

	    internal ModelTableHistories()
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
            // A null argument keeps the earlier parent; GetMembers needs a non-null m_Parent, so
            // the first Init must supply one.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // Loads only when empty, so repeated Init calls do not re-add keys; an object without
            // history is queried again each time. Returns true when loading ran.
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
                ModelTableHistory obj;	
                foreach (DataRow dr in dt.Rows)
                {
                    // Entries the factory does not create, returned as null, are skipped.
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
        internal void AddMemberToCollection(ModelTableHistory Obj)
        {
            // Stored under StampVersion; a repeated version throws ArgumentException, ending the
            // load with the earlier entries still present.
            m_diction.Add(Obj.StampVersion, Obj);									
        }
        /// <summary>
        /// Returns the entry at a zero-based position in the Hashtable's enumeration order, not in
        /// version order; any position outside 0 to Count - 1 returns null.
        /// </summary>
        public ModelTableHistory this[int index]
        {
            get
            {
                // Set to -1 so the first MoveNext makes it 0.
                int counter = -1;
                AlnoLix.Tree.ModelTableHistory obj = null;
                ModelTableHistories.ModelTableHistoriesEnumerator enumObj = GetEnumerator();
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
        private ModelTableHistories.ModelTableHistoriesEnumerator GetEnumerator()
        {
            return new ModelTableHistories.ModelTableHistoriesEnumerator(base.GetEnumerator());
        }
        public ModelTableHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Returns the first entry whose StampTime equals the given value exactly, else null.
        /// </summary>
        private ModelTableHistory TimeStamp(DateTime TimeStamp)
        {
            ModelTableHistory dwobj = null;
            ModelTableHistories.ModelTableHistoriesEnumerator enumObj = GetEnumerator();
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
        /// Returns the first entry with a matching StampVersion, else null.
        /// </summary>
        public ModelTableHistory GetHistoryByVersion(int Version)
        {
            ModelTableHistory dwobj = null;
            ModelTableHistories.ModelTableHistoriesEnumerator enumObj = GetEnumerator();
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
        protected internal ModelTableHistory CreateMember(DataRow dr)
        {
            ModelTableHistory obj = m_Root.Factory.CreateModelTableHistory(m_Root, m_Parent);
            if (obj != null)
            {
                // The stamp is filled here so GetMembers can key the entry by its StampVersion.
                obj.RefreshStamp(dr);
            }
            return obj;
        }
        /// <summary>
        /// Wraps DictionaryBase's enumerator: MoveNext and Reset are forwarded, and Current is
        /// valid only after MoveNext returns true.
        /// </summary>
        public class ModelTableHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;
            public ModelTableHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ModelTableHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // Casts the DictionaryEntry and then its Value to the history type.
                    return ((ModelTableHistory)((System.Collections.DictionaryEntry)(obj)).Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
