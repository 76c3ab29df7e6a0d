namespace Ixritra.PM.Database
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Stores an ordered collection of tuples.
    /// </summary>
    public class MDXTupleCollection : CollectionBase
    {
        /// <summary>
        /// Chooses which occurrences RemoveEquivalentTuple removes when a tuple appears more than
        /// once.
        /// </summary>
        public enum RemoveScope
        {
            First = 0,
            Last = 1,
            All = 2,
            AllButFirst = 3
        }

        /// <summary>
        /// a dictionary of tuples to the number of times that they exist in this
        /// collection
        /// </summary>
        private Dictionary<MDXTuple, int> _tupleMap = new Dictionary<MDXTuple, int>();

        /// <summary>
        /// Gets and sets a tuple at the specified index.
        /// </summary>
        public MDXTuple this[int index]
        {
            get
            {
                return (MDXTuple)InnerList[index];
            }

            // Uses RemoveAt then Insert so the occurrence counts stay in step. An index equal to
            // Count appends instead.
            set
            {
                if (index < InnerList.Count)
                    RemoveAt(index);

                Insert(index, value);
            }
        }

        /// <summary>
        /// Add a tuple to the collection.
        /// </summary>
        /// <param name="tuple"></param>
        /// <returns></returns>
        public int Add(MDXTuple tuple)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            // update the dictionary with the new tuple and its count
            int oldCount;
            // The map uses MDXTuple.Equals and GetHashCode. A tuple must keep its member count
            // while stored, or its hash changes and the map can no longer find it.
            if (this._tupleMap.TryGetValue(tuple, out oldCount))
            {
                this._tupleMap[tuple] = oldCount + 1;
            }
            else
            {
                this._tupleMap[tuple] = 1;
            }

            // add the tuple to the collection
            // return the new index of the tuple
            int index = InnerList.Add(tuple);

            return index;
        }

        /// <summary>
        /// Determine the index of a specific tuple.
        /// </summary>
        /// <param name="tuple"></param>
        /// <returns></returns>
        public int IndexOf(MDXTuple tuple)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            // ArrayList.IndexOf uses Equals, so this returns the first equivalent tuple.
            return InnerList.IndexOf(tuple);
        }

        /// <summary>
        /// Returns the argument itself, not the stored instance, when an equivalent tuple is
        /// present.
        /// </summary>
        public MDXTuple GetEquivalentTuple(MDXTuple tuple)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            int oldCount;
            if (this._tupleMap.TryGetValue(tuple, out oldCount) && oldCount > 0)
            {
                return tuple;
            }

            return null;
        }

        /// <summary>
        /// Insert a tuple into the collection at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="tuple"></param>
        public void Insert(int index, MDXTuple tuple)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            int oldCount;
            if (this._tupleMap.TryGetValue(tuple, out oldCount))
            {
                this._tupleMap[tuple] = oldCount + 1;
            }
            else
            {
                this._tupleMap[tuple] = 1;
            }

            // Goes through List rather than InnerList, so the OnValidate and OnInsert hooks run
            // here but not in Add.
            List.Insert(index, tuple);
        }

        /// <summary>
        /// Remove the first instance of an equivalent tuple from the collection.
        /// </summary>
        /// <param name="tuple"></param>
        public void Remove(MDXTuple tuple)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            int currentCount;
            // A tuple absent from the map raises a plain Exception rather than being ignored.
            if (!this._tupleMap.TryGetValue(tuple, out currentCount))
                throw new Exception("An attempt was made to remove a tuple that is not currently in the collection.");

            if (currentCount == 1)
            {
                this._tupleMap.Remove(tuple);
            }
            else
            {
                this._tupleMap[tuple] = currentCount - 1;
            }

            // ArrayList.Remove removes the first occurrence that is Equals to the argument.
            InnerList.Remove(tuple);
        }

        /// <summary>
        /// Remove the tuple at the specified index from the collection.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            if (index < 0 || index >= this.Count)
                throw new ArgumentOutOfRangeException("index", "Index must be greater than or equal to zero " +
                                                               "and less than count.");

            MDXTuple tuple = (MDXTuple)InnerList[index];
            int currentCount;
            // Every stored tuple is expected to have a map entry, because every path that adds one
            // counts it.
            if (!this._tupleMap.TryGetValue(tuple, out currentCount))
                throw new Exception("An attempt was made to remove a tuple that is not currently in the collection.");

            if (currentCount == 1)
            {
                this._tupleMap.Remove(tuple);
            }
            else
            {
                this._tupleMap[tuple] = currentCount - 1;
            }

            InnerList.RemoveAt(index);
        }

        /// <summary>
        /// Remove an equivalent tuple from the collection.  The match is performed using
        /// the Equals method.
        /// </summary>
        /// <param name="tuple"></param>
        /// <param name="scope"></param>
        private void RemoveEquivalentTuple(MDXTuple tuple, RemoveScope scope)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            if (!this._tupleMap.ContainsKey(tuple))
                throw new Exception("An attempt was made to remove a tuple that is not currently in the collection.");

            // With a count of 3: AllButFirst gives startIndex 1 and removes 2 copies; Last gives
            // startIndex 2 and removes 1; All gives startIndex 0 and removes 3.
            int currentCount = this._tupleMap[tuple];

            if (scope == RemoveScope.First)
            {
                Remove(tuple);
                return;
            }

            int startIndex = 0;
            if (scope == RemoveScope.AllButFirst)
                startIndex = 1;
            else if (scope == RemoveScope.Last)
                startIndex = currentCount - 1;

            for (int i = currentCount - 1; i >= startIndex; i--)
            {
                // Removing from the end means the earliest occurrence is the one that survives.
                int index = InnerList.LastIndexOf(tuple);
                this.RemoveAt(index);
            }
        }

        /// <summary>
        /// Determine whether a specifc tuple is in the collection.
        /// </summary>
        /// <param name="tuple"></param>
        /// <returns></returns>
        public bool Contains(MDXTuple tuple)
        {
            if (tuple == null)
                throw new ArgumentNullException("tuple");

            return ContainsEquivalentTuple(tuple);
        }

        /// <summary>
        /// Determine whether a tuple equivalent to the passed tuple is in the
        /// collection.  The match is performed using the Equals method.
        /// </summary>
        /// <param name="tuple"></param>
        /// <returns></returns>
        private bool ContainsEquivalentTuple(MDXTuple tuple)
        {
            int oldCount;
            if (this._tupleMap.TryGetValue(tuple, out oldCount) && oldCount > 0)
            {
                return true;
            }

            return false;
        }

        public void RemoveAllDuplicates()
        {
            // Keys are copied first because RemoveAt edits the map, and editing it during
            // enumeration would throw.
            MDXTuple[] tuples = new MDXTuple[this._tupleMap.Count];
            this._tupleMap.Keys.CopyTo(tuples, 0);

            for (int i = 0; i < tuples.Length; i++)
            {
                if (this._tupleMap[tuples[i]] > 1)
                {
                    RemoveEquivalentTuple(tuples[i], RemoveScope.AllButFirst);
                }
            }
        }

        /// <summary>
        /// Invoked when the "collection" object is validated.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value">the value to be inserted</param>
        override protected void OnInsert(int index, object value)
        {
            if (value != null && (!(value is MDXTuple)))
                throw new ArgumentException("The value must be of type " +
                                            "namespace Ixritra.PM.MDXTuple.", "value");
        }

        /// <summary>
        /// Invoked when the value in the "collection" is set.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldValue">the value that was in the collection previously</param>
        /// <param name="newValue">the value for that was just set</param>
        override protected void OnSet(int index, object oldValue, object newValue)
        {
            if (newValue != null && (!(newValue is MDXTuple)))
                throw new ArgumentException("The new value must be of type " +
                                            "namespace Ixritra.PM.MDXTuple.", "newValue");
        }

        /// <summary>
        /// Invoked when a value in the collection is validated.
        /// </summary>
        /// <param name="value">the value chose to be validated</param>
        override protected void OnValidate(object value)
        {
            if (value != null && (!(value is MDXTuple)))
                throw new ArgumentException("The value must be of type " +
                                            "namespace Ixritra.PM.MDXTuple.");
        }

        /// <summary>
        /// CollectionBase.Clear calls this, so the counts are dropped along with the list.
        /// </summary>
        override protected void OnClear()
        {
            this._tupleMap.Clear();
        }
    }
}
