/*
 * Loads and holds the history records of one parent data object and lets COM clients look them up
 * by position, time stamp or version. Init stores the parent and calls InitializeCollection, which
 * calls GetMembers only while the collection is empty. GetMembers asks the root's data layer for
 * the parent's history rows, builds one history per row through CreateMember, and stores each one
 * keyed by its StampVersion. The lookup methods scan the stored entries through the nested
 * enumerator, which turns each dictionary entry back into a typed history.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;


namespace FendeZo
{
    /// <summary>
    /// Defines a collection of histories for an object of COM-Type 'SsoRolePermission'
    /// </summary>    
    [ComVisible(true)]
    [Guid("40cf1c22-f12f-471a-83b6-3c109d684d72")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("The history collection object for data type SsoRolePermission")]
    public class SsoRolePermissionHistories: DictionaryBase
    {

		/// <summary>
		/// Points at this instance seen as IDictionary, so Add and Contains go through
		/// DictionaryBase's explicit IDictionary members and its inner hashtable.
		/// </summary>
		IDictionary m_diction;
        Root m_Root;
        DataObjectBase m_Parent;

        
		
        /// <summary>
        /// The parent is not set here, so Init must supply one before the collection can load
        /// anything.
        /// </summary>
        internal SsoRolePermissionHistories(Root root)
        {
			m_diction = this;
            m_Root = root;
		}

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		/// <param name="key">The name of the member.</param> 
		
        
        [Description("Tests if the member with the long/Key key is contained in this collection.")]
        [DispId(50000)]
        public bool Contains(long key)
        {
            // Entries are keyed by StampVersion in AddMemberToCollection, so this tests for a
            // version.
            return m_diction.Contains(key);
        }


		
        /// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
        [Description("This method is empty and does nothing. It prevents from being executed.")]
        [DispId(50001)]
		public void Clear()
		{

		}


        /// <summary>
        /// Init the collection with the object related to the parent only
        /// </summary>
        /// <param name="Parent">The parent object</param>
        [DispId(50002)]
        [Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                // A null parent keeps the one set by an earlier call; if none was ever set,
                // GetMembers fails on the null parent and the error comes back wrapped.
                if (Parent != null)
                {
                    m_Parent = Parent;
                }

                // Only loads when the collection is empty, so a later Init with a different parent
                // leaves the first parent's histories in place.
                InitializeCollection();

            }
            catch (Exception generatedExceptionName)
            {
                // Wraps any failure, including a duplicate version key from AddMemberToCollection,
                // in COMTreeException for the COM caller.
                throw new COMTreeException(generatedExceptionName);
            }

        }


		/// <summary>
		/// read the data from database into collection first time
		/// </summary>
		/// <returns>if the data have been read or have not been done</returns>
		protected virtual bool InitializeCollection()
		{
			// An empty collection means nothing has been read yet; a parent with no history rows
			// is queried again on every Init.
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
                // The parent's identification is matched in its upper-case string form.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    SsoRolePermissionHistory member = CreateMember(dr);
                    if (member != null)
                    {
                        AddMemberToCollection(member);

                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(SsoRolePermissionHistory Obj)
        {
            // The underlying hashtable throws ArgumentException if two rows share a StampVersion.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        #region "Properties"
        /// <summary>
        /// Returns the history at the given position in the collection
        /// </summary>
        /// <returns>SsoRolePermissionHistory Class</returns>
        [DispId(50010)]
        [Description("Returns a SsoRolePermissionHistory by index. Returns null if no SsoRolePermissionHistory with the given index was found.")]
        public SsoRolePermissionHistory Item(int index)
        {
            // Counts from zero, so with three entries index 2 returns the third one enumerated and
            // index 3 or any negative index returns null. Enumeration follows the hashtable's
            // order, not load or version order.
            int counter = -1;
            SsoRolePermissionHistory currMember = null;
            SsoRolePermissionHistoriesEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                counter++;
                currMember = myEnumerator.Current;
                if (counter == index)
                    return (currMember);
            }
            return null;
        }

        private SsoRolePermissionHistoriesEnumerator GetEnumerator()
        {
            return new SsoRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns the history with the given time stamp
        /// </summary>
        /// <returns>SsoRolePermissionHistory Class</returns>
        [DispId(50011)]
        [Description("Returns a SsoRolePermissionHistory by time stamp.Returns null if no SsoRolePermissionHistory with the correct timestamp was found.")]
        public SsoRolePermissionHistory ItemByTime(DateTime Index)
        {
            // The time stamp given by the COM caller is passed on unchanged.
            return TimeStamp(Index);
        }

        private SsoRolePermissionHistory TimeStamp(DateTime TimeStamp)
        {
            SsoRolePermissionHistory currMember = null;
            SsoRolePermissionHistoriesEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                currMember = myEnumerator.Current;
                if (currMember != null)
                {
                    // Returns the first entry, in enumeration order, whose StampTime equals the
                    // argument exactly.
                    if (currMember.StampTime.Equals(TimeStamp))
                    {
                        return currMember;

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the history with the given version
        /// </summary>
        /// <returns>SsoRolePermissionHistory Class</returns>
        [DispId(50012)]
        [Description("Returns a SsoRolePermissionHistory by version. Returns null if no SsoRolePermissionHistory with the given version was found.")]
        public SsoRolePermissionHistory GetHistoryByVersion(int Version)
        {            
            SsoRolePermissionHistory currMember = null;
            SsoRolePermissionHistoriesEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                currMember = myEnumerator.Current;
                // Scans the entries one by one, even though versions are also the dictionary keys.
                if (currMember.StampVersion == Version)
                    return (currMember);
            }

            return null;

        }

        #endregion
		
        #region "Collection Management"

        /// <summary>
        /// Creates a new Object of the requested type and returns the pointer to it.
        /// </summary>
        /// <param name="dr">The data row.</param>
        protected internal SsoRolePermissionHistory CreateMember(DataRow dr)
        {

            // The new history shares this collection's root and parent, and RefreshStamp fills it
            // from the data row.
            SsoRolePermissionHistory member = new SsoRolePermissionHistory(m_Root,m_Parent);
            if (member != null)
            {
                member.RefreshStamp(dr);
            }
            return member;

        }
		
		#endregion

        #region Enumerators for  SsoRolePermissionHistory Class

        /// <summary>
        /// Typed wrapper over the dictionary enumerator, so callers get histories instead of
        /// DictionaryEntry values.
        /// </summary>
        public class SsoRolePermissionHistoriesEnumerator
        {
            #region "Members"
            System.Collections.IEnumerator baseEnumerator;
            #endregion
            #region "Constructor"
            public SsoRolePermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            #endregion
            #region "Methods"
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            #endregion
            #region "Properties"
            public SsoRolePermissionHistory Current
            {
                get
                {
                    // Each element of a DictionaryBase enumeration is a DictionaryEntry. Reading
                    // this before MoveNext or after it returns false lets the base enumerator
                    // throw.
                    System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)this.baseEnumerator.Current;
                    return ((SsoRolePermissionHistory)entry.Value);
                }
            }

            #endregion
            #region "Reset"
            public void Reset()
            {
                // Puts the enumerator back before the first entry, so MoveNext must be called
                // again before Current is read.
                this.baseEnumerator.Reset();
            }
            #endregion
        }

        #endregion
    }

}
