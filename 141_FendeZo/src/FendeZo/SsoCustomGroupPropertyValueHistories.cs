/*
 * Loads the stored history entries of one parent data object into a dictionary keyed by each
 * entry's version, and offers COM clients lookups by position, timestamp and version. Init records
 * the parent, then InitializeCollection fills the dictionary through GetMembers only while it is
 * empty. GetMembers asks Root's data layer for the parent's history rows, CreateMember builds one
 * entry per row, and AddMemberToCollection stores it. Every lookup walks the nested enumerator,
 * which unwraps each DictionaryEntry into the typed entry.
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
	Guid("41a40d76-492b-4393-a0e6-0679ca476236"), Description( @"The history collection object for data type SsoCustomGroupPropertyValue" ) ]
	public class SsoCustomGroupPropertyValueHistories : DictionaryBase
	{
		/// <summary>
		/// Refers to this same object as IDictionary, so Add and Contains go through
		/// DictionaryBase's interface implementation over its inner Hashtable.
		/// </summary>
		private IDictionary m_diction = null;
        private Root m_Root;
		/// <summary>
		/// Set only by Init and read by GetMembers and CreateMember. If Init has never received a
		/// non-null parent, loading fails with a null reference, which Init wraps in
		/// COMTreeException.
		/// </summary>
		private DataObjectBase m_Parent;

		internal SsoCustomGroupPropertyValueHistories( Root root )
		{
			m_diction = this;
			m_Root = root;
		}

		[DispId(50000), Description( @"Tests if the member with the long/Key key is contained in this collection." )]
		public bool Contains(long key)
		{

			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides DictionaryBase.Clear with an empty body, so entries loaded once stay in place.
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
			// A collection that already holds entries is left unchanged and false is returned,
			// even when Init passed a different parent.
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
				

				DataTable dt = m_Root.Data.SelectHistoryIDs(  m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper() );

				foreach( DataRow dr in dt.Rows )
				{
					SsoCustomGroupPropertyValueHistory tmp = CreateMember( dr );
					if( null != tmp )
						AddMemberToCollection( tmp );
				}
			}
			catch( Exception err )
			{
                throw err;
			}
		}

		internal void AddMemberToCollection( SsoCustomGroupPropertyValueHistory Obj )
		{
			// Hashtable.Add throws ArgumentException when two rows carry the same StampVersion.
			// GetMembers rethrows it and Init wraps it in COMTreeException.
			m_diction.Add( Obj.StampVersion , Obj );
		}

		[DispId(50010), Description( @"Returns a SsoCustomGroupPropertyValueHistory by index. Returns null if no SsoCustomGroupPropertyValueHistory with the given index was found." )]
		public SsoCustomGroupPropertyValueHistory Item(int index)
		{
			// Starts at -1 so the first entry visited is position 0. For example, index 2 returns
			// the third entry, while a negative index or one at or past Count returns null.
			// Positions follow Hashtable enumeration order, not row or version order.
			int innerIndex = -1;
			SsoCustomGroupPropertyValueHistory elem = null;
			SsoCustomGroupPropertyValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				innerIndex++;
				elem = enumerator.Current;
				if( innerIndex == index )
					return elem;
			}
			return null;
		}

		private SsoCustomGroupPropertyValueHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomGroupPropertyValueHistoriesEnumerator( base.GetEnumerator() );
		}

		[DispId(50011), Description( @"Returns a SsoCustomGroupPropertyValueHistory by time stamp.Returns null if no SsoCustomGroupPropertyValueHistory with the correct timestamp was found." )]
		public SsoCustomGroupPropertyValueHistory ItemByTime(System.DateTime Index)
		{
			return TimeStamp( Index );
		}

		private SsoCustomGroupPropertyValueHistory TimeStamp( DateTime TimeStamp )
		{
			SsoCustomGroupPropertyValueHistory hist = null;
			SsoCustomGroupPropertyValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				hist = enumerator.Current;

				if( null != hist )
				{
					// DateTime.Equals compares ticks only, so the argument must match the stored
					// stamp to the tick. The first match in enumeration order wins.
					if( hist.StampTime.Equals(  TimeStamp ) )
						return hist;
				}
			}

			return null;
		}

		[DispId(50012), Description( @"Returns a SsoCustomGroupPropertyValueHistory by version. Returns null if no SsoCustomGroupPropertyValueHistory with the given version was found." )]
		public SsoCustomGroupPropertyValueHistory GetHistoryByVersion( int Version )
		{
			SsoCustomGroupPropertyValueHistory hist = null;
			SsoCustomGroupPropertyValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				hist = enumerator.Current;

				if( hist.StampVersion == Version )
					return hist;
			}

			return null;

		}

		protected internal SsoCustomGroupPropertyValueHistory CreateMember( DataRow dr )
		{
			SsoCustomGroupPropertyValueHistory newMember = new SsoCustomGroupPropertyValueHistory( m_Root, m_Parent );
			if( null != newMember )
				newMember.RefreshStamp( dr );

			return newMember;
		}

		public class SsoCustomGroupPropertyValueHistoriesEnumerator
		{
			IEnumerator baseEnumerator;
			public SsoCustomGroupPropertyValueHistoriesEnumerator( IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomGroupPropertyValueHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					// Each base item is a DictionaryEntry whose Value is the history entry and
					// whose Key is its version.
					return (SsoCustomGroupPropertyValueHistory) ((DictionaryEntry) obj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}//End of class

}//End of namespace
