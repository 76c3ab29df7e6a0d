using System;
using System.Collections ;
using System.Collections.Generic;
using System.Data;
using System.Data .Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Version history of one parent object, keyed by StampVersion. The base dictionary is a
    /// Hashtable, so enumeration order is not the insertion or version order.
    /// </summary>
    [Serializable()]
    public class ModelSubcubeHistories : DictionaryBase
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

        internal ModelSubcubeHistories()
        {
            // Reads and writes go through the IDictionary view of this instance, so they reach the
            // same inner hashtable as the base class.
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
            // The key is boxed as a long, but AddMemberToCollection stores whatever type
            // StampVersion has, and boxed values of different types never compare equal.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Hides the base Clear; the collection is left unchanged.
        /// </summary>
        public new void Clear()
        {
        }

        /// <summary>
        /// A null Parent leaves any earlier parent in place, and loading then fails if no parent
        /// was ever set.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {

            m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            // Loads only while the collection is empty, so calling Init again on a filled
            // collection keeps the old entries even for a new parent.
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
        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }
        private void GetMembers()
        {
            try
            {
                // The parent's identification is upper-cased before the lookup, so the stored ids
                // are expected in upper case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {

                    ModelSubcubeHistory ds = CreateMember(dr);

                    if (ds != null)
                    {
                        // A factory that returns null just skips the row, while two rows with the
                        // same version make Add throw.
                        AddMemberToCollection(ds);
                    }
                }
            }

            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e;
            }
        }


        /// <summary>
        /// Adds a member to the internal collection.
        /// </summary>
        /// <param name="Obj">The Object To add to the collection</param>
        /// 
        internal void AddMemberToCollection(ModelSubcubeHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Walks the hashtable in its own order, so an index is only stable while the contents stay
        /// the same. A negative or out-of-range index returns null.
        /// </summary>
        public ModelSubcubeHistory this[int index]
        {
            get
            {

                int i = -1;

                ModelSubcubeHistory Obj = null;
                ModelSubcubeHistoriesEnumerator enumerator = GetEnumerator();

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
        private new ModelSubcubeHistoriesEnumerator GetEnumerator()
        {
            return new ModelSubcubeHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Gets the history with the given time stamp.
        /// </summary>
        public ModelSubcubeHistory this[DateTime Index]
        {
            //Get Method
            get
            {
                return TimeStamp(Index);
            }
        }



        /// <summary>
        /// Linear scan that returns the first entry whose StampTime equals the argument exactly,
        /// including ticks. Returns null if none matches.
        /// </summary>
        private ModelSubcubeHistory TimeStamp(DateTime TimeStamp)
        {
            ModelSubcubeHistory Obj = null;

            ModelSubcubeHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;

                if (Obj != null)
                {
                    if (Obj.StampTime.Equals(TimeStamp))
                    {

                        return Obj;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Gets the history with the given version.
        /// </summary>
        public ModelSubcubeHistory GetHistoryByVersion(int Version)
        {//Get Method
            ModelSubcubeHistory Obj = null;
            ModelSubcubeHistoriesEnumerator enumerator = GetEnumerator();

            while (enumerator.MoveNext())
            {
                Obj = enumerator.Current;

                // Unlike TimeStamp, this does not check for null entries.
                if (Obj.StampVersion == Version)
                {
                    return Obj;
                }
            }

            return null;
        }

        protected internal ModelSubcubeHistory CreateMember(DataRow dr)
        {

            // The new history gets its state from the row through RefreshStamp before it is keyed,
            // so StampVersion is set by then.
            ModelSubcubeHistory temp = m_Root.Factory.CreateModelSubcubeHistory(m_Root, m_Parent);

            if (temp != null)
            {
                temp.RefreshStamp(dr);
            }

            return temp;
        }



        //Enumerator        
        public class ModelSubcubeHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ModelSubcubeHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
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
            public ModelSubcubeHistory Current
            {
                get {
                    object item = this.baseEnumerator.Current;
                    // Base entries are DictionaryEntry pairs, and only the value is exposed.
                    return (ModelSubcubeHistory)((System.Collections.DictionaryEntry)item).Value;
                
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
