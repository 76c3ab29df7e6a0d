/*
 * Loads and indexes the history entries of one parent object. Init stores the root and parent,
 * then fills the dictionary once from the rows that m_Root.Data.SelectHistoryIDs returns for the
 * parent's type and upper-cased ID. Each row becomes an entry through the root's factory and is
 * keyed by its StampVersion. Entries can then be found by position, by exact time stamp or by
 * version, and each lookup scans the values in turn.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix;

namespace AlnoLix.Tree
{
    public class ModelUserPermissionHistories :System.Collections.DictionaryBase
    {
        #region DICTIONARY METHODS AND PROPERTIES
        /// <summary>
        /// Points at this instance, so Contains and Add go through DictionaryBase's IDictionary
        /// implementation and its inner Hashtable.
        /// </summary>
        private IDictionary m_diction; 

        public bool Contains (long key) 
        {
            return m_diction.Contains(key);
        }
              
        #endregion //DICTIONARY METHODS AND PROPERTIES

        internal ModelUserPermissionHistories()
        {
            m_diction = this;
        }
        #region ADDITIONAL METHODS AND PROPERTIES

		/// <summary>
		/// Declares its own empty Clear, so calling it through this class's type leaves the loaded
		/// entries in place.
		/// </summary>
		public void Clear()
		{
		}

		private Root m_Root;
		private DataObjectBase m_Parent;

        /// <summary>
        /// A null Parent keeps whatever parent was stored before, so the first Init must supply one
        /// or GetMembers cannot build its query.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)        
        {
			m_Root = root;
			if (Parent != null) m_Parent = Parent;

            InitializeCollection();
        }

        /// <summary>
        /// Loads only while the collection is empty and returns true only when it did, so a second
        /// Init does not add the same rows again.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
			if (this.Count ==0) 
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
				ModelUserPermissionHistory objStamp;
				foreach (DataRow dr in dt.Rows)				
				{
					objStamp = this.CreateMember(dr);
					// Rows for which the factory returns no object are skipped.
					if (objStamp != null) AddMemberToCollection(objStamp);
				}
			}
			catch (Exception ee) 
			{
				throw ee;
			}
		}
		
        internal void AddMemberToCollection (ModelUserPermissionHistory Obj)
        {
			// Keys by StampVersion; Hashtable.Add throws ArgumentException if two rows have the
			// same version.
			m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion //ADDITIONAL METHODS AND PROPERTIES


        #region TYPED ENUMERATOR
        /// <summary>
        /// Walks the values until it reaches position index. Hashtable order is not insertion
        /// order, and an index outside the range returns null instead of throwing.
        /// </summary>
        public ModelUserPermissionHistory this[int index]
		{            
            get   
            {  
                int i=-1;
                foreach (ModelUserPermissionHistory item in m_diction.Values)
                {
                    i++;
                    if (i==index)
                    {
                        return item;
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// Being private, this typed wrapper is used only inside the class. It unwraps each
        /// DictionaryEntry to its value.
        /// </summary>
        private ModelUserPermissionHistoriesEnumerator GetEnumerator() 
		{
			return new ModelUserPermissionHistoriesEnumerator(base.GetEnumerator());
		}
		public class ModelUserPermissionHistoriesEnumerator 
		{	
			private System.Collections.IEnumerator baseEnumerator;
			public ModelUserPermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}
			public Boolean MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}
			public ModelUserPermissionHistory Current 
			{
				get 
				{
					object objValue = this.baseEnumerator.Current;
					return (ModelUserPermissionHistory)((System.Collections.DictionaryEntry)objValue).Value;
				}
			}		
			public void Reset() 
			{
				this.baseEnumerator.Reset();
			}	
		}            
        #endregion //TYPED ENUMERATOR
        #region ADDITIONAL METHODS AND PROPERTIES


		/// <summary>
		/// To get a user history
		/// </summary>
		public ModelUserPermissionHistory this[DateTime Index]
		{
			get
			{                

				return TimeStamp(Index);
			}
		} 

		/// <summary>
		/// To get a user stamp
		/// </summary>
		private ModelUserPermissionHistory TimeStamp(DateTime TimeStamp)
		{              
			ModelUserPermissionHistory objHist =null;

			foreach(ModelUserPermissionHistory item in m_diction.Values)
			{
				objHist = item;
				if (objHist != null)
				{
					if (objHist.StampTime.Equals(TimeStamp))
					{
						return objHist;
					}
				}
			}                
			return null;
		} 

		/// <summary>
		/// To get the user history object created with the property user history version
		/// </summary>
		public ModelUserPermissionHistory GetHistoryByVersion(int Version)
		{
			ModelUserPermissionHistory Hist = null;
                
			foreach(ModelUserPermissionHistory item in m_diction.Values)
			{
				Hist = item;
				if (Hist.StampVersion == Version)
				{
					return Hist;
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Builds an empty history object for the stored root and parent, then fills it from the
		/// row.
		/// </summary>
		protected internal ModelUserPermissionHistory CreateMember(DataRow dr)
		{
			ModelUserPermissionHistory objStamp = m_Root.Factory.CreateModelUserPermissionHistory(m_Root, m_Parent);
			if (objStamp != null) objStamp.RefreshStamp(dr); 
			return objStamp;
		}
		
		#endregion
    }
}
