using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ReportingReportPrintHistories.
	/// </summary>
	public class ReportingReportPrintHistories : System.Collections.DictionaryBase
	{
        #region Fields
		private	System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        #endregion
        #region Constructors-Destructor
		/// <summary>
		/// Constructor for the ReportingReportPrintHistories class
		/// </summary>
		internal ReportingReportPrintHistories()
		{
			m_diction = this;
		}
        #endregion
        #region Private/Internal  Methods
        #region Overriden
        /// <summary>
        /// Provides explicit key checking for the ReportingReportPrintHistories collection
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
            // A null Parent keeps the earlier parent. The first call needs a non-null parent, or
            // loading fails.
            if (Parent != null) m_Parent = Parent;
            InitializeCollection();

        }

        /// <summary>
        /// Loads only while the collection is empty, so later Init calls add nothing.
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
                ReportingReportPrintHistory newMember;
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
        internal void AddMemberToCollection(ReportingReportPrintHistory Obj)
        {
            // A repeated StampVersion throws ArgumentException from Add.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion Overriden
        #endregion
        #region ObjectProperties
        ///<summary>
        ///Gets the ReportingReportPrintHistory at the specified index.
        ///<returns>ReportingReportPrintHistory</returns>
        ///</summary>
        public ReportingReportPrintHistory this[int index]
        {
            // The position follows dictionary enumeration order, not version order. An index past
            // the end returns null.
            get
            {
                int i = -1;
                ReportingReportPrintHistory member = null;
                ReportingReportPrintHistoriesEnumerator memberenum = GetEnumerator();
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
        /// <returns>A ReportingReportPrintHistories.ReportingReportPrintHistoriesEnumerator for this collection</returns>
        private new ReportingReportPrintHistoriesEnumerator GetEnumerator()
        {
            return new ReportingReportPrintHistoriesEnumerator(base.GetEnumerator());
        }

        ///<summary>
        ///Gets the ReportingReportPrintHistory with the specified TimeStamp. Note, the history's purpose is to provide read access to the Audit Trail. As such, the member cannot be set.
        ///<param name="Index">System.DateTime identifying the historical member</param>
        ///<returns>ReportingReportPrintHistory</returns>
        ///</summary>
        public ReportingReportPrintHistory this[System.DateTime Index]
        {
            get { return TimeStamp(Index); }
        }
        /// <summary>
        /// The match must be exact on DateTime ticks and Kind. If nothing matches, it returns null.
        /// </summary>
        private ReportingReportPrintHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingReportPrintHistory mem = null;
            ReportingReportPrintHistoriesEnumerator CreationEnumerator = GetEnumerator();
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
        ///Gets the ReportingReportPrintHistory with the specified Version. Note, the history's purpose is to provide read access to the Audit Trail. As such, the member cannot be set.
        ///<param name="Version">integer identifying the historical member</param>
        ///<returns>ReportingReportPrintHistory</returns>
        ///</summary>
        public ReportingReportPrintHistory GetHistoryByVersion(int Version)
        {
            ReportingReportPrintHistory mem = null;
            ReportingReportPrintHistoriesEnumerator CreationEnumerator = GetEnumerator();
            while (CreationEnumerator.MoveNext())
            {
                mem = CreationEnumerator.Current;
                if (mem.StampVersion == Version)
                    return mem;
            }
            return null;
        }

        /// <summary>
        /// A null returned by the factory means the row is skipped.
        /// </summary>
        protected internal ReportingReportPrintHistory CreateMember(System.Data.DataRow dr)
        {
            ReportingReportPrintHistory member = m_Root.Factory.CreateReportingReportPrintHistory(m_Root, m_Parent);
            if (member != null) member.RefreshStamp(dr);
            return member;
        }

        /// <summary>
        /// This class provides the enumerator to be used for the collection
        /// </summary>
        public class ReportingReportPrintHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor for the ReportingReportPrintHistoriesEnumerator class
            /// </summary>
            /// <param name="baseEnum">An enumerator for this collection</param>
            public ReportingReportPrintHistoriesEnumerator(IEnumerator baseEnum)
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
            public ReportingReportPrintHistory Current
            {
                get
                {
                    DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
                    return (ReportingReportPrintHistory)de.Value;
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
