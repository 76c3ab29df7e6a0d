using System;
using System.Data;
using System.Collections;
using Tree = AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// History records of a rule, keyed by StampVersion. The key type is whatever StampVersion
    /// returns, so Contains(long) finds an entry only if that type is long as well.
    /// </summary>
    public class ModelRuleHistories : DictionaryBase
    {
        IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ModelRuleHistories()
        {
            // The dictionary view of this object is kept so that items can be added and looked up
            // through IDictionary.
            this.m_diction = this;
        }
        /// <summary>
		/// returns whether or not a key exists
		/// </summary>
		/// <param name="key">primary key of object to look for</param>
		/// <returns>returns whether or not a key exists</returns>
		public bool Contains(long key) 
		{
			return m_diction.Contains(key);
		}
		/// <summary>
		/// This hides DictionaryBase.Clear and does nothing, so entries stay in the collection.
		/// </summary>
		public void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root=root;
            if (Parent != null)
                m_Parent = Parent;
			this.InitializeCollection();
		}
		/// <summary>
		/// Loads only while the collection is empty; calling Init again on a filled collection does
		/// not reload it.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			//if already initialized, return false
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
		        //data
		        System.Data.DataTable dt;
		        ModelRuleHistory Obj;
		        // History rows are selected by the parent's object type and its upper-cased ID, so
		        // Parent must be set before Init.
		        dt=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
		        foreach (DataRow dr in dt.Rows)
		        {
		            Obj = CreateMember(dr);
		            if(Obj!=null) AddMemberToCollection(Obj);
		        }
		    }
		    catch (Exception e)
		    {
		        // Rethrowing with throw e resets the stack trace to this line.
		        throw e;
		    }
		}

		internal void AddMemberToCollection(ModelRuleHistory Obj)
		{
			// Add throws if two rows share a StampVersion.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Returns an object from this collection according to the index
		/// </summary>
		public ModelRuleHistory this[int index]
		{
			get
			{
				
				int i=-1;
                ModelRuleHistory Obj = null;
				ModelRuleHistoriesEnumerator enumerator = GetEnumerator();
				while(enumerator.MoveNext())
				{
					i++;
					Obj = enumerator.Current;
					if(i == index)
						return Obj;
					
				}
				return null;
			}
		}

		/// <summary>
		/// Returns an enumerator to iterate through this collection
		/// </summary>
		/// <returns>An enumerator</returns>
		private ModelRuleHistoriesEnumerator GetEnumerator() 
		{
			return new ModelRuleHistoriesEnumerator(base.GetEnumerator());
		}
		
		public class ModelRuleHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="baseEnum">An enumerator</param>
			public ModelRuleHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			
			/// <summary>
			/// Moves to the next item (if any)
			/// </summary>
			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// The currently enumerated object
			/// </summary>
			public ModelRuleHistory Current 
			{
				get 
				{
					object settingHashtable = baseEnumerator.Current;
					return (ModelRuleHistory) ((DictionaryEntry)settingHashtable).Value;
				}
			}
			
			/// <summary>
			/// Resets the enumerator
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

        /// <summary>
        /// Returns an object from this collection according to the timestamp (Date and Time)
        /// </summary>

        public ModelRuleHistory this[DateTime Index]
        {
            get
            {
                return(this.TimeStamp(Index));
            }
        }

        /// <summary>
        /// Matches the stamp time exactly, so the time passed in must equal the stored one to the
        /// smallest unit.
        /// </summary>
        private ModelRuleHistory TimeStamp(DateTime TimeStamp)
        {
            ModelRuleHistory Obj = null;
            ModelRuleHistoriesEnumerator enumerator = this.GetEnumerator();
            while(enumerator.MoveNext())
            {
                Obj = enumerator.Current;
                if (Obj != null)
                    if(Obj.StampTime.Equals(TimeStamp))
                        return Obj;
            }

            return null;
        }
        public ModelRuleHistory GetHistoryByVersion(int Version)
            {
                ModelRuleHistory Obj = null;
                ModelRuleHistoriesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Obj = enumerator.Current;
                    if (Obj.StampVersion == Version)
                        return Obj;
                }

                return null;
            }

        /// <summary>
        /// Only the stamp fields are filled here; the record's members are read later, when they
        /// are first accessed.
        /// </summary>
        protected internal ModelRuleHistory CreateMember(DataRow dr)
        {
            ModelRuleHistory Obj = m_Root.Factory.CreateModelRuleHistory(this.m_Root, this.m_Parent);
            if (Obj != null)
                Obj.RefreshStamp(dr);
            return Obj;
        }
    }
}
