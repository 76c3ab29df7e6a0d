using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data .Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Version history of one SQL list parent, keyed by StampVersion. Enumeration follows the
    /// hashtable's own order, not version order.
    /// </summary>
    [Serializable()]
    public class ModelSQLListHistories : DictionaryBase
    {
        /// <summary>
        /// Contains the base IDictionary.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;

        private DataObjectBase m_Parent = null;
  
        //
        // Summary:
        // Constructor.

        internal ModelSQLListHistories()
        {
            // Uses the IDictionary view of this instance, which shares the base hashtable.
            m_diction = this;
        }

        /// <summary>
        /// Determines whether the Collection contains the key.
        /// </summary>
        /// <param name="key">
        /// The object to locate.
        /// </param>
        /// 
        /// <returns></returns>
        /// <remarks>
        /// This method simply calls the inner hashtable.ContainsKey(System.Object key).
        /// </remarks>
        public bool Contains(long key)
        {
             // The key is boxed as a long and only matches stored keys of the same boxed type.
             return m_diction.Contains(key);
        }

        /// <summary>
        /// Hides the base Clear; the collection is left unchanged.
        /// </summary>
        public new void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps the earlier parent. Loading happens only when the collection is
        /// empty.
        /// </summary>
        public void Init(Root root,  DataObjectBase Parent) {

            m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();

        }

        /// <summary>
        /// Initializes the collection.
        /// Called first time the collection is accessed, 
        /// allowing classes that inherit this one to load the collection with minimal impact.
        /// </summary>
        /// <returns>
        /// Returns true if the collection is loaded.
        /// </returns>
        protected virtual bool InitializeCollection() {
            if (this.Count == 0) {
                 GetMembers();
                 return true;
            }else {
                return false;
            }
        }
        private void GetMembers() {
            try{
                     // The parent's identification is upper-cased before it is passed to
                     // SelectHistoryIDs.
                     DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                           foreach (DataRow dr in dt.Rows) {

                               ModelSQLListHistory ds = CreateMember(dr);
                               
                                    if (ds != null)
                                    {
                                                // Rows the factory turns into null are skipped, and
                                                // a duplicate StampVersion makes Add throw.
                                                AddMemberToCollection(ds);
                                            }
                        }
            }

            catch (Exception e) {
                // "throw e" resets the stack trace to this line.
                throw e;
            }
        }


        /// <summary>
        /// Adds a member to the internal collection.
        /// </summary>
        /// <param name="Obj">The Object To add to the collection</param>
        /// 
        internal void AddMemberToCollection(ModelSQLListHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Positional access in hashtable order, found by a linear walk. An index out of range
        /// returns null.
        /// </summary>
        public ModelSQLListHistory this[int index]
        {
            get
            {

                int i = -1;

                ModelSQLListHistory Obj = null;
                ModelSQLListHistoriesEnumerator enumerator = GetEnumerator();

                while (enumerator.MoveNext())
                {
                    i++;
                    Obj = enumerator.Current;
                    if (i == index)
                    {
                        return Obj;
                    }

                }

                return null;
            }
        }      
        private new ModelSQLListHistoriesEnumerator GetEnumerator()
        {
            return new ModelSQLListHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Gets the history with the given time stamp.
        /// </summary>
        public ModelSQLListHistory this[DateTime Index]
        {
            //Get Method
            get
            {
                return TimeStamp(Index);
            }
        }



        /// <summary>
        /// Needs an exact DateTime match, ticks included. The first match wins, and null means
        /// none.
        /// </summary>
        private ModelSQLListHistory TimeStamp(DateTime TimeStamp) {
            ModelSQLListHistory Obj = null;
  
            ModelSQLListHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;

                if (Obj != null)
                {
                    if (Obj.StampTime.Equals(TimeStamp)){

                        return Obj;
                   }
                }
            }
            return null;

        }

        /// <summary>
        /// Gets the history with the given version.
        /// </summary>
        public ModelSQLListHistory GetHistoryByVersion(int  Version) {//Get Method
            ModelSQLListHistory Obj = null;
            ModelSQLListHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;

                // No null check here, unlike TimeStamp.
                if (Obj.StampVersion == Version)
                {
                    return Obj;
                }
            }

            return null;
        }

        protected internal ModelSQLListHistory CreateMember(DataRow dr)
            {

            // The stamp is refreshed from the row before the caller uses StampVersion as the key.
            ModelSQLListHistory temp = m_Root.Factory.CreateModelSQLListHistory(m_Root, m_Parent);

            if (temp != null)
            {
                temp.RefreshStamp(dr);
            }

            return temp;
        }

        

        //Enumerator        
        public class ModelSQLListHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ModelSQLListHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Sets the enumerator to its next position, which is the next item in the collection.
            /// </summary>
            /// <returns>true if the enumerator was successfully advanced to the next element, 
            /// false if the enumerator has passed the end of the collection. 
            /// </returns>
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Gets the value of the current DictionaryEntry.
            /// </summary>
            public ModelSQLListHistory Current
            {
                get{
                   object item =  this.baseEnumerator.Current;
                      // Unwraps the value from the base DictionaryEntry.
                      return (ModelSQLListHistory) ((System.Collections.DictionaryEntry)item).Value;
                }
            }

            /// <summary>
            /// Sets the enumerator to its initial position, 
            /// which is before the first element in the collection.
            /// </summary>
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }

        }

    }

}
