/*
 * Loads and holds the history entries of one parent data object, keyed by each entry's
 * StampVersion. Init stores the root and parent, then fills the dictionary only while it is empty.
 * The root's Data layer returns the parent's history rows, the root's Factory builds one entry per
 * row, and RefreshStamp fills that entry from its row. Lookups by position, by timestamp and by
 * version each walk a typed enumerator over the stored entries, in the dictionary's own order.
 */
using AlnoLix.Resource;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using AlnoLix.Replication;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    #region ModelRoleAuthorizationObjectHistories
    /// <summary>
    /// Implements a collection of Model Authorization Object History
    /// </summary>
    public class ModelRoleAuthorizationObjectHistories : DictionaryBase
    {
        #region Members

        /// <summary>
        /// The same object viewed as IDictionary, so Add and Contains reach DictionaryBase's
        /// interface members rather than this class's own Contains.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Source of the query arguments, its ObjectType and upper-cased Identification; it must be
        /// set before the first load.
        /// </summary>
        private DataObjectBase m_Parent;

        #endregion

        #region Constructors

        internal ModelRoleAuthorizationObjectHistories()
        {
            m_diction = this;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check the existence of the key
        /// </summary>
        /// <param name="key">Object Identifier</param>
        /// <returns></returns>
        public Boolean Contains(
            Int64 key)
        {
            return m_diction.Contains(key);
        }


        /// <summary>
        /// Clear collection
        /// </summary>
        public void Clear()
        {
        }


        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
		
            // A null Parent keeps the parent from an earlier Init.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }


        /// <summary>
        /// Initialize collection
        /// </summary>
        protected virtual Boolean InitializeCollection()
        {
            // An empty result leaves Count at 0, so the next Init queries again; a collection that
            // already has entries is never reloaded.
            if(Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Get all existing in collection objects
        /// </summary>
        private void GetMembers()
        {
            DataTable dtLoad;
            ModelRoleAuthorizationObjectHistory ObjectInfo;
            try
            {
                // A null m_Parent or m_Root fails here with NullReferenceException.
                dtLoad = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
			
                foreach (DataRow dr in dtLoad.Rows)
                {
                    // Rows for which the factory returns null are skipped.
                    ObjectInfo = CreateMember(dr);
                    if (ObjectInfo != null)
                    {
                        this.AddMemberToCollection(ObjectInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a duplicate key, reaches the caller; entries added before
                // the failing row remain in the collection.
                throw ex;
            }
        }


        /// <summary>
        /// Dictionary add member
        /// </summary>
        /// <param name="Obj">Object</param>
        internal void AddMemberToCollection(
            ModelRoleAuthorizationObjectHistory Obj)
        {
            // The underlying Hashtable throws ArgumentException for a second entry with an equal
            // StampVersion.
            m_diction.Add(Obj.StampVersion, Obj);
        }


        /// <summary>
        /// Create new collection member from a data row
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>Created object or null</returns>
        protected internal ModelRoleAuthorizationObjectHistory CreateMember(DataRow dr)
        {
            ModelRoleAuthorizationObjectHistory Obj;
            Obj = m_Root.Factory.CreateModelRoleAuthorizationObjectHistory(m_Root, m_Parent);
            if(Obj != null)
            {
                // RefreshStamp sets the entry's stamp values from the row, including the
                // StampVersion later used as its key.
                Obj.RefreshStamp(dr);
            }
            return Obj;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get Member by index
        /// </summary>
        public ModelRoleAuthorizationObjectHistory this[int index]
        {
            get
            {
                // Counting starts at -1 so the first entry enumerated is position 0, and index 2
                // returns the third. Order is the hashtable's, not load or version order, and an
                // index below 0 or at or above Count yields null.
                int i = -1;
                ModelRoleAuthorizationObjectHistory ret = null;
			
                ModelRoleAuthorizationObjectHistoriesEnumerator enm = GetEnumerator();
			
                while (enm.MoveNext())
                {
                    i++;
                    ret = enm.Current;
				
                    if (i == index)
                    {
                        return ret;
                    }
                }
			
                return null;
            }
        }


        /// <summary>
        /// Enumerator
        /// </summary>
        /// <returns></returns>
        private ModelRoleAuthorizationObjectHistoriesEnumerator GetEnumerator()
        {
            // Hands out a new wrapper over base.GetEnumerator, so each lookup starts again from
            // the first entry.
            return new ModelRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
        }


        /// <summary>
        /// Nested Enumerator
        /// </summary>
        public class ModelRoleAuthorizationObjectHistoriesEnumerator
        {
            IEnumerator baseEnumerator;

            public ModelRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ModelRoleAuthorizationObjectHistory Current
            {
                get
                {
                    // Base items are DictionaryEntry values; the Value cast throws
                    // InvalidCastException for any other type.
                    DictionaryEntry entry = (DictionaryEntry)this.baseEnumerator.Current;
                    return ((ModelRoleAuthorizationObjectHistory)(entry.Value));
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }


        /// <summary>
        /// Get member by date
        /// </summary>
        /// <param name="Index">Date</param>
        /// <returns>Member of collection</returns>
        public ModelRoleAuthorizationObjectHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }


        /// <summary>
        /// Get member by date
        /// </summary>
        /// <param name="TimeStamp">Date</param>
        /// <returns>Member of collection</returns>
        private ModelRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
        {
            // Returns the first entry whose StampTime equals the argument exactly, with no
            // nearest-time match, or null when none does.
            ModelRoleAuthorizationObjectHistory hist = null;
            ModelRoleAuthorizationObjectHistoriesEnumerator enm = GetEnumerator();

            while (enm.MoveNext())
            {
                hist = enm.Current;
                if (hist != null)
                {
                    if(hist.StampTime.Equals(TimeStamp))
                    {
                        return hist;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Get history by data version
        /// </summary>
        /// <param name="Version">Version</param>
        /// <returns>History</returns>
        public ModelRoleAuthorizationObjectHistory GetHistoryByVersion(int Version)
        {
            ModelRoleAuthorizationObjectHistory hist = null;
            ModelRoleAuthorizationObjectHistoriesEnumerator enm = GetEnumerator();

            // A linear scan comparing StampVersion with the int argument rather than a key lookup;
            // returns null when no entry matches.
            while (enm.MoveNext())
            {
                hist = enm.Current;
                if(hist.StampVersion == Version)
                {
                    return hist;
                }
            }
            return null;
        }

        #endregion
    }
    #endregion
}
