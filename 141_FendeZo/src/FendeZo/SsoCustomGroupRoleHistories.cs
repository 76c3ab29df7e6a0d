using System;
namespace FendeZo
{
	
	using System.Runtime.InteropServices;
	using System.ComponentModel;
    using System.Collections;
    /// <summary>
	/// The history collection object for data type SsoCustomGroupRole
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.Guid("2664658f-c2af-4040-acc0-8cf666abed5d")]
	[ComVisible(true)]
	[Description("The history collection object for data type SsoCustomGroupRole")]
	public class SsoCustomGroupRoleHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction ;
		private Root m_Root;

		private DataObjectBase m_Parent = null;

		internal SsoCustomGroupRoleHistories(Root root)
		{
			// The collection stores into itself through the IDictionary view, so adds go through
			// DictionaryBase's inner hashtable.
			m_diction = this;			
			this.m_Root = root; //Root is the object for the connection to the database and the common configuration data
		}

		/// <summary>
		/// Tests if the member with the key is contained in this collection.
		/// </summary>
		[Description("Tests if the member with the long/Key key is contained in this collection.")]
		[DispId(50000)]
		public bool Contains(long key)
		{
			// A boxed long key matches only boxed long entries, so this finds nothing when
			// StampVersion keys are boxed as another numeric type.
			return this.m_diction.Contains(key);	
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[Description("This method is empty and does nothing. It prevents from being executed.")]
		[DispId(50001)]
		public void Clear()
		{
			//this method is to prevent executing of the base method
		}

		/// <summary>
		/// Init the collection with the object related to the parent only
		/// </summary>
		[Description("Init the collection with the object related to the parent only")]
		[DispId(50002)]
		public void Init(DataObjectBase Parent)
		{
			try
			{		
				// A null Parent keeps the parent set by an earlier Init; with no parent ever set,
				// GetMembers fails on m_Parent.
				if ( Parent != null) 
					m_Parent = Parent;
				this.InitializeCollection();		
			}
			catch(Exception e)
			{
                throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// Loads only when empty, so calling Init again on a filled collection does not reload or
		/// pick up new history rows.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if(this.Count == 0)
			{
				this.GetMembers();
				return true; 
			}
			return false;
		}

		#region This region is only for linked objects.
		/// <summary>
		/// Gets the Member from Database like SelectObjects from collection base
		/// </summary>
		private void GetMembers()
		{
			try
			{	
				// get the history ids from the database
				System.Data.DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType() , m_Parent.Identification().ToString().ToUpper());

				foreach (System.Data.DataRow dr in dt.Rows) // for each item in database
				{
                    SsoCustomGroupRoleHistory Obj = this.CreateMember(dr);
                    if(Obj != null)
					    this.AddMemberToCollection(Obj);
				}

				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(SsoCustomGroupRoleHistory Obj)
		{
			// Members are keyed by StampVersion, so two rows with the same version make Add throw.
			this.m_diction.Add(Obj.StampVersion , Obj);
		}


		/// <summary>
		/// Returns a SsoCustomGroupRoleHistory by index. Returns null if no SsoCustomGroupRoleHistory with the given index was found.
		/// </summary>
		[Description("Returns a SsoCustomGroupRoleHistory by index. " +
			 "Returns null if no SsoCustomGroupRoleHistory with the given index was found.")]
		[DispId(50010)]
		public SsoCustomGroupRoleHistory Item(int index) {
			// The index counts the hashtable's enumeration order, which is not version or time
			// order; an index past the end, or negative, returns null.
			int Inc = -1;
			SsoCustomGroupRoleHistory HO = null;
			SsoCustomGroupRoleHistoriesEnumerator Enum = GetEnumerator();
			while ( Enum.MoveNext() )
			{
				Inc ++;
				HO = Enum.Current;
				if (Inc == index)
					return HO;
			}
			return null;
		}

		/// <summary>
		/// Private implementation of the GetEnumerator()
		/// </summary>
		private SsoCustomGroupRoleHistoriesEnumerator GetEnumerator() {
			return new SsoCustomGroupRoleHistoriesEnumerator(base.GetEnumerator());
		}


		/// <summary>
		/// Returns a SsoCustomGroupRoleHistory by time stamp.
		/// Returns null if no SsoCustomGroupRoleHistory with the correct timestamp was found.
		/// </summary>
		[Description("Returns a SsoCustomGroupRoleHistory by time stamp." + 
			"Returns null if no SsoCustomGroupRoleHistory with the correct timestamp was found.")]
		[DispId(50011)]
		public SsoCustomGroupRoleHistory ItemByTime(DateTime Index)
		{
			return this.TimeStamp(Index);
		}

		/// <summary>
		/// Find an object by time stamp
		/// </summary>
		private SsoCustomGroupRoleHistory TimeStamp(DateTime TimeStamp)
		{
            SsoCustomGroupRoleHistory Item = null;
			SsoCustomGroupRoleHistoriesEnumerator Enum = this.GetEnumerator();
			
			while ( Enum.MoveNext() )
			{
				Item = Enum.Current;
				// StampTime must be equal to the tick, so a time between two stamps finds nothing.
				if(Item != null)
					if (Item.StampTime.Equals( TimeStamp ))
						return Item;
			}
			return null;
		}
		#endregion 
	
		#region Other History Methods

        /// <summary>
        /// Returns a SsoCustomGroupRoleHistory by version. Returns null if no SsoCustomGroupRoleHistory with the given version
        /// was found.
        /// </summary>
        [Description("Returns a SsoCustomGroupRoleHistory by version. " +
             "Returns null if no SsoCustomGroupRoleHistory with the given version was found.")]
        [DispId(50012)]

        public SsoCustomGroupRoleHistory GetHistoryByVersion(int Version)
        {
            SsoCustomGroupRoleHistory Item = null;
            SsoCustomGroupRoleHistoriesEnumerator Enum = this.GetEnumerator();

            while (Enum.MoveNext())
            {
                Item = Enum.Current;
                // Unlike TimeStamp, this has no null check on Item.
                if (Item.StampVersion == Version)
                    return Item;
            }
            return null;
        }

        /// <summary>
        /// prepares an object from the given row for this collection.
        /// </summary>
        /// <param name="dr">data row containing the data of the new member</param>
        /// <returns>new member object</returns>
        protected internal SsoCustomGroupRoleHistory CreateMember(System.Data.DataRow dr)
        {
            SsoCustomGroupRoleHistory foo = new SsoCustomGroupRoleHistory(this.m_Root, m_Parent);
            if (foo != null)
            {
                // The new history object gets its state only from the stamp columns of the row.
                foo.RefreshStamp(dr);
            }
            return foo;
        }
        #endregion


		#region Attached type specific classes

		/// <summary>
		/// This class is used for enumerating all items in a SsoCustomGroupRoleHistories collection.
		/// </summary>
        public class SsoCustomGroupRoleHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			/// <summary>
			/// Creates a new instances of the SsoCustomGroupRoleHistories using a specified 
			/// IEnumerator as a base.
			/// </summary>
            public SsoCustomGroupRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum) {
				this.baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Get/Set the next element in the collection
			/// </summary>
			public bool MoveNext() {
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Gets the current element in the collection
			/// </summary>
			public SsoCustomGroupRoleHistory Current{
				get{
					object obj=baseEnumerator.Current ;
					// The base enumerator yields DictionaryEntry pairs; only the value is the
					// history member.
					return (SsoCustomGroupRoleHistory)( ((System.Collections.DictionaryEntry)obj).Value );
				}
			}
	
			/// <summary>
			/// reset the cuurent enummerator
			/// </summary>
			public void Reset() {
				baseEnumerator.Reset();
			}


		}

		#endregion

	}
}
