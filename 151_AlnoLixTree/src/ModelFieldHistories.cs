using System;
using System.Data;
namespace AlnoLix.Tree
{
	#region Auto generated HistoryContainer

	/// <summary>
	/// Read-only collection of model field history snapshots, keyed by StampVersion; members are
	/// loaded once from the data layer when Init runs on an empty collection.
	/// </summary>
	public class ModelFieldHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;

		private Root m_Root = null;
		private DataObjectBase m_Parent = null;
		
		internal ModelFieldHistories()
		{
			// The dictionary view of this object itself; Contains and Add go through it so keys
			// are compared as boxed Int64 values.
			m_diction = this;
		}
		

		/// <summary>
		/// Contains as property.
		/// </summary>
		public bool Contains(Int64 key)
		{
			// The key must be an Int64: a boxed int of the same value does not equal a boxed
			// Int64, so Contains returns false for it.
			return m_diction.Contains(key);
		}
		
		/// <summary>
		/// Clear.
		/// </summary>
		public new void Clear()         {
		}
		
		/// <summary>
		/// Initialize internal variables
		/// </summary>
		/// <param name="Parent">Parent of collection</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root;
			// A null Parent keeps whatever parent was set before, so Init can be called again with
			// only a new root.
			if (Parent != null) this.m_Parent = Parent;
			InitializeCollection();
		}
		
		/// <summary>
		/// Initialize collection.
		/// </summary>
		/// <returns>True if succeeded</returns>
		protected virtual bool InitializeCollection()
		{
			// Loading runs only while the collection is empty; a second Init on a filled
			// collection leaves it untouched and returns false.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// GetMembers.
		/// </summary>
		private void GetMembers()
		{
			try
			{
                // The parent's identification is upper-cased before the lookup, so the data layer
                // receives the upper-case form of the Guid.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach (DataRow dr in dt.Rows)
				{
					ModelFieldHistory Obj = CreateMember(dr);
					if (Obj != null)
						AddMemberToCollection(Obj);
				}
			}
			catch(Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}
		}		

		/// <summary>
		/// Add member to internal collection. 
		/// </summary>
		/// <param name="Obj">Obj</param>
		internal void AddMemberToCollection(ModelFieldHistory Obj)
		{
			// Two history rows with the same StampVersion make Add throw, which aborts GetMembers
			// part way through.
			m_diction.Add(Obj.StampVersion, Obj);
		}
			
		/// <summary>
		/// Get member by collection order index.
		/// </summary>
		/// <param name="index">Collection order index</param>
		/// <returns>Member</returns>
		public ModelFieldHistory this[int index]
		{
			get 
			{
				// Position follows the hashtable's enumeration order, not version or time order,
				// so index 0 is not necessarily the oldest snapshot. Out-of-range indexes return
				// null rather than throwing.
				int i = -1;
				ModelFieldHistory hst = null;
				ModelFieldHistoriesEnumerator enm = this.GetEnumerator();

				while(enm.MoveNext())
				{
					i++;
					hst = enm.Current;
					
					if (i == index)
						return hst;
				}
				
				return null;
			}
		}
		
		/// <summary>
		/// Get enumerator.
		/// </summary>
		/// <returns>Enumerator</returns>
		private new ModelFieldHistoriesEnumerator GetEnumerator() 
		{
			return new ModelFieldHistoriesEnumerator(base.GetEnumerator());
		}
		
		/// <summary>
		/// Get member by timestamp index.
		/// </summary>
		/// <param name="Index">Timestamp</param>
		/// <returns>Member</returns>
        public ModelFieldHistory this[DateTime Index]
		{
			get 
			{
				return TimeStamp(Index);
			}
		}
		
		/// <summary>
		/// Get member by timestamp.
		/// </summary>
		/// <param name="TimeStamp">Timestamp</param>
		/// <returns>Member</returns>
        private ModelFieldHistory TimeStamp(DateTime TimeStamp)
		{
            ModelFieldHistory Obj = null;
			ModelFieldHistoriesEnumerator enm = this.GetEnumerator();
			
			while(enm.MoveNext())
			{
				Obj = enm.Current;
				if (Obj != null)
				{
					// Matching needs exact DateTime equality, ticks included; a time rounded to
					// seconds finds nothing and null is returned.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Get member by version index.
		/// </summary>
		/// <param name="Version">Version</param>
		/// <returns>Member</returns>
        public ModelFieldHistory GetHistoryByVersion(int Version)
		{
            ModelFieldHistory hist = null;
			ModelFieldHistoriesEnumerator enm = GetEnumerator();
			
			while(enm.MoveNext())
			{
				hist = enm.Current;
				// An int version is compared against the stored StampVersion; this is a linear
				// scan rather than a key lookup.
				if (hist.StampVersion == Version)
					return hist;
			}
			return null;
		}
		
		/// <summary>
		/// Create object and refresh members. 
		/// </summary>
		/// <param name="dr">Datarow</param>
		protected internal ModelFieldHistory CreateMember(DataRow dr)
		{
            // The factory may return null; callers of CreateMember skip such rows instead of
            // adding them.
            ModelFieldHistory Obj = m_Root.Factory.CreateModelFieldHistory(this.m_Root, this.m_Parent);
			if (Obj != null) Obj.RefreshStamp(dr);
			return Obj;
		}

		/// <summary>
		/// Enumerator used to move inside a timestamp collection.
		/// </summary>
		public class ModelFieldHistoriesEnumerator
		{
    		private System.Collections.IEnumerator baseEnumerator;

    		/// <summary>
    		/// Initialize enumerator.
    		/// </summary>
    		public ModelFieldHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
    		{
        		baseEnumerator = baseEnum;
    		}

    		/// <summary>
    		/// Move Next.
    		/// </summary>
    		public bool MoveNext()
    		{
        		return baseEnumerator.MoveNext();
    		}

            /// <summary>
            /// Gets Current.
            /// </summary>
            public ModelFieldHistory Current
            {
                get 
                {
                    System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry) baseEnumerator.Current;
                    return (ModelFieldHistory) de.Value;
                }
                }

    		/// <summary>
    		/// Reset.
    		/// </summary>
    		public void Reset()
    		{
        		baseEnumerator.Reset();
    		}						
		}
	}
	#endregion
}
