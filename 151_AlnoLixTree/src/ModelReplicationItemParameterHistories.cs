using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelReplicationItemParameterHistories.
	/// </summary>
    public class ModelReplicationItemParameterHistories : DictionaryBase
    {
        private IDictionary m_diction;       
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ModelReplicationItemParameterHistories()
		{
			// Keeps the base dictionary as an IDictionary so entries can be added and looked up
			// with keys of any type.
			m_diction = this;
		}

		/// <summary>
		/// Entries are keyed by StampVersion; this overload boxes a long, so it only finds keys
		/// stored with that same type.
		/// </summary>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

   
        /// <summary>
		/// Does nothing; the loaded history items are kept.
		/// </summary>
		public new void Clear()
		{
		}

        /// <summary>
        /// A null Parent does not replace an earlier parent; GetMembers then uses whatever parent
        /// was already set.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

			if ( Parent != null )
				m_Parent = Parent;

            InitializeCollection();
		}

        protected  virtual bool InitializeCollection()
		{
            // Loads only while the collection is empty, so a second Init call does not load the
            // rows again, and Clear does nothing to change that.
            if ( Count==0 )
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
                // Only history IDs and stamps are read here; each entry loads its own fields
                // later, when one of its properties is first read.
                DataTable dt = m_Root.Data.SelectHistoryIDs( m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                
                ModelReplicationItemParameterHistory obj;

                foreach( DataRow dr in dt.Rows ) 
                    {
                        obj = CreateMember(dr);

                        if ( obj != null ) 
                        {
                            AddMemberToCollection(obj);
                        }
                    }
            }
            catch(Exception err)
            {
                throw err;
            }
        }

        internal void AddMemberToCollection(ModelReplicationItemParameterHistory Obj)
		{
			// Two rows with the same StampVersion make Add throw, and the whole load stops at that
			// row.
			m_diction.Add(Obj.StampVersion, Obj);
		}


        /// <summary>
        /// Enumerator for the History by index of the history, it goes from last to first.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
    public ModelReplicationItemParameterHistory this[int index] 
		{
			get 
			{
				// Index 0 is the first entry the dictionary returns; an index out of range,
				// including a negative one, gives null.
				int i = -1 ;
                ModelReplicationItemParameterHistory coh = null;

                ModelReplicationItemParameterHistoriesEnumerator enumerator = this.GetEnumerator();

				while (enumerator.MoveNext()) 
				{
					i++;
					coh = enumerator.Current ;
					if (i==index)
					{
						return coh;
					}
				}      

				return null;
			}
		}
        /// <summary>
        /// Enumerator for the History
        /// </summary>
        /// <returns></returns>
        private ModelReplicationItemParameterHistoriesEnumerator GetEnumerator() 
		{
			return new ModelReplicationItemParameterHistoriesEnumerator(base.GetEnumerator());
		}

        /// <summary>
        /// Enumerator for the list by Timestamp, it goes from last to first
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public ModelReplicationItemParameterHistory this[System.DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index);
			}
		}


        private ModelReplicationItemParameterHistory TimeStamp(System.DateTime TimeStamp) 
		{
			ModelReplicationItemParameterHistory coh = null;

            ModelReplicationItemParameterHistoriesEnumerator enumerator = GetEnumerator();

			while (enumerator.MoveNext()) 
			{
				
				coh = enumerator.Current ;
				if (coh!=null)
				{
					// Matches the exact DateTime only; a time that falls between two stamps finds
					// nothing and returns null.
					if (coh.StampTime.Equals(TimeStamp))
					{
						return coh;
					}
				}
			} 

			return null;
		}

        public ModelReplicationItemParameterHistory GetHistoryByVersion(int Version) 
		{
            ModelReplicationItemParameterHistory coh = null;

            ModelReplicationItemParameterHistoriesEnumerator enumerator = GetEnumerator();

			while (enumerator.MoveNext()) 
			{
				coh = enumerator.Current ;
				// A linear scan; the lookup is by version number without using the dictionary key.
				if (coh.StampVersion ==Version)
				{
					return coh;
				}
			} 

			return null;

		}

		/// <summary>
		/// Contructor for Create objects of this class and associate th fields to the datarow
		/// </summary>
		/// <param name="dr">Which datarow</param>
		/// <returns></returns>
        protected internal ModelReplicationItemParameterHistory CreateMember(DataRow dr)
		{
            ModelReplicationItemParameterHistory obj = m_Root.Factory.CreateModelReplicationItemParameterHistory( m_Root, m_Parent );
			if ( obj !=null )
				obj.RefreshStamp(dr);
			return obj ;
		}

        /// <summary>
        /// Enumerator class for ModelReplicationItemParameterHistories.
        /// </summary>
        public class ModelReplicationItemParameterHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            /// <summary>
            /// set the enumerator
            /// </summary>
            /// <param name="baseEnum"></param>
            public ModelReplicationItemParameterHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            /// <summary>
            /// Move to the next one
            /// </summary>
            /// <returns></returns>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            /// <summary>
            /// Current enumarator item
            /// </summary>
            public ModelReplicationItemParameterHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each item of the base enumerator is a DictionaryEntry, and its Value is the
                    // history object.
                    return (ModelReplicationItemParameterHistory)((DictionaryEntry)o).Value;
                }
            }
            /// <summary>
            /// Place the current enumerator position at the first position
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
