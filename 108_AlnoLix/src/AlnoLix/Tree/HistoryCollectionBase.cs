/*
 * Holds the history entries of one parent object, keyed by their stamp version. Init stores the
 * root and parent, then loads the entries only while the collection is still empty. To load, the
 * root's data layer returns history rows for the parent's object type and upper-cased
 * identification. Each row goes to the subclass's CreateHistory, is stamped from that row, and is
 * added if it is not null. Lookups by position, timestamp or version all scan the dictionary's
 * values in enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Base class for History objects
    /// </summary>
    public abstract class HistoryCollectionBase<T> : IEnumerable<T> where T : HistoryBase
    {
        #region Protected Fields
        /// <summary>
        /// Rooot
        /// </summary>
        protected Root Root;
        /// <summary>
        /// Parent
        /// </summary>
        protected DataObjectBase Parent;
        #endregion Protected Fields

        #region Private Fields
        /// <summary>
        /// Keyed by StampVersion, so two rows with the same version make Dictionary.Add throw an
        /// ArgumentException during loading.
        /// </summary>
        private readonly IDictionary<int, T> _innerDictionary = new Dictionary<int, T>();
        #endregion Private Fields

        #region Protected Abstract Methods
        /// <summary>
        /// Create history
        /// </summary>
        /// <returns></returns>
        protected abstract T CreateHistory();
        #endregion Protected Abstract Methods

        #region Internal Methods
        internal void Init(Root root, DataObjectBase parent)
        {
            Root = root;
            // A null parent leaves any Parent set by an earlier Init in place.
            if (parent != null)
            {
                Parent = parent;
            }
            InitializeCollection();
        }
        #endregion Internal Methods

        #region Private Methods
        private void InitializeCollection()
        {
            // Once entries exist, later Init calls do not reload; an empty result set leaves the
            // count at zero, so the next Init queries again.
            if (_innerDictionary.Count != 0)
            {
                return;
            }
            GetMembers();
        }
        private void GetMembers()
        {
            try
            {
                var data = Root.Data;
                var parentObjectType = Parent.ObjectType();
                var parentIdentification = Parent.Identification().ToString().ToUpper();
                var resultSet = data.SelectHistoryIDs(parentObjectType, parentIdentification);
                // CreateMember returns null when CreateHistory does, and such rows are skipped
                // rather than added.
                foreach (var obj in from DataRow dr in resultSet.Rows
                                    select CreateMember(dr) into obj
                                    where obj != null
                                    select obj)
                {
                    AddMemberToCollection(obj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void AddMemberToCollection(T obj)
        {
            _innerDictionary.Add(obj.StampVersion, obj);
        }
        public int Count
        {
            get { return _innerDictionary.Count; }
        }

        /// <summary>
        /// Gets the <see cref="T"/> at the specified index.
        /// </summary>
        public T this[int index]
        {
            get
            {
                // Counting starts at -1, so index 0 yields the first value; a negative or
                // too-large index returns null instead of throwing, and the order is the
                // dictionary's enumeration order, which is not guaranteed to be sorted by version.
                var i = -1;
                foreach (var item in this)
                {
                    i++;
                    if (i == index)
                    {
                        return item;
                    }                            
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="T"/> by timestamp
        /// </summary>
        public T this[DateTime timeStamp]
        {
            // DateTime.Equals compares ticks only, so the match must be exact; the first match
            // wins, or null if there is none.
            get { return this.FirstOrDefault(member => member.StampTime.Equals(timeStamp)); }
        }

        /// <summary>
        /// Gets a single VersionHistory based on a specific version number.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public T GetItemByVersion(int version)
        {
            // The dictionary key holds the same StampVersion, but this scans the values linearly;
            // returns null when absent.
            return this.FirstOrDefault(member => member.StampVersion == version);
        }
        /// <summary>
        /// Create a member
        /// </summary>
        /// <returns></returns>
        private T CreateMember(DataRow dr)
        {
            var res = CreateHistory();
            if (res != null)
            {
                // The stamp is read from the row before the object is returned and keyed by its
                // StampVersion.
                res.RefreshStamp(dr);                
            }
            return res;
        }
        #endregion Private Methods

        #region IEnumerable

        /// <summary>
        /// Both enumerators project the dictionary's values, so the indexers and the version lookup
        /// see the same order.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return _innerDictionary.Select(pair => pair.Value).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _innerDictionary.Select(pair => pair.Value).GetEnumerator();
        }

        #endregion
    }
}
