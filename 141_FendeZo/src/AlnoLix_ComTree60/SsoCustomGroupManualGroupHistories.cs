using System;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60
{
	/// <summary>
	///  The history collection object for data type SsoCustomGroupManualGroup
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("91a6c1d5-2569-4903-a8d6-2308ba6aa904")]
	[System.ComponentModel.Description("The history collection object for data type SsoCustomGroupManualGroup")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SsoCustomGroupManualGroupHistories: System.Collections.DictionaryBase
	{


		#region "Attributs"
		
		/// <summary>
		/// The collection is its own dictionary: the constructor points this field at the instance,
		/// so Add and Contains run on DictionaryBase's own store.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		#endregion  // Attributes

		#region "Constructor and destructor"

		internal SsoCustomGroupManualGroupHistories( Root root )
		{
			m_diction= this;
			m_Root = root;
		}

		#endregion
		

		#region "Methods"
		
		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		[System.Runtime.InteropServices.DispId( 50000 )]
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection." )]
		public Boolean Contains(long key )
		{
			// The key is boxed as a long while AddMemberToCollection stores StampVersion, so when
			// StampVersion is an int, long and int keys never compare equal and this returns false
			// even for a version that is present.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50001)]
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
		public void Clear()
		{
		}


		/// <summary>
		///  Init the collection with the object related to the parent only
		/// </summary>
		[System.Runtime.InteropServices.DispId( 50002 )]
		[System.ComponentModel.Description("Init the collection with the object related to the parent only" )]
		public void Init(DataObjectBase Parent)
		{
			try
			{
				// A null Parent keeps the earlier parent, and on a fresh instance m_Parent stays
				// null, so GetMembers then throws and that exception is wrapped below.
				if (Parent != null)
					m_Parent = Parent;

				this.InitializeCollection();
			}
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// Fill the membor properties to collection and define the hashkeytype
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Loading runs only while the collection is empty, so a second Init call neither
			// reloads nor adds duplicates and returns false.
			if (this.Count == 0)
			{
				this.GetMembers();
				return true;
			}
			else
			{
				return false;
			}
		}
		
		private void GetMembers()
		{
			try
			{
				// The parent's identification is upper-cased before the lookup, so the history
				// rows are matched on the upper-case GUID text.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				foreach(System.Data.DataRow dr in dt.Rows) 
				{			
					SsoCustomGroupManualGroupHistory hist = this.CreateMember(dr);
					if (hist != null) this.AddMemberToCollection(hist);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}


		internal void AddMemberToCollection(SsoCustomGroupManualGroupHistory Obj)
		{
			// Entries are keyed by StampVersion, so two history rows with the same version make
			// Add throw an ArgumentException, which Init wraps in a COMTreeException.
			m_diction.Add(Obj.StampVersion, Obj);	
		}
		
		/// <summary>
		/// Returns a SsoCustomGroupManualGroupHistory by index. Returns null if no SsoCustomGroupManualGroupHistory with the given index was found.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50010)]
		[System.ComponentModel.Description("Returns a SsoCustomGroupManualGroupHistory by index. Returns null if no SsoCustomGroupManualGroupHistory with the given index was found." )]
		public  SsoCustomGroupManualGroupHistory Item(int index)
		{
			// Position counts from zero in the dictionary's enumeration order, which follows the
			// hash of the version key rather than the load order; an index that is negative or
			// past the end returns null.
			int i = -1;
			SsoCustomGroupManualGroupHistory obj = null;

			SsoCustomGroupManualGroupHistoriesEnumerator itr = GetEnumerator();
			while (itr.MoveNext())
			{
				i++;
				obj = itr.Current;
				
				if (i == index)
					return obj;
			}

			return null;
		}	

		/// <summary>
		/// Returns a iterateable for this collection
		/// </summary>
		private new SsoCustomGroupManualGroupHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomGroupManualGroupHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Returns a SsoCustomGroupManualGroupHistory by time stamp.
		/// Returns null if no SsoCustomGroupManualGroupHistory with the correct timestamp was found.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50011)]
		[System.ComponentModel.Description("Returns a SsoCustomGroupManualGroupHistory by time stamp.Returns null if no SsoCustomGroupManualGroupHistory with the correct timestamp was found.")]
		public  SsoCustomGroupManualGroupHistory ItemByTime(System.DateTime Index)
		{
			return this.TimeStamp(Index);
		}
		
		
		private  SsoCustomGroupManualGroupHistory TimeStamp(System.DateTime TimeStamp)
		{
			SsoCustomGroupManualGroupHistory obj = null;
			SsoCustomGroupManualGroupHistoriesEnumerator itr = GetEnumerator();
			while (itr.MoveNext())
			{
				obj = itr.Current;
				if (obj != null)
				{
					// The match must be exact, ticks and Kind included, so a time that differs by
					// any fraction of a second finds nothing.
					if (obj.StampTime.Equals(TimeStamp))
						return obj;					
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a SsoCustomGroupManualGroupHistory by version. Returns null if no SsoCustomGroupManualGroupHistory with the given version was found.
		/// </summary>
		[System.Runtime.InteropServices.DispId(50012)]
		[System.ComponentModel.Description("Returns a SsoCustomGroupManualGroupHistory by version. Returns null if no SsoCustomGroupManualGroupHistory with the given version was found." )]
		public  SsoCustomGroupManualGroupHistory GetHistoryByVersion(int Version)
		{
			SsoCustomGroupManualGroupHistory obj = null;
			SsoCustomGroupManualGroupHistoriesEnumerator itr = GetEnumerator();
			while (itr.MoveNext())
			{
				obj = itr.Current;
				// With duplicate versions excluded by the key, at most one entry can match.
				if (obj.StampVersion == Version)
					return obj;
			}

			return null;
		}

		#endregion 

		#region "Fabrication"

		/// <summary>
		///  create new SsoCustomGroupManualGroupHistory from DataRow
		/// </summary>
		protected internal SsoCustomGroupManualGroupHistory CreateMember( System.Data.DataRow dr )
		{
			SsoCustomGroupManualGroupHistory obj = new SsoCustomGroupManualGroupHistory(m_Root, m_Parent);
			if (obj != null) 
			{
				obj.RefreshStamp(dr);			
			}
			return obj;
		}


		#endregion
   
		public class SsoCustomGroupManualGroupHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;           

			public SsoCustomGroupManualGroupHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator  = baseEnum;
			}
			
			public Boolean MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

            public SsoCustomGroupManualGroupHistory Current
			{                
				get 
				{
					object o = this.baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry pairs, so the stored history
					// object is taken from Value.
					return (SsoCustomGroupManualGroupHistory) ((System.Collections.DictionaryEntry) o).Value;
				}
			}
		
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}
