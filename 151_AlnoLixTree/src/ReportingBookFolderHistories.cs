/*
 * Keeps the history entries of one parent data object in a DictionaryBase, keyed by their
 * StampVersion. Init stores the root and parent and, only while the collection is empty, loads the
 * entries. The root's data layer returns one row per entry for the parent's type and upper-cased
 * identification. Each entry is built by the root's factory and filled from its row. Lookups by
 * position, timestamp and version all walk the typed enumerator over the dictionary entries.
 */
using System.Data;
using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    //
    //	Collection class
    //
    public class ReportingBookFolderHistories : System.Collections.DictionaryBase
		{	
        /// <summary>
        /// Points at this instance viewed as IDictionary. Adds and Contains therefore go through
        /// DictionaryBase's explicit implementation and its validation and insert hooks.
        /// </summary>
        private System.Collections.IDictionary m_diction;   
        private Root m_Root = null;
        private DataObjectBase m_Parent = null;

        internal ReportingBookFolderHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        // Standard collection methods
        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps any parent set earlier, and GetMembers needs a non-null parent to
        /// build its query. Calling Init again on a filled collection loads nothing more.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Only do this if no records been initialized.
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Rows for which the factory returns no object are skipped. Any exception from the query
        /// or the factory is rethrown to the caller.
        /// </summary>
        private void GetMembers()
        {
            try
            {
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ReportingBookFolderHistory myObj;

                foreach (DataRow dr in dt.Rows) 
                {
                    myObj = this.CreateMember(dr);
                    if (myObj != null)
                    {
                        AddMemberToCollection(myObj);
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(ReportingBookFolderHistory Obj)
        {
            // The hashtable-backed Add throws ArgumentException if two histories share the same
            // StampVersion.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        #region "Enumerator"
        public class ReportingBookFolderHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            public ReportingBookFolderHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ReportingBookFolderHistory Current
            {
                get
                {
                    object returnValue = baseEnumerator.Current;
                    return (ReportingBookFolderHistory)((System.Collections.DictionaryEntry)returnValue).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }


        /// <summary>
        /// Position follows the hashtable's enumeration order, not load order, and each access
        /// walks from the start. An index below zero or past the end yields null.
        /// </summary>
        public ReportingBookFolderHistory this[int index] 
        {
            get
            {
                int iCounter = -1;
                ReportingBookFolderHistory myObj = null;

                ReportingBookFolderHistories.ReportingBookFolderHistoriesEnumerator myEnum = this.GetEnumerator();
                while (myEnum.MoveNext())
                {
                    iCounter++;
                    myObj = myEnum.Current;
                    if (iCounter == index)
                    {
                        return myObj;
                    }
                }
                return null;
            }
        }

        //  Define the method that returns the typed enumerator

        private ReportingBookFolderHistoriesEnumerator GetEnumerator()
        {
            return new ReportingBookFolderHistoriesEnumerator(base.GetEnumerator());
        }
        #endregion

		public ReportingBookFolderHistory this[System.DateTime Index]
		{
			get
            {
				return this.TimeStamp(Index);
            }
		}

		/// <summary>
		/// Returns the first entry whose StampTime equals the given time exactly, or null. Null
		/// entries are passed over.
		/// </summary>
		private ReportingBookFolderHistory TimeStamp(System.DateTime TimeStamp)
		{
			ReportingBookFolderHistory myObj = null;

            ReportingBookFolderHistories.ReportingBookFolderHistoriesEnumerator myEnum = this.GetEnumerator();
            while (myEnum.MoveNext())
            {
                myObj = myEnum.Current;

				if (myObj != null)
                {
					if (myObj.StampTime.Equals(TimeStamp))
						return myObj;
                }
			}

			return null;
		}

		/// <summary>
		/// Walks the entries and returns the first whose StampVersion equals Version, or null if
		/// none does.
		/// </summary>
		public ReportingBookFolderHistory GetHistoryByVersion(int Version)
		{			
			ReportingBookFolderHistory myObj = null;

            ReportingBookFolderHistories.ReportingBookFolderHistoriesEnumerator myEnum = this.GetEnumerator();
            while (myEnum.MoveNext())
            {
                myObj = myEnum.Current;

                if (myObj.StampVersion == Version)
                    return myObj;
				
			}
			return null;
		}

        /// <summary>
        /// Creates the entry through the root's factory with the same root and parent, then lets it
        /// fill its stamp fields from the row. A null from the factory is returned as is.
        /// </summary>
        protected internal ReportingBookFolderHistory CreateMember(DataRow dr)
        {
            ReportingBookFolderHistory myObj = m_Root.Factory.CreateReportingBookFolderHistory(m_Root, m_Parent);
            if (myObj != null)
            {
                myObj.RefreshStamp(dr);
            }

            return myObj;
        }
    }
}
