using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using AlnoLix.ServerAPI;
using System.Runtime.InteropServices;
namespace FendeZo
{
	/// <summary>
    /// The history collection object for data type Permission
	/// </summary>
    [Guid("6f1be737-53b7-4e38-84e7-a5720117d3cf")]
    [ComVisible(true)]
    [Description("The history collection object for data type Permission")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PermissionHistories : DictionaryBase
	{
		/// <summary>
		/// The dictionary is this instance itself, so entries go into the DictionaryBase store and
		/// Count reflects them.
		/// </summary>
		private IDictionary m_diction;   // the list of PermissionHistorys
		private Root  m_Root;		// the session
        private DataObjectBase m_Parent;  // optional parent, when the collection is in the context of an object (i.e Users of Group)
		// constructor

		/// <summary>
		/// Internal constructor.
		/// </summary>
		internal PermissionHistories  (Root root)
		{
			 m_diction = this;
			m_Root=root;
		}

		/// <summary>
		/// Check for existence of a member by id
		/// </summary>
		[DispId(50000)]
		[Description("Tests if the member with the long/Key key is contained in this collection.")]
		public bool Contains (long key)
		{	  
            // Keys are the StampVersion values added in AddMemberToCollection, so this tests for a
            // version number; the long is compared against the stored keys as boxed objects.
            return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing.
		/// </summary>
		[DispId(50001)]
		[Description("This method is empty and does nothing. It prevents from being executed.")]
		public void Clear()
		{
		}

		/// <summary>
		/// Init the collection with the parent object
		/// </summary>
		[DispId(50002)]
		[Description("Init the collection with the object related to the parent only")]
		public void Init (DataObjectBase Parent)
		{
			// Any failure, including one from loading the members, reaches the COM caller wrapped
			// in a COMTreeException.
			try
			{
                // A null argument keeps any parent set earlier; loading still needs a parent,
                // since GetMembers reads it.
                if (Parent != null)
                {
                    m_Parent = Parent;
                }

				InitializeCollection();
			}
			catch (System.Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// Class-specific parameters of the collection
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Loading happens only while the collection is empty, so a second Init does not reload
			// or add duplicate keys.
			if (Count == 0)
			{
                GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Methods to get data from database
		/// </summary>
		private void GetMembers()
		{	
			try
			{
				// Rows are selected by the parent's object type and its ID upper-cased as a
				// string; without a parent this call fails.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				PermissionHistory temp;
				foreach(DataRow dr in dt.Rows)
				{
					temp = this.CreateMember(dr);
					if (temp != null)
						this.AddMemberToCollection(temp);
				}
			}
			catch (System.Exception e)
			{
				throw e;
			}
		}

		internal void AddMemberToCollection  (PermissionHistory Obj)
		{
			// The version is the key, so two rows with the same StampVersion make Add throw and
			// stop the load.
			this.m_diction.Add(Obj.StampVersion, Obj);	// increments the count, too
		}

		/// <summary>
		/// Returns a PermissionHistory by index. Returns null if no PermissionHistory with the given index was found.
		/// </summary>
		[DispId(50010)]
		[Description("Returns a PermissionHistory by index. Returns null if no PermissionHistory with the given index was found.")]
        public PermissionHistory Item(int index)
		{
			// Starts at -1 so the first member counts as index 0; a negative or too large index
			// returns null.
			int count=-1;

			PermissionHistory obj=null;
            // Order follows the dictionary's enumeration order, which is not sorted by version or
            // time.
            PermissionHistoriesEnumerator permissionsEnum = GetEnumerator();
            while (permissionsEnum.MoveNext())
			{
				count++;
                obj = permissionsEnum.Current;
				if (count == index) return obj;
			}
			return null;
		}

        /// <summary>
        /// - Returns a strong typed Enumerator
        /// </summary>
        private PermissionHistoriesEnumerator GetEnumerator()
        {
            return new PermissionHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// - Strong typed enumerator to access history collection 
        /// </summary>
        public class PermissionHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public PermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public PermissionHistory Current
            {
                get
                {
                    System.Object objValue = baseEnumerator.Current;
                    // Each base entry is a DictionaryEntry whose Value is the member; the key is
                    // only the version.
                    return (PermissionHistory)((DictionaryEntry)objValue).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

		/// <summary>
		/// Returns a PermissionHistory by time stamp.Returns null if no PermissionHistory with the correct timestamp was found.
		/// </summary>
		[DispId(50011)]
		[Description("Returns a PermissionHistory by time stamp.Returns null if no PermissionHistory with the correct timestamp was found.")]
        public PermissionHistory ItemByTime(DateTime Index)
		{
			return this.TimeStamp(Index);
		}

        /// <summary>
        /// Returns a PermissionHistory by time stamp.Returns null if no PermissionHistory with the correct timestamp was found.
        /// </summary>
        private PermissionHistory TimeStamp(DateTime TimeStamp)
		{
			PermissionHistory obj=null;
            PermissionHistoriesEnumerator permissionsEnum = GetEnumerator();
            while (permissionsEnum.MoveNext())
			{
                obj = permissionsEnum.Current;
				// Only an exact DateTime match is returned, with no tolerance.
				if (obj != null)
					if (obj.StampTime.Equals (TimeStamp))
						return obj;
			}
			return null;
		}

		/// <summary>
		/// Returns a PermissionHistory by version. Returns null if no PermissionHistory with the given version was found.
		/// </summary>
		[DispId(50012)]
		[Description("Returns a PermissionHistory by version. Returns null if no PermissionHistory with the given version was found.")]
        public PermissionHistory GetHistoryByVersion(int Version)
		{
			PermissionHistory obj=null;

            PermissionHistoriesEnumerator permissionsEnum = GetEnumerator();
            while (permissionsEnum.MoveNext())
			{
                obj = permissionsEnum.Current;
				// A linear scan over the members rather than a key lookup; returns the first
				// match.
				if (obj.StampVersion == Version) return obj;
			}
			return null;
		}
		protected internal PermissionHistory CreateMember  (DataRow dr)
		{
			PermissionHistory temp =  new PermissionHistory(m_Root,m_Parent);
			// A constructor result is never null, so RefreshStamp always runs for each row.
			if (temp != null)
				temp.RefreshStamp (dr);
			return temp;
		}
	}
}
