using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingReportVariableVarHistories.
	/// </summary>
	public class ReportingReportVariableVarHistories : System.Collections.DictionaryBase
	{
        #region Fields
		private	System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        #endregion
        #region Constructors-Destructor
		/// <summary>
		/// Constructor for the ReportingReportVariableVarHistories class
		/// </summary>
		internal ReportingReportVariableVarHistories()
		{
			// Typed access goes through the IDictionary view of this instance, so keys stay boxed
			// longs or ints as added.
			m_diction = this;
		}
        #endregion
        #region Private/Internal  Methods
        #region Overriden
        /// <summary>
        /// Provides explicit key checking for the ReportingReportVariableVarHistories collection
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
            // A null Parent keeps the earlier parent. GetMembers then dereferences m_Parent, so
            // the first Init needs a non-null parent.
            if (Parent != null) m_Parent = Parent;
            InitializeCollection();

        }

        /// <summary>
        /// Loads only when the collection is empty, so repeated Init calls do not duplicate
        /// entries. It returns whether a load happened.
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
                ReportingReportVariableVarHistory newMember;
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
        internal void AddMemberToCollection(ReportingReportVariableVarHistory Obj)
        {
            // Dictionary.Add throws on a duplicate StampVersion, so two history rows with the same
            // version make Init fail.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion Overriden
        #endregion
        #region ObjectProperties
        ///<summary>
        ///Gets the ReportingReportVariableVarHistory at the specified index.
        ///<returns>ReportingReportVariableVarHistory</returns>
        ///</summary>
        public ReportingReportVariableVarHistory this[int index]
        {
            // A linear walk in hashtable order. The index is not chronological or version order,
            // and an out-of-range index returns null.
            get
            {
                int i = -1;
                ReportingReportVariableVarHistory member = null;
                ReportingReportVariableVarHistoriesEnumerator memberenum = GetEnumerator();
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
        /// <returns>A ReportingReportVariableVarHistories.ReportingReportVariableVarHistoriesEnumerator for this collection</returns>
        private new ReportingReportVariableVarHistoriesEnumerator GetEnumerator()
        {
            return new ReportingReportVariableVarHistoriesEnumerator(base.GetEnumerator());
        }

        ///<summary>
        ///Gets the ReportingReportVariableVarHistory with the specified TimeStamp. Note, the history's purpose is to provide read access to the Audit Trail. As such, the member cannot be set.
        ///<param name="Index">System.DateTime identifying the historical member</param>
        ///<returns>ReportingReportVariableVarHistory</returns>
        ///</summary>
        public ReportingReportVariableVarHistory this[System.DateTime Index]
        {
            get { return TimeStamp(Index); }
        }
        /// <summary>
        /// Needs an exact DateTime match, including ticks and Kind. Otherwise it returns null.
        /// </summary>
        private ReportingReportVariableVarHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingReportVariableVarHistory mem = null;
            ReportingReportVariableVarHistoriesEnumerator CreationEnumerator = GetEnumerator();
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
        ///Gets the ReportingReportVariableVarHistory with the specified Version. Note, the history's purpose is to provide read access to the Audit Trail. As such, the member cannot be set.
        ///<param name="Version">integer identifying the historical member</param>
        ///<returns>ReportingReportVariableVarHistory</returns>
        ///</summary>
        public ReportingReportVariableVarHistory GetHistoryByVersion(int Version)
        {
            ReportingReportVariableVarHistory mem = null;
            ReportingReportVariableVarHistoriesEnumerator CreationEnumerator = GetEnumerator();
            while (CreationEnumerator.MoveNext())
            {
                mem = CreationEnumerator.Current;
                if (mem.StampVersion == Version)
                    return mem;
            }
            return null;
        }

        /// <summary>
        /// The factory may return null, and such rows are skipped by GetMembers.
        /// </summary>
        protected internal ReportingReportVariableVarHistory CreateMember(System.Data.DataRow dr)
        {
            ReportingReportVariableVarHistory member = m_Root.Factory.CreateReportingReportVariableVarHistory(m_Root, m_Parent);
            if (member != null) member.RefreshStamp(dr);
            return member;
        }

        /// <summary>
        /// This class provides the enumerator to be used for the collection
        /// </summary>
        public class ReportingReportVariableVarHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor for the ReportingReportVariableVarHistoriesEnumerator class
            /// </summary>
            /// <param name="baseEnum">An enumerator for this collection</param>
            public ReportingReportVariableVarHistoriesEnumerator(IEnumerator baseEnum)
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
            public ReportingReportVariableVarHistory Current
            {
                get
                {
                    DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
                    return (ReportingReportVariableVarHistory)de.Value;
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
