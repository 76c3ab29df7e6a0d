/*
 * Reads the history rows stored for one parent object from Root's data layer and keeps them as
 * history entries keyed by version for COM callers. Init must run first: it stores the parent and,
 * while the dictionary is empty, calls GetMembers. GetMembers creates each entry with
 * CreateMember, which refreshes the entry's stamp from its row, and then adds it. Position,
 * timestamp and version lookups share one pattern: a full walk with the typed enumerator that
 * stops at the first hit.
 */
#region Using

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Data;

using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
#endregion

namespace FendeZo
{

   [ComVisible( true ), ClassInterface( ClassInterfaceType.AutoDual ), 
	Guid("484ee56b-2b67-48f6-9463-d414af938450"), Description( @"The history collection object for data type SsoCustomUserPropertyValue" ) ]
	public class SsoCustomUserPropertyValueHistories : DictionaryBase
	{
		/// <summary>
		/// Holds this collection cast to IDictionary, the path used for adding and key tests on the
		/// underlying Hashtable.
		/// </summary>
		private IDictionary m_diction = null;
        private Root m_Root;
		private DataObjectBase m_Parent;

		internal SsoCustomUserPropertyValueHistories( Root root )
		{
			// Only the root is fixed here; the parent stays unset until Init supplies one.
			m_diction = this;
			m_Root = root;
		}

		[DispId(50000), Description( @"Tests if the member with the long/Key key is contained in this collection." )]
		public bool Contains(long key)
		{

			return m_diction.Contains(key);
		}

		/// <summary>
		/// Shadows the base Clear with a no-op, so callers cannot empty the collection and force
		/// InitializeCollection to load again.
		/// </summary>
		[DispId(50001), Description( @"This method is empty and does nothing. It prevents from being executed." )]
		new public void Clear()
		{
			//Nothing
		}

		//EntryPoints
		[DispId(50002), Description( @"Init the collection with the object related to the parent only" )]
		public void Init( DataObjectBase Parent )
		{
			try
			{
				if( null != Parent )
					m_Parent = Parent;

				// Any exception from loading, including a missing parent or a duplicate version,
				// reaches the caller as COMTreeException.
				InitializeCollection();
			}
			catch( Exception err )
			{

				throw new COMTreeException( err );
			}
		}

		//Private and protected method
		protected virtual bool InitializeCollection()
		{
			// The Count check makes loading happen at most once per filled collection and reports
			// true only when a load was attempted.
			if( this.Count == 0 )
			{
				GetMembers();//Add the child several time to insert into the dictionary

				return true;
			}
			else
				return false;
		}

		private void GetMembers()
		{
			try
			{
				

				// Each returned row yields one entry. For example, a table with four rows gives
				// four entries, provided their versions differ.
				DataTable dt = m_Root.Data.SelectHistoryIDs(  m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper() );

				foreach( DataRow dr in dt.Rows )
				{
					SsoCustomUserPropertyValueHistory tmp = CreateMember( dr );
					if( null != tmp )
						AddMemberToCollection( tmp );
				}
			}
			catch( Exception err )
			{
                throw err;
			}
		}

		internal void AddMemberToCollection( SsoCustomUserPropertyValueHistory Obj )
		{
			// StampVersion must be set before this call; CreateMember sets it through
			// RefreshStamp.
			m_diction.Add( Obj.StampVersion , Obj );
		}

		[DispId(50010), Description( @"Returns a SsoCustomUserPropertyValueHistory by index. Returns null if no SsoCustomUserPropertyValueHistory with the given index was found." )]
		public SsoCustomUserPropertyValueHistory Item(int index)
		{
			// Counts each step of the walk. The method returns the entry at which the counter
			// equals the index, or null when the walk ends first.
			int innerIndex = -1;
			SsoCustomUserPropertyValueHistory elem = null;
			SsoCustomUserPropertyValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				innerIndex++;
				elem = enumerator.Current;
				if( innerIndex == index )
					return elem;
			}
			return null;
		}

		private SsoCustomUserPropertyValueHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomUserPropertyValueHistoriesEnumerator( base.GetEnumerator() );
		}

		[DispId(50011), Description( @"Returns a SsoCustomUserPropertyValueHistory by time stamp.Returns null if no SsoCustomUserPropertyValueHistory with the correct timestamp was found." )]
		public SsoCustomUserPropertyValueHistory ItemByTime(System.DateTime Index)
		{
			return TimeStamp( Index );
		}

		private SsoCustomUserPropertyValueHistory TimeStamp( DateTime TimeStamp )
		{
			SsoCustomUserPropertyValueHistory hist = null;
			SsoCustomUserPropertyValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				hist = enumerator.Current;

				if( null != hist )
				{
					// Exact DateTime equality: a time that differs from the stored stamp by even
					// one tick finds nothing and returns null.
					if( hist.StampTime.Equals(  TimeStamp ) )
						return hist;
				}
			}

			return null;
		}

		[DispId(50012), Description( @"Returns a SsoCustomUserPropertyValueHistory by version. Returns null if no SsoCustomUserPropertyValueHistory with the given version was found." )]
		public SsoCustomUserPropertyValueHistory GetHistoryByVersion( int Version )
		{
			SsoCustomUserPropertyValueHistory hist = null;
			SsoCustomUserPropertyValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				hist = enumerator.Current;

				if( hist.StampVersion == Version )
					return hist;
			}

			return null;

		}

		protected internal SsoCustomUserPropertyValueHistory CreateMember( DataRow dr )
		{
			// Each entry gets the same root and parent as the collection; its stamp values come
			// from the row.
			SsoCustomUserPropertyValueHistory newMember = new SsoCustomUserPropertyValueHistory( m_Root, m_Parent );
			if( null != newMember )
				newMember.RefreshStamp( dr );

			return newMember;
		}

		public class SsoCustomUserPropertyValueHistoriesEnumerator
		{
			IEnumerator baseEnumerator;
			public SsoCustomUserPropertyValueHistoriesEnumerator( IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomUserPropertyValueHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					// Converts the base enumerator's current DictionaryEntry to its Value, the
					// history entry stored under its version key.
					return (SsoCustomUserPropertyValueHistory) ((DictionaryEntry) obj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}//End of class

}//End of namespace
