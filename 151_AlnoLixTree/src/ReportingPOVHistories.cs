using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingPOVHistories.
	/// </summary>
	public class ReportingPOVHistories : System.Collections.DictionaryBase
	{
        #region Fields
		private	System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        #endregion
        #region Constructors-Destructor
		/// <summary>
		/// Constructor for the ReportingPOVHistories class
		/// </summary>
		internal ReportingPOVHistories()
		{
			m_diction = this;
		}
        #endregion
        #region Private/Internal  Methods
        #region Overriden
        /// <summary>
        /// Provides explicit key checking for the ReportingPOVHistories collection
        /// </summary>
        /// <param name="key">long key</param>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        ///<summary>
        ///Hides the dictionary's clear method.
        ///</summary>
        public new void Clear()
        {

        }

        ///<summary>
        ///Initialize historical stamp members into the current collection.
        ///</summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps the earlier parent, so the first call must supply one.
            if (Parent != null) m_Parent = Parent;
            InitializeCollection();

        }

        /// <summary>
        /// Skips loading when entries already exist, which prevents duplicates on re-Init.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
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
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
                ReportingPOVHistory newMember;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    newMember = CreateMember(dr);
                    if (newMember != null) AddMemberToCollection(newMember);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        internal void AddMemberToCollection(ReportingPOVHistory Obj)
        {
            // A duplicate StampVersion makes Add throw.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion Overriden
        #endregion
        #region ObjectProperties
        ///<summary>
        ///Gets the ReportingPOVHistory at the specified index.
        ///<returns>ReportingPOVHistory</returns>
        ///</summary>
        public ReportingPOVHistory this[int index]
        {
            // The position follows hashtable order, not chronological order. It returns null when
            // the index is out of range.
            get
            {
                int i = -1;
                ReportingPOVHistory member = null;
                ReportingPOVHistoriesEnumerator memberenum = GetEnumerator();
                while (memberenum.MoveNext())
                {
                    i++;
                    member = memberenum.Current;
                    if (i == index)
                        return member;
                }
                return null;
            }
        }

        /// <summary>
        /// Typed version of GetEnumerator.
        /// </summary>
        /// <returns>A ReportingPOVHistories.ReportingPOVHistoriesEnumerator for this collection</returns>
        private new ReportingPOVHistoriesEnumerator GetEnumerator()
        {
            return new ReportingPOVHistoriesEnumerator(base.GetEnumerator());
        }

        ///<summary>
        ///Gets the ReportingPOVHistory with the specified TimeStamp. Note, the history's purpose is to provide read access to the Audit Trail. As such, the member cannot be set.
        ///<param name="Index">System.DateTime identifying the historical member</param>
        ///<returns>ReportingPOVHistory</returns>
        ///</summary>
        public ReportingPOVHistory this[System.DateTime Index]
        {
            get { return TimeStamp(Index); }
        }
        /// <summary>
        /// Requires an exact DateTime match and returns null otherwise.
        /// </summary>
        private ReportingPOVHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingPOVHistory mem = null;
            ReportingPOVHistoriesEnumerator CreationEnumerator = GetEnumerator();
            while (CreationEnumerator.MoveNext())
            {
                mem = CreationEnumerator.Current;
                if (mem != null)
                    if (mem.StampTime.Equals(TimeStamp))
                        return mem;
            }
            return null;
        }
        ///<summary>
        ///Gets the ReportingPOVHistory with the specified Version. Note, the history's purpose is to provide read access to the Audit Trail. As such, the member cannot be set.
        ///<param name="Version">integer identifying the historical member</param>
        ///<returns>ReportingPOVHistory</returns>
        ///</summary>
        public ReportingPOVHistory GetHistoryByVersion(int Version)
        {
            ReportingPOVHistory mem = null;
            ReportingPOVHistoriesEnumerator CreationEnumerator = GetEnumerator();
            while (CreationEnumerator.MoveNext())
            {
                mem = CreationEnumerator.Current;
                if (mem.StampVersion == Version)
                    return mem;
            }
            return null;
        }

        protected internal ReportingPOVHistory CreateMember(System.Data.DataRow dr)
        {
            ReportingPOVHistory member = m_Root.Factory.CreateReportingPOVHistory(m_Root, m_Parent);
            if (member != null) member.RefreshStamp(dr);
            return member;
        }

        /// <summary>
        /// This class provides the enumerator to be used for the collection
        /// </summary>
        public class ReportingPOVHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor for the ReportingPOVHistoriesEnumerator class
            /// </summary>
            /// <param name="baseEnum">An enumerator for this collection</param>
            public ReportingPOVHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Gets the next enumerator in the collection
            /// </summary>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Gets the current item in the enumerator
            /// </summary>
            public ReportingPOVHistory Current
            {
                get
                {
                    DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
                    return (ReportingPOVHistory)de.Value;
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
        #endregion
	}
}
