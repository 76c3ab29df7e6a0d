using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
	#region AuthorizationObjectRepositoryRoleHistories

	/// <summary>
	/// 	<para>
	/// 		The collection with objects of type AuthorizationObjectRepositoryRoleHistory.
	/// 	</para>
	/// </summary>
	public class AuthorizationObjectRepositoryRoleHistories : DictionaryBase
	{
		#region Fields

		private IDictionary m_diction;

	    private Root m_Root;

        private DataObjectBase m_Parent;

		#endregion


		#region Constructor & Destructor

		/// <summary>
		/// Initializes a new instance of the AuthorizationObjectRepositoryRoleHistories class.
		/// </summary>
		internal AuthorizationObjectRepositoryRoleHistories()
		{
            // The collection reads and writes its entries through the non-generic IDictionary view
            // of itself, so entries are keyed by object and Contains must be given the same boxed
            // key type as was used in Add.
            m_diction = this;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Check if a stamp with given key is in the histories.
		/// </summary>
		/// <param name="key">Stamp version number.</param>
		public bool Contains(long key)
		{
		    // The key is boxed as a long, while AddMemberToCollection adds StampVersion as it is
		    // typed there; if that type is not long, the boxed values never compare equal and this
		    // returns false even for a stored version.
		    return m_diction.Contains(key);
		}

		/// <summary>
		/// Clears this AuthorizationObjectRepositoryRoleHistories.
		/// </summary>
		public void Clear()
		{
		}

	

        #region Init
        /// <summary>
        /// 	<para>
        /// 		Initializes a collection.
        /// 	</para>
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="Parent">The object the histories belong to.</param>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent leaves any previous parent in place, so calling Init again with null
            // reloads for the old parent, or fails in GetMembers if none was ever set.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }

        /// <summary>
        /// 	<para>
        /// 		Loads the collection unless it already holds members.
        /// 	</para>
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Loading only happens on an empty collection, so a second Init on a filled collection
            // does not refresh it; Clear has an empty body and cannot be used to force a reload.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }
        #endregion

        #region GetMembers

        private void GetMembers()
        {
            try
            {
                // The parent identification is sent upper-cased, in the same form the where
                // clauses in AuthorizationObject use for IDs.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                AuthorizationObjectRepositoryRoleHistory obj;
                foreach (DataRow dr in dt.Rows)
                {
                    // A null from the factory skips the row instead of stopping the whole load.
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        // Two rows with the same StampVersion make Hashtable.Add throw an
                        // ArgumentException, which stops the load partway through.
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the exception's stack trace to this method.
                throw ex;
            }
        }
        #endregion

        #region AddMemberToCollection

        internal void AddMemberToCollection(AuthorizationObjectRepositoryRoleHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }
		#endregion
        #endregion

		#region Operators

		#region Contained objects
		/// <summary>
		/// Gets an AuthorizationObjectRepositoryRoleHistory residing at a 
		/// specific index position in this collection. 
		/// </summary>
		public AuthorizationObjectRepositoryRoleHistory this[int index]
		{
			get
			{
				// Positional access walks the hash order, which is not insertion or version order,
				// so index 0 is not necessarily the oldest stamp. Each lookup costs O(n); an index
				// out of range gives null, not an exception.
				int i = -1;
				AuthorizationObjectRepositoryRoleHistory workItemHistory = null;
				AuthorizationObjectRepositoryRoleHistories.AuthorizationObjectRepositoryRoleHistoriesEnumerator enumerator = GetEnumerator();
				while (enumerator.MoveNext())
				{
					i++;
					workItemHistory = enumerator.Current;
					if (i == index)
					{
						return workItemHistory;
					}
				}

				return null;
			}
		}
		/// <summary>
		/// Return an enumerator that iterates through the collection.
		/// </summary>
		private AuthorizationObjectRepositoryRoleHistories.AuthorizationObjectRepositoryRoleHistoriesEnumerator GetEnumerator()
		{
			return new AuthorizationObjectRepositoryRoleHistories.AuthorizationObjectRepositoryRoleHistoriesEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Gets an AuthorizationObjectRepositoryRoleHistory residing at a 
		/// specific index position in this collection based on timestamp. 
		/// </summary>
		public AuthorizationObjectRepositoryRoleHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Returns the workItemHistory in the workItemHistories at which the TimeStamp property has the same value as 
		/// the TimeStamp argument.
		/// </summary>
		/// <param name="TimeStamp">The supplied time stamp.</param>
		/// <returns>
		/// The workItemHistory at the supplied time stamp.
		/// </returns>
		private AuthorizationObjectRepositoryRoleHistory TimeStamp(DateTime TimeStamp)
		{
			AuthorizationObjectRepositoryRoleHistory w = null;
			AuthorizationObjectRepositoryRoleHistories.AuthorizationObjectRepositoryRoleHistoriesEnumerator e = GetEnumerator();
			while (e.MoveNext())
			{
				w = e.Current;
				if (w != null)
				{
					// This is exact DateTime equality, including ticks and Kind; a time stamp read
					// back at lower precision will not match and gives null.
					if (w.StampTime.Equals(TimeStamp))
					{
						return w;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Returns the workItemHistory in the workItemHistories at which the StampVersion property has the same value as 
		/// the Version argument.
		/// </summary>
		/// <param name="Version">The supplied version.</param>
		/// <returns>
		/// The workItemHistory at the supplied version.
		/// </returns>
		public AuthorizationObjectRepositoryRoleHistory GetHistoryByVersion(int Version)
		{
			AuthorizationObjectRepositoryRoleHistory w = null;
			AuthorizationObjectRepositoryRoleHistories.AuthorizationObjectRepositoryRoleHistoriesEnumerator e = GetEnumerator();
			while (e.MoveNext())
			{
				w = e.Current;
				// Unlike the time-stamp lookup, this does not check for a null entry, so a stored
				// null value would throw here.
				if (w.StampVersion == Version)
				{
					return w;
				}
			}
			return null;
		}
		#endregion

		#region CreateMember
		protected internal AuthorizationObjectRepositoryRoleHistory CreateMember(DataRow dr)
		{
			AuthorizationObjectRepositoryRoleHistory historyObject = m_Root.Factory.CreateAuthorizationObjectRepositoryRoleHistory(m_Root, m_Parent);
			if (historyObject != null)
			{
				historyObject.RefreshStamp(dr);
			}
			return historyObject;
		}
		#endregion
		#endregion

		#region InnerClass
		// Enumerator
		/// <summary>
		/// Class AuthorizationObjectRepositoryRoleHistoriesEnumerator.
		/// </summary>
		public class AuthorizationObjectRepositoryRoleHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			/// <summary>
			/// Initializes a new instance of the AuthorizationObjectRepositoryRoleHistoriesEnumerator class.
			/// </summary>
			/// <param name="baseEnum">The BaseEnum.</param>
			public AuthorizationObjectRepositoryRoleHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			/// <summary>
			/// Move the enumerator one it.
			/// </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			#region Current
			/// <summary>
			/// Gets the current object.
			/// </summary>
			public AuthorizationObjectRepositoryRoleHistory Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry pairs; only the value is
					// returned, and the key (the stamp version) is dropped.
					return (AuthorizationObjectRepositoryRoleHistory)((DictionaryEntry)o).Value;
				}
			}
			#endregion
			/// <summary>
			/// Resets the enumerator to the beginning of the collection.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
	#endregion
}
